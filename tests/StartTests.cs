/*
 * Checks that the intro gives way to the title menu, either when it runs out or when pad A is
 * pressed, and that the title draws its five entries in order.
 */
using System.Collections;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Notebook_Shooter.Tests
{
    public class StartTests
    {
        [Fact]
        public void IntroRunsOutIntoTheTitleMenu()
        {
            // With no pads, the intro has to end on its own, within 450 frames.
            Harness.Run(0, (game, pads) => Script(game));
        }

        IEnumerable Script(Engine game)
        {
            Assert.Equal(Engine.GameStates.Intro, game.currentState);
            // The first state after the intro must be the title menu.
            yield return Harness.Until(() => game.currentState != Engine.GameStates.Intro, 450, "the end of the intro");
            Assert.Equal(Engine.GameStates.Menu, game.currentState);
            Assert.Equal(TitleScreen.TypeOfMenu.Title, game.title.menuType);
        }

        [Fact]
        public void PadAOnTheIntroOpensTheTitleMenu()
        {
            Harness.Run(1, (game, pads) => PadScript(game, pads[0]));
        }

        IEnumerable PadScript(Engine game, VirtualPad pad)
        {
            yield return Harness.Frames(10);
            yield return pad.Tap(Buttons.A);
            Assert.Equal(Engine.GameStates.Menu, game.currentState);
            // The title is drawn with its five entries.
            yield return Harness.Frames(40);
            Assert.Equal(new[] { "Play", "Upgrade", "How To Play", "Credits", "Exit" },
                new[] { game.title.firstString, game.title.secondString, game.title.thirdString, game.title.fourthString, game.title.fifthString });
        }
    }
}
