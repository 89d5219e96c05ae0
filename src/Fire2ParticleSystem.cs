/*
 * Sets up a VectorParticleSystem that emits flame particles scattered around the spawn point. Each
 * flame gets an empty radial list and one gravity vector pointing up the screen. It lives between
 * half a second and one and a half seconds and is scaled 1 to 5 times. The shared color is set to
 * white.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace PlatformHack
{
    /// <summary>
    /// A fire particle system: flames spawn scattered around a point and rise upwards.
    /// </summary>
    public class Fire2ParticleSystem : VectorParticleSystem
    {
        /// <summary>
        /// contructor
        /// </summary>
        /// <param name="lev">the level</param>
        /// <param name="howManyEffects">the maximum amount of particles for this particle system</param>
        internal Fire2ParticleSystem(Level lev, int howManyEffects)
            : base(lev, howManyEffects)
        { }

        /// <summary>
        /// initializes level constants for this system
        /// </summary>
        protected override void InitializeConstants()
        {
            texture = lev.game.TextureLoader.particleTextures.Fire;
            col = Color.White;
            minInitialSpeed = 20;
            maxInitialSpeed = 100;
            minAcceleration = 0;
            maxAcceleration = 0;
            minLifetime = 0.5f;
            maxLifetime = 1.5f;
            minScale = 1f;
            maxScale = 5f;
            minNumParticles = 10;
            maxNumParticles = 1000;
            minRotationSpeed = 1.0f;
            maxRotationSpeed = 3.0f;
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


            List<Vector2> radialVectorList = new List<Vector2>();
            List<Vector2> gravityList = new List<Vector2>();

            // The single gravity vector points toward negative Y, which is up in screen
            // coordinates, so the flames are pushed upward rather than down.
            gravityList.Add(new Vector2(0, -200));
            float lifetime = RandomBetween(minLifetime, maxLifetime);
            float scale = RandomBetween(minScale, maxScale);
            float rotationSpeed = RandomBetween(minRotationSpeed, maxRotationSpeed);
            // Normal type means no curve path. The spawn point is then moved by up to 100 pixels
            // either way on both axes, so (400, 300) can land anywhere from (300, 200) to (500,
            // 400).
            VectorParticle.ParticleType randType = VectorParticle.ParticleType.Normal;
            
                where = new Vector2(where.X + RandomBetween(-100, 100), where.Y + RandomBetween(-100, 100));

            p.Initialize(where, radialVectorList, gravityList,
                lifetime, scale, rotationSpeed, randType, curveDictionary);


        }
    }
}
