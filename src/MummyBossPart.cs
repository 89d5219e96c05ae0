/*
 * Drives one animated piece of the mummy boss: it loads the part's animations from the shared boss
 * texture table, picks the animation to play from the current mode each frame, deals contact
 * damage to the player while attacking, and reports whether bullets, melee swings or the power
 * beam touch it. A hit puts the part into Hit mode and starts a 500 ms timer. While that timer is
 * positive, changeMode is ignored and Idle, Move, Attack and Special1 stop replacing the hit
 * animation. The timer only runs down in Hit mode, so the part stays in Hit until a later
 * changeMode call after the timer has expired. Draw keeps advancing the animation even when the
 * part is not drawn.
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
    public class MummyBossPart : BossPart
    {
        #region Fields

        /// <summary>
        /// Counts down to the next contact check. It is shared by the Attack and Special1 modes, so
        /// switching between them does not reset the pace.
        /// </summary>
        TimeSpan AttackTimer;
        TimeSpan DyingTimer;

        /// <summary>
        /// Positive while the part is recovering from a hit; it is set by HitPart and drained only
        /// by UpdateHit.
        /// </summary>
        TimeSpan HitTimer;

        /// <summary>
        /// Milliseconds between contact checks, so a touching player is hit at most once every 100
        /// ms.
        /// </summary>
        float AttackDelay = 100f;
        float DyingDelay = 1000f;
        /// <summary>
        /// Milliseconds the part stays locked in its hit reaction before changeMode is accepted
        /// again.
        /// </summary>
        float HitDelay = 500f;
    
        #endregion

      
        public MummyBossPart(Boss boss, string spriteSet, string partName, bool attacks, bool damageable)
            : base(boss, spriteSet, partName, attacks, damageable)
        {
            this.partMode = BossPartMode.Idle;

            this.LoadContent(spriteSet, partName);
        }
        public void LoadContent(string spriteSet, string partName)
        {
            // Texture entries are keyed by the boss prefix plus the part name, so a part named
            // "Arm" reads the entry "MummyArm".
            string contentName = "Mummy" + partName;
            moveAnimation = boss.level.game.TextureLoader.BossTexturesDic[contentName].moveAnimation;
            idleAnimation = boss.level.game.TextureLoader.BossTexturesDic[contentName].idleAnimation;
            attackAnimation = boss.level.game.TextureLoader.BossTexturesDic[contentName].attackAnimation;
            hitAnimation = boss.level.game.TextureLoader.BossTexturesDic[contentName].hitAnimation;
            dyingAnimation = boss.level.game.TextureLoader.BossTexturesDic[contentName].dyingAnimation;
            special1Animation = boss.level.game.TextureLoader.BossTexturesDic[contentName].special1Animation;
            deadAnimation = boss.level.game.TextureLoader.BossTexturesDic[contentName].deadAnimation;

            // The box takes the idle frame's width for both sides and sits on the frame's bottom
            // edge with left at zero; for a 64×96 frame it is Rectangle(0, 32, 64, 64).
            int width = idleAnimation.FrameWidth;
            int left = (idleAnimation.FrameWidth - width);

            int height = idleAnimation.FrameWidth;
            int top = (idleAnimation.FrameHeight - height);

            localBounds = new Rectangle(left, top, width, height);

            sprite.PlayAnimation(idleAnimation);
        }

        public override void changeMode(BossPart.BossPartMode mode)
        {
            // Mode changes are refused while the hit timer is still positive, so callers cannot
            // cut the hit reaction short.
            if (HitTimer <= TimeSpan.Zero)
                partMode = mode;
        }
        public override void Update(GameTime gameTime)
        {
            switch (partMode)
            {
                case BossPart.BossPartMode.Idle:
                    {
                        // This runs only when no hit is pending; otherwise the animation already
                        // playing is kept.
                        if (HitTimer <= TimeSpan.Zero)
                        {
                            if (idleAnimation != null)
                                sprite.PlayAnimation(idleAnimation);
                            else
                            {
                                // blankAnimation is played whenever the texture entry has no
                                // animation for this mode, so the missing one is never passed to
                                // PlayAnimation.
                                sprite.PlayAnimation(blankAnimation);
                            }
                        }
                    }
                    break;
                case BossPart.BossPartMode.Move:
                    {
                        if (HitTimer <= TimeSpan.Zero)
                        {
                            if (moveAnimation != null)
                                sprite.PlayAnimation(moveAnimation);
                            else
                            {
                                sprite.PlayAnimation(blankAnimation);
                            }
                        }
                    }
                    break;
                case BossPart.BossPartMode.Attack:
                    {
                        UpdateAttacks(gameTime);
                    }
                    break;
                case BossPart.BossPartMode.Hit:
                    {
                        UpdateHit(gameTime);
                    }
                    break;
                // Dying, Dead and Special2 ignore the hit timer and always switch to their own
                // animation.
                case BossPart.BossPartMode.Dying:
                    {
                        if (dyingAnimation != null)
                            sprite.PlayAnimation(dyingAnimation);
                        else
                        {
                            sprite.PlayAnimation(blankAnimation);
            
                        }
                    }
                    break;
                case BossPart.BossPartMode.Dead:
                    {
                        if (deadAnimation != null)
                            sprite.PlayAnimation(deadAnimation);
                        else
                        {
                            sprite.PlayAnimation(blankAnimation);

                        }
                    }
                    break;
                case BossPart.BossPartMode.Special1:
                    {
                        UpdateAttack2(gameTime);
                    }
                    break;
                case BossPart.BossPartMode.Special2:
                    {
                        if (special2Animation != null)
                            sprite.PlayAnimation(special2Animation);
                        else
                        {
                            sprite.PlayAnimation(blankAnimation);

                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Plays the attack animation and, every AttackDelay, damages the player if this part
        /// attacks and overlaps them. AttackTimer starts at zero, so the first frame in Attack mode
        /// checks at once.
        /// </summary>
        private void UpdateAttacks(GameTime gameTime)
        {
            if (HitTimer <= TimeSpan.Zero)
            {
                if (attackAnimation != null)
                    sprite.PlayAnimation(attackAnimation);
                else
                {
                    sprite.PlayAnimation(blankAnimation);

                }
                AttackTimer -= gameTime.ElapsedGameTime;
                if (AttackTimer.TotalMilliseconds <= 0)
                {
                    if (attacks)
                    {
                        // Rectangle overlap is tested first so the pixel comparison only runs when
                        // the boxes already meet.
                        if (CollisionBoundingRectangle.Intersects(boss.level.player.BoundingRectangle))
                        {
                            if (Collision.IntersectPixels(boss.level.player.BoundingRectangle, boss.level.player.ColorArray,
                                            BoundingRectangle, this.ColorArray))
                            {
                                // Uses the boss's damage2 value; Special1 deals the same amount.
                                boss.level.player.Hit(gameTime, boss.damage2, false);
                            }
                        }
                    }
                    // The timer is reset after every check, whether or not the player was touched.
                    AttackTimer = TimeSpan.FromMilliseconds(AttackDelay);
                }
            }
        }
        /// <summary>
        /// Same timing and contact test as UpdateAttacks, but it shows the special1 animation and
        /// shares AttackTimer with it.
        /// </summary>
        private void UpdateAttack2(GameTime gameTime)
        {
            if (HitTimer <= TimeSpan.Zero)
            {
                if (special1Animation != null)
                    sprite.PlayAnimation(special1Animation);
                else
                {
                    sprite.PlayAnimation(blankAnimation);

                }
                AttackTimer -= gameTime.ElapsedGameTime;
                if (AttackTimer.TotalMilliseconds <= 0)
                {
                    if (attacks)
                    {
                        if (CollisionBoundingRectangle.Intersects(boss.level.player.BoundingRectangle))
                        {
                            if (Collision.IntersectPixels(boss.level.player.BoundingRectangle, boss.level.player.ColorArray,
                                            BoundingRectangle, this.ColorArray))
                            {
                                boss.level.player.Hit(gameTime, boss.damage2, false);
                            }
                        }
                    }
                    AttackTimer = TimeSpan.FromMilliseconds(AttackDelay);
                }
            }
        }
        /// <summary>
        /// Keeps showing the hit animation and drains HitTimer by the frame time. It never changes
        /// the mode itself, so the part stays in Hit until changeMode is called after the timer
        /// reaches zero.
        /// </summary>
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
        /// Bullets are tested only by circle against the collision rectangle, with no pixel test;
        /// parts that are not damageable always report a miss.
        /// </summary>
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
        public override bool checkMeleeAttack(MeleeWeapon m)
        {
            if (damageable)
            {
                // Check the two bounding rectangles first. This is a performance boost to avoid checking every
                // pixel in the texture every frame.
                if (m.BoundingRectangle.Intersects(CollisionBoundingRectangle))
                {
                    // After the boxes overlap, the two sprites' pixel data decides whether the
                    // swing actually touches the part.
                    if (Collision.IntersectPixels(this.BoundingRectangle, ColorArray,
                        m.BoundingRectangle, m.ColorArray))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        public override bool checkPowerAttack(ParticleBeam beam)
        {
            if (damageable)
            {
                // Check the two bounding rectangles first. This is a performance boost to avoid checking every
                // pixel in the texture every frame.
                if (beam.BoundingRectangle.Intersects(CollisionBoundingRectangle))
                {
                    // The beam is a segment from A to B; it hits when that segment crosses the
                    // collision rectangle, with no pixel test.
                    if (Collision.IntersectLineRectangle(beam.beam.A, beam.beam.B, CollisionBoundingRectangle))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        public override void HitPart()
        {
            // Ignored while already in Hit, so repeated hits do not restart the 500 ms recovery.
            if (partMode != BossPart.BossPartMode.Hit)
            {
                HitTimer = TimeSpan.FromMilliseconds(HitDelay);
                partMode = BossPart.BossPartMode.Hit;
            }
        }
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch, bool draw)
        {
            // A positive boss direction mirrors the sprite horizontally.
            SpriteEffects spriteEffect = (boss.direction > 0) ? SpriteEffects.FlipHorizontally : SpriteEffects.None;

            if (draw)
            {
                // Damageable parts flash yellow while VulTimer is below a third of VulTime; with
                // VulTime 9 that means under 3 seconds. Other damageable parts and attacking parts
                // are tinted white, and the rest use the plain draw.
                if (damageable && boss.VulTimer.TotalSeconds < (boss.VulTime / 3))
                {
                    // Draw Light Tint
                    sprite.DrawTint(gameTime, spriteBatch, boss.Position, spriteEffect, Color.Yellow);
                }
                else if (damageable && boss.VulTimer.TotalSeconds >= (boss.VulTime / 3))
                {
                    // Draw Normal
                    sprite.DrawTint(gameTime, spriteBatch, boss.Position, spriteEffect, Color.White);
                }
                else if (attacks)
                {
                    // Draw Normal
                    sprite.DrawTint(gameTime, spriteBatch, boss.Position, spriteEffect, Color.White);
                }
                else
                {
                    sprite.Draw(gameTime, spriteBatch, boss.Position, spriteEffect);
                }
            }
            else
            {
                // An undrawn part still advances its animation frame, so it is in step when it is
                // drawn again.
                sprite.UpdateFrameNoDraw(gameTime);
            }
        }
    }
}
