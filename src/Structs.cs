/*
 * Holds small shared gameplay types: a circle with a circle-rectangle overlap test, a per-level
 * treasure flag, the player's inventory and weapon stats. Inventory tracks the weapons found,
 * three keys, treasure collected by level, and which attack-defend and explore powers are
 * selected, cycling those selections against a PlayerPowers set. It also builds WeaponData for the
 * sword and pistol, whose damage scales with level, and can copy itself or be pre-filled for a
 * given level.
 */
using Microsoft.Xna.Framework;

namespace PlatformHack
{
    //Inverted Y circle collision
    public struct Circle
    {
        /// <summary>
        /// Center position of the circle.
        /// </summary>
        public Vector2 Center;

        /// <summary>
        /// Radius of the circle.
        /// </summary>
        public float Radius;

        /// <summary>
        /// Construct a new circle.
        /// </summary>
        public Circle(Vector2 position, float radius)
        {
            Center = position;
            Radius = radius;
        }

        // Determine if a circle and rectangle with inverted Y axis intersect each other
        public bool Intersects(Rectangle rectangle)
        {
            //bottom being top
            Vector2 v = new Vector2(MathHelper.Clamp(Center.X,rectangle.Left, rectangle.Right),
                                    MathHelper.Clamp(Center.Y,rectangle.Top, rectangle.Bottom));

            // Clamping the center into the rectangle gives the rectangle's nearest point, so this
            // vector runs from that point to the center. For example, center (0,0) with radius 5
            // and a rectangle spanning X 3 to 10 and Y -2 to 2 give nearest point (3,0) and
            // distance squared 9, which is under 25, so they intersect.
            Vector2 direction = Center - v;

            float distanceSquared = direction.LengthSquared();

            // Zero distance means the center lies inside or on the rectangle, which counts as a
            // hit for any radius, even 0. Otherwise the test is strict, so a circle that exactly
            // touches an edge does not intersect.
            if (distanceSquared <= 0)
                return true;
            else
                return ((distanceSquared < (Radius * Radius))) ;

        }
    }
    
    /// <summary>
    /// Pairs a level index with whether that level's treasure has been collected.
    /// </summary>
    public struct TreasureStruct
    {
        public int levelIndex;
        public bool chest;

        public TreasureStruct(int lvl, bool chest)
        {
            levelIndex = lvl;
            this.chest = chest;
        }
    }

    /// <summary>
    /// The selected-power fields start at their enum's default value until a Switch method changes
    /// them.
    /// </summary>
    public class Inventory
    {
        public bool Sword;
        public bool Gun;

        public AttackDefendPower attackPowerSelected;
        public ExplorePower explorePowerSelected;

        /// <summary>
        /// Starts empty and grows through getTreasureChest, which adds at most one entry per level.
        /// </summary>
        public System.Collections.Generic.List<TreasureStruct> TreasureChests = new System.Collections.Generic.List<TreasureStruct>();
               
        public KeyStruct playerKeys; //has D, K, Q keys

        /// <summary>
        /// The constructor clears weapons and keys; the treasure list and selected powers keep
        /// their initial values.
        /// </summary>
        public Inventory()
        {
            ResetInventory();
        }

        private System.Collections.Generic.List<TreasureStruct> GetChestList()
        {
            System.Collections.Generic.List<TreasureStruct> list = new System.Collections.Generic.List<TreasureStruct>();
            list.Add(new TreasureStruct(3, false));
            list.Add(new TreasureStruct(10, false));
            list.Add(new TreasureStruct(11, false));
            list.Add(new TreasureStruct(12, false));
            list.Add(new TreasureStruct(18, false));
            list.Add(new TreasureStruct(21, false));
            list.Add(new TreasureStruct(22, false));
            list.Add(new TreasureStruct(28, false));
            list.Add(new TreasureStruct(29, false));
            list.Add(new TreasureStruct(30, false));
            list.Add(new TreasureStruct(31, false));
            list.Add(new TreasureStruct(32, false));
            list.Add(new TreasureStruct(35, false));
            list.Add(new TreasureStruct(36, false));
            list.Add(new TreasureStruct(37, false));
            list.Add(new TreasureStruct(38, false));
            list.Add(new TreasureStruct(39, false));
            list.Add(new TreasureStruct(40, false));
            list.Add(new TreasureStruct(41, false));
            list.Add(new TreasureStruct(42, false));
            return list;
        }

        /// <summary>
        /// Returns the flag of the first entry for that level, or false when the level has no
        /// entry.
        /// </summary>
        public bool CheckTreasureChest(int lvl)
        {
            foreach (TreasureStruct t in TreasureChests)
            {
                if (lvl == t.levelIndex)
                {
                    return t.chest;
                }
            }
            return false;
        }

        /// <summary>
        /// Counts only entries whose flag is set, so an entry stored as false doesn't count.
        /// </summary>
        public int GetNumberChest()
        {
            int num = 0;

            foreach (TreasureStruct t in TreasureChests)
            {
                if (t.chest)
                    num++;
            }

            return num;
        }

        /// <summary>
        /// Only Gun, Sword and the treasure list are carried over; the copy's keys are all false
        /// and its selected powers keep their default values.
        /// </summary>
        public static Inventory copyInventory(Inventory invIn)
        {
            Inventory inv = new Inventory();
            inv.Gun = invIn.Gun;
            inv.Sword = invIn.Sword;
            inv.TreasureChests = new System.Collections.Generic.List<TreasureStruct>();
            inv.TreasureChests = copyChests(invIn.TreasureChests);
            return inv;
        }

        /// <summary>
        /// Builds new entries from each element, so the returned list is independent and marking
        /// treasure on a copy leaves the source list unchanged.
        /// </summary>
        private static System.Collections.Generic.List<TreasureStruct> copyChests(System.Collections.Generic.List<TreasureStruct> chestsIn)
        {
            System.Collections.Generic.List<TreasureStruct> treasureOut = new System.Collections.Generic.List<TreasureStruct>();
            
            for (int i = 0; i < chestsIn.Count; i++)
            {
                TreasureStruct t = new TreasureStruct(chestsIn[i].levelIndex, chestsIn[i].chest);
                treasureOut.Add(t);
            }

            return treasureOut;
        }

        /// <summary>
        /// Unlocks weapons by threshold: level 2 and up gets the sword, and level 5 and up also
        /// gets the gun, so level 3 gets only the sword.
        /// </summary>
        public static Inventory LoadBuffedInventory(int lvl)
        {
            Inventory i = new Inventory();

            if (lvl > 1)
                i.Sword = true;

            if (lvl > 4)
                i.Gun = true;

            return i;
        }

        /// <summary>
        /// Clears both weapons and all three keys but leaves collected treasure and the selected
        /// powers as they are.
        /// </summary>
        public void ResetInventory()
        {
            this.Sword = false;
            Gun = false;
            playerKeys.DKey = false;
            playerKeys.KKey = false;
            playerKeys.QKey = false;
        }

        /// <summary>
        /// Only the sword and gun pickups change inventory state; the other listed items and any
        /// unlisted type have no effect here.
        /// </summary>
        public void addItem(ItemTypes item)
        {
            switch (item)
            {
                case ItemTypes.SwordPowerup:
                    this.Sword = true;
                    break;
                case ItemTypes.GunPowerup:
                    Gun = true;
                    break;
                case ItemTypes.GrappleHook:
                    //nothing
                    break;
                case ItemTypes.JumpBoots:
                    //nothing
                    break;
                case ItemTypes.StickyBoots:
                    //nothing
                    break;
            }
            
        }

        /// <summary>
        /// Adds an entry marked collected only when the level has none. An existing entry is left
        /// untouched, so one already stored as false for that level stays false and
        /// CheckTreasureChest keeps returning false.
        /// </summary>
        public void getTreasureChest(int lvl)
        {
            bool notFound = true;
            for (int i = 0; i < TreasureChests.Count; i++)
            {
                if (TreasureChests[i].levelIndex == lvl)
                    notFound = false;
            }

            if (notFound)
                TreasureChests.Add(new TreasureStruct(lvl, true));
        }

        /// <summary>
        /// Builds fresh stats on each call, so damage follows the level passed in: at level 4 the
        /// sword does 20 and the pistol 32.
        /// </summary>
        public WeaponData getWeapon(bool melee, int lvl)
        {
            if (melee)
            {
                return new WeaponData(WeaponTypes.sword, lvl);
            }
            else
            {
                return new WeaponData(WeaponTypes.pistol, lvl);
            }
        }
       
        /// <summary>
        /// Matches lowercase letters only; any other character, including uppercase, adds nothing.
        /// </summary>
        public void addKey(char k)
        {
            switch (k)
            {
                case 'd':
                    playerKeys.DKey = true;
                    break;
                case 'k':
                    playerKeys.KKey = true;
                    break;
                case 'q':
                    playerKeys.QKey = true;
                    break;
            }
        }

        /// <summary>
        /// Matches uppercase letters only, unlike addKey: after addKey('d'), hasKey('D') is true
        /// and hasKey('d') is false.
        /// </summary>
        public bool hasKey(char k)
        {
            switch (k)
            {
                case 'D':
                    if (playerKeys.DKey)
                        return true;
                    break;
                case 'K':
                    if (playerKeys.KKey)
                        return true;
                    break;
                case 'Q':
                    if (playerKeys.QKey)
                        return true;
                    break;
            }
            return false;
        }

        /// <summary>
        /// Toggles between the best owned beam and the best owned shield. From None it prefers a
        /// beam and falls back to a shield. From either group it moves to the other group's best,
        /// or stays put when none is owned. For example, owning beam and shield with PowerBeam
        /// selected returns Shield, and the next call returns PowerBeam.
        /// </summary>
        public AttackDefendPower SwitchAttackDefendPower(PlayerPowers powers)
        {
            AttackDefendPower retPower;

            //get whatever the best attack defend power for player is
            if (attackPowerSelected == AttackDefendPower.None)
            {
                //if there's any attack power, switch to that
                retPower = GetBestBeam(powers);
                if (retPower == AttackDefendPower.None)
                    retPower = GetBestShield(powers); // no freaking attack power?, just get defense power.
                
                attackPowerSelected = retPower;
            }
            //if shield selected, move to attack power
            else if (attackPowerSelected == AttackDefendPower.Shield 
                || attackPowerSelected == AttackDefendPower.SuperShield
                || attackPowerSelected == AttackDefendPower.DamageShield)
            {
                retPower = GetBestBeam(powers);
                if (retPower == AttackDefendPower.None)
                    return attackPowerSelected; // no freaking attack power?, just stay with selected power.
                
                attackPowerSelected = retPower;
            }
            //if attack selected, move to defense
            else if (attackPowerSelected == AttackDefendPower.PowerBeam
                || attackPowerSelected == AttackDefendPower.SpreadBeam)
            {
                retPower = GetBestShield(powers);
                if (retPower == AttackDefendPower.None)
                    return attackPowerSelected; // no freaking defense power?, just stay with selected power.
                
                attackPowerSelected = retPower;
            }

            // Any value not named in the branches above is returned unchanged.
            return attackPowerSelected;
        }

        private AttackDefendPower GetBestShield(PlayerPowers powers)
        {

            // Ranks damage shield above super shield above plain shield and returns the first one
            // owned.
            if (powers.damageShield)
                return AttackDefendPower.DamageShield;
            else if (powers.superShield)
                return AttackDefendPower.SuperShield;
            else if (powers.shield)
                return AttackDefendPower.Shield;
            else
                return AttackDefendPower.None;
        }

        private AttackDefendPower GetBestBeam(PlayerPowers powers)
        {
            // The spread beam outranks the plain beam.
            if (powers.spreadBeam)
                return AttackDefendPower.SpreadBeam;
            else if (powers.beam)
                return AttackDefendPower.PowerBeam;
            else
                return AttackDefendPower.None;
        }

        /// <summary>
        /// Alternates between grapple and power jump when both are owned. From None, grapple is
        /// preferred, and the selection stays unchanged when the other power is missing.
        /// </summary>
        public ExplorePower SwitchExplorePower(PlayerPowers powers)
        {
            if (explorePowerSelected == ExplorePower.None)
            {
                if (powers.grappleBeam)
                    explorePowerSelected = ExplorePower.Grapple;
                else if (powers.powerJump)
                    explorePowerSelected = ExplorePower.PowerJump;
            }
            else if (explorePowerSelected == ExplorePower.Grapple)
            {
                if (powers.powerJump)
                    explorePowerSelected = ExplorePower.PowerJump;
            }
            else if (explorePowerSelected == ExplorePower.PowerJump)
            {
                if (powers.grappleBeam)
                    explorePowerSelected = ExplorePower.Grapple;
            }
            return explorePowerSelected;
        }
    }

    /// <summary>
    /// Attack stats for one weapon; the boss and damage-only factories set these fields directly.
    /// </summary>
    public class WeaponData
    {
        public WeaponTypes wepType;

        public float swingTime;
        public int damage;
        public bool push;
        public bool multiDamage;
        public bool spread;

        /// <summary>
        /// Types other than sword and pistol get only wepType set, so their other fields stay zero
        /// or false until a caller sets them.
        /// </summary>
        public WeaponData(WeaponTypes wep, int level)
        {
            wepType = wep;

            switch (wep)
            {
                case WeaponTypes.sword:
                    setSwordValues(level);
                    break;
                case WeaponTypes.pistol:
                    setGunValues(level);
                    break;

            }
        }

        private void setGunValues(int level)
        {
            // Pistol: 0.3 second swing, 8 damage per level, push and multi-damage on, spread off.
            setValues(WeaponTypes.pistol, .3f, level * 8, true, true, false);
        }

        private void setSwordValues(int level)
        {
            // Sword: 0.5 second swing, 5 damage per level, push and spread on, multi-damage off.
            setValues(WeaponTypes.sword, .5f, level * 5, true, false, true);
        }

        public void setValues(WeaponTypes wep, float swingTime, int damage, bool push, bool multiDamage, bool spread)
        {
            wepType = wep;
            this.swingTime = swingTime;
            this.damage = damage;
            this.push = push;
            this.multiDamage = multiDamage;
            this.spread = spread;

        }

        /// <summary>
        /// A fixed boss attack not scaled by level: 2 second swing, 25 damage and all three flags
        /// on. GetBossMummySpell returns the same values.
        /// </summary>
        public static WeaponData GetBossWeb()
        {
            WeaponData wep = new WeaponData(WeaponTypes.none, 1);
            wep.wepType = WeaponTypes.none;
            wep.swingTime = 2f;
            wep.damage = 25;
            wep.push = true;
            wep.multiDamage = true;
            wep.spread = true;
            
            return wep;
        }

        public static WeaponData GetBossMummySpell()
        {
            WeaponData wep = new WeaponData(WeaponTypes.none, 1);
            wep.wepType = WeaponTypes.none;
            wep.swingTime = 2f;
            wep.damage = 25;
            wep.push = true;
            wep.multiDamage = true;
            wep.spread = true;

            return wep;
        }

        public static WeaponData GetWeaponDmg(int damage)
        {
            // Starts from the none type, so swingTime stays 0 and only damage and the three flags
            // are set.
            WeaponData wep = new WeaponData( WeaponTypes.none, 1);
            wep.damage = damage;
            wep.push = true;
            wep.multiDamage = true;
            wep.spread = true;

            return wep;
        }
    }
}
