/*
 * Models a thrown weapon that flies in an arc, spins, and bounces off or disappears against solid
 * tiles. The constructor stores the launch data and calls LoadContent, which picks the texture
 * from the bounce count and sets the starting velocity with an upward kick. Each Update spins the
 * sprite, adds a growing gravity vector to the velocity, moves the position and then checks the
 * tiles it overlaps. Hit is the path for striking the player, and removal goes through
 * level.DespawnThrown.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace PlatformHack
{
    public class Thrown
    {
        #region Fields
        public readonly Color Color = Color.White;

        public Texture2D texture;
        public Vector2 origin;

        public Vector2 basePosition;
        public Vector2 direction;

        /// <summary>
        /// GravityAcceleration is how fast the gravity vector grows per second, MaxFallSpeed caps
        /// that vector, and VerticalVelocity is the upward kick added to vel.Y at launch.
        /// </summary>
        float GravityAcceleration = 20f;
        float MaxFallSpeed = 100f;
        float VerticalVelocity = -200f;

        /// <summary>
        /// Starts at (0,1) and grows each update, and the whole vector is added to vel every frame,
        /// so the downward pull builds over time. With GravityAcceleration 20 at 60 fps, gravity.Y
        /// goes from 1 to about 1.33 on the first frame.
        /// </summary>
        Vector2 gravity;
        public Vector2 vel;
        public SoundEffect fireSound;

        Level level;
        public Level Level
        {
            get { return level; }
        }
        public Vector2 Position
        {
            get { return basePosition; }
        }
        public Circle BoundingCircle
        {
            get
            {
                // A fixed 6.4 px radius around the centre, independent of the texture size.
                return new Circle(Position, 6.4f);
            }
        }
        public Rectangle BoundingRectangle
        {
            get
            {
                // Position is the sprite centre, so subtracting origin, which is half the texture
                // size, gives the top-left corner.
                int left = (int)Math.Round(Position.X - origin.X);
                int top = (int)Math.Round(Position.Y - origin.Y);
                return new Rectangle(left, top, texture.Width, texture.Height);
            }
        }

        public Color[] ColorArray
        {
            get
            {
                // Copies the texture's pixels into colorArray on every read. colorArray is sized
                // to width*height in LoadContent, which the constructor runs.
                texture.GetData(colorArray);
                return colorArray;
            }
        }
        public Color[] colorArray;
        public float dist;
        public float speed;
        public float rotation;
        public bool isPlayers;

        
        /// <summary>
        /// Remaining bounces: each solid-tile hit with bounces left uses one up, and at 0 the next
        /// hit despawns the object. Its value at creation also picks the texture, with 0 giving the
        /// axe and anything else the web.
        /// </summary>
        public int bounceCount;
        public WeaponData wepData;
        #endregion

        public Thrown(Level level, Vector2 position, Vector2 direction, float speed, bool isPlayers, float dist, WeaponData wepData, int bounce)
        {
            this.level = level;
            this.basePosition = position;
            this.direction = direction;
            this.speed = speed;
            this.isPlayers = isPlayers;
            this.dist = dist;
            this.rotation = 0;
            this.bounceCount = bounce;
            this.wepData = wepData;
            LoadContent();
        }

        public virtual void LoadContent()
        {
            if (bounceCount == 0)
            {
                texture = level.game.TextureLoader.RangedWeaponTextures.ThrownAxeTexture;
            }
            else
            {
                texture = level.game.TextureLoader.RangedWeaponTextures.ThrownWebTexture;
            }
            origin = new Vector2(texture.Width / 2f, texture.Height / 2f);
            colorArray = new Color[texture.Width * texture.Height];

            gravity = new Vector2(0, 1f);
            // Launch velocity is direction scaled by speed, with VerticalVelocity (-200, upward on
            // screen) added to Y. For example, direction (1,0) and speed 300 give (300,-200).
            vel = direction * this.speed;
            vel = new Vector2(vel.X, vel.Y + VerticalVelocity);
        }

        private void calcGravityVars()
        { 
            // Definitions
            // Dist = speed * t... t is time, the time it takes to get to the apex of the arc
            //      = how much time to get halfway there 
            float time = dist / speed;

            GravityAcceleration = speed / (20f * time);

            // SPEED / DIST computed
            VerticalVelocity = MathHelper.Clamp((GravityAcceleration * -2f) + ((float)Math.Pow(speed / 15, time) * -1f), -MaxFallSpeed*2, MaxFallSpeed);
        }

        public virtual void Update(GameTime gameTime)
        {
            // Spins one full turn (2π) per second of game time.
            rotation += (float)(Math.PI * 2 * gameTime.ElapsedGameTime.TotalSeconds);
            gravity.Y = MathHelper.Clamp(gravity.Y + GravityAcceleration * (float)gameTime.ElapsedGameTime.TotalSeconds, -MaxFallSpeed, MaxFallSpeed);

            vel += gravity;
            // Position moves by velocity times elapsed seconds; gravity has already been added to
            // vel once in this update.
            basePosition += vel * (float)gameTime.ElapsedGameTime.TotalSeconds;

            HandleCollisions();

        }

        #region Collisions
        private void HandleCollisions()
        {
            // Get the thrown object's bounding rectangle and find neighboring tiles.
            Rectangle bounds = BoundingRectangle;

            // Tile range covered by the bounds; Right and Bottom are exclusive, hence Ceiling
            // minus one. If Tile.Width were 40, bounds from x=70 to 90 would give tiles 1 to 2.
            int leftTile = (int)Math.Floor((float)bounds.Left / Tile.Width);
            int rightTile = (int)Math.Ceiling(((float)bounds.Right / Tile.Width)) - 1;
            int topTile = (int)Math.Floor((float)bounds.Top / Tile.Height);
            int bottomTile = (int)Math.Ceiling(((float)bounds.Bottom / Tile.Height)) - 1;

            // For each potentially colliding tile...
            for (int y = topTile; y <= bottomTile; ++y)
            {
                for (int x = leftTile; x <= rightTile; ++x)
                {
                    // If this tile is collidable...
                    TileCollision collision = Level.GetCollision(x, y);
                    if (collision == TileCollision.Platform || collision == TileCollision.Impassable)
                    {
                        // Bounce while bounces remain, otherwise despawn.
                        if (bounceCount > 0)
                        {
                            bounceCount -= 1;
                            // Flips only the vertical velocity, so a side hit also reverses Y.
                            // Returning stops the check of other tiles this frame, so one contact
                            // costs one bounce.
                            vel = new Vector2(vel.X, vel.Y * -1f);
                            return;
                        }
                        else
                        {
                            level.DespawnThrown(this, isPlayers);
                        }
                    }
                }
            }
        }
        #endregion

        public virtual void Hit(GameTime gameTime)
        {
            // Damages the level's player with the weapon's damage, then despawns with isPlayers
            // false.
            level.player.Hit(gameTime, wepData.damage, true);
            level.DespawnThrown(this, false);
        }

        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, Position, null, this.Color, rotation, origin, 1.0f, SpriteEffects.None, 0.0f);
        }
    }
}
