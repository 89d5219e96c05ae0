/*
 * Groups particle effect textures into one struct with no behaviour; fields default to null until
 * assigned.
 */
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    public struct ParticleTextures
    {
        public Texture2D BloodSpot;
        public Texture2D BlueDot;
        public Texture2D Explosion1;
        public Texture2D Explosion2;
        public Texture2D Fire;
        public Texture2D Smoke;
        public Texture2D Spark;
        /// <summary>
        /// The shield comes in three sizes, each with its own texture.
        /// </summary>
        public Texture2D ShieldBig;
        public Texture2D ShieldMed;
        public Texture2D ShieldSmall;
        public Texture2D Beam1;
        public Texture2D Beam2;
        public Texture2D Heart;
        public Texture2D Swords;
        public Texture2D Skull;
    }
}
