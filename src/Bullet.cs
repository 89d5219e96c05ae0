/*
 * Moves a projectile in a straight line, draws it rotated toward its heading, and asks the level
 * to despawn it once its bounding rectangle overlaps a platform or impassable tile. The
 * constructor stores the heading angle and calls LoadContent, which picks the texture by bullet
 * type. LoadContent also derives the center origin and the pixel buffer that BoundingRectangle,
 * ColorArray and Draw rely on. Update first advances the position by elapsed time and then runs
 * the tile check.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace PlatformHack
{
    /// <summary>
    /// Holds two endpoints and a list of points; because List is a reference type, copies of this
    /// struct share one beamCoords list.
    /// </summary>
    public struct CollisionBeam
    {
        public Vector2 A;
        public Vector2 B;
        public List<Vector2> beamCoords;
        public CollisionBeam(Vector2 A, Vector2 B)
        {
            this.A = A;
            this.B = B;
            this.beamCoords = new List<Vector2>();
        }
    }

    public class Bullet
    {
        Texture2D texture;
        Vector2 origin;
        Vector2 basePosition;
        Vector2 direction;
        float rotation;
        SoundEffect fireSound;
        float dist;
        float speed;
        bool isPlayers;
        BulletTypes type;
        public WeaponData wepData;
        public readonly Color Color = Color.White;
        private Level level;
        private CollisionBeam beam;
        private Color[] colorArray;

        public Level Level
        {
            get { return level; }
        }

        /// <summary>
        /// Position the bullet will be drawn at
        /// </summary>
        public Vector2 Position
        {
            get { return basePosition; }
        }

        /// <summary>
        /// Beam object to be used for collisions
        /// </summary>
        public CollisionBeam BulletBeam
        {
            get { return beam; }
        }

        /// <summary>
        /// A collision circle of fixed radius 32 centered on the bullet's position, whatever the
        /// texture size.
        /// </summary>
        public Circle BoundingCircle
        {
            get { return new Circle(this.Position, 32); }
        }

        /// <summary>
        /// Gets a rectangle bounding the bullet, relative to the world
        /// </summary>
        public Rectangle BoundingRectangle
        {
            // Position is the sprite center, so subtracting origin gives the top-left corner; e.g.
            // position (100, 50) with a 16x8 texture yields the rectangle (92, 46, 16, 8).
            get
            {
                int x = (int)Math.Round(Position.X - origin.X);
                int y = (int)Math.Round(Position.Y - origin.Y);
                return new Rectangle (x, y, texture.Width, texture.Height);
            }
        }

        /// <summary>
        /// returns the bullet's ColorArray;
        /// </summary>
        public Color[] ColorArray
        {
            // Copies the texture's pixels into the buffer allocated in LoadContent on every access
            // and returns that same array each time, so callers hold one shared buffer.
            get
            {
                texture.GetData(colorArray);
                return colorArray;
            }
        }

        public Bullet(Level level, Vector2 position, Vector2 direction, float speed, bool isPlayers, WeaponData wepData, BulletTypes type)
        {
            this.level = level;
            this.basePosition = position;
            this.direction = direction;
            this.speed = speed;
            this.type = type;
            // The heading angle in radians used when drawing; e.g. direction (0, 1) gives π/2 and
            // (-1, 0) gives π.
            this.rotation = (float)Math.Atan2(direction.Y, direction.X);
            this.isPlayers = isPlayers;
           
            this.wepData = wepData;
          
            LoadContent();
        }

        public void LoadContent()
        {
            switch (type)
            {
                case BulletTypes.player:
                    texture = this.Level.game.TextureLoader.RangedWeaponTextures.Bullet2Texture;
                    break;

                 case BulletTypes.enemy:
                    texture = this.Level.game.TextureLoader.RangedWeaponTextures.Bullet2Texture;
                    break;

                case BulletTypes.lazer:
                    texture = this.Level.game.TextureLoader.RangedWeaponTextures.LazerTexture;
                    break;

                case BulletTypes.dart:
                    texture = this.Level.game.TextureLoader.RangedWeaponTextures.PoisonDartTexture;
                    break;

                default:
                    texture = this.Level.game.TextureLoader.RangedWeaponTextures.Bullet2Texture;
                    break;
            }
            // The center origin makes rotation pivot on the sprite's middle and is also subtracted
            // in BoundingRectangle; the buffer length must equal the texture's pixel count for
            // GetData.
            this.origin = new Vector2(texture.Width / 2f, texture.Height / 2f);
            this.colorArray = new Color[texture.Width * texture.Height];
            
        }

        public void Update(GameTime gameTime)
        {
            float elapsedTime = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Displacement is direction × speed × seconds, so the length of direction also scales
            // the speed; e.g. (1, 0) at speed 300 over 0.016 s moves 4.8 pixels.
            this.basePosition += (direction * speed) * (elapsedTime);

            HandleCollisions();


        }

        private void HandleCollisions()
        {
            // Get the bullet's bounding rectangle and find neighboring tiles.
            Rectangle bounds = this.BoundingRectangle;
            int leftTile = (int)Math.Floor((float)bounds.Left / Tile.Width);
            // Right and Bottom are exclusive, so taking the ceiling and subtracting one keeps an
            // edge that lies exactly on a boundary out of the next tile; with 40-wide tiles, Left
            // 80 and Right 120 give columns 2 through 2.
            int rightTile = (int)Math.Ceiling(((float)bounds.Right / Tile.Width)) - 1;
            int topTile = (int)Math.Floor((float)bounds.Top / Tile.Height);
            int bottomTile = (int)Math.Ceiling(((float)bounds.Bottom / Tile.Height)) - 1;

            // For each potentially colliding tile,
            for (int y = topTile; y <= bottomTile; ++y)
            {
                for (int x = leftTile; x <= rightTile; ++x)
                {
                    // If this tile is collidable,
                    TileCollision collision = this.Level.GetCollision(x, y);
                    if (collision == TileCollision.Platform || collision == TileCollision.Impassable)
                    {
                        // Despawn this bullet.
                        this.level.DespawnBullet(this, isPlayers);
                    }

                }
            }

        }

        /// <summary>
        /// Draws the bullet based on its rotation and owner
        /// </summary>

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Player-owned bullets are tinted red and all others drawn white; texture, rotation
            // and origin are the same for both.
            if (isPlayers)
            {
                spriteBatch.Draw(texture, Position, null, Color.Red, rotation, origin, 1.0f, SpriteEffects.None, 0);
            }
            else
            {
                spriteBatch.Draw(texture, Position, null, Color.White, rotation, origin, 1.0f, SpriteEffects.None, 0);
            }
        }

        
    }

}
