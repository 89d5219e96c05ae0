/*
 * Shows a modal message panel that waits for a single confirm or cancel input. HandleInput raises
 * the Accepted or Cancelled event with the player who pressed. It then closes the screen through
 * ExitScreen, which also restarts the game's menu close timer and returns the game to play. Draw
 * centers a fixed 800 by 300 panel on the viewport and word-wraps the message inside it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace PlatformHack
{
    //
    // Summary:
    //     Helper class represents a popup window screen where the user can press accept or cancel.
    class PopupWindow : GameScreen
    {
        private string message;
         
        public event EventHandler<PlayerIndexEventArgs> Accepted;

        public event EventHandler<PlayerIndexEventArgs> Cancelled;
        
        /// <summary>
        /// Chains to the full constructor without the appended key help text.
        /// </summary>
        public PopupWindow(string message, PlatformerGame game) : this(message, false, game) 
        {

        }
        
        public PopupWindow(string message, bool includeUsageText, PlatformerGame game)
        {
            // The usage lines become part of the message itself, so they wrap and draw together
            // with it.
            if (includeUsageText)
                this.message = message + "\nA button, Space, Enter = ok\nB button, Esc = cancel";
            else
                this.message = message;

            IsPopup = true;

            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);

            this.game = game;
        }

        //
        // Summary:
        //     Loads graphics content for this screen.
        public override void LoadContent()
        {
            ContentManager content = base.ScreenManager.Game.Content;
            
        }


        //
        // Summary:
        //     Handles input for this screen.
        //
        // Parameters:
        //   input:
        //     Input state.
        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;
            
            //check for accept
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                if (this.Accepted != null)
                {
                    // Handlers run before ExitScreen, so a handler that changes game.gameState
                    // will have it set back to Play right after.
                    this.Accepted(this, new PlayerIndexEventArgs(playerIndex));
                }

                ExitScreen();
            }
            //Check for cancel
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                if (this.Cancelled != null)
                {
                    this.Cancelled(this, new PlayerIndexEventArgs(playerIndex));
                }
                ExitScreen();
            }
        }

        /// <summary>
        /// This method hides rather than overrides the base one, so the timer and state reset
        /// happen only when it is called through a PopupWindow reference.
        /// </summary>
        public void ExitScreen()
        {
            // When no game was given, the reset is skipped and the screen just closes.
            if (game != null)
            {
                game.MenuCloseTimer = TimeSpan.FromSeconds(game.MenuCloseTime);
                game.gameState = GameState.Play;
            }
            base.ExitScreen();
        }

        //
        // Summary:
        //     Draws the present.
        //
        // Parameters:
        //   gameTime:
        //     Time gameTime.
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = this.ScreenManager.SpriteBatch;
            SpriteFont font = base.ScreenManager.Font;
            Viewport viewport = this.ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
            // The panel is 800 by 300 around the viewport center, so on a smaller viewport it
            // extends past the edges.
            Rectangle rect = new Rectangle(viewport.Bounds.Center.X - 400, viewport.Bounds.Center.Y - 150, 800, 300);
                            
            Vector2 panelOffset = new Vector2(rect.X + 50, rect.Y + 50);

            spriteBatch.Begin();
                        
            // Draw reads game without a null check, so a popup built with a null game can close
            // but cannot draw.
            spriteBatch.Draw(game.TextureLoader.HUDTextures.ScriptPopupBG, rect, Color.White);

            // The text starts 50 pixels inside the panel and wraps at 700, which leaves 50 pixels
            // of margin on the right.
            DrawPrimitives.DrawStringWordWrap(spriteBatch, font, message, panelOffset, Color.Black, 700);

            // Only the confirm prompt is drawn; the cancel key is shown only when the usage text
            // was requested.
            spriteBatch.Draw(ScreenManager.AButton, new Vector2(rect.X + 650, rect.Y + 200), Color.White);

            DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.MediumGothic, "Ok", 
              new Vector2(rect.X + 700,rect.Y + 220), Color.Black, Color.White,
              new Vector2(0,0), 1f);
            
            spriteBatch.End();
        }
    }
}
