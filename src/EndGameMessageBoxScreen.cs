using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PlatformHack
{
    // A popup message box screen, used to display "are you sure?" confirmation messages.
    // This is very similiar to the basic menu screens. Basically we just display some text
    // and respond to some basic inputs.
    class EndGameMessageBoxScreen : GameScreen
    {
        string message; // the message we want to convey
        Texture2D gradientTexture; // the background texture of the box

        public event EventHandler<PlayerIndexEventArgs> Accepted; // A way for accepting the message (Selecting Yes)
        public event EventHandler<PlayerIndexEventArgs> Cancelled; // A way to cancel the message (Selecting No)

        // Constructor automatically includes the standard "A=ok, B=cancel"
        // usage text prompt.
        public EndGameMessageBoxScreen(string message) : this(message, true)
        {
            
        }


        // Constructor lets the caller specify whether to include the standard
        // "A=ok, B=cancel" usage text prompt.
        public EndGameMessageBoxScreen(string message, bool includeUsageText)
        {
            const string usageText = "";

            if (includeUsageText)
                this.message = message + usageText;
            else
                this.message = message;

            IsPopup = true;

            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }


        // Loads graphics for the message box.
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            gradientTexture = content.Load<Texture2D>("Menu/gradient");
        }

        //Responds to user input, accepting or cancelling the message box.
        // The screen always exits after a choice is made.
        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                if (Accepted != null)
                    Accepted(this, new PlayerIndexEventArgs(playerIndex));
                ExitScreen();
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                if (Cancelled != null)
                    Cancelled(this, new PlayerIndexEventArgs(playerIndex));
                ExitScreen();
            }
        }


        // Draws the message box.
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;



            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            // Center the message text in the viewport.
            Vector2 textSize = font.MeasureString(message);
            Vector2 textPosition = (viewportSize - textSize) / 2f;

            // The background includes a border somewhat larger than the text itself.
            Rectangle background = new Rectangle((int)textPosition.X - 32, (int)textPosition.Y - 16, (int)textSize.X + 64, (int)textSize.Y + 55 + 32);

            // Fade the popup alpha during transitions.
            Color color = new Color(255, 255, 255, (int)TransitionAlpha);

            // Now we actually draw the thing.
            spriteBatch.Begin();

            //Draw the border, background, and message
            spriteBatch.Draw(gradientTexture, background, color);
            DrawPrimitives.drawRectangle2(background, ScreenManager.whitePixel, Color.Black, spriteBatch, false, 2);
            spriteBatch.DrawString(font, message, textPosition, color);

            //Draw the A button
            spriteBatch.Draw(ScreenManager.AButton, new Vector2(textPosition.X, textPosition.Y + 50), Color.White);

            //Draw the label for the A button
            DrawPrimitives.DrawShadowedString(spriteBatch,
                                                    ScreenManager.MediumGothic,
                                                    "Kiss Her",
                                                   new Vector2(textPosition.X + 60, textPosition.Y + 60),
                                                   Color.White, Color.Black,
                                                   new Vector2(0, 0), 1f);

            spriteBatch.Draw(ScreenManager.BButton, new Vector2(textPosition.X + 200, textPosition.Y + 50), Color.White);

            //Draw the label for the B button
            DrawPrimitives.DrawShadowedString(spriteBatch,
                                                    ScreenManager.MediumGothic,
                                                    "Kill Her",
                                                   new Vector2(textPosition.X + 260, textPosition.Y + 60),
                                                   Color.White, Color.Black,
                                                   new Vector2(0, 0), 1f);

            spriteBatch.End();
        }
    }
}
