/*
 * Drives the whole game through a GameDriver, one per test and disposed at the end, to check how
 * levels start, finish, load from map files, respawn the player and show their hint and script
 * screens. Screen changes and loading only show after later frames, so each test steps frames or
 * waits with FramesUntil before it asserts. The Game collection attribute groups these tests with
 * the other game-driving classes, so xUnit runs them one after another rather than in parallel.
 */
using System;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace PlatformHack.Tests
{
    [Collection("Game")]
    public class LevelFlowTests
    {
        [Fact]
        public void NewGameWithANameLoadsLevelOne()
        {
            using (GameDriver driver = new GameDriver())
            {
                // The name given at a new game is stored in save slot 0, which the last assertion
                // reads back.
                driver.NewGame("Bob");

                Assert.Equal(1, driver.Game.levelIndex);
                Assert.Equal(GameState.Play, driver.Game.gameState);
                Assert.Equal("Bob", driver.Game.thisSaveGameList.GetSavedGameData(0).charName);
            }
        }

        [Fact]
        public void NewGameWithAnEmptyNameTakesTheDefaultName()
        {
            using (GameDriver driver = new GameDriver())
            {
                // An empty name is replaced by PlayerOne, read here from the current save data
                // rather than the slot list.
                driver.NewGame("");

                Assert.Equal("PlayerOne", driver.Game.thisSaveGameData.charName);
            }
        }

        [Fact]
        public void ExitingALevelShowsTheCompleteScreenThenLoadsTheNextAndRaisesTheSave()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.NewGame("Bob");
                // After ExitLevel(2) the complete screen is on top within two frames, and level 2
                // follows only once Enter accepts it.
                driver.Game.currentLevel.ExitLevel(2);
                driver.Frames(2);
                Assert.IsType<LevelCompleteScreen>(driver.Top<GameScreen>());

                driver.Press(Keys.Enter);
                // Loading takes several frames, so the unlocked level in slot 0 is read only once
                // the index is 2 and isLoading has cleared.
                driver.FramesUntil(() => driver.Game.levelIndex == 2 && !driver.Game.currentLevel.isLoading);
                Assert.Equal(2, driver.Game.thisSaveGameList.GetSavedGameData(0).levelUnlocked);
            }
        }

        [Fact]
        public void EveryMapLoadsAsALevel()
        {
            using (GameDriver driver = new GameDriver())
            {
                // Maps 1 through 46 are loaded in turn; a map counts as loaded when, one frame
                // later, levelIndex matches and the state is not GameOver.
                for (int level = 1; level <= 46; level++)
                {
                    driver.Game.ChangeLevel(level);
                    driver.Frames(1);
                    Assert.Equal(level, driver.Game.levelIndex);
                    Assert.NotEqual(GameState.GameOver, driver.Game.gameState);
                }
            }
        }

        [Fact]
        public void ADeadPlayerRespawnsWithJump()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.NewGame("Bob");
                Level level = driver.Game.currentLevel;
                level.player.OnKilled();
                // Jump is pressed only after DeathTimer has gone below zero.
                driver.FramesUntil(() => level.player.DeathTimer < TimeSpan.Zero);

                driver.Press(Keys.Space);
                // Respawning builds a new Level object, so the old reference must differ from
                // currentLevel, and its player must be alive.
                Assert.NotSame(level, driver.Game.currentLevel);
                Assert.True(driver.Game.currentLevel.player.IsAlive);
            }
        }

        [Fact]
        public void AHintShowsOnceInALevelWithoutAScriptAndClosesWithEnter()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.NewGame("Bob");
                // Level 3 has no script, and its hint shows as a PopupWindow some frames after the
                // change.
                driver.Game.ChangeLevel(3);
                driver.FramesUntil(() => driver.Top<GameScreen>() is PopupWindow);

                driver.Press(Keys.Enter);
                // Thirty frames after Enter the popup must be gone and play resumed.
                driver.Frames(30);
                Assert.False(driver.Top<GameScreen>() is PopupWindow);
                Assert.Equal(GameState.Play, driver.Game.gameState);
            }
        }

        [Fact]
        public void AScriptTileOpensTheDialogueWhichStepsWithEnterAndLeadsToTheNextLevel()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.NewGame("Bob");
                // The player walks right until stepping on the script tile opens a
                // ScriptWindowScreen.
                driver.HoldUntil(Keys.Right, () => driver.Top<GameScreen>() is ScriptWindowScreen);
                ScriptWindowScreen window = driver.Top<ScriptWindowScreen>();

                // Enter steps the dialogue but keeps the same window on top; Escape then ends it,
                // after which level 2 loads.
                driver.Press(Keys.Enter);
                Assert.Same(window, driver.Top<GameScreen>());
                driver.Press(Keys.Escape);
                driver.FramesUntil(() => driver.Game.levelIndex == 2);
            }
        }

        [Fact]
        public void TheEndingScriptLeadsThroughTheChoiceBackToTheMainMenu()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.NewGame("Bob");
                driver.Game.ChangeLevel(46);
                // The walk right begins only once level 46 has finished loading.
                driver.FramesUntil(() => !driver.Game.currentLevel.isLoading);
                driver.HoldUntil(Keys.Right, () => driver.Top<GameScreen>() is ScriptWindowScreen);

                // Escape ends the ending script, then Enter passes the end-game message box and
                // the complete screen, ending at the credits with the state at GameOver.
                driver.Press(Keys.Escape);
                driver.FramesUntil(() => driver.Top<GameScreen>() is EndGameMessageBoxScreen);
                driver.Press(Keys.Enter);
                driver.FramesUntil(() => driver.Top<GameScreen>() is LevelCompleteScreen);
                driver.Press(Keys.Enter);
                driver.FramesUntil(() => driver.Top<GameScreen>() is CreditsMenuScreen);
                Assert.Equal(GameState.GameOver, driver.Game.gameState);
            }
        }

        [Fact]
        public void TheEndingsHeartsRiseWhereTheCameraLooks()
        {
            using (GameDriver driver = new GameDriver())
            {
                // Hints are switched off so no hint popup opens in this level.
                driver.Game.gameOption.hintOptions = GameOptions.HintOptions.Off;
                // Dots are open tiles, hash marks floor and P the start, here fifty tiles from the
                // left edge.
                Level level = driver.PlayMap(GameWorlds.Wasteland, 46,
                    "............................................................",
                    "............................................................",
                    "..................................................P.........",
                    "############################################################");
                driver.Frames(30);
                level.EndGameKissHer();
                driver.Frames(3);

                // The heart emitter is a private field of GameParticleSystem, so it is read by
                // reflection; if no field named heart exists, GetField returns null and GetValue
                // throws.
                VectorParticleSystem hearts = (VectorParticleSystem)typeof(GameParticleSystem).GetField("heart", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(level.Particles);
                VectorParticle[] shown = hearts.particles.Where(p => p.Active).ToArray();
                Assert.NotEmpty(shown);
                // Each active heart must lie within 1280 units of the player on X.
                Assert.All(shown, p => Assert.InRange(p.Position.X, level.player.Position.X - 1280, level.player.Position.X + 1280));
            }
        }

        [Theory]
        [InlineData(".P.")]
        [InlineData("....")]
        public void MapsWithUnequalLinesOrNoStartAreRejected(string secondLine)
        {
            using (GameDriver driver = new GameDriver())
            {
                // Row ".P." is one character shorter than the others and "...." leaves the map
                // without a P; the Level constructor must throw for either.
                string path = GameDriver.WriteMap("....", secondLine, "####");

                Assert.ThrowsAny<Exception>(() => new Level(driver.Game.Services, path, 3, driver.Game));
            }
        }
    }
}
