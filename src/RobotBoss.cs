/*
 * Defines a boss built from a body part and a head part that chases the player, leaps between two
 * heights, fires missiles, and has its damage checks here test only the head. Update counts down
 * the vulnerability and throw timers, runs the handler for the current mode, then updates every
 * part. In attack mode a running actionTimer means a jump is under way and Y follows GetJumpY;
 * otherwise the boss steers toward the player, choosing speed and part modes from the vertical
 * gap. Hit and Die take the boss through Dying to Dead, where the game is told the boss is killed.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PlatformHack
{
    public class RobotBoss : Boss
    {
      
        /// <summary>
        /// Set by Jump and read by GetJumpY to pick which arc the current jump follows.
        /// </summary>
        bool upJump = false;
        float slowMoveSpeed = 200f;
        float fastMoveSpeed = 500f;
        /// <summary>
        /// Y targets for the jump arcs, with Y growing downward: DownJumpY is the low end, UpJumpY
        /// is the high landing, and both Top values are the shared peak.
        /// </summary>
        float UpJumpTopY = 50f;
        float UpJumpY = 120f;
        float DownJumpTopY = 50f;
        float DownJumpY = 456f;

       
        public RobotBoss(Level level, Vector2 position, String spriteSet) : base(level, position, spriteSet)
        {
            this.level = level;
            this.position = position;
            this.spriteSet = spriteSet;
            // TotalHitPoints also serves as the orb counter in UpdateDying, so this value sets how
            // many orbs the death drops.
            TotalHitPoints = 3000;
            hitPoints = TotalHitPoints;
            DeathTime = 8.0f;
            VulTime = 4.0f;
            VulTimer = TimeSpan.FromSeconds(VulTime);
            ThrowTime = 1f;
            // ThrowTimer starts full. Update resets it to exactly this value each time it runs
            // out.
            ThrowTimer = TimeSpan.FromSeconds(ThrowTime);
            actionTime = 1f;
            // Zero means no jump is in progress, so the first attack frame steers instead of
            // jumping.
            actionTimer = TimeSpan.Zero;
            LoadBossParts(level, position, spriteSet);
            moveSpeed = 300;

            damage1 = 200;
            damage2 = 300;

            // Starting in Attack means the Inactive and Script modes are not passed through after
            // construction.
            BossMode = Mode.Attack;
            
        }

        private void LoadBossParts(Level level, Vector2 position, String spriteSet)
        {
            BossPartList = new List<BossPart>();
            BossPartList.Add(new RobotBossPart(this, spriteSet, "Body", true, false));
            BossPartList.Add(new RobotBossPart(this, spriteSet, "Head", false, true));
        }
        public override void Update(GameTime gameTime)
        {
            // check load exit
            if (level.game.thisSaveGameData.RobotDead && !exitLoaded)
            {
                // When the save data already marks this boss dead, the dead-boss state is loaded,
                // guarded by exitLoaded.
                LoadDeadBoss();
            }



            VulTimer -= gameTime.ElapsedGameTime;
            // The reset below happens before the mode handlers run, so the ThrowTimer equality
            // test in UpdateAttack is true only on the frame the timer wrapped. That limits
            // missiles to one per ThrowTime.
            ThrowTimer -= gameTime.ElapsedGameTime;
            if (ThrowTimer < TimeSpan.Zero)
            {
                ThrowTimer = TimeSpan.FromSeconds(ThrowTime);
            }

            switch (BossMode)
            {
                case Mode.Inactive:
                    UpdateInactive(gameTime);
                    break;
                case Mode.Script:
                    UpdateScript(gameTime);
                    break;
                case Mode.Attack:
                    UpdateAttack(gameTime);
                    break;
                case Mode.Dying:
                    UpdateDying(gameTime);
                    break;
                case Mode.Dead:
                    UpdateDead(gameTime);
                    break;

            }
            foreach (BossPart part in BossPartList)
            {
                part.Update(gameTime);
            }
        }


        private void UpdateInactive(GameTime gt)
        {
            //if player reaches a certain point UpdateScript
            float distToPlayer = Helper.getDistance(level.player.Position, this.Position);


            // Within 720 units of the player the boss enters Script, which currently passes
            // straight on to Attack on the next update.
            if (distToPlayer < 720)
            {
                BossMode = Mode.Script;

            }
        }

        protected virtual void UpdateScript(GameTime gt)
        {
            //a script of some kind
            BossMode = Mode.Attack;
        }

        private void UpdateAttack(GameTime gt)
        {
            
            actionTimer -= gt.ElapsedGameTime;
            // While actionTimer is positive a jump is in progress: only Y moves along the arc and
            // steering is skipped.
            if (actionTimer > TimeSpan.Zero)
            {
                position.Y = GetJumpY();
                foreach(BossPart part in BossPartList)
                {
                    part.changeMode(BossPart.BossPartMode.Special1);
                }
            }
            else
            {
                // The 50-unit dead zone stops the boss flipping direction while the player is
                // nearly overhead.
                if ((level.player.Position.X - position.X) < -50) direction = FaceDirection.Left;
                else if ((level.player.Position.X - position.X) > 50) direction = FaceDirection.Right;

                
                float distance2Player = level.player.Position.X - position.X;
                float yPlayer = level.player.Position.Y - position.Y;
                // The aim point is 50 units above the player's position. It is used both for
                // horizontal steering and as the missile direction.
                Vector2 vector2Player = level.player.Position + new Vector2(0, -50) - position;
                // Player between 100 and 400 units below the boss: fast chase. Example: boss at
                // (0,0), player at (300,200) gives an aim of (300,150), with normalised X ≈ 0.894,
                // so the boss moves about 447 units/s right. At 300 away, the parts stay in Move.
                if (yPlayer > 100f && yPlayer < 400)
                {

                    vector2Player.Normalize();
                    position.X += fastMoveSpeed * vector2Player.X * (float)gt.ElapsedGameTime.TotalSeconds;
                    
                    

                    if (Math.Abs(distance2Player) < 200f)
                    {
                        foreach (BossPart part in BossPartList)
                        {
                            part.changeMode(BossPart.BossPartMode.Attack);
                        }
                    }
                    else
                    {
                        foreach (BossPart part in BossPartList)
                        {
                            part.changeMode(BossPart.BossPartMode.Move);
                        }
                    }
                }
                else
                {

                    vector2Player.Normalize();
                    position.X += slowMoveSpeed * vector2Player.X * (float)gt.ElapsedGameTime.TotalSeconds;

                    foreach (BossPart part in BossPartList)
                    {
                        part.changeMode(BossPart.BossPartMode.Move);
                    }
                    // In the slow branch, getting within 100 units horizontally starts a jump,
                    // which takes over movement on the following frames.
                    if (Math.Abs(distance2Player) < 100f)
                    {
                        Jump();

                    }
                    if (ThrowTimer == TimeSpan.FromSeconds(ThrowTime))
                    {

                        level.game.gameAudio.playSound("BigRobotAttack");


                        level.spawnBossMissile(position, vector2Player, damage1);
                    }
                }

            }
        }

        private void UpdateDying(GameTime gt)
        {
            // Each dying frame drops 10 orbs and removes 100 from TotalHitPoints. From 3000, that
            // is 30 frames and 300 orbs.
            if (TotalHitPoints > 0)
            {
                // make orbs for xp
                level.spawnOrbs(position, 10);
                TotalHitPoints -= 100;

            }

            DeathTimer -= gt.ElapsedGameTime;
            if (DeathTimer < TimeSpan.Zero)
            {
                BossMode = Mode.Dead;
                // Runs once, on the frame DeathTimer goes negative, because the mode changes to
                // Dead at the same time.
                this.Level.game.KillBoss(BossType.Robot);
            }

            foreach (BossPart part in BossPartList)
            {
                // Assigns partMode directly instead of calling changeMode, forcing the parts to
                // Dying on every frame of this mode.
                part.partMode = BossPart.BossPartMode.Dying;
            }
        }
        private void UpdateDead(GameTime gt)
        {
            foreach (BossPart part in BossPartList)
            {
                part.partMode = BossPart.BossPartMode.Dead;
            }
        }

        internal  void Hit(int dmg)
        {
            // A hit counts only once VulTimer is below half of VulTime (2 s), and then resets it
            // to 4 s, so accepted hits are at least about 2 seconds apart.
            if (VulTimer.TotalSeconds < VulTime/2f)
            {
                VulTimer = TimeSpan.FromSeconds(VulTime);
                level.game.gameAudio.playSound("BigRobotHit");
                hitPoints -= dmg;
                // The mode guard stops Die from running again when hits arrive while the boss is
                // already dying or dead.
                if (hitPoints <= 0 && BossMode != Mode.Dying && BossMode != Mode.Dead)
                {
                    Die();
                }

                foreach (BossPart part in BossPartList)
                {
                    part.HitPart();
                }
            }

        }
        internal void Die()
        {
            level.game.gameAudio.playSound("BigRobotDie");
            level.game.rumble.Rumble_BossKilled(level.game.gameInput.gamePlayerIndex);

            BossMode = Mode.Dying;
            foreach (BossPart part in BossPartList)
            {
                part.changeMode(BossPart.BossPartMode.Dying);
            }
            // Starts the 8-second countdown that UpdateDying uses to reach Dead.
            DeathTimer = TimeSpan.FromSeconds(DeathTime);
        }

        void Jump()
        {
            level.game.gameAudio.playSound("BigRobotAttack");
            actionTimer = TimeSpan.FromSeconds(actionTime);
            // Starting low (Y above 300) makes an up jump from 456 to 120; otherwise the boss
            // jumps down from 120 to 456.
            if (position.Y > 300)
                upJump = true;
            else
                upJump = false;
        }
        float GetJumpY()
        {
            
            // Progress runs from 0 to 1 as actionTimer counts down. Each half of the jump
            // interpolates toward or away from the peak.
            float progress = ((actionTime - (float)actionTimer.TotalSeconds)/actionTime);
            
            if (upJump)
            {
                if (progress < 0.5)
                {
                    // Example: an up jump with 0.75 s left of 1 s gives progress 0.25, so Y =
                    // Lerp(456, 50, 0.5) = 253.
                    return MathHelper.Lerp(DownJumpY, UpJumpTopY, progress * 2);
                }
                else
                {
                    return MathHelper.Lerp(UpJumpTopY, UpJumpY, (progress - .5f) * 2);
                }
            }
            else
            {
                if (progress < 0.5)
                {
                    return MathHelper.Lerp(UpJumpY, DownJumpTopY, progress * 2);
                }
                else
                {
                    // This starts from UpJumpTopY, which equals DownJumpTopY, so the arc stays
                    // continuous at the peak.
                    return MathHelper.Lerp(UpJumpTopY, DownJumpY, (progress - .5f) * 2);
                }
            }
            
        }

        public override void checkBulletAttack(Bullet b)
        {
            Boolean hit = false;
            foreach (BossPart part in BossPartList)
            {

                // Only the part named Head is tested. The bullet is despawned for each matching
                // head hit, but Hit is applied once per check.
                if (part.partName == "Head")
                    if (part.checkBulletAttack(b))
                    {
                        hit = true;
                        level.DespawnBullet(b, true);
                     }

            }
            if (hit)
                Hit(b.wepData.damage);
        }
        public override void checkMeleeAttack(MeleeWeapon m)
        {
            Boolean hit = false;
            foreach (BossPart part in BossPartList)
            {
                // Melee hits on the head deal the weapon's damage once and do not remove the
                // weapon.
                if (part.partName == "Head")
                    if (part.checkMeleeAttack(m))
                    {
                            hit = true;
                        }
            }
            if (hit)
                Hit(m.wepData.damage);
        }

        public override void checkPowerAttack(ParticleBeam beam)
        {
            Boolean hit = false;
            foreach (BossPart part in BossPartList)
            {

                if (part.partName == "Head")
                    if (part.checkPowerAttack(beam))
                    {
                        hit = true;
                    }
            }
            if (hit)
                Hit(beam.damage);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            foreach (BossPart part in BossPartList)
            {
                // Each part draws itself, in list order: body first, then head on top.
                part.Draw(gameTime, spriteBatch, true);
            }
        }
    }
}
