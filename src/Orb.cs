/*
 * An experience or health pickup that homes in on the player. SpawnRandomOrbs turns an enemy's XP
 * value into up to ten orbs with small random velocities; each frame Update either collects the
 * orb on contact, applying its value and handing it to the level for removal, or steers it toward
 * a point above the player while it speeds up. Draw layers a tinted glow under a plain orb, both
 * turning slowly.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
namespace PlatformHack
{
    public class Orb
    {
        public OrbTypes type;
        public Level lev;
       
        public Vector2 position;
        public Vector2 velocity;
        public Vector2 direction;

        private float rotation;
        public float speed;

        public Texture2D texture;
        public Texture2D texture2;

        /// <summary>
        /// Amount applied on pickup: XP gained or health restored, depending on type.
        /// </summary>
        public int xp;

        /// <summary>
        /// Uses position as the top-left corner with the texture's size; this is the shape Update
        /// tests against the player.
        /// </summary>
        public Rectangle BoundingRectangle
        {
            get
            {
                int x = (int)Math.Round(position.X);
                int y = (int)Math.Round(position.Y);
                return new Rectangle(x, y, texture.Width, texture.Height);
            }
        }
        public Circle BoundingCircle
        {
            get
            {
                // Centred on position with a fixed radius, unlike the rectangle, which extends
                // right and down from position.
                return new Circle(this.position, Tile.Width / 3.0f);
            }
        }
        public Orb(Level lev, OrbTypes type, Vector2 position, Vector2 velocity, int xp)
        {
            this.lev = lev;
            this.type = type;
            this.xp = xp;
            this.position = position;
            this.velocity = velocity;
            // Starting speed; Update adds 1 per frame, so after 60 frames of chasing it is 260.
            this.speed = 200;
            rotation = (float)(lev.r.NextDouble()*Math.PI*2);
            LoadTexture();
           
        }

        private void LoadTexture()
        {
            texture = lev.game.TextureLoader.itemTextures.Orb01Texture;
            
            texture2 = lev.game.TextureLoader.itemTextures.Orb02Texture;
          

        }


       

        public void Update(GameTime gameTime, Player p  )
        {
           // On overlap the value is applied once and the orb is passed to lev.DespawnOrb for
           // removal.
           if (p.BoundingRectangle.Intersects(this.BoundingRectangle))
            {
                //we have made contact with the player
                //add to the counters
                CollectOrb(p);
                //remove orb
                lev.DespawnOrb(this);

            }
           else
           {                                                                                                    // positionish offset to make it go to the chest of the player
               speed++;
               direction = ((p.Position+ new Vector2(0,-50)) - this.position);
               direction.Normalize();
               // Velocity blends toward the unit direction by a random amount each frame, at most
               // half the way on X and up to all of it on Y, so the path wobbles but converges;
               // e.g. X 0.2, direction 1 and weight 0.5 give 0.6.
               velocity.X = MathHelper.Lerp(this.velocity.X, direction.X, MathHelper.Clamp((float)lev.r.NextDouble(),0,.5f));
               velocity.Y = MathHelper.Lerp(this.velocity.Y, direction.Y , (float)lev.r.NextDouble());
               rotation+= MathHelper.Pi/180;
               position = position + (velocity * speed*(float)gameTime.ElapsedGameTime.TotalSeconds );
           }

        }


        private void CollectOrb(Player p)
        {
            // The poof and pickup sound happen for every type; only Health and XP change the
            // player here.
            lev.Particles.spawnPoof(position, 5);
            switch (type)
            {

                case (OrbTypes.Health):
                    p.getHeal(xp);
                    break;
                case (OrbTypes.XP):
                    p.getXP(xp);
                    break;
                case (OrbTypes.Power):

                    break;
                case (OrbTypes.Melee):

                    break;
                case (OrbTypes.Ranged):

                    break;
                case (OrbTypes.Artifact):

                    break;
                default:

                    break;

            }

            this.lev.game.gameAudio.playSound("OrbPickup");
        }



       public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
           

            Color color = Color.White;
            switch (type)
            {

                case (OrbTypes.Health):
                    color = Color.Red;
                    break;
                case (OrbTypes.XP):
                    color = Color.Purple;
                    break;
                case (OrbTypes.Power):
                    color = Color.Blue;
                    break;
                case (OrbTypes.Melee):
                    color = Color.Orange;
                    break;
                case (OrbTypes.Ranged):
                    color = Color.Green;
                    break;
                case (OrbTypes.Artifact):
                    color = Color.Yellow;
                    break;
                default:
                    
                    break;

            }
            // The tinted glow is drawn first so the plain orb sits on top; origin (0, 0) makes
            // both turn about their top-left corner.
            spriteBatch.Draw(texture2, position, null, color, rotation, new Vector2(0, 0), 1f, SpriteEffects.None, 0f);
            spriteBatch.Draw(texture, position, null, Color.White, rotation, new Vector2(0, 0), 1f, SpriteEffects.None, 0f);
        }

        public static List<Orb> SpawnRandomOrbs(Vector2 position, int num, Level lev)
        {
           
            List<Orb> orbs = new List<Orb>();

            // Base XP for an enemy in the current world at the player's level, used as each orb's
            // value unless reshaped below.
            int orbXP = Experience.getEnemyXP(lev.game.currentWorld, lev.player.playerExperience.level);

            // A request for one orb becomes one orb per XP point, each worth 1, e.g. base XP 7
            // yields 7 orbs of 1.
            if (num == 1)
            {
                num = orbXP;
                orbXP = 1;

            }

            // Caps the count at ten and multiplies each orb's value by count / 10 in integer
            // division; the first orb also carries what the division leaves, e.g. 25 orbs of 1
            // become one orb of 7 and nine of 2.
            int remainder = 0;
            if (num > 10)
            {
                int valueMultiplier = num / 10;
                remainder = (num % 10) * orbXP;
                orbXP = orbXP * valueMultiplier;
                num = 10;
            }

            for (int i = 0; i < num; i++)
            {

                orbs.Add(new Orb(lev, OrbTypes.XP, position, getScatterVelocity(position, lev.r), i == 0 ? orbXP + remainder : orbXP));

            }
            return orbs;
        }

        public static OrbTypes getOrbTypeByFrequency(double val)
        {

            return OrbTypes.XP;
        }

        /// <summary>
        /// Returns a point within 50 pixels of position on each axis.
        /// </summary>
        public static Vector2 getScatterVector(Vector2 position, Random r)
        {
            float x = (float)r.NextDouble();
            float y = (float)r.NextDouble();

            x = x - .5f;
            y = y - .5f;

            return new Vector2(position.X + x * 100, position.Y + y * 100);

        }

        /// <summary>
        /// Each component lies in [-25, 25), giving a small random spread before homing takes over.
        /// </summary>
        public static Vector2 getScatterVelocity(Vector2 position, Random r)
        {
            float x = (float)r.NextDouble();
            float y = (float)r.NextDouble();

            x = x - .5f;
            y = y - .5f;

            return new Vector2(x * 50, y * 50);

        }

    }
}
