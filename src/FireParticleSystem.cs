/*
 * Fire effect on the shared particle pool: each particle gets no direction or acceleration
 * vectors, a white tint, a 0.1 to 0.5 second life and one of two types picked at random. Texture
 * and ranges are fixed in InitializeConstants, which the base constructor calls before sizing the
 * pool.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    public class FireParticleSystem : VectorParticleSystem
    {
        internal FireParticleSystem(Level lev, int howManyEffects)
            : base(lev, howManyEffects)
        {
        }

        protected override void InitializeConstants()
        {
            texture = lev.game.TextureLoader.particleTextures.Fire;
            // Set here, during base construction, because this class has no constructor body that
            // assigns a colour.
            col = Color.White;

            minInitialSpeed = 20;
            maxInitialSpeed = 100;

            minAcceleration = 00.0f;
            maxAcceleration = 0.0f;

            minLifetime = .1f;
            maxLifetime = .5f;

            minScale = 1.0f;
            maxScale = 3.0f;

            minNumParticles = 10;
            maxNumParticles = 300;

            minRotationSpeed = 1f;
            maxRotationSpeed = 3;
        }

        private Vector2 GetLightningVector()
        {
            float angle = RandomBetween(0, MathHelper.PiOver4);
            return new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));

        }

       

        protected override void InitializeParticle(VectorParticle p, Vector2 where)
        {
            List<Vector2> dirList = new List<Vector2>();
            List<Vector2> accList = new List<Vector2>();


            // Determine lifetime, velocity, and rotation speed
            float lifetime = RandomBetween(minLifetime, maxLifetime);

            float scale = RandomBetween(minScale, maxScale);

            float rotationSpeed = RandomBetween(minRotationSpeed, maxRotationSpeed);
            // Next(2) gives 0 or 1 with equal odds: 0 keeps the Normal type with a 0 to 10 pixel
            // shift right, 1 picks the Random type and also lifts the start point 10 pixels.
            int randomState = GameParticleSystem.Random.Next(2);
            VectorParticle.ParticleType type = VectorParticle.ParticleType.Normal;
            if (randomState == 0)
            {
                type = VectorParticle.ParticleType.Normal;
                where = new Vector2(where.X + RandomBetween(0, 10), where.Y);
            }
            if (randomState == 1)
            {
                type = VectorParticle.ParticleType.Random;
                where = new Vector2(where.X + RandomBetween(0, 10), where.Y -10);
            }
            p.Initialize(where, dirList, accList, lifetime, scale, rotationSpeed, type, this.curveDictionary);
        }
    }
}
