/*
 * Draws a filled bar whose width is the stored current value divided by the total, times the full
 * rectangle width. Callers push a new value with UpdateHealth before Draw. Nothing is clamped, so
 * the value must already be between 0 and the total for the bar to stay inside its rectangle.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PlatformHack
{
    /// <summary>
    /// Class representing a Health Bar (very simple, used for player hp, sp, and boss hp)
    /// </summary>
    public class HealthBar
    {
        Level lev;
        Rectangle rec;
        Color col;

        int totalHealth; //total amount of health
        int curHealth; //current amount

        public HealthBar(Level lev, Rectangle rec, Color col, int totalHealth)
        {
            this.lev = lev;
            this.rec = rec;
            this.col = col;
            this.totalHealth = totalHealth;
            // The bar starts full until the first UpdateHealth call.
            curHealth = totalHealth;
        }


        /// <summary>
        /// Update the width of the healthbar based on a value (percentage) sent from the game
        /// </summary>
        /// <param name="newHealth"></param>
        public void UpdateHealth(int newHealth)
        {
            // Stored as given, with no check against totalHealth.
            curHealth = newHealth;
        }

        /// <summary>
        /// update healthbar (unused)
        /// </summary>
        /// <param name="gameTime"></param>
        public void Update(GameTime gameTime)
        {
        }


        /// <summary>
        /// draw the health bar (and adjusting the width based on the percentage, with 100 as default).
        /// </summary>
        /// <param name="spriteBatch"></param>
        public void Draw(SpriteBatch spriteBatch)
        {
            // Float division avoids integer truncation. For example, 37 of 100 on a 225-wide bar
            // gives 83.25, which rounds to 83 pixels.
            float curHealthPercent = ((float)curHealth / (float)totalHealth);
            int newWidth = (int)Math.Round(rec.Width * curHealthPercent);
            // Rectangle is a struct, so narrowing this copy leaves the stored full-width rectangle
            // intact for later frames.
            Rectangle newRec = rec;
            newRec.Width = newWidth;
            DrawPrimitives.drawRectangle2(newRec, lev.game.TextureLoader.WhitePixelTexture, col, spriteBatch, true, 2);
        }
    }
}
