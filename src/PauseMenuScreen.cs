using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PlatformHack
{
    /// <summary>
    /// The pause menu comes up over the top of the game,
    /// giving the player options to resume or quit.
    /// </summary>
    internal class PauseMenuScreen : MenuScreen
    {
        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public PauseMenuScreen(PlatformerGame game)
            : base("Paused", game)
        {
            // Flag that there is no need for the game to transition
            // off when the pause menu is on top of it.
            IsPopup = true;

            // Create our menu entries.
            MenuEntry ResumeGameMenuEntry = new MenuEntry("Resume Game");
            MenuEntry OptionsMenuEntry = new MenuEntry("Options");
            MenuEntry ControlsMenuEntry = new MenuEntry("Controls");
            MenuEntry QuitGameMenuEntry = new MenuEntry("Quit Game");

            // Hook up menu event handlers.
            ResumeGameMenuEntry.Selected += OnCancel;
            QuitGameMenuEntry.Selected += QuitGameMenuEntrySelected;
            OptionsMenuEntry.Selected += OptionsMenuEntrySelected;
            ControlsMenuEntry.Selected += ControlsMenuEntrySelected;




            // Add entries to the menu.
            MenuEntries.Add(ResumeGameMenuEntry);
            MenuEntries.Add(OptionsMenuEntry);
            MenuEntries.Add(ControlsMenuEntry);
            MenuEntries.Add(QuitGameMenuEntry);

        }
        private void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new OptionsMenuScreen(game),e.PlayerIndex);
        }

        private void ControlsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new ControlsMenuScreen(game),e.PlayerIndex);
        }
        /// <summary>
        /// Event handler for when the Quit Game menu entry is selected.
        /// </summary>
        private void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen("Are you sure you want to quit this game?");

            confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmQuitMessageBox, ControllingPlayer);
        }


        /// <summary>
        /// Event handler for when the user selects ok on the "are you sure
        /// you want to quit" message box. This uses the loading screen to
        /// transition from the game back to the main menu screen.
        /// </summary>
        private void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, false, null, game, new BackgroundScreen(game), new MainMenuScreen(game));
            game.quitGame();
        }

        #endregion

        public override void Draw(GameTime gameTime)
        {
            // Darken down any other screens that were drawn beneath the popup.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);
            base.Draw(gameTime);
        }
    }

}
