/*
 * Drives one chasing enemy. makeEnemy sets its stats and first texture by type and places it. Each
 * Update finds the nearest playing player, turns toward them by at most turnSpeed, moves forward,
 * flips the sprite when facing left and checks contact with every playing player. Touching a
 * player who is not invincible kills that player through playerDied, and touching a visible player
 * removes the enemy either way. When no player is playing, Update raises game over and findClosest
 * hides the enemy.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace Notebook_Shooter
{
    public class Enemy : BaseObject
    {
        public Texture2D e1_1, e1_2;
        public Texture2D e2_1, e2_2;
        public Texture2D e3_1, e3_2;

        /// <summary>
        /// Refreshed every Update by findClosest; null when no player is playing.
        /// </summary>
        public Player closestPlayer;

        public enum enemyType { e1_slow, e1_fast, e2_slow, e2_fast, e3_slow, e3_fast };
        /// <summary>
        /// Stays e1_fast until makeEnemy assigns a type.
        /// </summary>
        public enemyType typeOfEnemy = enemyType.e1_fast;
        /// <summary>
        /// Counts frames down to the next animation frame swap.
        /// </summary>
        public int animationTimer;
        /// <summary>
        /// Bullets reduce health; worth is added to the killing player's money.
        /// </summary>
        public int health, worth;

        public override void LoadContent(ContentManager contentManager)
        {
            e1_1 = contentManager.Load<Texture2D>("Player/r2");
            e1_2 = contentManager.Load<Texture2D>("Player/r2_2");
            e2_1 = contentManager.Load<Texture2D>("Player/r3");
            e2_2 = contentManager.Load<Texture2D>("Player/r3_2");
            e3_1 = contentManager.Load<Texture2D>("Player/r4");
            e3_2 = contentManager.Load<Texture2D>("Player/r4_2");
            base.LoadContent(contentManager);
        }

        public override void Update(Engine game)
        {
            // findClosest also hides this enemy when it returns null.
            closestPlayer = findClosest(spritePosition, game);
            animateEnemy();
            if (closestPlayer != null)
            {
                // While the nearest player is invincible, the enemy keeps its heading and does not
                // turn toward them.
                if (!closestPlayer.isInvincible)
                {
                    rotation = turnToFace(closestPlayer.spritePosition);
                }
            }
            else
            {
                // Game over is raised with a 600 timer on every Update that finds no playing
                // player.
                game.gameOverTimer = 600;
                game.isGameOver = true;
            }
            // Here rotation 0 points along +X and angles grow toward +Y, the Atan2 convention that
            // turnToFace uses. At speed 4 and rotation 0, the enemy moves 4 units right per frame.
            direction = new Vector2((float)Math.Cos(rotation), (float)Math.Sin(rotation));

            spritePosition.X += direction.X * speed;
            spritePosition.Y += direction.Y * speed;

            // Headings beyond a quarter turn either way face left, so the sprite is flipped to
            // keep it upright.
            if ((rotation < -MathHelper.PiOver2) || (rotation > MathHelper.PiOver2))
            {
                spriteEffects = SpriteEffects.FlipVertically;
            }
            else
            {
                spriteEffects = SpriteEffects.None;
            }

            foreach (Player player in game.player)
            {
                if (player.isPlaying)
                {
                    // The player's hit circle is offset from their sprite position by (8, half the
                    // texture height + 7), while the enemy's circle sits on its position, where its
                    // sprite is drawn centred.
                    targetArea = new BoundingSphere(new Vector3(player.spritePosition.X + 8, player.spritePosition.Y +
                        player.spriteTexture.Height / 2 + 7, 0), 20);

                    CollisionArea = new BoundingSphere(new Vector3(spritePosition.X,
                       spritePosition.Y, 0), 20);

                    // Contact needs centres within 40 units. The isVisible check stops an enemy
                    // that has already hit one player from hitting another in the same loop.
                    if (targetArea.Intersects(CollisionArea) && this.isVisible)
                    {
                        if (!player.isInvincible)
                        {
                            isVisible = false;
                            player.playerDied();
                        }
                        // An invincible but visible player still removes the enemy on contact.
                        if (player.isVisible)
                        {
                            isVisible = false;
                        }
                    }
                }
            }

            base.Update(game);
        }
        /// <summary>
        /// Alternates between the two textures of the current type. The swap happens when the timer
        /// is at or below zero; the timer is then reset to 40 and counted down once per call, so
        /// frames change every 41 calls. A fresh enemy with timer 0 swaps on its first call, and a
        /// texture not listed is left alone while the timer still resets.
        /// </summary>
        public void animateEnemy()
        {
            if (animationTimer <= 0)
            {
                if (spriteTexture == e1_1)
                {
                    spriteTexture = e1_2;
                }
                else if (spriteTexture == e1_2)
                {
                    spriteTexture = e1_1;
                }
                else if (spriteTexture == e2_1)
                {
                    spriteTexture = e2_2;
                }
                else if (spriteTexture == e2_2)
                {
                    spriteTexture = e2_1;
                }
                else if (spriteTexture == e3_1)
                {
                    spriteTexture = e3_2;
                }
                else if (spriteTexture == e3_2)
                {
                    spriteTexture = e3_1;
                }
                animationTimer = 40;
            }
            else
            {
                animationTimer--;
            }
        }

        /// <summary>
        /// Resets this enemy for reuse at a spawn point; slow types turn at 0.07 per frame and fast
        /// types at 0.03. isVisible is set true after findClosest has run, so an enemy spawned
        /// while nobody is playing stays visible until its first Update.
        /// </summary>
        public void makeEnemy(Vector2 enemySpawnLocation, Engine game, enemyType type)
        {
            typeOfEnemy = type;
            switch (typeOfEnemy)
            {

                case enemyType.e1_slow:
                    speed = 3;
                    spriteTexture = e1_1;
                    closestPlayer = findClosest(enemySpawnLocation, game);
                    turnSpeed = 0.07f;
                    worth = 5;
                    health = 1;
                    break;

                case enemyType.e1_fast:
                    speed = 4;
                    spriteTexture = e1_1;
                    closestPlayer = findClosest(enemySpawnLocation, game);
                    turnSpeed = 0.03f;
                    worth = 5;
                    health = 1;
                    break;

                case enemyType.e2_slow:
                    speed = 3;
                    spriteTexture = e2_1;
                    closestPlayer = findClosest(enemySpawnLocation, game);
                    turnSpeed = 0.07f;
                    worth = 10;
                    health = 8;
                    break;

                case enemyType.e2_fast:
                    speed = 5;
                    spriteTexture = e2_1;
                    closestPlayer = findClosest(enemySpawnLocation, game);
                    turnSpeed = 0.03f;
                    worth = 10;
                    health = 1;
                    break;

                case enemyType.e3_slow:
                    speed = 4;
                    spriteTexture = e3_1;
                    closestPlayer = findClosest(enemySpawnLocation, game);
                    turnSpeed = 0.07f;
                    worth = 20;
                    health = 12;
                    break;

                case enemyType.e3_fast:
                    speed = 8;
                    spriteTexture = e3_1;
                    closestPlayer = findClosest(enemySpawnLocation, game);
                    turnSpeed = 0.03f;
                    worth = 20;
                    health = 2;
                    break;
            }

            spritePosition = enemySpawnLocation;
            // spriteRectangle takes its corner from the spawn point and its size from the texture
            // chosen above.
            spriteRectangle = new Rectangle((int)spritePosition.X, (int)spritePosition.Y, spriteTexture.Width, spriteTexture.Height);
            isVisible = true;
            // Rotation 0 starts the enemy heading along +X.
            rotation = 0f;
        }

        /// <summary>
        /// Returns the playing player nearest to location, or null. shortestDistance uses -1 to
        /// mean none found yet, and a player is taken only when strictly nearer, so on a tie the
        /// earlier player in game.player wins.
        /// </summary>
        public Player findClosest(Vector2 location, Engine game)
        {
            float shortestDistance = -1f;
            Player closestPlayer = null;
            foreach (Player player in game.player)
            {
                if (player.isPlaying)
                {
                    if ((Vector2.Distance(location, player.spritePosition) < shortestDistance || shortestDistance == -1))
                    {
                        shortestDistance = Vector2.Distance(location, player.spritePosition);
                        closestPlayer = player;
                    }
                }
            }
            // No playing player was found, so the enemy is hidden as well as left without a
            // target.
            if (shortestDistance == -1f)
            {
                isVisible = false;
            }
            return closestPlayer;
        }

        /// <summary>
        /// Returns the heading after one frame of turning. The angle to the player from Atan2,
        /// minus the current rotation, is passed through WrapAngle and clamped to plus or minus
        /// turnSpeed. With turnSpeed 0.07 and a 0.5 radian gap, the heading closes 0.07 per call,
        /// so about 8 calls.
        /// </summary>
        public float turnToFace(Vector2 playerPosition)
        {
            float x = playerPosition.X - spritePosition.X;
            float y = playerPosition.Y - spritePosition.Y;
            float desiredAngle = (float)Math.Atan2(y, x);

            float difference = WrapAngle(desiredAngle - rotation);

            difference = MathHelper.Clamp(difference, -turnSpeed, turnSpeed);
            return WrapAngle(rotation + difference);

        }

        public override void Draw(SpriteBatch spriteBatch, Camera camera)
        {
            // Drawn at full texture size, centred on its position and offset by the camera, with
            // spriteEffects applying the flip and a layer depth of 0.5.
            spriteBatch.Draw(spriteTexture, new Rectangle((int)(spritePosition.X - camera.Position.X),
                (int)(spritePosition.Y - camera.Position.Y), spriteTexture.Width, spriteTexture.Height),
                null, Color.White, rotation, new Vector2(spriteTexture.Width / 2, spriteTexture.Height / 2), spriteEffects, 0.5f);

            base.Draw(spriteBatch, camera);
        }
    }
}
