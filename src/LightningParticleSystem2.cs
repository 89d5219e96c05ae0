/*
 * Sets up a VectorParticleSystem that throws spark particles, each living a fixed five seconds.
 * Every spark gets the same single radial vector along +X and an empty gravity list. Each is
 * randomly given one of three path types (straight, sine curve or cosine curve), which are passed
 * to VectorParticle together with the inherited curveDictionary. Spawn points are moved up to 10
 * pixels right, and the sine variant also starts 10 pixels higher.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace PlatformHack
{
    /// <summary>
    /// A particle system that sends sparks sideways along straight, sine and cosine curves, like a bolt of lightning.
    /// </summary>
    public class LightningParticleSystem2: VectorParticleSystem
    {
        /// <summary>
        /// contructor
        /// </summary>
        /// <param name="lev">the level</param>
        /// <param name="howManyEffects">the maximum amount of particles for this particle system</param>
        internal LightningParticleSystem2(Level lev, int howManyEffects)
            : base(lev, howManyEffects)
        { }

        /// <summary>
        /// initializes level constants for this system
        /// </summary>
        protected override void InitializeConstants()
        {
            // The minimum and maximum lifetimes are equal, so RandomBetween always yields exactly
            // 5 seconds; both acceleration limits are zero.
            texture = lev.game.TextureLoader.particleTextures.Spark;
            minInitialSpeed = 20;
            maxInitialSpeed = 100;
            minAcceleration = 0;
            maxAcceleration = 0;
            minLifetime = 5f;
            maxLifetime = 5f;
            minScale = 0.5f;
            maxScale = 1f;
            minNumParticles = 10;
            maxNumParticles = 1000;
            minRotationSpeed = 5.0f;
            maxRotationSpeed = 10.0f;
        }

        /// <summary>
        /// generates a vector for its direction of particles
        /// </summary>
        /// <returns></returns>
        private Vector2 GetLightningVector()
        {
            float angle = RandomBetween(0, (float)Math.PI / 4);
            return new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
        }

        /// <summary>
        /// overrides the base particle system's initialize particle
        /// </summary>
        /// <param name="p">the particle to initialize</param>
        /// <param name="where">where to spawn the particle</param>
        protected override void InitializeParticle(VectorParticle p, Vector2 where)
        {


            // The radial list holds one large +X vector and the gravity list stays empty;
            // VectorParticle.Initialize receives both lists as they are.
            List<Vector2> radialVectorList = new List<Vector2>();
            List<Vector2> gravityList = new List<Vector2>();
            radialVectorList.Add(new Vector2(20000, 0));
            float lifetime = RandomBetween(minLifetime, maxLifetime);
            float scale = RandomBetween(minScale, maxScale);
            float rotationSpeed = RandomBetween(minRotationSpeed, maxRotationSpeed);
            // Random.Next(3) returns 0, 1 or 2 with equal odds, so about a third of the sparks get
            // each path type.
            int curvetype = GameParticleSystem.Random.Next(3);
            VectorParticle.ParticleType randType = VectorParticle.ParticleType.Normal;
            if (curvetype == 0)
            {
                randType = VectorParticle.ParticleType.Normal;
                where = new Vector2(where.X + RandomBetween(0, 10), where.Y);
            }
            // These are separate if statements, but curvetype holds a single value, so only one
            // branch runs.
            if (curvetype == 1)
            {
                // Only the sine variant also moves its spawn point 10 pixels toward smaller Y,
                // which is up on screen.
                randType = VectorParticle.ParticleType.CurveSine;
                where = new Vector2(where.X + RandomBetween(0, 10), where.Y - 10);
            }
            if (curvetype == 2)
            {
                randType = VectorParticle.ParticleType.CurveCos;
                where = new Vector2(where.X + RandomBetween(0, 10), where.Y);
            }
            p.Initialize(where, radialVectorList, gravityList,
                lifetime, scale, rotationSpeed, randType, curveDictionary);


        }
    }
}
