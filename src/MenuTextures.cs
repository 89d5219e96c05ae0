/*
 * Collects the menu screen's textures and one string into a single struct; every field keeps its
 * default until assigned.
 */
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    public struct MenuTextures
    {
        public Texture2D bgMenu;
        public Texture2D Logo1;
        public Texture2D Logo2;
        public Texture2D LogoSmall;
        public Texture2D Controls;
        /// <summary>
        /// Button icons, one texture per gamepad control.
        /// </summary>
        public Texture2D AButton;
        public Texture2D BButton;
        public Texture2D XButton;
        public Texture2D YButton;
        public Texture2D LeftStickButton;
        public Texture2D RightStickButton;
        public Texture2D DPadButton;
        public Texture2D LeftTriggerButton;
        public Texture2D RightTriggerButton;
        /// <summary>
        /// The only field that is not a texture; as a string it defaults to null.
        /// </summary>
        public string TestString;
        public Texture2D PlayerPic;
        public Texture2D OldManPic;
        public Texture2D GirlPic;
        public Texture2D SelectGear;
    }
}
