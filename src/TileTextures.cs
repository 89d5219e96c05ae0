/*
 * Groups tile textures into one struct: seven A blocks, two B blocks, and one each for exit,
 * ladder, platform, spikes and spring.
 */
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    public struct TileTextures
    {
        /// <summary>
        /// Block textures are numbered from zero within each letter group.
        /// </summary>
        public Texture2D BlockA0Texture;
        public Texture2D BlockA1Texture;
        public Texture2D BlockA2Texture;
        public Texture2D BlockA3Texture;
        public Texture2D BlockA4Texture;
        public Texture2D BlockA5Texture;
        public Texture2D BlockA6Texture;
        public Texture2D BlockB0Texture;
        public Texture2D BlockB1Texture;
        public Texture2D ExitTexture;
        public Texture2D Ladder0Texture;
        public Texture2D PlatformTexture;
        public Texture2D Spikes0Texture;
        public Texture2D Spring0Texture;
    }
}
