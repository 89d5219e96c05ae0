/*
 * Represents one text item in a menu screen that raises Selected when it is activated and, while
 * selected, draws an accent colour and a gear icon on each side. Update is called each frame with
 * whether the entry is selected and moves selectionFade toward 1 or 0. Draw renders the entry at a
 * position supplied by its screen, and GetHeight reports the vertical space it takes.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    internal class MenuEntry
    {
        string text;
        /// <summary>
        /// Kept within 0 to 1: it rises while the entry is selected and falls while it is not.
        /// </summary>
        float selectionFade;

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public event EventHandler<PlayerIndexEventArgs> Selected;

        protected internal virtual void OnSelectEntry(PlayerIndex playerIndex)
        {
            if (Selected != null)
                Selected(this, new PlayerIndexEventArgs(playerIndex));
        }

        public MenuEntry(string text)
        {
            this.text = text;
        }

        public virtual void Update(MenuScreen screen, bool isSelected, GameTime gameTime)
        {
            // Changes at 4 units per second, so a full fade takes 0.25 seconds; at 60 frames per
            // second each step is about 0.067.
            float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

            if (isSelected)
                selectionFade = Math.Min(selectionFade + fadeSpeed, 1);
            else
                selectionFade = Math.Max(selectionFade - fadeSpeed, 0);
        }

        public virtual void Draw(MenuScreen screen, Vector2 position, bool isSelected, GameTime gameTime)
        {
            Color color = isSelected ? new Color(217, 150, 54) : Color.White;

            double time = gameTime.TotalGameTime.TotalSeconds;

            float pulsate = (float)Math.Sin(time * 6) + 1;

            float scale = 1 + pulsate * 0.05f * selectionFade;

            // The alpha follows the owning screen's transition, so entries fade with their menu.
            color = new Color(color.R, color.G, color.B, screen.TransitionAlpha);

            ScreenManager screenManager = screen.ScreenManager;
            SpriteBatch spriteBatch = screenManager.SpriteBatch;
            SpriteFont font = screenManager.Font;

            // Puts the origin at half the line spacing, so the text is vertically centred on
            // position.Y.
            Vector2 origin = new Vector2(0, font.LineSpacing / 2 );

            Texture2D SelectGear;
            if (isSelected)
            {
                SelectGear = screen.game.TextureLoader.MenuTextures.SelectGear;

                // Measures the text returned by CleanString so the right gear can be placed 50
                // pixels past its end. The left gear is drawn 50 pixels before the start, and both
                // gears are centred on their own texture.
                Vector2 textSize = font.MeasureString(DrawPrimitives.CleanString(text));
                spriteBatch.Draw(SelectGear, position + new Vector2(-50, 0), null, Color.White, 0f, new Vector2(SelectGear.Width / 2, SelectGear.Height / 2), 1.0f, SpriteEffects.None, 0f);
                spriteBatch.Draw(SelectGear, position + new Vector2(textSize.X + 50, 0), null, Color.White, 0f, new Vector2(SelectGear.Width / 2, SelectGear.Height / 2), 1.0f, SpriteEffects.None, 0f);

                
            }

            DrawPrimitives.DrawShadowedString(spriteBatch, font, text, position, color, Color.Black, origin, 1.0f);
        }

        /// <summary>
        /// Each entry takes one line of the screen font's spacing.
        /// </summary>
        public virtual int GetHeight(MenuScreen screen)
        {
            return screen.ScreenManager.Font.LineSpacing;
        }
    }
}
