using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Notebook_Shooter
{
    /// <summary>
    /// Spawns the waves of enemies. Engine clears enemiesAlive after each Update and any visible
    /// enemy sets it again, so Update reads the previous frame's answer.
    /// </summary>
    public class WaveSystem
    {
        public int waveNumber = 1;
        public Vector2 countLocation;
        public bool enemiesAlive;

        public int enemiesSpawned;
        public int spawnTimer;
        // Frames of rest before a wave starts, while its number is shown.
        public int pauseTimer = 180;
        public int spawnDelay = 40;
        // Engine's enemies, kept from Update so that resetWaveSystem can hide them.
        public List<Enemy> enemyList = new List<Enemy>();
        Random generator = new Random();

        /// <summary>
        /// Each wave is three enemies bigger than the one before.
        /// </summary>
        public int waveSize()
        {
            return 5 + (waveNumber - 1) * 3;
        }

        public void Update(Engine game)
        {
            enemyList = game.enemyList;
            if (pauseTimer > 0)
            {
                pauseTimer--;
            }
            else if (enemiesSpawned < waveSize())
            {
                if (spawnTimer <= 0)
                {
                    spawnEnemy(game);
                    enemiesSpawned++;
                    spawnTimer = spawnDelay;
                }
                else
                {
                    spawnTimer--;
                }
            }
            else if (!enemiesAlive)
            {
                // The whole wave has spawned and none of it is left.
                waveNumber++;
                enemiesSpawned = 0;
                spawnTimer = 0;
                pauseTimer = 180;
            }
        }

        /// <summary>
        /// Reuses a hidden enemy, or adds a new one, at a point on the view's edge.
        /// </summary>
        public void spawnEnemy(Engine game)
        {
            Enemy enemy = game.enemyList.Find(e => !e.isVisible);
            if (enemy == null)
            {
                enemy = new Enemy();
                enemy.LoadContent(game.Content);
                game.enemyList.Add(enemy);
            }
            enemy.makeEnemy(game.NewEnemyLocation(), game, pickType());
        }

        /// <summary>
        /// Waves 1 and 2 bring e1, waves 3 and 4 mix e1 and e2, and from wave 5 on e2 and e3 come;
        /// slow and fast are mixed at random.
        /// </summary>
        public Enemy.enemyType pickType()
        {
            int top = Math.Min((waveNumber - 1) / 2, 2);
            int tier = generator.Next(Math.Max(top - 1, 0), top + 1);
            return (Enemy.enemyType)(tier * 2 + generator.Next(2));
        }

        public void Draw(SpriteBatch spriteBatch, SpriteFont font)
        {
            if (pauseTimer > 0)
            {
                String count = "Wave " + waveNumber;
                spriteBatch.DrawString(font, count, countLocation, Color.Navy, 0, font.MeasureString(count) / 2, 1f, SpriteEffects.None, 0);
            }
        }

        public void resetWaveSystem()
        {
            waveNumber = 1;
            enemiesSpawned = 0;
            spawnTimer = 0;
            pauseTimer = 180;
            enemiesAlive = false;
            foreach (Enemy enemy in enemyList)
            {
                enemy.isVisible = false;
            }
        }
    }
}
