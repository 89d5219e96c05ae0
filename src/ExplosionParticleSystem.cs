/*
 * Configures an explosion pool: one particle per burst with a speed of 40 to 50 px/s in a random
 * direction, 0.5 to 1 s of life, and random scale and spin, each then given a braking
 * acceleration.
 */
using Microsoft.Xna.Framework;

namespace PlatformHack
{
    public class ExplosionParticleSystem : ParticleSystem
    {
        internal ExplosionParticleSystem(Level lev, int howManyEffects)
            :base(lev, howManyEffects)
        {
        }

        // This is where we define all the values which controls the behaviour of an
        // ExplosionParticleSystem.
        protected override void InitializeConstants()
        {
            textureFilename = "explosion";
           

            minInitialSpeed = 40.0f;
            maxInitialSpeed = 50.0f;
            minAcceleration = 0.0f;
            maxAcceleration = 0.0f;
            minLifetime = 0.5f;
            maxLifetime = 1.0f;
            minScale = 0.3f;
            maxScale = 0.8f;

            minNumParticles = 1;
            maxNumParticles = 1;

            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            // The base picks velocity and lifetime first, and the next line replaces the zero
            // acceleration with −velocity / lifetime. For example, 45 px/s over 0.75 s gives 60
            // px/s² against the motion, which at a constant rate halts the particle as its life
            // ends.
            base.InitializeParticle(p, where);

            // The explosion animation is entirely
            // created using this acceleration curve.
            p.Acceleration = -p.Velocity / p.Lifetime;
        }
    }
}
