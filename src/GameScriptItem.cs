/*
 * This is used to store every dialog that the level has to render.
 */

namespace PlatformHack
{
    public class GameScriptItem
    {
        public string message;
        public bool isLeft;

        public GameScriptItem(bool isLeft, string msg)
        {
            this.isLeft = isLeft;
            this.message = msg;
        }
    }
}
