/*
 * Supplies the one-line gameplay tips shown to players. GetRandomHint rebuilds the fixed tip list
 * on every call, picks one entry uniformly with the caller's Random and prefixes it with a label.
 * The class keeps no state, so the only thing it needs is a Random instance from the caller. It
 * does not check the player's level or any option before returning a hint.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace PlatformHack
{
    public class Hints
    {
        /// <summary>
        /// The caller owns the Random; calling with identically seeded instances in the same order
        /// reproduces the same sequence of hints.
        /// </summary>
        public static string GetRandomHint(Random r)
        {
            List<string> myHints = GetHintList();
            // Next(Count) returns 0 through Count-1, so every entry can be chosen and the index
            // never runs past the end; with 26 entries, each has a 1 in 26 chance.
            string hint = "Hint: " + myHints[r.Next(myHints.Count)];
            return hint;
        }

        /// <summary>
        /// A new list is built on each call, so nothing a caller does to a returned list carries
        /// over. Entry order matters only for readability, because the selection is uniform.
        /// </summary>
        private static List<string> GetHintList()
        {
            List<string> hints = new List<string>();
            //instructions:
            hints.Add("Hints will show up until you turn level 10.  You can also disable them through the options menu.");
            // The texts describe rules such as the level 10 cutoff, but nothing here enforces
            // them, so a rule changed in game code needs its matching text edited by hand.
            hints.Add("When you level up, you gain one Power Point.  Be sure to spend your points on new skills from the Power Select Menu.");
            hints.Add("You can view a full screen mini map from the Level Map screen");
            hints.Add("You can instantly warp to any level you've beaten through the World Map screen.  Remember, all your progress on the current map will be lost!");

            //combat hints
            hints.Add("If you find yourself fighting enemies that are too difficult, change your tactics.  Or go back to some previous levels and gain some more experience!");
            // Entries can be added or removed freely; the count is read at selection time, so no
            // other number needs updating.
            hints.Add("If you find yourself getting damaged by enemies, dont forget to Dodge Roll!");
            hints.Add("If there's a jump you just can't make, try buying the Double Jump or the Wall Jump from the Power Select screen.");
            hints.Add("You can use the Dodge Roll for a extra distance during any jump.");
            hints.Add("Almost every location in the game can be accessed with only the Wall Jump and the Grapple Hook!");
            hints.Add("The Shield power will dissipate any enemy projectiles, and also fling enemies out of range!");
            hints.Add("Use the Shield in combination with the Pistol and you'll be an unstoppable killing machine!");
            hints.Add("The Grapple Hook can be used to cross wide gaps, but also swing above enemies and rain down death from above!");
            hints.Add("The Power Beam not only causes tons of damage, it pushes enemies out of your way.  Sometimes you merely need to push them off a cliff!");
            hints.Add("Bosses aren't easily damaged by your weapons and abilities.  Their eyes or head will change color when vulnerable!");

            //Descriptions
            hints.Add("The Character Info screen is accessed by pressing Back.  It displays your name, level, hit points, mana points, experience.");
            // The treasure total stated here is plain text and is not computed from any
            // collection.
            hints.Add("Hidden throughout the game are 20 unique treasures.  Collect them all to obtain 100% game completion!");
            hints.Add("The Wall Jump will reset your jump counter, so you can effectively scale any cliff.");
            hints.Add("Each world has its own enemy that spawns from nests.  Birds in the Forest, etc.  Find and destroy the nest to prevent any further spawns!");

            //Controls
            hints.Add("You start off with 1 free Power Point at Level 1!  Be sure to use it to gain an advantage on the early levels!");
            // Control names are literal text and don't follow any input mapping.
            hints.Add("When you Level Up you gain hit points and mana points, and your damage with all weapons and abilities increases.");
            hints.Add("You can aim the Pistol and the Power Beam using the Left Control Stick.  Move it slightly to change aim while standing still.");
            hints.Add("The Right Control Stick is used to pan around the game world.  Use this to extend your visual range, and search out keys, doors and treasure!");
            hints.Add("Left Shoulder will switch between the Beam and the Shield powers.  Right Shoulder will switch between the Grapple Hook and the Power Jump.");
            hints.Add("Don't forget to buff your health!  Double and Quad Health Powers will help you survive the onslaught of enemies you'll encounter in your journey.");
            hints.Add("Both your Health and Mana will slowly regenerate.  If you run low, find a safe spot and hang out for a minute, and soon you'll be good to go!");
            hints.Add("The Power Jump will allow you effectively fly!  But it will rapidly drain your mana!");

            // The list is never empty, so Random.Next in GetRandomHint always gets a positive
            // bound.
            return hints;
        }
    }
}
