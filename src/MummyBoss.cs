using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    /// <summary>
    /// Mummy Boss.  Follows the player horizontally, attacks up close and casts spells when hit.
    /// </summary>
    public class MummyBoss : Boss
    {
        public MummyBoss(Level level, Vector2 position, String spriteSet)
            : base(level, position, spriteSet)
        {
            this.level = level;
            this.position = position;
            this.spriteSet = spriteSet;
            BossMode = Mode.Attack;

            TotalHitPoints = 2000;  // health 
            hitPoints = TotalHitPoints; // health
            DeathTime = 8f;  // amount of time it takes to die
            VulTime = 2f;    // amount of time a boss is not vulnerable (3x)
            VulTimer = TimeSpan.FromSeconds(VulTime);  // init state to how long it will take to vulnerable times 3
            ThrowTime = .5f;  // the amount of time it takes to draw the arm back
            ThrowTimer = TimeSpan.FromSeconds(ThrowTime);  // init state to how long until the next throw

            LoadBossParts(level, position, spriteSet);
            moveSpeed = 400.0f;
            damage1 = 100; // melee
            damage2 = 300; // boss
            BossMode = Mode.Attack;
        }
        private void LoadBossParts(Level level, Vector2 position, String spriteSet)
        {
            // make the boss._boss parts
            BossPartList = new List<BossPart>();
            BossPartList.Add(new MummyBossPart(this, spriteSet, "Body", true, true));
        }
        
        public override void Update(GameTime gameTime)
        {
            if (level.game.thisSaveGameData.MummyDead && !exitLoaded)
            {
                LoadDeadBoss();
            }
            // if boss is hittable, then wait until regenerate
            if (BossMode != Boss.Mode.Dead && BossMode != Mode.Dying)
            {
                VulTimer -= gameTime.ElapsedGameTime;
                if (VulTimer < TimeSpan.Zero)
                {
                    VulTimer = TimeSpan.FromSeconds(VulTime);   // kick the boss back into a 'unvulnerable' state
                }
            }
            else
            {
                VulTimer = TimeSpan.FromSeconds(VulTime);   // kick the boss back into a 'unvulnerable' state    
            }

            // if boss is throwing, then wait for cooldown
            ThrowTimer -= gameTime.ElapsedGameTime;
            if (ThrowTimer < TimeSpan.Zero)
            {
                ThrowTimer = TimeSpan.FromSeconds(ThrowTime);   // kick the boss back into a 'unthrow' state    
            }

            // Update boss first!
            switch (BossMode)
            {
                case Boss.Mode.Inactive:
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

            // Update the boss parts next!
            foreach (BossPart seg in BossPartList)
            {
                seg.Update(gameTime);
            }
        }
        #region Update Cases

        /// <summary>
        /// When the boss is awoken...enable its AI
        /// </summary>
        private void UpdateInactive(GameTime gt)
        {
            
            // check the player to see how close we are to the boss
            // if the player is close, activate the boss AI
            float distance = Helper.getDistance(level.player.Position, Position);
            if (distance < 720)
            {
                BossMode = Mode.Script;
            }
        }

        /// <summary>
        /// please overwrite allows for custom game scripts to play
        /// </summary>
        protected virtual void UpdateScript(GameTime gt)
        {
            BossMode = Mode.Attack;
        }

        /// <summary>
        /// boss moves and attacks the player until it is dead
        /// </summary>
        private void UpdateAttack(GameTime gt)
        {
            if (level.player.Position.X - position.X < -50.0f)
                direction = FaceDirection.Left;
            else if (level.player.Position.X - position.X > 50.0f)
                direction = FaceDirection.Right;

            // how far is the player from the boss
            float dx = level.player.Position.X - position.X;
            float dy = level.player.Position.Y - position.Y;

            // Direction to Move
            Vector2 dir = level.player.Position + new Vector2(0,-50) - position;
            dir.Normalize();

            // if the player is below the boss, then the boss will move toward the player
            if (dy > 0.0f)
            {
                // move toward the player horizontally
                position.X += moveSpeed * dir.X * (float)gt.ElapsedGameTime.TotalSeconds;

                // if the player is close, perform melee
                if (Math.Abs(dx) < 200)
                {
                    foreach (var part in BossPartList)
                    {
                        part.changeMode(BossPart.BossPartMode.Attack);
                    }
                }
                else // keep moving
                {
                    foreach (var part in BossPartList)
                    {
                        part.changeMode(BossPart.BossPartMode.Move);
                    }
                }
            }
            else
            {
                // set mode to idle
                foreach (var part in BossPartList)
                {
                    part.changeMode(BossPart.BossPartMode.Idle);
                }

                
                if (ThrowTimer == TimeSpan.FromSeconds(ThrowTime))
                {
                    // fire at the player
                    level.game.gameAudio.playSound("DervishAttack");
                    level.spawnBossMummySpell(position, dir, damage1);

                }
            }
        }

        /// <summary>
        /// Do Death Animation
        /// </summary>
        private void UpdateDying(GameTime gt)
        {
            if (TotalHitPoints > 0)
            {
                // spawn some orbs
                level.spawnOrbs(position, 10);
                TotalHitPoints -= 100;
            }

            DeathTimer -= gt.ElapsedGameTime;
            if (DeathTimer < TimeSpan.Zero)
            {
                BossMode = Mode.Dead;
                level.game.KillBoss(BossType.Mummy);
            }

            foreach (var part in BossPartList)
            {
                part.partMode = BossPart.BossPartMode.Dying;
            }
        }

        private void UpdateDead(GameTime gt)
        {
            // stay dead
            foreach (var part in BossPartList)
            {
                part.partMode = BossPart.BossPartMode.Dead;
            }
        }

        #endregion

        #region Hit
        /// <summary>
        /// Check bullet against all parts!!!
        /// If the boss is hittable (vulnerable), check all of the parts to see if it was hit or not
        /// anytime something is hit...call Hit()
        /// </summary>
        internal void Hit(int dmg)
        {
            // check the timer
            if (VulTimer.TotalSeconds < (VulTime / 3))
            {
                CastSpellsRandom();
                VulTimer = TimeSpan.FromSeconds(VulTime);   // kick the boss back into a 'unvulnerable' state        
                level.game.gameAudio.playSound("DervishHit");
                hitPoints -= dmg;
                if (hitPoints <= 0)
                {
                    Die();
                    
                }
                foreach (BossPart part in BossPartList)
                {
                    part.HitPart();
                }
            }
        }
        #endregion

        #region CastSpell

        private void CastSpellsRandom()
        {
            level.game.gameAudio.playSound("DervishAttack");
            // spawn spells in five directions
            Vector2 origin = position + new Vector2(0, 50);
            level.spawnBossMummySpell(origin, new Vector2(1, 0), damage1);
            level.spawnBossMummySpell(origin, new Vector2(1, -1), damage1);
            level.spawnBossMummySpell(origin, new Vector2(0, -1), damage1);
            level.spawnBossMummySpell(origin, new Vector2(-1, -1), damage1);
            level.spawnBossMummySpell(origin, new Vector2(-1, 0), damage1);
        }
        #endregion

        #region Die
        internal void Die()
        {
            BossMode = Mode.Dying;
            foreach (var part in BossPartList)
            {
                part.changeMode(BossPart.BossPartMode.Dying);
            }
            DeathTimer = TimeSpan.FromSeconds(DeathTime);
            level.game.gameAudio.playSound("DervishDie");
            level.game.rumble.Rumble_BossKilled(level.game.gameInput.gamePlayerIndex);
        }
        #endregion

        #region Check for damage sources
        public override void checkBulletAttack(Bullet b)
        {
            bool hit = false;
            foreach (var part in BossPartList)
            {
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
            bool hit = false;
            foreach (var part in BossPartList)
            {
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
            bool hit = false;
            foreach (var part in BossPartList)
            {
                if (part.checkPowerAttack(beam))
                {
                    hit = true;
                }
            }
            if (hit)
                Hit(beam.damage);
        }
        #endregion

        #region Draw
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            foreach (var part in BossPartList)
            {
                part.Draw(gameTime, spriteBatch, true);
            }
        }
        #endregion
    }
}
