/*
 * One game action bound to a key and a gamepad button. GameInput.updateButton drives it once a
 * frame through NewPress, Press or Release; isPressed is true while held (first frame included)
 * and isNewPress only on the first frame of a press.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace PlatformHack
{
    public class ButtonMap
    {
        public string Name;
        public Keys Key;
        public Buttons Button;
        public bool isPressed;
        public bool isNewPress;

        public ButtonMap(string name, Keys k, Buttons b)
        {
            Name = name;
            Key = k;
            Button = b;
        }

        public void NewPress(GameTime gameTime)
        {
            isPressed = true;
            isNewPress = true;
        }

        public void Press(GameTime gameTime)
        {
            isPressed = true;
            isNewPress = false;
        }

        public void Release(GameTime gameTime)
        {
            isPressed = false;
            isNewPress = false;
        }
    }
}
