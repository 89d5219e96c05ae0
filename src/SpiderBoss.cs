/*
 * Runs a spider boss that creeps left toward a fixed line and picks its attack each frame from how
 * far the player is to its side. It takes damage from bullets, melee swings and power beams
 * through its list of parts. Update ticks two cycling timers, moves the boss, dispatches on
 * BossMode and then updates every part; the mode methods set part modes and spawn webs or orbs.
 * Hits pass through the part checks into Hit, which gates damage on the vulnerability timer and
 * calls Die at zero hit points. Die starts the Dying countdown, after which the boss is marked
 * Dead and reported to the game.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;

namespace PlatformHack
{
    public class SpiderBoss : Boss
    {
        // physics constants
        private const float GravityAcceleration = 3500.0f;
        private const float MaxFallSpeed = 600.0f;
        /// <summary>
        /// Separate from the lowercase moveSpeed set by setMoveSpeed; this constant is the fixed
        /// 200-pixel shove to the right that Hit applies.
        /// </summary>
        private const float PushBackDistance = 200; //push back distance when hit

       

        public SpiderBoss(Level level, Vector2 position, string spriteSet)
            : base(level, position, spriteSet)
        {
          
           this.level = level;
           this.position = position;
           this.spriteSet = spriteSet;
           // UpdateDying reuses TotalHitPoints as a burst counter, so this 300 also sets how many
           // orb bursts the death plays: three, at 100 per burst.
           this.TotalHitPoints = 300;
           this.hitPoints = TotalHitPoints;

           
      
           this.VulTime = 4;
           // Both timers start full and Update counts them down and refills them; Hit compares
           // VulTimer against a third of VulTime, and UpdateAttack compares ThrowTimer against its
           // full value.
           this.VulTimer = TimeSpan.FromSeconds(VulTime);
           this.ThrowTime = 2;
           this.ThrowTimer = TimeSpan.FromSeconds(ThrowTime);
           // Seconds the dying sequence lasts; Die copies it into DeathTimer.
           this.DeathTime = 8;
           

           // Each part gets this boss and the sprite set, and the list order is also the order of
           // part updates, hit checks and draws.
           this.LoadBossParts(level, position, spriteSet);

           

            //damages
            this.damage1 = 20;
            this.damage2 = 50;
            this.damage3 = 100;

            // Starts directly in Attack, so UpdateInactive's distance trigger and UpdateScript
            // only run if something else sets those modes.
            this.BossMode = Boss.Mode.Attack;
           
        }

        private void LoadBossParts(Level level, Vector2 position, string spriteSet)
        {
            this.BossPartList = new List<BossPart>();
            this.BossPartList.Add(new SpiderBossPart(this, spriteSet, "Body", false, false));
            this.BossPartList.Add(new SpiderBossPart(this, spriteSet, "Fang", true, false));
            this.BossPartList.Add(new SpiderBossPart(this, spriteSet, "Leg", true, false));
            this.BossPartList.Add(new SpiderBossPart(this, spriteSet, "Eye", false, true));
        }

        /// <summary>
        /// Speeds up the advance as health drops: above 200 hit points the boss moves 30 px/s,
        /// above 100 it moves 60, otherwise 90; at 150 hit points and 60 frames a second that is
        /// one pixel per frame.
        /// </summary>
        private void setMoveSpeed()
        {
            if (hitPoints > 200)
            {
                moveSpeed = 30;
            }
            else if (hitPoints > 100)
            {
                moveSpeed = 60;
            }
            else
            {
                moveSpeed = 90;
            }
        }



        public override void Update(GameTime gameTime)
        {

            // When the save data already records the spider as dead, LoadDeadBoss is called, and
            // exitLoaded guards against calling it again.
            if (this.Level.game.thisSaveGameData.SpiderDead && !exitLoaded)
            {
                LoadDeadBoss();
            }

            setMoveSpeed();

            // The vulnerability timer cycles without pause: it runs down from VulTime and refills
            // to full as soon as it drops below zero, whether or not the boss was hit.
            VulTimer = VulTimer - gameTime.ElapsedGameTime;
            if (VulTimer < TimeSpan.Zero)
            {
                VulTimer = TimeSpan.FromSeconds(VulTime);
            }

            // Because the throw timer is refilled to exactly the full TimeSpan, it equals
            // FromSeconds(ThrowTime) only on the frame it wraps, and UpdateAttack uses that to
            // fire one web per cycle.
            ThrowTimer = ThrowTimer - gameTime.ElapsedGameTime;
            if (ThrowTimer < TimeSpan.Zero)
            {
                ThrowTimer = TimeSpan.FromSeconds(ThrowTime);
            }

            // Advances left at moveSpeed pixels per second until X reaches 300, and stops moving
            // once dying or dead; Hit can push it back right, so it may advance again.
            if (this.position.X > 300 && BossMode != Boss.Mode.Dying && BossMode != Boss.Mode.Dead)
            {

                this.position.X -= moveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds;

            }



            // Inactive and Script only switch modes, so their effect shows on the next frame.
            switch (BossMode)
            {
                case Boss.Mode.Inactive:
                    UpdateInactive(gameTime);
                    break;
                case Boss.Mode.Script:
                    UpdateScript(gameTime);
                    break;
                case Boss.Mode.Attack:
                    UpdateAttack(gameTime);
                    break;
                case Boss.Mode.Dying:
                    UpdateDying(gameTime);
                    break;
                case Boss.Mode.Dead:
                    UpdateDead(gameTime);
                    break;

            }

            // Parts update after the mode logic, so they see the modes set this frame.
            foreach (BossPart bp in BossPartList)
            {
                bp.Update(gameTime);
            }

        }

        private void UpdateInactive(GameTime gt)
        {
            // Wakes when the player comes within 720 pixels in straight-line distance.
            float Distance = Helper.getDistance(this.Level.player.Position, this.Position);
            if (Distance < 720)
            {
                BossMode = Boss.Mode.Script;
            }
        }

        protected virtual void UpdateScript(GameTime gt)
        {
            BossMode = Boss.Mode.Attack;
        }

        private void UpdateAttack(GameTime gt)
        {

           
            float dx = this.Level.player.Position.X - this.position.X;
            float dy = this.Level.player.Position.Y - this.position.Y;

            

           Vector2 direction =  this.Level.player.Position - this.position;
          

           // Normalizing a zero vector would give NaN, but direction is only used in the web
           // branch, where dx is at most -400 or at least 50, so it is never zero there.
           direction.Normalize(); //this gives the direction

           


            // Chooses by horizontal offset only: a player 50 to 400 pixels to the left puts every
            // part in Attack; within 50 pixels either side gives Special1; farther left or 50 or
            // more pixels to the right gives Idle plus timed webs. For example, dx = -120 is
            // Attack, dx = 30 is Special1 and dx = -500 is Idle.
            if (dx > -400 && dx <= -50)
            {
                //angry attack
                foreach (BossPart bp in BossPartList)
                {
                    bp.changeMode(BossPart.BossPartMode.Attack);
                }
            }
            else if (dx > -50 && dx < 50)
            {
                //shoot fang
                foreach (BossPart bp in BossPartList)
                {
                    bp.changeMode(BossPart.BossPartMode.Special1);
                }
            }
            else
            {
                //normal attack
                foreach (BossPart bp in BossPartList)
                {
                    bp.changeMode(BossPart.BossPartMode.Idle);
                }

                // True only on the frame the timer was refilled in Update, so there is at most one
                // web per ThrowTime seconds, and none if the player is in another range on that
                // frame.
                if (ThrowTimer == TimeSpan.FromSeconds(ThrowTime))
                {
                    this.Level.game.gameAudio.playSound("BossSpiderAttack");
                    this.Level.spawnBossWeb(position, direction, this.damage1);
                }
            }


           
        }

        private void UpdateDying(GameTime gt)
        {
            // Starting from 300, this gives a 10-orb burst on each of the first three dying frames
            // and then stops at zero.
            if (this.TotalHitPoints > 0)
            {
                this.Level.spawnOrbs(this.position, 10);

                TotalHitPoints -= 100;
            }


            // Die set DeathTimer to DeathTime seconds; once it passes zero the boss becomes Dead
            // and the game is told the spider is killed, which happens only once because
            // UpdateDying no longer runs in Dead mode.
            this.DeathTimer -= gt.ElapsedGameTime;

            if (this.DeathTimer < TimeSpan.Zero)
            {
                BossMode = Boss.Mode.Dead;

                this.Level.game.KillBoss(BossType.Spider);

            }

            foreach (BossPart bp in BossPartList)
            {
                // Assigned directly rather than through changeMode, and repeated every frame while
                // dying.
                bp.partMode = BossPart.BossPartMode.Dying;
            }
        }

        private void UpdateDead(GameTime gt)
        {
            foreach (BossPart bp in BossPartList)
            {
                bp.partMode = BossPart.BossPartMode.Dead;
            }
        }

        internal void Hit(int dmg)
        {

            // Damage lands only while less than VulTime / 3 seconds remain on the cycling
            // vulnerability timer; a landed hit refills the timer, so further hits are ignored
            // until it runs down again.
            if(this.VulTimer.TotalSeconds < (VulTime / 3))
            {
                this.VulTimer = TimeSpan.FromSeconds(this.VulTime); //grant temp invulnerability
                
                // The shove to the right is skipped once the boss is at or beyond X = 1000.
                if (position.X < 1000)
                {
                    position.X += PushBackDistance;
                }

                
                this.Level.game.gameAudio.playSound("BossSpiderHit");

                hitPoints -= dmg;

                // Die is called when hit points reach zero or below, once; hitPoints itself can
                // go negative.
                if (hitPoints <= 0 && BossMode != Mode.Dying && BossMode != Mode.Dead)
                {
                    Die();
                }

                foreach (BossPart bp in BossPartList)
                {
                    bp.HitPart();
                }
            }
        
        }

        public override void checkBulletAttack(Bullet b)
        {
            // The boss takes at most one Hit per call, using the bullet's weapon damage, however
            // many parts the bullet touched.
            bool killBullet = false;
            foreach (BossPart bp in BossPartList)
            {
                if (bp.checkBulletAttack(b))
                {
                    killBullet = true;
                    this.Level.DespawnBullet(b, true);
                }
            }
            if (killBullet)
                this.Hit(b.wepData.damage);
        }

        public override void checkMeleeAttack(MeleeWeapon m)
        {
            // As with bullets, every part is tested and a single Hit is applied if any part was
            // struck.
            bool hit = false;
            foreach (BossPart bp in BossPartList)
            {
                bool partHit = bp.checkMeleeAttack(m);
                if (partHit)
                {
                    hit = true;
                }
            }

            if(hit)
            this.Hit(m.wepData.damage);
        }

        public override void checkPowerAttack(ParticleBeam beam)
        {
            // Beam damage comes from the beam itself rather than from weapon data.
            bool hit = false;
            foreach (BossPart bp in BossPartList)
            {
                bool partHit = bp.checkPowerAttack(beam);
                if (partHit)
                {
                    hit = true;
                }
            }

            if(hit)
            this.Hit(beam.damage);
            
        }

        internal void Die()
        {
            // Parts switch to Dying, the countdown is armed, and the exit sound and boss-killed
            // rumble play once.
            BossMode = Boss.Mode.Dying;
            foreach (BossPart bp in BossPartList)
            {
                bp.changeMode(BossPart.BossPartMode.Dying);
            }


            DeathTimer = TimeSpan.FromSeconds(DeathTime);
            this.Level.game.gameAudio.playSound("ExitLevel");
            this.Level.game.rumble.Rumble_BossKilled(this.Level.game.gameInput.gamePlayerIndex);
        }





        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            foreach (BossPart bp in BossPartList)
            {
                // Body and Eye are drawn with true and all other parts with false.
                if (bp.partName == "Body" || bp.partName == "Eye")
                    bp.Draw(gameTime, spriteBatch, true);
                else
                {
                    bp.Draw(gameTime, spriteBatch, false);
                }
            }
        }
    }
}
