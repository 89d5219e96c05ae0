/*
 * Base for pooled sprite particle effects: a fixed array of VectorParticle objects is allocated
 * once and idle ones wait in a queue. AddParticles takes one from the queue and sets it up through
 * the overridable InitializeParticle, Update advances every active particle and returns finished
 * ones to the queue, and Draw renders active ones with a fade and growth over their lifetime.
 * Subclasses supply texture, colour and ranges in InitializeConstants, which runs from the base
 * constructor before the pool is sized, and three named curves are built for particles to use.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Circle = PlatformHack.Circle;

namespace PlatformHack
{
    public abstract class VectorParticleSystem
    {
        public const int AlphaBlendDrawOrder = 100;
        public const int AdditiveDrawOrder = 200;

        #region Fields
        /// <summary>
        /// Curves keyed by "sin", "cos" and "ran", handed to every particle when it is initialized.
        /// </summary>
        public Dictionary<String, Curve> curveDictionary;

        /// <summary>
        /// Tint used in Draw, scaled by each particle's fade.
        /// </summary>
        public Color col;

        public Level lev;

        public Texture2D texture;
        public Vector2 origin;

        /// <summary>
        /// Number of simultaneous effects the pool is sized for; each may use up to maxNumParticles
        /// particles.
        /// </summary>
        private int howManyEffects;

        public VectorParticle[] particles;
        /// <summary>
        /// Idle particles ready for reuse; it starts out holding every entry of particles.
        /// </summary>
        public Queue<VectorParticle> freeParticles;

        // Derived particle systems should set these parameters
        protected int minNumParticles;
        protected int maxNumParticles;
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

        #endregion

        /// <summary>
        /// Derived particle systems should override this function to initialize
        /// particlesystem-specific constants (like minim/max lifetimes, ptx count).
        /// </summary>
        protected abstract void InitializeConstants();

        public int FreeParticleCount
        {
            get { return freeParticles.Count; }
        }

        /// <summary>
        /// lev must be assigned before Initialize, because subclasses read textures through it in
        /// InitializeConstants and RandomBetween uses its random source. Initialize runs here,
        /// before a subclass constructor body, so fields a subclass sets in its constructor are
        /// assigned only after the pool exists.
        /// </summary>
        internal VectorParticleSystem(Level lev, int howManyEffects)
        {
            this.lev = lev;
            this.howManyEffects = howManyEffects;

            Initialize();
        }
        #region Initialization
        /// <summary>
        /// Order matters: constants come first because maxNumParticles sizes the pool and
        /// LoadContent needs texture to be set.
        /// </summary>
        public void Initialize()
        {
            // Constants are set by derived constructor
            InitializeConstants();

            curveDictionary = new Dictionary<String, Curve>();
            curveDictionary.Add("sin", setCurveSine());
            curveDictionary.Add("cos", setCurveCos());
            curveDictionary.Add("ran", setCurveRandomDrift());

            // Allocate the particle array, and fill in the textures.
            particles = new VectorParticle[howManyEffects * maxNumParticles];
            // The pool holds howManyEffects × maxNumParticles particles, e.g. 3 effects of a
            // 1000-particle system allocate 3000 up front, all queued as free.
            freeParticles = new Queue<VectorParticle>(howManyEffects * maxNumParticles);
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i] = new VectorParticle();
                freeParticles.Enqueue(particles[i]);
            }
            LoadContent();
        }

        /// <summary>
        /// Samples sine eight times per cycle (every π/4) over twelve cycles; Step continuity holds
        /// each value until the next key instead of blending.
        /// </summary>
        public Curve setCurveSine()
        {
            Curve curve = new Curve();
            CurveKey key;
            for (double i = 0; i < (Math.PI * 2 * 12); i += Math.PI * 2 * .125)
            {

                key = new CurveKey((float)i, (float)Math.Sin(i));
                key.Continuity = CurveContinuity.Step;
                curve.Keys.Add(key);
            }

            return curve;
        }



        /// <summary>
        /// Cosine counterpart with the same spacing and stepped keys.
        /// </summary>
        public Curve setCurveCos()
        {
            Curve curve = new Curve();
            CurveKey key;
            for (double i = 0; i < (Math.PI * 2 * 12); i += Math.PI * 2 * .125)
            {

                key = new CurveKey((float)i, (float)Math.Cos(i));
                key.Continuity = CurveContinuity.Step;
                curve.Keys.Add(key);
            }

            return curve;
        }

        /// <summary>
        /// Same spacing, but each key takes a random value in [-0.5, 0.5) from the shared
        /// GameParticleSystem.Random and keeps default smooth blending.
        /// </summary>
        public Curve setCurveRandomDrift()
        {
            Curve curve = new Curve();
            CurveKey key;
            for (double i = 0; i < (Math.PI * 2 * 12); i += Math.PI * 2 * .125)
            {

                key = new CurveKey((float)i, (float)GameParticleSystem.Random.NextDouble() - 0.5f);
                curve.Keys.Add(key);
            }

            return curve;
        }
        /// <summary>
        /// Sets the drawing origin to the centre of the texture.
        /// </summary>
        protected void LoadContent()
        {
            // Integer division, so an odd width of 5 gives an origin of 2.
            origin.X = texture.Width / 2;
            origin.Y = texture.Height / 2;
        }
        #endregion
        /// <summary>
        /// Picks a random value between min and max
        /// </summary>
        public float RandomBetween(float min, float max)
        {
            // Scales a [0, 1) draw from the level's random source, e.g. min 2, max 6 and a draw of
            // 0.25 give 3; the result can equal min but stays below max.
            return min + (float)lev.r.NextDouble() * (max - min);
        }
        #region Update and Draw
        /// <summary>
        /// Attempts to add a new particle into the particle system.
        /// The particle is initialized only if there is a
        /// non-active/recycled particle.
        /// </summary>
        /// <param name="where">The location at which to add new particles.</param>
        public void AddParticles(Vector2 where)
        {
            // The loop bound is fixed at 1, so each call adds at most one particle; if the queue
            // is empty the call does nothing.
            for (int i = 0, lim = 1; i < lim; ++i)
            {
                if (freeParticles.Count > 0)
                {
                    // Grab a particle from the freeParticles queue, and Initialize it.
                    VectorParticle p = freeParticles.Dequeue();
                    InitializeParticle(p, where);
                }
            }
        }

        /// <summary>
        /// Initializes a particle - this function can be overridden for
        /// more specific behavior.
        /// </summary>
        /// <param name="p">The particle to initialize.</param>
        /// <param name="where">The position in which to Initialize the particle.
        /// This should be provided from within AddParticles.</param>
        protected virtual void InitializeParticle(VectorParticle p, Vector2 where)
        {
            // The base setup gives no direction or acceleration vectors and picks the Random type;
            // Velocity and TimeSinceStart are reset because the particle object is reused from the
            // pool.
            List<Vector2> dirList = new List<Vector2>();
            List<Vector2> accList = new List<Vector2>();
            p.Velocity = new Vector2(0, 0);
            p.TimeSinceStart = 0.0f;
            


            // Determine lifetime, velocity, and rotation speed
            float lifetime = RandomBetween(minLifetime, maxLifetime);

            float scale = RandomBetween(minScale, maxScale);

            float rotationSpeed = RandomBetween(minRotationSpeed, maxRotationSpeed);

            VectorParticle.ParticleType type = VectorParticle.ParticleType.Random;

            p.Initialize(where, dirList, accList, lifetime, scale, rotationSpeed, type, curveDictionary);
        }
        protected virtual Vector2 PickRandomDirection()
        {
            // Unit vector at an angle in [0, 2π).
            float angle = RandomBetween(0, MathHelper.TwoPi);
            return new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));

        }

        public Vector2 GetGravityVector()
        {
            // Positive Y points down on screen, so this constant is a downward pull that
            // subclasses add as an acceleration entry.
            return new Vector2(0, 200);

        }


        private Vector2 GetCurvedVector(GameTime gt, int offset)
        {
            return new Vector2(0, (float)Math.Sin(((gt.TotalGameTime.TotalMilliseconds / 100d) + offset) *1) * 10);
        }
        /// <summary>
        /// Updates the Position and Properties of all particles in the PS. 
        /// </summary>
        /// <param name="gameTime">The current game timing state.</param>
        public void Update(GameTime gameTime)
        {
            float t = (float)gameTime.ElapsedGameTime.TotalSeconds;

            Random r = new Random();

            // Every slot is visited each frame; a particle that stops being active during its
            // update goes back on the free queue, which is how spent particles become available to
            // AddParticles again.
            foreach (VectorParticle p in particles)
            {
                if (p.Active)
                {
                  
                    p.Update(t);
                    if (!p.Active)
                        freeParticles.Enqueue(p);
                }
            }
        }

        /// <summary>
        /// Draws all (active) particles in the particle system. Override this method
        /// if you want to have custom behavior in your PS Draw.
        /// </summary>
        /// <param name="spriteBatch">The spriteBatch object in which to draw the
        /// ptx sys.</param>
        /// <param name="gameTime">GameTime object containing current timing
        /// information.</param>
        public virtual void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            // The caller must already have called Begin on spriteBatch, since this only issues
            // Draw calls. Scale grows from 75% of p.Scale at birth to 100% at the end of life.
            foreach (VectorParticle p in particles)
            {
                if (p.Active == false)  // don't draw inactive (ie dead) particles.
                    continue;

                // Normalized TimeSinceStart value. Zero means it just started, one
                // means it's just about to be retired.
                float normalizedLifetime = p.TimeSinceStart / p.Lifetime;

                // A particle fades in as it appears, and fades out as it reaches the
                // end of its lifetime.
                float fadeAlpha = 4 * normalizedLifetime * (1 - normalizedLifetime);

                bool additiveBlend = false;

                // Channels are multiplied by fadeAlpha as well as alpha, matching premultiplied
                // blending; fadeAlpha is 0 at birth, 1 at half life and 0 at death, e.g. three
                // quarters through gives 4 × 0.75 × 0.25 = 0.75.
                Color color = new Color(

                    (col.R / 255f) * fadeAlpha,
                    (col.G / 255f) * fadeAlpha,
                    (col.B / 255f) * fadeAlpha, fadeAlpha);

                // Make particles grow as they age: set scale...
                float particleScale = p.Scale * (.75f + .25f * normalizedLifetime);
                   
                // Draw particle
                spriteBatch.Draw(texture, p.Position,null, color, p.Rotation, origin, particleScale, SpriteEffects.None, 0);

               
            }
        }

        #endregion
    }
}
