using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Notebook_Shooter.Tests
{
    /// <summary>
    /// A gamepad for the game, made with SDL's virtual joystick. The first one attached is
    /// PlayerIndex.One, the second Two, and so on.
    /// </summary>
    public class VirtualPad
    {
        // SDL's button numbers are the places in this list.
        static readonly Buttons[] sdlButtons = { Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Back, Buttons.BigButton,
            Buttons.Start, Buttons.LeftStick, Buttons.RightStick, Buttons.LeftShoulder, Buttons.RightShoulder,
            Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight };
        public const int LeftX = 0, LeftY = 1, RightX = 2, RightY = 3, TriggerRight = 5;

        const string Sdl = "libSDL2-2.0.so.0";
        [DllImport(Sdl)] static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport(Sdl)] static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
        [DllImport(Sdl)] static extern int SDL_NumJoysticks();
        [DllImport(Sdl)] static extern bool SDL_JoystickIsVirtual(int deviceIndex);
        [DllImport(Sdl)] static extern int SDL_JoystickDetachVirtual(int deviceIndex);

        readonly IntPtr handle;
        readonly PlayerIndex index;

        public VirtualPad(PlayerIndex index)
        {
            this.index = index;
            handle = SDL_JoystickOpen(SDL_JoystickAttachVirtual(1, 6, 15, 0));
            Assert.NotEqual(IntPtr.Zero, handle);
        }

        /// <summary>
        /// Unplugs the pads an earlier game in this process left, so the next ones are One, Two...
        /// </summary>
        public static void DetachAll()
        {
            for (int i = SDL_NumJoysticks() - 1; i >= 0; i--)
            {
                if (SDL_JoystickIsVirtual(i))
                {
                    SDL_JoystickDetachVirtual(i);
                }
            }
        }

        public void Hold(Buttons button, bool down = true)
        {
            SDL_JoystickSetVirtualButton(handle, Array.IndexOf(sdlButtons, button), (byte)(down ? 1 : 0));
        }

        public void Axis(int axis, short value)
        {
            SDL_JoystickSetVirtualAxis(handle, axis, value);
        }

        /// <summary>
        /// Pulls the right trigger for a few frames and lets it go; a trigger at rest is at the
        /// axis' lowest value.
        /// </summary>
        public IEnumerable Pull(int frames)
        {
            Axis(TriggerRight, 32767);
            yield return Seen(() => GamePad.GetState(index).Triggers.Right == 1);
            yield return Harness.Frames(frames);
            Axis(TriggerRight, -32768);
            yield return Seen(() => GamePad.GetState(index).Triggers.Right == 0);
        }

        /// <summary>
        /// Presses a button until the game has seen it, and lets it go again.
        /// </summary>
        public IEnumerable Tap(Buttons button)
        {
            Hold(button);
            yield return Seen(() => GamePad.GetState(index).IsButtonDown(button));
            Hold(button, false);
            yield return Seen(() => GamePad.GetState(index).IsButtonUp(button));
        }

        /// <summary>
        /// SDL applies a pad's state between frames, and a slow frame can be followed by several
        /// updates in one go, so a script waits for the game to see it rather than counting frames.
        /// </summary>
        static IEnumerable Seen(Func<bool> seen)
        {
            yield return Harness.Until(seen, 60, "the pad's state");
            yield return null;
        }
    }

    /// <summary>
    /// Arrow keys for the title menu, pushed into SDL's event queue as the window would get them.
    /// </summary>
    public static class VirtualKeyboard
    {
        [DllImport("libSDL2-2.0.so.0")] static extern int SDL_PushEvent(byte[] sdlEvent);

        static void Push(int type, Keys key)
        {
            int scancode = key == Keys.Up ? 82 : 81;
            byte[] sdlEvent = new byte[56];
            BitConverter.GetBytes(type).CopyTo(sdlEvent, 0);
            sdlEvent[12] = (byte)(type == 0x300 ? 1 : 0);
            BitConverter.GetBytes(scancode).CopyTo(sdlEvent, 16);
            BitConverter.GetBytes(scancode | 1 << 30).CopyTo(sdlEvent, 20);
            SDL_PushEvent(sdlEvent);
        }

        /// <summary>
        /// Presses Up or Down until the game sees it, then lets it go.
        /// </summary>
        public static IEnumerable Tap(Keys key)
        {
            Push(0x300, key);
            yield return Harness.Until(() => Keyboard.GetState().IsKeyDown(key), 60, "the key");
            yield return null;
            Push(0x301, key);
            yield return Harness.Until(() => Keyboard.GetState().IsKeyUp(key), 60, "the key let go");
        }
    }

    /// <summary>
    /// Steps a test's script once a frame, after the engine's own Update, as a component of the
    /// game. A step that yields an IEnumerable runs it first; a step that yields null waits a
    /// frame.
    /// </summary>
    public class Script : GameComponent
    {
        readonly Stack<IEnumerator> steps = new Stack<IEnumerator>();
        public Exception failure;
        public int frames;
        public bool finished;

        public Script(Game game, IEnumerable script) : base(game)
        {
            steps.Push(script.GetEnumerator());
        }

        public override void Update(GameTime gameTime)
        {
            try
            {
                if (++frames > 20000)
                {
                    throw new TimeoutException("the script ran too long");
                }
                while (steps.Count > 0)
                {
                    if (!steps.Peek().MoveNext())
                    {
                        steps.Pop();
                        continue;
                    }
                    if (steps.Peek().Current is IEnumerable inner)
                    {
                        steps.Push(inner.GetEnumerator());
                        continue;
                    }
                    return;
                }
                finished = true;
                Game.Exit();
            }
            catch (Exception e)
            {
                failure = e;
                Game.Exit();
            }
        }
    }

    public static class Harness
    {
        /// <summary>
        /// Creates and runs the real Engine as Program does, with the given number of pads, until
        /// the script ends; a failure in the script fails the test, and so does a game that stops
        /// before the script's end, unless the script is to make it exit.
        /// </summary>
        public static void Run(int padCount, Func<Engine, VirtualPad[], IEnumerable> script, bool expectExit = false)
        {
            Engine game = new Engine();
            VirtualPad.DetachAll();
            VirtualPad[] pads = new VirtualPad[padCount];
            for (int i = 0; i < padCount; i++)
            {
                pads[i] = new VirtualPad((PlayerIndex)i);
            }
            Script runner = new Script(game, script(game, pads));
            game.Components.Add(runner);
            game.Run();
            if (runner.failure != null)
            {
                throw new Exception("script failed at frame " + runner.frames, runner.failure);
            }
            Assert.True(runner.finished != expectExit, expectExit ? "the game did not exit" : "the game stopped early");
        }

        public static IEnumerable Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Waits until the condition holds, failing after the given number of frames.
        /// </summary>
        public static IEnumerable Until(Func<bool> condition, int frames, string what)
        {
            for (int i = 0; !condition(); i++)
            {
                if (i >= frames)
                {
                    throw new TimeoutException("never saw: " + what);
                }
                yield return null;
            }
        }

        /// <summary>
        /// From the start, the pad skips the intro and waits for the title menu to take input.
        /// </summary>
        public static IEnumerable ToMenu(Engine game, VirtualPad pad)
        {
            yield return Until(() => game.currentState == Engine.GameStates.Intro && game.introTimer < 390, 100, "the intro");
            yield return pad.Tap(Buttons.A);
            yield return Until(() => game.currentState == Engine.GameStates.Menu, 30, "the title menu");
            yield return MenuReady(game);
        }

        /// <summary>
        /// Waits out the menu's delay between two inputs.
        /// </summary>
        public static IEnumerable MenuReady(Engine game)
        {
            yield return Until(() => game.title.timeDelayMilliseconds <= 0, 60, "the menu's delay");
        }

        /// <summary>
        /// From the start, the first pad joins on the title with A and plays through the two
        /// tutorial pages into the game.
        /// </summary>
        public static IEnumerable ToPlay(Engine game, VirtualPad pad)
        {
            yield return ToMenu(game, pad);
            yield return pad.Tap(Buttons.A);
            yield return Until(() => game.currentState == Engine.GameStates.Tutorial, 30, "the tutorial");
            yield return pad.Tap(Buttons.A);
            yield return pad.Tap(Buttons.A);
            yield return Until(() => game.currentState == Engine.GameStates.Playing, 30, "play");
        }
    }
}
