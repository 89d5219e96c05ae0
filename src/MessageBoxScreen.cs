/*
 * Shows a modal popup that draws a message over a dimmed screen with Accept and Cancel button
 * prompts, and reports the player's choice through events. HandleInput raises Accepted on a menu
 * select or Cancelled on a menu cancel, passing the index of the pad that pressed it in
 * PlayerIndexEventArgs, and closes the screen either way. Draw uses the gradient texture that
 * LoadContent loads, so LoadContent must run first.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    /// <summary>
    /// Carries the index of the controller that made a choice, so handlers know which player acted.
    /// </summary>
    internal class PlayerIndexEventArgs : EventArgs
    {
        public PlayerIndexEventArgs(PlayerIndex playerIndex)
        {
            this.playerIndex = playerIndex;
        }

        private PlayerIndex playerIndex;
        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }
    }

    internal class MessageBoxScreen : GameScreen
    {
        private string message;
        private Texture2D gradientTexture;

        public event EventHandler<PlayerIndexEventArgs> Accepted;
        public event EventHandler<PlayerIndexEventArgs> Cancelled;

        public MessageBoxScreen(string message)
            : this(message, true)
        {
        }

        public MessageBoxScreen(string message, bool includeUsageText)
        {
            const string usageText = "";

            if (includeUsageText)
                this.message = message + usageText;
            else
                this.message = message;

            IsPopup = true;

            // The popup fades in and out over 0.2 seconds each.
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);


        }

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;

            gradientTexture = content.Load<Texture2D>("Menu/gradient");

        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            // Select is checked before cancel, so if both register in the same frame, only
            // Accepted fires. playerIndex receives the pad that actually pressed the button.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // The event is null when nothing has subscribed, so it is checked before raising.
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

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            // Darkens the screen behind the box by two thirds of the current transition alpha, so
            // the dimming grows as the popup fades in; at 255 the value is 170.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            Vector2 textSize = font.MeasureString(message);

            // Centres the message text in the viewport.
            Vector2 textPosition = (viewportSize - textSize) / 2;

            // Pads the box by 32 on each side and 16 above and below, plus 55 extra height for the
            // button row drawn 50 below the text. Example: a 300x40 message on a 1280x720 viewport
            // sits at (490,340), so the box is at (458,324) with size 364x127.
            Rectangle textureRectangle = new Rectangle((int)textPosition.X - 32, (int)textPosition.Y - 16,
                                              (int)textSize.X + 64, (int)textSize.Y + 32 + 55);
            Color color = new Color(255, 255, 255, (int)TransitionAlpha);

            spriteBatch.Begin();

            spriteBatch.Draw(gradientTexture, textureRectangle, color);

            // Draws a black outline 2 pixels wide around the box.
            DrawPrimitives.drawRectangle2(textureRectangle, this.ScreenManager.whitePixel, Color.Black, spriteBatch, false, 2);

            spriteBatch.DrawString(font, message, textPosition, color);

            // The button icons sit at 0 and 200 pixels right of the text start, and their labels
            // 60 pixels further right and 10 lower. The icons and labels use plain white, so they
            // do not fade with the transition as the message does.
            spriteBatch.Draw(ScreenManager.AButton, new Vector2(textPosition.X, textPosition.Y + 50), Color.White);
            DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.MediumGothic, "Accept", new Vector2(textPosition.X + 60, textPosition.Y + 60), Color.White, Color.Black, new Vector2(0, 0), 1.0f);
            
            spriteBatch.Draw(ScreenManager.BButton, new Vector2(textPosition.X + 200, textPosition.Y + 50), Color.White);
            DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.MediumGothic, "Cancel", new Vector2(textPosition.X + 260, textPosition.Y + 60), Color.White, Color.Black, new Vector2(0, 0), 1.0f);

            spriteBatch.End();
        }
    }
}
