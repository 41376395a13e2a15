/*
 * Drives the title, pause, upgrade-shop, tutorial, credits, exit and trial screens through
 * scripted input and checks the game's state after each step. Each test hands an iterator script
 * to Harness.Run, which passes in the running Engine and its virtual pads. The scripts yield
 * nested scripts, frame waits and taps, and assert between them. The Step and Choose helpers wait
 * for the menu to accept input before each press, because a press made during the menu's delay is
 * ignored. Every menu position is reached from First, the entry the menu opens on, so the number
 * of d-pad steps in a script decides which entry is chosen.
 */
using System;
using System.Collections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Notebook_Shooter.Tests
{
    public class MenuTests
    {
        /// <summary>
        /// Moves the highlight with the pad's d-pad, once the menu takes input.
        /// </summary>
        static IEnumerable Step(Engine game, VirtualPad pad, Buttons button)
        {
            // Without this wait, a tap could land inside the menu's input delay and move nothing,
            // and the next assertion would still see the old entry.
            yield return Harness.MenuReady(game);
            yield return pad.Tap(button);
        }

        /// <summary>
        /// Steps to an entry and chooses it with A.
        /// </summary>
        static IEnumerable Choose(Engine game, VirtualPad pad, params Buttons[] steps)
        {
            // Each step is a full Step script, so the menu is waited on again before every press.
            // With no steps given, A picks the entry that is already highlighted.
            foreach (Buttons button in steps)
            {
                yield return Step(game, pad, button);
            }
            yield return Harness.MenuReady(game);
            yield return pad.Tap(Buttons.A);
        }

        [Fact]
        public void TitleMenuSlidesInAndStepsRoundWithPadAndArrowKeys()
        {
            Harness.Run(1, (game, pads) => Title(game, pads[0]));
        }

        IEnumerable Title(Engine game, VirtualPad pad)
        {
            yield return Harness.ToMenu(game, pad);
            TitleScreen title = game.title;
            // Just after the menu opens it is still sliding in from the right, so its x is past
            // the resting value of 470.
            Assert.True(title.AllX > 470);
            yield return Harness.Until(() => !title.isMovingLeft, 60, "the menu in place");
            Assert.Equal(470, title.AllX);

            Assert.Equal(TitleScreen.MenuStates.First, title.menuState);
            // Up from First wraps round to Fifth, and Down from Fifth wraps back to First.
            yield return Step(game, pad, Buttons.DPadUp);
            Assert.Equal(TitleScreen.MenuStates.Fifth, title.menuState);
            yield return Step(game, pad, Buttons.DPadDown);
            Assert.Equal(TitleScreen.MenuStates.First, title.menuState);
            yield return Step(game, pad, Buttons.DPadDown);
            Assert.Equal(TitleScreen.MenuStates.Second, title.menuState);

            // The arrow keys move the same highlight as the d-pad, and they also have to wait out
            // the menu's delay.
            yield return Harness.MenuReady(game);
            yield return VirtualKeyboard.Tap(Keys.Down);
            Assert.Equal(TitleScreen.MenuStates.Third, title.menuState);
            yield return Harness.MenuReady(game);
            yield return VirtualKeyboard.Tap(Keys.Up);
            Assert.Equal(TitleScreen.MenuStates.Second, title.menuState);
            // Moving through the entries never leaves the Menu state.
            Assert.Equal(Engine.GameStates.Menu, game.currentState);
        }

        [Fact]
        public void FirstPlayJoinsAndRunsTheTutorialIntoPlay()
        {
            Harness.Run(1, (game, pads) => FirstPlay(game, pads[0]));
        }

        IEnumerable FirstPlay(Engine game, VirtualPad pad)
        {
            yield return Harness.ToMenu(game, pad);
            // On a first game, A on Play joins only the pressing pad's player and opens the
            // tutorial instead of the level.
            yield return pad.Tap(Buttons.A);
            Assert.True(game.player[0].isPlaying);
            Assert.False(game.player[1].isPlaying);
            Assert.Equal(Engine.GameStates.Tutorial, game.currentState);
            Assert.Same(game.tutorial1Texture, game.currentTutorial);
            // Each A turns one tutorial page. After the second page, play starts and firstTime is
            // cleared.
            yield return pad.Tap(Buttons.A);
            Assert.Same(game.tutorial2Texture, game.currentTutorial);
            Assert.Equal(Engine.GameStates.Tutorial, game.currentState);
            yield return pad.Tap(Buttons.A);
            Assert.Equal(Engine.GameStates.Playing, game.currentState);
            Assert.False(game.firstTime);
        }

        [Fact]
        public void StartPausesToTheTitleAndPlayResumesTheSameGame()
        {
            Harness.Run(1, (game, pads) => Pause(game, pads[0]));
        }

        IEnumerable Pause(Engine game, VirtualPad pad)
        {
            yield return Harness.ToPlay(game, pad);
            Player player = game.player[0];
            // This known cash value is checked again after resuming, which shows that the same
            // player carries on.
            player.money = 40;
            // Start during play opens the title menu as a pause, and the title holds the player
            // who paused.
            yield return pad.Tap(Buttons.Start);
            Assert.Equal(Engine.GameStates.Menu, game.currentState);
            Assert.True(game.isPaused);
            Assert.Same(player, game.title.player);
            // The title's fade is see-through at a corner the menu leaves free, so the paused game shows.
            Color[] fade = new Color[1];
            // Reads the single pixel at the fade texture's bottom-left corner, at x 0 and y 719.
            game.title.fadedBackround.GetData(0, new Rectangle(0, 719, 1, 1), fade, 0, 1);
            // An alpha strictly between 0 and 255 means the pixel is part-transparent.
            Assert.InRange(fade[0].A, 1, 254);
            Vector2 position = player.spritePosition;

            // For 600 ms the menu takes no choice, so the press that opened it selects nothing.
            yield return pad.Tap(Buttons.A);
            Assert.Equal(Engine.GameStates.Menu, game.currentState);
            // Choose waits out the delay, and then A on Play resumes the game instead of starting
            // a new one. Position, cash and joined state all stay unchanged.
            yield return Choose(game, pad);
            Assert.Equal(Engine.GameStates.Playing, game.currentState);
            Assert.False(game.isPaused);
            Assert.Equal(position, player.spritePosition);
            Assert.Equal(40, player.money);
            Assert.True(player.isPlaying);

            // Back pauses the game just as Start does.
            yield return pad.Tap(Buttons.Back);
            Assert.Equal(Engine.GameStates.Menu, game.currentState);
            Assert.True(game.isPaused);
        }

        [Fact]
        public void UpgradeShopBuysLevelsForThePausingPlayer()
        {
            Harness.Run(2, (game, pads) => Shop(game, pads[0], pads[1]));
        }

        IEnumerable Shop(Engine game, VirtualPad pad, VirtualPad second)
        {
            TitleScreen title = game.title;
            yield return Harness.ToMenu(game, pad);
            // Unpaused, Upgrade only sounds the error and the title stays.
            yield return Choose(game, pad, Buttons.DPadDown);
            Assert.Equal(TitleScreen.TypeOfMenu.Title, title.menuType);
            Assert.Equal(Engine.GameStates.Menu, game.currentState);
            Assert.True(title.timeDelayMilliseconds > 0);

            // Up goes back to Play. The two A taps turn the two tutorial pages, because this is a
            // first game.
            yield return Choose(game, pad, Buttons.DPadUp);
            yield return pad.Tap(Buttons.A);
            yield return pad.Tap(Buttons.A);
            Assert.Equal(Engine.GameStates.Playing, game.currentState);
            // The second pad's Start joins player two during play, which the right/left switch
            // further down depends on.
            yield return second.Tap(Buttons.Start);
            Player player = game.player[0];
            Assert.True(game.player[1].isPlaying);
            // With 550, the player can buy the $50 pistol level and then the machine-gun unlock,
            // which ends at 0 cash.
            player.money = 550;

            // Start from pad one pauses for player one, so Upgrade now opens that player's shop on
            // its first entry.
            yield return pad.Tap(Buttons.Start);
            yield return Choose(game, pad, Buttons.DPadDown);
            Assert.Equal(TitleScreen.TypeOfMenu.Upgrade, title.menuType);
            Assert.Equal(TitleScreen.MenuStates.First, title.menuState);
            Assert.Same(player, title.player);
            yield return Harness.MenuReady(game);
            // The strings are read one frame after the menu is ready, once they show the
            // highlighted entry.
            yield return null;
            // At pistol level 1 the entry offers Speed for $50. At level 2 it offers Damage for
            // $100.
            Assert.Equal("$50 Pistol", title.firstString);
            Assert.Equal("Speed", title.upgradeTypeString);

            // A buys the highlighted weapon's next level, down to exactly no cash left.
            yield return pad.Tap(Buttons.A);
            // 550 - 50 = 500.
            Assert.Equal(2, player.pistolLevel);
            Assert.Equal(500, player.money);
            yield return Harness.MenuReady(game);
            yield return null;
            Assert.Equal("$100 Pistol", title.firstString);
            Assert.Equal("Damage", title.upgradeTypeString);
            // Down moves to the machine-gun entry, which is not owned yet and so offers the
            // unlock.
            yield return Step(game, pad, Buttons.DPadDown);
            yield return Harness.MenuReady(game);
            yield return null;
            Assert.Equal("Unlock Machine Gun", title.upgradeTypeString);
            yield return pad.Tap(Buttons.A);
            // The unlock costs the remaining 500, which takes cash to exactly 0.
            Assert.Equal(1, player.machineLevel);
            Assert.Equal(0, player.money);

            // Without the cash, or at the top level, A buys nothing.
            yield return Choose(game, pad);
            // With 0 cash, A leaves the level at 1 and starts the menu's delay.
            Assert.Equal(1, player.machineLevel);
            Assert.True(title.timeDelayMilliseconds > 0);
            // Level 6 is the top level. Even with 5000 cash, the pistol entry shows Fully
            // Upgraded, and A changes neither the level nor the cash.
            player.pistolLevel = 6;
            player.money = 5000;
            yield return Step(game, pad, Buttons.DPadUp);
            yield return Harness.MenuReady(game);
            yield return null;
            Assert.Equal("Fully Upgraded", title.upgradeTypeString);
            yield return pad.Tap(Buttons.A);
            Assert.Equal(6, player.pistolLevel);
            Assert.Equal(5000, player.money);

            // Right goes to the other playing player's shop and round again.
            yield return Step(game, pad, Buttons.DPadRight);
            Assert.Same(game.player[1], title.player);
            // Player two is playing, so Right reaches that player's shop, and Left returns to
            // player one.
            Assert.Equal(PlayerIndex.Two, title.currentPlayer);
            yield return Step(game, pad, Buttons.DPadLeft);
            Assert.Same(player, title.player);

            // Back leads to the title.
            yield return Step(game, pad, Buttons.DPadUp);
            Assert.Equal(TitleScreen.MenuStates.Fifth, title.menuState);
            yield return Choose(game, pad);
            Assert.Equal(TitleScreen.TypeOfMenu.Title, title.menuType);
        }

        [Fact]
        public void HowToPlayShowsBothPagesAndReturnsToTheTitle()
        {
            Harness.Run(1, (game, pads) => HowToPlay(game, pads[0]));
        }

        IEnumerable HowToPlay(Engine game, VirtualPad pad)
        {
            yield return Harness.ToMenu(game, pad);
            // Two downs from First reach Third, How To Play, which shows the same two tutorial
            // pages as a first game.
            yield return Choose(game, pad, Buttons.DPadDown, Buttons.DPadDown);
            Assert.Equal(Engine.GameStates.Tutorial, game.currentState);
            Assert.Same(game.tutorial1Texture, game.currentTutorial);
            yield return pad.Tap(Buttons.A);
            Assert.Same(game.tutorial2Texture, game.currentTutorial);
            // After the second page, the game returns to the title menu and sets the current page
            // back to the first.
            yield return pad.Tap(Buttons.A);
            Assert.Equal(Engine.GameStates.Menu, game.currentState);
            Assert.Equal(TitleScreen.TypeOfMenu.Title, game.title.menuType);
            Assert.Same(game.tutorial1Texture, game.currentTutorial);
        }

        [Fact]
        public void CreditsShowUntilA()
        {
            Harness.Run(1, (game, pads) => Credits(game, pads[0]));
        }

        IEnumerable Credits(Engine game, VirtualPad pad)
        {
            yield return Harness.ToMenu(game, pad);
            // Two ups from First wrap through Fifth to Fourth, which is Credits.
            yield return Choose(game, pad, Buttons.DPadUp, Buttons.DPadUp);
            Assert.Equal(Engine.GameStates.Credits, game.currentState);
            // Thirty frames without input leave the credits up. Only A closes them.
            yield return Harness.Frames(30);
            Assert.Equal(Engine.GameStates.Credits, game.currentState);
            yield return pad.Tap(Buttons.A);
            Assert.Equal(Engine.GameStates.Menu, game.currentState);
        }

        [Fact]
        public void ExitClosesTheGame()
        {
            Harness.Run(1, (game, pads) => Exit(game, pads[0]), expectExit: true);
        }

        IEnumerable Exit(Engine game, VirtualPad pad)
        {
            yield return Harness.ToMenu(game, pad);
            // One up from First wraps to Fifth, which is Exit. The 30 frames give the game time to
            // close.
            yield return Choose(game, pad, Buttons.DPadUp);
            yield return Harness.Frames(30);
        }

        [Fact]
        public void TrialScreenSignsInThenOpensTheMarketplace()
        {
            Harness.Run(1, (game, pads) => Trial(game, pads[0]));
        }

        IEnumerable Trial(Engine game, VirtualPad pad)
        {
            yield return Harness.ToPlay(game, pad);
            // With nobody signed in, the HUD shows the default tag for pad one.
            Assert.Equal("Player 1", game.hud.gamerTag[0]);
            // Cash of 1000 brings up the trial screen within 5 frames.
            game.player[0].money = 1000;
            yield return Harness.Until(() => game.currentState == Engine.GameStates.Trial, 5, "the trial screen");

            // Nobody is signed in, so Y asks for a sign-in first.
            pad.Hold(Buttons.Y);
            // Y is held rather than tapped. The wait ends once the game reads Y as down, and by
            // then the sign-in has set the HUD tag to the machine's user name.
            yield return Harness.Until(() => GamePad.GetState(PlayerIndex.One).IsButtonDown(Buttons.Y), 60, "Y");
            Assert.Equal(Environment.UserName, game.hud.gamerTag[0]);
            Assert.Equal(Engine.GameStates.Trial, game.currentState);
            // Signed in, Y opens the marketplace, which sells nothing, and play goes on.
            yield return Harness.Until(() => game.currentState == Engine.GameStates.Playing, 5, "play");
            // Y is released only after play resumes. The game stays in trial mode and is not left
            // paused.
            pad.Hold(Buttons.Y, false);
            Assert.True(Guide.IsTrialMode);
            Assert.False(game.isPaused);
        }
    }
}
