using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace PlatformHack
{
    //Effect for collision
    public class ExplosionSmokeParticleSystem : ParticleSystem
    {
        internal ExplosionSmokeParticleSystem(Level lev, int howManyEffects) : base(lev, howManyEffects) { }

        protected override void InitializeConstants()
        {
            textureFilename = "smoke";

            // High initial speed with lots of deceleration will make the particle
            // fly out and then sharply slow down, as if popping out of a confined volume.
            // To make the smoke appear more homogenous, it also has a lot of variation
            // in particle lifetime.
            minInitialSpeed = 10;
            maxInitialSpeed = 40;
            minAcceleration = -10;
            maxAcceleration = -50;

            // long lifetime
            minLifetime = 1.0f;
            maxLifetime = 2.5f;

            // big, much bigger than other effects
            minScale = 0.3f;
            maxScale = 1.0f;

            // rotate
            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;

            minNumParticles = 1;
            maxNumParticles = 5;
        }
    }
}
