using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    /// <summary>
    ///  BossPart Class
    ///  This class handles what each individual part of a boss does and how it is animated.
    /// </summary>

    public class BossPart
    {
        public string partName;             // What the part's name is
        public Boss boss;                   // parent boss that this part belongs to
        internal BossPartMode partMode;     // What the part is currently doing

        /* Local Bounding Box (used to calculate relative position between boss and part)
         * NOTE: this relative position is very important when it comes to making and animating
         * a boss part. For example, when I create a new part I need to remember where the 
         * boss's origin is in relation to the new part. So let's say the boss's origin is at 0,0. 
         * Now I need to place my new part relative to the boss. So if I wanted the new part to be
         * 80 pixels to the right of the boss, I would place the part at 80,0. Now, in some cases
         * this can be more difficult than that. For example, if I wanted one of the boss' feet
         * (namely his right foot) to be at 80,0, I would have to use the bounding box of the "right
         * foot" itself, not the boss, because the boss's origin is different than the foot's origin.
         * To make this work with my feet for example, I gave the right foot a bounding box of 
         * 100, 100 (width, height). This allows me to place the right foot at 80+(width/2), 
         * 0 which in essence would place the bounding box above and to the right with the actual 
         * texture centered on that position. TLDR: Find the relative position between the boss'
         * origin and the new part.origin.*/
        public Rectangle localBounds; 

        /* Textures*/
        public Texture2D BlankTexture;

        /* Animations */
        public BigAnimation idleAnimation;
        public BigAnimation moveAnimation;
        public BigAnimation attackAnimation;
        public BigAnimation hitAnimation;
        public BigAnimation dyingAnimation;
        public BigAnimation deadAnimation;
        public BigAnimation special1Animation;
        public BigAnimation special2Animation;
        public BigAnimation blankAnimation;

        public BigAnimationPlayer sprite;   // sprite that is being animated

        public bool attacks;                // Does this part damage the player
        public bool damageable;             // Can this part of the boss be damaged

        /// <summary>
        ///  Gets the current Sprite's Color Array
        /// </summary>
        public Color[] ColorArray
        {
            get { return sprite.getColorData(sprite.FrameIndex, false); }
        }

        /// <summary>
        ///  Bounding rectangle for the part
        /// </summary>
        public Rectangle BoundingRectangle
        {
            get
            {
                int left = (int)Math.Round(boss.Position.X - sprite.Origin.X);
                int top = (int)Math.Round(boss.Position.Y - sprite.Origin.Y);

                return new Rectangle(left, top, sprite.Animation.FrameWidth, sprite.Animation.FrameHeight);
            }
        }

        /// <summary>
        ///  Bounding rectangle for the collision
        /// </summary>
        public Rectangle CollisionBoundingRectangle
        {
            get
            {
                Rectangle R = sprite.getCollisionRectangle(sprite.FrameIndex, false);
                return new Rectangle((int)boss.Position.X + R.X - (int)sprite.Origin.X , (int)boss.Position.Y + R.Y - (int)sprite.Origin.Y , R.Width, R.Height);
            }
        }

        /// <summary>
        ///  Constructor for a boss part (loads content)
        /// </summary>
        /// <param name="boss">Parent boss of the part</param>
        /// <param name="spriteSet">Textures to be loaded</param>
        /// <param name="partName">Part name</param>
        /// <param name="attacks">Can the part attack? True/False</param>
        /// <param name="damageable">Can the part be damaged? True/False</param>
        public BossPart(Boss boss,string spriteSet,string partName, bool attacks, bool damageable)
        {
            this.boss = boss;
            this.attacks = attacks;
            this.damageable = damageable;
            this.partName = partName;
        }

       
       
        // Virtual methods (all parts have)

        /// <summary>
        ///  This method changes the parts animation modes (if possible)
        /// </summary>
        /// <param name="mode">The new animation mode chosen</param>
        public virtual void changeMode(BossPartMode mode)
        {
        }

        /// <summary>
        ///  Updates the parts animations
        /// </summary>
        /// <param name="gameTime">Timing Varibable</param>
        public virtual void Update(GameTime gameTime)
        {
        }

        /// <summary>
        ///  Checks if bullet hit part
        /// </summary>
        /// <param name="b">Bullet</param>
        /// <returns>True/False</returns>
        public virtual bool checkBulletAttack(Bullet b)
        {
            return false;
        }

        /// <summary>
        ///  Checks if melee hit part
        /// </summary>
        /// <param name="m">Melee</param>
        /// <returns>True/False</returns>
        public virtual bool checkMeleeAttack(MeleeWeapon m)
        {
            return false;
        }

        /// <summary>
        ///  Checks if power hit part
        /// </summary>
        /// <param name="beam">Beam</param>
        /// <returns>True/False</returns>
        public virtual bool checkPowerAttack(ParticleBeam beam)
        {
            return false;
        }

        /// <summary>
        ///  Mark part as being hit
        /// </summary>
        public virtual void HitPart()
        {
        }

        /// <summary>
        ///  Draws the part to the game screen
        /// </summary>
        /// <param name="gameTime">Timing Variables</param>
        /// <param name="spriteBatch">Game window spritebatch</param>
        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch, bool draw)
        {
        }

        /// <summary>
        ///  Enumuration for Part Animation Modes
        /// </summary>
        public enum BossPartMode   // What each Boss Part can do
        {
            Idle,
            Move,
            Attack,
            Hit,
            Dying,
            Dead,
            Special1,
            Special2,
            Vulnerable,
        }
    }
    /// <summary>
    ///  SpiderBossPart Class
    ///  This class is for the Spider boss. It has different animations and more sound effects
    /// </summary>
    public class SpiderBossPart : BossPart
    {
        
        private TimeSpan AttackTimer;       // Used for attack timing
        private TimeSpan DyingTimer;        // Unused Dying Timer (used to cycle death animation)
        private TimeSpan HitTimer;          // Used for hit timing

        private float AttackDelay;          // Delay for attacking
        private float DyingDelay;           // Delay for dying
        private float HitDelay;             // Delay for getting hit

        /// <summary>
        ///  Constructor for SpiderBossPart (loads content)
        /// </summary>
        /// <param name="boss">Parent boss of part</param>
        /// <param name="spriteSet">Textures to be loaded</param>
        /// <param name="partName">Part's Name</param>
        /// <param name="attacks">Part can attack? True/False</param>
        /// <param name="damageable">Boss can be damaged? True/FAlse</param>
        public SpiderBossPart(Boss boss, string spriteSet, string partName, bool attacks, bool damageable) : base(boss, spriteSet, partName, attacks, damageable)
        {
            AttackDelay = 100.0f;
            HitDelay = 500.0f;
            DyingDelay = 1000.0f;
            partMode = BossPartMode.Idle;

            LoadContent(spriteSet, partName);
        }
        
        /// <summary>
        ///  Loads content for texture from central Texture Pack
        /// </summary>
        /// <param name="spriteSet">Spriteset name</param>
        /// <param name="partName">Part Name</param>
        public void LoadContent(string spriteSet, string partName)    
        {
            string name = "Spider" + partName;

            idleAnimation = boss.level.game.TextureLoader.BossTexturesDic[name].idleAnimation;
            attackAnimation = boss.level.game.TextureLoader.BossTexturesDic[name].attackAnimation;
            hitAnimation = boss.level.game.TextureLoader.BossTexturesDic[name].hitAnimation;
            dyingAnimation = boss.level.game.TextureLoader.BossTexturesDic[name].dyingAnimation;
            special1Animation = boss.level.game.TextureLoader.BossTexturesDic[name].special1Animation;
            deadAnimation = boss.level.game.TextureLoader.BossTexturesDic[name].deadAnimation;

            int width = idleAnimation.FrameWidth;
            int left = (idleAnimation.FrameWidth - width);

            int height = idleAnimation.FrameHeight;
            int top = (idleAnimation.FrameHeight - height);

            localBounds = new Rectangle(left,top,width,height);

            sprite.PlayAnimation(idleAnimation);
        }

        /// <summary>
        ///  Loads content for textures based on aA directory naming scheme (NOT USED)
        /// </summary>
        /// <param name="spriteSet">Spriteset name</param>
        /// <param name="partName">Part Name</param>
        public void LoadContent2(string spriteSet, string partName)
        {
            spriteSet = "Sprites/" + spriteSet + "/";

            BlankTexture = boss.Level.Content.Load<Texture2D>(spriteSet + "Blank");

            idleAnimation = LoadAnimation(spriteSet + partName, "Idle", 1, 0.1f, true);
            attackAnimation = LoadAnimation(spriteSet + partName, "LegAttack", 5, 0.2f, true);
            hitAnimation = LoadAnimation(spriteSet + partName, "Hit", 1, 0.1f, true);
            dyingAnimation = LoadAnimation(spriteSet + partName, "Die", 3, 0.5f, false);
            special1Animation = LoadAnimation(spriteSet + partName, "BiteAttack", 5, 0.2f, true);

            int width = idleAnimation.FrameWidth;
            int left = (idleAnimation.FrameWidth - width);

            int height = idleAnimation.FrameHeight;
            int top = (idleAnimation.FrameHeight - height);

            localBounds = new Rectangle(left, top, width, height);

            sprite.PlayAnimation(idleAnimation);
        }

        /// <summary>
        ///  Loads the animation for the part
        /// </summary>
        /// <param name="partName">Part Name</param>
        /// <param name="animName">Part Animation Name</param>
        /// <param name="count">Frame Count</param>
        /// <param name="frameDelay">Delay Between Frames</param>
        /// <param name="repeat">Does the animation loop</param>
        /// <returns>Animation Object</returns>
        private BigAnimation LoadAnimation(string partName, string animName, int count, float frameDelay, bool repeat)
        {
            try
            {
                List<Texture2D> l = new List<Texture2D>();
                Texture2D tex;

                for (int i = 0; i < count; i++)
                {
                    tex = boss.Level.Content.Load<Texture2D>(partName + animName + i);
                    l.Add(tex);
                }

                BigAnimation anim = new BigAnimation(l, frameDelay, repeat, true);

                return anim;
            }
            catch (Exception)
            {
                List<Texture2D> l = new List<Texture2D>();

                for (int i = 0; i < count; i++)
                {
                    l.Add(BlankTexture);
                }

                BigAnimation anim = new BigAnimation(l, frameDelay, repeat, true);

                return anim;
            }
        }

        /// <summary>
        ///  Changes the part's animation state. Unable to change while hit
        /// </summary>
        /// <param name="mode">New state</param>
        public override void changeMode(BossPartMode mode)
        {
            if(HitTimer <= TimeSpan.Zero)
                partMode = mode;

        }

        /// <summary>
        ///  Updates the parts current state
        /// </summary>
        /// <param name="gameTime">Timing Variables</param>
        public override void Update(GameTime gameTime)
        {
            switch (partMode)
            {
                case BossPartMode.Idle:
                        
                        if (HitTimer <= TimeSpan.Zero)
                        {
                            if (idleAnimation != null)
                                sprite.PlayAnimation(idleAnimation);
                            else
                            {
                                sprite.PlayAnimation(blankAnimation);
                            }
                        }
                    break;

                case BossPartMode.Move:
                        if (HitTimer <= TimeSpan.Zero)
                        {
                            if (moveAnimation != null)
                                sprite.PlayAnimation(moveAnimation);
                            else
                            {
                                sprite.PlayAnimation(blankAnimation);
                            }
                        }
                    break;

                case BossPartMode.Attack:
                    UpdateAttacks(gameTime);
                    break;

                case BossPartMode.Hit:
                    UpdateHit(gameTime);
                    break;

                case BossPartMode.Dying:

                    if (dyingAnimation != null)
                        sprite.PlayAnimation(dyingAnimation);
                    else
                    {
                        sprite.PlayAnimation(blankAnimation);
                    }

                    break;

                case BossPartMode.Dead:
                    if (deadAnimation != null)
                        sprite.PlayAnimation(deadAnimation);
                    else
                    {
                        sprite.PlayAnimation(blankAnimation);
                    }
                    break;

                case BossPartMode.Special1:

                    UpdateAttack2(gameTime);
                    break;

                case BossPartMode.Special2:
                    if (special2Animation != null)
                        sprite.PlayAnimation(special2Animation);
                    else
                    {
                        sprite.PlayAnimation(blankAnimation);
                    }

                    break;
        
            }

        }

        /// <summary>
        ///  Updates the parts attack using attack 1 (PUNCH)
        /// </summary>
        /// <param name="gameTime">Timing Variables</param>
        private void UpdateAttacks(GameTime gameTime)
        {
            // Don't attack if hit
            if (HitTimer <= TimeSpan.Zero)
            {
                // Check if has attack animation
                if (attackAnimation != null)
                    sprite.PlayAnimation(attackAnimation);
                else
                {
                    sprite.PlayAnimation(blankAnimation);
                }
                
                // Do attack on time
                AttackTimer -= gameTime.ElapsedGameTime;

                if (AttackTimer.TotalMilliseconds <= 0)
                {
                    if (attacks)
                    {
                        if (CollisionBoundingRectangle.Intersects(boss.level.player.BoundingRectangle))
                        {
                            if (Collision.IntersectPixels(boss.level.player.BoundingRectangle, boss.level.player.ColorArray, BoundingRectangle, ColorArray))
                            {
                                boss.level.player.Hit(gameTime, boss.damage2, false);
                                boss.level.game.gameAudio.playSound("BossSpiderAttack");
                            }
                        }
                    }
                      AttackTimer = TimeSpan.FromMilliseconds(this.AttackDelay);
               }
            }
        }

        /// <summary>
        ///  Updates the parts attack using attack 2 (BITE)
        /// </summary>
        /// <param name="gameTime">Timinbg Variables</param>
        private void UpdateAttack2(GameTime gameTime)
        {
            // Don't attack if hit
            if (HitTimer <= TimeSpan.Zero)
            {
                // Check if has attack animation
                if (special1Animation != null)
                    sprite.PlayAnimation(special1Animation);
                else
                {
                    sprite.PlayAnimation(blankAnimation);
                }

                // Do attack on time
                AttackTimer -= gameTime.ElapsedGameTime;

                if (AttackTimer.TotalMilliseconds <= 0)
                {
                    if (attacks)
                    {
                        if (CollisionBoundingRectangle.Intersects(boss.level.player.BoundingRectangle))
                        {
                            if (Collision.IntersectPixels(boss.level.player.BoundingRectangle, boss.level.player.ColorArray, BoundingRectangle, ColorArray))
                            {
                                boss.level.player.Hit(gameTime, boss.damage3, false);
                                boss.level.game.gameAudio.playSound("BossSpiderAttack");
                            }
                        }
                    }
                    AttackTimer = TimeSpan.FromMilliseconds(this.AttackDelay);
                }
            }
        }

        /// <summary>
        ///  Updates the hit animation (sets back to idle upon completion)
        /// </summary>
        /// <param name="gt">Timing Variables</param>
        private void UpdateHit(GameTime gt)
        {
            if (hitAnimation != null)
            {
                sprite.PlayAnimation(hitAnimation);
            }
            else
            {
                sprite.PlayAnimation(blankAnimation);
            }

            HitTimer -= gt.ElapsedGameTime;
        }

        /// <summary>
        ///  Checks if the part has bnulbet attack collision with player's bullets
        /// </summary>
        /// <param name="b">Bullet</param>
        /// <returns>True if collision</returns>
        public override bool checkBulletAttack(Bullet b)
        {
            if (damageable)
            {
                if (b.BoundingCircle.Intersects(CollisionBoundingRectangle))
                {
                    return true;
                }
            }
            return false;
            
        }

        /// <summary>
        ///  Checks if the part has melee  attack collision with player's melee attack
        /// </summary>
        /// <param name="m">Melee Attack</param>
        /// <returns>True if collision</returns>
        public override bool checkMeleeAttack(MeleeWeapon m)
        {
            if (damageable)
            {
                if (m.BoundingRectangle.Intersects(CollisionBoundingRectangle))
                {
                    if (Collision.IntersectPixels(BoundingRectangle, ColorArray, m.BoundingRectangle, m.ColorArray))
                    {
                        return true;
                    }
                }
            }
            return false;  
        }

        /// <summary>
        ///  Checks if the part has power attack collision with player's power attack
        /// </summary>
        /// <param name="beam">Power attack beam</param>
        /// <returns>True if collision</returns>
        public override bool checkPowerAttack(ParticleBeam beam)
        {
            if (damageable)
            {
                if (beam.BoundingRectangle.Intersects(CollisionBoundingRectangle))
                {
                    if (Collision.IntersectLineRectangle(beam.beam.A, beam.beam.B, CollisionBoundingRectangle))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        ///  Sets the part as hit and does the necesary things
        /// </summary>
        public override void HitPart()
        {
            if (!(partMode == BossPartMode.Hit))
            {
                this.HitTimer = TimeSpan.FromMilliseconds(this.HitDelay);
                this.partMode = BossPart.BossPartMode.Hit;
            }


        }

        /// <summary>
        ///  Draws the parts sprite to the game window
        /// </summary>
        /// <param name="gameTime">Timing variables</param>
        /// <param name="spriteBatch">Game window spritebatch</param>
        /// <param name="draw">If the animation should be drawn or not</param>
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch, bool draw)
        {
            SpriteEffects se = (boss.direction > 0) ? SpriteEffects.FlipHorizontally : SpriteEffects.None;

            if (draw)
            {
                if (damageable && boss.VulTimer.TotalSeconds < boss.VulTime/3f)
                {
                    sprite.DrawTint(gameTime, spriteBatch, boss.Position, se, Color.Yellow);
                }
                else if (damageable && boss.VulTimer.TotalSeconds >= boss.VulTime/3f)
                {
                    sprite.DrawTint(gameTime, spriteBatch, boss.Position, se, Color.Red);
                }
                else if (attacks)
                {
                    sprite.DrawTint(gameTime, spriteBatch, boss.Position, se, Color.Red);
                }
                else
                {
                    sprite.Draw(gameTime, spriteBatch, boss.Position, se);
                }
            }
            else
            {
                sprite.UpdateFrameNoDraw(gameTime);
            }
        }
    }
}
