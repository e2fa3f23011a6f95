// Stand-in for XNA Game Studio 3.1: Microsoft.Xna.Framework.Input (Keyboard, KeyboardState, Keys,
// GamePad, GamePadState, GamePadThumbSticks, GamePadDeadZone, Buttons). The keyboard and pads are
// MonoGame's; Keys and Buttons keep XNA's values, which MonoGame shares. A test may set the state a
// device reports (Keyboard.SimulatedState, GamePad.SimulatedStates); nothing else does.
extern alias MG;
using System;
using System.Linq;
using MgInput = MG::Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework.Input
{
    public enum Keys
    {
        Enter = 13, Escape = 27, Space = 32, Left = 37, Up = 38, Right = 39, Down = 40,
        A = 65, D = 68, S = 83, W = 87, LeftShift = 160, RightShift = 161
    }

    [Flags]
    public enum Buttons
    {
        DPadUp = 1, DPadDown = 2, Start = 16, Back = 32, LeftShoulder = 256, RightShoulder = 512,
        A = 4096, B = 8192, X = 16384, Y = 32768, RightTrigger = 4194304,
        LeftThumbstickUp = 268435456, LeftThumbstickDown = 536870912
    }

    public enum GamePadDeadZone { None, IndependentAxes, Circular }

    public struct KeyboardState
    {
        readonly MgInput.KeyboardState state;

        internal KeyboardState(MgInput.KeyboardState state) { this.state = state; }

        public KeyboardState(params Keys[] keys) : this(new MgInput.KeyboardState(keys.Select(k => (MgInput.Keys)k).ToArray())) { }

        public bool IsKeyDown(Keys key) { return state.IsKeyDown((MgInput.Keys)key); }
        public bool IsKeyUp(Keys key) { return state.IsKeyUp((MgInput.Keys)key); }
    }

    public static class Keyboard
    {
        /// <summary>
        /// Set by a test only: while not null, GetState reports it instead of the keyboard.
        /// </summary>
        public static KeyboardState? SimulatedState;

        public static KeyboardState GetState()
        {
            return SimulatedState ?? new KeyboardState(MgInput.Keyboard.GetState());
        }
    }

    public struct GamePadThumbSticks
    {
        public Vector2 Left;
        public Vector2 Right;
    }

    /// <summary>
    /// A state made with the constructor is connected; default(GamePadState) is not.
    /// </summary>
    public struct GamePadState
    {
        readonly MgInput.GamePadState state;

        internal GamePadState(MgInput.GamePadState state) { this.state = state; }

        public GamePadState(Vector2 leftThumbStick, Vector2 rightThumbStick, float leftTrigger, float rightTrigger, params Buttons[] buttons)
            : this(new MgInput.GamePadState(leftThumbStick.ToMg(), rightThumbStick.ToMg(), leftTrigger, rightTrigger,
                                            buttons.Select(b => (MgInput.Buttons)b).ToArray())) { }

        public bool IsConnected { get { return state.IsConnected; } }

        /// <summary>
        /// Y is positive upward.
        /// </summary>
        public GamePadThumbSticks ThumbSticks
        {
            get { return new GamePadThumbSticks { Left = Vector2.FromMg(state.ThumbSticks.Left), Right = Vector2.FromMg(state.ThumbSticks.Right) }; }
        }

        public bool IsButtonDown(Buttons button) { return state.IsButtonDown((MgInput.Buttons)button); }
        public bool IsButtonUp(Buttons button) { return state.IsButtonUp((MgInput.Buttons)button); }
    }

    public static class GamePad
    {
        /// <summary>
        /// Set by a test only: a state here is reported for its player instead of the pad.
        /// </summary>
        public static GamePadState?[] SimulatedStates = new GamePadState?[4];

        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            return GetState(playerIndex, GamePadDeadZone.IndependentAxes);
        }

        public static GamePadState GetState(PlayerIndex playerIndex, GamePadDeadZone deadZoneMode)
        {
            return SimulatedStates[(int)playerIndex]
                ?? new GamePadState(MgInput.GamePad.GetState((MG::Microsoft.Xna.Framework.PlayerIndex)playerIndex, (MgInput.GamePadDeadZone)deadZoneMode));
        }

        public static void SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
        {
            MgInput.GamePad.SetVibration((MG::Microsoft.Xna.Framework.PlayerIndex)playerIndex, leftMotor, rightMotor);
        }
    }
}
