/*
 * Holds the state of one particle and moves it forward with simple Euler steps. Each Update adds
 * acceleration to velocity, velocity to position and rotation speed to rotation, each scaled by
 * the elapsed seconds, and then adds to its age. Particles are reused rather than recreated:
 * Initialize resets the age to zero and picks a random starting angle, and the particle stays
 * Active until its age reaches Lifetime. Update does not check Active itself, so callers decide
 * whether to update or draw a particle once it has expired.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace PlatformHack
{
    /// <summary>
    ///A particle is a tiny image that is drawn in the game.  The particle comes
    /// from a texture.
    /// </summary>
    public class Particle
    {
        //vector stuff
        public Vector2 Position; //local x, y coordinate of the particle
        /// <summary>
        /// Measured in units per second; Update multiplies it by the elapsed seconds before adding
        /// it to Position.
        /// </summary>
        public Vector2 Velocity; //how fast and what direction the particle is going in (in pixels per second)
        public Vector2 Acceleration; //how fast the velocity is changing
        /// <summary>
        /// Active compares this with timeSinceStart, so a lifetime of zero or less makes the
        /// particle inactive as soon as Initialize returns.
        /// </summary>
        private float lifetime; //how long this particle has to live
        private float timeSinceStart; //how long it has been since the particle came to life
        private float scale; //how big the particle is (as a multiple of its actual size)
        private float rotation; //(Radians) rotation of the object
        private float rotationSpeed; //how fast the object will rotation (also in radians)


        /// <summary>
        /// how long (time in seconds) the lifetime of the particle
        /// </summary>
        public float Lifetime
        {
            get { return lifetime; }
            set { lifetime = value; }
        }

        /// <summary>
        /// tells how long the particle has been alive (in seconds)
        /// </summary>
        public float TimeSinceStart
        {
            get { return timeSinceStart; }
            set { timeSinceStart = value; }
        }

        /// <summary>
        /// scale of the particle (how big it is relative to its size)
        /// </summary>
        public float Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        /// <summary>
        /// where the particle is currently being displayed (rotation)
        /// </summary>
        public float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        /// <summary>
        /// The speed in radians per second that a particle will rotate
        /// </summary>
        public float RotationSpeed
        {
            get { return rotationSpeed; }
            set { rotationSpeed = value; }
        }

        /// <summary>
        /// Returns true if the particle is still alive, false if it has already
        /// passed the lifetime threshold
        /// </summary>
        public bool Active
        {
            // A particle is active if its age is less than its lifetime.
            get { return TimeSinceStart < Lifetime; }
        }


        /// <summary>
        /// Initialize this particle.  This must be call one time after the particle system.  AFter a particle goes through
        /// the entire life cycle (it's lifetime) then initialize should be called again to activate the particle again.  Instead
        /// of always adding and removing particles from the particle system, particles simply go dormant and are revived only
        /// when it is appropriate.
        /// </summary>
        /// <param name="position">The position that the particle's effect will happen</param>
        /// <param name="velocity">the speed (and direction) that the particle will take during its effect life cycle</param>
        /// <param name="acceleration">the rate at which the velocity of the particle will change</param>
        /// <param name="lifetime">the lifetime (in seconds) that the particle will have</param>
        /// <param name="scale">the size of the particle (when drawn)</param>
        /// <param name="rotationSpeed">The rate in radians per second that the particle will rotate</param>
        public void Initialize(Vector2 position, Vector2 velocity, Vector2 acceleration,
            float lifetime, float scale, float rotationSpeed)
        {
            // Every field is overwritten, so a spent particle carries nothing over from its
            // previous life.
            this.Position = position;
            this.Velocity = velocity;
            this.Acceleration = acceleration;
            this.Lifetime = lifetime;
            this.Scale = scale;
            this.RotationSpeed = rotationSpeed;

            // Resetting the age is what makes the particle Active again for another Lifetime
            // seconds.
            TimeSinceStart = 0.0f;
            //select a random rotation for this texture to start from (for variety)
            Rotation = GameParticleSystem.RandomBetween(0.0f, MathHelper.TwoPi);
        }


        /// <summary>
        /// Update this individual particle
        /// </summary>
        /// <param name="dt"></param>
        public void Update(float dt)
        {
            
            // Modify velocity and position according to acceleration and velocity.
            Velocity += Acceleration * dt;
            // Position uses the velocity already updated in this step. Starting from rest with
            // acceleration (0, 100) and dt 0.5, velocity becomes 50 and the particle moves 25
            // pixels in the first step, not 0.
            Position += Velocity * dt;

            // Rotate according to rotationSpeed.
            Rotation += RotationSpeed * dt;

            // Increment age
            TimeSinceStart += dt;
          




        }

        //default constructor
        public Particle()
        {
        }
    }
}
