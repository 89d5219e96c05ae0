/*
 * Builds one-shot dialogue triggers for particular levels and fires each one when the player
 * touches it. The static getScriptTrigger maps a level number to a private builder. Each builder
 * assembles an ordered list of GameScriptItem lines, puts the player picture on the left and the
 * other speaker's picture on the right, and adds the level index to continue to. During play,
 * Update tests the player's bounding rectangle against the trigger's single-pixel point. On the
 * first overlap it puts the player into script mode, hands itself to the game's popup display and
 * deactivates.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.GamerServices;

namespace PlatformHack
{
    public class ScriptTrigger
    {

        /// <summary>
        /// Gives access to the player for the overlap test and to the game for starting the popup;
        /// Update dereferences it every frame, so it must not be null.
        /// </summary>
        private Level lev;
        /// <summary>
        /// The lines in display order; in every script here the flag is true on the player's lines
        /// and false on the other character's.
        /// </summary>
        public List<GameScriptItem> message;
        /// <summary>
        /// Every builder sets this to the player picture and sets rightPic to the other speaker's
        /// picture.
        /// </summary>
        public Texture2D leftPic;  
        public Texture2D rightPic;  
        private Vector2 position;
        /// <summary>
        /// Starts true and is cleared after the first firing; nothing in this class sets it back,
        /// so each trigger plays once.
        /// </summary>
        private bool active;
        /// <summary>
        /// Builders set this from the game's levelIndex at creation time, not from the lvl number
        /// that selected them.
        /// </summary>
        public int nextLvl;

        public Rectangle BoundingRectangle
        {
            get
            {
                // The position is truncated to whole pixels, e.g. (100.7, 50.2) becomes a 1x1 box
                // at (100, 50), so the player's rectangle must cover that exact pixel.
                return new Rectangle((int)position.X, (int)position.Y, 1, 1);
            }
        }

        /// <summary>
        /// Stores the list and textures as references, not copies, and arms the trigger.
        /// </summary>
        public ScriptTrigger(Level lev, Vector2 position, List<GameScriptItem> message, 
            Texture2D leftPic, Texture2D rightPic, int nextLvl)
        {
            this.lev = lev;
            this.position = position;
            this.message = message;
            this.leftPic = leftPic;
            this.rightPic = rightPic;
            this.active = true;
            this.nextLvl = nextLvl;
        }
    
        public void Update(GameTime GT)
        {
            // Without clearing active, the overlap, which lasts over many frames while the player
            // stands on the point, would start the script and reopen the popup on every Update.
            if (lev.player.BoundingRectangle.Intersects(this.BoundingRectangle) && this.active)
            {
                lev.player.StartScript();
                // Passes the trigger itself, so the popup can read message, both portraits and
                // nextLvl from its public fields.
                lev.game.DisplayScriptPopup(this);
                this.active = false;
            }
        }

        /// <summary>
        /// Only levels 1, 2, 4, 8, 14, 24, 34, 43, 45 and 46 have dialogue; any other value, e.g. 3
        /// or 0, returns null, so callers must check the result before updating it. Each call
        /// builds a fresh trigger with a new list, so triggers made by repeated calls never share
        /// state.
        /// </summary>
        public static ScriptTrigger getScriptTrigger(int lvl, Level lev, Vector2 position)
        {
            switch (lvl)
            {
                case 1:
                    return getScriptVillageA(lev, position);
                case 2:
                    return getScriptVillageB(lev, position);
                case 4:
                    return getScriptForestA(lev, position);
                case 8:
                    return getScriptForestB(lev, position);
                case 14:
                    return getScriptForestC(lev, position);
                case 24:
                    return getScriptMountainA(lev, position);
                case 34:
                    return getScriptDesertA(lev, position);
                case 43:
                    return getScriptWastelandA(lev, position);
                case 45:
                    return getScriptWastelandB(lev, position);
                case 46:
                    return getScriptWastelandC(lev, position);
                // Any unlisted number, negatives included, ends up here.
                default:
                    return null;
            }

        }

        //Village  A
        private static ScriptTrigger getScriptVillageA(Level lev, Vector2 position)
        {

            // The opening scene has eleven lines with the girl portrait on the right, and the
            // player's name from the save data is spliced into the first line. The name is
            // concatenated when the trigger is built, so the trigger keeps that text even if the
            // save data changes later.
            Texture2D leftChar = lev.game.TextureLoader.MenuTextures.PlayerPic;
            Texture2D rightChar = lev.game.TextureLoader.MenuTextures.GirlPic;
            
            // Each call creates a new list, so two triggers built for the same level never share
            // or change each other's lines.
            List<GameScriptItem> textArray = new List<GameScriptItem>();
            textArray.Add(new GameScriptItem(false, lev.game.thisSaveGameData.charName + "! So glad you made it!"));
            textArray.Add(new GameScriptItem(true,  "I wouldn't miss this for the world, Sophie"));
            textArray.Add(new GameScriptItem(false, "They say it's going to be the biggest fireworks ever!"));
            textArray.Add(new GameScriptItem(true,  "They'd better.  With all the money they pulled in from the harvest this year..."));
            textArray.Add(new GameScriptItem(false, "And there's going to be dancing after. "));
            textArray.Add(new GameScriptItem(true,  "Oh... Dancing..."));
            textArray.Add(new GameScriptItem(false, "Yes. Dancing, silly!  And rum punch!"));
            textArray.Add(new GameScriptItem(false, "You aren't afraid of a little dancing, are you?"));
            textArray.Add(new GameScriptItem(true,  "Well, after the rum punch I won't be..."));
            textArray.Add(new GameScriptItem(false, "Come on, I'll race you to the town square!"));
            textArray.Add(new GameScriptItem(true,  "Sophie - wait for me!"));

            // levelIndex + 1 is computed once here; e.g. levelIndex 1 stores 2, and a later change
            // to the game's index does not change the stored value.
            return new ScriptTrigger(lev, position, textArray, leftChar, rightChar, lev.game.levelIndex+1);

        }

        /// <summary>
        /// Eighteen lines with the old man portrait, and the player's name goes into the second
        /// line. Some strings have leading or doubled spaces, and the list stores them exactly as
        /// written.
        /// </summary>
        private static ScriptTrigger getScriptVillageB(Level lev, Vector2 position)
        {

            Texture2D leftChar = lev.game.TextureLoader.MenuTextures.PlayerPic;
            Texture2D rightChar = lev.game.TextureLoader.MenuTextures.OldManPic;
            
            List<GameScriptItem> textArray = new List<GameScriptItem>();

            textArray.Add(new GameScriptItem(true,  " Wha... What happened?"));
            textArray.Add(new GameScriptItem(false, lev.game.thisSaveGameData.charName + ".  You must focus.  Bandits have attacked and set the town on fire."));
            textArray.Add(new GameScriptItem(true,  "Bandits?  I didn't see any bandits.  There were just fireworks and a loud..."));
            textArray.Add(new GameScriptItem(false, "The bandits have kidnapped Sophie and killed everyone else.  You're the only one left."));
            textArray.Add(new GameScriptItem(true,  "What?  Killed?  My parents, friends..."));
            textArray.Add(new GameScriptItem(false, "Dead.  There will be time to mourn later.  For now, you must avenge them."));
            textArray.Add(new GameScriptItem(true,  "But how could this be happening?  Everything was just perfect..."));
            textArray.Add(new GameScriptItem(false, "Yes, yes - you were perfectly happy."));
            textArray.Add(new GameScriptItem(false, "A young man in a small village, on the cusp of maturity when a great tragedy forces you to act."));
            textArray.Add(new GameScriptItem(false, "And here you are, getting advice from the mysterious old man with unknown motives..."));
            textArray.Add(new GameScriptItem(false, "...who instructs you to charge forth into the forest, hacking and slashing anything that stands in your path!"));
            textArray.Add(new GameScriptItem(true,  "How did you know my name?  Are you from the village?  Why havn't I seen you before?"));
            textArray.Add(new GameScriptItem(false, "Havn't you heard anything I've been telling you?  This is destiny!"));
            textArray.Add(new GameScriptItem(false, "There will be time for questions later!  But first, you must be after the bandits!  Sophie awaits!"));
            textArray.Add(new GameScriptItem(true,  "But how?  I'm just a kid.  Unarmed."));
            textArray.Add(new GameScriptItem(false, "Then that shall be your first quest!  Find a sword!  I hear there is one stashed in the forest not far from here."));
            textArray.Add(new GameScriptItem(true,  "If you say so..."));
            textArray.Add(new GameScriptItem(false, "I do!  Good luck!"));

            return new ScriptTrigger(lev, position, textArray, leftChar, rightChar, lev.game.levelIndex+1);
        }

        /// <summary>
        /// Twenty-two lines with the old man portrait. The player's name is in the thirteenth line,
        /// which opens six straight lines from the other speaker about absorbing energy from
        /// defeated foes. The lines on mana and experience points follow.
        /// </summary>
        private static ScriptTrigger getScriptForestA(Level lev, Vector2 position)
        {

            Texture2D leftChar = lev.game.TextureLoader.MenuTextures.PlayerPic;
            Texture2D rightChar = lev.game.TextureLoader.MenuTextures.OldManPic;
            
            List<GameScriptItem> textArray = new List<GameScriptItem>();

            textArray.Add(new GameScriptItem(false, "Excellent!  So you managed to find a blade in that chest.  Those bandits don't stand a chance."));
            textArray.Add(new GameScriptItem(true,  "And you say Sophie was kidnapped?  Who has her?"));
            textArray.Add(new GameScriptItem(false, "The bandit king - Boris.  He's guarded by hordes of loyal cuthroats."));
            textArray.Add(new GameScriptItem(false, "But his most lethal defense is an ancient weapon.  A pistol!"));
            textArray.Add(new GameScriptItem(true,  "Pistol?  What's that?"));
            textArray.Add(new GameScriptItem(false, "What have they been teaching you in that village school?"));
            textArray.Add(new GameScriptItem(false, "It's a contraption of steel and wood that flings tiny chunks of metal at very high velocity!"));
            textArray.Add(new GameScriptItem(true,  "Velocity?"));
            textArray.Add(new GameScriptItem(false, "Nevermind.  You need to kill Boris and take his pistol.  Only then will you be able to continue on your quest."));
            textArray.Add(new GameScriptItem(true,  "But what about Sophie?"));
            textArray.Add(new GameScriptItem(false, "Ah yes.  Sophie.  You should find her there."));
            textArray.Add(new GameScriptItem(true,  "She better not be hurt!"));
            textArray.Add(new GameScriptItem(false, "And one more thing.  There's something special about you " + lev.game.thisSaveGameData.charName + "."));
            textArray.Add(new GameScriptItem(false, "You have an ancient power that few posses.  How do you think you survived the bandit attack?"));
            textArray.Add(new GameScriptItem(false, "When you strike down a foe, you will be able to absorb some of their energy."));
            textArray.Add(new GameScriptItem(false, "To you, it may look like little colored floating balls."));
            textArray.Add(new GameScriptItem(false, "Absorb enough, and you'll find yourself with strange and miraculous powers."));
            textArray.Add(new GameScriptItem(false, "To leap high into the air, or summon energy from your fingertips!"));
            textArray.Add(new GameScriptItem(true,  "Cool, I guess."));
            textArray.Add(new GameScriptItem(false, "Just remember - these abilities will drain your spirit.  'Mana' if you will."));
            textArray.Add(new GameScriptItem(false, "And it will require many 'Points' of experience to master all the skills!"));
            textArray.Add(new GameScriptItem(false, "Now go kill some bandits!"));
            
            return new ScriptTrigger(lev, position, textArray, leftChar, rightChar, lev.game.levelIndex+1);

        }

        /// <summary>
        /// Seventeen lines with the old man portrait, and the player's name opens the eleventh
        /// line. Several entries end with trailing spaces, which stay in the stored text.
        /// </summary>
        private static ScriptTrigger getScriptForestB(Level lev, Vector2 position)
        {

            Texture2D leftChar = lev.game.TextureLoader.MenuTextures.PlayerPic;
            Texture2D rightChar = lev.game.TextureLoader.MenuTextures.OldManPic;
            
            List<GameScriptItem> textArray = new List<GameScriptItem>();

            textArray.Add(new GameScriptItem(true,  "Where is she?  You said she'd be here!"));
            textArray.Add(new GameScriptItem(false, "Oh... Did I?  Hmmm...strange."));
            textArray.Add(new GameScriptItem(false, "But you did manage to kill Boris and take his Pistol?"));
            textArray.Add(new GameScriptItem(true,  "Yes.  I have it right here."));
            textArray.Add(new GameScriptItem(false, "A fine piece of work.  Such beautiful craftmanship..."));
            textArray.Add(new GameScriptItem(true,  "Where is Sophie?  That's who I came for."));
            textArray.Add(new GameScriptItem(false, "Aha!  If you look here, it appears there have been signs of a struggle."));
            textArray.Add(new GameScriptItem(true,  "Where?  I don't see any..."));
            textArray.Add(new GameScriptItem(false, "I'm an expert tracker, but it is here, plain as day!  Sophie was here."));
            textArray.Add(new GameScriptItem(false, "But she has been dragged further into the forest.  "));
            textArray.Add(new GameScriptItem(false, lev.game.thisSaveGameData.charName + ", there are dangerous beasts that dwell in the deep forest: spiders, renegade bandits, very pesky birds..."));
            textArray.Add(new GameScriptItem(true,  "You'd better not be lying to me, old man!  What's your name anyway? "));
            textArray.Add(new GameScriptItem(false, "Uhhh... You can call me Sam."));
            textArray.Add(new GameScriptItem(true,  "Sam?  "));
            textArray.Add(new GameScriptItem(false, "Yes.  Sam."));
            textArray.Add(new GameScriptItem(true,  "Ok Sam.  I'll clear this entire forest of every living thing if that's what it takes."));
            textArray.Add(new GameScriptItem(false, "May as well put that gun to good use."));

            return new ScriptTrigger(lev, position, textArray, leftChar, rightChar, lev.game.levelIndex + 1);

        }

        /// <summary>
        /// Eighteen lines with the old man portrait and no inserted player name, so this trigger's
        /// text never depends on the save data.
        /// </summary>
        private static ScriptTrigger getScriptForestC(Level lev, Vector2 position)
        {

            Texture2D leftChar = lev.game.TextureLoader.MenuTextures.PlayerPic;
            Texture2D rightChar = lev.game.TextureLoader.MenuTextures.OldManPic;
            
            List<GameScriptItem> textArray = new List<GameScriptItem>();

            textArray.Add(new GameScriptItem(true,  "What was that thing?  It nearly ate me whole!"));
            textArray.Add(new GameScriptItem(false, "The dread black spider queen Arachnae?  Ah, I may have neglected to inform you of her voracious appetite..."));
            textArray.Add(new GameScriptItem(true,  "Well, she won't be terrorizing anyone else anymore!  You don't think Arachnae ate..."));
            textArray.Add(new GameScriptItem(false, "No, no, no. Of course not.  Sophie is made of tougher stuff than that."));
            textArray.Add(new GameScriptItem(false, "Err.  Not tough, she's gentle and very feminine and all that. "));
            textArray.Add(new GameScriptItem(false, "But like I said.  Destiny!"));
            textArray.Add(new GameScriptItem(false, "The path to Sophie leads on, into the mountains."));
            textArray.Add(new GameScriptItem(true,  "Why am I not surprised?"));
            textArray.Add(new GameScriptItem(false, "You should be.  Life is full of surprises!"));
            textArray.Add(new GameScriptItem(false, "I'm sure you'll be surprised by all the surprises in store for you in the mountains!"));
            textArray.Add(new GameScriptItem(true,  "If I didn't know better, I'd guess you were setting some sort of trap for me..."));
            textArray.Add(new GameScriptItem(false, "Ahhhh... well no.  What I meant was the mountains are home to all sorts   of beasties."));
            textArray.Add(new GameScriptItem(false, "Drakes and goblins.  And some even say an ancient dragon who guards a lair of gold."));
            textArray.Add(new GameScriptItem(false, "I'd bet it was him who kidnapped Sophie from the bandits for himself."));
            textArray.Add(new GameScriptItem(false, "Dragons are hoarders, and what better treasure to covet than a beautiful girl?"));
            textArray.Add(new GameScriptItem(true,  "If I must slay dragons, I'll slay dragons.  But I warn you Sam..."));
            textArray.Add(new GameScriptItem(false, "It's Sam.  Sam is my name, it is..."));
            textArray.Add(new GameScriptItem(true,  "Sure it is."));

            return new ScriptTrigger(lev, position, textArray, leftChar, rightChar, lev.game.levelIndex + 1);
    
        }

        /// <summary>
        /// Eighteen lines with the old man portrait and no player name. The other speaker's closing
        /// lines mention abilities gained earlier, but nothing here checks whether the player has
        /// them.
        /// </summary>
        private static ScriptTrigger getScriptMountainA(Level lev, Vector2 position)
        {

            Texture2D leftChar = lev.game.TextureLoader.MenuTextures.PlayerPic;
            Texture2D rightChar = lev.game.TextureLoader.MenuTextures.OldManPic;
            
            List<GameScriptItem> textArray = new List<GameScriptItem>();

            textArray.Add(new GameScriptItem(false, "You aren't burned are you?  A little crispy on the backside?"));
            textArray.Add(new GameScriptItem(false, "I've heard Draxis likes his dinner medium rare."));
            textArray.Add(new GameScriptItem(true,  "Draxis?  You were familier with that beast?"));
            textArray.Add(new GameScriptItem(false, "That old lizard?  Only in rumor and legend."));
            textArray.Add(new GameScriptItem(false, "The world is well to be rid of him."));
            textArray.Add(new GameScriptItem(false, "And his gold will be distributed fairly to those in need..."));
            textArray.Add(new GameScriptItem(true,  "I didn't come for gold."));
            textArray.Add(new GameScriptItem(false, "Yes, yes.  Sophie.  You are correct.  Where could she be?"));
            textArray.Add(new GameScriptItem(true,  "Apparently the dragon didn't have her.  Who would have the power to carry her this far?"));
            textArray.Add(new GameScriptItem(false, "Well, I've heard talk of a legendary wizard deep in the ruins of the desert."));
            textArray.Add(new GameScriptItem(false, "They say he cheated death, and masters spellcraft, even though he's still wrapped in his funeral clothes!"));
            textArray.Add(new GameScriptItem(false, "If someone could kidnap Sophie this far, it would be him!"));
            textArray.Add(new GameScriptItem(true,  "A desert, hmmm.  Might as well put another notch on my belt."));
            textArray.Add(new GameScriptItem(false, "That's the spirit!  And remember, you're growing in power every time you stab that sword into some wretched creature."));
            textArray.Add(new GameScriptItem(false, "By now, you're probably swinging through the air with the greatest of ease."));
            textArray.Add(new GameScriptItem(false, "If not, you should be!  It can be very useful."));
            textArray.Add(new GameScriptItem(false, "Same with that glowing sphere of blue fire.  I hear that's a real hit with the ladies..."));
            textArray.Add(new GameScriptItem(true,  "I'll be sure to show Sophie all my tricks next time I see her."));
    

            return new ScriptTrigger(lev, position, textArray, leftChar, rightChar, lev.game.levelIndex + 1);
    
        }

        /// <summary>
        /// Twenty-three lines with the old man portrait, making this the longest script here. The
        /// player's name is inserted into the twenty-first line, near the end.
        /// </summary>
        private static ScriptTrigger getScriptDesertA(Level lev, Vector2 position)
        {

            Texture2D leftChar = lev.game.TextureLoader.MenuTextures.PlayerPic;
            Texture2D rightChar = lev.game.TextureLoader.MenuTextures.OldManPic;
            
            List<GameScriptItem> textArray = new List<GameScriptItem>();

            textArray.Add(new GameScriptItem(false, "Ramsees the Eighth.  Dead and gone?  Too good to be true!"));
            textArray.Add(new GameScriptItem(true,  "Another of your old friends?  I should have known."));
            textArray.Add(new GameScriptItem(false, "Like I said. I'd heard in rumor in legend."));
            textArray.Add(new GameScriptItem(false, "News of these powerful sorcerers travels among those in the know."));
            textArray.Add(new GameScriptItem(true,  "So you should probably know a certain someone wasn't there."));
            textArray.Add(new GameScriptItem(true,  "Sam, I'm through.  I've had enough of your wild goose chase."));
            textArray.Add(new GameScriptItem(false, "Wild Sophie Chase, you mean."));
            textArray.Add(new GameScriptItem(true,  "Old Man! You stretch my patience!"));
            textArray.Add(new GameScriptItem(true,  "I ought to take this sword and cut you down for all your lies!  You've used me!"));
            textArray.Add(new GameScriptItem(false, "...Hmmm... Perhaps a bit.  A bit.  And I'm sorry for that."));
            textArray.Add(new GameScriptItem(false, "But you see this is destiny!  "));
            textArray.Add(new GameScriptItem(false, "How often does a promising young man lose everything in a fire and commit his whole being to the path of vengeance?"));
            textArray.Add(new GameScriptItem(false, "It's rarer than you think!"));
            textArray.Add(new GameScriptItem(false, "I'm an old man, I'm getting on in years, I have to think about my health..."));
            textArray.Add(new GameScriptItem(true,  "You aren't kidding.  This sword is looking mighty tempting.  Or maybe this Pistol..."));
            textArray.Add(new GameScriptItem(false, "Alright, alright!  I know where she is."));
            textArray.Add(new GameScriptItem(false, "She's being held in the Fortress of Despair..."));
            textArray.Add(new GameScriptItem(false, "...deep in the wastelands to the south, guarded by automatons and machines of fiery doom."));
            textArray.Add(new GameScriptItem(true,  "How do you know this?"));
            textArray.Add(new GameScriptItem(false, "Because I kidnapped her!"));
            textArray.Add(new GameScriptItem(false, "Thanks for taking out all the competition, " + lev.game.thisSaveGameData.charName + ".  I really do appreciate it!"));            
            textArray.Add(new GameScriptItem(false, "Catch me if you can!"));
            textArray.Add(new GameScriptItem(true,  "Run, Old Man Sam.  Because I'm coming for you."));
            
            return new ScriptTrigger(lev, position, textArray, leftChar, rightChar, lev.game.levelIndex + 1);
    
        }

        /// <summary>
        /// Thirteen lines with the old man portrait and no player name; like the other builders, it
        /// reads levelIndex at the moment the trigger is created.
        /// </summary>
        private static ScriptTrigger getScriptWastelandA(Level lev, Vector2 position)
        {

            Texture2D leftChar = lev.game.TextureLoader.MenuTextures.PlayerPic;
            Texture2D rightChar = lev.game.TextureLoader.MenuTextures.OldManPic;
            
            List<GameScriptItem> textArray = new List<GameScriptItem>();

            textArray.Add(new GameScriptItem(true,  "There you are."));
            textArray.Add(new GameScriptItem(false, "So it comes to this.  I knew I should have tweaked the attack sensors on those battle bots..."));
            textArray.Add(new GameScriptItem(true,  "And Sophie?"));
            textArray.Add(new GameScriptItem(false, "I assure you she's fine.  If you lay down your weapons, you and her can walk away from here."));
            textArray.Add(new GameScriptItem(false, "Head home to your village and start over together."));
            textArray.Add(new GameScriptItem(false, "A happy ending to your fairy tale."));
            textArray.Add(new GameScriptItem(true,  "I'm not leaving without your head on a spike."));
            textArray.Add(new GameScriptItem(false, "Figures.  Inspire a little rightous vengeance and they always turn into rabid animals."));
            textArray.Add(new GameScriptItem(true,  "I've come too far to let you get away with your crimes."));
            textArray.Add(new GameScriptItem(false, "A little kidnapping, a little arson, a little stirring up the bees nest of contemporary arboreal criminality..."));
            textArray.Add(new GameScriptItem(false, "Punishable by death?  I think not!  Perhaps a little penance.  Community service?"));
            textArray.Add(new GameScriptItem(true,  "No! Sophie is alive, so I may show you mercy..."));
            textArray.Add(new GameScriptItem(false, "So be it.  Come and get her!"));

            return new ScriptTrigger(lev, position, textArray, leftChar, rightChar, lev.game.levelIndex + 1);
      
        }

        /// <summary>
        /// Nine lines, the shortest script here, with the old man portrait; the player's name goes
        /// into the seventh line.
        /// </summary>
        private static ScriptTrigger getScriptWastelandB(Level lev, Vector2 position)
        {

            Texture2D leftChar = lev.game.TextureLoader.MenuTextures.PlayerPic;
            Texture2D rightChar = lev.game.TextureLoader.MenuTextures.OldManPic;
            
            List<GameScriptItem> textArray = new List<GameScriptItem>();

            textArray.Add(new GameScriptItem(false, "Argh..."));
            textArray.Add(new GameScriptItem(true,  " Good riddance."));
            textArray.Add(new GameScriptItem(false, "I will say.  You put up a good fight.  Next time I'll have to take away some of your toys first..."));
            textArray.Add(new GameScriptItem(true,  "There will be no next time.  It's over.  Maybe you'll finally shut up."));
            textArray.Add(new GameScriptItem(false, "I should warn you.  Your precious Sophie isn't as innocent as she seems.  *cough*"));
            textArray.Add(new GameScriptItem(false, "I admit, I brought her here.  *cough* *cough*  But I didn't start the fire that burned down your village."));
            textArray.Add(new GameScriptItem(false, "She has the 'gift' as well, " + lev.game.thisSaveGameData.charName + ".  *cough*.  Just like you."));
            textArray.Add(new GameScriptItem(true,  "What?"));
            textArray.Add(new GameScriptItem(false, "Ask her about it.  You'll see... *uuuuunnnnggggggg*"));
       
            return new ScriptTrigger(lev, position, textArray, leftChar, rightChar, lev.game.levelIndex + 1);
        }

        /// <summary>
        /// The closing scene uses the girl portrait again, with fifteen lines and the player's name
        /// in the second, eighth and twelfth. It is the only builder that passes the fixed value
        /// 999 as nextLvl instead of levelIndex + 1.
        /// </summary>
        private static ScriptTrigger getScriptWastelandC(Level lev, Vector2 position)
        {

            Texture2D leftChar = lev.game.TextureLoader.MenuTextures.PlayerPic;
            Texture2D rightChar = lev.game.TextureLoader.MenuTextures.GirlPic;
            
            List<GameScriptItem> textArray = new List<GameScriptItem>();

            textArray.Add(new GameScriptItem(true,  "Sophie!"));
            textArray.Add(new GameScriptItem(false, "*sob* " + lev.game.thisSaveGameData.charName + ".  It's you.  You came all this way..."));
            textArray.Add(new GameScriptItem(true,  "I told you to wait for me *wink*"));
            textArray.Add(new GameScriptItem(false, "I wasn't doing much else, tied up in chains here."));
            textArray.Add(new GameScriptItem(true,  "I'm so sorry.  That damned old man.  Sam."));
            textArray.Add(new GameScriptItem(false, "He was always nattering on about a thousand different things.  About destiny, and some gift.  He said you had it."));
            textArray.Add(new GameScriptItem(true,  "Well.  Yea.  I can't explain it.  These little glowing balls float through the air and then I can jump in mid-air and..."));
            textArray.Add(new GameScriptItem(false, lev.game.thisSaveGameData.charName + ".  It doesn't matter.  You've won.  You've beaten all of Sam's death traps."));
            textArray.Add(new GameScriptItem(true, " So was it true?  Did you catch the village on fire?"));
            textArray.Add(new GameScriptItem(false, " ..."));
            textArray.Add(new GameScriptItem(false, " Yes."));
            textArray.Add(new GameScriptItem(false, "Oh, I'm so sorry " + lev.game.thisSaveGameData.charName + ".  I didn't mean to."));
            textArray.Add(new GameScriptItem(false, "The fireworks just made me feel something, some urge to catch that fire, make it spread."));
            textArray.Add(new GameScriptItem(false, "To bring some excitement to our lives.  I'm sorry it turned out the    way it did."));
            textArray.Add(new GameScriptItem(true, " I'm not."));
        

            return new ScriptTrigger(lev, position, textArray, leftChar, rightChar, 999);
        }
    }
}
