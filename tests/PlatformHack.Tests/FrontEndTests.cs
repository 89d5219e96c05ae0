/*
 * Drives the real game through its front end with simulated key presses. Each test starts a fresh
 * game at the main menu through StartAtMainMenu, then reads the top screen to see where the input
 * led. The tests cover booting to the menu with music playing, changing the sound volume in the
 * options menu, and the Exit path in trial mode.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace PlatformHack.Tests
{
    [Collection("Game")]
    public class FrontEndTests
    {
        static GameDriver StartAtMainMenu()
        {
            GameDriver driver = new GameDriver();
            driver.ToMainMenu();
            return driver;
        }

        [Fact]
        public void GameBootsThroughTheSplashToTheMainMenu()
        {
            using (GameDriver driver = StartAtMainMenu())
            {
                Assert.NotNull(driver.Game.TextureLoader);
                Assert.IsType<MainMenuScreen>(driver.Top<GameScreen>());
                Assert.True(driver.Game.CompletedSplashScreen);
                Assert.Equal(MediaState.Playing, MediaPlayer.State);
            }
        }

        [Fact]
        public void OptionsEntryChangesItsSetting()
        {
            using (GameDriver driver = StartAtMainMenu())
            {
                // Down then Enter opens the options screen; Down then Enter there sets the sound
                // volume to High, which must show up as a master volume of 0.75.
                driver.Press(Keys.Down);
                driver.Press(Keys.Enter);
                Assert.IsType<OptionsMenuScreen>(driver.Top<GameScreen>());

                driver.Press(Keys.Down);
                driver.Press(Keys.Enter);
                Assert.Equal(GameOptions.VolumeOptions.High, driver.Game.gameOption.soundVolumeOption);
                Assert.Equal(0.75f, SoundEffect.MasterVolume);

                driver.Press(Keys.Escape);
                driver.Frames(20);
                Assert.IsType<MainMenuScreen>(driver.Top<GameScreen>());
            }
        }

        [Fact]
        public void ExitInTrialModeShowsTheTrialSplashAndPurchaseLeavesTrialOn()
        {
            using (GameDriver driver = StartAtMainMenu())
            {
                // Up then Enter selects Exit, which in trial mode must bring up the trial splash
                // rather than quit.
                driver.Press(Keys.Up);
                driver.Press(Keys.Enter);
                Assert.IsType<SplashScreenTrail>(driver.Top<GameScreen>());

                // Enter on the trial splash goes to the purchase. The stub's marketplace changes
                // nothing, so trial mode stays on and the main menu returns.
                driver.Press(Keys.Enter);
                driver.Frames(20);
                Assert.True(Guide.IsTrialMode);
                Assert.IsType<MainMenuScreen>(driver.Top<GameScreen>());
            }
        }
    }
}
