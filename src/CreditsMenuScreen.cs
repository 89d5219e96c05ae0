/*
 * Shows a credits list that scrolls upward and closes as soon as the player presses select or
 * back. Each Draw call counts a 20-second timer down and turns the time already elapsed into a
 * fraction of the total credit height. It then shifts the start position up by that many pixels
 * and draws the entries top to bottom. Text lines are drawn with a shadow, and a marker entry is
 * drawn as the small logo texture. The list is rebuilt on every frame from getCreditStrings, and
 * getCreditHeight sizes it. The timer keeps running whatever the screen state, but entries are
 * drawn only while the screen is Active.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PlatformHack
{
    class CreditsMenuScreen : MenuScreen
    {
        /// <summary>
        /// Time left in the scroll. It counts down from scrollTime and is clamped at zero, so the
        /// credits stop at their final offset instead of moving on.
        /// </summary>
        TimeSpan scrollTimer;
        /// <summary>
        /// Full scroll duration in seconds. It is also the divisor that turns the remaining time
        /// into a 0–1 progress fraction, so it must stay nonzero.
        /// </summary>
        float scrollTime;

        public CreditsMenuScreen(PlatformerGame game)
            : base("Credits",game)
        {
            scrollTime = 20;
            scrollTimer = TimeSpan.FromSeconds(scrollTime);
        }

        /// <summary>
        /// Responds to user input, closing the credits screen.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;
            // The select and cancel checks both call ExitScreen, so either a confirm press or a
            // back press from the controlling player closes the credits.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                ExitScreen();
            }
            // Cancel the menu if the user presses the back button.
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                ExitScreen();
            }
        }



        public override void Draw(GameTime gameTime)
        {
            scrollTimer -= gameTime.ElapsedGameTime;
            // Clamping keeps the progress fraction at or below 1, so the offset can never go past
            // creditHeight.
            if (scrollTimer < TimeSpan.Zero) scrollTimer = TimeSpan.Zero;
            
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            Vector2 position = new Vector2(350, 700);
            // A vertical origin of half the line spacing centres each text line on the current
            // position, not hanging below it.
            Vector2 origin = new Vector2(0, font.LineSpacing / 2);
            
            spriteBatch.Begin();

            //set up strings
            List<string> creditStrings = getCreditStrings();

            //get overall height of all strings
            int creditHeight = getCreditHeight(creditStrings) + game.TextureLoader.MenuTextures.LogoSmall.Height;

            //calculate where to move strings
            int creditOffset = (int)Math.Round(((scrollTime - scrollTimer.TotalSeconds) / scrollTime) * creditHeight);
            // Worked example: with 15 s left of 20, progress is (20 − 15) / 20 = 0.25, so a
            // creditHeight of 1000 gives an offset of 250 and moves the first line from y 700 to
            // 450.
            position.Y -= creditOffset;

            //draw strings
            if (ScreenState == ScreenState.Active)
            {
                // Entries are laid out by advancing position after each one, so their order in the
                // list sets their vertical order on screen.
                foreach (string creditString in creditStrings)
                {
                    // The marker string is never printed. The logo texture is drawn in its place,
                    // and the next line starts the logo's height plus 10 pixels lower.
                    if (creditString == "[Game Logo]")
                    {
                        Texture2D logo = game.TextureLoader.MenuTextures.LogoSmall;
                        spriteBatch.Draw(logo, position, null, Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0);
                        position += new Vector2(0, logo.Height + 10);
                    }
                    else
                    {
                        DrawPrimitives.DrawShadowedString(spriteBatch, font, creditString, position, Color.White, Color.Black, origin, 1);
                        // Every text entry, blank ones included, moves down by one font line
                        // spacing.
                        position += new Vector2(0, ScreenManager.Font.LineSpacing);
                    }
                }
            }

            spriteBatch.End();

        }

        /// <summary>
        /// Returns the display height for the list of credit strings.
        /// </summary>
        private int getCreditHeight(List<string> creditStrings)
        {
            // Every entry counts as one line, the logo marker included; Draw adds the logo's own
            // height separately. An empty list gives 0, which makes the offset 0.
            return creditStrings.Count * ScreenManager.Font.LineSpacing;
        }


        /// <summary>
        /// Builds a new list on each call, in display order. Empty strings act as blank spacer
        /// lines, and the "[Game Logo]" entry is the marker that Draw swaps for the logo texture.
        /// </summary>
        public List<String> getCreditStrings()
        {
            List<String> creditStrings = new List<string>();
            creditStrings.Add("");
            creditStrings.Add("Brightfield Studio");
            creditStrings.Add("");
            creditStrings.Add("presents");
            creditStrings.Add("[Game Logo]");
            creditStrings.Add("Design and Programming");
            creditStrings.Add("Alex Carter");
            creditStrings.Add("");
            creditStrings.Add("Cover Art");
            creditStrings.Add("Sam Porter");
            creditStrings.Add("Jordan Reyes");
            creditStrings.Add("");
            creditStrings.Add("Logo");
            creditStrings.Add("Casey Moore");
            creditStrings.Add("");
            creditStrings.Add("Character Art");
            creditStrings.Add("Jordan Reyes");
            creditStrings.Add("");
            creditStrings.Add("Art");
            creditStrings.Add("PixelFox");
            creditStrings.Add("artist.example");
            creditStrings.Add("");
            creditStrings.Add("Art Assets");
            creditStrings.Add("Forest Tileset - opengameart.org");
            creditStrings.Add("Steampunk Font - fontmaker.example");
            creditStrings.Add("");
            creditStrings.Add("Sound Assets");
            creditStrings.Add("FX - www.freesound.org");
            creditStrings.Add("FX - www.soundbible.com");
            creditStrings.Add("FX - www.bfxr.net");
            creditStrings.Add("Music - www.nosoapradio.us");
            creditStrings.Add("");
            creditStrings.Add("Game Info");
            creditStrings.Add("gameinfo.example");
            creditStrings.Add("");
            creditStrings.Add("");
            creditStrings.Add("");
            creditStrings.Add("A Huge Thank You");
            creditStrings.Add("To S, P, and R");
            creditStrings.Add("for putting up with the countless");
            creditStrings.Add("hours hacking away at this thing.");
            creditStrings.Add("I love you guys.");
            return creditStrings;
        }


    }
}
