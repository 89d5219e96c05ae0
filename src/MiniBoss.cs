/*
 * A boss enemy that keeps its distance from the player. When more than 250 horizontal pixels away,
 * it waits out a short draw delay, then holds still facing back and fires a bullet every half
 * second. When closer, it runs in its flee direction, and if a wall blocks it, it turns, leaps and
 * opens a half-second melee window. Update runs this each frame from its own timers and the
 * attack, hit and death timers of the Enemy base, and rebuilds animList every frame. Death plays
 * for two seconds before the level despawns the boss.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Xml.Serialization;

namespace PlatformHack
{
	public class MiniBoss : Enemy
	{
		/// <summary>
		/// Counts down only while aiming. Each time it reaches zero a bullet fires and the timer
		/// resets to BossShootTime.
		/// </summary>
		System.TimeSpan BossShootTimer;
		private float BossShootTime;
		/// <summary>
		/// Starts at zero, so the first time the player is far the boss aims at once. Fleeing
		/// resets it to DrawTime, so after each retreat the boss waits 0.2 seconds before aiming.
		/// </summary>
		System.TimeSpan DrawTimer;
		private float DrawTime;
		float meleeTime;
		Texture2D shootTexture;
		FaceDirection FleeDirection;
		public MiniBoss(Level level, Vector2 position,EnemyData data) : base(level, position, data)
		{
			BossShootTime = .5f;
			BossShootTimer = TimeSpan.FromSeconds(BossShootTime);

			DrawTime = .2f;
			
			FleeDirection = FaceDirection.Right;

			meleeTime = .5f;

			shootAnimation = level.game.TextureLoader.EnemyTextureDic[enemyData.name].ShootAnimation;

		}
		#region Virtual Functions
		public override void Update(GameTime gameTime, Vector2 playerVec)
		{
			animList = new List<EnemyAnimType>();

			// The sprite origin is subtracted first, so the origin point of the sprite lands on
			// position.
			enemyTransform = Matrix.CreateTranslation(new Vector3(-sprite.Origin, 0.0f)) * Matrix.CreateTranslation(new Vector3(Position, 0.0f));
			float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
			
			if (dying)
			{
				if (deathTimer > TimeSpan.Zero)
				{
					
					animList.Add(EnemyAnimType.Dying);
					deathTimer -= gameTime.ElapsedGameTime;
				}

				// This is checked after the decrement, so the boss is despawned on the same frame
				// the timer runs out.
				if (deathTimer <= TimeSpan.Zero)
				{
					this.Level.DespawnEnemy(this);
				}			
			}
			else
			{
				// the enemy dies if it falls off the map
				if (this.Level.isBelowMap(BoundingRectangle))
				{
					Die(gameTime);
				}
				if (hitTime > TimeSpan.Zero)
				{
					animList.Add(EnemyAnimType.Hit);
					hitTime -= gameTime.ElapsedGameTime;
				}

				if (attackTimer > TimeSpan.Zero)
				{
					attackTimer -= gameTime.ElapsedGameTime;
					// attackTimer starts at meleeTime, so this holds for the whole window, and
					// isAttacking stays true until the window ends.
					if (attackTimer > TimeSpan.Zero && attackTimer.TotalSeconds <= meleeTime)
					{
						animList.Add(EnemyAnimType.Attack);
						isAttacking = true;
					}
					else
					{
						isAttacking = false;
					}
									
					FleePlayer();

					// 1. If the enemy will run into a wall, leap into the air;
					// 2. Set the enemy's speed.
					int leftTile = (int)Math.Floor(position.X / Tile.Width);
					int topTile = (int)Math.Floor(position.Y / Tile.Height);

					// Probes the tile beside the boss in its current direction, one row above the
					// tile that holds position.
					if (this.Level.GetCollision(leftTile + (int)direction, topTile - 1) == TileCollision.Impassable)
					{
						FleeDirection = FlipDirection(FleeDirection);
						WallLeap(FleeDirection);
					}

					if (isOnGround)
					{
						velocity = new Vector2((int)direction * enemyData.moveSpeed, 0.0f);
					}
					else
					{
						// Adds gravity and clamps the vertical speed to plus or minus
						// MaxFallSpeed, which also caps the upward speed of a wall leap.
						velocity = new Vector2((int)direction * enemyData.moveSpeed, MathHelper.Clamp(velocity.Y + GravityAcceleration * elapsed, -MaxFallSpeed, MaxFallSpeed));
					}
					
					
					animList.Add(EnemyAnimType.Run);

					// Update the position
					position += velocity * elapsed;

					bool collisionFlag = false;
					Collision.HandleCollisions(this.Level, BoundingRectangle, ref position, ref previousBottom, ref isOnGround,
						ref collisionFlag, ref collisionFlag, ref collisionFlag);				
				}
				else
				{
					// The two -50 offsets cancel, so delVec equals playerVec minus position.
					Vector2 delVec = playerVec + new Vector2(0,-50) - (position + new Vector2(0,-50));


					if (Math.Abs(delVec.X) > 250)
					{
						if (DrawTimer > TimeSpan.Zero)
						{
							DrawTimer -= gameTime.ElapsedGameTime;
							animList.Add(EnemyAnimType.Run);
						}
						else
						{
							FacePlayer();
							BossShootTimer -= gameTime.ElapsedGameTime;
							animList.Add(EnemyAnimType.Shoot);
						}


						
						if (BossShootTimer <= TimeSpan.Zero)
						{
							BossShootTimer = TimeSpan.FromSeconds(BossShootTime);
							BossShoot(playerVec, delVec);
						}
					}
					else
					{
						FleePlayer();
						
						DrawTimer = TimeSpan.FromSeconds(DrawTime);

						// 1. If the enemy will run into a wall, leap into the air;
						// 2. Set the enemy's speed.
						int leftTile = (int)Math.Floor(position.X / Tile.Width);
						int topTile = (int)Math.Floor(position.Y / Tile.Height);

						// A wall hit while fleeing reverses FleeDirection, leaps, and opens the
						// melee window, so later frames take the attackTimer branch.
						if (this.Level.GetCollision(leftTile + (int)direction, topTile - 1) == TileCollision.Impassable)
						{
							FleeDirection = FlipDirection(FleeDirection);
							WallLeap(FleeDirection);
							MeleeAttack();
						}

						if (isOnGround)
						{
							velocity = new Vector2((int)direction * enemyData.moveSpeed, 0.0f);
						}
						else
						{
							velocity = new Vector2((int)direction * enemyData.moveSpeed, MathHelper.Clamp(velocity.Y + GravityAcceleration * elapsed, -MaxFallSpeed, MaxFallSpeed));
						}

						animList.Add(EnemyAnimType.Run);

						// Update the position
						position += velocity * elapsed;

						bool collisionFlag = false;
						Collision.HandleCollisions(this.Level, BoundingRectangle, ref position, ref previousBottom, ref isOnGround,
							ref collisionFlag, ref collisionFlag, ref collisionFlag);
					}
				}
			}
		}
		/// <summary>
		/// Gives the player a gun powerup, records the Bandit kill, spawns 20 orbs and opens an
		/// exit to the next level index. The two-second deathTimer then drives the dying branch of
		/// Update.
		/// </summary>
		public override void Die(GameTime gameTime)
		{
			dying = true;
			deathTimer = TimeSpan.FromSeconds(2);

			this.Level.player.GetItem(ItemTypes.GunPowerup);
			this.Level.game.KillBoss(BossType.Bandit);
			this.Level.spawnOrbs(position, 20);
			this.Level.spawnLevelExitNearPlayer(this.Level.game.levelIndex + 1);
		}
		#endregion
		#region Helper functions
		/// <summary>
		/// Adds 5000 upward and 5000 sideways toward dir, and clears isOnGround so that Update
		/// takes the airborne branch.
		/// </summary>
		private void WallLeap(FaceDirection dir)
		{
			isOnGround = false;
			velocity.Y -= 5000;
			if (dir == FaceDirection.Left)
			{
				velocity.X -= 5000;
			}
			else
			{
				velocity.X += 5000;
			}

		}
		private void MeleeAttack()
		{
			attackTimer = TimeSpan.FromSeconds(meleeTime);
			this.Level.game.gameAudio.playSound("BanditAttack");
		}
		private void FleePlayer()
		{
			direction = FleeDirection;
		}
		private void FacePlayer()
		{

			direction = FlipDirection(FleeDirection);
		}
		/// <summary>
		/// Any value other than Left becomes Left, so Right toggles to Left and Left toggles to
		/// Right.
		/// </summary>
		private FaceDirection FlipDirection(FaceDirection dir)
		{
			if (dir == FaceDirection.Left)
			{
				dir = FaceDirection.Right;
			}
			else
			{
				dir = FaceDirection.Left;
			}
			return dir;
		}
		/// <summary>
		/// A hit that lands while hitTime is still positive is ignored, leaving 0.1 seconds between
		/// counted hits. Die runs once hitPoints reaches zero or below, and the dying flag blocks
		/// any later hits.
		/// </summary>
		public override void Hit(GameTime gameTime, SpriteEffects flip, int damage)
		{
			if (dying == false)
			{
				if (hitTime <= TimeSpan.Zero)
				{
					hitTime = TimeSpan.FromSeconds(.1);
					animList.Add(EnemyAnimType.Hit);
					hitPoints -= damage;
					this.Level.game.gameAudio.playSound("BanditHit");

					if (hitPoints <= 0)
					{
						Die(gameTime);
					}
				}
			}
		}
		private void BossDrawGun(Vector2 playerVec, Vector2 dir)
		{
			DrawTimer = TimeSpan.FromSeconds(DrawTime);
		}
		/// <summary>
		/// dir is never zero here, because shots happen only with more than 250 horizontal pixels
		/// between boss and player. The bullet starts 50 pixels above position.
		/// </summary>
		private void BossShoot(Vector2 playerVec, Vector2 dir)
		{
			
			dir.Normalize();

			this.Level.game.gameAudio.playSound("GunShot");

			this.Level.spawnBullet(position + new Vector2(0, -50), dir, WeaponData.GetWeaponDmg(20),false, BulletTypes.enemy);
		}
		
		#endregion
	}
}
