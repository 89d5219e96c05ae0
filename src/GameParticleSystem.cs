/*
 * Owns one instance of each particle effect used in a level and offers spawn methods that place
 * particles at points, along beams or around circles. Spawning only queues particles in the
 * matching subsystem, so Update and Draw must be called each frame to advance and render them. The
 * static Random and RandomBetween are shared by the spawn methods and the subsystems.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformHack;

namespace PlatformHack
{
    public class GameParticleSystem
    {
        /// <summary>
        /// Static, so every instance and caller draws from one sequence.
        /// </summary>
        private static Random random = new Random();

        public static Random Random
        {
            get { return random; }
        }

        enum State
        {
            Explosions,
            SmokePlume,
            Lightning,
            Fire,
            Blood
        }

        Level lev;
        ExplosionParticleSystem explosion;
        ExplosionSmokeParticleSystem smoke;
        SmokePlumeParticleSystem smokePlume;
        LightningParticleSystem2 lightning;
        BloodSplatterParticleSystem redBlood, greenBlood;
        ShatterParticleSystem shatter;
        PoofParticleSystem poof;
        FireParticleSystem fire;
        Fire2ParticleSystem fire2;
        PowerParticleSystem power;
        PowerParticleSystem2 power2;
        FireworksParticleSystem fireworks;
        EndGameHeartParticleSystem heart;
        EndGameSkullParticleSystem skull;
        EndGameSwordParticleSystem sword;

        public GameParticleSystem(Level lev)
        {
            this.lev = lev;
            redBlood = new BloodSplatterParticleSystem(this.lev, 1, Color.Red);
            greenBlood = new BloodSplatterParticleSystem(this.lev, 1, Color.GreenYellow);
            poof = new PoofParticleSystem(this.lev, 1);
            shatter = new ShatterParticleSystem(this.lev, 1, Color.Gray);
            explosion = new ExplosionParticleSystem(this.lev, 1);
            smoke = new ExplosionSmokeParticleSystem(this.lev, 1);
            power = new PowerParticleSystem(this.lev, 1);
            fire = new FireParticleSystem(this.lev, 1);
            fire2 = new Fire2ParticleSystem(this.lev, 1);
            power2 = new PowerParticleSystem2(this.lev, 1);
            fireworks = new FireworksParticleSystem(this.lev, 1, Color.LightBlue);
            heart = new EndGameHeartParticleSystem(this.lev, 1);
            sword = new EndGameSwordParticleSystem(this.lev, 1);
            skull = new EndGameSkullParticleSystem(this.lev, 1);
        }

        public static float RandomBetween(float min, float max)
        {
            // Maps NextDouble's range [0,1) onto [min,max). For example, with min -100 and max
            // 100, a draw of 0.75 gives 50.
            return min + (float)random.NextDouble() * (max - min);
        }

        public void spawnShatter(Vector2 pos, int count)
        {
            for (int i = 0; i < count; i++)
            {
                shatter.AddParticles(pos);
            }
        }

        public void spawnPoof(Vector2 pos, int count)
        {
            for (int i = 0; i < count; i++)
            {
                poof.AddParticles(pos);
            }
        }

        public void spawnRedBlood(Vector2 pos, int count)
        {
            for (int i = 0; i < count; i++)
            {
                redBlood.AddParticles(pos);
            }
        }

        public void spawnGreenBlood(Vector2 pos, int count)
        {
            for (int i = 0; i < count; i++)
            {
                greenBlood.AddParticles(pos);
            }
        }

        public void spawnExplosion(Vector2 pos, int count)
        {
            for (int i = 0; i < count; i++)
            {
                explosion.AddParticles(pos);
                // Each explosion call also adds smoke at the same point, so the two effects stay
                // paired.
                smoke.AddParticles(pos);
            }
        }

        /// <summary>
        /// Adds one power2 particle per circle point, with the target jittered by -10 to 9 pixels
        /// on each axis, since Next(0,20) returns 0 to 19.
        /// </summary>
        public void spawnShieldParticles2(Vector2 origin, List<Vector2> CirclePoints)
        {
            foreach (Vector2 v in CirclePoints)
            {
                power2.AddParticles(origin, v + new Vector2(random.Next(0, 20) - 10, random.Next(0, 20) - 10));
            }
        }

        public void spawnPowerBeamParticles(CollisionBeam beam, int count)
        {
            List<Vector2> points = beam.beamCoords;
            float increment = points.Count / count;
            int intIncrement = (int)Math.Floor(increment);
            if (points.Count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    // Points are sampled at random with repeats allowed, using lev.r rather than
                    // the static Random. power2 receives the origin beam.A together with the
                    // jittered offset from it.
                    Vector2 p = points[lev.r.Next(points.Count)];
                    p = p - beam.A;
                    p += new Vector2(random.Next(0, 20) - 10, random.Next(0, 20) - 10);
                    power2.AddParticles(beam.A, p);
                }
            }
        }

        public void spawnShieldParticles(Vector2 pos, int radius)
        {
            Vector2 origin = pos;
            Vector2 p;
            // Steps by π/20 around the circle, about 40 particles for one full turn. The sine is
            // negated so that growing angles go upward on screen, where y grows downward.
            for (float f = 0; f < (float)(2 * Math.PI); f += (float)(Math.PI / 20))
            {
                p = new Vector2((float)(origin.X + radius * Math.Cos(f)), (float)(origin.Y + radius * Math.Sin(f) * -1));
                power.AddParticles(p);
            }
        }

        public void spawnPowerParticle(Vector2 pos)
        {
            power.AddParticles(pos);
        }

        public void spawnPowerParticles(Vector2 pos, int num)
        {
            for (int i = 0; i < num; i++)
            {
                power.AddParticles(pos + new Vector2(random.Next(0, 20) - 10, random.Next(0, 20) - 10));
            }
        }

        public void spawnFireBeam(CollisionBeam beam, int count)
        {
            // The sampling points come from Collision.PointsAlongLine, given a random third
            // argument from 1 to 49 on each call.
            List<Vector2> points = Collision.PointsAlongLine(beam.A, beam.B, random.Next(1, 50));
            float increment = points.Count / count;
            int intIncrement = (int)Math.Floor(increment);
            if (points.Count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    // Each of the count particles goes to a randomly chosen point on the line, so
                    // they scatter along the beam rather than spacing out evenly.
                    fire.AddParticles(points[lev.r.Next(points.Count)]);
                }
            }
        }

        /// <summary>
        /// Moves the burst center by up to 100 pixels on each axis, then makes 50 AddParticles
        /// calls there.
        /// </summary>
        public void spawnFireworks(Vector2 where)
        {
            where = new Vector2(where.X + RandomBetween(-100, 100), where.Y + RandomBetween(-100, 100));
            for (int i = 0; i < 50; i++)
            {
                fireworks.AddParticles(where);
            }
        }

        public void spawnFire2(Vector2 where)
        {
            fire2.AddParticles(where);
        }

        public void spawnHeart(Vector2 where)
        {
            heart.AddParticles(where);
        }

        public void spawnSword(Vector2 where)
        {
            sword.AddParticles(where);
        }

        public void spawnSkulls(Vector2 where)
        {
            skull.AddParticles(where);
        }

        /// <summary>
        /// Each subsystem is advanced here. power2 alone is also given a point 50 pixels above the
        /// player's position.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            redBlood.Update(gameTime);
            greenBlood.Update(gameTime);
            poof.Update(gameTime);
            shatter.Update(gameTime);
            explosion.Update(gameTime);
            smoke.Update(gameTime);
            power.Update(gameTime);
            fire.Update(gameTime);
            fire2.Update(gameTime);
            fireworks.Update(gameTime);
            power2.Update(gameTime, lev.player.Position + new Vector2(0, -50));
            heart.Update(gameTime);
            skull.Update(gameTime);
            sword.Update(gameTime);
        }

        /// <summary>
        /// Draw order follows this list, with power2 drawn after all the others even though it
        /// updates mid-list.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            redBlood.Draw(spriteBatch, gameTime);
            greenBlood.Draw(spriteBatch, gameTime);
            poof.Draw(spriteBatch, gameTime);
            shatter.Draw(spriteBatch, gameTime);
            explosion.Draw(spriteBatch, gameTime);
            smoke.Draw(spriteBatch, gameTime);
            power.Draw(spriteBatch, gameTime);
            fire.Draw(spriteBatch, gameTime);
            fire2.Draw(spriteBatch, gameTime);
            fireworks.Draw(spriteBatch, gameTime);
            heart.Draw(spriteBatch, gameTime);
            skull.Draw(spriteBatch, gameTime);
            sword.Draw(spriteBatch, gameTime);
            power2.Draw(spriteBatch, gameTime);
        }
    }
}
