/*
 * Checks that save slots outlive a restart by running two or three GameDriver instances one after
 * another on a shared data folder: one writes a save, and a later one boots to the slot screen and
 * reads it back. StartAtSlots passes the splash and title and opens the slot screen, taking an
 * earlier driver's folder or, with none given, letting the driver pick its own, which is how the
 * missing-file case begins without a save.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Xunit;

namespace PlatformHack.Tests
{
    [Collection("Game")]
    public class SaveSlotTests
    {
        // Passes the splash and the title (which reads the save file) and opens the slot screen.
        static GameDriver StartAtSlots(string dataFolder = null)
        {
            GameDriver driver = new GameDriver(dataFolder);
            driver.ToMainMenu();
            driver.Press(Keys.Enter);
            driver.Frames(20);
            return driver;
        }

        [Fact]
        public void GameSavedAtALevelExitIsReadBackAndContinuedAfterARestart()
        {
            string folder;
            using (GameDriver driver = StartAtSlots())
            {
                // The folder is kept so the next driver reads the same save file.
                folder = driver.DataFolder;
                // Enter on the empty first slot starts a new game, and the Enter sent through
                // Guide.OnTextInput submits the name box with nothing typed, which the later check
                // shows as PlayerOne.
                driver.Press(Keys.Enter);
                driver.Frames(5);
                Guide.OnTextInput(driver.Game.Window, new TextInputEventArgs('\r', Keys.Enter));
                driver.Frames(180);
                // Exiting to level 2 and accepting the complete screen leaves slot 0 with level 2
                // unlocked and time played above zero once the driver is gone.
                driver.Game.currentLevel.ExitLevel(2);
                driver.Frames(30);
                driver.Press(Keys.Enter);
                driver.Frames(5);
            }

            using (GameDriver driver = StartAtSlots(folder))
            {
                SaveGameData slot = driver.Game.thisSaveGameList.GetSavedGameData(0);
                Assert.Equal("PlayerOne", slot.charName);
                Assert.Equal(2, slot.levelUnlocked);
                Assert.True(slot.playerExperience.timePlayed > 0);

                // Enter on slot 0 continues that saved game at level 2.
                driver.Press(Keys.Enter);
                driver.Frames(5);
                Assert.Equal(2, driver.Game.levelIndex);
                Assert.NotNull(driver.Game.currentLevel);
            }
        }

        [Fact]
        public void DeletedSlotStaysDeletedAfterARestart()
        {
            string folder;
            using (GameDriver driver = new GameDriver())
            {
                folder = driver.DataFolder;
                // The save is written straight through SaveGame into this driver's folder, without
                // any menu.
                SaveGameList list = new SaveGameList(true);
                list.UpdateSavedGameData(0, new SaveGameData(3, new Inventory(), new Experience(), new PlayerPowers(), "Ada", false, false, false, false, false));
                SaveGame.SaveGameToMemory(StorageDevice.EndShowSelector(StorageDevice.BeginShowSelector(PlayerIndex.One, null, null)), list);
            }

            using (GameDriver driver = StartAtSlots(folder))
            {
                Assert.True(driver.Game.thisSaveGameList.GetSavedGameData(0).enabled);
                // X on the first slot asks to delete it, and Enter confirms, leaving the slot
                // disabled.
                driver.Press(Keys.X);
                Assert.IsType<MessageBoxScreen>(driver.Top<GameScreen>());
                driver.Press(Keys.Enter);
                driver.Frames(5);
                Assert.False(driver.Game.thisSaveGameList.GetSavedGameData(0).enabled);
            }

            // A third driver on the same folder shows the deletion reached the file.
            using (GameDriver driver = StartAtSlots(folder))
                Assert.False(driver.Game.thisSaveGameList.GetSavedGameData(0).enabled);
        }

        [Fact]
        public void MissingSaveFileGivesFiveEmptySlots()
        {
            using (GameDriver driver = StartAtSlots())
            {
                // With no save file the list still holds five slots, all disabled.
                Assert.Equal(5, driver.Game.thisSaveGameList.gameList.Count);
                Assert.All(driver.Game.thisSaveGameList.gameList, slot => Assert.False(slot.enabled));
            }
        }
    }
}
