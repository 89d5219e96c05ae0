/*
 * Drives a boss that repeats an eight-second cycle. It enters from a randomly chosen side,
 * breathes fire along a jittered path, pauses in a window where hits count, withdraws, and drops
 * up to three rocks at the player's x position. cycleTimer counts down, UpdateAttack picks the
 * phase from the seconds left, and Update restarts the timer and side when it runs out. Weapon
 * checks ask each BossPart whether it was struck and then call Hit, which deals damage only inside
 * the pause window and starts dying at zero hit points. Dying spawns orbs, sinks the boss and,
 * after DeathTime seconds, reports the kill to the game.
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
    public class DragonBoss : Boss
    {
        /// <summary>
        /// Chosen at random in GetStartPosition. It decides the entry side, which way the boss
        /// moves in each phase, and the breath's origin offset and path.
        /// </summary>
        public bool leftSide;
        /// <summary>
        /// Set after the single breath in the attack phase and cleared in the 4–5 second window, so
        /// each cycle breathes once.
        /// </summary>
        bool breathed;
        /// <summary>
        /// Counts rocks dropped this cycle. Each of the three rock windows allows one more until
        /// the count reaches 3, and the entry phase resets it to 0.
        /// </summary>
        int rockCount = 0;

        public DragonBoss(Level level, Vector2 position, string spriteSet)
            :base(level, position,spriteSet)
        {
            this.level = level;
            this.spriteSet = spriteSet;
            TotalHitPoints = 1000;
            hitPoints = TotalHitPoints;
            DeathTime = 8;
            VulTime = 4;
            VulTimer = TimeSpan.FromSeconds(VulTime);
            ThrowTime = 1;
            ThrowTimer = TimeSpan.FromSeconds(ThrowTime);
            cycleTime = 8;
            // A zero timer makes the first Update pick a side again and restart the cycle at eight
            // seconds.
            cycleTimer = TimeSpan.Zero;
            moveSpeed = 300;
            // Replaces the position passed in, so the dragon starts just off screen on a random
            // side.
            this.position = GetStartPosition();
            breathed = false;

            LoadBossParts(level, position, spriteSet);
            damage1 = 400;
            damage2 = 600;

            BossMode = Mode.Attack;
        }

        private void LoadBossParts(Level level, Vector2 position, string spriteSet)
        {
            BossPartList = new List<BossPart>();
            BossPartList.Add(new DragonBossPart(this, spriteSet, "Head", true, true));
        }

        private Vector2 GetStartPosition()
        {
            // Next(2) returns 0 or 1, so each side has an even chance.
            if (level.r.Next(2) == 0) leftSide = true;
            else leftSide = false;

            if (leftSide)
            {
                direction = FaceDirection.Right;
                // Starts at x = -150 on the left or 1500 on the right. One second of approach at
                // 300 per second brings it to about x = 150 or 1200.
                return new Vector2(-150, 400);
            }
            else
            {
                direction = FaceDirection.Left;
                return new Vector2(1500, 400);

            }
        }

        public override void Update(GameTime gameTime)
        {
            if (level.game.thisSaveGameData.DragonDead && !exitLoaded)
            {
                LoadDeadBoss();
            }
            // This countdown and the reset below run in every mode, not only while attacking.
            cycleTimer -= gameTime.ElapsedGameTime;
            if (cycleTimer < TimeSpan.Zero)
            {
                position = GetStartPosition();
                cycleTimer = TimeSpan.FromSeconds(cycleTime);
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

            foreach (BossPart b in BossPartList)
            {
                b.Update(gameTime);
            }

        }

        private void UpdateInactive(GameTime gt)
        {
            float distance = Helper.getDistance(level.player.Position, Position);
            if (distance < 720)
            {
                BossMode = Mode.Script;
            }
        }

        protected virtual void UpdateScript(GameTime gt)
        {
            BossMode = Mode.Attack;
        }

        private void UpdateAttack(GameTime gt)
        {
            float dt = (float)gt.ElapsedGameTime.TotalSeconds;
            // Phases by seconds left: above 7 enter, above 5 breathe, above 4 pause, above 3
            // withdraw, then one rock in each of the last three seconds.
            if (cycleTimer.TotalSeconds > 7)
            {
                rockCount = 0;
                foreach (BossPart b in BossPartList)
                {
                    b.changeMode(BossPart.BossPartMode.Idle);
                }

                if (leftSide)
                {
                    position.X += 300 * dt;
                }
                else
                {
                    position.X -= 300 * dt;
                }
            }
            else if (cycleTimer.TotalSeconds > 5)
            {
                foreach (BossPart b in BossPartList)
                {
                    b.changeMode(BossPart.BossPartMode.Attack);
                }
                // changeMode is sent on every frame of this phase, but the sound and breath happen
                // only once per cycle.
                if (!breathed)
                {
                    level.game.gameAudio.playSound("BigDragonAttack");
                    if (leftSide)
                    {
                        // The breath starts 100 pixels toward the side the boss faces and 50
                        // pixels below its position.
                        level.SpawnDragonBreath(position + new Vector2(100, 50), getBreathCoords(), damage1);
                    }
                    else
                    {
                        level.SpawnDragonBreath(position + new Vector2(-100, 50), getBreathCoords(), damage1);
                    }
                    breathed = true;
                }
            }
            else if (cycleTimer.TotalSeconds > 4)
            {
                breathed = false;
                foreach (BossPart b in BossPartList)
                {
                    b.changeMode(BossPart.BossPartMode.Idle);
                }
            }
            else if (cycleTimer.TotalSeconds > 3)
            {
                foreach (BossPart b in BossPartList)
                {
                    b.changeMode(BossPart.BossPartMode.Idle);
                }

                if (leftSide)
                {
                    position.X -= 300 * dt;
                }
                else
                {
                    position.X += 300 * dt;
                }
            }
            else if (cycleTimer.TotalSeconds > 2)
            {
                // The limits < 1, < 2 and < 3 in successive windows give one rock per second even
                // though these blocks run every frame. Each rock falls straight from y -100 to y
                // 1000 at the player's x at that moment.
                if (rockCount < 1)
                {
                    float x = level.player.Position.X;
                    level.SpawnFallingRock(new Vector2(x, -100), new Vector2(x, 1000), damage2);
                    rockCount++;
                }
            }
            else if (cycleTimer.TotalSeconds > 1)
            {
                if (rockCount < 2)
                {
                    float x = level.player.Position.X;
                    level.SpawnFallingRock(new Vector2(x, -100), new Vector2(x, 1000), damage2);
                    rockCount++;
                }
            }
            else if (cycleTimer.TotalSeconds > 0)
            {
                if (rockCount < 3)
                {
                    float x = level.player.Position.X;
                    level.SpawnFallingRock(new Vector2(x, -100), new Vector2(x, 1000), damage2);
                    rockCount++;
                }
            }

        }

        private void UpdateDying(GameTime gt)
        {
            // TotalHitPoints is reused here as a countdown. From 1000 it drops by 100 per frame,
            // so ten frames spawn 10 orbs each, 100 in all.
            if (TotalHitPoints > 0)
            {
                level.spawnOrbs(position, 10);
                TotalHitPoints -= 100;
            }

            // Sinks one pixel per frame until y reaches 550, so the sinking speed depends on the
            // frame rate.
            if(position.Y < 550)
            {
                position.Y += 1;
            }

            DeathTimer -= gt.ElapsedGameTime;
            // DeathTimer is set in Die. When it runs out, the mode changes to Dead, so KillBoss is
            // called once.
            if (DeathTimer < TimeSpan.Zero)
            {
                BossMode = Mode.Dead;
                this.Level.game.KillBoss(BossType.Dragon);
            }

            foreach (BossPart b in BossPartList)
            {
                b.partMode = BossPart.BossPartMode.Dying;
            }
            
        }

        private void UpdateDead(GameTime gt)
        {
            foreach (BossPart b in BossPartList)
            {
                b.partMode = BossPart.BossPartMode.Dead;
            }
        }

        /// <summary>
        /// Damage lands only while more than 4 and less than 5 seconds remain, which is the pause
        /// after the breath. Setting the timer to exactly 4 closes that window at once, so at most
        /// one hit counts per cycle and the boss moves on to withdrawing.
        /// </summary>
        internal void Hit(int dmg)
        {
            if (cycleTimer.TotalSeconds > 4 && cycleTimer.TotalSeconds < 5)
            {
                cycleTimer = TimeSpan.FromSeconds(4.0);
                // While the first part is in Hit mode, further hits move the timer but deal no
                // damage.
                if (BossPartList[0].partMode != BossPart.BossPartMode.Hit)
                {
                    level.game.gameAudio.playSound("DragonHit");
                    this.hitPoints -= dmg;
                    // The mode check keeps Die from running again on later hits.
                    if (this.hitPoints <= 0 && BossMode != Mode.Dying && BossMode != Mode.Dead)
                    {
                        Die();
                    }
                    foreach (BossPart b in BossPartList)
                    {
                        b.HitPart();
                    }
                }
            }
        }

        internal void Die()
        {
            BossMode = Mode.Dying;
            foreach (BossPart b in BossPartList)
            {
                b.changeMode(BossPart.BossPartMode.Dying);
            }
            level.game.gameAudio.playSound("DragonDie");
            level.game.rumble.Rumble_BossKilled(level.game.gameInput.gamePlayerIndex);
            DeathTimer = TimeSpan.FromSeconds(DeathTime);
        }

        /// <summary>
        /// Returns four waypoints for the breath, each coordinate jittered by getNearRandom. On the
        /// left side, before jitter, they are (600,-100), (1200,-100), (1200,900) and (300,900);
        /// the right side moves the x values toward 0.
        /// </summary>
        private List<Vector2> getBreathCoords()
        {
            List<Vector2> bs = new List<Vector2>();

            if (leftSide)
            {
                bs.Add(new Vector2(getNearRandom(600), getNearRandom(-100)));
                bs.Add(new Vector2(getNearRandom(1200), getNearRandom(-100)));
                bs.Add(new Vector2(getNearRandom(1200), getNearRandom(900)));
                bs.Add(new Vector2(getNearRandom(300), getNearRandom(900)));
            }
            else
            {
                bs.Add(new Vector2(getNearRandom(600), getNearRandom(-100)));
                bs.Add(new Vector2(getNearRandom(0), getNearRandom(-100)));
                bs.Add(new Vector2(getNearRandom(0), getNearRandom(900)));
                bs.Add(new Vector2(getNearRandom(900), getNearRandom(900)));
            }


            return bs;


        }

        /// <summary>
        /// Next's upper bound is exclusive, so the result lies in i-300 through i+299; for 600 that
        /// is 300 to 899.
        /// </summary>
        int getNearRandom(int i)
        {
            return level.r.Next(i - 300, i + 300);
        }

        public override void checkBulletAttack(Bullet b)
        {
            bool success = false;
            foreach (BossPart p in BossPartList)
            {
                // Every part that reports a hit despawns the bullet, but Hit runs only once per
                // check, using the weapon's damage.
                if (p.checkBulletAttack(b)){success = true;
                level.DespawnBullet(b, true);}
            }
            if (success)
                Hit(b.wepData.damage);
        }

        public override void checkMeleeAttack(MeleeWeapon m)
        {
            bool success = false;
            foreach (BossPart p in BossPartList)
            {
                // Damage is applied once even if several parts are struck.
                if (p.checkMeleeAttack(m)) success = true;
            }
            if (success)
                Hit(m.wepData.damage);
        }

        public override void checkPowerAttack(ParticleBeam beam)
        {
            bool success = false;
            foreach (BossPart p in BossPartList)
            {
                if (p.checkPowerAttack(beam)) success = true;
            }
            if (success)
                Hit(beam.damage);
        }

        /// <summary>
        /// All drawing is delegated to the parts.
        /// </summary>
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            foreach (BossPart b in BossPartList)
            {
                b.Draw(gameTime, spriteBatch, true);
            }
        }
    }
}
