/*
 * Reads the keyboard and one gamepad each frame and turns them into movement axes and per-action
 * button states. getInput keeps the previous frame's states, polls fresh ones, derives HMovement
 * and VMovement, then drives each ButtonMap through NewPress, Press or Release. A press counts as
 * new only when the input is down now and was up at the previous call, so getInput must run once
 * per frame. MapButtons1 and MapButtons2 choose between two layouts.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace PlatformHack
{
    public class GameInput
    {
        const float MoveStickScale = 1.0f;
        public GamePadState currentGamePadState;
        public KeyboardState currentKeyboardState;
        KeyboardState LastKeyboardStates;
        GamePadState LastGamePadStates;

        /// <summary>
        /// Stick values run roughly from -1 to 1. The arrow keys override them with exactly -1 or
        /// 1, and VMovement is negative for up.
        /// </summary>
        public float HMovement, VMovement;

        public ButtonMap JumpButton, Attack1Button, Attack2Button, InventoryButton, Switch1Button, Switch2Button, Switch1BackButton, Switch2BackButton, ArtifactButton, MenuButton, UseButton, DodgeButton, MapButton, PowerButton;
        PlayerIndex playerIndex;
        public PlayerIndex gamePlayerIndex
        {
            get
            {
                return this.playerIndex;
            }
            set
            {
                this.playerIndex = value;
            }
        }

        public GameInput()
        {
            MapButtons1();
        }
        /// <summary>
        /// Default layout, set by the constructor. Every action that getInput polls gets a key and
        /// a button here, except Use, which only the second layout binds.
        /// </summary>
        public void MapButtons1()
        {
            JumpButton = new ButtonMap("Jump", Keys.Space, Buttons.A);
            Attack1Button = new ButtonMap("Attack1", Keys.LeftControl, Buttons.Y);
            Attack2Button = new ButtonMap("Attack2", Keys.LeftShift, Buttons.X);
            DodgeButton = new ButtonMap("Dodge", Keys.Tab, Buttons.B);
            PowerButton = new ButtonMap("Power", Keys.Z, Buttons.LeftTrigger);
            ArtifactButton = new ButtonMap("Artifact", Keys.LeftAlt, Buttons.RightTrigger);
            Switch1Button = new ButtonMap("Switch1", Keys.Q, Buttons.LeftShoulder);
            Switch2Button = new ButtonMap("Switch2", Keys.A, Buttons.RightShoulder);
            MenuButton = new ButtonMap("Menu", Keys.Escape, Buttons.Start);
            MapButton = new ButtonMap("Map", Keys.M, Buttons.Back);
            InventoryButton = new ButtonMap("Inventory", Keys.I, Buttons.DPadDown);
            Switch1BackButton = new ButtonMap("Switch1Back", Keys.I, Buttons.DPadDown);
            Switch2BackButton = new ButtonMap("Switch2Back", Keys.I, Buttons.DPadDown);

        }

        /// <summary>
        /// Reassigns only the actions listed here. Dodge, Power, Artifact, Map and the switch-back
        /// entries keep whatever ButtonMap objects were set before, so calling this after
        /// MapButtons1 leaves those bindings in place.
        /// </summary>
        public void MapButtons2()
        {
            JumpButton = new ButtonMap("Jump", Keys.Space, Buttons.LeftTrigger);
            Attack1Button = new ButtonMap("Attack1", Keys.LeftControl, Buttons.RightStick);
            Attack2Button = new ButtonMap("Attack2", Keys.LeftShift, Buttons.RightTrigger);
            InventoryButton = new ButtonMap("Inventory", Keys.I, Buttons.B);
            Switch1Button = new ButtonMap("Switch1", Keys.Q, Buttons.LeftShoulder);
            Switch2Button = new ButtonMap("Switch2", Keys.W, Buttons.RightShoulder);
            MenuButton = new ButtonMap("Menu", Keys.Escape, Buttons.Start);
            UseButton = new ButtonMap("Use", Keys.U, Buttons.RightShoulder);
        }

        public void getInput(GameTime GT)
        {
            // Saving the previous states before polling gives the new-press checks something to
            // compare against. On the first call the saved states are defaults with nothing down,
            // so anything already held at start counts as a new press.
            this.LastKeyboardStates = currentKeyboardState;
            this.LastGamePadStates = currentGamePadState;
            this.currentGamePadState = GamePad.GetState(gamePlayerIndex);
            this.currentKeyboardState = Keyboard.GetState();

            this.HMovement = currentGamePadState.ThumbSticks.Left.X * MoveStickScale;
            // The stick's Y is inverted so that pushing up gives a negative value, matching the Up
            // arrow's -1.
            this.VMovement = currentGamePadState.ThumbSticks.Left.Y * -MoveStickScale;

            // Keys are tested in order, so with Up and Down both held VMovement ends at -1, and
            // with Left and Right both held HMovement ends at 1.
            if (currentKeyboardState.IsKeyDown(Keys.Down)) VMovement = 1;
            if (currentKeyboardState.IsKeyDown(Keys.Up)) VMovement = -1;
            if (currentKeyboardState.IsKeyDown(Keys.Left)) HMovement = -1;
            if (currentKeyboardState.IsKeyDown(Keys.Right)) HMovement = 1;
            updateButton(JumpButton, GT);
            updateButton(Attack1Button, GT);
            updateButton(Attack2Button, GT);
            updateButton(InventoryButton, GT);
            updateButton(Switch1Button, GT);
            updateButton(Switch2Button, GT);
            updateButton(MenuButton, GT);
            updateButton(ArtifactButton, GT);
            updateButton(DodgeButton, GT);
            updateButton(MapButton, GT);
            updateButton(PowerButton, GT);
            if (UseButton != null)
            {
                updateButton(UseButton, GT);
            }
        }
        public void updateButton(ButtonMap button, GameTime GT)
        {
            // One device starting a press wins over the other still being held, so pressing Space
            // while A is already down still reports a new press. The button releases only when
            // neither is down.
            if (IsNewButtonPress(button.Button) || IsNewKeyPress(button.Key))
            {
                button.NewPress(GT);
            }
            else if (currentGamePadState.IsButtonDown(button.Button) || currentKeyboardState.IsKeyDown(button.Key))
            {
                button.Press(GT);
            }
            else
            {
                button.Release(GT);
            }
        }
        public bool IsNewKeyPress(Keys key)
        {
            return (currentKeyboardState.IsKeyDown(key) && LastKeyboardStates.IsKeyUp(key));
        }

        public bool IsNewButtonPress(Buttons button)
        {
            return (currentGamePadState.IsButtonDown(button) && LastGamePadStates.IsButtonUp(button));
        }

    }
}
