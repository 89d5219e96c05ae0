/*
 * Represents a level trap whose behaviour, texture and damage depend on TrapType and, for block
 * and blade traps, on the current world. Update snaps a trap to the floor when its end position
 * equals its position, counts down a repeating cycle timer and runs the per-type update. Moving
 * blocks lerp between StartPosition and EndPosition, spinning blades rotate a sprite and a
 * collision beam, and falling rocks drop until they pass EndPosition. Collide tests the player
 * with pixel masks for blocks and a line test for blades, and Draw rotates only the blade sprite.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    public class Trap
    {
        // Reference to level and other information
        Level level;
        public Vector2 Position;
        public Vector2 StartPosition;
        /// <summary>
        /// Target of the block movement and the depth at which a falling rock is removed. When it
        /// equals Position during an update, it is replaced by the floor found below.
        /// </summary>
        public Vector2 EndPosition;
        public Vector2 Origin;
        /// <summary>
        /// Chosen at random in the constructor; when true the blade angle is negated.
        /// </summary>
        bool clockwise;

        // Texture and other rendering objects
        public Texture2D Texture;
        /// <summary>
        /// Texture pixels for per-pixel collision, filled once in LoadContent.
        /// </summary>
        public Color[] ColorArray;
        /// <summary>
        /// Line segment used for blade collision: A stays at the spawn point and B sweeps around
        /// it.
        /// </summary>
        public CollisionBeam beam;

        // Status for special traps
        public int damage;
        public Matrix rotationMatrix;
        public TrapType trapType;
        /// <summary>
        /// Cycle length in seconds; trapTimer counts down from it and is reset to it once it drops
        /// below zero.
        /// </summary>
        public float timer;
        public TimeSpan trapTimer;
        float rotation;
        bool isVertical;

        /// <summary>
        /// Axis-aligned box of the unrotated texture centred on Position, for every trap type,
        /// including a rotated blade.
        /// </summary>
        public Rectangle BoundingRectangle
        {
            get
            {
                if (trapType == TrapType.SpinningBlades)
                {
                    return new Rectangle((int)(Position.X - Origin.X), (int)(Position.Y - Origin.Y), Texture.Width, Texture.Height);
                }
                else
                {
                    return new Rectangle((int)(Position.X - Origin.X), (int)(Position.Y - Origin.Y), Texture.Width, Texture.Height);
                }
            }
        }

        /// <summary>
        /// damage starts at 1, and the world-specific loaders overwrite it for block and blade
        /// traps. level.r.Next(2) returns 0 or 1, which gives an even chance of clockwise.
        /// </summary>
        public Trap(Level level, Vector2 position, TrapType type, float timer, bool isVert, Vector2 EndPosition)
        {
            this.level = level;
            this.Position = position;
            this.StartPosition = position;
            this.EndPosition = EndPosition;
            this.trapType = type;
            this.timer = timer;
            this.trapTimer = TimeSpan.FromSeconds(timer);
            this.isVertical = isVert;
            this.damage = 1;
            if (level.r.Next(2) == 1)
                clockwise = true;
            else
                clockwise = false;

            // Must run after Position is set, because the blade loader builds its beam from
            // Position.
            LoadContent();
        }

        // Walks down the tiles to find the floor a block trap needs to be placed on
        public Vector2 GetBlockTrapFloor(Vector2 position)
        {
            // Walks down from the tile holding position until it reaches a solid or platform tile,
            // or the level height. It returns the bottom centre of that tile raised by half the
            // trap's height.
            Vector2 tileLocation = Collision.getTileCoord(position, level);
            int x = (int)tileLocation.X;
            int y = (int)tileLocation.Y;
            while (level.GetCollision(x, y) != TileCollision.Impassable
                && level.GetCollision(x, y) != TileCollision.Platform
                && y < level.Height)
                y++;
            return (level.GetBounds(x, y).GetBottomCenter() - new Vector2(0, Origin.Y));
        }

        // Loads content for the trap depending on type
        private void LoadContent()
        {
            // Moving blocks and falling rocks share the block texture. The spike, shooter and
            // flame textures are the same in every world and leave damage at 1.
            switch (trapType)
            {
                case TrapType.Spike:
                    Texture = level.Content.Load<Texture2D>("Tiles/TrapSpikes");
                    break;
                case TrapType.MovingBlock:
                    Texture = LoadBlockTrap();
                    break;
                case TrapType.Projectile:
                    Texture = level.Content.Load<Texture2D>("Tiles/TrapShooter");
                    break;
                case TrapType.Flame:
                    Texture = level.Content.Load<Texture2D>("Tiles/TrapFlame");
                    break;
                case TrapType.SpinningBlades:
                    Texture = LoadSpinTrap();
                    break;
                case TrapType.FallingRock:
                    Texture = LoadBlockTrap();
                    break;
            }

            // Integer division, so a texture 33 px wide gets an origin X of 16.
            Origin = new Vector2(Texture.Width / 2, Texture.Height / 2);
            ColorArray = new Color[Texture.Width * Texture.Height];
            Texture.GetData(ColorArray);
        }

        // Spinning blade trap texture
        private Texture2D LoadSpinTrap()
        {
            Texture2D texture;
            // Blade damage rises by world: 10, 50, 100, 200, 400. Other worlds fall back to the
            // Forest1 texture without changing damage or beam.
            switch (level.game.currentWorld)
            {
                case GameWorlds.Forest1:
                    texture = level.Content.Load<Texture2D>("Tiles/Forest1/SpinTrap");
                    // The beam runs from Position to the right by half the texture width, the
                    // blade's radius, pointing at angle 0.
                    beam = new CollisionBeam(Position, Position + new Vector2(texture.Width / 2, 0));
                    damage = 10;
                    break;
                case GameWorlds.Forest2:
                    texture = level.Content.Load<Texture2D>("Tiles/Forest2/SpinTrap");
                    beam = new CollisionBeam(Position, Position + new Vector2(texture.Width / 2, 0));
                    damage = 50;
                    break;
                case GameWorlds.Mountain:
                    texture = level.Content.Load<Texture2D>("Tiles/Mountain/SpinTrap");
                    beam = new CollisionBeam(Position, Position + new Vector2(texture.Width / 2, 0));
                    damage = 100;
                    break;
                case GameWorlds.Desert:
                    texture = level.Content.Load<Texture2D>("Tiles/Desert/SpinTrap");
                    beam = new CollisionBeam(Position, Position + new Vector2(texture.Width / 2, 0));
                    damage = 200;
                    break;
                case GameWorlds.Wasteland:
                    texture = level.Content.Load<Texture2D>("Tiles/Wasteland/SpinTrap");
                    beam = new CollisionBeam(Position, Position + new Vector2(texture.Width / 2, 0));
                    damage = 400;
                    break;
                default:
                    texture = level.Content.Load<Texture2D>("Tiles/Forest1/SpinTrap");
                    break;
            }
            return texture;
        }

        // Block trap texture
        private Texture2D LoadBlockTrap()
        {
            Texture2D texture;
            // Block damage by world is 20, 75, 150, 300 and 500. Other worlds use the Forest1
            // texture and keep damage 1.
            switch (level.game.currentWorld)
            {
                case GameWorlds.Forest1:
                    texture = level.Content.Load<Texture2D>("Tiles/Forest1/BlockTrap");
                    damage = 20;
                    break;
                case GameWorlds.Forest2:
                    texture = level.Content.Load<Texture2D>("Tiles/Forest2/BlockTrap");
                    damage = 75;
                    break;
                case GameWorlds.Mountain:
                    texture = level.Content.Load<Texture2D>("Tiles/Mountain/BlockTrap");
                    damage = 150;
                    break;
                case GameWorlds.Desert:
                    texture = level.Content.Load<Texture2D>("Tiles/Desert/BlockTrap");
                    damage = 300;
                    break;
                case GameWorlds.Wasteland:
                    texture = level.Content.Load<Texture2D>("Tiles/Wasteland/BlockTrap");
                    damage = 500;
                    break;
                default:
                    texture = level.Content.Load<Texture2D>("Tiles/Forest1/BlockTrap");
                    break;
            }
            return texture;
        }

        // Determines the update separate for each trap
        public void Update(GameTime GT)
        {
            // A trap whose end position equals its position finds the floor below it
            // and is moved down by half its height
            if (EndPosition == Position)
            {
                // The floor is found from the unshifted position. The trap is then moved down by
                // Origin.Y, and that becomes StartPosition, so movement runs between the shifted
                // start and the floor point.
                EndPosition = GetBlockTrapFloor(Position);
                Position += new Vector2(0, Origin.Y);
                StartPosition = Position;
            }

            // Determines trap timer
            trapTimer -= GT.ElapsedGameTime;

            // Resets the timer if necessary
            if (trapTimer < TimeSpan.Zero)
            {
                // Resetting to a full cycle keeps trapTimer between 0 and timer when the per-type
                // updates read it. For example, with timer 2, a 0.1 s frame with 0.05 s left gives
                // -0.05, which resets to 2.
                trapTimer = TimeSpan.FromSeconds(timer);
            }

            // Updates the trap depending on its type
            switch (trapType)
            {
                case TrapType.Spike:
                    break;
                case TrapType.MovingBlock:
                    UpdateMovingBlock();
                    break;
                case TrapType.Projectile:
                    UpdateProjectile();
                    break;
                case TrapType.Flame:
                    UpdateFlame();
                    break;
                case TrapType.SpinningBlades:
                    UpdateSpinningBlades();
                    break;
                case TrapType.FallingRock:
                    UpdateFallingRock(GT);
                    break;
            }
        }

        // Determines if the trap needs to do per-pixel collision detection or
        // a line test against the blade beam
        public bool Collide(ref Player p)
        {
            // Spike, Projectile and Flame traps never collide here. Each test checks the bounding
            // boxes first and only then runs the exact pixel or beam test.
            switch (trapType)
            {
                case TrapType.MovingBlock:
                case TrapType.FallingRock:
                    if (p.BoundingRectangle.Intersects(BoundingRectangle))
                    {
                        if (Collision.IntersectPixels(BoundingRectangle, ColorArray, p.BoundingRectangle, p.ColorArray))
                            return true;
                    }
                    break;
                case TrapType.SpinningBlades:
                    if (p.BoundingRectangle.Intersects(BoundingRectangle))
                    {
                        if (Collision.IntersectLineRectangle(beam.A, beam.B, p.BoundingRectangle))
                            return true;
                    }
                    break;
            }

            return false;
        }

        #region UPDATE METHODS
        // Controls the movement of the moving platform trap
        private void UpdateMovingBlock()
        {
            // p is the elapsed fraction of the cycle, 0 at the start and 1 at the end. The first
            // 15% moves from Start to End and the remaining 85% moves back, so the block strikes
            // fast and returns slowly. With timer 2, 1.8 s left gives p 0.1, or 0.1/0.15 ≈ 0.67 of
            // the way out; 1.0 s left gives (0.5-0.15)/0.85 ≈ 0.41 of the way back.
            float lerpThreshold = (float)trapTimer.TotalSeconds / timer;
            lerpThreshold = 1 - lerpThreshold;
            float multiplier;
            if (lerpThreshold <= 0.15)
            {
                multiplier = 1 / 0.15f;
                Position = new Vector2(MathHelper.Lerp(StartPosition.X, EndPosition.X, lerpThreshold * multiplier), MathHelper.Lerp(StartPosition.Y, EndPosition.Y, lerpThreshold * multiplier));
            }      
            else
            {
                multiplier = 1 / 0.85f;
                Position = new Vector2(MathHelper.Lerp(EndPosition.X, StartPosition.X, (lerpThreshold - 0.15f) * multiplier), MathHelper.Lerp(EndPosition.Y, StartPosition.Y, (lerpThreshold - 0.15f) * multiplier));
            }
        }

        // Projectile trap update; currently does nothing
        private void UpdateProjectile()
        {
            if (trapTimer.TotalSeconds == timer)
            {

            }
        }

        // Flame trap update; currently does nothing
        private void UpdateFlame()
        {
            if (trapTimer.TotalSeconds == timer)
            {

            }
        }

        // Controls the spinning blade trap and its collision beam
        private void UpdateSpinningBlades()
        {
            // The angle follows the time remaining, so it sweeps from 2π down to 0 each cycle;
            // with a quarter of the cycle left it is π/2.
            float lerpThreshold = (float)trapTimer.TotalSeconds / timer;
            rotation = MathHelper.Lerp(0, MathHelper.TwoPi, lerpThreshold);

            if(clockwise)
                rotation *= -1;

            // Moves the origin to 0, rotates about Z, then moves to Position, which spins the
            // texture about its centre.
            rotationMatrix = Matrix.CreateTranslation(new Vector3(-Origin, 0)) *
                            Matrix.CreateRotationZ(rotation) *
                            Matrix.CreateTranslation(new Vector3(Position, 0));

            // Controls the collision beam
            float dist = Collision.getDistance(beam.B, beam.A);// how far should the beam extend 
            // Keeps the beam length from the previous frame and places B at that distance from A
            // along the current angle, so the beam turns with the blade.
            beam.B.X = beam.A.X + (dist * (float)Math.Cos(rotation));
            beam.B.Y = beam.A.Y + (dist * (float)Math.Sin(rotation));
        }

        // Controls the falling rock trap
        private void UpdateFallingRock(GameTime GT)
        {
            // Falls 1000 px per second regardless of the cycle timer, about 16.7 px per frame at
            // 60 fps, and is removed once it is below EndPosition.Y.
            Position.Y += 1000 * (float)GT.ElapsedGameTime.TotalSeconds;
            if (Position.Y > EndPosition.Y)
                level.DespawnTrap(this);
        }
        #endregion
        public void Draw(GameTime GT, SpriteBatch spriteBatch)
        {
            // Only blades pass their rotation to the draw call. Both branches draw around Origin,
            // so Position is the sprite centre.
            if (trapType != TrapType.SpinningBlades)
            {

                spriteBatch.Draw(Texture, Position, null, Color.White, 0, Origin, 1f, SpriteEffects.None, 0);
            }
            else
            {
                spriteBatch.Draw(Texture, Position, null, Color.White, rotation, Origin, 1f, SpriteEffects.None, 0);
            }
        }
    }
}
