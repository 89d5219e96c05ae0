/*
 * Groups the item sprite textures into one value that can be passed around together; the struct
 * has no logic, and its fields stay null until assigned.
 */
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    public struct ItemTextures
    {
        public Texture2D PistolTexture;
        public Texture2D SwordTexture;
        public Texture2D Key01Texture;
        public Texture2D Key02Texture;
        public Texture2D Key03Texture;
        /// <summary>
        /// Doors and the chest keep separate open and closed textures, one field per state.
        /// </summary>
        public Texture2D Door01OpenTexture;
        public Texture2D Door01ClosedTexture;
        public Texture2D Door02OpenTexture;
        public Texture2D Door02ClosedTexture;
        public Texture2D Door03OpenTexture;
        public Texture2D Door03ClosedTexture;
        public Texture2D ChestOpenTexture;
        public Texture2D ChestClosedTexture;
        public Texture2D Orb01Texture;
        public Texture2D Orb02Texture;
    }
}
