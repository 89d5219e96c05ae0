/*
 * Builds the five-entry main menu and starts the menu music when constructed. Each entry's
 * Selected event pushes another screen through ScreenManager, along with the player who chose it.
 * The Exit entry is wired to cancellation, so both the Exit item and the menu's cancel input go
 * through the OnCancel override below, which asks for confirmation before ending the game.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
#endregion

namespace PlatformHack
{   
    /// <summary>
    /// The main menu screen,
    /// </summary>
    class MainMenuScreen : MenuScreen
    {
        #region Construction

        public MainMenuScreen(PlatformerGame game)
            : base("Main Menu", game)
        {
            
            MenuEntry playGameMenuEntry = new MenuEntry("Play Game");
            MenuEntry optionsMenuEntry = new MenuEntry("Options");
            MenuEntry controlsMenuEntry = new MenuEntry("Controls");
            MenuEntry creditsMenuEntry = new MenuEntry("Credits");
            MenuEntry exitMenuEntry = new MenuEntry("Exit");


            // Hook up menu event handlers.
            playGameMenuEntry.Selected += PlayGameMenuEntrySelected;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            controlsMenuEntry.Selected += ControlsMenuEntrySelected;
            creditsMenuEntry.Selected += CreditsMenuEntrySelected;
            // This is the event-handler overload of OnCancel, which calls the virtual OnCancel and
            // so reaches this class's override.
            exitMenuEntry.Selected += OnCancel;

            // Add entries to the menu.
            MenuEntries.Add(playGameMenuEntry);
            // The order of adding sets the on-screen order and the selection index: Play Game is 0
            // and Exit is 4.
            MenuEntries.Add(optionsMenuEntry);
            MenuEntries.Add(controlsMenuEntry);
            MenuEntries.Add(creditsMenuEntry);
            MenuEntries.Add(exitMenuEntry);

            // Music starts every time a main menu is built, including when GameOverScreen returns
            // to it.
            game.gameAudio.playMusic(SongTypes.Menu);
        }
        #endregion

        #region handling input
        void PlayGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Records which player started the game before the load screen is added.
            game.gameInput.gamePlayerIndex = e.PlayerIndex;
            ScreenManager.AddScreen(new GameLoadScreen(game), e.PlayerIndex);
        }

        void ContinueMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, game,
                               new GameplayScreen(game));
            game.gameInput.gamePlayerIndex = e.PlayerIndex;
        }

        void TestGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new WorldMapScreen(game), e.PlayerIndex);
        }

        void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new OptionsMenuScreen(game), e.PlayerIndex);
        }

        void ControlsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new ControlsMenuScreen(game), e.PlayerIndex);
        }

        void CreditsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new CreditsMenuScreen(game), e.PlayerIndex);
        }


        protected override void OnCancel(PlayerIndex playerIndex)
        {
            // In trial mode, when the player who cancelled is signed in, the trial splash screen
            // appears instead of the exit prompt.
            if (Guide.IsTrialMode && Gamer.SignedInGamers[playerIndex] != null)
            {
                ScreenManager.AddScreen(new SplashScreenTrail(game), playerIndex);
            }
            else
            {
                const string message = "Are you sure you want to exit the game?";

                MessageBoxScreen confirmExitMessageBox = new MessageBoxScreen(message);

                // Only Accepted is handled, so the game ends only when the player confirms.
                confirmExitMessageBox.Accepted += ConfirmExitMessageBoxAccepted;

                ScreenManager.AddScreen(confirmExitMessageBox, playerIndex);
            }
        }
        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Exits through the Game that owns the ScreenManager.
            ScreenManager.Game.Exit();
        }
        #endregion
    }
}
