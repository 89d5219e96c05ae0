/*
 * Tests rules that need no running game: saving and reading the slot list through a storage
 * device, experience thresholds and the level cap, and the new-press logic of one input button.
 * The save test points XDG_DATA_HOME at a fresh temporary folder so the save file lands there,
 * then clears the variable and deletes the folder in finally, whichever way the test ends.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Xunit;

namespace PlatformHack.Tests
{
    public class RulesTests
    {
        [Fact]
        public void SaveGameListRoundTripsThroughStorage()
        {
            string folder = Path.Combine(Path.GetTempPath(), "PlatformHackTest" + Guid.NewGuid());
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
            try
            {
                Inventory inventory = new Inventory();
                inventory.Sword = true;
                Experience xp = new Experience();
                // 150 points pass the first threshold of 100, so the save should read back at
                // experience level 2.
                xp.getXP(150);
                SaveGameList list = new SaveGameList(true);
                list.UpdateSavedGameData(2, new SaveGameData(7, inventory, xp, new PlayerPowers(), "Ada", true, false, false, false, false));

                // BeginShowSelector has no callback here and is ended at once, giving a device
                // without waiting on any screen.
                StorageDevice device = StorageDevice.EndShowSelector(StorageDevice.BeginShowSelector(PlayerIndex.One, null, null));
                Assert.True(SaveGame.SaveGameToMemory(device, list));
                // The save file sits under the data folder in two nested folders both named after
                // the game.
                string file = Path.Combine(folder, "PlatformHack", "PlatformHack", "PlatformHack.sav");
                Assert.True(File.Exists(file));

                SaveGameData read = SaveGame.LoadGameFromMemory(device).GetSavedGameData(2);
                Assert.Equal("Ada", read.charName);
                Assert.Equal(7, read.levelUnlocked);
                Assert.True(read.playerInventory.Sword);
                Assert.True(read.BanditDead);
                Assert.Equal(2, read.playerExperience.level);
                // A slot that was never written reads back with an empty name.
                Assert.Equal("", SaveGame.LoadGameFromMemory(device).GetSavedGameData(0).charName);

                // a corrupt save reads as five empty slots and leaves the file closed
                File.WriteAllText(file, "not a save");
                Assert.Equal("", SaveGame.LoadGameFromMemory(device).GetSavedGameData(2).charName);
                // Each entry in /proc/self/fd links to an open file, so finding none that links to
                // the save shows the loader closed it after the failed read; this check relies on
                // Linux.
                Assert.DoesNotContain(Directory.GetFiles("/proc/self/fd"), fd => new FileInfo(fd).LinkTarget == file);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ExperienceLevelsUpAtEachThresholdAndGivesAPowerPoint()
        {
            Experience xp = new Experience();

            // 99 points stop one short of the 100 needed for level 2, and one more levels up,
            // after which two power points are held.
            Assert.False(xp.getXP(99));
            Assert.True(xp.getXP(1));
            Assert.Equal(2, xp.level);
            Assert.Equal(2, xp.powerPoints);

            // the step from level 2 to 3 is 13 percent bigger than the first 100
            Assert.False(xp.getXP(112));
            Assert.True(xp.getXP(1));
            // GetXPNeeded(3) is 213 in total, 100 for the first step plus 113 for the second:
            // after 100, adding 112 reaches 212 and is short, and one more reaches 213.
            Assert.Equal(213, xp.GetXPNeeded(3));
        }

        [Fact]
        public void ExperienceStopsAtLevelThirty()
        {
            // LoadBuffedXP is asked for level 40 but the level is held at 30, and even a million
            // more points do not raise it.
            Experience xp = Experience.LoadBuffedXP(40);

            Assert.Equal(30, xp.level);
            Assert.False(xp.getXP(1000000));
            Assert.Equal(30, xp.level);
        }

        [Fact]
        public void ButtonMapReportsANewPressOnlyOnTheFirstFrame()
        {
            GameInput input = new GameInput();
            GameTime time = new GameTime();

            // The keyboard state is set by hand and updateButton called directly, so the button is
            // checked without a real keyboard.
            input.currentKeyboardState = new KeyboardState(Keys.Space);
            input.updateButton(input.JumpButton, time);
            Assert.True(input.JumpButton.isNewPress);
            Assert.True(input.JumpButton.isPressed);

            // getInput moves on to the next frame; with Space still down, the button stays pressed
            // but is no longer a new press.
            input.getInput(time);
            input.currentKeyboardState = new KeyboardState(Keys.Space);
            input.updateButton(input.JumpButton, time);
            Assert.False(input.JumpButton.isNewPress);
            Assert.True(input.JumpButton.isPressed);

            // An empty keyboard state releases the button.
            input.currentKeyboardState = new KeyboardState();
            input.updateButton(input.JumpButton, time);
            Assert.False(input.JumpButton.isPressed);
        }
    }
}
