/*
 * Sets up a blue-violet puff effect. InitializeConstants chooses its texture, color and value
 * ranges, and InitializeParticle gives each new particle a random spreading velocity plus a
 * constant upward pull, passing both to VectorParticle.Initialize as lists.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    public class PoofParticleSystem : VectorParticleSystem
    {
        internal PoofParticleSystem(Level lev, int howManyEffects)
            : base(lev, howManyEffects)
        {

        }

        protected override void InitializeConstants()
        {
            texture = lev.game.TextureLoader.particleTextures.BloodSpot;
            col = Color.BlueViolet;
            minInitialSpeed = 20f;
            maxInitialSpeed = 100f;
            minAcceleration = 0f;
            maxAcceleration = 0f;
            minLifetime = .5f;
            maxLifetime = 2f;
            minScale = .5f;
            maxScale = 2f;
            minNumParticles = 10;
            maxNumParticles = 1000;
            minRotationSpeed = 5f;
            maxRotationSpeed = 10f;
        }


        private Vector2 GetFloatVector()
        {
            // Negative y points up on screen, so particles drift upward over their lifetime.
            return new Vector2(0, -200);
        }

        private Vector2 getRadialVector()
        {
            // x spans ±4000 and y spans ±2000, so particles spread wider sideways than vertically.
            return new Vector2(RandomBetween(-4000, 4000), RandomBetween(-2000, 2000));
        }


        protected override void InitializeParticle(VectorParticle p, Vector2 where)
        {
            List<Vector2> velocities = new List<Vector2>();
            List<Vector2> accelerations = new List<Vector2>();

            // The starting Velocity is zero; motion comes from the velocity and acceleration lists
            // passed to Initialize.
            p.Velocity = new Vector2(0, 0);
            p.TimeSinceStart = 0f;
            accelerations.Add(GetFloatVector());
            velocities.Add(getRadialVector());
            float lifetime = RandomBetween(minLifetime, maxLifetime);
            float scale = RandomBetween(minScale, maxScale);
            float rotationSpeed = RandomBetween(minRotationSpeed, maxRotationSpeed);
            // Next(1) returns 0, so the Normal branch below runs for every particle and shifts its
            // spawn point 0 to 10 pixels to the right.
            int randNum = GameParticleSystem.Random.Next(1);
            VectorParticle.ParticleType pt = VectorParticle.ParticleType.Normal;
            if (randNum == 0)
            {
                pt = VectorParticle.ParticleType.Normal;
                where = new Vector2(where.X + RandomBetween(0f, 10f), where.Y);
            }
            p.Initialize(
                where,
                velocities,
                accelerations,
                lifetime,
                scale,
                rotationSpeed,
                pt,
                curveDictionary);
        }
    }
}
