/*
 * Drives one piece of the dragon boss as a small state machine keyed on partMode. Update plays the
 * animation for the current mode, runs timed damage checks against the player in the Attack and
 * Special1 modes, and counts down the hit reaction in Hit mode. The owning boss sets modes through
 * changeMode and HitPart, and asks the part whether a bullet, melee swing or beam touched it
 * through the check methods. HitTimer ties these paths together: while it is positive, mode
 * changes are refused and the idle, move and attack animations are not started. Draw renders at
 * the boss position, flipped by the boss direction.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace PlatformHack
{
    /// <summary>
    /// A part of the dragon boss.
    /// </summary>
    public class DragonBossPart : BossPart
    {
        /// <summary>
        /// Countdown to the next damage check. It starts at zero, so the first Attack or Special1
        /// frame checks at once, and both attack modes share it.
        /// </summary>
        TimeSpan AttackTimer;
        TimeSpan DyingTimer;
        /// <summary>
        /// Remaining hit-reaction time. HitPart sets it and only UpdateHit reduces it, so it blocks
        /// changeMode until the part has spent that time in Hit mode.
        /// </summary>
        TimeSpan HitTimer;

        float AttackDelay;
        float DyingDelay;
        float HitDelay;

        public DragonBossPart(Boss boss, string spriteSet, string partName, Boolean attacks, Boolean damageable)
            : base(boss, spriteSet, partName, attacks, damageable)
        {
            // Delays are in milliseconds: damage is checked every 100 ms and a hit reaction lasts
            // 500 ms.
            AttackDelay = 100.0f;
            HitDelay = 500.0f;
            DyingDelay = 1000.0f;
            partMode = BossPartMode.Idle;
            LoadContent(spriteSet, partName);
        }

        public void LoadContent(string spriteSet, string partName)
        {
            // The texture key is "Dragon" followed by the part name, so a part named Tail reads
            // the entry DragonTail.
            string partTexture = "Dragon" + partName;
            idleAnimation = boss.level.game.TextureLoader.BossTexturesDic[partTexture].idleAnimation;
            attackAnimation = boss.level.game.TextureLoader.BossTexturesDic[partTexture].attackAnimation;
            hitAnimation = boss.level.game.TextureLoader.BossTexturesDic[partTexture].hitAnimation;
            dyingAnimation = boss.level.game.TextureLoader.BossTexturesDic[partTexture].dyingAnimation;
            deadAnimation = boss.level.game.TextureLoader.BossTexturesDic[partTexture].deadAnimation;
            // The bounds are a square as wide as the idle frame, anchored to the frame's bottom
            // edge: a 200x300 frame gives left 0, top 100, width 200, height 200.
            int width = idleAnimation.FrameWidth;
            int left = idleAnimation.FrameWidth - width;
            int height = idleAnimation.FrameWidth;
            int top = idleAnimation.FrameHeight - height;
            localBounds = new Rectangle(left, top, width, height);
            sprite.PlayAnimation(idleAnimation);
        }

        public override void changeMode(BossPartMode mode)
        {
            // A mode request is ignored while a hit reaction is still running, so the boss cannot
            // cut the reaction short.
            if (HitTimer <= TimeSpan.Zero)
                partMode = mode;
        }

        public override void Update(GameTime gameTime)
        {
            switch (partMode)
            {
                // Idle and Move only swap animations; the HitTimer check keeps them from replacing
                // the hit animation.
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
                // Dying and Dead play their animations whatever HitTimer holds.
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
        /// Every AttackDelay ms, deals 45 damage to the player if the cheap rectangle test passes
        /// and then the per-pixel test passes. The timer resets whether or not the player was
        /// touched, so contact is checked about ten times a second.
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

                AttackTimer = AttackTimer - gameTime.ElapsedGameTime;

                if (AttackTimer.TotalMilliseconds <= 0.0)
                {
                    if (attacks)
                    {
                        if (CollisionBoundingRectangle.Intersects(boss.level.player.BoundingRectangle))
                        {
                            if (Collision.IntersectPixels(boss.level.player.BoundingRectangle, boss.level.player.ColorArray,
                                                        BoundingRectangle, ColorArray))
                            {
                                boss.level.player.Hit(gameTime, 45, false);
                            }
                        }
                    }

                    AttackTimer = TimeSpan.FromMilliseconds(AttackDelay);
                }
            }
        }

        /// <summary>
        /// Same timing and damage as UpdateAttacks, but plays special1Animation. Because
        /// AttackTimer is shared, switching between the two modes keeps the running countdown.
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

                AttackTimer = AttackTimer - gameTime.ElapsedGameTime;

                if (AttackTimer.TotalMilliseconds <= 0.0)
                {
                    if (attacks)
                    {
                        if (CollisionBoundingRectangle.Intersects(boss.level.player.BoundingRectangle))
                        {
                            if (Collision.IntersectPixels(boss.level.player.BoundingRectangle, boss.level.player.ColorArray,
                                                        BoundingRectangle, ColorArray))
                            {
                                boss.level.player.Hit(gameTime, 45, false);
                            }
                        }
                    }

                    AttackTimer = TimeSpan.FromMilliseconds(AttackDelay);
                }
            }
        }

        /// <summary>
        /// Runs while in Hit mode. The part stays in Hit after the timer reaches zero, until
        /// changeMode picks a new mode.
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
        /// Bullets use only a circle-versus-rectangle test, with no per-pixel check.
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

        /// <summary>
        /// A rectangle overlap is tested first, then per-pixel overlap of the part sprite and the
        /// weapon sprite.
        /// </summary>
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
        /// After the bounding-rectangle test, the beam is treated as the segment from beam.A to
        /// beam.B and tested against the collision rectangle.
        /// </summary>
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
        /// Hits that land during a reaction do not restart the timer, so the reaction lasts 500 ms
        /// from the first hit.
        /// </summary>
        public override void HitPart()
        {
            if (partMode != BossPartMode.Hit)
            {
                HitTimer = TimeSpan.FromMilliseconds(HitDelay);
                partMode = BossPartMode.Hit;
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch, bool draw)
        {
            // The sprite is flipped when boss.direction is positive.
            SpriteEffects flip = boss.direction > 0 ? SpriteEffects.FlipHorizontally : SpriteEffects.None;

            if (draw)
            {
                // Damageable parts flash yellow while boss.cycleTimer is strictly between 4 and 5
                // seconds.
                if (damageable && (boss.cycleTimer.TotalSeconds > 4.0 && boss.cycleTimer.TotalSeconds < 5.0))
                {
                    sprite.DrawTint(gameTime, spriteBatch, boss.Position, flip, Color.Yellow);
                }
                else
                {
                    sprite.Draw(gameTime, spriteBatch, boss.Position, flip);
                }
            }
            else
            {
                // When hidden, the animation still advances so it stays in step when drawing
                // resumes.
                sprite.UpdateFrameNoDraw(gameTime);
            }
        }
    }
}
