/*
 * Shows the current level's mini map and a colour key in a popup drawn over gameplay, and routes
 * controller input while it is open. The shoulder triggers swap this popup for the neighbouring
 * menu screens, while select or cancel raises the matching event and closes it. Closing through
 * this class's ExitScreen returns the game to play and starts the menu close timer; the trigger
 * paths call the base ExitScreen instead, so the game state is left as it is while another menu
 * opens. Draw positions everything relative to the top-left corner of the centred popup
 * background.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace PlatformHack
{
    /// <summary>
    /// The map menu comes up over the top of the game,
    /// showing the level map and its key.
    /// </summary>
    class MapMenu : GameScreen
    {
        #region Events

        /// <summary>
        /// Raised when the player presses select, with the index of the player who pressed it.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Accepted;
        /// <summary>
        /// Raised when the player presses cancel, with the index of the player who pressed it.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Cancelled;

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public MapMenu(PlatformerGame game)
        {
            // As a popup, this screen is drawn over the screen beneath it.
            IsPopup = true;
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);

            this.game = game;
        }


        #endregion

        #region Handle Input
        /// <summary>
        /// HandleInput.  This is called to decide what to do if the map menu gets focus.
        /// The triggers switch to the neighbouring menu screens.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            // Right trigger opens the power selection screen in place of this one.
            if (input.IsNewButtonPress(Buttons.RightTrigger, ControllingPlayer, out playerIndex))
            {
                ScreenManager.AddScreen(new PowerSelectScreen(game), playerIndex);
                // The base ExitScreen is called on purpose here: it skips this class's version, so
                // gameState is not set back to Play and the menu close timer is not started while
                // the next menu takes over.
                base.ExitScreen();
            }
            if (input.IsNewButtonPress(Buttons.LeftTrigger, ControllingPlayer, out playerIndex))
            {
                // Left trigger opens the character info screen in place of this one, again leaving
                // the game state untouched.
                ScreenManager.AddScreen(new CharInfoMenu(game), playerIndex);
                base.ExitScreen();
            }

            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // Listeners are notified before the screen closes; with none attached the popup
                // still closes.
                if (Accepted != null)
                    Accepted(this, new PlayerIndexEventArgs(playerIndex));

                ExitScreen();

                // Returning here keeps a single frame from both accepting and cancelling.
                return;
            }
            
            if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                if (Cancelled != null)
                    Cancelled(this, new PlayerIndexEventArgs(playerIndex));

                ExitScreen();
            }

            
        }
        #endregion       

        #region ExitScreen

        /// <summary>
        /// Declared with new-style hiding rather than override, so only calls made through a
        /// MapMenu reference reach this version; calls through a GameScreen reference go straight
        /// to the base ExitScreen.
        /// </summary>
        public void ExitScreen()
        {
            if (game != null)
            {
                // Closing the popup hands control back to gameplay and starts the menu close timer
                // from the game's configured duration in seconds.
                game.gameState = GameState.Play;
                game.MenuCloseTimer = TimeSpan.FromSeconds( game.MenuCloseTime );
            }
            base.ExitScreen();
        }
        #endregion

        #region Draw


        /// <summary>
        /// Draws the map menu screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();

            Color TextColor = new Color(217, 150, 54);

            // Centre of the whole viewport; the popup is centred here.
            Vector2 screenCenter = new Vector2(spriteBatch.GraphicsDevice.Viewport.Bounds.Center.X, spriteBatch.GraphicsDevice.Viewport.Bounds.Center.Y);
            // Half the popup background size, used as its draw origin so the texture's centre
            // lands on the screen centre.
            Vector2 popUpOrigin = new Vector2(game.TextureLoader.HUDTextures.SelectPopupBG.Width / 2, game.TextureLoader.HUDTextures.SelectPopupBG.Height / 2);
            // Top-left corner of the popup on screen; every later position in this method is
            // measured from it.
            Vector2 popUpCeilingOrigin = new Vector2(screenCenter.X - popUpOrigin.X, screenCenter.Y - popUpOrigin.Y);

            spriteBatch.Draw(game.TextureLoader.HUDTextures.SelectPopupBG, screenCenter, null, Color.White, 0f, popUpOrigin, 1f, SpriteEffects.None, 0);

            // The mini map is drawn only when a HUD exists.
            if (game.gameHUD != null)
            {
                game.gameHUD.miniMap.Draw(gameTime, spriteBatch, false);
            }

            string heading = "Level Map";
            Vector2 textSize = ScreenManager.LargeSteampunk.MeasureString(heading);
            // The heading is centred horizontally, with its middle one text height below the
            // popup's top edge.
            DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.LargeSteampunk, heading, new Vector2(screenCenter.X, popUpCeilingOrigin.Y + textSize.Y), Color.Black, TextColor, new Vector2(textSize.X / 2,textSize.Y/2),1f);

            Vector2 keyPosition = new Vector2(popUpCeilingOrigin.X + 120, popUpCeilingOrigin.Y+75);
            
            // Key panel background starts 10 pixels left of and above the key text and is 180 by
            // 500 pixels.
            Rectangle keyBackRec = new Rectangle((int)keyPosition.X - 10, (int)keyPosition.Y-10, 180, 500);
            
            DrawPrimitives.drawRectangle2(keyBackRec, game.TextureLoader.WhitePixelTexture, Color.LightGray, spriteBatch, true, 1);

            // The same rectangle is drawn again in black with a width of 2, on top of the light
            // gray pass.
            DrawPrimitives.drawRectangle2(keyBackRec, game.TextureLoader.WhitePixelTexture, Color.Black, spriteBatch, false, 2);

            DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.LargeSteampunk, "Key", keyPosition, Color.Black, Color.Orange, new Vector2(0, 0), 1f );

            // The first key row starts 100 pixels below the "Key" label; each following row is 50
            // pixels lower.
            keyPosition += new Vector2(0, 100);

            // The player marker is two red bars, 20 by 10 and 10 by 20, both centred on
            // keyPosition plus (5, 5), forming a plus sign.
            Rectangle thisRec = new Rectangle((int)keyPosition.X-5, (int)keyPosition.Y , 20, 10);

            DrawPrimitives.drawRectangle2(thisRec, game.TextureLoader.WhitePixelTexture, Color.Red, spriteBatch, true, 1);

            thisRec = new Rectangle((int)keyPosition.X , (int)keyPosition.Y-5, 10, 20);

            DrawPrimitives.drawRectangle2(thisRec, game.TextureLoader.WhitePixelTexture, Color.Red, spriteBatch, true, 1);

            // Every key label sits 20 pixels right of and 10 pixels above its swatch.
            DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.MediumGothic, "Player", keyPosition + new Vector2(20,-10), Color.Black, Color.White, new Vector2(0, 0), 1f);

            keyPosition += new Vector2(0, 50);

            // Map symbols are 10 by 10 swatches whose colours match the mini map legend shown
            // beside them.
            thisRec = new Rectangle((int)keyPosition.X, (int)keyPosition.Y, 10, 10);

            DrawPrimitives.drawRectangle2(thisRec, game.TextureLoader.WhitePixelTexture, Color.Black, spriteBatch, true, 1);

            DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.MediumGothic, "Wall", keyPosition + new Vector2(20, -10), Color.Black, Color.White, new Vector2(0,0), 1f);

            keyPosition += new Vector2(0, 50);

            thisRec = new Rectangle((int)keyPosition.X, (int)keyPosition.Y, 10, 10);

            DrawPrimitives.drawRectangle2(thisRec, game.TextureLoader.WhitePixelTexture, Color.White, spriteBatch, true, 1);

            DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.MediumGothic, "Exit", keyPosition + new Vector2(20,-10), Color.Black, Color.White, new Vector2(0,0), 1f);

            keyPosition += new Vector2(0, 50);

            thisRec = new Rectangle((int)keyPosition.X, (int)keyPosition.Y, 10, 10);

            DrawPrimitives.drawRectangle2(thisRec, game.TextureLoader.WhitePixelTexture, Color.Yellow, spriteBatch, true, 1);

            DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.MediumGothic, "Chest", keyPosition + new Vector2(20,-10), Color.Black, Color.White, new Vector2(0,0), 1f);

            keyPosition += new Vector2(0, 50);

            thisRec = new Rectangle((int)keyPosition.X, (int)keyPosition.Y, 10, 10);

            DrawPrimitives.drawRectangle2(thisRec, game.TextureLoader.WhitePixelTexture, Color.Green, spriteBatch, true, 1);

            DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.MediumGothic, "Green Door", keyPosition + new Vector2(20, -10), Color.Black, Color.White, new Vector2(0, 0), 1f);

            keyPosition += new Vector2(0, 50);

            thisRec = new Rectangle((int)keyPosition.X, (int)keyPosition.Y, 10, 10);

            DrawPrimitives.drawRectangle2(thisRec, game.TextureLoader.WhitePixelTexture, Color.Blue, spriteBatch, true, 1);

            DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.MediumGothic, "Blue Door", keyPosition + new Vector2(20, -10), Color.Black, Color.White, new Vector2(0, 0), 1f);

            keyPosition += new Vector2(0, 50);

            thisRec = new Rectangle((int)keyPosition.X, (int)keyPosition.Y, 10, 10);

            DrawPrimitives.drawRectangle2(thisRec, game.TextureLoader.WhitePixelTexture, Color.Red, spriteBatch, true, 1);

            DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.MediumGothic, "Red Door", keyPosition + new Vector2(20, -10), Color.Black, Color.White, new Vector2(0, 0), 1f);

            keyPosition += new Vector2(0, 50);
            // Trigger icons mark the two screen-switch buttons: the left one near the popup's
            // top-left corner, the right one near its bottom-right, at fixed offsets from the
            // popup's top-left.
            spriteBatch.Draw(game.TextureLoader.MenuTextures.LeftTriggerButton, popUpCeilingOrigin + new Vector2(39,33), Color.White);

            spriteBatch.Draw(game.TextureLoader.MenuTextures.RightTriggerButton, popUpCeilingOrigin + new Vector2(1097,556), Color.White);
            spriteBatch.End();

        }


        #endregion
    }
}
