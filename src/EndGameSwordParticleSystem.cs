/*
 * Sets up a vector particle system that emits one sword-texture particle per effect, fading it in
 * and out while it grows over a fixed 4-second life. InitializeConstants fills the ranges the base
 * system reads. InitializeParticle then fixes lifetime, scale and rotation itself and passes empty
 * velocity and acceleration lists. Draw works out the colour and the size from how far each
 * particle is through its life.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PlatformHack
{
    class EndGameSwordParticleSystem : VectorParticleSystem
    {

        public EndGameSwordParticleSystem(Level lev, int howManyEffects) : base(lev, howManyEffects)
        { }

        protected override void InitializeConstants()
        {
            texture = lev.game.TextureLoader.particleTextures.Swords;
            col = Color.White;

            minInitialSpeed = 20;
            maxInitialSpeed = 100;
            minAcceleration = 0;
            maxAcceleration = 0;
            minLifetime = 4.0f;
            maxLifetime = 4.0f;
            minScale = .5f;
            maxScale = 2f;
            minNumParticles = 1;
            maxNumParticles = 1;
            minRotationSpeed = 0.0f;
            maxRotationSpeed = 0.0f;
        }

        protected override void InitializeParticle(VectorParticle p, Vector2 where)
        {
            List<Vector2> velocities = new List<Vector2>();
            List<Vector2> accelerations = new List<Vector2>();
            float lifetime = 4;
            // Each particle gets maxScale (2), not a value picked from the 0.5–2 range.
            float scale = maxScale;
            float rotationSpeed = 0f;
            VectorParticle.ParticleType type = VectorParticle.ParticleType.Normal;
            
            // The empty velocity and acceleration lists are passed straight to the particle along
            // with the shared curveDictionary.
            p.Initialize(where, velocities, accelerations, lifetime, scale, rotationSpeed, type, curveDictionary);
            p.Rotation = 0;
        }
            
        public override void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            foreach (VectorParticle p in particles)
            {
                if (!p.Active)
                    continue;
                //calculate the Alpha values based on Bezier curve math
                float u = p.TimeSinceStart / p.Lifetime;
                // A parabola in u gives 0 at birth and at death and peaks at 1 when u = 0.5. For
                // example, u = 0.25 gives 4 × 0.25 × 0.75 = 0.75.
                float alpha = 4.0f * u * (1 - u);

                // Each colour channel is scaled by alpha as well, so the sprite fades toward
                // transparent black, not just toward transparency.
                Color color = new Color(col.R / 255.0f * alpha, col.G / 255.0f * alpha, col.B / 255.0f * alpha, alpha);
                // The size grows linearly from 0.25× to 4.25× of p.Scale. With scale 2 that runs
                // from 0.5 at birth to 8.5 at the end of life.
                float scale = p.Scale *(.25f+4*u);

                spriteBatch.Draw(texture, p.Position, null, color, p.Rotation, origin, scale, SpriteEffects.None, 0);
            }
        }
    }
}
