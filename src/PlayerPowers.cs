/*
 * Holds the player's power-ups as fifteen independent public bool flags, all false on a new
 * instance. checkOwned and ActivatePower translate a power's display name, such as "Double Jump",
 * into the matching flag, reading it or setting it to true. CopyPlayerPowers builds a separate
 * instance with the same flags, EnableAllPowers turns every flag on, and LoadBuffedPowers combines
 * a new instance with EnableAllPowers. The name strings in the two switches must stay identical
 * for a name that was activated to later report as owned.
 */
using System;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace PlatformHack
{
    public class PlayerPowers
    {
        //bools representing powers which the player has
        public bool powerSword;
        public bool fastGun;
        public bool spreadGun;
        public bool beam;
        public bool spreadBeam;
        public bool shield;
        public bool superShield;
        public bool damageShield;
        public bool doubleHealth;
        public bool quadHealth;
        public bool doubleJump;
        public bool tripleJump;
        public bool powerJump;
        public bool wallJump;
        public bool grappleBeam;

        /// <summary>
        /// Leaves every flag at the bool default of false, so a new instance owns no powers until
        /// ActivatePower or EnableAllPowers is called.
        /// </summary>
        public PlayerPowers()
        {

        }

        /// <summary>
        /// Matching is exact and case-sensitive, so "double jump" or a null name falls to the
        /// default case and returns false rather than throwing.
        /// </summary>
        public bool checkOwned(string powerName)
        {
            switch (powerName)
            {
                // Some keys differ from their field names: "Power Beam" reads beam and "Grapple
                // Hook" reads grappleBeam, so look up the case string, not the field name, when
                // adding or renaming a power.
                case "Power Sword":
                    return this.powerSword;
                case "Power Beam":
                    return this.beam;
                case "Shield":
                    return this.shield;
                case "Double Health":
                    return this.doubleHealth;
                case "Double Jump":
                    return this.doubleJump;
                case "Wall Jump":
                    return this.wallJump;
                case "Fast Gun":
                    return this.fastGun;
                case "Spread Beam":
                    return this.spreadBeam;
                case "Super Shield":
                    return this.superShield;
                case "Quad Health":
                    return this.quadHealth;
                case "Triple Jump":
                    return this.tripleJump;
                case "Grapple Hook":
                    return this.grappleBeam;
                case "Spread Gun":
                    return this.spreadGun;
                case "Damage Shield":
                    return this.damageShield;
                case "Power Jump":
                    return this.powerJump;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Only ever sets a flag to true. Nothing here turns a power off. Repeating a name is
        /// harmless, and an unknown or null name leaves every flag unchanged because there is no
        /// default case.
        /// </summary>
        public void ActivatePower(string powerName)
        {
            switch (powerName)
            {
                case "Power Sword":
                    this.powerSword = true;
                    break;

                case "Power Beam":
                    this.beam = true;
                    break;

                case "Shield":
                    this.shield = true;
                    break;

                case "Double Health":
                    this.doubleHealth = true;
                    break;

                case "Double Jump":
                    this.doubleJump = true;
                    break;

                case "Wall Jump":
                    this.wallJump = true;
                    break;

                case "Fast Gun":
                    this.fastGun = true;
                    break;

                case "Spread Beam":
                    this.spreadBeam = true;
                    break;

                case "Super Shield":
                    this.superShield = true;
                    break;

                case "Quad Health":
                    this.quadHealth = true;
                    break;

                case "Triple Jump":
                    this.tripleJump = true;
                    break;

                case "Grapple Hook":
                    this.grappleBeam = true;
                    break;

                case "Spread Gun":
                    this.spreadGun = true;
                    break;

                case "Damage Shield":
                    this.damageShield = true;
                    break;

                case "Power Jump":
                    this.powerJump = true;
                    break;
                    
            }
        }


        //to avoid reference issues
        public static PlayerPowers CopyPlayerPowers(PlayerPowers powerIn)
        {
            // Copies each of the fifteen flags into a fresh instance, so later changes to either
            // object do not show up in the other. A new flag must also be added here, in
            // EnableAllPowers and in both switches, or copies and buffed loads will silently drop
            // it. A null powerIn throws on the first read below.
            PlayerPowers powerOut = new PlayerPowers();
            powerOut.powerSword = powerIn.powerSword;
            powerOut.fastGun = powerIn.fastGun;
            powerOut.spreadGun = powerIn.spreadGun;
            powerOut.beam = powerIn.beam;
            powerOut.spreadBeam = powerIn.spreadBeam;
            powerOut.shield = powerIn.shield;
            powerOut.superShield = powerIn.superShield;
            powerOut.damageShield = powerIn.damageShield;
            powerOut.doubleHealth = powerIn.doubleHealth;
            powerOut.quadHealth = powerIn.quadHealth;
            powerOut.doubleJump = powerIn.doubleJump;
            powerOut.tripleJump = powerIn.tripleJump;
            powerOut.powerJump = powerIn.powerJump;
            powerOut.wallJump = powerIn.wallJump;
            powerOut.grappleBeam = powerIn.grappleBeam;

            return powerOut;
        }

        /// <summary>
        /// Sets every flag, including both tiers of each family such as doubleJump and tripleJump.
        /// The two tiers are separate flags, and turning one on here does not depend on the other.
        /// </summary>
        public void EnableAllPowers()
        {
            this.powerSword = true;
            this.fastGun = true;
            this.spreadGun = true;
            this.beam = true;
            this.spreadBeam = true;
            this.shield = true;
            this.superShield = true;
            this.damageShield = true;
            this.doubleHealth = true;
            this.quadHealth = true;
            this.doubleJump = true;
            this.tripleJump = true;
            this.powerJump = true;
            this.wallJump = true;
            this.grappleBeam = true;
        }

        /// <summary>
        /// Equivalent to creating a new instance and calling EnableAllPowers, returning a player
        /// state with all fifteen powers owned.
        /// </summary>
        public static PlayerPowers LoadBuffedPowers()
        {
            PlayerPowers powers = new PlayerPowers();
            powers.EnableAllPowers();
            return powers;
        }
    }
}
