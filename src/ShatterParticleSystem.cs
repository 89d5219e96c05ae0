/*
 * Configures the base particle pool for a shattering burst: every piece is launched with a random
 * upward vector and a constant downward gravity entry, so pieces spray out and fall. Texture and
 * ranges come from InitializeConstants, with lives of 0.01 to 0.5 seconds.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    public class ShatterParticleSystem : VectorParticleSystem
    {
        internal ShatterParticleSystem(Level lev, int howManyEffects, Color col)
            : base(lev, howManyEffects)
        {
            // Runs after the base constructor has built the pool; col is read only when drawing,
            // so setting it here is in time.
            this.col = col;
        }

        protected override void InitializeConstants()
        {
            texture = lev.game.TextureLoader.particleTextures.BloodSpot;

            minInitialSpeed = 10;
            maxInitialSpeed = 50;

            minAcceleration = 00.0f;
            maxAcceleration = 0.0f;
            
            minLifetime = 0.01f;
            maxLifetime = .5f;

            minScale = 1.0f;
            maxScale = 3.0f;

            minNumParticles = 10;
            // Per-effect pool size; the base class multiplies it by howManyEffects.
            maxNumParticles = 1000;

            minRotationSpeed = -2f;
            maxRotationSpeed = 2f;
        }

        private Vector2 GetBloodVector()
        {
            float angle = RandomBetween(0, MathHelper.PiOver4);
            return new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));

        }

        /// <summary>
        /// X in [-2000, 2000) and Y in [-8000, 0), so each piece starts moving upward with a wide
        /// sideways spread.
        /// </summary>
        private Vector2 getBloodVector2()
        {
            return new Vector2(RandomBetween(-2000, 2000), RandomBetween(-8000, 0));
        }

        protected override void InitializeParticle(VectorParticle p, Vector2 where)
        {
            List<Vector2> dirList = new List<Vector2>();
            List<Vector2> accList = new List<Vector2>();
            p.Velocity = new Vector2(0, 0);
            p.TimeSinceStart = 0.0f;
            accList.Add(GetGravityVector());
            dirList.Add(getBloodVector2());

            // Determine lifetime, velocity, and rotation speed
            float lifetime = RandomBetween(minLifetime, maxLifetime);

            float scale = RandomBetween(minScale, maxScale);

            float rotationSpeed = RandomBetween(minRotationSpeed, maxRotationSpeed);
            // Random.Next(1) returns 0 every time, so each piece gets the Normal type and a shift
            // of 0 to 10 pixels to the right of where.
            int randomState = GameParticleSystem.Random.Next(1);
            VectorParticle.ParticleType type = VectorParticle.ParticleType.Normal;
            if (randomState == 0)
            {
                type = VectorParticle.ParticleType.Normal;
                where = new Vector2(where.X + RandomBetween(0, 10), where.Y);
            }



            
            p.Initialize(where, dirList, accList, lifetime, scale, rotationSpeed, type, this.curveDictionary);
        }
    }
}
