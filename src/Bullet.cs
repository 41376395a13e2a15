/*
 * Fires, moves and resolves one projectile. Shoot turns a weapon type and that weapon's level into
 * speed, damage, texture and sound, then aims the bullet and steps it forward. Update moves it
 * each frame, hides it outside the map and tests it against every visible enemy, adding each
 * kill's worth to the firing player's money. A rocket that hits switches to an explosion through
 * rocketBoom, which hurts every enemy in reach, stops the projectile and counts down before hiding
 * it. LoadContent must run before Shoot or Draw, because both use the textures and sound instances
 * it creates.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace Notebook_Shooter
{
    public class Bullet : BaseObject
    {
        public Texture2D machineTexture;
        public Texture2D pistolTexture, pistolBlueTexture;
        public Texture2D rocketTexture, rocketBoomTexture;
        public SoundEffect pistolShot;
        /// <summary>
        /// Each bullet creates its own playback instances from the loaded effects, so Shoot plays
        /// the sound through the bullet that was fired.
        /// </summary>
        public SoundEffectInstance pistolInstance;
        public SoundEffect shotgunShot;
        public SoundEffectInstance shotgunInstance;

        /// <summary>
        /// Set by Shoot and read by Update to decide whether a hit explodes, which only Rocket
        /// does.
        /// </summary>
        public Player.ammoType typeOfAmmo;
        /// <summary>
        /// isBoom marks an exploded rocket: it stops moving, stops testing hits and counts
        /// boomTimer down. isRail lets a pistol shot at level 5 or 6 stay visible after a hit
        /// instead of vanishing.
        /// </summary>
        public bool isBoom, isRail;
        /// <summary>
        /// playerIndex indexes game.player to credit kills; damage is subtracted from enemy health
        /// on each hit.
        /// </summary>
        public int boomTimer, damage, playerIndex;

        public override void LoadContent(ContentManager contentManager)
        {
            machineTexture = contentManager.Load<Texture2D>("Guns/machinebullet");
            pistolTexture = contentManager.Load<Texture2D>("Guns/pistolbullet");
            pistolBlueTexture = contentManager.Load<Texture2D>("Guns/pistolbullet_blue");
            rocketTexture = contentManager.Load<Texture2D>("Guns/rocket");
            rocketBoomTexture = contentManager.Load<Texture2D>("Explosion/rocket_boom");

            pistolShot = contentManager.Load<SoundEffect>("Music/short pistol");
            shotgunShot = contentManager.Load<SoundEffect>("Music/shotgun1");
            pistolInstance = pistolShot.CreateInstance();
            pistolInstance.IsLooped = false;
            // Fixed low volumes; the shotgun instance is slightly quieter than the pistol
            // instance, which the other weapons also use.
            pistolInstance.Volume = 0.02f;
            shotgunInstance = shotgunShot.CreateInstance();
            shotgunInstance.IsLooped = false;
            shotgunInstance.Volume = 0.015f;
            base.LoadContent(contentManager);
        }

        /// <summary>
        /// Rearms this bullet for one shot. A level outside 1 to 6 matches no case, so speed,
        /// damage and, for the pistol, the texture keep whatever this bullet last fired with.
        /// </summary>
        public void Shoot(Vector2 startPosition, Player.ammoType ammoType, float inRotation, int pistolLevel, int machineLevel, int shotgunLevel, int rocketLevel, int pIndex)
        {
            // Cleared first so a reused bullet loses rail behaviour unless pistol level 5 or 6
            // sets it again.
            isRail = false;
            switch (ammoType)
            {
                case Player.ammoType.Pistol:
                    switch (pistolLevel)
                    {
                        case 1:
                            speed = 15;
                            damage = 1;
                            spriteTexture = pistolTexture;
                            break;
                        case 2:
                            speed = 25;
                            damage = 1;
                            spriteTexture = pistolTexture;
                            break;
                        case 3:
                            speed = 25;
                            damage = 3;
                            spriteTexture = pistolTexture;
                            break;
                        case 4:
                            speed = 25;
                            damage = 5;
                            spriteTexture = pistolTexture;
                            break;
                        case 5:
                            speed = 30;
                            damage = 5;
                            isRail = true;
                            spriteTexture = pistolBlueTexture;
                            break;
                        case 6:
                            speed = 35;
                            damage = 8;
                            isRail = true;
                            spriteTexture = pistolBlueTexture;
                            break;
                    }
                    pistolInstance.Play();
                    break;

                case Player.ammoType.Machinegun:
                    switch (machineLevel)
                    {
                        case 1:
                            speed = 15;
                            damage = 1;
                            break;
                        case 2:
                            speed = 15;
                            damage = 1;
                            break;
                        case 3:
                            speed = 15;
                            damage = 2;
                            break;
                        case 4:
                            speed = 15;
                            damage = 2;
                            break;
                        case 5:
                            speed = 15;
                            damage = 3;
                            break;
                        case 6:
                            speed = 20;
                            damage = 3;
                            break;
                    }
                    // Machinegun shots use the same texture at every level and play the pistol
                    // sound.
                    spriteTexture = machineTexture;
                    pistolInstance.Play();
                    break;

                case Player.ammoType.Shotgun:
                    switch (shotgunLevel)
                    {
                        case 1:
                            speed = 20;
                            damage = 1;
                            break;
                        case 2:
                            speed = 20;
                            damage = 2;
                            break;
                        case 3:
                            speed = 22;
                            damage = 2;
                            break;
                        case 4:
                            speed = 22;
                            damage = 5;
                            break;
                        case 5:
                            speed = 25;
                            damage = 5;
                            break;
                        case 6:
                            speed = 30;
                            damage = 8;
                            break;
                    }
                    // Shotgun shots share the machinegun texture; only their sound differs.
                    spriteTexture = machineTexture;
                    shotgunInstance.Play();
                    break;

                case Player.ammoType.Rocket:
                    switch (rocketLevel)
                    {
                        case 1:
                            speed = 8;
                            damage = 1;
                            break;
                        case 2:
                            speed = 8;
                            damage = 3;
                            break;
                        case 3:
                            speed = 10;
                            damage = 3;
                            break;
                        case 4:
                            speed = 10;
                            damage = 8;
                            break;
                        case 5:
                            speed = 12;
                            damage = 8;
                            break;
                        case 6:
                            speed = 15;
                            damage = 10;
                            break;
                    }
                    spriteTexture = rocketTexture;
                    // Rockets also play the pistol sound.
                    pistolInstance.Play();
                    break;
            }

            typeOfAmmo = ammoType;
            playerIndex = pIndex;

            // Rotation 0 points up the screen: X uses the sine and Y the cosine, and Y is
            // subtracted when moving. For inRotation of pi/2 and speed 15, direction is about (15,
            // 0), so the bullet moves 15 units right per frame.
            rotation = inRotation;
            spritePosition = startPosition;
            isVisible = true;
            direction.Y = speed * (float)Math.Cos(inRotation);
            direction.X = speed * (float)Math.Sin(inRotation);
            // The bullet starts one frame's travel ahead of startPosition along its path, and a
            // rocket starts two frames ahead.
            spritePosition.X += direction.X;
            spritePosition.Y -= direction.Y;
            if (ammoType == Player.ammoType.Rocket)
            {
                spritePosition.X += direction.X;
                spritePosition.Y -= direction.Y;
            }
        }

        /// <summary>
        /// Moves the bullet, applies at most one enemy hit per frame and runs the explosion
        /// countdown. A rocket that explodes during this frame's hit test skips movement from the
        /// next frame on.
        /// </summary>
        public override void Update(Engine game)
        {
            if (!isBoom)
            {
                // An exploded rocket stays where it burst.
                spritePosition.X += direction.X;
                spritePosition.Y -= direction.Y;
            }

            // Leaving the map bounds, X 0 to 2402 or Y 0 to 3425, hides the bullet, and an
            // invisible bullet takes no part in the hit test below.
            if (spritePosition.X < 0 || spritePosition.X > 2402)
            {
                isVisible = false;
            }
            else if (spritePosition.Y < 0 || spritePosition.Y > 3425)
            {
                isVisible = false;
            }

            foreach (Enemy enemy in game.enemyList)
            {
                // isBoom is checked so an exploding rocket deals its blast only once, in
                // rocketBoom, and not again on each frame it sits over enemies.
                if (enemy.isVisible && isVisible && !isBoom)
                {
                    targetArea = new BoundingSphere(new Vector3(enemy.spritePosition.X, enemy.spritePosition.Y, 0), 20);
                    // Hit circles of radius 20 and 6 overlap when their centres are within 26
                    // units: a bullet 25 units from an enemy hits, one 27 units away does not.
                    CollisionArea = new BoundingSphere(new Vector3(spritePosition.X, spritePosition.Y, 0), 6);

                    if (targetArea.Intersects(CollisionArea))
                    {
                        if (typeOfAmmo == Player.ammoType.Rocket)
                        {
                            // The rocket explodes at its current position and stays visible, now
                            // drawn as the explosion sprite.
                            rocketBoom(ref game);
                        }
                        else if (!this.isRail)
                        {
                            // Ordinary bullets vanish on their first hit; rail shots stay visible
                            // and keep flying, so they can strike again on later frames.
                            isVisible = false;
                        }
                        enemy.health -= damage;
                        // An enemy the rocket's blast has already killed was paid for there.
                        if (enemy.health <= 0 && enemy.isVisible)
                        {
                            game.player[playerIndex].money += enemy.worth;
                            enemy.isVisible = false;
                        }
                        // Only the first enemy hit in list order counts this frame.
                        break;
                    }
                }
            }
            // The explosion counts down once a frame, with or without enemies.
            if (isBoom)
            {
                if (boomTimer > 0)
                {
                    boomTimer--;
                }
                else
                {
                    isBoom = false;
                    isVisible = false;
                }
            }

            base.Update(game);
        }

        /// <summary>
        /// Starts the explosion and deals damage once to every visible enemy within reach: radius
        /// 60 plus the enemy's 20, so centres up to 80 units apart. The enemy struck directly is
        /// counted here and then again by the caller, taking damage twice but paying once.
        /// </summary>
        public void rocketBoom(ref Engine game)
        {
            isBoom = true;
            // The explosion lasts 120 Update calls before Update hides it.
            boomTimer = 120;
            spriteTexture = rocketBoomTexture;
            foreach (Enemy enemy in game.enemyList)
            {
                if (enemy.isVisible)
                {
                    targetArea = new BoundingSphere(new Vector3(enemy.spritePosition.X, enemy.spritePosition.Y, 0), 20);
                    CollisionArea = new BoundingSphere(new Vector3(spritePosition.X, spritePosition.Y, 0), 60);

                    if (targetArea.Intersects(CollisionArea))
                    {
                        enemy.health -= damage;
                        if (enemy.health <= 0)
                        {
                            game.player[playerIndex].money += enemy.worth;
                            enemy.isVisible = false;
                        }
                    }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch, Camera camera)
        {
            // Draws at half texture size using integer division, so a 20 by 10 texture becomes 10
            // by 5. The position is shifted by the camera, the origin is the texture centre, the
            // angle is rotation less a quarter turn, and the layer depth is 0.02.
            spriteBatch.Draw(spriteTexture, new Rectangle((int)(spritePosition.X - camera.Position.X),
                (int)(spritePosition.Y - camera.Position.Y), (spriteTexture.Width * 4) / 8, (spriteTexture.Height * 4) / 8),
                null, Color.White, rotation - MathHelper.PiOver2, new Vector2(spriteTexture.Width / 2, spriteTexture.Height / 2), 0, 0.02f);

            base.Draw(spriteBatch, camera);
        }
    }
}
