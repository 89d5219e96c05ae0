/*
 * Tracks a player's level, experience points, unspent power points, play time and kill count. A
 * 31-entry threshold table, rebuilt by each constructor from the same formula, maps a level to the
 * total XP at which that level begins. getXP and ForceLevelUp advance the level against this
 * table, and PercentComplete and GetXPNeeded read it; progress stops at level 30. Static helpers
 * copy a record, build one already at a given level, and scale the XP an enemy gives by world and
 * player level.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace PlatformHack
{
    public class Experience
    {
        public int level;
        public int xp;
        public int powerPoints;
        public float timePlayed;
        public int enemiesKilled;

        /// <summary>
        /// Indexed by level: entries 0 and 1 are 0, entry 2 is 100, and the last entry is for level
        /// 30.
        /// </summary>
        private List<int> XPNeededList;

        public int PercentComplete
        {
            get
            {
                if (level < 30)
                {
                    // Progress within the current level as a whole percent. At level 2 with 150
                    // XP, (150-100)/(213-100) gives 44. Level 30 reports 0 because there is no
                    // next entry to measure against.
                    float diff = (float)XPNeededList[level + 1] - XPNeededList[level];
                    float xpToLevel = xp - XPNeededList[level];
                    int percent = (int)Math.Round(((xpToLevel/diff)*100));
                    return percent;
                }
                else
                {
                    return 0;
                }
            }
        }

        public Experience()
        {
            level = 1;
            xp = 0;
            powerPoints = 1;
            //how much XP needed for each level
            XPNeededList = GetXPNeededList();
        }

        /// <summary>
        /// Every field is a value copied onto a fresh instance with its own threshold table, so
        /// later changes to either object don't affect the other.
        /// </summary>
        public static Experience copyXP(Experience xpIn)
        {
            Experience xp = new Experience();
            xp.level = xpIn.level;
            xp.powerPoints = xpIn.powerPoints;
            xp.xp = xpIn.xp;
            xp.enemiesKilled = xpIn.enemiesKilled;
            xp.timePlayed = xpIn.timePlayed;
            return xp;
        }

        /// <summary>
        /// Levels above 30 are capped, and XP is set exactly to that level's threshold so progress
        /// reads 0; power points stay at the constructor's 1.
        /// </summary>
        public static Experience LoadBuffedXP(int lvl)
        {
            if (lvl > 30)
                lvl = 30;

            List<int> xpNeeds = GetXPNeededList();

            Experience exp = new Experience();
            exp.level = lvl;
            exp.xp = xpNeeds[lvl];

            return exp;
        }

        public void ForceLevelUp()
        {
            if (level < 30)
            {
                level++;
                powerPoints++;
                // Setting XP to the new level's threshold keeps PercentComplete at 0 instead of
                // leaving XP below the start of the level.
                xp = XPNeededList[level];
            }
        }

        /// <summary>
        /// Returns true when the added XP reaches the next threshold. At most one level is gained
        /// per call, and at level 30 the XP is not added at all.
        /// </summary>
        public bool getXP(int xp)
        {
            if (level < 30)
            {
                this.xp += xp;

                if (this.xp >= XPNeededList[level + 1])
                {
                    level++;
                    powerPoints++;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The base reward is 10, halved with integer division or multiplied according to the
        /// world. For example, level 15 in Forest1 gets 5, level 5 in Wasteland gets 40, and worlds
        /// not listed always get 10.
        /// </summary>
        public static int getEnemyXP(GameWorlds world, int playerLevel)
        {
            int amt = 10;

            switch (world)
            {
                case GameWorlds.Forest1:
                case GameWorlds.Forest2:
                    if (playerLevel > 20)
                        amt = 0;
                    else if (playerLevel > 10)
                        amt = amt / 2;
                    break;
                case GameWorlds.Mountain:
                    if (playerLevel < 10)
                        amt = amt * 2;
                    else if (playerLevel > 25)
                        amt = 0;
                    else if (playerLevel > 20)
                        amt = amt / 2;
                    break;
                case GameWorlds.Desert:
                    if (playerLevel < 10)
                        amt = amt * 2;
                    else if (playerLevel > 25)
                        amt = amt / 2;
                    break;
                case GameWorlds.Wasteland:
                    if (playerLevel < 10)
                        amt = amt * 4;
                    else if (playerLevel < 20)
                        amt = amt * 2;
                    break;
            }

            return amt;
        }

        public void spendPowerPoints(int points)
        {
            // No check against the current balance is made here.
            powerPoints -= points;
        }

        private static List<int> GetXPNeededList()
        {
            List<int> XPNeededList = new List<int>();
            XPNeededList.Add(0);
            XPNeededList.Add(0);
            XPNeededList.Add(100);

            //each step grows by about 13 percent
            for (int i = 3; i < 31; i++)
            {
                // Each gap is the previous gap times 1.133, rounded: 100, then 113, then 128,
                // giving thresholds 213 and 341 for levels 3 and 4.
                int diff = XPNeededList[i - 1] - XPNeededList[i - 2];
                diff = (int)Math.Round(diff * 1.133f);
                XPNeededList.Add(XPNeededList[i - 1] + diff);
            }

            return XPNeededList;
        }

        /// <summary>
        /// Levels above 30 fall back to the current XP instead of indexing past the end of the
        /// table.
        /// </summary>
        public int GetXPNeeded(int level)
        {
            if (level <= 30)
            {
                return XPNeededList[level];
            }
            else
            {
                //XP in case player wants to level up but screen no longer there
                return xp;
            }
        }

        public void incrementKills()
        {
            enemiesKilled++;
        }

        public void incrementTimePlayed(float seconds)
        {
            timePlayed = timePlayed + seconds;
        }

        public string getTimePlayedLong()
        {
            // Hours come from TotalHours, so they keep counting past 24 instead of rolling into
            // days.
            TimeSpan t = TimeSpan.FromSeconds(timePlayed);
            return string.Format("{0} Hours, {1} Minutes, {2} Seconds", ((int)t.TotalHours).ToString(), t.Minutes.ToString(), t.Seconds.ToString());
        }

        public string getTimePlayedShort()
        {
            TimeSpan t = TimeSpan.FromSeconds(timePlayed);
            // The fields are not zero-padded: 3725 seconds gives 1:2:5.
            return string.Format("{0}:{1}:{2}", ((int)t.TotalHours).ToString(), t.Minutes.ToString(), t.Seconds.ToString());
        }
    }
}
