/*
 * Sets up a VectorParticleSystem for red bursts. Every particle starts at the spawn point with
 * zero velocity, one random radial vector pointing sideways and upward, and one gravity vector
 * taken from the base system. Draw replaces the base drawing: it fades each live particle in and
 * out and grows it slightly over its life, using the shared col tint. InitializeParticle sets col
 * to a fixed red every time, so once the first particle is initialized the constructor's color no
 * longer applies.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

namespace PlatformHack
{
    /// <summary>
    /// The Fireworks particle system, when launched, throws red particles outwards and upwards from
    /// a point, pulls them down with gravity and fades them in and out over their lifetime.
    /// </summary>
    public class FireworksParticleSystem : VectorParticleSystem
    {
        /// <summary>
        /// the constructor for the fireworks particle system
        /// </summary>
        /// <param name="lev">the current level</param>
        /// <param name="howManyEffects">the max number of particles that could be generated for this effect</param>
        /// <param name="color">The color of the effect to be drawn</param>
        public FireworksParticleSystem(Level lev, int howManyEffects, Color color)
            : base(lev, howManyEffects)
        {
            // Stays in effect only until InitializeParticle next sets col.
            col = color;
        }
        
        /// <summary>
        /// The level constants for initializing the fireworks
        /// </summary>
        protected override void InitializeConstants()
        {
            texture = lev.game.TextureLoader.particleTextures.BloodSpot;
            minInitialSpeed = 80;
            maxInitialSpeed = 100;
            minAcceleration = 0f;
            maxAcceleration = 0f;
            minLifetime = 0.5f;
            maxLifetime = 1.0f;
            minScale = 1.0f;
            maxScale = 2.0f;
            minNumParticles = 10;
            maxNumParticles = 200;
            // Rotation speeds range from -10 to 10, so particles spin in either direction.
            minRotationSpeed = -10.0f;
            maxRotationSpeed = 10.0f;
        }

        /// <summary>
        /// gets a vector directed straight up towards the top of the screen
        /// </summary>
        /// <returns></returns>
        private Vector2 GetFloatVector()
        {
            return new Vector2(0, -200);
        }


        /// <summary>
        /// Gets a vector that is directed outwards from the center point of the fireworks particle system
        /// </summary>
        /// <returns></returns>
        private Vector2 getRadialVector()
        {
            // X ranges over ±9000 and Y only from -18000 to 0, so every burst vector points
            // sideways and up, never down. For example, (4500, -9000) points up and to the right.
            return new Vector2(RandomBetween(-9000f, 9000f), RandomBetween(-18000, 0));
        }

        /// <summary>
        /// Gets the color for the particle 
        /// </summary>
        /// <returns></returns>
        private Color GetRandomColor()
        {
            // Always returns the same red (255, 50, 50), so every burst has one colour.
            return new Color(255, 50, 50);
        }

        /// <summary>
        /// Initializes individual particles
        /// </summary>
        /// <param name="p">the vector particle obj to initialize</param>
        /// <param name="where">the spawn point of the particle</param>
        protected override void InitializeParticle(VectorParticle p, Vector2 where)
        {


            List<Vector2> radialVectorList = new List<Vector2>();
            List<Vector2> gravityList = new List<Vector2>();
            col = GetRandomColor();
            // Velocity is zeroed before Initialize, so motion from the particle's previous life
            // does not carry into this one.
            p.Velocity = new Vector2(0, 0);

            // GetGravityVector comes from the base system; this one gravity vector goes in
            // alongside the single random radial vector.
            gravityList.Add(GetGravityVector());
            radialVectorList.Add(getRadialVector());
            float lifetime = RandomBetween(minLifetime, maxLifetime);
            float scale = RandomBetween(minScale, maxScale);
            float rotationSpeed = RandomBetween(minRotationSpeed, maxRotationSpeed);
            VectorParticle.ParticleType randType = VectorParticle.ParticleType.Normal;
            p.Initialize(where, radialVectorList, gravityList,
                lifetime, scale, rotationSpeed, randType, curveDictionary);


        }

        /// <summary>
        /// override the base class's draw method to set each single particle's fade rate relative to
        /// its age, so that each particle fades in and out based on its life time.
        /// </summary>
        /// <param name="spriteBatch"></param>
        /// <param name="gameTime"></param>
        public override void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            foreach (VectorParticle particle in particles)
            {
                // Expired particles stay in the pool and are simply skipped.
                if (!particle.Active)
                {
                    continue;
                }

                // Draw particles
                float relativeAge = particle.TimeSinceStart / particle.Lifetime;
                // 4t(1 - t) is a parabola that is 0 at birth, 1 at half life and 0 again at death;
                // for example, t = 0.25 gives 0.75.
                float fadeAmount = 4 * relativeAge * (1 - relativeAge); //this is the fading
                // Each colour channel is multiplied by fadeAmount, the same as the alpha, so the
                // particle dims evenly under XNA's premultiplied alpha blending. With col (255,
                // 50, 50) and a fade of 0.75, the tint is about (0.75, 0.15, 0.15, 0.75).
                Color tintColor = new Color(
                    (col.R / 255f) * fadeAmount, 
                    (col.G / 255f) * fadeAmount,
                    (col.B / 255f) * fadeAmount, 
                    (fadeAmount));
                // Scale grows linearly from 75% at birth to 100% at death; at t = 0.5, a base
                // scale of 2 draws at 1.75.
                float scale = particle.Scale * (0.75f + 0.25f * relativeAge);

                // There is no Begin or End here, so the caller must already have a SpriteBatch
                // pass open.
                spriteBatch.Draw(
                        texture, particle.Position, null, tintColor,
                        particle.Rotation, origin, scale, SpriteEffects.None, 0.0f
                    );

            }


        }
    }
}
