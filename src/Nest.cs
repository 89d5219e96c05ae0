/*
 * Represents a fixed, breakable nest that keeps spawning enemies while it is on screen. The
 * constructor sets hit points from the level index and starts the spawn timer before loading the
 * world's texture. Update counts down both the spawn timer and a short hit-immunity window. Hit
 * lowers hit points and removes the nest from the level once they reach zero.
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
    public class Nest
    {
        public Texture2D texture;
        public Texture2D RedPixel;
        Level level;
        public Level Level
        {
            get { return level; }
        }
        public Vector2 origin;
        private Vector2 basePosition;

        public Vector2 Position
        {
            get 
            { 
                return basePosition; 
            }
        }
        /// <summary>
        /// Holds a copy of the texture's pixels, read once in LoadContent and exposed through
        /// ColorArray.
        /// </summary>
        Color[] textureData;

        public TimeSpan SpawnTimer;
        public float spawnTime;

        public TimeSpan hitTime;
        public int hitPoints;

        /// <summary>
        /// Ten here means at most nine spawns, because the count is decremented before it is
        /// checked.
        /// </summary>
        private int spawnCount;

        private string spawnTextureName;

        public Circle BoundingCircle
        {
            // The collision circle has a fixed radius and does not depend on texture size.
            get { return new Circle(Position, 21.333334f); }
        }

        /// <summary>
        /// A texture-sized box centred on Position, because origin is the texture's centre.
        /// </summary>
        public Rectangle BoundingRectangle
        {
            get
            {
                int left = (int)Math.Round(Position.X - origin.X);
                int top = (int)Math.Round(Position.Y - origin.Y);

                return new Rectangle(left, top, texture.Width, texture.Height);
            }
        }

        public Color[] ColorArray
        {
            get { return textureData; }
        }

        public Nest(Level level, Vector2 position)
        {
            this.level = level;

            basePosition = position;

			// Hit points scale with the level index, so level 3 gives 60.
			hitPoints = level.game.levelIndex * 20;

            spawnTime = setSpawnTimer();
            SpawnTimer = TimeSpan.FromSeconds(spawnTime);

            spawnCount = 10;

            LoadContent();
       }

        public virtual void LoadContent()
        {
            // Forest1 and Forest2 share the same nest art and enemy. Each world pairs a texture
            // with the name of the enemy to spawn.
            switch (level.game.currentWorld)
            {
                case GameWorlds.Forest1:
                case GameWorlds.Forest2:
                    texture = Level.Content.Load<Texture2D>("Tiles/Forest1/Nest");
                    spawnTextureName = "Bird";
                    break;
                case GameWorlds.Mountain:
                    texture = Level.Content.Load<Texture2D>("Tiles/Mountain/Nest");
                    spawnTextureName = "Drake";
                    break;
                case GameWorlds.Desert:
                    texture = Level.Content.Load<Texture2D>("Tiles/Desert/Nest");
                    spawnTextureName = "Bug";
                    break;
                case GameWorlds.Wasteland:
                    texture = Level.Content.Load<Texture2D>("Tiles/Wasteland/Nest");
                    spawnTextureName = "Drone";
					break;
            }

            origin = new Vector2(texture.Width / 2f, texture.Height / 2f);

            textureData = new Color[texture.Width * texture.Height];
            texture.GetData(textureData);
        }

        public void Hit(int damage)
        {
            // A hit starts a 0.1-second window in which further hits are ignored, so a single
            // attack that overlaps for several frames deals damage only once.
            if(hitTime <= TimeSpan.Zero) {
                hitTime = TimeSpan.FromSeconds(.1);
                    hitPoints -= damage;
                level.Particles.spawnShatter(Position, 5);
                if (hitPoints <= 0)
                {
                    level.Particles.spawnShatter(Position, 50);
                    Level.game.gameAudio.playSound("NestBreak");
                    Level.DespawnNest(this);
                }
            }
        }

        public virtual float setSpawnTimer()
        {
            return 5;
        }

        public virtual void Update(GameTime gameTime)
        {
            SpawnTimer -= gameTime.ElapsedGameTime;
            if (hitTime > TimeSpan.Zero)
                hitTime -= gameTime.ElapsedGameTime;

            // The timer keeps running while the nest is off screen. As a result, a nest whose
            // timer has expired spawns as soon as it comes into view.
            if (SpawnTimer < TimeSpan.Zero)
            {
                if (Level.isOnScreen(BoundingRectangle))
                {
                    spawnCount--;
                    // Once the count reaches zero the timer is not reset, so the nest spawns
                    // nothing more.
                    if (spawnCount > 0)
                    {
                        SpawnTimer = TimeSpan.FromSeconds(spawnTime);
                        // Random.Next excludes its upper bound, so each offset falls between -50
                        // and 49 pixels from the nest.
                        level.spawnEnemy(Position + new Vector2(level.r.Next(-50, 50), level.r.Next(-50,50)), spawnTextureName);
                    }
                }
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, Position, null, Color.White, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
        }
    }
}
