/*
 * Models one enemy in a side-scrolling level. It loads the enemy's animations from a texture table
 * keyed by name, moves the enemy each frame under one of several movement behaviours, attacks the
 * player under one of several attack behaviours, and takes damage, dies and despawns. Update is
 * the per-frame driver: it clears animList, then either runs the falling death countdown or
 * dispatches on enemyData.moveType and enemyData.attackType. Collide and Hit apply contact damage
 * in each direction. Draw plays the highest-priority entry in animList, so entries added by
 * Collide or Hit show only when those calls come after Update and before Draw in a frame.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PlatformHack
{
    public class Enemy
    {
        public Level Level
        {
            get { return level; }
        }
        /// <summary>
        /// Owning level. Every texture lookup, sound, spawn, tile query and despawn goes through
        /// it, so it must be set before LoadContent runs.
        /// </summary>
        Level level;

        /// <summary>
        /// Set by Die and never cleared here. While true, Update only applies gravity and counts
        /// down deathTimer, Collide does nothing, and Hit only applies its knockback.
        /// </summary>
        public bool dying;
        /// <summary>
        /// Written back by Collision.HandleCollisions on each movement step. The movement handlers
        /// zero vertical speed while it is true and apply gravity while it is false, and clearing
        /// it is how a jump starts.
        /// </summary>
        public bool isOnGround = true;
        /// <summary>
        /// Gate for Collide's contact damage. Touch attackers set it every frame, and melee
        /// attackers set it only during the active part of the swing.
        /// </summary>
        public bool isAttacking = false;

        // Physics state
        public Vector2 position;
        /// <summary>
        /// Pixels per second. The movement handlers rebuild it each frame from facing and
        /// moveSpeed, so only its Y part carries over between frames.
        /// </summary>
        public Vector2 velocity;
        /// <summary>
        /// Hitbox relative to the top-left of the sprite frame, fixed once in LoadContent.
        /// </summary>
        public Rectangle localBounds;
        /// <summary>
        /// The code multiplies moveSpeed and tile columns by its integer value, and it flips the
        /// sprite when that value is greater than zero.
        /// </summary>
        public FaceDirection direction = FaceDirection.Left;

        /// <summary>
        /// Per-type settings read throughout: name for textures and sounds, hitPoints, damage,
        /// moveSpeed, shootTime, moveType and attackType.
        /// </summary>
        public EnemyData enemyData;

        public Vector2 Position
        {
            get { return position; }
        }

        Collision Col;

        /// <summary>
        /// Pixels per second squared, added to velocity.Y on every airborne frame. At 60 frames per
        /// second that is about 58.3 per frame, so a fall from rest reaches MaxFallSpeed in about
        /// 11 frames.
        /// </summary>
        public const float GravityAcceleration = 3500.0f;
        /// <summary>
        /// Clamp on velocity.Y in both directions, so it also caps the upward speed after a jump.
        /// </summary>
        public const float MaxFallSpeed = 600.0f;

        public Color[] ColorArray
        {
            get
            {
                // Passes true when direction is greater than zero, the same test Draw uses to
                // choose FlipHorizontally, so pixel tests see the frame as it is drawn.
                if (direction > 0)
                {
                    return sprite.getColorData(sprite.FrameIndex, true);
                }
                else
                {
                    return sprite.getColorData(sprite.FrameIndex, false);
                }
            }
        }

        /// <summary>
        /// Gets a rectangle which bounds this enemy in world space.
        /// </summary>
        public Rectangle BoundingRectangle
        {
            // Rounds the sprite's top-left (Position minus Origin) to whole pixels and offsets it
            // by localBounds. With a 128×128 idle frame, localBounds is (39, 28, 50, 100), so a
            // sprite whose top-left sits at (200, 300) gets the box (239, 328, 50, 100).
            get
            {
                int left = (int)Math.Round(Position.X - sprite.Origin.X) +
                    localBounds.X;
                int top = (int)Math.Round(Position.Y - sprite.Origin.Y) +
                    localBounds.Y;

                return new Rectangle(left, top, localBounds.Width, localBounds.Height);
            }
        }

        /// <summary>
        /// Rebuilt at the start of each Update. Translating by -Origin and then by Position maps
        /// the texture pixel at Origin onto Position in the world.
        /// </summary>
        public Matrix enemyTransform;

        /// <summary>
        /// Passed by reference to Collision.HandleCollisions on every movement step, which keeps it
        /// from one frame to the next.
        /// </summary>
        public float previousBottom;

        public Animation runAnimation;
        public Animation idleAnimation;
        public Animation hitAnimation;
        public Animation dieAnimation;
        public Animation attackAnimation;
        public Animation shootAnimation;
        /// <summary>
        /// Set to two seconds by Die. Update requests the dying animation while it is positive and
        /// despawns the enemy once it reaches zero.
        /// </summary>
        public TimeSpan deathTimer;
        /// <summary>
        /// Cooldown shared by every attack handler. Update runs only the one handler chosen by
        /// enemyData.attackType, so handlers never compete for it.
        /// </summary>
        public TimeSpan attackTimer;
        public TimeSpan delayTimer;
        /// <summary>
        /// Half-second window started by a damaging Hit. While it is positive, further hits only
        /// knock the enemy back, and Update requests the Hit animation.
        /// </summary>
        public TimeSpan hitTime;
        private const float launchTime = .2f;

        public AnimationPlayer sprite;

        /// <summary>
        /// Animation requests for the current frame. Update replaces it with a new list, then the
        /// handlers, Collide and Hit append to it, and Draw plays the entry with the highest enum
        /// value.
        /// </summary>
        public List<EnemyAnimType> animList;

        public int TotalHitPoints;
        /// <summary>
        /// Starts at TotalHitPoints and falls by the damage of each accepted hit. Die runs once it
        /// is zero or less.
        /// </summary>
        public int hitPoints;

        public int PercentHealth
        {
            // Rounds the remaining share to a whole percent. For example, 7 of 20 hit points gives
            // 35, and an overkill that leaves -3 of 20 gives -15.
            get { return (int)Math.Round(((float)hitPoints / (float)TotalHitPoints) * 100f); }
        }

        /// <summary>
        /// Extra velocity set by Launch. While LaunchTimer is positive, the moving handlers add it
        /// on top of their rebuilt velocity every frame; UpdateStatic ignores it.
        /// </summary>
        public Vector2 LaunchVector;
        public TimeSpan LaunchTimer;

        Texture2D RedPixel;

        /// <summary>
        /// Constructors a new Enemy.
        /// </summary>
        public Enemy(Level level, Vector2 position, EnemyData data)
        {
            // level is assigned before LoadContent because LoadContent reaches the texture table
            // through it.
            this.level = level;
            this.position = position;
            dying = false;
            this.enemyData = data;
            // TotalHitPoints keeps the starting value, so PercentHealth always divides by the same
            // number.
            this.TotalHitPoints = this.enemyData.hitPoints;
            this.hitPoints = this.TotalHitPoints;
            this.Col = new Collision(level);
           
            this.animList = new List<EnemyAnimType>();

            LoadContent();


            isOnGround = true;
        }

        /// <summary>
        /// Loads a particular enemy sprite sheet and sounds.
        /// </summary>
        public void LoadContent()
        {
            // Animations must be loaded first, because both the idle play and the bounds below
            // read idleAnimation.
            LoadAnimations();
            sprite.PlayAnimation(idleAnimation);

            // Calculate bounds within texture size.
            int width = 50;
            int height = 100;
            // The hitbox is a fixed 50×100 box, centred horizontally and resting on the bottom
            // edge of the idle frame. For example, a 96-pixel-wide frame gives left = (96 - 50) /
            // 2 = 23.
            int left = (idleAnimation.FrameWidth - width) / 2;
            int top = idleAnimation.FrameHeight - height;
            localBounds = new Rectangle(left, top, width, height);

        }

        private void LoadAnimations()
        {
            // enemyData.name selects the texture set used for all five animations and for the
            // pixel texture.
            runAnimation = level.game.TextureLoader.EnemyTextureDic[this.enemyData.name].RunAnimation;
            idleAnimation = level.game.TextureLoader.EnemyTextureDic[this.enemyData.name].IdleAnimation;
            dieAnimation = level.game.TextureLoader.EnemyTextureDic[this.enemyData.name].DieAnimation;
            hitAnimation = level.game.TextureLoader.EnemyTextureDic[this.enemyData.name].HitAnimation;
            attackAnimation = level.game.TextureLoader.EnemyTextureDic[this.enemyData.name].AttackAnimation;
            this.RedPixel = level.game.TextureLoader.EnemyTextureDic[this.enemyData.name].WhitePixelTexture;
        }

        public void Collide(GameTime gameTime, ref Player player)
        {

            if (!dying)
            {
                if (isAttacking)
                {
                    // The cheap rectangle test runs first. The per-pixel test against the player's
                    // colour data runs only when the boxes overlap.
                    if (player.BoundingRectangle.Intersects(BoundingRectangle))
                    {
                        if(Collision.IntersectPixelRect(player.BoundingRectangle, player.ColorArray, BoundingRectangle))
                        {
                            // Damage is dealt on every frame in which the overlap and the attack
                            // window both hold. Nothing here limits repeat hits across frames.
                            animList.Add(EnemyAnimType.Attack);
                            player.Hit(gameTime, this.enemyData.damage, true);
                        }
                        
                    }
                }
            }
        }

        /// <summary>
        /// Takes damage from the player's side. flip gives the attacker's facing and sets which way
        /// the 10-pixel knockback goes.
        /// </summary>
        public virtual void Hit(GameTime gameTime, SpriteEffects flip, int damage)

        {
            // NPC-type enemies ignore hits entirely, with no knockback and no damage.
            if (this.enemyData.moveType != EnemyMoveType.NPC)
            {
                if (flip == SpriteEffects.FlipHorizontally)
                {
                    // Knockback happens even while dying or inside the hitTime window, because
                    // only the damage below is gated.
                    this.position.X += 10;
                }
                else
                {
                    this.position.X -= 10;
                }

                if (!dying)
                {
                    // Only a hit outside the half-second window counts. Example: with 5 hit
                    // points, damage 3 leaves 2 and plays the hit sound. A second hit 0.3 s later
                    // only knocks back, and one at 0.6 s drops hitPoints to -1 and calls Die.
                    if (this.hitTime <= TimeSpan.Zero)
                    {
                        this.hitTime = TimeSpan.FromSeconds(.5d);
                        animList.Add(EnemyAnimType.Hit);
                        this.hitPoints -= damage;
                        if (hitPoints <= 0)
                        {
                            this.Die(gameTime);
                        }
                        else
                        {

                            playHit(this.enemyData.name);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Update counts LaunchTimer down every frame, even while dying. A later call replaces both
        /// the vector and the remaining time.
        /// </summary>
        public void Launch(Vector2 vector, float launchTime)
        {
            this.LaunchVector = vector;
            this.LaunchTimer = TimeSpan.FromSeconds(launchTime);
        }

        /// <summary>
        /// Starts the death sequence and rewards the kill: one orb at the enemy's position, one
        /// kill on the player's experience, and the type's death sound.
        /// </summary>
        public virtual void Die(GameTime gameTime)
        {
            dying = true;

            deathTimer = TimeSpan.FromSeconds(2.0);
            this.Level.spawnOrbs(this.position, 1);
            level.player.playerExperience.incrementKills();
            playDie(this.enemyData.name);
        }


        /// <summary>
        /// Updates movement and attacks according to the enemy's type.
        /// </summary>
        public virtual void Update(GameTime gameTime, Vector2 playerVec)
        {
            // A fresh list each frame, so requests from the previous frame never carry over.
            this.animList = new List<EnemyAnimType>();
            this.enemyTransform = Matrix.CreateTranslation(new Vector3(-sprite.Origin, 0.0f)) * Matrix.CreateTranslation(new Vector3(Position, 0.0f));

            // Counted down even when no launch is active, so the value simply moves further below
            // zero.
            LaunchTimer -= gameTime.ElapsedGameTime;

            
            // A dying enemy stops moving sideways and falls under gravity until the collision pass
            // lands it.
            if (dying)
            {
                // Calculate velocity.
                velocity = new Vector2(0,MathHelper.Clamp(velocity.Y + GravityAcceleration * (float)gameTime.ElapsedGameTime.TotalSeconds,
                                                 -MaxFallSpeed, MaxFallSpeed));

                // Calculate potential position.
                position += velocity * (float)gameTime.ElapsedGameTime.TotalSeconds;

                // One local is passed for all three extra collision flags, so their results are
                // discarded.
                bool NEVER = false;
                // Handle collisions and adjust position accordingly.
                Collision.HandleCollisions(level, BoundingRectangle, ref position,
                    ref previousBottom, ref isOnGround, ref NEVER, ref NEVER, ref NEVER);

                // The two checks are separate rather than if/else. On the frame deathTimer crosses
                // zero, the Dying animation is requested and the enemy is despawned in the same
                // Update.
                if (deathTimer > TimeSpan.Zero)
                {
                    animList.Add(EnemyAnimType.Dying);
                    deathTimer -= gameTime.ElapsedGameTime;
                }

                if (deathTimer <= TimeSpan.Zero)
                {
                    level.DespawnEnemy(this);
                }

            }
            else
            {
                // Falling below the map counts as a death, with the usual orb, kill and sound. The
                // movement and attack dispatch below still runs during this frame.
                if (level.isBelowMap(this.BoundingRectangle))
                {
                    velocity = new Vector2(0, 0);
                    this.Die(gameTime);
                }
                

                if (hitTime > TimeSpan.Zero)
                {
                    animList.Add(EnemyAnimType.Hit);
                    this.hitTime -= gameTime.ElapsedGameTime;
                }
                // NPC and unlisted move types reuse UpdateStatic, which only turns the enemy to
                // face the player.
                switch (this.enemyData.moveType)
                {
                    case EnemyMoveType.Static:
                        UpdateStatic(gameTime, playerVec);
                        break;
                    case EnemyMoveType.Chase:
                        UpdateChase(gameTime, playerVec);
                        break;
                    case EnemyMoveType.Pace:
                        UpdatePace(gameTime, playerVec);
                        break;
                    case EnemyMoveType.Defender:
                        UpdateDefend(gameTime, playerVec);
                        break;
                    case EnemyMoveType.Jumper:
                        UpdateJumper(gameTime, playerVec);
                        break;
                    case EnemyMoveType.NPC:
                        UpdateStatic(gameTime, playerVec);
                        break;
                    default: 
                        UpdateStatic(gameTime, playerVec);
                        break;
                }

                // Attack types without a case do nothing. None of the ranged handlers set
                // isAttacking, so here only Touch and Melee enemies arm Collide.
                switch (this.enemyData.attackType)
                {
                    case EnemyAttackType.Touch:
                        UpdateAttackTouch(gameTime, playerVec);
                        break;
                    case EnemyAttackType.Melee:
                        UpdateAttackMelee(gameTime, playerVec);
                        break;
                    case EnemyAttackType.RangedBullet:
                        UpdateAttackShoot(gameTime, playerVec);
                        break;
                    case EnemyAttackType.RangedThrown:
                        UpdateAttackThrown(gameTime, playerVec);
                        break;
                    case EnemyAttackType.FireBrath:
                        UpdateFireBreath(gameTime, playerVec);
                        break;
                    case EnemyAttackType.Missile:
                        UpdateMissile(gameTime, playerVec);
                        break;
                    case EnemyAttackType.Lazer:
                        UpdateLazer(gameTime, playerVec);
                        break;
                    case EnemyAttackType.Spell:
                        UpdateSpell(gameTime, playerVec);
                        break;
                    case EnemyAttackType.PoisonDart:
                        UpdatePoisonDart(gameTime, playerVec);
                        break;
                }

            }
              
            
            
        }

        /// <summary>
        /// Touch enemies are armed on every frame, so any pixel overlap in Collide hurts the
        /// player.
        /// </summary>
        private void UpdateAttackTouch(GameTime gameTime, Vector2 playerVec)
        {
            isAttacking = true;
        }

        private void UpdateAttackMelee(GameTime gameTime, Vector2 playerVec)
        {
            // Duration of one full play of the attack animation, in seconds.
            float attackTime = attackAnimation.FrameTime * attackAnimation.FrameCount;
            if (attackTimer > TimeSpan.Zero)
            {
                attackTimer -= gameTime.ElapsedGameTime;
            }
            // Decrementing before this test lets an expired timer be re-armed further down in the
            // same call.
            if ((attackTimer > TimeSpan.Zero) && (attackTimer.TotalSeconds < attackTime))
            {
                animList.Add(EnemyAnimType.Attack);
                this.isAttacking = true;
            }
            else
            {
                this.isAttacking = false;
            }


            if (attackTimer <= TimeSpan.Zero)
            {
                // Range is a box reaching 128 pixels either side of the enemy's position
                // horizontally and 96 pixels vertically.
                if ((Math.Abs(position.X - playerVec.X) < 128) && (Math.Abs(position.Y - playerVec.Y) < 96))
                {
                    // The extra half second acts as a wind-up, because the timer starts above
                    // attackTime and isAttacking stays false until it drops below. Example: 8
                    // frames at 0.1 s give attackTime 0.8 and a timer of 1.3, so the strike window
                    // is the last 0.8 s. When the timer runs out, a new attack starts at once if
                    // the player is still in range.
                    attackTimer = TimeSpan.FromSeconds(attackTime + .5f);
                    playAttack(this.enemyData.name);
                }
            }
        }

        private void UpdateAttackShoot(GameTime gameTime, Vector2 playerVec)
        {
            float attackTime = enemyData.shootTime;
            if (attackTimer > TimeSpan.Zero)
            {
                attackTimer -= gameTime.ElapsedGameTime;
            }
            if (attackTimer <= TimeSpan.Zero)
            {
                // Fires only when the player is within 640 pixels horizontally and 480 vertically,
                // then restarts the cooldown at enemyData.shootTime. The other ranged handlers use
                // the same pattern.
                if ((Math.Abs(position.X - playerVec.X) < 640) && (Math.Abs(position.Y - playerVec.Y) < 480))
                {
                    attackTimer = TimeSpan.FromSeconds(attackTime);
                    Vector2 Shootdirection;
                    // Both points carry the same 50-pixel lift, so it cancels out. The direction
                    // runs from the enemy's position to the player's, and the bullet starts 50
                    // pixels above the enemy.
                    Shootdirection = playerVec + (new Vector2(0,-50)) - (position + (new Vector2(0,-50)));
                    Shootdirection.Normalize();
                    level.spawnBullet(position + (new Vector2(0, -50)), Shootdirection, WeaponData.GetWeaponDmg(this.enemyData.damage), false, BulletTypes.enemy);
                    playAttack(this.enemyData.name);
                }
            }
        }

        private void UpdateAttackThrown(GameTime gameTime, Vector2 playerVec)
        {
            float attackTime = enemyData.shootTime;
            if (attackTimer > TimeSpan.Zero)
            {
                attackTimer -= gameTime.ElapsedGameTime;
            }
            if (attackTimer <= TimeSpan.Zero)
            {
                if ((Math.Abs(position.X - playerVec.X) < 640) && (Math.Abs(position.Y - playerVec.Y) < 480))
                {
                    attackTimer = TimeSpan.FromSeconds(attackTime);
                    Vector2 Shootdirection;
                    // Here the lift is on the enemy side only, so the throw aims from the launch
                    // point to the player's position. With the player level with the enemy and 300
                    // pixels to the right, the direction is (300, 50) normalized, about (0.986,
                    // 0.164).
                    Shootdirection = playerVec  - (position + new Vector2(0, -50));
                    Shootdirection.Normalize();
                    level.spawnThrown(position + (new Vector2(0, -50)), Shootdirection, WeaponData.GetWeaponDmg(this.enemyData.damage), false);
                    playAttack(this.enemyData.name);
                }
            }
        }

        private void UpdateFireBreath(GameTime gameTime, Vector2 playerVec)
        {
            float attackTime = enemyData.shootTime;
            if (attackTimer > TimeSpan.Zero)
            {
                attackTimer -= gameTime.ElapsedGameTime;
            }
            if (attackTimer <= TimeSpan.Zero)
            {
                if ((Math.Abs(position.X - playerVec.X) < 640) && (Math.Abs(position.Y - playerVec.Y) < 480))
                {
                    attackTimer = TimeSpan.FromSeconds(attackTime);
                    Vector2 Shootdirection;
                    // Fire breath is a fixed horizontal spurt toward the player's side, and the
                    // vector becomes an end point 200 pixels from the mouth. Example: an enemy at
                    // (500, 300) with the player to its left gets mouth (500, 250) and end point
                    // (300, 250).
                    if (playerVec.X < position.X)
                        Shootdirection = new Vector2(-200, 0);
                    else
                        Shootdirection = new Vector2(200, 0);

                    Shootdirection += position + (new Vector2(0, -50));
                    // The path is passed as a one-point list, and damage is the raw
                    // enemyData.damage rather than a WeaponData.
                    level.SpawnDragonBreath(position + (new Vector2(0, -50)), new List<Vector2> { Shootdirection }, this.enemyData.damage);
                    playAttack(this.enemyData.name);
                }
            }
        }

        private void UpdateMissile(GameTime gameTime, Vector2 playerVec)
        {
            float attackTime = enemyData.shootTime;
            if (attackTimer > TimeSpan.Zero)
            {
                attackTimer -= gameTime.ElapsedGameTime;
            }
            if (attackTimer <= TimeSpan.Zero)
            {
                if ((Math.Abs(position.X - playerVec.X) < 640) && (Math.Abs(position.Y - playerVec.Y) < 480))
                {
                    attackTimer = TimeSpan.FromSeconds(attackTime);
                    Vector2 Shootdirection;
                    // Aimed from the enemy's position to the player's; only the spawn point is
                    // lifted by 50 pixels.
                    Shootdirection = playerVec - position;

                    Shootdirection.Normalize();
                    level.spawnBossMissile(position + (new Vector2(0, -50)), Shootdirection, this.enemyData.damage);
                    playAttack(this.enemyData.name);
                }
            }
        }

        private void UpdateLazer(GameTime gameTime, Vector2 playerVec)
        {
            float attackTime = enemyData.shootTime;
            if (attackTimer > TimeSpan.Zero)
            {
                attackTimer -= gameTime.ElapsedGameTime;
            }
            if (attackTimer <= TimeSpan.Zero)
            {
                if ((Math.Abs(position.X - playerVec.X) < 640) && (Math.Abs(position.Y - playerVec.Y) < 480))
                {
                    attackTimer = TimeSpan.FromSeconds(attackTime);
                    Vector2 Shootdirection;
                    Shootdirection = playerVec - position;
                    Shootdirection.Normalize();
                    // Damage comes from a pistol WeaponData built for the current level index, so
                    // it follows the level rather than enemyData.damage.
                    level.spawnBullet(position + (new Vector2(0, -50)), Shootdirection, new WeaponData(WeaponTypes.pistol, level.game.levelIndex), false, BulletTypes.lazer);
                    playAttack(this.enemyData.name);
                }
            }
        }

        private void UpdatePoisonDart(GameTime gameTime, Vector2 playerVec)
        {
            //Poison Dart
            float attackTime = enemyData.shootTime;
            if (attackTimer > TimeSpan.Zero)
            {
                attackTimer -= gameTime.ElapsedGameTime;
            }
            if (attackTimer <= TimeSpan.Zero)
            {
                if ((Math.Abs(position.X - playerVec.X) < 640) && (Math.Abs(position.Y - playerVec.Y) < 480))
                {
                    attackTimer = TimeSpan.FromSeconds(attackTime);
                    Vector2 Shootdirection;
                    Shootdirection = playerVec - position;
                    Shootdirection.Normalize();
                    // As with the lazer, damage follows the level's pistol; only the bullet type
                    // differs.
                    level.spawnBullet(position + (new Vector2(0, -50)), Shootdirection, new WeaponData(WeaponTypes.pistol, level.game.levelIndex), false, BulletTypes.dart);
                    playAttack(this.enemyData.name);
                }
            }
        }


        private void UpdateSpell(GameTime gameTime, Vector2 playerVec)
        {
            float attackTime = enemyData.shootTime;
            if (attackTimer > TimeSpan.Zero)
            {
                attackTimer -= gameTime.ElapsedGameTime;
            }
            if (attackTimer <= TimeSpan.Zero)
            {
                if ((Math.Abs(position.X - playerVec.X) < 640) && (Math.Abs(position.Y - playerVec.Y) < 480))
                {
                    attackTimer = TimeSpan.FromSeconds(attackTime);
                    Vector2 Shootdirection;
                    Shootdirection = playerVec- position;
                    Shootdirection.Normalize();
                    // Uses the raw enemyData.damage, as the missile does.
                    level.spawnBossMummySpell(position + (new Vector2(0, -50)), Shootdirection, this.enemyData.damage);
                    playAttack(this.enemyData.name);
                }
            }
        }
        private void UpdateStatic(GameTime gameTime, Vector2 playerVec)
        {
            // The 50-pixel dead zone keeps the current facing while the player is close
            // horizontally, so the enemy doesn't flip every frame around the crossover. Position
            // is never changed here, and no gravity or collision pass runs.
            if (playerVec.X - position.X <-50)
                direction = FaceDirection.Left;
            else if (playerVec.X - position.X > 50)    
                direction = FaceDirection.Right;

            this.animList.Add(EnemyAnimType.Idle);
        }

        /// <summary>
        /// Patrols back and forth without regard to the player, turning only at walls or drops it
        /// cannot take.
        /// </summary>
        private void UpdatePace(GameTime gameTime, Vector2 playerVec)
        {

            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // On the ground, vertical speed resets to zero. In the air, gravity accumulates on top
            // of the previous frame's velocity.Y.
            if (isOnGround)
            {
                velocity =
                    new Vector2((int)direction * this.enemyData.moveSpeed, 0);
            }
            else
            {
                velocity =
                    new Vector2((int)direction * this.enemyData.moveSpeed,
                                MathHelper.Clamp(velocity.Y + GravityAcceleration * elapsed, -MaxFallSpeed, MaxFallSpeed));
            }

            if (LaunchTimer > TimeSpan.Zero)
            {
               velocity += LaunchVector; 
            }
            
            animList.Add(EnemyAnimType.Run);
            // Position advances before the edge checks, so they test the box at its new place.
            position += velocity * elapsed;

            if (direction.Equals(FaceDirection.Left))
            {
                // The flag passed matches the facing, and only the Left cases are listed for the
                // true call.
                switch (Collision.GetEdgeCollisionType(this.BoundingRectangle, this.Level, true))
                {
                    // Big walls and big ledges turn the enemy around, while a small ledge is
                    // simply walked off.
                    case EdgeCollisionType.LeftBigWall:
                    case EdgeCollisionType.LeftBigLedge:
                        direction = FaceDirection.Right;
                        break;

                    case EdgeCollisionType.LeftSmallLedge:
                        break;

                    case EdgeCollisionType.LeftSmallWall:
                        if (isOnGround)
                        {
                            this.isOnGround = false;
                            // The jump is written after this frame's move, so it takes effect next
                            // frame, where the airborne clamp cuts it. -5000 plus 3500/60 is still
                            // below -600, so the enemy leaves at 600 upward, provided
                            // HandleCollisions leaves it airborne.
                            this.velocity.Y -= 5000;
                        }
                        break;

                }
            }
            else
            {
                switch (Collision.GetEdgeCollisionType(this.BoundingRectangle, this.Level, false))
                {
                    case EdgeCollisionType.RightBigWall:
                    case EdgeCollisionType.RightBigLedge:
                        direction = FaceDirection.Left;
                        break;

                    case EdgeCollisionType.RightSmallLedge:
                        break;

                    case EdgeCollisionType.RightSmallWall:
                        if (isOnGround)
                        {
                            this.isOnGround = false;
                            this.velocity.Y -= 5000;
                        }
                        break;

                }
            }

            bool NEVER = false;
            // Collision resolution runs last on each step and sets isOnGround and previousBottom
            // for the next frame.
            Collision.HandleCollisions(level, BoundingRectangle, ref position,
                        ref previousBottom, ref isOnGround, ref NEVER, ref NEVER, ref NEVER);

        }

        /// <summary>
        /// a chasing Enemy looks for the player a chases him. 
        /// This requires it flip its direction based on the player pos
        /// </summary>
        /// <param name="gameTime"></param>
        /// <param name="playerVec"></param>
        private void UpdateChase(GameTime gameTime, Vector2 playerVec)
        {
            // Uses the same 50-pixel dead zone as UpdateStatic.
            if (playerVec.X - position.X < -50)
                direction = FaceDirection.Left;
            else if (playerVec.X - position.X > 50)
                direction = FaceDirection.Right;

            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;


            if (isOnGround)
            {
                velocity =
                    new Vector2((int)direction * this.enemyData.moveSpeed, 0);
            }
            else
            {
                velocity =
                    new Vector2((int)direction * this.enemyData.moveSpeed, 
                    MathHelper.Clamp(velocity.Y + GravityAcceleration * elapsed, -MaxFallSpeed, MaxFallSpeed));
            }

            if (LaunchTimer > TimeSpan.Zero)
            {
                velocity += LaunchVector;
            }
            
            animList.Add(EnemyAnimType.Run);
            position += velocity * elapsed;


            if (direction.Equals(FaceDirection.Left))
            {
                switch (Collision.GetEdgeCollisionType(this.BoundingRectangle, this.Level, true))
                {
                    // Only small walls are handled, by jumping. With no cases for big walls or
                    // ledges, the chaser keeps moving toward the player and can walk off drops.
                    case EdgeCollisionType.LeftSmallWall:
                        if (isOnGround)
                        {
                            this.isOnGround = false;
                            this.velocity.Y -= 5000;
                        }
                        break;
                }
            }
            else
            {
                switch (Collision.GetEdgeCollisionType(this.BoundingRectangle, this.Level, false))
                {
                    case EdgeCollisionType.RightSmallWall:
                           if (isOnGround)
                        {
                            this.isOnGround = false;
                            this.velocity.Y -= 5000;
                        }
                        break;
                }
            }

            bool NEVER = false;
            Collision.HandleCollisions(level, BoundingRectangle, ref position,
                        ref previousBottom, ref isOnGround, ref NEVER, ref NEVER, ref NEVER);
        }

        private void UpdateDefend(GameTime gameTime, Vector2 playerVec)
        {
            // Turns toward the player only when the two are within 100 pixels vertically, so a
            // player on another floor doesn't change its heading.
            if (playerVec.Y + 100 >= position.Y && position.Y >= playerVec.Y - 100)
            {
                if (playerVec.X - position.X < -50)
                    direction = FaceDirection.Left;
                else if (playerVec.X - position.X > 50)
                    direction = FaceDirection.Right;
            }
 

            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;


            if (isOnGround)
            {
                velocity =
                    new Vector2((int)direction * this.enemyData.moveSpeed, 0);
            }
            else
            {
                velocity =
                    new Vector2((int)direction * this.enemyData.moveSpeed,
                                MathHelper.Clamp(velocity.Y + GravityAcceleration * elapsed, -MaxFallSpeed, MaxFallSpeed));
            }

            if (LaunchTimer > TimeSpan.Zero)
            {
                velocity += LaunchVector;
            }
            
            
            // No Run animation is requested, so a defender shows Idle unless it is hit or
            // attacking.
            position += velocity * elapsed;

            if (direction.Equals(FaceDirection.Left))
            {
                switch (Collision.GetEdgeCollisionType(this.BoundingRectangle, this.Level, true))
                {
                    case EdgeCollisionType.LeftBigWall:
                    case EdgeCollisionType.LeftSmallLedge:
                    case EdgeCollisionType.LeftBigLedge:
                        // Instead of turning, it undoes this frame's whole move, including the
                        // vertical part and any launch. It holds at the edge facing the same way
                        // until the player draws it back.
                        this.position -= this.velocity * elapsed;
                        break;
                    case EdgeCollisionType.LeftSmallWall:
                        if (isOnGround)
                        {
                            this.isOnGround = false;
                            this.velocity.Y -= 5000;
                        }
                        break;

                }
            }
            else
            {
                switch (Collision.GetEdgeCollisionType(this.BoundingRectangle, this.Level, false))
                {
                    case EdgeCollisionType.RightBigWall:
                    case EdgeCollisionType.RightSmallLedge:
                    case EdgeCollisionType.RightBigLedge:
                        this.position -= this.velocity * elapsed;
                        break;
                    case EdgeCollisionType.RightSmallWall:
                        if (isOnGround)
                        {
                            this.isOnGround = false;
                            this.velocity.Y -= 5000;
                        }
                        break;

                }
            }
            bool NEVER = false;
            Collision.HandleCollisions(level, BoundingRectangle, ref position,
                        ref previousBottom, ref isOnGround, ref NEVER, ref NEVER, ref NEVER);


        }

        /// <summary>
        /// Jumper
        /// </summary>
        /// <param name="gameTime"></param>
        /// <param name="playerVec"></param>
        private void UpdateJumper(GameTime gameTime, Vector2 playerVec)
        {

            
            if (playerVec.X - position.X < -50)
                direction = FaceDirection.Left;
            else if (playerVec.X - position.X > 50)
                direction = FaceDirection.Right;

            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;


            // Tile column and row that contain the enemy's position.
            int x = (int)Math.Floor(position.X / Tile.Width);
            int y = (int)Math.Floor(position.Y / Tile.Height);


            // Jumps again on every landing, so the enemy hops constantly.
            if (isOnGround)
            {
                this.isOnGround = false;
                this.velocity.Y -= 5000;
            }

            // Adds a jump when the column ahead has an impassable tile one row up and open space
            // two rows up, a one-tile step. Both jumps can stack in one frame, and while a step
            // stays ahead the extra push repeats every frame.
            if (this.Level.GetCollision(x + (int)direction, y - 1) == TileCollision.Impassable && this.Level.GetCollision(x + (int)direction, y - 2) == TileCollision.Passable)
            {
                this.isOnGround = false;
                this.velocity.Y -= 5000;
            }
            

            if (isOnGround)
            {
                velocity =
                    new Vector2((int)direction * this.enemyData.moveSpeed, 0);
            }
            else
            {
                // Gravity here is a third of normal, about 1166.7 px/s². Because isOnGround was
                // just cleared, a new jump is clamped in this same frame: 0 - 5000 + 1166.7/60
                // becomes -600.
                velocity =
                    new Vector2((int)direction * this.enemyData.moveSpeed, 
                        MathHelper.Clamp(velocity.Y + GravityAcceleration / 3.0f * elapsed, -MaxFallSpeed, MaxFallSpeed));
            }

            if (LaunchTimer > TimeSpan.Zero)
            {
                velocity += LaunchVector;
            }
            
            animList.Add(EnemyAnimType.Run);
            position += velocity * elapsed;

            bool NEVER = false;
            Collision.HandleCollisions(level, BoundingRectangle, ref position,
                        ref previousBottom, ref isOnGround, ref NEVER, ref NEVER, ref NEVER);
        }



        /// <summary>
        /// Picks the request with the highest EnemyAnimType value, so the enum's declaration order
        /// is the priority. An empty list yields Idle.
        /// </summary>
        private EnemyAnimType getSpriteAnimation()
        {
            EnemyAnimType anim = EnemyAnimType.Idle;
            foreach (EnemyAnimType animType in this.animList)
            {
                if (animType > anim)
                {
                    anim = animType;
                }
            }
            return anim;
        }

        /// <summary>
        /// Maps the chosen type to its Animation, and any unlisted value falls back to idle.
        /// </summary>
        private void UpdateAnimation(EnemyAnimType animType)
        {
            switch (animType)
            {
                case EnemyAnimType.Idle:
                    this.sprite.PlayAnimation(this.idleAnimation);
                    break;
                case EnemyAnimType.Run:
                    this.sprite.PlayAnimation(this.runAnimation);
                    break;
                case EnemyAnimType.Attack:
                    this.sprite.PlayAnimation(this.attackAnimation);
                    break;
                case EnemyAnimType.Shoot:
                    this.sprite.PlayAnimation(this.shootAnimation);
                    break;
                case EnemyAnimType.Hit:
                    this.sprite.PlayAnimation(this.hitAnimation);
                    break;
                case EnemyAnimType.Dying:
                    this.sprite.PlayAnimation(this.dieAnimation);
                    break;
                default:    
                        this.sprite.PlayAnimation(this.idleAnimation);
                        break;
            }

        }                                           

        /// <summary>
        /// Plays the hit sound for enemyData.name. Names without a case stay silent, and several
        /// types share one sound.
        /// </summary>
        private void playHit(string name)
        {
            switch (name)
            {
                case "Bandit":
                    level.game.gameAudio.playSound("BanditHit");
                    break;

                    case "MiniBoss":
                    level.game.gameAudio.playSound("BanditHit");
                    break;

                case "Spider":
                    level.game.gameAudio.playSound("SpiderHit");
                    break;

                case "Bird":
                    level.game.gameAudio.playSound("BirdHit");
                    break;

                case "Drone":
                    level.game.gameAudio.playSound("RobotHit");
                    break;

                case "BigRobot":
                    level.game.gameAudio.playSound("RobotHit");
                    break;

                case "Robot":
                    level.game.gameAudio.playSound("RobotHit");
                    break;

                case "Bug":
                    level.game.gameAudio.playSound("BugDie");
                    break;


                case "Dervish":
                    level.game.gameAudio.playSound("DervishHit");
                    break;

                case "Scorpion":
                    level.game.gameAudio.playSound("SpiderHit");
                    break;

                case "Drake":
                    level.game.gameAudio.playSound("DrakeDie");
                    break;
                case "Goblin":
                    level.game.gameAudio.playSound("GoblinHit");
                    break;

                case "Dragon":
                    level.game.gameAudio.playSound("DragonHit");
                    break;
            }
        }

        /// <summary>
        /// Death sound by name, with the same silent fallback for unlisted names.
        /// </summary>
        public void playDie(string name)
        {
            switch (name)
            {
                case "Bandit":
                    level.game.gameAudio.playSound("BanditHit");
                    break;
                case "MiniBoss":
                    level.game.gameAudio.playSound("BanditHit");
                    break;

                case "Spider":
                    level.game.gameAudio.playSound("SpiderHit");
                    break;

                case "Bird":
                    level.game.gameAudio.playSound("BirdHit");
                    break;

                case "Drone":
                    level.game.gameAudio.playSound("RobotDie");
                    break;

                case "BigRobot":
                    level.game.gameAudio.playSound("BigRobotDie");
                    break;

                case "Robot":
                    level.game.gameAudio.playSound("RobotDie");
                    break;

                case "Bug":
                    level.game.gameAudio.playSound("BugDie");
                    break;

                case "Dervish":
                    level.game.gameAudio.playSound("DervishDie");
                    break;

                case "Scorpion":
                    level.game.gameAudio.playSound("SpiderHit");
                    break;

                case "Drake":
                    level.game.gameAudio.playSound("DrakeDie");
                    break;

                case "Goblin":
                    level.game.gameAudio.playSound("GoblinDie");
                    break;

                case "Dragon":
                    level.game.gameAudio.playSound("DragonDie");
                    break;
            }
        }

        /// <summary>
        /// Attack sound by name, called once each time an attack is triggered.
        /// </summary>
        public void playAttack(string name)
        {
            switch (name)
            {
                case "Bandit":
                    level.game.gameAudio.playSound("BanditAttack");
                    break;

                case "MiniBoss":
                    level.game.gameAudio.playSound("BanditAttack");
                    break;

                case "Spider":
                    level.game.gameAudio.playSound("SpiderAttack");
                    break;

                case "Bird":
                    level.game.gameAudio.playSound("BirdAttack");
                    break;

                case "Drone":
                    level.game.gameAudio.playSound("RobotAttack");
                    break;

                case "BigRobot":
                    level.game.gameAudio.playSound("BigRobotAttack");
                    break;

                case "Robot":
                    level.game.gameAudio.playSound("RobotAttack");
                    break;

                case "Bug":
                    level.game.gameAudio.playSound("BugAttack");
                    break;

                case "Dervish":
                    level.game.gameAudio.playSound("DervishAttack");
                    break;

                case "Scorpion":
                    level.game.gameAudio.playSound("SpiderAttack");
                    break;

                case "Drake":
                    level.game.gameAudio.playSound("DrakeAttack");
                    break;

                case "Goblin":
                    level.game.gameAudio.playSound("GoblinAttack");
                    break;

                case "Dragon":
                    level.game.gameAudio.playSound("DragonAttack");
                    break;
            }
        }

        /// <summary>
        /// Draws the animated enemy.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // The animation is chosen at draw time from whatever accumulated in animList since the
            // last Update.
            this.UpdateAnimation(this.getSpriteAnimation());
            // Draw facing the way the enemy is moving.

            SpriteEffects flip = direction > 0 ? SpriteEffects.FlipHorizontally : SpriteEffects.None;

            // The flip uses the same test as ColorArray, so the drawn frame matches the pixel data
            // used by collisions.
            sprite.Draw(gameTime, spriteBatch, Position, flip);


        }
    }
}
