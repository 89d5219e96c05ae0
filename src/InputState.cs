/*
 * Menu input for the screens: ScreenManager calls Update once a frame, and each screen asks it
 * for menu actions. Every action answers to the gamepad and to the keyboard, with the keys that
 * GameInput.MapButtons1 pairs with the same buttons. The keyboard is shared, so a key press
 * reports the controlling player, or PlayerIndex.One when there is none.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace PlatformHack
{
    public class InputState
    {
        public const int MaxInputs = 4;

        public readonly KeyboardState[] CurrentKeyboardStates = new KeyboardState[MaxInputs];
        public readonly GamePadState[] CurrentGamePadStates = new GamePadState[MaxInputs];
        public readonly bool[] GamePadWasConnected = new bool[MaxInputs];

        readonly KeyboardState[] LastKeyboardStates = new KeyboardState[MaxInputs];
        readonly GamePadState[] LastGamePadStates = new GamePadState[MaxInputs];

        /// <summary>
        /// The key that stands in for each button; A also answers to Enter (see IsMenuSelect).
        /// </summary>
        static readonly Dictionary<Buttons, Keys> ButtonKeys = new Dictionary<Buttons, Keys>
        {
            { Buttons.A, Keys.Space },
            { Buttons.B, Keys.Escape },
            { Buttons.X, Keys.X },
            { Buttons.Start, Keys.Escape },
            { Buttons.Back, Keys.M },
            { Buttons.LeftTrigger, Keys.Z },
            { Buttons.RightTrigger, Keys.LeftAlt },
            { Buttons.DPadUp, Keys.Up },
            { Buttons.DPadDown, Keys.Down },
            { Buttons.DPadLeft, Keys.Left },
            { Buttons.DPadRight, Keys.Right },
        };

        public void Update()
        {
            // While the name entry is open the keys are typed into it, not into the screens.
            KeyboardState keyboard = Guide.IsVisible ? new KeyboardState() : Keyboard.GetState();

            for (int i = 0; i < MaxInputs; i++)
            {
                LastKeyboardStates[i] = CurrentKeyboardStates[i];
                LastGamePadStates[i] = CurrentGamePadStates[i];

                CurrentKeyboardStates[i] = keyboard;
                CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);

                if (CurrentGamePadStates[i].IsConnected)
                    GamePadWasConnected[i] = true;
            }
        }

        public bool IsNewKeyPress(Keys key, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            playerIndex = controllingPlayer ?? PlayerIndex.One;
            int i = (int)playerIndex;

            return CurrentKeyboardStates[i].IsKeyDown(key) && LastKeyboardStates[i].IsKeyUp(key);
        }

        /// <summary>
        /// A new press of the button on the controlling player's gamepad (any gamepad when null),
        /// or of the key that stands in for it.
        /// </summary>
        public bool IsNewButtonPress(Buttons button, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            for (int i = 0; i < MaxInputs; i++)
            {
                playerIndex = (PlayerIndex)i;

                if (controllingPlayer.HasValue && controllingPlayer.Value != playerIndex)
                    continue;

                if (CurrentGamePadStates[i].IsButtonDown(button) && LastGamePadStates[i].IsButtonUp(button))
                    return true;
            }

            Keys key;
            if (ButtonKeys.TryGetValue(button, out key))
                return IsNewKeyPress(key, controllingPlayer, out playerIndex);

            playerIndex = controllingPlayer ?? PlayerIndex.One;
            return false;
        }

        public bool IsMenuSelect(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewKeyPress(Keys.Enter, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.A, controllingPlayer, out playerIndex);
        }

        public bool IsMenuCancel(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewButtonPress(Buttons.B, controllingPlayer, out playerIndex);
        }

        public bool IsMenuX(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewButtonPress(Buttons.X, controllingPlayer, out playerIndex);
        }

        public bool IsMenuUp(PlayerIndex? controllingPlayer)
        {
            return IsMenuMove(Buttons.DPadUp, Buttons.LeftThumbstickUp, controllingPlayer);
        }

        public bool IsMenuDown(PlayerIndex? controllingPlayer)
        {
            return IsMenuMove(Buttons.DPadDown, Buttons.LeftThumbstickDown, controllingPlayer);
        }

        public bool IsMenuLeft(PlayerIndex? controllingPlayer)
        {
            return IsMenuMove(Buttons.DPadLeft, Buttons.LeftThumbstickLeft, controllingPlayer);
        }

        public bool IsMenuRight(PlayerIndex? controllingPlayer)
        {
            return IsMenuMove(Buttons.DPadRight, Buttons.LeftThumbstickRight, controllingPlayer);
        }

        public bool IsPauseGame(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
        }

        public bool IsMapMenu(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex);
        }

        bool IsMenuMove(Buttons pad, Buttons stick, PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewButtonPress(pad, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(stick, controllingPlayer, out playerIndex);
        }
    }
}
