/*
 * Holds the save slots: SaveGameData records one slot's character name, unlocked level, inventory,
 * experience, powers and five boss-defeat flags, and SaveGameList keeps the slots in a list that
 * is stored as XML. A record built without arguments has enabled false and marks an empty slot.
 * Reads past the end and deletions hand out fresh empty records instead of shrinking the list, so
 * slot indices stay stable.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    public class SaveGameData
    {
        public bool enabled;
        public String charName;
        public int levelUnlocked;
        public Inventory playerInventory;
        public Experience playerExperience;
        public PlayerPowers playerPowers;
        public bool BanditDead;
        public bool SpiderDead;
        public bool DragonDead;
        public bool MummyDead;
        public bool RobotDead;

        /// <summary>
        /// Defaults for an empty slot: level 1, fresh inventory, experience and powers, no bosses
        /// defeated.
        /// </summary>
        public SaveGameData()
        {
            enabled = false;
            charName = "";
            levelUnlocked = 1;
            playerExperience = new Experience();
            playerInventory = new Inventory();
            playerPowers = new PlayerPowers();
            BanditDead = false;
            SpiderDead = false;
            DragonDead = false;
            MummyDead = false;
            RobotDead = false;
        }

        public SaveGameData(int level, Inventory inv, Experience exp, PlayerPowers powers, String charName, bool banditDead, bool spiderDead, bool dragonDead, bool mummyDead, bool robotDead)
        {
            enabled = true;
            levelUnlocked = level;
            playerExperience = exp;
            playerInventory = inv;
            playerPowers = powers;
            this.charName = charName;
            BanditDead = banditDead;
            SpiderDead = spiderDead;
            DragonDead = dragonDead;
            MummyDead = mummyDead;
            RobotDead = robotDead;
        }

        /// <summary>
        /// Sums the unlocked level, the experience level and the inventory's chest count, plus 2
        /// each for sword and gun. For example, level 3, experience 2, 4 chests and a sword give
        /// 3+2+4+2 = 11. The int sum is returned as a float.
        /// </summary>
        public float GetGameComplete()
        {
            int retVal = 0;
            retVal += levelUnlocked;
            retVal += playerExperience.level;
            retVal += playerInventory.GetNumberChest();
            if (playerInventory.Sword)
                retVal += 2;
            if (playerInventory.Gun)
                retVal += 2;
            return retVal;
        }
    }

    public class SaveGameList
    {
        public List<SaveGameData> gameList;

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor when it rebuilds a list from
        /// the save file.
        /// </summary>
        public SaveGameList()
        {
            gameList = new List<SaveGameData>();
        }

        /// <summary>
        /// The bool value is never read; the call always builds five empty slots.
        /// </summary>
        public SaveGameList(bool newFile)
        {
            gameList = new List<SaveGameData>();
            gameList.Add(new SaveGameData());
            gameList.Add(new SaveGameData());
            gameList.Add(new SaveGameData());
            gameList.Add(new SaveGameData());
            gameList.Add(new SaveGameData());
        }

        public SaveGameList(List<SaveGameData> savedGames)
        {
            gameList = savedGames;
        }

        /// <summary>
        /// index must be an existing slot, or the List indexer throws ArgumentOutOfRangeException.
        /// Returns this so the call can feed straight into a save.
        /// </summary>
        public SaveGameList UpdateSavedGameData(int index, SaveGameData data)
        {
            gameList[index] = data;
            return this;
        }

        public SaveGameData GetSavedGameData(int index)
        {
            // An index at or past Count yields a new empty record that is not stored in the list.
            if (gameList.Count > index)
            {
                return gameList[index];
            }
            else
            {
                return new SaveGameData();
            }
        }

        public SaveGameList DeleteSavedGame(int index)
        {
            if (gameList.Count > index)
                gameList[index] = new SaveGameData();
            return this;
        }
    }
}
