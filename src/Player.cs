using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Notebook_Shooter
{
    /// <summary>
    /// One seat of the game. Engine reads the controller into pad every frame and copies it to
    /// oldPad at the end, so the player acts on pad rather than reading the controller itself.
    /// spriteTexture is the arm, turned by rotation (0 is up the screen, pi/2 is right, as in
    /// Bullet).
    /// </summary>
    public class Player : BaseObject
    {
        public enum ammoType { Pistol, Machinegun, Shotgun, Rocket };

        public int index;
        public PlayerIndex controllingPlayer;
        public GamePadState pad;
        public GamePadState oldPad;

        public Texture2D bodyTexture1, bodyTexture2, currentTexture;

        public bool isPlaying, isInvincible;
        public int lives = 3;
        public int money;

        // Levels run 0 to 6 like the shop's tables; 0 is a locked weapon. The pistol starts owned.
        public int pistolLevel = 1;
        public int machineLevel, shotgunLevel, rocketLevel;
        public bool pistolUpgrade, machineUpgrade, shotgunUpgrade, rocketUpgrade;
        public bool oldPistolUpgrade, oldMachineUpgrade, oldShotgunUpgrade, oldRocketUpgrade;
        public ammoType currentWeapon = ammoType.Pistol;

        public bool showUpgrade, show1Up;
        public String upgradedString = "";
        public int oneUpTimer, upgradeTimer, invincibleTimer, walkTimer, fireTimer;

        // While in trial mode cash stops at trialLimit, and reaching it shows the Trial screen
        // once a game.
        public int trialLimit = 1000;
        public bool trialReached;

        public List<Bullet> bulletList = new List<Bullet>();

        /// <summary>
        /// Fills the bullet pool. A hidden bullet is a free one.
        /// </summary>
        public override void LoadContent(ContentManager contentManager)
        {
            for (int i = 0; i < 40; i++)
            {
                Bullet bullet = new Bullet();
                bullet.LoadContent(contentManager);
                bulletList.Add(bullet);
            }
            base.LoadContent(contentManager);
        }

        public override void Update(Engine game)
        {
            move(game);
            aim();
            selectWeapon();
            fire();

            foreach (Bullet bullet in bulletList)
            {
                if (bullet.isVisible)
                {
                    bullet.Update(game);
                }
            }

            if (oneUpTimer > 0)
            {
                oneUpTimer--;
            }
            show1Up = oneUpTimer > 0;

            // Blinks while invincible after a death, and shows again when it runs out.
            if (isInvincible)
            {
                invincibleTimer--;
                if (invincibleTimer % 8 == 0)
                {
                    isVisible = !isVisible;
                }
                if (invincibleTimer <= 0)
                {
                    isInvincible = false;
                    isVisible = true;
                }
            }

            // Engine sets the upgrade flags from cash; one turning on announces that weapon.
            if (pistolUpgrade && !oldPistolUpgrade)
            {
                announceUpgrade("Pistol");
            }
            if (machineUpgrade && !oldMachineUpgrade)
            {
                announceUpgrade("Machine Gun");
            }
            if (shotgunUpgrade && !oldShotgunUpgrade)
            {
                announceUpgrade("Shotgun");
            }
            if (rocketUpgrade && !oldRocketUpgrade)
            {
                announceUpgrade("Rocket");
            }
            oldPistolUpgrade = pistolUpgrade;
            oldMachineUpgrade = machineUpgrade;
            oldShotgunUpgrade = shotgunUpgrade;
            oldRocketUpgrade = rocketUpgrade;
            if (upgradeTimer > 0)
            {
                upgradeTimer--;
            }
            showUpgrade = upgradeTimer > 0;

            if (Guide.IsTrialMode && money >= trialLimit)
            {
                money = trialLimit;
                if (!trialReached)
                {
                    trialReached = true;
                    game.currentState = Engine.GameStates.Trial;
                }
            }

            base.Update(game);
        }

        /// <summary>
        /// Walks with the left stick inside the field and the visible area. Pushing against an
        /// edge of the view scrolls it; the camera's Move methods are named for the way the world
        /// moves, so walking right calls MoveLeft.
        /// </summary>
        public void move(Engine game)
        {
            Vector2 stick = pad.ThumbSticks.Left;
            Camera camera = game.camera;
            float halfWidth = currentTexture.Width / 2;
            float halfHeight = currentTexture.Height / 2;

            spritePosition.X += stick.X * speed;
            spritePosition.Y -= stick.Y * speed;

            if (stick.X > 0 && spritePosition.X > camera.Position.X + game.viewport.Width - halfWidth)
            {
                camera.MoveLeft(ref game.regularDistance);
            }
            if (stick.X < 0 && spritePosition.X < camera.Position.X + halfWidth)
            {
                camera.MoveRight(ref game.regularDistance);
            }
            if (stick.Y < 0 && spritePosition.Y > camera.Position.Y + game.viewport.Height - halfHeight)
            {
                camera.MoveUp(ref game.regularDistance);
            }
            if (stick.Y > 0 && spritePosition.Y < camera.Position.Y + halfHeight)
            {
                camera.MoveDown(ref game.regularDistance);
            }

            spritePosition.X = MathHelper.Clamp(spritePosition.X, Math.Max(halfWidth, camera.Position.X + halfWidth),
                Math.Min(2402 - halfWidth, camera.Position.X + game.viewport.Width - halfWidth));
            spritePosition.Y = MathHelper.Clamp(spritePosition.Y, Math.Max(halfHeight, camera.Position.Y + halfHeight),
                Math.Min(3425 - halfHeight, camera.Position.Y + game.viewport.Height - halfHeight));

            // The body swaps between its two frames every 10 frames while walking.
            if (stick != Vector2.Zero)
            {
                walkTimer--;
                if (walkTimer <= 0)
                {
                    currentTexture = currentTexture == bodyTexture1 ? bodyTexture2 : bodyTexture1;
                    walkTimer = 10;
                }
            }
        }

        /// <summary>
        /// Turns the aim toward the right stick by at most turnSpeed a frame.
        /// </summary>
        public void aim()
        {
            Vector2 stick = pad.ThumbSticks.Right;
            if (stick.Length() > 0.3f)
            {
                float desiredAngle = (float)Math.Atan2(stick.X, stick.Y);
                float difference = MathHelper.Clamp(WrapAngle(desiredAngle - rotation), -turnSpeed, turnSpeed);
                rotation = WrapAngle(rotation + difference);
            }
        }

        /// <summary>
        /// The d-pad picks an owned weapon, in the places the HUD draws them.
        /// </summary>
        public void selectWeapon()
        {
            if (pad.DPad.Up == ButtonState.Pressed && pistolLevel > 0)
            {
                currentWeapon = ammoType.Pistol;
            }
            if (pad.DPad.Left == ButtonState.Pressed && shotgunLevel > 0)
            {
                currentWeapon = ammoType.Shotgun;
            }
            if (pad.DPad.Down == ButtonState.Pressed && rocketLevel > 0)
            {
                currentWeapon = ammoType.Rocket;
            }
            if (pad.DPad.Right == ButtonState.Pressed && machineLevel > 0)
            {
                currentWeapon = ammoType.Machinegun;
            }
        }

        /// <summary>
        /// The right trigger fires from the end of the arm. Pistol, shotgun and rocket fire once a
        /// pull; the machine gun fires while held, faster at levels 2 and 4 ("More Bullets"). The
        /// shotgun's spread grows from 3 pellets to 5 at level 3.
        /// </summary>
        public void fire()
        {
            bool pulled = pad.Triggers.Right > 0.5f;
            bool newPull = pulled && oldPad.Triggers.Right <= 0.5f;
            Vector2 muzzle = spritePosition + new Vector2((float)Math.Sin(rotation), -(float)Math.Cos(rotation)) * spriteTexture.Width;

            if (fireTimer > 0)
            {
                fireTimer--;
            }

            switch (currentWeapon)
            {
                case ammoType.Machinegun:
                    if (pulled && fireTimer <= 0)
                    {
                        shoot(muzzle, rotation);
                        fireTimer = machineLevel >= 4 ? 5 : machineLevel >= 2 ? 7 : 10;
                    }
                    break;
                case ammoType.Shotgun:
                    if (newPull)
                    {
                        int pellets = shotgunLevel >= 3 ? 5 : 3;
                        for (int i = 0; i < pellets; i++)
                        {
                            shoot(muzzle, rotation + (i - (pellets - 1) / 2f) * 0.12f);
                        }
                    }
                    break;
                default:
                    if (newPull)
                    {
                        shoot(muzzle, rotation);
                    }
                    break;
            }
        }

        /// <summary>
        /// Fires the selected weapon from the first free bullet; with none free nothing is fired.
        /// </summary>
        public void shoot(Vector2 muzzle, float angle)
        {
            foreach (Bullet bullet in bulletList)
            {
                if (!bullet.isVisible)
                {
                    bullet.Shoot(muzzle, currentWeapon, angle, pistolLevel, machineLevel, shotgunLevel, rocketLevel, index);
                    return;
                }
            }
        }

        public void announceUpgrade(String weapon)
        {
            upgradedString = weapon;
            upgradeTimer = 180;
        }

        /// <summary>
        /// An enemy's touch costs a life. With lives left the player blinks, invincible, for three
        /// seconds; at none left the player is out of the game until the game over resets them.
        /// </summary>
        public void playerDied()
        {
            lives--;
            if (lives > 0)
            {
                isInvincible = true;
                invincibleTimer = 180;
            }
            else
            {
                isPlaying = false;
                isVisible = false;
            }
        }

        public void resetPlayer()
        {
            lives = 3;
            money = 0;
            pistolLevel = 1;
            machineLevel = 0;
            shotgunLevel = 0;
            rocketLevel = 0;
            currentWeapon = ammoType.Pistol;
            currentTexture = bodyTexture1;
            rotation = MathHelper.ToRadians(90);
            isPlaying = false;
            isVisible = false;
            isInvincible = false;
            invincibleTimer = 0;
            trialReached = false;
            oneUpTimer = 0;
            upgradeTimer = 0;
            show1Up = false;
            showUpgrade = false;
            foreach (Bullet bullet in bulletList)
            {
                bullet.isVisible = false;
                bullet.isBoom = false;
            }
        }

        /// <summary>
        /// Draws the body and, over it, the arm turned about its shoulder end, between the
        /// background (depth 1) and the HUD; then the player's bullets.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, Camera camera)
        {
            if (isVisible)
            {
                Vector2 screenPosition = spritePosition - camera.Position;
                spriteBatch.Draw(currentTexture, screenPosition, null, Color.White, 0f,
                    new Vector2(currentTexture.Width / 2, currentTexture.Height / 2), 1f, SpriteEffects.None, 0.4f);
                // Subtracting pi/2 lines the arm texture up with the up-is-zero aim, as in Bullet.
                spriteBatch.Draw(spriteTexture, screenPosition, null, Color.White, rotation - MathHelper.PiOver2,
                    new Vector2(0, spriteTexture.Height / 2), 1f, SpriteEffects.None, 0.39f);
            }
            foreach (Bullet bullet in bulletList)
            {
                if (bullet.isVisible)
                {
                    bullet.Draw(spriteBatch, camera);
                }
            }
            base.Draw(spriteBatch, camera);
        }
    }
}
