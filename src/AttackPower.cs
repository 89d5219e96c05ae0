/*
 * Builds a player attack from particle beams that start at a point above the player. SetBeams
 * makes one central beam, plus two side beams when spread is set, and UpdateBeamDirection rebuilds
 * them for a new aim from the same point; Update and Draw pass each frame on to the beams.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    public class AttackPower
    {
        public Level lev;
        public Vector2 direction;
        public bool spread;
        public Vector2 position;
        public List<ParticleBeam> attackBeams = new List<ParticleBeam>();

        public AttackPower(Level lev, Vector2 dir, bool spread)
        {
            this.lev = lev;
            // Captured once: 50 smaller on Y than the player's position; later re-aims keep it.
            this.position = new Vector2(lev.player.Position.X, lev.player.Position.Y - 50);
            this.spread = spread;
            direction = dir;
            SetBeams();
        }

        private void SetBeams()
        {
            // A zero aim cannot be normalized, so it falls back to the facing: flipped
            // horizontally means right, otherwise left.
            if (this.direction.X == 0 && this.direction.Y == 0)
            {
                if (lev.player.flip == SpriteEffects.FlipHorizontally)
                    this.direction = new Vector2(1, 0);
                else
                    this.direction = new Vector2(-1, 0);
            }
            direction.Normalize();
            // Beams run 200 units along the unit direction; the last argument scales with
            // experience level, e.g. 15 × level 3 = 45.
            attackBeams.Add(new ParticleBeam(lev, position, 1,
                position + new Vector2(direction.X * 200, direction.Y * 200), 1,
                BeamType.OriginGrow, ParticleType.Power, lev.player.playerExperience.level * 15));
            if (spread)
            {
                // Side beams are the aim rotated by plus and minus 15 degrees (π·15/180 radians)
                // and use 20 per level instead of 15.
                Vector2 newPositive = Helper.getRotatedSlope(direction, (float)Math.PI * 15 / 180);
                Vector2 newNegative = Helper.getRotatedSlope(direction, -(float)Math.PI * 15 / 180);
                attackBeams.Add(new ParticleBeam(lev, position, 1,
                    position + new Vector2(newPositive.X * 200, newPositive.Y * 200), 1,
                    BeamType.OriginGrow, ParticleType.Power, lev.player.playerExperience.level * 20));
                attackBeams.Add(new ParticleBeam(lev, position, 1,
                    position + new Vector2(newNegative.X * 200, newNegative.Y * 200), 1,
                    BeamType.OriginGrow, ParticleType.Power, lev.player.playerExperience.level * 20));
            }
        }

        public void UpdateBeamDirection(Vector2 direction)
        {
            this.direction = direction;
            // Old beams are dropped before SetBeams adds the new set.
            attackBeams.Clear();
            SetBeams();
        }

        public void Update(GameTime gameTime)
        {
            for (int i = 0; i < attackBeams.Count; i++)
            {
                attackBeams[i].Update(gameTime);
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            foreach (ParticleBeam beam in attackBeams)
            {
                Vector2 a = beam.beam.A;
                Vector2 b = beam.beam.B;
                float rotation = (float)Math.Atan2(b.Y - a.Y, b.X - a.X);
                // A random scale in [0.5, 1.5) and a coin flip between two textures, picked anew
                // each frame, make the beam flicker.
                float scale = (float)lev.r.NextDouble() + .5f;
                if (lev.r.Next(2) > 0)
                {
                    // The origin at the texture's left edge and half height pins the sprite's
                    // start to A, so it extends along the beam's angle.
                    spriteBatch.Draw(lev.game.TextureLoader.particleTextures.Beam1, beam.beam.A, null, Color.White,
                        rotation, new Vector2(0, lev.game.TextureLoader.particleTextures.Beam1.Height / 2),
                        scale, SpriteEffects.None, 0);
                }
                else
                {
                    spriteBatch.Draw(lev.game.TextureLoader.particleTextures.Beam2, beam.beam.A, null, Color.White,
                        rotation, new Vector2(0, lev.game.TextureLoader.particleTextures.Beam2.Height / 2),
                        scale, SpriteEffects.None, 0);
                }
            }
        }
    }
}
