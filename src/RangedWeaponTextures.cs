/*
 * Groups projectile textures for ranged weapons into one struct, one field per projectile; it has
 * no logic, and fields stay null until assigned.
 */
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    public struct RangedWeaponTextures
    {
        public Texture2D Bullet1Texture;
        public Texture2D Bullet2Texture;
        public Texture2D GrenadeTexture;
        public Texture2D RocketTexture;
        public Texture2D ThrownAxeTexture;
        public Texture2D ThrownWebTexture;
        public Texture2D ThrownSpellTexture;
        public Texture2D MissileTexture;
        public Texture2D LazerTexture;
        public Texture2D PoisonDartTexture;
    }
}
