/*
 * Shows a large message centred on screen for a fixed number of seconds. It grows from nothing to
 * full size during the first half of that time, holds full size for the second half, and then
 * closes itself. The countdown runs in Draw rather than Update, so
 * time passes only while the popup is being drawn. Input is ignored, so the popup closes only when
 * the timer runs out or ExitScreen is called.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    internal class FadePopupWindow : GameScreen
    {
        private string message;
        /// <summary>
        /// Total display time in seconds, used to split the display into its grow half and its hold
        /// half.
        /// </summary>
        private float seconds;
        private TimeSpan displayTimer;
        private Curve growCurve;
        private SpriteFont bigFont;

        public FadePopupWindow(string message, float seconds, PlatformHack.PlatformerGame game)
            : this(message, seconds, false, game)
        {
        }

        public FadePopupWindow(string message, float seconds, bool includeUsageText, PlatformHack.PlatformerGame game)
        {
            // Appended only when includeUsageText is true; the shorter constructor passes false.
            const string usageText = "\n" +
                                     "A button, Space, Enter = ok\n" +
                                     "B button, Esc = cancel";

            if (includeUsageText)
                this.message = message + usageText;
            else
                this.message = message;

            this.seconds = seconds;
            this.displayTimer = TimeSpan.FromSeconds(seconds);
            IsPopup = true;

            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
            this.game = game;

            bigFont = game.Content.Load<SpriteFont>("Fonts/SteampunkHuge");

            growCurve = GetGrowCurve();
        }

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;

        }

        /// <summary>
        /// Sets the grow rate: the message reaches half size after a tenth of the grow phase, 0.9
        /// at its midpoint and full size at its end.
        /// </summary>
        private Curve GetGrowCurve()
        {
            Curve result = new Curve();
            result.Keys.Add(new CurveKey(0f, 0f));
            result.Keys.Add(new CurveKey(0.1f, .5f));
            result.Keys.Add(new CurveKey(0.5f, .9f));
            result.Keys.Add(new CurveKey(1f, 1f));
            return result;
        }

        private float getScale()
        {
            // displayTimer counts down, so less than half the time remaining means the grow half
            // is over.
            if (displayTimer.TotalSeconds < seconds / 2f)
            {
                //full size!
                return 1f;
            }
            else
            {
                float halfOfDuration = seconds / 2f;
                // Maps the remaining time from the full duration down to its half onto 0 through
                // 1. Example: with seconds = 4, remaining 4 gives x = 0 (scale 0), remaining 3
                // gives x = 0.5 (scale 0.9), and remaining 2 gives x = 1 (scale 1).
                float x = (halfOfDuration - ( (float)displayTimer.TotalSeconds - halfOfDuration))/halfOfDuration ;
               return growCurve.Evaluate(x);
            }
        }

        public override void HandleInput(InputState input)
        {
        }


        public override void Draw(GameTime gameTime)
        {
            displayTimer -= gameTime.ElapsedGameTime;

            // Once the timer passes zero the screen exits, but this frame is still drawn.
            if (displayTimer < TimeSpan.Zero)
            {
                //We have reached the end of our display time, close the window.
                ExitScreen();
            }

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);

            Vector2 textSize = bigFont.MeasureString(message);
            float scale = getScale();
            // The measured size is scaled so the centring uses the drawn size. The text is drawn
            // with the same scale and a zero origin, so it stays centred as it grows.
            textSize = textSize * scale;    
            Vector2 textPosition = (viewportSize - textSize) / 2;

            Rectangle textureRectangle = new Rectangle((int)textPosition.X - 32, (int)textPosition.Y - 16,
                                              (int)textSize.X + 64, (int)textSize.Y + 32);
            Color color = new Color(255, 255, 255, (int)TransitionAlpha);
            Color shadowColor = new Color(127, 127, 127, 127);

            spriteBatch.Begin();

            // Drawn in plain white and black rather than with the transition alpha, so the message
            // does not fade on entry or exit.
            DrawFadeString(spriteBatch, bigFont, message, textPosition, Color.White, Color.Black, new Vector2(0, 0),scale);
            
            spriteBatch.End();
        }

        public void DrawFadeString(SpriteBatch spriteBatch, SpriteFont font, string value, Vector2 position, Color frontColor, Color backColor, Vector2 origin, float scale)
        {
            value = DrawPrimitives.CleanString(value);
            // The shadow is drawn first, offset 5 pixels down and right and not scaled, so the
            // front text covers it.
            spriteBatch.DrawString(font, value, position + new Vector2(5, 5), backColor, 0, origin, scale, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, value, position, frontColor, 0, origin, scale, SpriteEffects.None, 0);
        }
    }
}
