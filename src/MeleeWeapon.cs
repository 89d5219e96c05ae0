/*
 * Models one melee swing that follows its player, counts down a swing time taken from the weapon
 * data, and removes itself from the level when that time runs out. Collision helpers turn the
 * current animation frame's cached rectangle and pixels into world space for hit tests such as the
 * boss's checkMeleeAttack. The constructor sets only the level, player, side, swing type and
 * timing, so sprite and the animations must be assigned before drawing or any collision query.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;


namespace PlatformHack
{
    public class MeleeWeapon
    {
        public Animation swing1Animation;
        public Animation swing2Animation;
        public Animation swing3Animation;
        public AnimationPlayer sprite;
        public int swingType;
        public WeaponData wepData;

		public Microsoft.Xna.Framework.Graphics.Texture2D RedPixel;

        /// <summary>
        /// Counts down from wepData.swingTime seconds, while totalSwingTime keeps the starting
        /// value as a float.
        /// </summary>
        public TimeSpan SwingTime = TimeSpan.Zero;
        public readonly Color Color = Color.White;
        public Texture2D wepTexture
        {
            get
            {
                return this.texture;
            }
            set
            {
                this.texture = value;
            }
        }
        private Texture2D texture;

        public Matrix swingMatrix
        {
            get
            {
                return this.transform;
            }
            set
            {
                this.transform = value;
            }
        }



        private Matrix transform;

        // Rotation angle applied to the weapon.
        public Curve rotateCurve
        {
            get
            {
                return this.curve;
            }
            set
            {
                this.curve = value;
            }
        }

        // X axis translation applied to the weapon.
        public Curve transformXCurve
        {
            get
            {
                return this.curveX;
            }
            set
            {
                this.curveX = value;
            }
        }

        // Y axis translation applied to the weapon.
        public Curve transformYCurve
        {
            get
            {
                return this.curveY;
            }
            set
            {
                this.curveY = value;
            }
        }

        private Curve curve;
        private Curve curveX;
        private Curve curveY;

        public Level Level
        {
            get { return level; }
            set { level = value; }
        }
        private Level level;


        public Vector2 origin;
        public Vector2 basePosition;


        public Player p;
        public float totalSwingTime;

        public float dist;
        public bool left;

        /// <summary>
        /// Read from the player on every access, so the swing moves with the player.
        /// </summary>
        public virtual Vector2 Position
        {
            get
            {
                if (!left)
                {
                    return p.Position;

                }
                else
                {
                    return p.Position;

                }
            }
        }

        /// <summary>
        /// Gets the bounding rectangle of the weapon.
        /// </summary>
        public virtual Rectangle BoundingRectangle
        {
            get
            {
                // Sized from swing1Animation's frame whatever the swingType, and placed so the
                // sprite origin sits on Position.
                int left = (int)Math.Round(Position.X - sprite.Origin.X);
                int top = (int)Math.Round(Position.Y - sprite.Origin.Y);
                return new Rectangle(left, top, swing1Animation.FrameWidth, swing1Animation.FrameHeight);
            }
        }


        public virtual Rectangle CollisionRectangle
        {
            get
            {
                // Converts the frame-local rectangle to world space. With Position (100, 200),
                // origin (32, 32) and a frame rectangle at (10, 5) sized 20×30, the result is (78,
                // 173, 20, 30).
                Rectangle rec = sprite.getCollisionRectangle(sprite.FrameIndex, !left);

                return new Rectangle((int)Position.X + rec.X - (int)sprite.Origin.X, (int)Position.Y + rec.Y - (int)sprite.Origin.Y, rec.Width, rec.Height);
            }
        }

        public virtual Color[] ColorArray
        {
            // Pixels for the frame the sprite is currently showing, taken from the animation's
            // cached arrays.
            get { return sprite.getColorData(sprite.FrameIndex, !left); }
        }

        public Color[] wepTextureData;

        public MeleeWeapon(Level level, ref Player p, bool left, int swingType, WeaponData wepData)
        {
            this.Level = level;
            

            this.left = left;

            this.p = p;

            this.wepData = wepData;


            this.swingType = swingType;
            SwingTime = TimeSpan.FromSeconds(wepData.swingTime);
            totalSwingTime = wepData.swingTime;

        }



        // Counts down the swing time and removes the weapon once it runs out.
        public virtual void Update(GameTime gameTime)
        {
            // The <= test ends a swing on the frame its time is exactly used up; clearing the
            // level's single meleeWep reference is how the swing ends.
            SwingTime -= gameTime.ElapsedGameTime;

            if(SwingTime <= TimeSpan.Zero)
            {
                this.Level.meleeWep = null;
               
              
            }

        }
        

        /// <summary>
        /// Render the weapon animation.
        /// </summary>
        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Mirroring follows the player's flip flag, not left.
            sprite.Draw(gameTime, spriteBatch, Position, p.flip);
        }

    }
}
