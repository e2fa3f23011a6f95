using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace wellato
{
    /// <summary>
    /// Keeps this frame's and last frame's keyboard and pad states, so that a press counts once:
    /// on the frame a key or button goes down. Where a method takes a player, null means any pad,
    /// and the out parameter gives the player who pressed (the asked player, or One, for the
    /// keyboard, which serves every player).
    /// </summary>
    public class InputState
    {
        const int MaxPlayers = 4;

        KeyboardState currentKeyboardState;
        KeyboardState lastKeyboardState;
        GamePadState[] currentGamePadStates = new GamePadState[MaxPlayers];
        GamePadState[] lastGamePadStates = new GamePadState[MaxPlayers];

        // Set for a player once the pad is seen connected; a pad that was never there can't be
        // unplugged.
        public bool[] GamePadWasConnected = new bool[MaxPlayers];

        /// <summary>
        /// Reads the devices once a frame.
        /// </summary>
        public void Update()
        {
            lastKeyboardState = currentKeyboardState;
            currentKeyboardState = Keyboard.GetState();

            for (int i = 0; i < MaxPlayers; i++)
            {
                lastGamePadStates[i] = currentGamePadStates[i];
                currentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);
                if (currentGamePadStates[i].IsConnected)
                {
                    GamePadWasConnected[i] = true;
                }
            }
        }

        public bool IsNewKeyPress(Keys key, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            playerIndex = controllingPlayer ?? PlayerIndex.One;
            return currentKeyboardState.IsKeyDown(key) && lastKeyboardState.IsKeyUp(key);
        }

        public bool IsNewButtonPress(Buttons button, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            for (int i = 0; i < MaxPlayers; i++)
            {
                if ((controllingPlayer == null || controllingPlayer == (PlayerIndex)i) &&
                    currentGamePadStates[i].IsButtonDown(button) && lastGamePadStates[i].IsButtonUp(button))
                {
                    playerIndex = (PlayerIndex)i;
                    return true;
                }
            }
            playerIndex = controllingPlayer ?? PlayerIndex.One;
            return false;
        }

        // Select: Space, Enter, pad A or Start.
        public bool IsMenuSelect(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewKeyPress(Keys.Space, controllingPlayer, out playerIndex) ||
                   IsNewKeyPress(Keys.Enter, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.A, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
        }

        // Cancel: Escape, pad B or Back.
        public bool IsMenuCancel(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewKeyPress(Keys.Escape, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.B, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex);
        }

        // Up: the Up arrow, the D-pad or the left stick.
        public bool IsMenuUp(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewKeyPress(Keys.Up, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadUp, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickUp, controllingPlayer, out playerIndex);
        }

        // Down: the Down arrow, the D-pad or the left stick.
        public bool IsMenuDown(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewKeyPress(Keys.Down, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadDown, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickDown, controllingPlayer, out playerIndex);
        }

        // Pause: Escape, pad Back or Start.
        public bool IsPauseGame(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewKeyPress(Keys.Escape, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
        }
    }
}
