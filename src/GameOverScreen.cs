/*
 * A popup end screen that prints a congratulation and offers two entries. Both Main Menu and Exit,
 * as well as the cancel input, reload a background screen and a fresh main menu through
 * LoadingScreen.Load.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
namespace PlatformHack
{
    class GameOverScreen : MenuScreen
    {
        #region variables
        int score;
        int zombieKills;
        int graveKills;

        #endregion
        public GameOverScreen(PlatformerGame game)
            : base("Game Over", game)
        {
            IsPopup = true;

            MenuEntry playAgainMenuEntry = new MenuEntry("Main Menu");
            MenuEntry exitMenuEntry = new MenuEntry("Exit");

            playAgainMenuEntry.Selected += PlayGameMenuEntrySelected;
            // OnCancel is overridden below to return to the main menu, so this Exit entry does not
            // quit the game.
            exitMenuEntry.Selected += OnCancel;

            // Add entries to the menu.
            MenuEntries.Add(playAgainMenuEntry);
            MenuEntries.Add(exitMenuEntry);
        }

        void PlayGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, game,
                new BackgroundScreen(game), new MainMenuScreen(game));
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            LoadingScreen.Load(ScreenManager, true, playerIndex, game,
                new BackgroundScreen(game), new MainMenuScreen(game));
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            Vector2 position = new Vector2(300, 200);


            // start drawing
            spriteBatch.Begin();

            // Fixed coordinates: the three lines sit at x 300 and y 200, 400 and 600.
            spriteBatch.DrawString(font, "~ CONGRATULATIONS ~", position, Color.Red);
            spriteBatch.DrawString(font, "you beat the game...", position + new Vector2(0, 200), Color.White);
            spriteBatch.DrawString(font, "...for now", position + new Vector2(0, 400), Color.Red);
            
            // stop drawing
            spriteBatch.End();

            // The batch is ended before this call because the base Draw opens its own batch; it
            // then draws the logo and the menu entries over the text.
            base.Draw(gameTime);
        }
    }
}
