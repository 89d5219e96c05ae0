/*
 * Groups the player's sprite textures into one struct, one field per pose or action, plus a
 * separate white pixel texture.
 */
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    public struct PlayerTextures
    {
        public Texture2D IdleTexture;
        public Texture2D RunTexture;
        public Texture2D JumpTexture;
        public Texture2D CelebrateTexture;
        public Texture2D DieTexture;
        public Texture2D HitTexture;
        public Texture2D ShortSwing1Texture;
        public Texture2D ShootTexture;
        public Texture2D RunShootTexture;
        public Texture2D JumpShootTexture;
        public Texture2D JumpSwingTexture;
        public Texture2D ThrowTexture;
        public Texture2D DodgeRollTexture;

        /// <summary>
        /// Kept apart from the pose and action textures above.
        /// </summary>
        public Texture2D WhitePixelTexture;
    }
}
