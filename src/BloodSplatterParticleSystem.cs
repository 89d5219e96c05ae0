/*
 * Blood splash on the shared particle pool: each drop is launched with one random upward vector
 * and pulled by the base gravity vector, tinted with the colour given at construction and drawn
 * with the blood spot texture. Drops live 0.5 to 1 second and get rotation speeds of 5 to 10,
 * higher than the other effects here.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    public class BloodSplatterParticleSystem : VectorParticleSystem
    {
        internal BloodSplatterParticleSystem(Level lev, int howManyEffects, Color col)
            : base(lev, howManyEffects)
        {
            // Assigned after the base constructor has already built the pool; only Draw reads col.
            this.col = col;
        }

        protected override void InitializeConstants()
        {
            texture = lev.game.TextureLoader.particleTextures.BloodSpot;

            minInitialSpeed = 20;
            maxInitialSpeed = 100;

            minAcceleration = 00.0f;
            maxAcceleration = 0.0f;

            minLifetime = .5f;
            maxLifetime = 1f;

            minScale = .5f;
            maxScale = 2.0f;

            minNumParticles = 10;
            maxNumParticles = 1000;

            minRotationSpeed = 5f;
            maxRotationSpeed = 10f;
        }

        private Vector2 GetBloodVector()
        {
            float angle = RandomBetween(0, MathHelper.PiOver4);
            return new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));

        }

        /// <summary>
        /// Y is always below zero, so each drop starts upward, with sideways spread of up to 2000
        /// either way.
        /// </summary>
        private Vector2 getBloodVector2()
        {
            return new Vector2(RandomBetween(-2000, 2000), RandomBetween(-4000, 0));
        }

        protected override void InitializeParticle(VectorParticle p, Vector2 where)
        {
            List<Vector2> dirList = new List<Vector2>();
            List<Vector2> accList = new List<Vector2>();
            // Velocity and TimeSinceStart are cleared because the particle object is reused from
            // the pool.
            p.Velocity = new Vector2(0, 0);
            p.TimeSinceStart = 0.0f;
            accList.Add(GetGravityVector());
            dirList.Add(getBloodVector2());

            // Determine lifetime, velocity, and rotation speed
            float lifetime = RandomBetween(minLifetime, maxLifetime);

            float scale = RandomBetween(minScale, maxScale);

            float rotationSpeed = RandomBetween(minRotationSpeed, maxRotationSpeed);
            int randomState = GameParticleSystem.Random.Next(1);
            VectorParticle.ParticleType type = VectorParticle.ParticleType.Normal;
            // Normal drops start up to 10 pixels right of where.
            if (randomState == 0)
            {
                type = VectorParticle.ParticleType.Normal;
                where = new Vector2(where.X + RandomBetween(0, 10), where.Y);
            }
            if (randomState == 1)
            {
                type = VectorParticle.ParticleType.CurveSine;
                where = new Vector2(where.X + RandomBetween(0, 10), where.Y -10);
            }
            if (randomState == 2)
            {
                type = VectorParticle.ParticleType.CurveCos;
                where = new Vector2(where.X + RandomBetween(0, 10), where.Y);
            }


            
            p.Initialize(where, dirList, accList, lifetime, scale, rotationSpeed, type, this.curveDictionary);
        }
    }
}
