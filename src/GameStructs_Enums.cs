/*
 * Declares the value types, enums and tuning constants shared across the game. They cover grapple
 * state, exit tiles, fonts, texture and animation sets, enemy behaviour, powers, bosses, worlds
 * and items, plus static movement and display constants. The structs are value types, so assigning
 * one copies every field, and editing the copy leaves the original unchanged.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
	/// <summary>
	/// HOUSES ALL THE STRUCTS/ENUMS OF THE GAME
	/// </summary>

        #region Structures/Global Pointers
	public struct GrappleStruct
	{
		/// <summary>
		/// Grapple state is held by value. Its TimeSpan timers start at zero and its vectors at (0,
		/// 0) until set, and separate SwingCurveStruct values hold the swing curve and the launch
		/// curve.
		/// </summary>
		public int mode;
        public SwingCurveStruct swingCurve;
        public SwingCurveStruct launchCurve;
        public float dist;
        public Vector2 position;
        public TimeSpan GrappleTimer;
        public TimeSpan LaunchTimer;
        public Vector2 launchVector;

        public Vector2 FireVector;
        public float RopeLength;
        public float fireSpeed;
        public Vector2 aimVector;
        public TimeSpan FireTimer;
	}

    /// <summary>
    /// Links a tile position, given as the integer coordinates of a Point, to a level index and the
    /// texture drawn for it.
    /// </summary>
    public struct ExitTile
    {
        public Point exitPoint;
        public int levelIndex;
        public Texture2D texture;
    }
    /// <summary>
    /// An unset enum field holds 0, so each enum's first member is its default: Fireworks here, and
    /// Idle and Static for the enemy enums below.
    /// </summary>
    public enum EffectType
    {
        Fireworks,
        Fire
    }
    public enum EnemyAnimType
    {
        Idle,
        Run,
        Attack,
        Shoot,
        Throw,
        Hit,
        Dying
    }
    public enum EnemyMoveType
    {
        Static,
        Pace,
        Chase,
        Defender,
        Flying,
        FlyingLOS,
        Jumper,
        Seeker,
        Fly,
        NPC
    }
    /// <summary>
    /// None comes last, so an unassigned attack type reads as Touch, not None.
    /// </summary>
    public enum EnemyAttackType
    {
        Touch,
        Melee,
        RangedBullet,
        RangedThrown,
        FireBrath,
        Missile,
        Lazer,
        Spell,
        PoisonDart,
        None
    }
    /// <summary>
    /// An unset GameState means Play.
    /// </summary>
    public enum GameState
    {
        Play,
        Menu,
        Story,
        GameOver
    }
    /// <summary>
    /// None is first in both power enums, so unset power fields mean no power.
    /// </summary>
    public enum ExplorePower
    {
        None,
        Grapple,
        PowerJump,
    }
    public enum AttackDefendPower
    {
        None,
        Shield,
        SuperShield,
        DamageShield,
        PowerBeam,
        SpreadBeam
    }
        /// <summary>
        /// None is last here too, so the default value is LeftSmallWall.
        /// </summary>
        public enum EdgeCollisionType
        {
            LeftSmallWall,
            LeftBigWall,
            LeftSmallLedge,
            LeftBigLedge,
            RightSmallWall,
            RightBigWall,
            RightSmallLedge,
            RightBigLedge,
            None
        }

        /// <summary>
        /// MiniBoss fires its shots with the enemy member.
        /// </summary>
        public enum BulletTypes
        {
            player,
            enemy,
            lazer,
            dart,
        }
        public enum BeamType
        {
            Shot,
            Grow,
            OriginGrow
        }

        /// <summary>
        /// MiniBoss reports its own death to KillBoss as Bandit.
        /// </summary>
        public enum BossType
        {
            Bandit,
            Spider,
            Dragon,
            Mummy,
            Robot
        }

        public struct GameFonts
        {
            public SpriteFont HUDFont;
            public SpriteFont HUDFontBig;
            public SpriteFont HUDFontScore;
        }

        /// <summary>
        /// The values -1 and 1 let a direction be cast to int and used as a sign. MiniBoss does
        /// this in (int)direction * moveSpeed and in its tile probe leftTile + (int)direction.
        /// </summary>
        public enum FaceDirection
        {
            Left = -1,
            Right = 1,
        }

        #region Constants
        public static class GameConstants
        {
            // Constants for controlling horizontal movement
            public const int TargetFrameRate = 60;
            /// <summary>
            /// The back buffer is 1280 by 720, a 16:9 frame.
            /// </summary>
            public const int BackBufferWidth = 1280;
            public const int BackBufferHeight = 720;
            public const float MoveAcceleration = 7000.0f;
            public const float MaxMoveSpeed = 700.0f;
            public const float GroundDragFactor = 0.7f;
            public const float AirDragFactor = 0.55f;

            // Constants for controlling vertical movement
            public const float MaxJumpTime = 0.5f;
            /// <summary>
            /// The jump velocity is negative because screen Y grows downward, while gravity is
            /// positive. MiniBoss's wall leap also subtracts from velocity.Y to go up.
            /// </summary>
            public const float JumpLaunchVelocity = -2000.0f;
            public const float GravityAcceleration = 3500.0f;
            public const float MaxFallSpeed = 400.0f;
            public const float JumpControlPower = 0.14f; // 14%

            // Input configuration
            public const float MoveStickScale = 1.0f;
        }
        #endregion

        public enum GameWorlds
        {
            Village1,
            Village2,
            Forest1,
            Forest2,
            Mountain,
            Desert,
            Wasteland,
        }

        /// <summary>
        /// Pairs loaded textures with the animation built for each state, but WhitePixelTexture has
        /// no animation. MiniBoss reads ShootAnimation from the entry keyed by its enemy name.
        /// </summary>
        public struct EnemyTextures
        {
            public Texture2D RunTexture;
            public Texture2D IdleTexture;
            public Texture2D DieTexture;
            public Texture2D DieGunTexture;
            public Texture2D DieBladeTexture;
            public Texture2D DieExplodeTexture;
            public Texture2D HitTexture;
            public Texture2D Attack1Texture;
            public Texture2D WhitePixelTexture;
            public Texture2D ShootTexture;
            
            public Animation RunAnimation;
            public Animation IdleAnimation;
            public Animation DieAnimation;
            public Animation DieGunAnimation;
            public Animation DieBladeAnimation;
            public Animation DieExplodeAnimation;
            public Animation HitAnimation;
            public Animation AttackAnimation;
            public Animation ShootAnimation;
            

        }
        public struct BossTextures
        {
            public BigAnimation idleAnimation;
            public BigAnimation moveAnimation;
            public BigAnimation attackAnimation;
            public BigAnimation hitAnimation;
            public BigAnimation dyingAnimation;
            public BigAnimation deadAnimation;
            public BigAnimation special1Animation;
            public BigAnimation special2Animation;
            public BigAnimation blankAnimation;
        }

        public enum ItemEnum
        {
            Sword,
            Gun,
            Grapple,
            JumpBoots,
            StickyBoots
        }
        /// <summary>
        /// Each texture field is null until something assigns it.
        /// </summary>
        public struct HUDTextures
        {
            public Texture2D BGTexture;
            public Texture2D IDamageShield;
            public Texture2D IDoubleHealth;
            public Texture2D IDoubleJump;
            public Texture2D IFastGun;
            public Texture2D IGrappleHook;
            public Texture2D IPowerBeam;
            public Texture2D IPowerJump;
            public Texture2D IPowerShield;
            public Texture2D IPowerSword;
            public Texture2D IQuadHealth;
            public Texture2D IShield;
            public Texture2D ISpreadBeam;
            public Texture2D ISpreadGun;
            public Texture2D ISword;
            public Texture2D ITripleJump;
            public Texture2D IWallJump;
            public Texture2D Key01Texture;
            public Texture2D Key02Texture;
            public Texture2D Key03Texture;
            public Texture2D ScriptPopupBG;
            public Texture2D SelectPopupBG;

        }
        #endregion
}
