/*
 * Checks a joined player's movement, shooting, weapon choice, damage and death, the trial cash
 * limit, and each weapon's fire pattern, using live wave-1 enemies. The helpers find the first
 * visible enemy, place it straight ahead of the player, and count the bullets that a held trigger
 * puts in flight. Scripts set fields such as money, weapon levels, enemy health or the wave
 * system's pauseTimer directly, so each case starts from known values instead of playing up to
 * them.
 */
using System.Collections;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Notebook_Shooter.Tests
{
    public class PlayerTests
    {
        static Enemy FirstEnemy(Engine game)
        {
            // List.Find returns null when no enemy is visible, and the wait in EnemyAhead depends
            // on that.
            return game.enemyList.Find(e => e.isVisible);
        }

        /// <summary>
        /// Waits for wave 1's first enemy and puts it in front of the player, who faces right,
        /// heading straight at the player.
        /// </summary>
        static IEnumerable EnemyAhead(Engine game, Player player, float distance)
        {
            yield return Harness.Until(() => FirstEnemy(game) != null, 300, "an enemy");
            FirstEnemy(game).spritePosition = player.spritePosition + new Vector2(distance, 0);
            // A rotation of Pi points the enemy along negative x, back toward the player. With a
            // distance of 0 it sits right on the player.
            FirstEnemy(game).rotation = MathHelper.Pi;
        }

        /// <summary>
        /// Holds the trigger for a number of frames, then counts the bullets in flight and clears
        /// them.
        /// </summary>
        static IEnumerable Shots(Player player, VirtualPad pad, int frames, List<int> counts)
        {
            yield return pad.Pull(frames);
            // Counts only the visible bullets, then hides them all so the next call starts
            // counting from zero.
            counts.Add(player.bulletList.FindAll(b => b.isVisible).Count);
            player.bulletList.ForEach(b => b.isVisible = false);
        }

        [Fact]
        public void JoinedPlayerWalksAndScrollsTheViewAtItsEdge()
        {
            Harness.Run(1, (game, pads) => Walk(game, pads[0]));
        }

        IEnumerable Walk(Engine game, VirtualPad pad)
        {
            yield return Harness.ToPlay(game, pad);
            Player player = game.player[0];
            Assert.True(player.isPlaying && player.isVisible);
            Vector2 start = player.spritePosition;
            float cameraX = game.camera.Position.X;

            // 32767 is the stick's full deflection to the right.
            pad.Axis(VirtualPad.LeftX, 32767);
            yield return Harness.Frames(20);
            // Twenty frames of full stick carry the player more than 50 pixels while the view
            // stays where it is.
            Assert.True(player.spritePosition.X > start.X + 50);
            Assert.Equal(cameraX, game.camera.Position.X);
            Assert.NotSame(player.bodyTexture1, player.bodyTexture2);

            // At the right edge of the view the player stays on screen and the view follows.
            yield return Harness.Until(() => game.camera.Position.X > cameraX + 20, 250, "the view scrolling");
            // 1280 is the view's width, so the player's x stays inside the view.
            Assert.True(player.spritePosition.X - game.camera.Position.X <= 1280);
            pad.Axis(VirtualPad.LeftX, 0);
        }

        [Fact]
        public void FiringKillsAnEnemyAndPaysTheShooter()
        {
            Harness.Run(1, (game, pads) => Fire(game, pads[0]));
        }

        IEnumerable Fire(Engine game, VirtualPad pad)
        {
            yield return Harness.ToPlay(game, pad);
            Player player = game.player[0];
            yield return EnemyAhead(game, player, 150);
            Enemy enemy = FirstEnemy(game);
            // With health 1, the first hit kills the enemy.
            enemy.health = 1;
            int worth = enemy.worth;

            // Three frames of trigger fire at the enemy 150 pixels ahead.
            yield return pad.Pull(3);
            yield return Harness.Until(() => !enemy.isVisible, 60, "the enemy shot");
            // The player started with no cash, so its money equals exactly the enemy's worth.
            Assert.Equal(worth, player.money);
        }

        [Fact]
        public void DPadSelectsOnlyOwnedWeapons()
        {
            Harness.Run(1, (game, pads) => Select(game, pads[0]));
        }

        IEnumerable Select(Engine game, VirtualPad pad)
        {
            yield return Harness.ToPlay(game, pad);
            Player player = game.player[0];
            // When the player owns only the pistol, Right keeps the pistol selected.
            yield return pad.Tap(Buttons.DPadRight);
            Assert.Equal(Player.ammoType.Pistol, player.currentWeapon);

            player.machineLevel = 1;
            player.rocketLevel = 1;
            yield return pad.Tap(Buttons.DPadRight);
            Assert.Equal(Player.ammoType.Machinegun, player.currentWeapon);
            // Left does not select a weapon the player lacks here, so the machine gun stays
            // selected.
            yield return pad.Tap(Buttons.DPadLeft);
            Assert.Equal(Player.ammoType.Machinegun, player.currentWeapon);
            // Down picks the rocket and Up picks the pistol, and both are owned.
            yield return pad.Tap(Buttons.DPadDown);
            Assert.Equal(Player.ammoType.Rocket, player.currentWeapon);
            yield return pad.Tap(Buttons.DPadUp);
            Assert.Equal(Player.ammoType.Pistol, player.currentWeapon);
        }

        [Fact]
        public void EnemyTouchCostsALifeThenTheLastLifeTakesThePlayerOut()
        {
            Harness.Run(1, (game, pads) => Touch(game, pads[0]));
        }

        IEnumerable Touch(Engine game, VirtualPad pad)
        {
            yield return Harness.ToPlay(game, pad);
            Player player = game.player[0];
            // Contact is judged where the enemy is drawn, centred on its position: one drawn just
            // clear of the player's hit circle, up and to the left, does not touch.
            yield return EnemyAhead(game, player, 0);
            // Speed 0 keeps the enemy where it is placed instead of letting it walk into the
            // player.
            FirstEnemy(game).speed = 0;
            FirstEnemy(game).spritePosition += new Vector2(8 - 30, player.spriteTexture.Height / 2 + 7 - 30);
            yield return null;
            Assert.Equal(3, player.lives);
            // An enemy placed right on the player costs one life on the next frame, taking lives
            // from 3 to 2.
            yield return EnemyAhead(game, player, 0);
            yield return null;
            Assert.Equal(2, player.lives);
            Assert.True(player.isInvincible && player.isPlaying);

            // Invincible, the player blinks and a second touch costs nothing.
            bool blinked = false;
            // Thirty frames are checked, and any frame in which the player is hidden counts as a
            // blink.
            for (int i = 0; i < 30; i++)
            {
                blinked |= !player.isVisible;
                yield return null;
            }
            Assert.True(blinked);
            Assert.Equal(2, player.lives);

            // Invincibility ends within 200 frames and leaves the player shown.
            yield return Harness.Until(() => !player.isInvincible, 200, "the invincibility to end");
            Assert.True(player.isVisible);
            // With one life left, the next touch ends the player's game. One frame later the
            // player is hidden, and the HUD shows Dead! in its slot.
            player.lives = 1;
            yield return EnemyAhead(game, player, 0);
            yield return null;
            Assert.False(player.isPlaying);
            yield return null;
            Assert.False(player.isVisible);
            Assert.Equal("Dead!", game.hud.pressStartStrings[0]);

            // A dead player cannot join again with Start.
            yield return pad.Tap(Buttons.Start);
            Assert.False(player.isPlaying);
        }

        [Fact]
        public void TrialLimitStopsCashAndShowsTheTrialScreenOnce()
        {
            Harness.Run(1, (game, pads) => Trial(game, pads[0]));
        }

        IEnumerable Trial(Engine game, VirtualPad pad)
        {
            // The game has to be in trial mode from the start for this test.
            Assert.True(Guide.IsTrialMode);
            yield return Harness.ToPlay(game, pad);
            Player player = game.player[0];
            // Starting from 998, the kill's worth takes cash to exactly 1000, the trial limit, and
            // brings up the trial screen.
            player.money = 998;
            yield return EnemyAhead(game, player, 200);
            FirstEnemy(game).health = 1;
            yield return pad.Pull(3);
            yield return Harness.Until(() => game.currentState == Engine.GameStates.Trial, 60, "the trial screen");
            Assert.Equal(1000, player.money);

            // B closes the trial screen and goes back to play, not to a pause.
            yield return pad.Tap(Buttons.B);
            Assert.Equal(Engine.GameStates.Playing, game.currentState);
            Assert.False(game.isPaused);
            // Cash stays stopped, and the screen does not come back in this game.
            player.money = 1500;
            yield return Harness.Frames(2);
            Assert.Equal(1000, player.money);
            Assert.Equal(Engine.GameStates.Playing, game.currentState);
        }

        [Fact]
        public void MachineGunFiresFasterFromLevelTwo()
        {
            Harness.Run(1, (game, pads) => MachineGun(game, pads[0]));
        }

        IEnumerable MachineGun(Engine game, VirtualPad pad)
        {
            yield return Harness.ToPlay(game, pad);
            Player player = game.player[0];
            // No enemy comes to stop a bullet meanwhile.
            game.waveSystem.pauseTimer = 1000;
            player.machineLevel = 1;
            player.currentWeapon = Player.ammoType.Machinegun;
            List<int> fired = new List<int>();
            // Over sixty frames of trigger, level 1 fires 5 to 7 bullets and level 2 fires 8 to
            // 10.
            yield return Shots(player, pad, 60, fired);
            player.machineLevel = 2;
            yield return Shots(player, pad, 60, fired);
            Assert.InRange(fired[0], 5, 7);
            Assert.InRange(fired[1], 8, 10);
        }

        [Fact]
        public void ShotgunSpreadAndRocketSplash()
        {
            Harness.Run(1, (game, pads) => Spread(game, pads[0]));
        }

        IEnumerable Spread(Engine game, VirtualPad pad)
        {
            yield return Harness.ToPlay(game, pad);
            Player player = game.player[0];
            // pauseTimer 1000 holds back the wave, so no enemy can stop a pellet before the count.
            game.waveSystem.pauseTimer = 1000;
            player.shotgunLevel = 2;
            player.currentWeapon = Player.ammoType.Shotgun;
            List<int> pellets = new List<int>();
            yield return Shots(player, pad, 20, pellets);
            player.shotgunLevel = 3;
            yield return Shots(player, pad, 20, pellets);
            // Level 2 fires 3 pellets and level 3 fires 5.
            Assert.Equal(new[] { 3, 5 }, pellets);

            // A rocket's blast also takes an enemy beside the one it strikes.
            game.waveSystem.pauseTimer = 0;
            player.rocketLevel = 1;
            player.currentWeapon = Player.ammoType.Rocket;
            // Lets the wave run again until two enemies are up, within 400 frames.
            yield return Harness.Until(() => game.enemyList.FindAll(e => e.isVisible).Count == 2, 400, "two enemies");
            yield return EnemyAhead(game, player, 150);
            Enemy struck = FirstEnemy(game);
            Enemy beside = game.enemyList.Find(e => e.isVisible && e != struck);
            // Places the second enemy 40 pixels below the struck one, facing the same way.
            beside.spritePosition = struck.spritePosition + new Vector2(0, 40);
            beside.rotation = MathHelper.Pi;
            yield return pad.Pull(3);
            yield return Harness.Until(() => !struck.isVisible, 60, "the rocket's hit");
            Assert.False(beside.isVisible);
            // Both kills pay the shooter, each at its own worth.
            Assert.Equal(struck.worth + beside.worth, player.money);

            // The explosion lasts its 120 frames however many enemies the list holds, then frees
            // the rocket.
            Bullet rocket = player.bulletList.Find(b => b.isBoom);
            game.waveSystem.pauseTimer = 1000;
            // Hiding every enemy shows that the explosion's length does not depend on what it
            // hits.
            game.enemyList.ForEach(e => e.isVisible = false);
            yield return Harness.Frames(100);
            // The rocket is still exploding after 100 frames and is done within 30 more.
            Assert.True(rocket.isBoom);
            yield return Harness.Until(() => !rocket.isVisible, 30, "the explosion to end");
        }
    }
}
