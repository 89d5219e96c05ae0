/*
 * Bundles three weapon textures, a white pixel texture and three Animation values into one struct.
 */
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    public struct WeaponTextures
    {
        public Texture2D WepTexture1;
        public Texture2D WepTexture2;
        public Texture2D WepTexture3;
        public Texture2D WhitePixelTexture;

        public Animation WepAnimation1;
        public Animation WepAnimation2;
        public Animation WepAnimation3;
    }
}
