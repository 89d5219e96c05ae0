/*
 * Models a beam that lives for a fixed time and each update moves or extends along a fixed
 * direction, until its far end B enters a solid tile. The constructor picks the starting segment
 * from the beam type. Update counts down the life timer, asks HandleCollisions whether B sits in a
 * solid tile, and then moves A and B according to the type and refreshes the sampled points. Fire
 * beams also spawn particles along the segment on every update. Level supplies the tile
 * collisions, the player position and the despawn call.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PlatformHack
{
    public class ParticleBeam
    {
        private Level level;

        public Vector2 position;
        public CollisionBeam beam;
        /// <summary>
        /// Unit vector from the start position toward the destination, fixed at construction; every
        /// type moves along it.
        /// </summary>
        public Vector2 direction;

        public Vector2 destination;
        /// <summary>
        /// Start-to-destination distance at construction; OriginGrow keeps its beam at exactly this
        /// length.
        /// </summary>
        public float totalLen;

        /// <summary>
        /// Applied once per Update call without scaling by elapsed time, so it is a distance per
        /// update, not per second.
        /// </summary>
        public float speed;

        /// <summary>
        /// Counts down from lifeTime seconds; lifeTime keeps the original value.
        /// </summary>
        public TimeSpan lifeTimer;
        public float lifeTime;

        public int damage;

        public ParticleType particleType;
        public BeamType beamType;



        public Level Level
        {
            get { return level; }
        }

        public Rectangle BoundingRectangle
        {
            get
            {
                // Covers the whole segment from A to B, not just the start position.
                return Collision.getLineBoundingRectangle(beam.A, beam.B);
            }
        }


        public ParticleBeam(Level level, Vector2 position, float speed, Vector2 destination, float lifetime, BeamType beamType, ParticleType particleType, int damage)
        {
            this.level = level;
            this.position = position;
            this.speed = speed;
            this.destination = destination;
            this.totalLen = Helper.getDistance(position, destination);
            this.direction = destination - position;
            this.direction.Normalize();
            this.beamType = beamType;
            this.particleType = particleType;

            this.lifeTime = lifetime;
            this.damage = damage;
            // Grow and OriginGrow start as a zero-length segment at the start position, while Shot
            // starts as the full segment from the start position to the destination.
            if (beamType == BeamType.Grow)
            {
                beam = new CollisionBeam(position, position);
            }
            else if (beamType == BeamType.Shot)
            {
                beam = new CollisionBeam(position, destination);
            }
            else if (beamType == BeamType.OriginGrow)
            {
                beam = new CollisionBeam(position, position);
            }

            this.lifeTimer = TimeSpan.FromSeconds(lifeTime);
            
        }


        public void Update(GameTime gameTime)
        {

            // The beam is handed to the level for despawning once the timer reaches zero, but the
            // rest of this update still runs for the frame.
            lifeTimer -= gameTime.ElapsedGameTime;
            if (lifeTimer <= TimeSpan.Zero)
            {
                level.DespawnBeam(this);
            }

            if (!HandleCollisions())
            {
                if (beamType == BeamType.Grow)
                {
                    
                    // Extends B only while the extended point stays nearer the start than the
                    // destination does, so the beam stops short instead of overshooting. Example:
                    // start (0,0), destination (100,0), speed 30 gives B at 30, 60, 90; the next
                    // step would be 120, which is beyond 100, so B stays at 90.
                    if (Helper.getDistance(destination,this.position) > Helper.getDistance(beam.B + direction * speed,this.position) )
                    {
                        beam.B = beam.B + direction * speed;
                        // beamCoords must be rebuilt whenever an end point moves so that it
                        // matches the current segment.
                        beam.beamCoords = Collision.PointsAlongLine(beam.A, beam.B, 10);
                    }
                }
                else if (beamType == BeamType.Shot)
                {
                    // Both ends move together, so the shot keeps its length and carries on past
                    // the destination until B hits a solid tile or the timer runs out.
                    beam.A = beam.A + direction * speed;
                    beam.B = beam.B + direction * speed;
                    beam.beamCoords = Collision.PointsAlongLine(beam.A, beam.B, 10);
                }
                else if (beamType == BeamType.OriginGrow)
                {
                    // Anchors A 50 units above the player's position each update and places B at
                    // the full stored length, so the beam follows the player rather than growing.
                    beam.A = level.player.Position + new Vector2(0f, -50f);
                    beam.B = beam.A + direction*totalLen;
                    beam.beamCoords = Collision.PointsAlongLine(beam.A, beam.B, 10);
                }

            }
            else
            {
                // After a hit, Grow and Shot beams freeze where they are, but OriginGrow still
                // re-anchors to the player so it keeps following.
                if (beamType == BeamType.OriginGrow)
                {
                    beam.A = level.player.Position + new Vector2(0f, -50f);
                    beam.B = beam.A + direction * totalLen;
                    beam.beamCoords = Collision.PointsAlongLine(beam.A, beam.B, 10);
                }
            }

            if (particleType == ParticleType.Fire)
            {
                // Runs whether or not the beam has hit anything, so a frozen fire beam keeps
                // emitting particles until it despawns.
                level.Particles.spawnFireBeam(beam,5);
            }
            else if (particleType == ParticleType.Power)
            {
            }
        }

        private bool HandleCollisions()
        {
            // Only the single pixel at end point B is tested, against tiles 64 wide and 48 high.
            // Example: B at (130, 100) gives left and right tile 2 and top and bottom tile 2, so
            // exactly one tile is checked.
            Rectangle bounds = new Rectangle((int) beam.B.X, (int) beam.B.Y, 1, 1);
            int leftTile = (int)Math.Floor((float)bounds.Left / Tile.Width);
            int rightTile = (int)Math.Ceiling(((float)bounds.Right / Tile.Width)) - 1;
            int topTile = (int)Math.Floor((float)bounds.Top / Tile.Height);
            int bottomTile = (int)Math.Ceiling(((float)bounds.Bottom / Tile.Height)) - 1;
            for (int y = topTile; y <= bottomTile; ++y)
            {
                for (int x = leftTile; x <= rightTile; ++x)
                {
                    TileCollision collision = level.GetCollision(x, y);
                    // Platform tiles stop the beam just as impassable ones do.
                    if (collision == TileCollision.Platform || collision == TileCollision.Impassable)
                        return true;
                }
            }

            return false;
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
        }
    }
}
