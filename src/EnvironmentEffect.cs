/*
 * Fires a particle effect at a fixed point in the level over and over, at slightly random
 * intervals. Update counts a timer down by the frame's elapsed time. When it runs out, FireEffect
 * spawns fire or fireworks through the level's particle manager, and the timer is rearmed with the
 * base interval plus up to one second of random extra delay.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Audio;

namespace PlatformHack
{
    public class EnvironmentEffect
    {
        public Vector2 position;
        public EffectType type;
        private TimeSpan EffectTimer;
        /// <summary>
        /// Base delay in seconds between firings, before the random extra is added.
        /// </summary>
        private float EffectTime;
        public string soundName;

        private Level lev;

        public EnvironmentEffect(Level lev, Vector2 position, EffectType type, float timer, string soundname)
        {
            this.lev = lev;
            this.position = position;
            this.type = type;
            EffectTime = timer;
            // The first firing comes after a random 0–1 s, which staggers effects created at the
            // same moment.
            EffectTimer = TimeSpan.FromSeconds(lev.r.NextDouble());
            this.soundName = soundname;
        }

        public void Update(GameTime gameTime)
        {
            EffectTimer -= gameTime.ElapsedGameTime;

            if (EffectTimer <= TimeSpan.Zero)
            {
                FireEffect();
                // Example: an EffectTime of 3 and a NextDouble of 0.4 make the next firing 3.4 s
                // later.
                EffectTimer = TimeSpan.FromSeconds(lev.r.NextDouble() + EffectTime);
            }
        }

        private void FireEffect()
        {
            // Only Fire and Fireworks spawn anything; any other EffectType fires nothing, though
            // the timer is still rearmed.
            switch (type)
            {
                case EffectType.Fire:
                    lev.Particles.spawnFire2(position);
                    break;
                case EffectType.Fireworks:
                    lev.Particles.spawnFireworks(position);
                    break;
            }
        }
    }
}
