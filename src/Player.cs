/*
 * Simulates and draws the controllable player character. Each frame Update counts down a set of
 * TimeSpan timers, regenerates hit and power points, reads input through GetInput, moves the
 * player through ApplyPhysics, and then picks one animation for the body sprite and for the held
 * gun. Movement is built from several vectors: gravity, player push, two external forces and an
 * optional timed launch. These are summed, clamped and decayed every step, then resolved against
 * the level by Collision.HandleCollisions. Powers such as the jetpack, grapple, extra jumps, wall
 * jump and shields spend powerPoints, many of them only on frames where FastPowerTimer has just
 * been reset. The constructor must run LoadContent before Reset, because Reset plays the idle
 * animation and sets points from the experience level.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PlatformHack
{
    public class Player
    {
        #region field
        /// <summary>
        /// Its selected explore power and attack/defend power decide what the artifact button and
        /// the power button do in GetInput.
        /// </summary>
        public Inventory playerInventory;
        public PlayerPowers playerPowers;
        PlayerTextures playerTextures;

        private Animation idleAnimation;
        private Animation runAnimation;
        private Animation jumpAnimation;
        private Animation celebrateAnimation;
        private Animation dieAnimation;
        private Animation hitAnimation;
        private Animation swing1Animation;
        private Animation swing2Animation;
        private Animation swing3Animation;
        private Animation shootAnimation;
        private Animation runShootAnimation;
        private Animation jumpShootAnimation;
        private Animation jumpSwingAnimation;
        private Animation throwAnimation;
        private Animation dodgeRollAnimation;

        /// <summary>
        /// Plays the body animation, which Update replaces every frame by state priority; its
        /// Origin and current frame feed BoundingRectangle and ColorArray.
        /// </summary>
        public AnimationPlayer sprite;

        /// <summary>
        /// Aim taken from the raw horizontal and vertical input in GetInput; ShootGun replaces a
        /// zero aim with the facing direction and normalizes it.
        /// </summary>
        Vector2 shootDirection;
        /// <summary>
        /// Point at the gun's radius from position in the thumbstick direction, filled by
        /// getStickPosition and used as the base of the bullet start.
        /// </summary>
        Vector2 stickPosition;
        /// <summary>
        /// Extra velocity added in updateVelocities while LaunchTime is positive.
        /// </summary>
        Vector2 LaunchVector;

        /// <summary>
        /// Maximum hit points, derived from the experience level in SetPlayerHP; regeneration and
        /// healing keep hitPoints at or below it.
        /// </summary>
        public int TotalHitPoints;
        public int hitPoints;
        /// <summary>
        /// Maximum power points, level times 20. powerPoints can fall below zero because costs are
        /// subtracted without a floor, and each power tests powerPoints &gt; 0 before running.
        /// </summary>
        public int TotalPowerPoints;
        public int powerPoints;

        public Experience playerExperience;

        private HeldWeapon HeldRangedWep;

        // Level in which player is playing.
        private Level level;

        // Player's position and properties.
        private Vector2 position;
        /// <summary>
        /// Bottom edge from the previous collision pass, passed by reference to
        /// Collision.HandleCollisions.
        /// </summary>
        private float previousBottom;
        private Vector2 velocity;
        private float movement;
        private bool isOnGround;
        public bool IsAlive;

        /// <summary>
        /// Remaining melee swing. A new swing starts only when it is zero or below, and while it is
        /// positive Update shows a swing animation.
        /// </summary>
        private System.TimeSpan SwingTime = System.TimeSpan.Zero;

        /// <summary>
        /// Remaining hit stun, set to half a second by Hit. While it is above zero, further hits
        /// are ignored. While it is above 0.25 seconds, input is not read. Regeneration waits until
        /// it drops below zero.
        /// </summary>
        private System.TimeSpan hitTime = System.TimeSpan.Zero;

        /// <summary>
        /// Jump state shared by GetInput, JumpCheck, DoJump and DoWallJump. isJumping and
        /// wasJumping give press edges, jumpTimer counts down the current jump, and curNumJump
        /// counts jumps since the last ground or wall jump.
        /// </summary>
        public JumpStruct playerJumpStruct;

        /*Jetpack Variables*/
        private bool powerJumpPushed;
        private System.TimeSpan springTime = System.TimeSpan.Zero;  
        /// <summary>
        /// Repeats from FastPowerTime down to zero. Costs are charged only on frames where it
        /// equals the freshly reset value, so a held power pays once per cycle.
        /// </summary>
        private System.TimeSpan FastPowerTimer = System.TimeSpan.Zero;
        private float FastPowerTime = .1f;

        /*Grapple Variables*/
        public Grapple playerGrapple;
        private bool grapplePushed;
        private System.TimeSpan GrappleUseTimer = System.TimeSpan.Zero;

        /*Force Vectors*/
        Vector2 GravityVector;
        /// <summary>
        /// Each physics step rebuilds velocity as the sum of these four vectors. PlayerVector
        /// carries movement, jetpack and dodge pushes, and the grapple writes Force1Vector.
        /// </summary>
        Vector2 PlayerVector;
        Vector2 Force1Vector;
        Vector2 Force2Vector;

        /*Final velocity bonuses / timers*/
        public bool isDodging;
        /// <summary>
        /// Remaining dodge roll, 0.4 seconds from Dodge. A new dodge needs it below zero, and
        /// dodgeable hits are ignored until then.
        /// </summary>
        private System.TimeSpan dodgeTime = System.TimeSpan.Zero;

        private System.TimeSpan ThrowTime = System.TimeSpan.Zero;

        private System.TimeSpan ThrowDelayTime = System.TimeSpan.Zero;

        private System.TimeSpan regenTime = System.TimeSpan.Zero;

        /// <summary>
        /// Gun cooldown set from the weapon's swingTime. While it is positive, Update shows a
        /// shooting animation and the pistol will not fire again.
        /// </summary>
        private System.TimeSpan FireTime = System.TimeSpan.Zero;

        /// <summary>
        /// Set to two seconds by OnKilled; this class never counts it down.
        /// </summary>
        public System.TimeSpan DeathTimer = System.TimeSpan.Zero;

        /// <summary>
        /// While positive, LaunchVector is added to velocity; set by Launch.
        /// </summary>
        private System.TimeSpan LaunchTime = System.TimeSpan.Zero;

        public Boolean isAttackingGround;

        /// <summary>
        /// Collision box relative to the sprite's top-left corner, computed in LoadContent.
        /// </summary>
        private Rectangle localBounds;
        #endregion

        #region Properties
        /// <summary>
        /// FlipHorizontally means the player faces right; isFacingLeft, Dodge, ShootGun and
        /// getStickPosition all read it that way.
        /// </summary>
        public SpriteEffects flip = SpriteEffects.None;
        /// <summary>
        /// Gets the level that the player is currently in.
        /// </summary>
        public Level Level
        {
            get { return level; }
        }
        /// <summary>
        /// Gets or sets the player's position.
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }
        /// <summary>
        /// Gets the player's origin, the center of the bottom edge of the sprite.
        /// </summary>
        public Vector2 Origin
        {
            get { return sprite.Origin; }
        }

        public Vector2 Velocity
        {
            get { return velocity; }
            set { velocity = value; }
        }
        /// <summary>
        /// Gets whether or not the player's feet are on the ground.
        /// </summary>
        public bool IsOnGround
        {
            get { return isOnGround; }
        }

        public Rectangle BoundingRectangle
        {
            get
            {
                // The sprite's top-left is position minus origin, rounded to whole pixels, then
                // offset by localBounds. For example, position (200,300), origin (48,128) and
                // localBounds at (24,32) give left 176 and top 204.
                int left = (int)Math.Round(Position.X - sprite.Origin.X) + localBounds.X;
                int top = (int)Math.Round(Position.Y - sprite.Origin.Y) + localBounds.Y;

                return new Rectangle(left, top, localBounds.Width, localBounds.Height);
            }
        }

        public Color[] ColorArray
        {
            get
            {
                // Color data of the frame currently shown, as returned by the animation player's
                // getColorData.
                return sprite.getColorData(sprite.FrameIndex, false);
            }
        }

        #endregion

        #region Initialization
        public Player(Level level, Vector2 position, PlayerTextures playerTextures, Inventory inv, Experience exp, PlayerPowers powers)
        {
            this.level = level;
            this.playerTextures = playerTextures;
            // Both Switch calls below run once here, the same calls that Switch1Button and
            // Switch2Button trigger in GetInput.
            this.playerInventory = Inventory.copyInventory(inv);
            this.playerExperience = Experience.copyXP(exp);
            this.playerPowers = PlayerPowers.CopyPlayerPowers(powers);
            playerInventory.SwitchExplorePower(playerPowers);
            playerInventory.SwitchAttackDefendPower(playerPowers);
            HeldRangedWep = new HeldWeapon();
            // LoadContent must precede Reset, because Reset plays idleAnimation, which
            // LoadAnimation creates.
            LoadContent();
            Reset(position);
        }

        public void LoadContent()
        {
            LoadAnimation();

            // Calculate bounds within texture size.
            int width = (int)(idleAnimation.FrameWidth * 0.5);
            // The box is half the frame width, centred, with a height equal to the frame width,
            // aligned to the frame bottom. A 96x128 frame gives width 48, left 24, height 96 and
            // top 32.
            int left = (idleAnimation.FrameWidth - width) / 2;
            int height = idleAnimation.FrameWidth;
            int top = idleAnimation.FrameHeight - height;
            localBounds = new Rectangle(left, top, width, height);

            // Set intial sprite
            sprite.PlayAnimation(idleAnimation);

            //Initialize Player Variables
            playerJumpStruct = new JumpStruct();
            // Defaults are a 0.5-second jump and a single jump; GetInput raises totalNumJump when
            // jump powers are owned.
            playerJumpStruct.isJumping = false;
            playerJumpStruct.jumpTime = .5f;
            playerJumpStruct.totalNumJump = 1;

            playerGrapple = new Grapple(500, 2000);
            GravityVector = new Vector2();
            PlayerVector = new Vector2();
            Force1Vector = new Vector2();
            Force2Vector = new Vector2();
        }
        #endregion

        #region Content
        private void LoadAnimation()
        {
            // Looping animations use 0.1 seconds per frame, while die, hit and shoot play once.
            // The swing animations start at 0.05 seconds, but GetInput resets their frame time for
            // each swing.
            idleAnimation = new Animation(playerTextures.IdleTexture, 0.1f, true);
            runAnimation = new Animation(playerTextures.RunTexture, 0.1f, true);
            runShootAnimation = new Animation(playerTextures.RunShootTexture, 0.1f, true);
            jumpAnimation = new Animation(playerTextures.JumpTexture, 0.1f, true);
            celebrateAnimation = new Animation(playerTextures.CelebrateTexture, 0.1f, true);
            dieAnimation = new Animation(playerTextures.DieTexture, 0.1f, false);
            hitAnimation = new Animation(playerTextures.HitTexture, 0.1f, false);
            swing1Animation = new Animation(playerTextures.ShortSwing1Texture, 0.05f, true);
            shootAnimation = new Animation(playerTextures.ShootTexture, 0.1f, false);
            runShootAnimation = new Animation(playerTextures.RunShootTexture, 0.1f, true);
            jumpShootAnimation = new Animation(playerTextures.JumpShootTexture, 0.1f, true);
            jumpSwingAnimation = new Animation(playerTextures.JumpSwingTexture, 0.05f, true);
            dodgeRollAnimation = new Animation(playerTextures.DodgeRollTexture, 0.1f, true);

        }
        #endregion

        #region Update
        /// <summary>
        /// Restores a live player at the given spot with zero velocity, full hit and power points
        /// for the current level, and the idle animation.
        /// </summary>
        public void Reset(Vector2 position)
        {
            Position = position;
            Velocity = Vector2.Zero;
            IsAlive = true;
            SetPlayerHP();
            hitPoints = TotalHitPoints;
            powerPoints = TotalPowerPoints;
            
            sprite.PlayAnimation(idleAnimation);
        }

        public void SetPlayerHP()
        {
            // quadHealth wins over doubleHealth when both are set. At level 3 this gives 120, 60
            // or 30 hit points, and power points are always level times 20, here 60; powerPoints
            // itself is left unchanged.
            if (playerPowers.quadHealth)
            {
                TotalHitPoints = playerExperience.level * 40;
                hitPoints = TotalHitPoints;
            }
            else if (playerPowers.doubleHealth)
            {
                TotalHitPoints = playerExperience.level * 20;
                hitPoints = TotalHitPoints;
            }
            else
            {
                TotalHitPoints = playerExperience.level * 10;
                hitPoints = TotalHitPoints;
            }

            TotalPowerPoints = playerExperience.level * 20;
        }

        public void Update(GameTime gameTime)
        {
            //reduce hit timer
            hitTime = hitTime - gameTime.ElapsedGameTime;
            // Timers run down every frame without a floor, so they go negative after expiring;
            // several checks depend on the difference between < 0 and <= 0.
            dodgeTime = dodgeTime - gameTime.ElapsedGameTime;
            FireTime = FireTime - gameTime.ElapsedGameTime;
            SwingTime = SwingTime - gameTime.ElapsedGameTime;
            springTime = springTime - gameTime.ElapsedGameTime;
            LaunchTime = LaunchTime - gameTime.ElapsedGameTime;
            FastPowerTimer = FastPowerTimer - gameTime.ElapsedGameTime;
            // Regeneration is paused from a hit until hitTime has run out.
            if (hitTime < TimeSpan.Zero)
            {
                regenTime = regenTime - gameTime.ElapsedGameTime;
            }

            // The reset happens before GetInput and ApplyPhysics, so on this frame those methods
            // see FastPowerTimer equal to FastPowerTime and charge their costs. At a steady 60
            // frames per second this happens about every sixth frame.
            if (FastPowerTimer <= TimeSpan.Zero)
            {
                FastPowerTimer = TimeSpan.FromSeconds(FastPowerTime);
            }

            if (regenTime <= TimeSpan.Zero)
            {
                // Once per second this heals 5% of maximum HP and 10% of maximum PP, each at least
                // 1 point, capped at the maximum. Maxima of 40 HP and 60 PP give +2 and +6.
                int healHP = (int)Math.Round(MathHelper.Clamp(TotalHitPoints * .05f, 1, TotalHitPoints));
                int healPP = (int)Math.Round(MathHelper.Clamp(TotalPowerPoints * .1f, 1, TotalPowerPoints));
                hitPoints = (int)MathHelper.Clamp(hitPoints + healHP, 0, TotalHitPoints);
                powerPoints = (int)MathHelper.Clamp(powerPoints + healPP, 0, TotalPowerPoints);
                regenTime = TimeSpan.FromSeconds(1);
            }

            // prevent movement while hit is playing.
            if (hitTime <= TimeSpan.FromSeconds(.25))
            { 
                // Hit sets hitTime to 0.5 s, so input is skipped for the first quarter second of
                // stun. Flags from the last GetInput call, such as isDodging, grapplePushed and
                // powerJumpPushed, keep their values meanwhile. movement stays zero because it is
                // cleared each frame.
                GetInput();
            }

            // Physics runs every frame, even during stun, so launches and forces still move the
            // player.
            ApplyPhysics(gameTime);

            // Animation priority is dodge, hit, swing, shooting, grounded run or idle, then
            // airborne jump. A dead player on the ground matches no branch, so whatever animation
            // was set last keeps playing.
            if (dodgeTime > TimeSpan.Zero)
            {
                sprite.PlayAnimation(dodgeRollAnimation);
                HeldRangedWep.PlayAnimation(this, PlayerAnimType.None, null, false, false);
            }
            else if (hitTime > TimeSpan.Zero)
            {
                sprite.PlayAnimation(hitAnimation);
                HeldRangedWep.PlayAnimation(this, PlayerAnimType.None, null, false, false);
            }
            else if (SwingTime > TimeSpan.Zero)
            {
                // The air or ground swing is chosen by isAttackingGround, which is fixed when the
                // swing starts, not by the current ground state.
                if (isAttackingGround == false)
                {
                    sprite.PlayAnimation(jumpSwingAnimation);
                }
                else
                {
                    sprite.PlayAnimation(swing1Animation);
                }
                HeldRangedWep.PlayAnimation(this, PlayerAnimType.None, null, false, false);
            }
            else if (FireTime > TimeSpan.Zero)
            {
                if (isOnGround == false)
                {
                    sprite.PlayAnimation(jumpShootAnimation);
                }
                else if (movement == 0)
                {
                    sprite.PlayAnimation(shootAnimation);
                }
                else
                {
                    sprite.PlayAnimation(runShootAnimation);
                }

                // Only while shooting does the held gun receive the aim and the current ranged
                // weapon; every other branch hides it with PlayerAnimType.None.
                HeldRangedWep.shootDirection = shootDirection;
                HeldRangedWep.PlayAnimation(this, PlayerAnimType.Shoot, playerInventory.getWeapon(false, playerExperience.level), false, isFacingLeft());
            }
            else if (IsAlive && IsOnGround)
            {
                // The run animation shows once horizontal speed exceeds 0.02.
                if (Math.Abs(Velocity.X) - 0.02f > 0)
                {
                    sprite.PlayAnimation(runAnimation);
                    HeldRangedWep.PlayAnimation(this, PlayerAnimType.None, null, false, false);
                }
                else
                {
                    sprite.PlayAnimation(idleAnimation);
                    HeldRangedWep.PlayAnimation(this, PlayerAnimType.None, null, false, false);
                }
            }
            else if (isOnGround == false)
            {
                sprite.PlayAnimation(jumpAnimation);
                HeldRangedWep.PlayAnimation(this, PlayerAnimType.None, null, false, false);
            }

            // Clear input.
            movement = 0.0f;
        }

        /// <summary>
        /// Handles input: movement, aiming, power switching, jumping, dodging, powers and attacks.
        /// </summary>
        private void GetInput()
        {
            // Move the player
            movement = level.game.gameInput.HMovement;
            // Aim uses the raw axes, before the 0.5 dead zone below is applied to movement.
            float HShootMovement = level.game.gameInput.HMovement;
            float VShootMovement = level.game.gameInput.VMovement;
            this.shootDirection = new Vector2(HShootMovement, VShootMovement);

            if (level.game.gameInput.Switch1Button.isNewPress)
            {
                playerInventory.SwitchAttackDefendPower(playerPowers);
            }
            if (level.game.gameInput.Switch2Button.isNewPress)
            {
                playerInventory.SwitchExplorePower(playerPowers);
            }
            // The artifact button drives only the selected explore power; the other flag keeps its
            // last value.
            if (playerInventory.explorePowerSelected == ExplorePower.Grapple)
            {
                grapplePushed = level.game.gameInput.ArtifactButton.isPressed;
            }
            if (playerInventory.explorePowerSelected == ExplorePower.PowerJump)
            {
                powerJumpPushed = level.game.gameInput.ArtifactButton.isPressed;
            }

            // Ignore small horizontal input.
            if (Math.Abs(movement) < 0.5f)
                movement = 0.0f;

            // Facing direction checking.
            if (movement > 0)
                flip = SpriteEffects.FlipHorizontally;
            else if (movement < 0)
                flip = SpriteEffects.None;


            // Jump powers only raise totalNumJump. tripleJump is checked second, so it wins, and
            // nothing here lowers the count again.
            if (this.playerPowers.doubleJump)
            {
                this.playerJumpStruct.totalNumJump = 2;
            }
            if (this.playerPowers.tripleJump)
            {
                this.playerJumpStruct.totalNumJump = 3;
            }

            // wasJumping holds last frame's button state, so JumpCheck and DoWallJump can detect a
            // new press.
            this.playerJumpStruct.wasJumping = this.playerJumpStruct.isJumping;
            this.playerJumpStruct.isJumping = level.game.gameInput.JumpButton.isPressed;

            isDodging = level.game.gameInput.DodgeButton.isPressed;

            // While the power button is held with points left, the selected shield or beam is
            // activated every frame. The 15-point cost and the Shield sound come once per
            // FastPowerTimer cycle. Releasing the button or running out of points deactivates both
            // kinds.
            if (level.game.gameInput.PowerButton.isPressed && powerPoints > 0)
            {
                if (playerInventory.attackPowerSelected == AttackDefendPower.Shield)
                {
                    level.activateDefendPower(1);
                }
                else if (playerInventory.attackPowerSelected == AttackDefendPower.SuperShield)
                {
                    level.activateDefendPower(2);
                }
                else if (playerInventory.attackPowerSelected == AttackDefendPower.DamageShield)
                {
                    level.activateDefendPower(3);
                }

                if (playerInventory.attackPowerSelected == AttackDefendPower.SpreadBeam)
                {
                    level.activateAttackPower(this.shootDirection, true);
                }
                else if (playerInventory.attackPowerSelected == AttackDefendPower.PowerBeam)
                {
                    level.activateAttackPower(this.shootDirection, false);
                }

                if (playerInventory.attackPowerSelected != AttackDefendPower.None)
                {   
                    if (FastPowerTimer == TimeSpan.FromSeconds(FastPowerTime))
                    {
                        level.game.gameAudio.playSound("Shield");
                        powerPoints -= 15;
                    }
                }
            }
            else
            {
                level.deactivateAttackPower();
                level.deactivateDefendPower();
            }
           
            // Attacks need no dodge and no hit stun. The gun is checked first, so holding both
            // buttons only shoots.
            if (!isDodging && hitTime <= TimeSpan.Zero)
            {
                if (level.game.gameInput.Attack1Button.isPressed && playerInventory.Gun == true)
                {
                    ShootGun();
                }
                else if (level.game.gameInput.Attack2Button.isPressed && playerInventory.Sword == true)
                { 
                    if (SwingTime <= TimeSpan.Zero)
                    {
                        level.game.gameAudio.playSound("SwordWhoosh");
                        WeaponData meleeWep = playerInventory.getWeapon(true, playerExperience.level);

                        // powerSword doubles the damage on the WeaponData returned by getWeapon
                        // before it is passed to spawnMelee.
                        if (playerPowers.powerSword)
                        {
                            meleeWep.damage = meleeWep.damage * 2;
                        }

                        level.spawnMelee(meleeWep, 1);
                        // Each frame lasts a quarter of the swing time, so four frames fill one
                        // swing; a swingTime of 0.4 gives 0.1 s frames.
                        swing1Animation.FrameTime = meleeWep.swingTime / 4;
                        jumpSwingAnimation.FrameTime = meleeWep.swingTime / 4;
                        SwingTime = System.TimeSpan.FromSeconds(meleeWep.swingTime);
                        if (isOnGround)
                            isAttackingGround = true;
                        else
                            isAttackingGround = false;
                    }
                }
            }
        }

        /// <summary>
        /// Chooses one of three motion modes each frame: jetpack while its button is held with
        /// points left; grapple when airborne and DoGrapple reports it active; otherwise walking,
        /// jumping and dodging. All modes end with the same collision pass.
        /// </summary>
        public void ApplyPhysics(GameTime gameTime)
        {
            float elapsed = (float)(gameTime.ElapsedGameTime.TotalSeconds);
            Vector2 previousPosition = Position;

            //Normal Acceleration components
            if (powerJumpPushed && powerPoints > 0)
            {
                // Gravity is off while the jetpack runs and stays zero until setGravity runs again
                // in the normal mode.
                GravityVector = new Vector2(0, 0);
                PlayerVector = PlayerVector + DoJetPack();
                PlayerVector.X = PlayerVector.X + MathHelper.Clamp(movement * GameConstants.MoveAcceleration * elapsed, -GameConstants.MaxMoveSpeed, GameConstants.MaxMoveSpeed);
                updateVelocities();
                updatePosition(elapsed);
            }
            else if (powerPoints > 0 && isOnGround == false && playerGrapple.DoGrapple(grapplePushed, gameTime, ref position, ref Force1Vector, ref velocity, level, flip))
            {
                // DoGrapple received position, Force1Vector and velocity by reference and moves
                // the player itself, so this branch calls neither updateVelocities nor
                // updatePosition. The grapple costs one point per FastPowerTimer cycle.
                if (FastPowerTimer == TimeSpan.FromSeconds(FastPowerTime))
                {
                    this.powerPoints--;
                }

                // If the grapple pulled the box into solid tiles, the grapple is reset and its
                // FireTimer is set to 0.1 s.
                if (Collision.CheckCollision(this.level, BoundingRectangle, position))
                {
                    playerGrapple.playerGrappleStruct.FireTimer = System.TimeSpan.FromSeconds(.1);
                    playerGrapple.resetGrapple(position);
                }
            }
            else
            {
                // A dodge can start only after the previous one has ended, that is, once dodgeTime
                // is below zero.
                if (isDodging == true && dodgeTime < TimeSpan.Zero)
                {
                    Dodge();
                }
                // Letting go of the grapple button resets the grapple to the player's position.
                if (grapplePushed == false)
                {
                    GrappleUseTimer = GrappleUseTimer - gameTime.ElapsedGameTime;
                    playerGrapple.resetGrapple(position);
                }
                setGravity(elapsed);
                // Order matters here. Gravity builds on last frame's velocity, then the wall jump
                // pushes through Launch and returns zero. DoJump's result then replaces
                // PlayerVector.Y, so vertical player push exists only during a jump.
                PlayerVector = PlayerVector + DoWallJump(PlayerVector.Y, gameTime);
                PlayerVector.Y = DoJump(PlayerVector.Y, gameTime);
                PlayerVector.X = PlayerVector.X + MathHelper.Clamp(movement * GameConstants.MoveAcceleration * elapsed, -GameConstants.MaxMoveSpeed, GameConstants.MaxMoveSpeed);
                updateVelocities();
                updatePosition(elapsed);
            }
            
            bool ignoredFlag = false;
            // HandleCollisions corrects position and isOnGround; the three trailing flags are
            // discarded, so one variable serves them all.
            Collision.HandleCollisions(level, BoundingRectangle, ref position, ref previousBottom, ref isOnGround, ref ignoredFlag, ref ignoredFlag, ref ignoredFlag);
            
            // If the collision stopped us from moving, reset the velocity to zero.
            if (Position.X == previousPosition.X)
                velocity.X = 0;
            // Rounding in updatePosition also triggers these checks: a step under half a pixel
            // leaves the coordinate unchanged, and that axis's velocity is zeroed just as for a
            // collision.
            if (Position.Y == previousPosition.Y)
                velocity.Y = 0;
        }
        
        /// <summary>
        /// Returns the push added to PlayerVector. From the ground this is -2000 upward, which
        /// updateVelocities clamps to -700. In the air it is a point 20% of the way from the
        /// current vertical velocity to -750, so from 0 it is -150. It costs 15 points once per
        /// FastPowerTimer cycle.
        /// </summary>
        private Vector2 DoJetPack()
        {
            if (FastPowerTimer == TimeSpan.FromSeconds(FastPowerTime))
            {
                level.game.gameAudio.playSound("Beam2");
                powerPoints = powerPoints - 15;
            }
            if (isOnGround == true)
            {
                return new Vector2(0, -2000);
            }
            else
            {
                level.Particles.spawnPowerParticles(position, 10);
                return new Vector2(0, MathHelper.Lerp(velocity.Y, -750, .2f) );
            }
        }

        /// <summary>
        /// On a fresh jump press with wallJump owned and points left, touching side 1 while holding
        /// left, or side 2 while holding right, launches the player away for 0.2 s at a cost of 10
        /// points. Setting wasJumping and jumpTimer makes the later JumpCheck in the same step take
        /// the held-jump branch, so no extra jump is spent and the sound plays once. curNumJump
        /// returns to 1.
        /// </summary>
        private Vector2 DoWallJump(float VelocityY, GameTime gametime)
        {
            if (playerPowers.wallJump && powerPoints > 0)
            {
                if (playerJumpStruct.isJumping == true && !playerJumpStruct.wasJumping)
                {
                    if (Collision.CheckWallCollision(this.Level, this.BoundingRectangle, this.Position, 1) && movement < -.1)
                    {
                        this.playerJumpStruct.curNumJump = 1;
                        this.playerJumpStruct.wasJumping = true;
                        playerJumpStruct.jumpTimer = System.TimeSpan.FromSeconds(playerJumpStruct.jumpTime);
                        level.game.gameAudio.playSound("PlayerJump");
                        Launch(new Vector2(1000, -100), .2f);
                        powerPoints = powerPoints - 10;
                        level.Particles.spawnPowerParticles(this.Position, 5);
                        return new Vector2(0,0);
                    }
                    else if (Collision.CheckWallCollision(this.Level, this.BoundingRectangle, this.Position, 2) && movement > .1)
                    {
                        this.playerJumpStruct.curNumJump = 1;
                        this.playerJumpStruct.wasJumping = true;
                        playerJumpStruct.jumpTimer = System.TimeSpan.FromSeconds(playerJumpStruct.jumpTime);
                        level.game.gameAudio.playSound("PlayerJump");
                        Launch(new Vector2(-1000, -100), .2f);
                        powerPoints = powerPoints - 10;
                        level.Particles.spawnPowerParticles(this.Position, 5);
                        return new Vector2(0, 0);
                    }
                    else
                    {
                        return new Vector2(0, 0);
                    }

                }
                else
                    return new Vector2(0, 0);
            }
            else
                return new Vector2(0,0);

            
        }

        /// <summary>
        /// Single-velocity variant of the physics step. Acceleration and gravity are added to
        /// velocity directly, and horizontal speed is damped by ground or air drag and clamped to
        /// MaxMoveSpeed. The force vectors, launch and powers take no part.
        /// </summary>
        public void ApplyPhysics2(GameTime gameTime)
        {
            float elapsed = (float)(gameTime.ElapsedGameTime.TotalSeconds);
            Vector2 previousPosition = Position;
            //Normal Acceleration Components
            velocity.X += movement * GameConstants.MoveAcceleration * elapsed;
            velocity.Y = MathHelper.Clamp(velocity.Y + GameConstants.GravityAcceleration * elapsed, -GameConstants.MaxFallSpeed, GameConstants.MaxFallSpeed);
            velocity.Y = DoJump(velocity.Y, gameTime);
            
            // Apply pseudo-drag horizontally.
            if (IsOnGround)
                velocity.X *= GameConstants.GroundDragFactor;
            else
                velocity.X *= GameConstants.AirDragFactor;
            
            // Prevent the player from running faster than his top speed.            
            velocity.X = MathHelper.Clamp(velocity.X, -GameConstants.MaxMoveSpeed, GameConstants.MaxMoveSpeed);

            // Apply velocity.
            Position += velocity * elapsed;
            // Positions are rounded to whole pixels, as in updatePosition.
            Position = new Vector2((float)Math.Round(Position.X), (float)Math.Round(Position.Y));
            
            // Perform further collisions with the new bounds.
            bool ignoredFlag = false;
            Collision.HandleCollisions(level, BoundingRectangle, ref position, ref previousBottom, ref isOnGround, ref ignoredFlag, ref ignoredFlag, ref ignoredFlag);
            //If the collision stopped us from moving, reset the velocity to zero.
            if (Position.X == previousPosition.X)
                velocity.X = 0;
            if (Position.Y == previousPosition.Y)
                velocity.Y = 0;
        }
        #endregion

        #region Physics
        /// <summary>
        /// Gravity accumulates on last frame's final vertical velocity, clamped to ±MaxFallSpeed,
        /// so jump or launch speed carries into it.
        /// </summary>
        private void setGravity(float elapsed)
        {
            GravityVector.Y = MathHelper.Clamp(velocity.Y + GameConstants.GravityAcceleration * elapsed, -GameConstants.MaxFallSpeed, GameConstants.MaxFallSpeed); 
        }

        private void updateVelocities()
        {
            // Velocity is rebuilt from scratch. The components are read before the decay below, so
            // a fresh push counts in full once.
            velocity = GravityVector + PlayerVector + Force1Vector + Force2Vector; 
            
            if (LaunchTime > TimeSpan.Zero)
            {
                velocity = velocity + LaunchVector;
            }

            // Both axes are capped at 700. Ignoring movement, a 2000 dodge push decays 2000, 1400,
            // 980, 686 on successive frames, so the player moves at the cap for three frames.
            velocity.X = MathHelper.Clamp(velocity.X, -700, 700);
            velocity.Y = MathHelper.Clamp(velocity.Y, -700, 700);

            PlayerVector = PlayerVector * 0.7f;
            Force1Vector = Force1Vector * 0.55f;
            Force2Vector = Force2Vector * 0.55f;
        }

        private void updatePosition(float elapsed)
        {
            // An explicit Euler step rounded to whole pixels; 300 px/s over 1/60 s moves 5 pixels.
            Position = Position + (velocity * elapsed);
            Position = new Vector2((float)Math.Round(Position.X), (float)Math.Round(Position.Y));
        }
        #endregion

        #region Jump
        /// <summary>
        /// Decides whether jump velocity applies this frame. A new press on the ground starts jump
        /// 1. A new press in the air starts an extra jump only if curNumJump stays within
        /// totalNumJump and points remain, costing 10. Holding the button continues until jumpTimer
        /// drops below zero. With totalNumJump 2, a ground jump and one air jump succeed, and a
        /// third press fails.
        /// </summary>
        public bool JumpCheck(GameTime GT, bool IsOnGround)
        {
            if (playerJumpStruct.isJumping == true)
            {
                if (playerJumpStruct.wasJumping == false && IsOnGround == true)
                {
                    //Jump normally
                    playerJumpStruct.curNumJump = 1;
                    playerJumpStruct.jumpTimer = System.TimeSpan.FromSeconds(playerJumpStruct.jumpTime);
                    return true;
                }
                else if (playerJumpStruct.wasJumping == false)
                {
                    //start extended jump
                    playerJumpStruct.curNumJump++;
                    playerJumpStruct.jumpTimer = System.TimeSpan.FromSeconds(playerJumpStruct.jumpTime);
                    // A refused extra jump still increments curNumJump but zeroes the timer, so
                    // holding the button afterwards yields nothing.
                    if (playerJumpStruct.curNumJump > playerJumpStruct.totalNumJump || powerPoints <= 0)
                    {
                        this.playerJumpStruct.jumpTimer = new TimeSpan(0);
                        return false;
                    }
                    else
                    {
                        powerPoints = powerPoints - 10;
                        level.Particles.spawnPowerParticles(this.Position, 5);
                        return true;
                    }
                }
                else
                {
                    playerJumpStruct.jumpTimer = playerJumpStruct.jumpTimer - GT.ElapsedGameTime;
                    if (playerJumpStruct.jumpTimer < TimeSpan.Zero)
                    {
                        return false;
                    }
                    else
                        return true;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the vertical jump velocity, or zero when no jump applies; the argument is
        /// ignored. The value starts at JumpLaunchVelocity and drops with factor 1 -
        /// (t/jumpTime)^0.14, giving about 0.42 at t = 0.01 s of a 0.5 s jump and about 0.09 at
        /// 0.25 s.
        /// </summary>
        private float DoJump(float VelocityY, GameTime gametime)
        {
            VelocityY = 0; 
            if (JumpCheck(gametime, this.IsOnGround))
            {
                                // The jump sound plays only on the frame the timer was just set to
                                // the full jump time.
                                if (this.IsOnGround || playerJumpStruct.jumpTimer > TimeSpan.Zero)
                    {
                        if (playerJumpStruct.jumpTimer.TotalSeconds == playerJumpStruct.jumpTime)
                        {   
                            level.game.gameAudio.playSound("PlayerJump");
                        }
                    }
                
                //Apply Normal Jump
                if (TimeSpan.Zero < playerJumpStruct.jumpTimer && playerJumpStruct.jumpTimer <= System.TimeSpan.FromSeconds(playerJumpStruct.jumpTime))
                {
                    GravityVector.Y = 0;
                    VelocityY = GameConstants.JumpLaunchVelocity * (1.0f - (float)Math.Pow((playerJumpStruct.jumpTime - playerJumpStruct.jumpTimer.TotalSeconds) / playerJumpStruct.jumpTime, .14));
                }
            }
            return VelocityY;
        }

        /// <summary>
        /// Variant that counts jumpTime upward as elapsed time and scales velocity by
        /// jumpTime/MaxJumpTime. It resets to zero once past MaxJumpTime or when the button is
        /// released, and it updates wasJumping itself.
        /// </summary>
        private float DoJump2(float velocityY, GameTime gameTime)
        {
            velocityY = 0;
            if (playerJumpStruct.isJumping)
            {
                if ((!playerJumpStruct.wasJumping && IsOnGround) || playerJumpStruct.jumpTime > 0.0f)
                {
                    if(playerJumpStruct.jumpTime == 0.0f)
                    {
                    }
                    playerJumpStruct.jumpTime += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    sprite.PlayAnimation(jumpAnimation);
                }
                
                //Apply Normal Jump
                if (0.0f < playerJumpStruct.jumpTime && playerJumpStruct.jumpTime <= GameConstants.MaxJumpTime)
                {
                    GravityVector.Y = 0;
                    velocityY = GameConstants.JumpLaunchVelocity * (1.0f - (float)Math.Pow(playerJumpStruct.jumpTime / GameConstants.MaxJumpTime, .14));
                }
                else
                {
                    playerJumpStruct.jumpTime = 0.0f;
                }
            }
            else
            {
                playerJumpStruct.jumpTime = 0.0f;
            }
            playerJumpStruct.wasJumping = playerJumpStruct.isJumping;

            return velocityY;
        }
        #endregion

        #region Effects
        /// <summary>
        /// Clears melee, attack and defend powers and the held gun, then plays death feedback and
        /// starts DeathTimer at two seconds. IsAlive false stops the grounded run and idle
        /// animations in Update.
        /// </summary>
        public void OnKilled()
        {
            IsAlive = false;

            this.Level.DespawnMelee();
            this.Level.deactivateAttackPower();
            this.Level.deactivateDefendPower();
            HeldRangedWep.PlayAnimation(this, PlayerAnimType.None, null, false, false);
            
            sprite.PlayAnimation(dieAnimation);
            level.game.gameAudio.playSound("PlayerKilled");
            level.game.DisplayFadePopup("You Died!", 2);
            level.game.rumble.Rumble_Killed(level.game.gameInput.gamePlayerIndex);
            DeathTimer = System.TimeSpan.FromSeconds(2);
        }

        /// <summary>
        /// Melee is despawned on every call, even when the hit is ignored. Dodgeable damage is
        /// ignored while dodgeTime is zero or more, and all damage is ignored during the
        /// half-second hitTime that a landed hit starts. Reaching zero or fewer hit points calls
        /// OnKilled.
        /// </summary>
        public void Hit(GameTime gt, int damage, bool dodgeable)
        {
            this.Level.DespawnMelee();
            if (dodgeTime < TimeSpan.Zero || !dodgeable)
            {
                if (hitTime <= TimeSpan.Zero)
                {
                    level.game.gameAudio.playSound("PlayerHit");
                    level.game.rumble.Rumble_Hit(level.game.gameInput.gamePlayerIndex);
                    hitPoints -= damage;
                    hitTime = System.TimeSpan.FromSeconds(.5);
                    if (hitPoints > 0)
                    {
                    }
                    else
                    {
                        OnKilled();
                    }
                }
            }
        }

        /// <summary>
        /// Pushes 2000 along PlayerVector.X in the facing direction (right when flipped) for the
        /// 0.4 s roll; updateVelocities caps and decays the push.
        /// </summary>
        private void Dodge()
        {
            this.Level.DespawnMelee();
            dodgeTime = System.TimeSpan.FromSeconds(.4);
            level.game.gameAudio.playSound("PlayerDodge");
            if (flip == SpriteEffects.FlipHorizontally)
            {
                PlayerVector = PlayerVector + new Vector2(2000, 0);
            }
            else
            {
                PlayerVector = PlayerVector + new Vector2(-2000, 0);
            }
        }

        //Launches player in a specific direction for a specific time (not affected by movement)
        public void Launch(Vector2 vector, float launchTime)
        {
            // A new launch replaces any launch in progress. Its vector is added in full to
            // velocity every step until LaunchTime runs out, before the ±700 cap.
            LaunchTime = System.TimeSpan.FromSeconds(launchTime);
            LaunchVector = vector;
        }

        /// <summary>
        /// Removes melee and shows idle; timers and the held gun are left as they are.
        /// </summary>
        public void StartScript()
        {
            this.Level.DespawnMelee();
            sprite.PlayAnimation(idleAnimation);
        }

        /// <summary>
        /// Every pickup plays the celebrate animation and hides the gun. Equipment goes to the
        /// inventory, a health potion refills hit points, treasure is credited to the current level
        /// index, and a mana potion changes nothing here.
        /// </summary>
        public void GetItem(ItemTypes item)
        {
            this.Level.DespawnMelee();
            sprite.PlayAnimation(celebrateAnimation);
            HeldRangedWep.PlayAnimation(this, PlayerAnimType.None, null, false, false);
            switch (item)
            {
                case ItemTypes.JumpBoots:
                case ItemTypes.StickyBoots:
                case ItemTypes.GrappleHook:
                case ItemTypes.SwordPowerup:
                case ItemTypes.GunPowerup:
                    playerInventory.addItem(item);
                    break;
                case ItemTypes.HealthPotion:
                    hitPoints = TotalHitPoints;
                    break;
                case ItemTypes.ManaPotion:
                    break;
                case ItemTypes.Treasure:
                    playerInventory.getTreasureChest(this.level.game.levelIndex);
                    break;
            }
        }

        /// <summary>
        /// On a level-up the maxima are recomputed and hit points refilled; powerPoints keeps its
        /// current value although TotalPowerPoints rises.
        /// </summary>
        public void getXP(int xp)
        {
            if ( playerExperience.getXP(xp) == true )
            {
                level.game.gameAudio.playSound("Levelup");
                level.game.DisplayFadePopup("Level Up!", 2);
                SetPlayerHP();
                hitPoints = TotalHitPoints;
            }
        }

        /// <summary>
        /// Heals a percentage of maximum HP: 25 with a maximum of 80 heals 20, capped at the
        /// maximum.
        /// </summary>
        public void getHeal(int xp)
        {
            hitPoints += (int)Math.Round(TotalHitPoints * (xp / 100f));
            if (hitPoints > TotalHitPoints)
                hitPoints = TotalHitPoints;
        }

        /// <summary>
        /// Fires the current ranged weapon. The aim falls back to the facing direction and is then
        /// normalized. The bullet starts at stickPosition shifted down by the offset's Y.
        /// </summary>
        public void ShootGun()
        {
            //if no shootDirection, shoot forward
            if (shootDirection.X == 0 && shootDirection.Y == 0)
            {
                if (flip.CompareTo(SpriteEffects.FlipHorizontally) == 0)
                {
                    shootDirection = new Vector2(1,0);
                }
                else
                {
                    shootDirection = new Vector2(-1,0);
                }
            }
            shootDirection.Normalize();

            HeldRangedWep.setRotateCurve(getHeldGunCurve());

            //Set Initial Position of gun
            Vector2 shootOffset = getShootOffset();
            getStickPosition((int)shootOffset.X);
            
            Vector2 bulletPosition = new Vector2(stickPosition.X, stickPosition.Y + shootOffset.Y);

            #region WeaponTypes
            WeaponData wepData = playerInventory.getWeapon(false, playerExperience.level);

            // fastGun cuts the cooldown to a third, so 0.3 s becomes 0.1 s.
            if (playerPowers.fastGun)
            {
                wepData.swingTime = wepData.swingTime / 3;
            }
            if (wepData != null)
            {
                switch (wepData.wepType)
                {
                    
                    // Only pistols fire here, at most once per FireTime; other weapon types do
                    // nothing in this method. spreadGun adds two more bullets rotated by
                    // ±0.2617994 radians, which is 15 degrees.
                    case WeaponTypes.pistol:
                        if (FireTime <= TimeSpan.Zero)
                        {
                            FireTime = System.TimeSpan.FromSeconds(wepData.swingTime);
                            level.spawnBullet(bulletPosition, shootDirection, wepData, true, BulletTypes.player);
                            if (playerPowers.spreadGun)
                            {
                                level.spawnBullet(bulletPosition, Helper.getRotatedSlope(shootDirection, 0.2617994f), wepData, true, BulletTypes.player);
                                level.spawnBullet(bulletPosition, Helper.getRotatedSlope(shootDirection, -0.2617994f), wepData, true, BulletTypes.player);
                            }
                            this.Level.game.gameAudio.playSound("GunShot");
                        }
                        break;
                    default:
                        break;
                        
                }
            }
            #endregion
        }
        /// <summary>
        /// Returns the gun rotation in degrees (57.29578 is 180/π). A leftward aim is mirrored to
        /// the right so the angle stays within ±90, and the sign flips because screen Y points
        /// down. An aim of (0.707, -0.707), up and to the right, gives atan2 -45 degrees and
        /// returns 45.
        /// </summary>
        private float getHeldGunCurve()
        {
            float degrees;
            if (shootDirection.X < 0)
            {
                degrees = (float)Math.Atan2(shootDirection.Y, shootDirection.X * -1);
            }
            else
            {
                degrees = (float)Math.Atan2(shootDirection.Y, shootDirection.X);
            }

            degrees = 57.29578f * degrees * -1;

            return degrees;
        }

        /// <summary>
        /// Using the left thumbstick as aiming for gun direction, sets the stick position
        /// at the given radius from the player, used as the offset for the current gun type.
        /// </summary>
        /// <param name="radius">Distance from the player's position.</param>
        private void getStickPosition(int radius)
        {
            // Reads the left thumbstick directly. A centred stick gives atan2(0,0) = 0, so when
            // not facing right the angle becomes π. Y is negated because stick up is positive
            // while screen up is negative. With a pistol radius of 66 and a centred stick while
            // facing left, stickPosition is position + (-66, 0).
            Vector2 aim = level.game.gameInput.currentGamePadState.ThumbSticks.Left;
            float movementAngle = (float)Math.Atan2(aim.Y, aim.X);
            if (movementAngle == 0 && flip != SpriteEffects.FlipHorizontally)
            {
                movementAngle = MathHelper.Pi;
            }
            stickPosition = new Vector2((float)(position.X + radius * Math.Cos(movementAngle)), (float)(position.Y + radius * Math.Sin(movementAngle) * -1)); 
        }
		
        /// <summary>
        /// Per weapon type, X is the radius from position and Y the vertical shift of the bullet
        /// start; without a weapon both are zero.
        /// </summary>
        private Vector2 getShootOffset()
        {
            Vector2 shootOffset = new Vector2(0,0);

            WeaponData wepData = playerInventory.getWeapon(false, playerExperience.level);
            if (wepData != null)
            {
                switch (wepData.wepType)
                {
                        
                    case WeaponTypes.pistol:
                        shootOffset = new Vector2(66, -85);
                        break;
                    case WeaponTypes.auto:
                        shootOffset = new Vector2(90, -65);
                        break;
                    case WeaponTypes.shotgun:
                        shootOffset = new Vector2(90, -60);
                        break;
                    default:
                        shootOffset = new Vector2(50,0);
                        break;
                        
                }
            }

            return shootOffset;
        }

        /// <summary>
        /// Unflipped sprites face left, so only FlipHorizontally counts as facing right.
        /// </summary>
        private bool isFacingLeft()
        {
            if (this.flip == SpriteEffects.FlipHorizontally)
                return false;
            else
                return true;
        }
        #endregion

        #region Draw
        /// <summary>
        /// Draws the body, then the held gun over it. While airborne with the grapple button held
        /// and points left, it also draws a 4-pixel line from 25 pixels above position to the
        /// grapple point.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            sprite.Draw(gameTime, spriteBatch, Position, flip);
            DrawHeldWeapons(gameTime, spriteBatch);

            if (isOnGround == false && grapplePushed && powerPoints > 0)
            {
                DrawPrimitives.drawLine2(position + new Vector2(0, -25), playerGrapple.playerGrappleStruct.position, 4, level, Color.DeepSkyBlue, spriteBatch);
            }
        }

        private void DrawHeldWeapons(GameTime gameTime, SpriteBatch spriteBatch)
        {
            HeldRangedWep.Draw(gameTime, spriteBatch);
        }
        #endregion
    }
}
