/*
 * Models one particle whose movement depends on its ParticleType. Initialize resets it with a
 * position, velocity and acceleration lists, a lifetime, and shared "sin", "cos" and "ran" curves.
 * Update then sends each frame to one movement routine that advances the position and
 * TimeSinceStart by dt. Most routines seed Velocity from VelocityList scaled by dt only while
 * Velocity is exactly zero, then keep that value. Active turns false once the particle's age
 * reaches Lifetime, so the object can be reinitialized and reused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    public class VectorParticle
    {
        public Vector2 Position;
        public Vector2 Velocity;
        /// <summary>
        /// Summed to seed or rebuild Velocity. Initialize stores the caller's list reference rather
        /// than a copy.
        /// </summary>
        public List<Vector2> VelocityList = new List<Vector2>();
        public List<Vector2> AccelerationList = new List<Vector2>();
        public bool curve = false;
        private Curve sin;
        private Curve cos;
        private Curve random;

        public enum ParticleType { Normal, SineCurve, CurveSine, CurveCos, ZigZag, Random};
        public ParticleType thisType;

        #region fields
        //Lifetime in seconds.
        private float lifetime;
        public float Lifetime
        { 
            get { return lifetime; }
            set { lifetime = value; }
        }

        //Time since the particle was initialized
        private float timeSinceStart;
        public float TimeSinceStart
        { 
            get { return timeSinceStart; }
            set { timeSinceStart = value; }
        }

        //Scale the particle is drawn at.
        private float scale;
        public float Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        //Angle to rotate sprite by in the x/z plane.
        private float rotation;
        public float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        //Speed to rotate sprite in x/z plane.
        private float rotationSpeed;
        public float RotationSpeed
        {
            get { return rotationSpeed; }
            set { rotationSpeed = value; }
        }

        //Check if the particle is currently in use.
        public bool Active
        {
            // A particle whose Lifetime is zero or less is inactive from the start.
            get { return TimeSinceStart < Lifetime; }
        }
        #endregion

        private Vector2 GetCurvedVector(float dt)
        {
            return new Vector2(0, (float)Math.Cos(dt * 60) * 10);
        }

        //Set initial values.
        public void Initialize(Vector2 position,
            List<Vector2> velocityList, List<Vector2> accelerationList, float lifetime, float scale,
            float rotationSpeed, ParticleType thisType, Dictionary<string, Curve> curveDictionary)
        {
            Position = position;
            Velocity = Vector2.Zero;
            VelocityList = velocityList;
            AccelerationList = accelerationList;
            Lifetime = lifetime;
            Scale = scale;
            RotationSpeed = rotationSpeed;

            this.thisType = thisType;

            // All three keys must be present, or the Dictionary indexer throws
            // KeyNotFoundException.
            this.sin = curveDictionary["sin"];
            this.cos = curveDictionary["cos"];
            this.random = curveDictionary["ran"];

            TimeSinceStart = 0f;
            // Each particle starts at a random angle between 0 and 2π.
            Rotation = GameParticleSystem.RandomBetween(0f, MathHelper.TwoPi);
        }

        //Update the particle according to its type.
        public void Update(float dt)
        {
            switch (thisType)
            {
                case ParticleType.Normal:
                    UpdateNormal(dt);
                    break;
                case ParticleType.SineCurve:
                    UpdateCurve(dt);
                    break;
                case ParticleType.ZigZag:
                    UpdateZigZag(dt);
                    break;
                case ParticleType.Random:
                    UpdateRandom(dt);
                    break;
                case ParticleType.CurveSine:
                    UpdateCurveSine(dt);
                    break;
                case ParticleType.CurveCos:
                    UpdateCurveCos(dt);
                    break;
                default:
                    UpdateNormal(dt);
                    break;
            }
        }

        public void UpdateNormal(float dt)
        {
            Vector2 acceleration = new Vector2(0, 0);

            foreach (Vector2 thisV in AccelerationList)
            {
                acceleration += thisV;
            }

            // If the VelocityList entries cancel out to zero, the velocity is reseeded every
            // frame.
            if (Velocity.Equals(new Vector2(0, 0))) // only add original velocity not the accellerations
            {
                foreach (Vector2 thisV in VelocityList)
                {
                    // The seed is scaled by the first frame's dt. With VelocityList {(100, 0)} and
                    // dt 0.016, Velocity starts at (1.6, 0).
                    Velocity += thisV * dt;
                }
            }

            // Accelerations are summed and applied every frame, unlike the one-time seed.
            Velocity = Velocity + acceleration * dt;

            Position = Position + Velocity * dt;
            Rotation = Rotation + RotationSpeed * dt;

            TimeSinceStart += dt;
        }

        public void UpdateCurve(float dt)
        {

            if (Velocity.Equals(new Vector2(0, 0))) // only add original velocity not the accellerations
            {
                foreach (Vector2 thisV in VelocityList)
                {
                    Velocity += thisV * dt;
                }
            }
            // Y velocity is replaced each frame by sin(4πt) × 100: a half-second period swinging
            // between +100 and −100, while X keeps its seeded value.
            Velocity = new Vector2(Velocity.X, (float)Math.Sin(TimeSinceStart * (4 * Math.PI)) * 100);

            Position = Position + (Velocity * dt);

            TimeSinceStart += dt;
        }


        public void UpdateCurveSine(float dt)
        {
            if (Velocity.Equals(new Vector2(0, 0))) // only add original velocity not the accellerations
            {
                foreach (Vector2 thisV in VelocityList)
                {
                    Velocity += thisV * dt;
                }
            }
            // The Y offset added each frame is the curve sampled at 12 × age, times 2. It does not
            // depend on dt, so the vertical motion changes with the frame rate.
            Position = new Vector2(Position.X + (Velocity.X * dt), Position.Y + sin.Evaluate(TimeSinceStart * 12f) * 2f);

            TimeSinceStart += dt;
        }      

        public void UpdateCurveCos(float dt)
        {
            if (Velocity.Equals(new Vector2(0, 0))) // only add original velocity not the accellerations
            {
                foreach (Vector2 thisV in VelocityList)
                {
                    Velocity += thisV * dt;
                }
            }
            // Same as the sine variant, but driven by the cos curve.
            Position =new Vector2(Position.X + (Velocity.X*dt), Position.Y + cos.Evaluate(TimeSinceStart*12f)*2f);

            TimeSinceStart += dt;
        }

        public void UpdateZigZag(float dt)
        {
            // The velocity is rebuilt from the list every frame instead of being seeded once.
            Velocity = new Vector2(0, 0);

            foreach (Vector2 thisV in VelocityList)
            {
                Velocity += thisV * dt;
            }

            // Splits the lifetime into quarters. With lifetime 2 and age 0.6, x is 1.2, which
            // rounds to 1, so Y becomes −50. Math.Round rounds halves to the even number, so 0.5
            // gives 0 and 2.5 gives 2.
            double x = Convert.ToDouble(timeSinceStart / lifetime) * 4;
           
            double Multiplyer = Math.Round(x);

            if (Multiplyer == 0)
                Velocity = new Vector2(Velocity.X, 50);
            if (Multiplyer == 1)
                Velocity = new Vector2(Velocity.X, -50);
            if (Multiplyer == 2)
                Velocity = new Vector2(Velocity.X, 50);
            if (Multiplyer == 3)
                Velocity = new Vector2(Velocity.X, -50);
            if (Multiplyer == 4)
                Velocity = new Vector2(Velocity.X, 50);

            Position = Position + Velocity * dt;           

            TimeSinceStart += dt;
        }

        private void addVelocityIfNew(Vector2 v)
        {
            if (!VelocityList.Contains(v))
                VelocityList.Add(v);
        }

        public void UpdateRandom(float dt)
        {
            if (Velocity.Equals(new Vector2(0, 0))) // only add original velocity not the accellerations
            {
                foreach (Vector2 thisV in VelocityList)
                {
                    Velocity += thisV * dt;
                }
            }
            // The "ran" curve is sampled at the particle's age and added straight to Y each frame,
            // without scaling by dt.
            Position = new Vector2(Position.X + (Velocity.X * dt), Position.Y + random.Evaluate(TimeSinceStart));

            TimeSinceStart += dt;
        }   
    }
}
