/*
 * Lists every saved-game slot as a menu, lets the player move a wrapping cursor over it, and
 * starts, continues or deletes the chosen slot. The constructor builds one entry per slot from the
 * game's save list and starts the menu music. HandleInput moves the cursor and routes select, X
 * and cancel presses to the handlers. Delete only acts after a confirmation box is accepted, and
 * it then rebuilds the entries. Draw shows the logo, a button legend, then each slot name with a
 * line of progress details. The list entries and the save slots share one index, so the cursor
 * value picks both.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace PlatformHack
{
    /// <summary>
    /// The Load Game menu screen is popped over the title screen when
    /// the player chooses the game they want to play
    /// </summary>
    class GameLoadScreen : MenuScreen
    {
        #region Fields

        private string menuTitle;

        /// <summary>
        /// One entry per save slot, in save-list order, so entry i and save slot i always describe
        /// the same game; rebuilt by PopulateMenuEntries.
        /// </summary>
        List<MenuEntry> gameEntries = new List<MenuEntry>();

        /// <summary>
        /// Cursor position, used both as an index into gameEntries and as the save slot index
        /// passed to load and delete.
        /// </summary>
        int selectedGame = 0;

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public GameLoadScreen(PlatformerGame game) : base ( "Select Game", game)
        {
            // Create our menu entries.
            
            menuTitle = "Select Game";

            // Entries must exist before the first Draw or HandleInput, since both index
            // gameEntries by the cursor.
            PopulateMenuEntries();

            

            game.gameAudio.playMusic(SongTypes.Menu);
        }

        private void PopulateMenuEntries()
        {
            // Clearing first lets this run again after a delete without duplicating entries.
            gameEntries.Clear();

            for (int i = 0; i < game.thisSaveGameList.gameList.Count; i++)
            {
                string gameName = game.thisSaveGameList.GetSavedGameData(i).charName;

                // A slot whose character name is empty shows the placeholder text instead of a
                // blank row.
                if (gameName == "") gameName = "EMPTY";

                MenuEntry gameEntry = new MenuEntry(gameName);   

                gameEntries.Add(gameEntry);
            }

            
        }
        #endregion

        #region Handle Input

        /// <summary>
        /// Responds to user input, changing the selected entry and accepting
        /// or cancelling the menu.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Move to the previous menu entry?
            if (input.IsMenuUp(ControllingPlayer))
            {
                // Moving up from the first entry wraps to the last: with 3 entries, 0 becomes -1
                // and then 2.
                selectedGame--;

                if (selectedGame < 0)
                    selectedGame = gameEntries.Count - 1;

               
                game.gameAudio.playSound("SwordWhoosh");
            }

            // Move to the next menu entry?
            if (input.IsMenuDown(ControllingPlayer))
            {
                // Moving down from the last entry wraps to the first: with 3 entries, 2 becomes 3
                // and then 0.
                selectedGame++;

                if (selectedGame >= gameEntries.Count)
                    selectedGame = 0;
                
                game.gameAudio.playSound("SwordWhoosh");
            }

            PlayerIndex playerIndex;
            // Select, X and cancel are checked one after another, so each press found this frame
            // is handled in turn.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                OnSelectGame(selectedGame, playerIndex);
            }

            if (input.IsMenuX(ControllingPlayer, out playerIndex))
            {
                OnDeleteGame(selectedGame, playerIndex);
            }

            if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                OnCancel(playerIndex);
            }
        }
        #endregion

        #region Handle Selections

        /// <summary>
        /// Event handler for when a saved game entry is selected.
        /// </summary>
        protected virtual void OnSelectGame(int gameIndex, PlayerIndex playerIndex)
        {
            // The loading screen with a new gameplay screen is queued before the slot is started
            // or continued, and the player index is recorded for gameplay input.
            LoadingScreen.Load(ScreenManager, true, playerIndex, game, new GameplayScreen( game ));
            

            game.gameInput.gamePlayerIndex = playerIndex;

            // A slot marked enabled already holds a game and is continued; any other slot starts a
            // fresh game in that index.
            if (game.thisSaveGameList.GetSavedGameData(gameIndex).enabled)
            {
                game.continueGame(gameIndex);
            }
            else
            {
                game.startNewGame(gameIndex);
            }
        }

        protected virtual void OnDeleteGame(int gameIndex, PlayerIndex playerIndex)
        {
            // Deleting a slot that is not enabled does nothing, so no confirmation box is shown
            // for it.
            if (game.thisSaveGameList.GetSavedGameData(gameIndex).enabled)
            {
                MessageBoxScreen confirmDeleteMessageBox = new MessageBoxScreen("Are you sure you want to delete this saved game?");

                // The actual delete happens only if the player accepts the box, in ConfirmDelete.
                confirmDeleteMessageBox.Accepted += ConfirmDelete;

                ScreenManager.AddScreen(confirmDeleteMessageBox, playerIndex);
            }
        }
        

        /// <summary>
        /// When the user cancels the menu, leave this screen.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            ExitScreen();
        }

        /// <summary>
        /// Event handler for when the user selects ok on the "Delete game world" message box.
        /// </summary>
        void ConfirmDelete(object sender, PlayerIndexEventArgs e)
        {
            // Deletes the slot under the cursor when the box is accepted, then flags that the save
            // data should be written and rebuilds the entries so the names match the new save
            // list.
            game.thisSaveGameList.DeleteSavedGame(selectedGame);
            game.GameSaveRequested = true;
            PopulateMenuEntries();
        }

        #endregion

        #region Draw

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            spriteBatch.Begin();

            // Logo anchor: horizontally centred in the title-safe area, 50 pixels below its top.
            Vector2 position = new Vector2(spriteBatch.GraphicsDevice.Viewport.TitleSafeArea.Center.X, spriteBatch.GraphicsDevice.Viewport.TitleSafeArea.Y + 50);
            Vector2 titleOrigin = font.MeasureString(menuTitle) / 2;
            
            Color titleColor = new Color(192, 192, 192, (int)TransitionAlpha);
            Texture2D logoImage = game.TextureLoader.MenuTextures.LogoSmall;
            // The origin is half the logo width and zero height, so the logo hangs down from the
            // anchor with its top centre on it.
            spriteBatch.Draw(logoImage,position, null, Color.White, 0,new Vector2(logoImage.Width/2,0),1f,SpriteEffects.None,0);

            // The button legend row starts at x 400, 10 pixels below the bottom of the logo.
            position = new Vector2(400, position.Y + logoImage.Height+10);
            
            
            spriteBatch.Draw(ScreenManager.AButton, position, Color.White);
            // Each legend item is a button icon, a 50 pixel step, its label, then the label width
            // plus 10 pixels before the next icon.
            position += new Vector2(50, 0);
            DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.MediumGothic, "Select", position, Color.Black, Color.White, new Vector2(0, 0), 1f);
            position += new Vector2(ScreenManager.MediumGothic.MeasureString("Select").X + 10, 0);
            
            spriteBatch.Draw(ScreenManager.XButton, position, Color.White);
            position += new Vector2(50, 0);
            DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.MediumGothic, "Delete", position, Color.Black, Color.White, new Vector2(0, 0), 1f);
            position += new Vector2(ScreenManager.MediumGothic.MeasureString("Delete").X + 10, 0);

            spriteBatch.Draw(ScreenManager.BButton, position, Color.White);
            position += new Vector2(50, 0);
            DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.MediumGothic, "Back",  position, Color.Black, Color.White, new Vector2(0, 0), 1f);
            position += new Vector2(ScreenManager.MediumGothic.MeasureString("Back").X + 10, 0);
            

            // The slot list starts 400 pixels right of the title-safe left edge and 80 pixels
            // below the legend row.
            Vector2 gamePosition = new Vector2(spriteBatch.GraphicsDevice.Viewport.TitleSafeArea.X+400, position.Y + 80);

            
            // calculate an offset value for making the menu transition onto and off the screen.
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);
            
            // The squared transition position eases the slide: at position 0.5 the offset is 0.25,
            // moving the list 64 pixels left while sliding on or 128 pixels right while sliding
            // off.
            if (ScreenState == ScreenState.TransitionOn)
                gamePosition.X -= transitionOffset * 256;
            else
                gamePosition.X += transitionOffset * 512;
           
            
            for (int i = 0; i < gameEntries.Count; i++)
            {
                MenuEntry gameEntry = gameEntries[i];

                // No entry is highlighted while another screen covers this one, such as the delete
                // confirmation.
                bool isSelected = IsActive && (i == selectedGame);

                // Draw the menu entry
                gameEntry.Draw(this, gamePosition, isSelected, gameTime);
                // The details line sits 25 pixels under the slot name.
                gamePosition.Y += 25;

                // Get the saved game data
                SaveGameData thisGameInfo = game.thisSaveGameList.GetSavedGameData(i);

                // If the game was never played, don't draw its details
                if (thisGameInfo.playerExperience.timePlayed > 0)
                {
                    // Detail line shows level, short play time and completion percentage, for
                    // example "Lvl 3, ..., 40%".
                    string detailString = string.Format("Lvl {0}, {1}, {2}%",
                    thisGameInfo.playerExperience.level,
                    thisGameInfo.playerExperience.getTimePlayedShort(),
                    thisGameInfo.GetGameComplete()
                    );
                    DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.SmallGothic, detailString, gamePosition + new Vector2(10, 0), Color.White, Color.Black, new Vector2(0, 0), 1f);
                    // The next slot starts the height of the detail text plus 20 pixels lower.
                    gamePosition.Y += ScreenManager.SmallGothic.MeasureString(detailString).Y + 20;
                }
                else
                {
                    // A slot with no play time still advances by one small-font line plus 20
                    // pixels, so every slot takes the same vertical space.
                    gamePosition.Y += ScreenManager.SmallGothic.MeasureString("1").Y + 20;
                }
                
            }            
            
            spriteBatch.End();
        }


        #endregion
    }
}
