/*
 * Configures a particle effect for the power attack. InitializeConstants sets the blue-dot texture
 * and the ranges the base class draws from. InitializeParticle gives each particle a random
 * lifetime, scale and spin from those ranges, zero velocity and a one-point path, then hands
 * everything to VectorParticle.Initialize along with the base class's curveDictionary.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PlatformHack
{
    public class PowerParticleSystem : VectorParticleSystem
    {
        public PowerParticleSystem(Level lev, int howManyEffects)
            : base(lev, howManyEffects)
        {
        }

        protected override void InitializeConstants()
        {
            texture = lev.game.TextureLoader.particleTextures.BlueDot;

            col = Color.White;
            minInitialSpeed = 20.0f;
            maxInitialSpeed = 100.0f;


            minAcceleration = 0;
            maxAcceleration = 0;

            minLifetime = 0.1f;
            maxLifetime = 0.5f;

            minScale = 0.5f;
            maxScale = 1.0f;
            minNumParticles = 10;
            maxNumParticles = 100;

            minRotationSpeed = 5.0f;
            maxRotationSpeed = 10.0f;
        }

        private Vector2 GetBloodVector()
        {
            float theta = RandomBetween(0, MathHelper.PiOver4);
            return new Vector2((float)Math.Cos(theta), (float)Math.Sin(theta));

        }
        private Vector2 getBloodVector2()
        {
            // The single path point has X between -2000 and 2000 and Y between -4000 and 0, so its
            // Y is never positive.
            return new Vector2(RandomBetween(-2000, 2000), RandomBetween(-4000, 0));
        }
        protected override void InitializeParticle(VectorParticle p, Vector2 where)
        {
            // Get the direction of the particle

            List<Vector2> velocities = new List<Vector2>();
            // Passed to Initialize empty.
            List<Vector2> accelerations = new List<Vector2>();
            // Velocity starts at zero; the one vector in velocities comes from getBloodVector2.
            p.Velocity = new Vector2(0, 0);
            velocities.Add(getBloodVector2());

            // Get the lifetime for the particle
            float lifetime = RandomBetween(minLifetime, maxLifetime);

            // Get the size for the particle
            float scale = RandomBetween(minScale, maxScale);

            // Get the rotation speed.
            float rotationSpeed = RandomBetween(minRotationSpeed, maxRotationSpeed);
            int randomState = GameParticleSystem.Random.Next(1);
            VectorParticle.ParticleType type = VectorParticle.ParticleType.Normal;
            // Normal particles are shifted 0 to 10 pixels right of the given point, spreading a
            // burst's starting positions along a short horizontal strip.
            if (randomState == 0)
            {
                type = VectorParticle.ParticleType.Normal;
                where = new Vector2(where.X + RandomBetween(0, 10), where.Y);
            }
            if (randomState == 1)
            {
                type = VectorParticle.ParticleType.CurveSine;
                where = new Vector2(where.X + RandomBetween(0, 10), where.Y - 10);
            }
            if (randomState == 2)
            {
                type = VectorParticle.ParticleType.CurveCos;
                where = new Vector2(where.X + RandomBetween(0, 10), where.Y);
            }
            // Initialize the particle.
            p.Initialize(where, velocities, accelerations, lifetime, scale, rotationSpeed, type, curveDictionary);
        }
    }
}
