/*
 * Drives one piece of a robot boss: it picks the animation for its current mode, deals contact
 * damage to the player on a timer while attacking, and reports whether player weapons touch it.
 * Boss code sets the mode through changeMode and HitPart, and Update then acts on it each frame. A
 * hit puts the part into Hit mode and starts a hit timer that counts down only in that mode; until
 * it runs out, mode changes are refused and the idle, move and attack animations are not started.
 * Sprites come from a shared texture dictionary keyed by "Robot" plus the part name, and drawing
 * follows the owning boss's position and facing.
 */
#region Using Statements
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

#endregion

namespace PlatformHack
{
    public class RobotBossPart : BossPart
    {
        #region Fields

        /// <summary>
        /// Counts down to the next damage check while attacking; it starts at zero, so the first
        /// check happens on the first attacking update. Attack and Special1 share it.
        /// </summary>
        TimeSpan AttackTimer = new TimeSpan();
        TimeSpan DyingTimer = new TimeSpan();
        /// <summary>
        /// Time left in the hit recovery; while above zero it blocks mode changes and most
        /// animation changes.
        /// </summary>
        TimeSpan HitTimer = new TimeSpan();

        /// <summary>
        /// Milliseconds between damage checks while attacking.
        /// </summary>
        float AttackDelay = 500.0f;
        float DyingDelay = 1000.0f;
        /// <summary>
        /// Milliseconds a hit keeps the part locked in Hit mode.
        /// </summary>
        float HitDelay = 1000.0f;

        #endregion

        public RobotBossPart(Boss boss, string spriteSet, string partName,bool attacks, bool damageable) : base(boss, spriteSet, partName, attacks, damageable)
        {
            
            partMode = BossPartMode.Idle;
            // Animations must be loaded before the first Update, which plays them for the current
            // mode.
            LoadContent(spriteSet, partName);
        }

        /// <summary>
        /// Loads the enemy sprites
        /// </summary>
        public void LoadContent(string spriteSet, string partName)
        {
            // Animations are looked up under "Robot" plus the part name, so every robot part needs
            // its own dictionary entry.
            string partSetName = "Robot" + partName;

            moveAnimation = boss.level.game.TextureLoader.BossTexturesDic[partSetName].moveAnimation;
            idleAnimation = boss.level.game.TextureLoader.BossTexturesDic[partSetName].idleAnimation;
            attackAnimation = boss.level.game.TextureLoader.BossTexturesDic[partSetName].attackAnimation;
            hitAnimation = boss.level.game.TextureLoader.BossTexturesDic[partSetName].hitAnimation;
            dyingAnimation = boss.level.game.TextureLoader.BossTexturesDic[partSetName].dyingAnimation;
            special1Animation = boss.level.game.TextureLoader.BossTexturesDic[partSetName].special1Animation;
            deadAnimation = boss.level.game.TextureLoader.BossTexturesDic[partSetName].deadAnimation;
            
            // Calculate bounds within texture size.
            int width = idleAnimation.FrameWidth;
            // With width equal to the frame width, left is always 0.
            int left = (idleAnimation.FrameWidth - width);
            int height = idleAnimation.FrameWidth;
            // The bounds form a square as wide as the frame, sitting on the frame's bottom edge: a
            // 128 by 160 frame gives left 0, top 32 and a 128 by 128 box.
            int top = idleAnimation.FrameHeight - height;
            localBounds = new Rectangle(left, top, width, height);
            sprite.PlayAnimation(idleAnimation);
        }

        #region Attacks

        /// <summary>
        /// Changes the part's mode unless it is recovering from a hit
        /// </summary>
        public override void changeMode(BossPartMode mode)
        {
            // While the hit timer is still running, the requested mode is ignored and the part
            // stays in Hit.
            if (HitTimer <= TimeSpan.Zero) 
                partMode = mode;
        }
        #endregion

        // Update the AI
        #region

        public override void Update(GameTime gameTime)
        {
            switch (partMode)
            {
                // Modes without their own animation fall back to the blank animation so the sprite
                // always has something to play.
                case BossPartMode.Idle:
                    if (HitTimer <= TimeSpan.Zero)
                    {
                        if (idleAnimation != null )
                            sprite.PlayAnimation(idleAnimation);
                        else
                            sprite.PlayAnimation( blankAnimation);
                    }

                break;

                case BossPartMode.Move:
                if (HitTimer <= TimeSpan.Zero)
                {
                    if (moveAnimation != null) sprite.PlayAnimation(moveAnimation);
                    else sprite.PlayAnimation(blankAnimation);
                }
                break;

                case BossPartMode.Attack:

                UpdateAttacks(gameTime);
                break;

                // Hit mode is the only place HitTimer counts down, so a hit part stays in Hit
                // until the boss requests another mode after the timer reaches zero.
                case BossPartMode.Hit:

                UpdateHit(gameTime);
                break;

                case BossPartMode.Dying:
                    if (dyingAnimation != null)
                        sprite.PlayAnimation(dyingAnimation);
                    else
                        sprite.PlayAnimation(blankAnimation);
                break;

                case BossPartMode.Dead:
                    if (deadAnimation !=null)
                        sprite.PlayAnimation(deadAnimation);
                    else
                        sprite.PlayAnimation(blankAnimation);

                break;

                case BossPartMode.Special1:

                UpdateAttack2(gameTime);

                break;

                case BossPartMode.Special2:

                if (special2Animation != null) sprite.PlayAnimation(special2Animation);
                else sprite.PlayAnimation(blankAnimation);

                break;
            }
        }


        private void UpdateAttacks(GameTime gameTime)
        {
            if (HitTimer <= TimeSpan.Zero)
            {
                if (attackAnimation != null) sprite.PlayAnimation(attackAnimation);
                else sprite.PlayAnimation(blankAnimation);
                
                // The timer only runs while attacking and not recovering from a hit.
                AttackTimer -= gameTime.ElapsedGameTime;

                if (AttackTimer.TotalMilliseconds <= 0)
                {
                    if (attacks)
                    {
                        // A cheap rectangle overlap is checked first; the per-pixel test runs only
                        // when the rectangles touch.
                        if (CollisionBoundingRectangle.Intersects(boss.level.player.BoundingRectangle))
                        {

                            if (Collision.IntersectPixels(boss.level.player.BoundingRectangle, boss.level.player.ColorArray, BoundingRectangle, ColorArray))
                            {
                                // Damage uses the boss's damage2 value.
                                boss.level.player.Hit(gameTime, boss.damage2, false);
                            }
                        }
                    }
                    // The timer is reset whether or not the player was hit, so checks happen every
                    // 500 ms: at about 16.7 ms per frame, roughly one frame in thirty.
                    AttackTimer = TimeSpan.FromMilliseconds(AttackDelay);
                }
            }
        }

        /// <summary>
        /// Works like UpdateAttacks but plays the first special animation; it shares the same
        /// attack timer and damage value.
        /// </summary>
        private void UpdateAttack2(GameTime gameTime)
        {
            if (HitTimer <= TimeSpan.Zero)
            {
                if (special1Animation != null) sprite.PlayAnimation(special1Animation);
                else sprite.PlayAnimation(blankAnimation);
                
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
                            }
                        }
                    }
                    AttackTimer = TimeSpan.FromMilliseconds(AttackDelay);
                }
            }
        }
        #endregion

        #region  Hit


        private void UpdateHit(GameTime gt)
        {
            if (hitAnimation != null)
            {
                sprite.PlayAnimation(hitAnimation);
            }
            else
                sprite.PlayAnimation(blankAnimation);

            // The part stays in Hit mode after this reaches zero, until changeMode is called.
            HitTimer -= gt.ElapsedGameTime;
        }

        public override bool checkBulletAttack(Bullet b)
        {
            // Non-damageable parts never report a hit, whatever overlaps them.
            if (damageable)
            {
                if (b.BoundingCircle.Intersects(CollisionBoundingRectangle))
                {
                    return true;
                }
            }
            return false;
        }

        public override bool checkMeleeAttack(MeleeWeapon m)
        {
            if (damageable)
            {
                if (m.BoundingRectangle.Intersects(CollisionBoundingRectangle))
                {
                    
                    return true;
                }
            }
            return false;
        }

        public override bool checkPowerAttack(ParticleBeam beam)
        {
            if (damageable)
            {
                if (beam.BoundingRectangle.Intersects(CollisionBoundingRectangle))
                {
                    // The beam's rectangle is only a coarse filter; the hit counts only if the
                    // beam line from A to B actually crosses the part's collision rectangle.
                    if (Collision.IntersectLineRectangle(beam.beam.A, beam.beam.B, CollisionBoundingRectangle) )
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public override void HitPart()
        {
            // Hits that land while the part is already in Hit mode do not restart the recovery
            // timer, so repeated hits cannot keep it locked.
            if (partMode != BossPartMode.Hit)
            {
                HitTimer = TimeSpan.FromMilliseconds(HitDelay);
                partMode = BossPartMode.Hit;
            }
        }
        #endregion

        #region Draw

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch, bool draw)
        {
            // The sprite is mirrored when the boss faces right.
            SpriteEffects flip = (boss.direction == FaceDirection.Right) ? SpriteEffects.FlipHorizontally : SpriteEffects.None;

            if (draw)
            {
                // Damageable parts are drawn tinted yellow while the boss's vulnerability timer is
                // below half of its full duration.
                if( damageable && boss.VulTimer.TotalSeconds < boss.VulTime/2f)
                    sprite.DrawTint(gameTime, spriteBatch, boss.Position, flip, Color.Yellow);
                else
                    sprite.Draw(gameTime, spriteBatch, boss.Position, flip);
            }
            else
            {
                // When not drawn, the animation frame still advances so it stays in step with
                // parts that are drawn.
                sprite.UpdateFrameNoDraw(gameTime);
            }
        }
        #endregion
    }

}
