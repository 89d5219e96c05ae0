/*
 * Configures a smoke particle system whose puffs rise in a narrow cone and drift sideways. The
 * constants set the counts, lifetimes and spin. PickRandomDirection gives the launch direction and
 * InitializeParticle adds a horizontal push on top of the base setup.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    public class SmokePlumeParticleSystem : ParticleSystem
    {
        internal SmokePlumeParticleSystem(Level lev, int howManyEffects) : base(lev, howManyEffects) { }
        protected override void InitializeConstants()
        {
            textureFilename = "smoke";

            minInitialSpeed = 20;
            maxInitialSpeed = 100;
            minAcceleration = 0.0f;
            maxAcceleration = 0.0f;
            minLifetime = 5.0f;
            maxLifetime = 7.0f;
            minScale = 0.5f;
            maxScale = 1.0f;
            minNumParticles = 7;
            maxNumParticles = 15;
            minRotationSpeed = -MathHelper.Pi / 8;
            maxRotationSpeed = MathHelper.Pi / 8;
        }

        protected override Vector2 PickRandomDirection()
        {
            // Angles between 80 and 100 degrees keep launches within 10 degrees of straight up.
            float angle = RandomBetween(MathHelper.ToRadians(80),
                                        MathHelper.ToRadians(100));
            Vector2 direction = Vector2.Zero;
            direction.X = (float)Math.Cos(angle);
            // The Y value is negated because screen Y grows downward, so a positive sine means up.
            direction.Y = -(float)Math.Sin(angle);
            return direction;
        }
        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);

            // Adds 10 to 50 of positive X acceleration, so every puff bends toward the right as it
            // rises.
            p.Acceleration.X += RandomBetween(10f, 50f);
        }
    }
}
