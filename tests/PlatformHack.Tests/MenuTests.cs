/*
 * Checks the pause menu, the power shop, tab cycling between the four menu screens and both world
 * maps by feeding key presses to a running game. Most tests begin through StartInLevel, which puts
 * a save with a chosen level and number of power points into slot 0 and plays the menu path into
 * that level, so each starts in play at level 6 with a known budget. Assertions read the top
 * screen of the driver's stack and the player's powers and experience straight after each press.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace PlatformHack.Tests
{
    [Collection("Game")]
    public class MenuTests
    {
        /// <summary>
        /// Boots to the main menu, gives slot 0 a saved game at the given level with the given
        /// power points, continues it through Play Game and the slot screen and closes the level's
        /// opening hint.
        /// </summary>
        static GameDriver StartInLevel(int level, int powerPoints)
        {
            GameDriver driver = new GameDriver();
            driver.ToMainMenu();
            Experience xp = new Experience();
            xp.powerPoints = powerPoints;
            driver.Game.thisSaveGameList.UpdateSavedGameData(0, new SaveGameData(level, new Inventory(), xp, new PlayerPowers(), "Ada", false, false, false, false, false));
            // The first Enter picks Play Game and the second the slot screen's first slot; the 200
            // frames give the level time to load before the hint is closed.
            driver.Press(Keys.Enter);
            driver.Press(Keys.Enter);
            driver.Frames(200);
            // the level opens with a hint popup
            driver.Press(Keys.Enter);
            driver.Frames(20);
            return driver;
        }

        /// <summary>
        /// Reads currentLevel's player afresh on each call, since a respawn or level change
        /// replaces the Level object.
        /// </summary>
        static Player Player(GameDriver driver)
        {
            return driver.Game.currentLevel.player;
        }

        [Fact]
        public void PauseResumesAndQuitReturnsToTheMainMenu()
        {
            using (GameDriver driver = StartInLevel(6, 1))
            {
                // Escape opens the pause menu and switches gameState to Menu; Enter on its first
                // entry resumes, marking the screen as exiting and returning to Play.
                driver.Press(Keys.Escape);
                PauseMenuScreen pause = driver.Top<PauseMenuScreen>();
                Assert.NotNull(pause);
                Assert.Equal(GameState.Menu, driver.Game.gameState);

                driver.Press(Keys.Enter);
                Assert.True(pause.IsExiting);
                Assert.Equal(GameState.Play, driver.Game.gameState);

                // Up moves to the quit entry, which asks for confirmation in a message box; after
                // Enter and sixty frames the main menu is on top and no level is held.
                driver.Press(Keys.Escape);
                driver.Press(Keys.Up);
                driver.Press(Keys.Enter);
                Assert.IsType<MessageBoxScreen>(driver.Top<GameScreen>());
                driver.Press(Keys.Enter);
                driver.Frames(60);
                Assert.IsType<MainMenuScreen>(driver.Top<GameScreen>());
                Assert.Null(driver.Game.currentLevel);
            }
        }

        [Fact]
        public void BuyingDoubleHealthSpendsThePointAndDoublesHealth()
        {
            using (GameDriver driver = StartInLevel(6, 2))
            {
                // Health is read before buying so it can be compared with the doubled value.
                int health = Player(driver).TotalHitPoints;
                driver.Press(Keys.M);
                Assert.IsType<PowerSelectScreen>(driver.Top<GameScreen>());

                // Three Right presses reach Double Health; the first Enter picks it and the second
                // confirms, spending one of the two points.
                driver.Press(Keys.Right);
                driver.Press(Keys.Right);
                driver.Press(Keys.Right);
                driver.Press(Keys.Enter);
                driver.Press(Keys.Enter);

                Assert.True(Player(driver).playerPowers.doubleHealth);
                Assert.Equal(1, Player(driver).playerExperience.powerPoints);
                Assert.Equal(2 * health, Player(driver).TotalHitPoints);

                // Escape closes the power screen, and play resumes within twenty frames.
                driver.Press(Keys.Escape);
                driver.Frames(20);
                Assert.Equal(GameState.Play, driver.Game.gameState);
            }
        }

        [Fact]
        public void ALockedPowerOrOneTooDearIsNotBought()
        {
            using (GameDriver driver = StartInLevel(6, 1))
            {
                // The power one step right is locked, so Enter brings a message box, the beam is
                // not bought and Enter closes the box.
                driver.Press(Keys.M);
                driver.Press(Keys.Right);
                driver.Press(Keys.Enter);
                Assert.IsType<MessageBoxScreen>(driver.Top<GameScreen>());
                driver.Press(Keys.Enter);
                Assert.False(Player(driver).playerPowers.beam);

                // Spread Beam above costs more than the one point held, so Enter changes nothing:
                // the power screen stays on top and the point is kept.
                driver.Press(Keys.Up);
                driver.Press(Keys.Enter);
                Assert.IsType<PowerSelectScreen>(driver.Top<GameScreen>());
                Assert.False(Player(driver).playerPowers.spreadBeam);
                Assert.Equal(1, Player(driver).playerExperience.powerPoints);

                // Fast Gun, left of Spread Beam, needs the Power Sword below it
                driver.Press(Keys.Left);
                driver.Press(Keys.Enter);
                Assert.IsType<PowerSelectScreen>(driver.Top<GameScreen>());
                Assert.False(Player(driver).playerPowers.fastGun);
            }
        }

        [Fact]
        public void TheTriggersCycleThroughTheFourTabsBothWays()
        {
            using (GameDriver driver = StartInLevel(6, 1))
            {
                // Z steps forward through the tabs, power, map, character info, world map and back
                // to power; LeftAlt steps the other way.
                driver.Press(Keys.M);
                driver.Press(Keys.Z);
                Assert.IsType<MapMenu>(driver.Top<GameScreen>());
                driver.Press(Keys.Z);
                Assert.IsType<CharInfoMenu>(driver.Top<GameScreen>());
                driver.Press(Keys.Z);
                Assert.IsType<WorldMapPopupScreen>(driver.Top<GameScreen>());
                driver.Press(Keys.Z);
                Assert.IsType<PowerSelectScreen>(driver.Top<GameScreen>());

                driver.Press(Keys.LeftAlt);
                Assert.IsType<WorldMapPopupScreen>(driver.Top<GameScreen>());
                driver.Press(Keys.LeftAlt);
                Assert.IsType<CharInfoMenu>(driver.Top<GameScreen>());
            }
        }

        [Fact]
        public void TheTestWorldMapStopsAtTheSavedUnlockedLevel()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.ToMainMenu();
                // levelUnlocked is set on the current save directly, and the test world map is
                // pushed onto the screen manager by hand rather than through a menu.
                driver.Game.thisSaveGameData.levelUnlocked = 6;
                driver.Game.screenManager.AddScreen(new WorldMapScreen(driver.Game), PlayerIndex.One);
                driver.Frames(2);

                // Village, Forest I, Forest II (level 6), then level 7 is locked
                for (int i = 0; i < 4; i++)
                    driver.Press(Keys.Right);
                // Enter loads the level under the cursor, so the index equals the saved unlocked
                // level.
                driver.Press(Keys.Enter);
                Assert.Equal(6, driver.Game.levelIndex);
            }
        }

        [Fact]
        public void WorldMapRefusesALockedLevelAndWarpsToAnUnlockedOne()
        {
            using (GameDriver driver = StartInLevel(6, 1))
            {
                driver.Press(Keys.M);
                // LeftAlt from the power screen steps back one tab to the world map popup.
                driver.Press(Keys.LeftAlt);
                Assert.IsType<WorldMapPopupScreen>(driver.Top<GameScreen>());

                // Level 7 is locked, so Right stays on 6 and Left then moves to 5.
                driver.Press(Keys.Right);
                driver.Press(Keys.Left);
                driver.Press(Keys.Enter);
                // Choosing level 5 asks for confirmation in a message box; Enter then rebuilds the
                // level as a new Level object at index 5.
                Assert.IsType<MessageBoxScreen>(driver.Top<GameScreen>());
                Level before = driver.Game.currentLevel;
                driver.Press(Keys.Enter);

                Assert.Equal(5, driver.Game.levelIndex);
                Assert.NotSame(before, driver.Game.currentLevel);
            }
        }
    }
}
