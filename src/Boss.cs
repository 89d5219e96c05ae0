/*
 * Holds the state of a boss fight: its mode, hit points, timers, movement values and the parts
 * that make up its body. Bounds and per-pixel colours come from the first part, so BossPartList
 * must hold at least one part before those are read. Update, Draw and the checks for bullet, melee
 * and beam hits are virtual so a subclass can supply them, while LoadDeadBoss puts the boss
 * straight into its beaten state and opens the way on.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Level = PlatformHack.Level;
namespace PlatformHack
{
    public class Boss
    {
        /// <summary>
        /// Stages of a fight; LoadDeadBoss jumps straight to Dead without passing through Dying.
        /// </summary>
        internal enum Mode
        {
            Inactive,
            Script,
            Attack,
            Dying,
            Dead,
        }



        // Physical structure of the boss.
        private const float GravityAcceleration = 3500.0f;
        private const float MaxFallSpeed = 600.0f;

        
        private const float MoveSpeed = 200f;

       

        // The level owning this enemy.
        internal Level level;
      
        public Vector2 position;
     
        private Vector2 velocity;
       

        private Texture2D RedPixel;


        public TimeSpan VulTimer;
        public float VulTime;
        public TimeSpan ThrowTimer;
        public float ThrowTime;

        public TimeSpan DeathTimer;
        public float DeathTime;

        public TimeSpan cycleTimer;
        public float cycleTime;
        public TimeSpan actionTimer;
        public float actionTime;

        public float moveSpeed;

        internal String spriteSet;
        public float previousBottom;

        /// <summary>
        /// Parts of the boss body; index 0 alone supplies the bounding rectangle and colour array
        /// used for the whole boss.
        /// </summary>
        internal List<BossPart> BossPartList;

        internal Mode BossMode;
        internal int TotalHitPoints;
        internal int hitPoints;

        public int damage1;
        public int damage2;
        public int damage3;

        public Level Level
        {
            get { return level; }
        }

        public Vector2 Position
        {
            get { return position; }
        }

        /// <summary>
        /// Gets a rectangle which bounds this boss in world space.
        /// </summary>
        public Rectangle BoundingRectangle
        {
          get
          {
              return this.BossPartList[0].BoundingRectangle;
          }
        }

        public Color[] ColorArray
        {
            get
            {
                return this.BossPartList[0].ColorArray;
            }
        }
        public int PercentHealth
        {
            get
            {
                // Rounds remaining hit points to a whole percent, e.g. 37 of 120 is 30.83 and is
                // reported as 31; the float cast stops integer division from turning every value
                // below full health into 0.
                return (int)Math.Round(hitPoints / (float)TotalHitPoints * 100f); 
            }
        }

        /// <summary>
        /// Set once the level exit has been spawned for this boss.
        /// </summary>
        public bool exitLoaded = false;

        public bool isOnGround = true;

        public FaceDirection direction = FaceDirection.Left;

        /// <summary>
        /// Constructs a new boss.
        /// </summary>
        public Boss(Level level, Vector2 position, String spriteSet)
        {
        }

        /// <summary>
        /// Puts the boss in its beaten state at once with zero hit points and spawns the exit to
        /// the next level index near the player; level must already be set.
        /// </summary>
        public void LoadDeadBoss()
        {
            BossMode = Mode.Dead;
            exitLoaded = true;
            hitPoints = 0;
            level.spawnLevelExitNearPlayer(level.game.levelIndex+1);
        }




        public virtual void Update(GameTime gameTime)
        {
        
        }

        public virtual void checkBulletAttack(Bullet b)
        {
          

        }


        public virtual void checkMeleeAttack(MeleeWeapon m)
        {
            
        }

        public virtual void checkPowerAttack(ParticleBeam beam)
        {
          
        }


        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
           
        }


    }
}
