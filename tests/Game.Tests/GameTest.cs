using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using wellato;
using Xunit;

// MonoGame runs one game at a time in a process, and its window and drawing belong to one thread:
// every test runs on the same one.
[assembly: CollectionBehavior(DisableTestParallelization = true, MaxParallelThreads = 1)]

namespace Game.Tests
{
    /// <summary>
    /// Runs one Game1 as Program.Main joins it, stepped frame by frame (Update and Draw) with a
    /// fixed 1/60 s, driven through the stand-in's test-set keyboard and pad states. Saves go to a
    /// temporary folder. The game's statics outlive a game, so each test starts them afresh.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string saveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        protected Game1 game;

        protected GameTest()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", saveFolder);
            Guide.SimulateTrialMode = true;
            Keyboard.SimulatedState = new KeyboardState();
            for (int i = 0; i < GamePad.SimulatedStates.Length; i++)
                GamePad.SimulatedStates[i] = null;
            // The intro is nearly over: its first frame still runs, as at any start.
            Game1.creditsCounter = 3.98f;
            Game1.mode = 0;
            Game1.newModeUnlocked = false;
            Game1.controllingPlayer = PlayerIndex.One;
            Game1.scrollOffset = Vector2.Zero;
            EnemyDrums.smallChain = 0;
            EnemyDrums.bigChain = 0;
            game = new Game1();
        }

        public virtual void Dispose()
        {
            game.Dispose();
            Keyboard.SimulatedState = null;
            if (Directory.Exists(saveFolder))
                Directory.Delete(saveFolder, true);
        }

        protected T Get<T>(string field)
        {
            return (T)typeof(Game1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
        }

        internal CalculusWarrior Player { get { return Get<CalculusWarrior>("player"); } }
        internal Music Soundtrack { get { return Get<Music>("soundtrack"); } }
        internal Weapon PlayerWeapon { get { return Get<Weapon>("playerWeapon"); } }
        internal List<Enemy> Enemies { get { return Get<List<Enemy>>("Enemies"); } }
        protected GameState State { get { return Game1.gameState; } }

        internal static Particle[] Active(ParticleSystem system)
        {
            Particle[] particles = (Particle[])typeof(ParticleSystem).GetField("particles", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(system);
            return particles.Where(p => p.Active).ToArray();
        }

        protected void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                game.Tick();
        }

        protected void WaitFor(Func<bool> condition, int maxFrames = 150)
        {
            for (int i = 0; !condition(); i++)
            {
                Assert.True(i < maxFrames, "the game did not get there in " + maxFrames + " frames");
                game.Tick();
            }
        }

        protected void Hold(params Keys[] keys) { Keyboard.SimulatedState = new KeyboardState(keys); }

        /// <summary>
        /// Down for one frame, up for the next.
        /// </summary>
        protected void Press(Keys key)
        {
            Hold(key);
            Frames(1);
            Hold();
            Frames(1);
        }

        protected static GamePadState Pad(params Buttons[] buttons) { return new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, buttons); }

        protected void Press(Buttons button)
        {
            GamePad.SimulatedStates[0] = Pad(button);
            Frames(1);
            GamePad.SimulatedStates[0] = Pad();
            Frames(1);
        }

        /// <summary>
        /// From start-up to the main menu, with the intro already over, its fades done and the save
        /// loaded.
        /// </summary>
        protected void StartAtMainMenu()
        {
            WaitFor(() => Get<bool>("isLoaded") && MenuReady());
        }

        protected bool MenuReady() { return !State.HUDFadeIn && !State.HUDFadeOut; }

        /// <summary>
        /// Selects the entry, waiting first until the menu takes a selection.
        /// </summary>
        protected void Choose(int entry)
        {
            WaitFor(MenuReady);
            while (State.GetMenuSelected() < entry)
                Press(Keys.Down);
            Press(Keys.Enter);
        }

        /// <summary>
        /// Starts a game in the mode the way the mode select does, once the save is loaded.
        /// </summary>
        protected void StartGame(int mode)
        {
            WaitFor(() => Get<bool>("isLoaded"));
            Game1.mode = mode;
            game.InitializeVariables();
            game.SetGameState("Gameplay");
            game.SetMenuState("Base");
            Frames(1);
        }

        /// <summary>
        /// Moves the beat clock to just before the given sixteenth of the current bar, at 120 BPM.
        /// </summary>
        protected void JustBefore(int sixteenth)
        {
            Soundtrack.counter = (sixteenth - 0.05) * 60 / (4 * Soundtrack.BPM);
        }

        /// <summary>
        /// Moves the beat clock on to the first sixteenth of the next bar.
        /// </summary>
        protected void ToNextDownbeat()
        {
            JustBefore(16);
            WaitFor(() => Soundtrack.sixteenthNote == 0, 3);
            WaitFor(() => Soundtrack.sixteenthNote == 1, 12);
        }
    }
}
