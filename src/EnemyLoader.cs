/*
 * Holds a fixed table of enemy and NPC stats keyed by spawn name. getEnemy maps a name string to a
 * filled EnemyData value through a switch, and any name it does not list falls back to a weak
 * spider. Several keys share one display name and differ only in attack style, timing or damage,
 * so the key picks the variant while name holds the shared identity.
 */
using System.Linq;

namespace PlatformHack
{
    /// <summary>
    /// Enemy's Data for themselves
    /// </summary>
    public struct EnemyData
    {
        /// <summary>
        /// Hit points; the table values range from 1 for NPCs to 1200 for BigRobot.
        /// </summary>
        public int hitPoints;

        /// <summary>
        /// Amount to decrement from the player when hit
        /// </summary>
        public int damage;

        /// <summary>
        /// How often the enemy can shoot
        /// </summary>
        public float attackTime;

        /// <summary>
        /// A second timer value next to attackTime; ranged and spell variants get longer values
        /// than melee ones, such as 10 for BigRobotMissile against 0.2.
        /// </summary>
        public float shootTime;

        /// <summary>
        /// how fast the enemy moves
        /// </summary>
        public float moveSpeed;


        /// <summary>
        /// how the enemy attacks or get attacked
        /// </summary>
        public EnemyAttackType attackType;

        /// <summary>
        /// what behavior the enemy uses to do things
        /// </summary>
        public EnemyMoveType moveType;

        /// <summary>
        /// The shared identity of the enemy, not the lookup key: BanditSlash and BanditThrow both
        /// produce Bandit, and MiniBoss produces BanditBoss.
        /// </summary>
        public string name;

        /// <summary>
        /// Arguments follow the column order in getEnemy's table comment, so each row's values line
        /// up with these parameters.
        /// </summary>
        public EnemyData(int hp, int dmg, float atkTime, float shootTime, float moveSpeed, EnemyAttackType atkType, EnemyMoveType moveType, string name)
        {
            hitPoints = hp;
            damage = dmg;
            attackTime = atkTime;
            this.shootTime = shootTime;
            this.moveSpeed = moveSpeed;
            attackType = atkType;
            this.moveType = moveType;
            this.name = name;
        }
    }

    public class EnemyLoader
    {
        /// <summary>
        /// Returns an EnemyData struct based on the passed in string
        /// </summary>
        /// <param name="name">the string that names the type of enemy</param>
        public static EnemyData getEnemy(string name)
            {
            // Matching is exact and case-sensitive; a null or unlisted name reaches default rather
            // than throwing.
            switch (name)
            {
                //[HP,    DMG,  ATK,  SHOOT,  MOVESPEED,  ATYPE,                MTYPE,     NAME]
                case "BanditSlash":
                    // Each case returns a new struct value, so callers get their own copy, and
                    // changing it does not alter the table.
                    return new EnemyData(10, 9, 0.2f, 0.2f, 100f, EnemyAttackType.Melee, EnemyMoveType.Pace, "Bandit");
                // The thrown variant hits for less, 5 against 9, but has a shootTime of 2 instead
                // of 0.2.
                case "BanditThrow":
                    return new EnemyData(10, 5, 0.2f, 2f, 100f, EnemyAttackType.RangedThrown, EnemyMoveType.Pace, "Bandit");
                case "JumpingSpider":
                    return new EnemyData(50, 25, 0.2f, 2f, 100f, EnemyAttackType.Touch, EnemyMoveType.Jumper, "Spider");
                case "Spider":
                    return new EnemyData(50, 25, 0.2f, 2f, 100f, EnemyAttackType.Touch, EnemyMoveType.Pace, "Spider");
                case "Bird":
                    return new EnemyData(5, 5, 0.2f, 2f, 300f, EnemyAttackType.Touch, EnemyMoveType.Fly, "Bird");
                case "MiniBoss":
                    return new EnemyData(100, 10, 0.2f, 2f, 600f, EnemyAttackType.RangedBullet, EnemyMoveType.Defender, "BanditBoss");
                case "Drone":
                    return new EnemyData(600, 50, 0.2f, 2f, 300f, EnemyAttackType.Touch, EnemyMoveType.Fly, "Drone");
                case "BigRobot":
                    return new EnemyData(1200, 400, 0.2f, 0.2f, 100f, EnemyAttackType.Melee, EnemyMoveType.Pace, "BigRobot");
                // Same hit points as BigRobot, with lower damage and the longest shootTime in the
                // table, 10.
                case "BigRobotMissile":
                    return new EnemyData(1200, 300, 0.2f, 10f, 100f, EnemyAttackType.Missile, EnemyMoveType.Pace, "BigRobot");
                case "Robot":
                    return new EnemyData(900, 150, 0.2f, 0.2f, 200f, EnemyAttackType.Melee, EnemyMoveType.Pace, "Robot");
                case "RobotLazer":
                    return new EnemyData(900, 100, 0.2f, 2f, 100f, EnemyAttackType.Lazer, EnemyMoveType.Pace, "Robot");
                case "Bug":
                    return new EnemyData(200, 50, 0.2f, 2f, 300f, EnemyAttackType.Touch, EnemyMoveType.Fly, "Bug");
                case "Dervish":
                    return new EnemyData(600, 250, 0.2f, 0.2f, 300f, EnemyAttackType.Melee, EnemyMoveType.Pace, "Dervish");
                case "DervishMage":
                    return new EnemyData(600, 100, 0.2f, 5f, 100f, EnemyAttackType.Spell, EnemyMoveType.Pace, "Dervish");
                case "Scorpion":
                    return new EnemyData(600, 200, 0.2f, 0.2f, 100f, EnemyAttackType.Melee, EnemyMoveType.Pace, "Scorpion");
                case "ScorpionRanged":
                    return new EnemyData(600, 150, 0.2f, 2f, 100f, EnemyAttackType.PoisonDart, EnemyMoveType.Pace, "Scorpion");
                case "Drake":
                    return new EnemyData(100, 25, 0.2f, 2f, 300f, EnemyAttackType.Touch, EnemyMoveType.Fly, "Drake");
                case "Goblin":
                    return new EnemyData(200, 75, 0.2f, 0.2f, 100f, EnemyAttackType.Melee, EnemyMoveType.Pace, "Goblin");
                case "GoblinThrow":
                    return new EnemyData(200, 50, 0.2f, 2f, 100f, EnemyAttackType.RangedThrown, EnemyMoveType.Pace, "Goblin");
                case "Dragon":
                    // The dragons are the only fighting enemies with an attackTime of 1 instead of
                    // 0.2.
                    return new EnemyData(400, 200, 1f, 1f, 200f, EnemyAttackType.Melee, EnemyMoveType.Pace, "Dragon");
                case "FireDragon":
                    return new EnemyData(400, 150, 1f, 5f, 75f, EnemyAttackType.FireBrath, EnemyMoveType.Pace, "Dragon");
                case "OldMan":
                    // NPC rows have 1 hit point, 0 damage and no attack, and differ only in name.
                    return new EnemyData(1, 0, 1f, 5f, 75f, EnemyAttackType.None, EnemyMoveType.NPC, "OldMan");
                case "Girl":
                    return new EnemyData(1, 0, 1f, 5f, 75f, EnemyAttackType.None, EnemyMoveType.NPC, "Girl");
                case "RobotSuit":
                    return new EnemyData(1, 0, 1f, 5f, 75f, EnemyAttackType.None, EnemyMoveType.NPC, "RobotSuit");
                case "RobotSuitDead":
                    return new EnemyData(1, 0, 1f, 5f, 75f, EnemyAttackType.None, EnemyMoveType.NPC, "RobotSuitDead");
                    
                default:
                    // Fallback for unlisted names: 1 hit point, 1 damage, touch attack, pacing,
                    // named Spider.
                    return new EnemyData(1, 1, 0.2f, 0.2f, 100f, EnemyAttackType.Touch, EnemyMoveType.Pace, "Spider");//failsafe
            }

        }
    }
}
