/*
 * Emits single heart particles for the ending: each lives exactly four seconds, fades in and back
 * out, and grows steadily while it is alive. InitializeParticle replaces the ranges set in
 * InitializeConstants with fixed values, and Draw computes colour and size from how far each
 * particle is through its life.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PlatformHack
{
    class EndGameHeartParticleSystem : VectorParticleSystem
    {
        public EndGameHeartParticleSystem(Level lev, int howManyEffects)
            : base(lev, howManyEffects) { }

        /// <summary>
        /// Set the properties that control the appearance of particles in this system.
        /// </summary>
        protected override void InitializeConstants()
        {
            texture = lev.game.TextureLoader.particleTextures.Heart;

            col = Color.White;

            minInitialSpeed = 20.0f;
            maxInitialSpeed = 100.0f;

            minAcceleration = 00.0f;
            maxAcceleration = 00.0f;

            minLifetime = 4.0f;
            maxLifetime = 4.0f;

            minScale = 0.5f;
            maxScale = 2.0f;

            minNumParticles = 1;
            maxNumParticles = 1;

            minRotationSpeed = 0.0f;
            maxRotationSpeed = 0.0f;
        }

        /// <summary>
        /// Customizes each particle's position.
        /// </summary>
       protected override void InitializeParticle(VectorParticle p, Vector2 where)
        {
            // Both motion lists are passed empty; lifetime is fixed at 4 seconds, scale at
            // maxScale (2.0) and rotation speed at 0.
            List<Vector2> velocities = new List<Vector2>();
            List<Vector2> accelerations = new List<Vector2>();
            float lifetime = 4.0f;
            float scale = maxScale;
            float rotationSpeed = 0.0f;
            VectorParticle.ParticleType partType = VectorParticle.ParticleType.Normal;
            p.Initialize(where, velocities, accelerations, lifetime, scale, rotationSpeed, partType, curveDictionary);
            p.Rotation = 0.0f;
        }

        public override void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {

            foreach (VectorParticle p in particles)
            {
                if (!p.Active)
                    continue;
                
                // Runs from 0 at spawn to 1 at the end of life.
                float normalizedLifetime = p.TimeSinceStart / p.Lifetime;

                // The parabola 4t(1-t) is zero at birth and death and 1 at mid-life; at t = 0.25
                // it is 0.75.
                float alpha = 4.0f * normalizedLifetime * (1.0f - normalizedLifetime);

                // The colour channels are multiplied by alpha as well, so the heart fades toward
                // transparent black rather than only losing opacity.
                Color color = new Color(
                    (col.R / 255.0f) * alpha,
                    (col.G / 255.0f) * alpha,
                    (col.B / 255.0f) * alpha,
                    (alpha)
                );

                // This value is passed as the draw scale. It rises from 0.25× to 4.25× the
                // particle's scale, so at mid-life a scale-2 heart draws at 2 × 2.25 = 4.5.
                float scale = p.Scale * (0.25f + 4f * normalizedLifetime);
                spriteBatch.Draw(texture, p.Position, null, color,
                    p.Rotation, origin, scale, SpriteEffects.None, 0.0f);
            }
        }
    }
}
