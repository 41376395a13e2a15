/*
 * Checks how waves send enemies and how they end. It covers where an enemy first appears and how
 * it closes on the player, how many enemies waves 1 and 2 hold, the life given on reaching wave 3,
 * and what a game over resets before the title returns. ShootDown stands in for the player by
 * hiding every visible enemy each frame, so waves can be cleared without aiming.
 */
using System;
using System.Collections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Notebook_Shooter.Tests
{
    public class WaveTests
    {
        [Fact]
        public void WaveOneEnemiesEnterAtTheViewsEdgeAndHomeIn()
        {
            Harness.Run(1, (game, pads) => Arrive(game, pads[0]));
        }

        IEnumerable Arrive(Engine game, VirtualPad pad)
        {
            yield return Harness.ToPlay(game, pad);
            Player player = game.player[0];
            yield return Harness.Until(() => game.enemyList.Exists(e => e.isVisible), 300, "an enemy");
            Enemy enemy = game.enemyList.Find(e => e.isVisible);
            Vector2 offset = enemy.spritePosition - game.camera.Position;
            // The distance to the nearest of the view's four edges. The view is 1280 by 720 pixels
            // from the camera position.
            float fromEdge = Math.Min(Math.Min(Math.Abs(offset.X), Math.Abs(offset.X - 1280)),
                Math.Min(Math.Abs(offset.Y), Math.Abs(offset.Y - 720)));
            // The enemy is within its speed of an edge, so it appears at the edge rather than
            // inside the view.
            Assert.True(fromEdge <= enemy.speed, "spawned " + fromEdge + " from the view's edge");

            float distance = Vector2.Distance(enemy.spritePosition, player.spritePosition);
            // Passes if, within 400 frames, the enemy gets 200 pixels closer than where it started
            // or is gone.
            yield return Harness.Until(() => !enemy.isVisible ||
                Vector2.Distance(enemy.spritePosition, player.spritePosition) < distance - 200, 400, "the enemy closing in");
        }

        /// <summary>
        /// Shoots down every enemy as it comes until the wave ends, and counts them.
        /// </summary>
        static IEnumerable ShootDown(Engine game, int[] count)
        {
            // count is an int array because an iterator cannot take a ref parameter. The caller
            // reads count[0] afterwards.
            int wave = game.waveSystem.waveNumber;
            // The loop ends on the frame the wave number changes, and it fails if that takes 1500
            // frames.
            for (int frame = 0; game.waveSystem.waveNumber == wave; frame++)
            {
                Assert.True(frame < 1500, "wave " + wave + " never ended");
                foreach (Enemy enemy in game.enemyList)
                {
                    if (enemy.isVisible)
                    {
                        // Each enemy is counted once, on the first frame it is visible, because it
                        // is hidden at once.
                        enemy.isVisible = false;
                        count[0]++;
                    }
                }
                yield return null;
            }
        }

        [Fact]
        public void ClearedWavesRaiseTheWaveAndOddWavesGiveALife()
        {
            Harness.Run(1, (game, pads) => Clear(game, pads[0]));
        }

        IEnumerable Clear(Engine game, VirtualPad pad)
        {
            yield return Harness.ToPlay(game, pad);
            Player player = game.player[0];
            int[] count = new int[1];
            // The wave waits for all its enemies, though none is left alive between them.
            yield return ShootDown(game, count);
            // Wave 1 held 5 enemies.
            Assert.Equal(2, game.waveSystem.waveNumber);
            Assert.Equal(5, count[0]);
            // Two frames pass before lives are read. Reaching wave 2 gives no life, so lives stay
            // at 3.
            yield return Harness.Frames(2);
            Assert.Equal(3, player.lives);

            count[0] = 0;
            yield return ShootDown(game, count);
            // Wave 2 holds 8 enemies. Reaching wave 3 adds a life, taking lives from 3 to 4, and
            // sets the 1-up flag.
            Assert.Equal(8, count[0]);
            yield return Harness.Frames(2);
            Assert.Equal(3, game.waveSystem.waveNumber);
            Assert.Equal(4, player.lives);
            Assert.True(player.show1Up);
        }

        [Fact]
        public void GameOverResetsWavesPlayersAndCameraAndReturnsToTheTitle()
        {
            Harness.Run(1, (game, pads) => Over(game, pads[0]));
        }

        IEnumerable Over(Engine game, VirtualPad pad)
        {
            yield return Harness.ToPlay(game, pad);
            Player player = game.player[0];
            // The camera, cash, pistol level and wave are all moved off their starting values so
            // that the reset shows in each one.
            game.camera.Position = new Vector2(600, 1400);
            player.money = 300;
            player.pistolLevel = 3;
            game.waveSystem.waveNumber = 4;
            player.lives = 1;
            yield return Harness.Until(() => game.enemyList.Exists(e => e.isVisible), 300, "an enemy");
            // With one life left, an enemy placed on the player ends the game.
            game.enemyList.Find(e => e.isVisible).spritePosition = player.spritePosition;

            // The game over comes while the state is still Playing, with the player out.
            yield return Harness.Until(() => game.isGameOver, 200, "the game over");
            Assert.Equal(Engine.GameStates.Playing, game.currentState);
            Assert.False(player.isPlaying);

            // Within 700 frames the game returns to the title.
            yield return Harness.Until(() => game.currentState == Engine.GameStates.Menu, 700, "the title");
            Assert.False(game.isGameOver);
            Assert.Equal(TitleScreen.TypeOfMenu.Title, game.title.menuType);
            Assert.Equal(1, game.waveSystem.waveNumber);
            Assert.DoesNotContain(game.enemyList, e => e.isVisible);
            // The camera goes back to 561, 1353, not to where it was set above.
            Assert.Equal(new Vector2(561, 1353), game.camera.Position);
            Assert.Equal(3, player.lives);
            Assert.Equal(0, player.money);
            Assert.Equal(1, player.pistolLevel);
            Assert.False(player.isPlaying);

            // A new game starts from wave 1 with the player joined again.
            yield return Harness.MenuReady(game);
            yield return pad.Tap(Buttons.A);
            Assert.Equal(Engine.GameStates.Playing, game.currentState);
            Assert.True(player.isPlaying);
        }
    }
}
