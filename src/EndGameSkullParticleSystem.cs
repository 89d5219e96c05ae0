/*
 * Sets up skull particles and draws them so that each one fades in and out while it grows.
 * InitializeConstants fills the shared tuning fields and InitializeParticle gives each particle a
 * lifetime and scale, with rotation fixed at 0. Draw then derives each particle's colour and size
 * from the fraction of its life that has passed.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack {
    class EndGameSkullParticleSystem : VectorParticleSystem {

        public EndGameSkullParticleSystem(Level lev, int howManyEffects)
            : base(lev, howManyEffects) { }

        protected override void InitializeConstants() {
            texture = lev.game.TextureLoader.particleTextures.Skull;
            col = Color.White;

            minInitialSpeed = 20;
            maxInitialSpeed = 100;
            minAcceleration = 0.0f;
            maxAcceleration = 0.0f;
            minLifetime = 2.0f;
            maxLifetime = 1.0f;
            minScale = 0.5f;
            maxScale = 1.0f;
            minNumParticles = 1;
            maxNumParticles = 10;
            minRotationSpeed = 0;
            maxRotationSpeed = 0;        
        }

        /// <summary>
        /// The velocity and acceleration lists are handed over empty, so this method adds no motion
        /// of its own.
        /// </summary>
        protected override void InitializeParticle(VectorParticle p, Vector2 where) {
            List<Vector2> velocities = new List<Vector2>();
            List<Vector2> accelerations = new List<Vector2>();

            float lifetime = RandomBetween(minLifetime, maxLifetime);

            float scale = RandomBetween(minScale, maxScale);
            float rotationSpeed = 0;

            VectorParticle.ParticleType type = VectorParticle.ParticleType.Normal;
 
            p.Initialize(where, velocities, accelerations, lifetime, scale, rotationSpeed, type, curveDictionary);
            p.Rotation = 0;
        }

        public override void Draw(SpriteBatch spriteBatch, GameTime gameTime) {
            foreach (VectorParticle p in particles) {
                if (!p.Active)
                    continue;

                // Gives 0 at birth and 1 at the end of the particle's lifetime.
                float percentOfLife = p.TimeSinceStart / p.Lifetime;

                // This parabola peaks at the middle of life. At 0.5 it gives 1, at 0.25 it gives
                // 0.75, and at either end it gives 0, so each skull fades in and then out.
                float alpha = 4 * percentOfLife * (1 - percentOfLife);

                Color color = col; 
                // Each colour channel is scaled by alpha as well as the alpha channel itself, so
                // the fade darkens the sprite rather than only lowering its opacity.
                color = new Color(
                    (col.R / 255f) * alpha,
                    (col.G / 255f) * alpha,
                    (col.B / 255f) * alpha,
                    alpha);

                // The size grows linearly from 0.25 times the base scale at birth to 1.25 times it
                // at the end of life.
                float scale = p.Scale * (0.25f + (1 * percentOfLife));

                spriteBatch.Draw(texture, p.Position, null, color, p.Rotation, origin, scale, SpriteEffects.None, 0.0f);
            }
        }
    }
}
