/*
 * Moves a flying enemy that hovers just above the player, swoops in and then backs off. Each
 * Update rebuilds the animation list and transform, then handles one of three states: dying,
 * stunned by a hit, or chasing. While chasing, a dive timer switches between a fast approach and a
 * slower retreat that is held to the visible screen. Reaching the player plays the attack sound
 * and restarts that timer.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    class FlyingEnemy : Enemy
    {
        /// <summary>
        /// This field hides the base class's facing field of the same name, which is reached
        /// through base.direction below.
        /// </summary>
        public Vector2 direction;

        public TimeSpan DiveTimer;
        public float DiveTime;

        public FlyingEnemy(Level level, Vector2 position, EnemyData data) : base(level, position, data)
        {
			// The attack sound plays on spawn only if the enemy appears on screen.
			if (Level.isOnScreen (BoundingRectangle)) { 
				playAttack (data.name);
			}

            DiveTime = 2.0f;
        }
        public override void Update(GameTime gameTime, Vector2 playerVec)
        {
            // The list is rebuilt from scratch each frame, so only the states added below play
            // this frame.
            animList = new List<EnemyAnimType>();

            enemyTransform = Matrix.CreateTranslation(new Vector3(-sprite.Origin, 0.0f)) *
                    Matrix.CreateTranslation(new Vector3(Position, 0.0f));

            if (dying == true)
            {
                // The dying animation keeps playing until deathTimer runs out. The enemy is then
                // removed from the level on the first frame the timer is zero or below.
                if (deathTimer > TimeSpan.Zero)
                {
                    animList.Add(EnemyAnimType.Dying);
                    deathTimer -= gameTime.ElapsedGameTime;
                }
                if (deathTimer <= TimeSpan.Zero)
                {
                    Level.DespawnEnemy(this);
                }
            }
            else
            {
                if (Level.isBelowMap(BoundingRectangle))
                    Die(gameTime);

                // While the hit timer is running, the enemy only shows its hit animation and does
                // not move.
                if (hitTime > TimeSpan.Zero)
                {
                    animList.Add(EnemyAnimType.Hit);
                    hitTime -= gameTime.ElapsedGameTime;
                }
                else
                {
                    //Run
                    animList.Add(EnemyAnimType.Run);

                    isAttacking = true;

                    // Aims 50 pixels above the player, not at the player's position.
                    direction = playerVec + new Vector2(0, -50) - Position;

                    if (DiveTimer > TimeSpan.Zero)
                    {
                        DiveTimer -= gameTime.ElapsedGameTime;
                    }

                    // The enemy counts as having arrived only when it is within 10 pixels on both
                    // axes. For example, an offset of (8, -12) still counts as chasing.
                    if (Math.Abs(direction.X) > 10 || Math.Abs(direction.Y) > 10)
                    {
                        direction.Normalize();
                        if (direction.X > 0)
                        {
                            base.direction = FaceDirection.Right;
                        }
                        else
                        {
                            base.direction = FaceDirection.Left;
                        }

                        // Lerp at 0.5 moves velocity halfway toward the unit direction each frame.
                        // Starting from 0, it goes 0.5, 0.75, 0.875, and so on, which smooths out
                        // turns. The approach then moves at twice moveSpeed.
                        if (DiveTimer <= TimeSpan.Zero)
                        {
                            velocity.X = MathHelper.Lerp(velocity.X, direction.X, .5f);
                            velocity.Y = MathHelper.Lerp(velocity.Y, direction.Y, .5f);
                            position += velocity * (enemyData.moveSpeed * 2) * (float)gameTime.ElapsedGameTime.TotalSeconds;
                        }
                        else
                        {
                            // During the dive cooldown the enemy backs away at normal speed. The
                            // step is only taken if the resulting bounding box stays on screen, so
                            // the retreat cannot carry the enemy out of view.
                            velocity.X = MathHelper.Lerp(velocity.X, -direction.X, .5f);
                            velocity.Y = MathHelper.Lerp(velocity.Y, -direction.Y, .5f);
                            Vector2 newPosition = position + velocity * (enemyData.moveSpeed) * (float)gameTime.ElapsedGameTime.TotalSeconds;

                            int left = (int)Math.Round(newPosition.X - sprite.Origin.X) + localBounds.X;
                            int top = (int)Math.Round(newPosition.Y - sprite.Origin.Y) + localBounds.Y;
                            int width = localBounds.Width;
                            int height = localBounds.Height;
                            Rectangle ViewBox = new Rectangle(left, top, width, height);
                            if (Level.isOnScreen(ViewBox) == true)
                            {
                                position = newPosition;
                            }
                        }
                    }
                    else
                    {
                        playAttack(enemyData.name);
                        //Attack
                        DiveTimer = TimeSpan.FromSeconds(DiveTime);

                        // The push back is velocity times 10 in a single frame, regardless of
                        // elapsed time, which snaps the enemy away from the player.
                        velocity.X = MathHelper.Lerp(velocity.X, -direction.X, .5f);
                        velocity.Y = MathHelper.Lerp(velocity.Y, -direction.Y, .5f);
                        position += velocity * 10f;
                    }
                }
            }
        }
    }
}
