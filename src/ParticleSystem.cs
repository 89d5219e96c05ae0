/*
 * Runs a fixed pool of sprite particles. Initialize allocates every Particle up front and queues
 * it as free, AddParticles takes particles from the queue to start a burst, Update advances the
 * active ones and returns those that expire, and Draw renders active particles with a fade and
 * growth over their lifetime. Subclasses supply the numbers and texture name through
 * InitializeConstants and can reshape each particle in InitializeParticle. No particles are
 * allocated after setup, so a burst that finds the queue empty is cut short.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Graphics.PackedVector;
using Microsoft.Xna.Framework.Content;

namespace PlatformHack
{
    /// <summary>Particle system base class that specifies position, velocity, decay ...</summary>
    public abstract class ParticleSystem
    {
        // Make it possible to specify the two different draw orders for particle effects.
        public const int AlphaBlendDrawOrder = 100;
        public const int AdditiveDrawOrder = 200;

        private Level lev;
        private Texture2D texture;
        private Vector2 origin;
        /// <summary>
        /// Number of bursts the pool is sized for; each burst can use up to maxNumParticles
        /// particles.
        /// </summary>
        private int howManyEffects;
        private Particle[] particles;
        private Queue<Particle> freeParticles;
        protected int minNumParticles;
        protected int maxNumParticles;
        protected string textureFilename;
        protected float minInitialSpeed;
        protected float maxInitialSpeed;
        protected float minAcceleration;
        protected float maxAcceleration;
        protected float minRotationSpeed;
        protected float maxRotationSpeed;
        protected float minLifetime;
        protected float maxLifetime;
        protected float minScale;
        protected float maxScale;

        protected abstract void InitializeConstants();

        public int FreeParticleCount
        {
            get { return freeParticles.Count; }
        }


        internal ParticleSystem(Level lev, int howManyEffects)
        {
            this.lev = lev;
            this.howManyEffects = howManyEffects;

            // Initialize runs from this base constructor, so a subclass's InitializeConstants
            // executes before the subclass constructor body; the constants must therefore be set
            // inside InitializeConstants, not in the constructor.
            Initialize();
        }

        public virtual void Initialize()
        {
            InitializeConstants();
            // Pool size is howManyEffects × maxNumParticles; for example, 20 explosion effects
            // with at most 1 particle each gives 20 particles. This relies on InitializeConstants
            // having run just before.
            particles = new Particle[howManyEffects * maxNumParticles];
            freeParticles = new Queue<Particle>(howManyEffects * maxNumParticles);
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i] = new Particle();
                freeParticles.Enqueue(particles[i]);
            }

            LoadContent();
        }

        protected virtual void LoadContent()
        {
            if (string.IsNullOrEmpty(textureFilename))
            {
                string message = "textureFilename wasn't set properly, so the " +
                    "particle system doesn't know what texture to load. Make " +
                    "sure your particle system's InitializeConstants function " +
                    "properly sets textureFilename.";
                throw new InvalidOperationException(message);
            }

            // Loaded through the level's content manager from the Particles folder; the origin is
            // the texture centre, so particles rotate and scale about their middle.
            texture = lev.Content.Load<Texture2D>("Particles/" + textureFilename);
            origin.X = texture.Width / 2;
            origin.Y = texture.Height / 2;
        }



        /// <summary>Return a random number between min and max</summary>
        public float RandomBetween(float min, float max)
        {
            // Uniform in [min, max); equal bounds always give min.
            return min + (float)lev.r.NextDouble() * (max - min);
        }

        /// <summary>Create randomly sorrounding particles from where</summary>
        public void AddParticles(Vector2 where)
        {
            // Random.Next excludes its upper bound, so the count runs from minNumParticles to
            // maxNumParticles − 1. When the two are equal it is exactly that value, which is 1 for
            // the explosion.
            int numParticles = GameParticleSystem.Random.Next(minNumParticles, maxNumParticles);
            // Stops early when the pool is empty; the rest of the burst is dropped rather than
            // allocated.
            for (int i = 0; i < numParticles && freeParticles.Count > 0; i++)
            {
                Particle p = freeParticles.Dequeue();
                InitializeParticle(p, where);
            }
        }

        protected virtual void InitializeParticle(Particle p, Vector2 where)
        {
            // The direction is randomly decided using this method.
            Vector2 direction = PickRandomDirection();

            // Pick random speed, acceleration, lifetime, scale and rotationSpeed
            // using the provided min and max values.
            float speed = RandomBetween(minInitialSpeed, maxInitialSpeed);
            float acceleration = RandomBetween(minAcceleration, maxAcceleration);
            float lifetime = RandomBetween(minLifetime, maxLifetime);
            float scale = RandomBetween(minScale, maxScale);
            float rotationSpeed = RandomBetween(minRotationSpeed, maxRotationSpeed);

            // Then initialize it with those random values. initialize will save those,
            // and make sure it is marked as active.
            p.Initialize(where, speed * direction, acceleration * direction,
                lifetime, scale, rotationSpeed);
        }


        // Picks a random unit direction for particle initialization
        protected virtual Vector2 PickRandomDirection()
        {
            // A uniform angle in [0, 2π) turned into a unit vector through cos and sin.
            float angle = RandomBetween(0.0f, MathHelper.TwoPi);
            return new Vector2(
                (float)Math.Cos(angle),
                (float)Math.Sin(angle));
        }


        public virtual void Update(GameTime gameTime)
        {
            float timeElapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Walks the whole array rather than a list of active particles, so the cost follows
            // the pool size.
            foreach (Particle p in particles)
            {
                if (p.Active)
                {
                    p.Update(timeElapsed);
                    // If the particle just turned inactive after the update, then put it in the queue for free particles.
                    if (!p.Active)
                    {
                        freeParticles.Enqueue(p);
                    }
                }
            }
        }

        /// <summary>Draws all particles that are "active"</summary>
        public virtual void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            // Expects the caller to have begun the sprite batch; the drawn scale grows from 0.75 ×
            // Scale at birth to the full Scale at death.
            foreach (Particle p in particles)
            {
                if (false == p.Active)
                {
                    continue;
                }

                // 0 at birth and 1 at the end of life.
                float normalizedLifetime = p.TimeSinceStart / p.Lifetime;

                // We want particles to fade in and out, so we'll calculate an alpha
                // value that will be 0 when the particle is created, 1 when it is halfway
                // though its lifetime, and then back to 0 tby the time it reaches
                // the end of its life. This is mapped so it produces a sinus curve,
                // using the 4*x*(1-x).
                float fadeAlpha = 4 * normalizedLifetime * (1 - normalizedLifetime);
                // Worked values: a quarter of the way through life the alpha is 4 × 0.25 × 0.75 =
                // 0.75, at the middle it is 1, and at the end 0.
                Color color = new Color(new Vector4(1, 1, 1, fadeAlpha));

                // Then we calculate the scale. The scale of the particle gets bigger the older it gets.
                // We will make use of rotation and scale to improve the look of the actual particles. This can easily be modified
                // for other purposes, such as making the particles shrink instead of grow.
                float scale = p.Scale * (.75f + .25f * normalizedLifetime);

                // Draw a specified texture at a certain position.
                spriteBatch.Draw(texture, p.Position, null, color,
                    p.Rotation, origin, scale,SpriteEffects.None, 0.0f);

            }
        }

    }
}
