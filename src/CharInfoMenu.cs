/*
 * Shows a popup over the running game with the player's name, level, HP, MP and XP bars, and a
 * column of progress stats, all read from the game's current-level player and save data.
 * HandleInput runs each update: the triggers swap this screen for the map menu or the world-map
 * popup, while select and cancel raise Accepted or Cancelled and close it. Closing through this
 * class's own ExitScreen puts the game back into play state and starts its menu close timer before
 * the base exit runs. Draw places everything relative to the top-left corner of a centred
 * background texture, and DrawHealthBar draws the three bars.
 */
#region Using Statements
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
#endregion

namespace PlatformHack
{
    /// <summary>
    /// The character info menu comes up over the top of the game,
    /// showing the player's stats and progress.
    /// </summary>
    class CharInfoMenu : GameScreen
    {
        #region Events


        /// <summary>
        /// Event raised when the menu is accepted.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Accepted;


        /// <summary>
        /// Event raised when the menu is cancelled.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Cancelled;


        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public CharInfoMenu(PlatformerGame game)
        {
            // Flag that there is no need for the game to transition
            // off when the pause menu is on top of it.
            IsPopup = true;

            // Short fades in both directions. The game reference stored here is what Draw and
            // ExitScreen read all player, texture and save data from.
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
            this.game = game;

        }
        #endregion

        #region Handle Input


        /// <summary>
        /// Responds to user input, changing the selected entry and accepting
        /// or cancelling the menu.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // We pass in our ControllingPlayer, which may either be null (to
            // accept input from any player) or a specific index. If we pass a null
            // controlling player, the InputState helper returns to us which player
            // actually provided the input. We pass that through to our Accepted and
            // Cancelled events, so they can tell which player triggered them.
            PlayerIndex playerIndex;

            // Go back to map menu
            if (input.IsNewButtonPress(Buttons.RightTrigger, ControllingPlayer, out playerIndex))
            {
                // Right trigger replaces this screen with the map menu for the player who pressed
                // it.
                ScreenManager.AddScreen(new MapMenu(game), playerIndex);
                // This goes straight to the base exit, so the game state and MenuCloseTimer set in
                // this class's ExitScreen are left as they are on this path.
                base.ExitScreen();
            }

            // These are separate if statements, so both triggers, and then select or cancel below,
            // can all act in the same call.
            if (input.IsNewButtonPress(Buttons.LeftTrigger, ControllingPlayer, out playerIndex))
            {
                ScreenManager.AddScreen(new WorldMapPopupScreen(game), playerIndex);
                base.ExitScreen();
            }

            // Accept or cancel the menu?
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // The null check skips raising the event when nothing has subscribed. The event is
                // raised before the screen starts to exit.
                if (Accepted != null)
                    Accepted(this, new PlayerIndexEventArgs(playerIndex));
                this.ExitScreen();
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                // This branch is an else-if, so when select and cancel are both reported in one
                // update, select wins.
                if (Cancelled != null)
                    Cancelled(this, new PlayerIndexEventArgs(playerIndex));
                this.ExitScreen();
            }
        }

        /// <summary>
        /// This hides the base ExitScreen instead of overriding it. Calls from inside this class
        /// such as this.ExitScreen() reach it, but a call through a GameScreen reference, or
        /// base.ExitScreen(), skips the state reset below.
        /// </summary>
        public void ExitScreen()
        {


            if (game != null)
            {
                // Returns control to gameplay and starts the game's menu close timer from
                // MenuCloseTime seconds, before the base class begins the transition off.
                game.gameState = GameState.Play;
                game.MenuCloseTimer = TimeSpan.FromSeconds(game.MenuCloseTime);
            }
            base.ExitScreen();
        }
        #endregion

        #region Draw


        /// <summary>
        /// Draws the character info screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Center the message text in the viewport.
            SpriteBatch batch = ScreenManager.SpriteBatch;
            // Begin and the End at the bottom enclose every draw call in this method, including
            // the ones made inside DrawHealthBar.
            batch.Begin();


            Color titleColor = new Color(217, 150, 54);
            // Centre of the viewport in pixels. The background is centred on this point.
            Vector2 center = new Vector2(batch.GraphicsDevice.Viewport.Bounds.Center.X, batch.GraphicsDevice.Viewport.Bounds.Center.Y);
            // Half the background size, used as the draw origin so the texture is centred on
            // center. Integer division means an odd width or height loses half a pixel.
            Vector2 centerOffset = new Vector2(game.TextureLoader.HUDTextures.SelectPopupBG.Width / 2, game.TextureLoader.HUDTextures.SelectPopupBG.Height / 2);
            // Top-left corner of the centred background. Every later position is a fixed pixel
            // offset from this, so the layout moves with the background but does not scale.
            Vector2 location = new Vector2(center.X - game.TextureLoader.HUDTextures.SelectPopupBG.Width / 2, center.Y - game.TextureLoader.HUDTextures.SelectPopupBG.Height / 2);
            batch.Draw(game.TextureLoader.HUDTextures.SelectPopupBG, center, null, Color.White ,0f, centerOffset, 1f, SpriteEffects.None,0);



            // draw title
            string popTitle = "Character Info";
            Vector2 popTitleSize = ScreenManager.LargeSteampunk.MeasureString(popTitle);
            // The origin is the title's centre, so the title is centred horizontally on center.X
            // and its middle sits one title-height below the top of the background.
            DrawPrimitives.DrawShadowedString(batch, ScreenManager.LargeSteampunk, popTitle,
                                        new Vector2(center.X, location.Y + popTitleSize.Y),
                                        Color.Black, titleColor, new Vector2(popTitleSize.X / 2, popTitleSize.Y / 2), 1f);


            // A zero origin means the name and level text are anchored at their top-left corner.
            DrawPrimitives.DrawShadowedString(batch, ScreenManager.HugeSteampunk, game.thisSaveGameData.charName,
                                        new Vector2(location.X + 130, location.Y + 50),
                                        Color.Black, Color.White, new Vector2(0, 0), 1f);
            DrawPrimitives.DrawShadowedString(batch, ScreenManager.MediumGothic, "Level " + game.currentLevel.player.playerExperience.level,
                                        new Vector2(location.X + 130, location.Y + 120),
                                        Color.Black, Color.White, new Vector2(0, 0), 1f);
            batch.Draw(game.TextureLoader.MenuTextures.PlayerPic, new Vector2(location.X + 150, location.Y + 200), Color.White);

            //hitpoints
            int hitpoints = game.currentLevel.player.hitPoints;
            int totalhp = game.currentLevel.player.TotalHitPoints;
            // Each bar is 400 by 25 pixels at x+150. The bars are 50 pixels apart vertically, and
            // each label starts 50 pixels into its bar.
            Rectangle emptyHPrec = new Rectangle((int)location.X + 150, (int)location.Y + 400, 400, 25);
            // The ints are passed to float parameters, so the ratio inside DrawHealthBar is not
            // integer division.
            DrawHealthBar(batch, hitpoints, totalhp, emptyHPrec, Color.Red);
            batch.DrawString(ScreenManager.SmallGothic, hitpoints + " / " + totalhp + " hp", new Vector2(location.X + 200, location.Y + 400), Color.White,
                0.0f, new Vector2(0, 0), 1f, SpriteEffects.None, 1.0f);

            //powerpoints
            Rectangle emptyPPrec = new Rectangle((int)location.X + 150, (int)location.Y + 450, 400, 25);
            int powerpoints = game.currentLevel.player.powerPoints;
            int totalpp = game.currentLevel.player.TotalPowerPoints;
            DrawHealthBar(batch, powerpoints, totalpp, emptyPPrec, Color.Blue);
            batch.DrawString(ScreenManager.SmallGothic, powerpoints + " / " + totalpp + " mp", new Vector2(location.X + 200, location.Y + 450), Color.White,
                0.0f, new Vector2(0, 0), 1f, SpriteEffects.None, 1.0f);

            //xp
            Rectangle emptyXPrec = new Rectangle((int)location.X + 150, (int)location.Y + 500, 400, 25);
            int xp = game.currentLevel.player.playerExperience.xp;
            // The XP bar's total is the XP needed for the next level, so its fill shows progress
            // toward that level.
            int xpgoal = game.currentLevel.player.playerExperience.GetXPNeeded(game.currentLevel.player.playerExperience.level + 1);
            DrawHealthBar(batch, xp, xpgoal, emptyXPrec, Color.Purple);
            batch.DrawString(ScreenManager.SmallGothic, xp + " / " + xpgoal + " xp", new Vector2(location.X + 200, location.Y + 500), Color.White,
                0.0f, new Vector2(0, 0), 1f, SpriteEffects.None, 1.0f);

            //Stats
            float y = location.Y + 75;
            DrawPrimitives.DrawShadowedString(batch, ScreenManager.LargeSteampunk, "Enemies Killed",
                                        new Vector2(location.X + 600, y),
                                        Color.Black, Color.White, new Vector2(0, 0), 1f);
            y = y + ScreenManager.LargeSteampunk.LineSpacing;
            DrawPrimitives.DrawShadowedString(batch, ScreenManager.MediumGothic, game.currentLevel.player.playerExperience.enemiesKilled.ToString(),
                                        new Vector2(location.X + 600, y),
                                        Color.Black, Color.White, new Vector2(0, 0), 1f);
            y = y + ScreenManager.MediumGothic.LineSpacing;

            // Time played
            DrawPrimitives.DrawShadowedString(batch, ScreenManager.LargeSteampunk, "Time Played",
                                        new Vector2(location.X + 600, y),
                                        Color.Black, Color.White, new Vector2(0, 0), 1f);
            y = y + ScreenManager.LargeSteampunk.LineSpacing;
            string timePlayed = game.currentLevel.player.playerExperience.getTimePlayedLong();
            DrawPrimitives.DrawShadowedString(batch, ScreenManager.MediumGothic, timePlayed,
                                        new Vector2(location.X + 600, y),
                                        Color.Black, Color.White, new Vector2(0, 0), 1f);
            y = y + ScreenManager.MediumGothic.LineSpacing;

            // Trohpy Kills
            DrawPrimitives.DrawShadowedString(batch, ScreenManager.LargeSteampunk, "Trophy Kills",
                                        new Vector2(location.X + 600, y),
                                        Color.Black, Color.White, new Vector2(0, 0), 1f);
            // Only defeated bosses are listed, each taking a fixed 25 pixels. With none defeated,
            // the Treasure Chests heading sits directly under the Trophy Kills heading.
            y = y + ScreenManager.LargeSteampunk.LineSpacing;
            if (game.thisSaveGameData.BanditDead)
            {
                DrawPrimitives.DrawShadowedString(batch, ScreenManager.MediumGothic, "Boris the Bandit",
                                        new Vector2(location.X + 600, y),
                                        Color.Black, Color.White, new Vector2(0, 0), 1f);
                y = y + 25;
            }
            if (game.thisSaveGameData.SpiderDead)
            {
                DrawPrimitives.DrawShadowedString(batch, ScreenManager.MediumGothic, "Arachnae the Spider Queen",
                                        new Vector2(location.X + 600, y),
                                        Color.Black, Color.White, new Vector2(0, 0), 1f);
                y = y + 25;
            }
            if (game.thisSaveGameData.DragonDead)
            {
                DrawPrimitives.DrawShadowedString(batch, ScreenManager.MediumGothic, "Draxis the Dragon",
                                        new Vector2(location.X + 600, y),
                                        Color.Black, Color.White, new Vector2(0, 0), 1f);
                y = y + 25;
            }
            if (game.thisSaveGameData.MummyDead)
            {
                DrawPrimitives.DrawShadowedString(batch, ScreenManager.MediumGothic, "Ramsees the Eighth",
                                        new Vector2(location.X + 600, y),
                                        Color.Black, Color.White, new Vector2(0, 0), 1f);
                y = y + 25;
            }
            if (game.thisSaveGameData.RobotDead)
            {
                DrawPrimitives.DrawShadowedString(batch, ScreenManager.MediumGothic, "Sam the Old Man",
                                        new Vector2(location.X + 600, y),
                                        Color.Black, Color.White, new Vector2(0, 0), 1f);
                y = y + 25;
            }

            DrawPrimitives.DrawShadowedString(batch, ScreenManager.LargeSteampunk, "Treasure Chests",
                                        new Vector2(location.X + 600, y),
                                        Color.Black, Color.White, new Vector2(0, 0), 1f);
            y = y + ScreenManager.LargeSteampunk.LineSpacing;
            // The chest count is shown over a fixed total of 20.
            DrawPrimitives.DrawShadowedString(batch, ScreenManager.MediumGothic, game.currentLevel.player.playerInventory.GetNumberChest() + " / 20",
                                        new Vector2(location.X + 600, y),
                                        Color.Black, Color.White, new Vector2(0, 0), 1f);
            y = y + ScreenManager.MediumGothic.LineSpacing;


            DrawPrimitives.DrawShadowedString(batch, ScreenManager.LargeSteampunk, "Game Complete",
                                        new Vector2(location.X + 600, y),
                                        Color.Black, Color.White, new Vector2(0, 0), 1f);
            y = y + ScreenManager.LargeSteampunk.LineSpacing;
            DrawPrimitives.DrawShadowedString(batch, ScreenManager.MediumGothic, game.thisSaveGameData.GetGameComplete() + "%",
                                        new Vector2(location.X + 600, y),
                                        Color.Black, Color.White, new Vector2(0, 0), 1f);
            y = y + ScreenManager.MediumGothic.LineSpacing;

            // The trigger button icons sit at fixed offsets from the background's top-left corner,
            // matching the trigger actions in HandleInput.
            batch.Draw(game.TextureLoader.MenuTextures.LeftTriggerButton, location + new Vector2(39, 33), Color.White);
            batch.Draw(game.TextureLoader.MenuTextures.RightTriggerButton, location + new Vector2(1097, 556), Color.White);
            batch.End();
        }


        /// <summary>
        /// Draws an outline rectangle and a filled rectangle whose width is the current/total
        /// fraction of rec's width.
        /// </summary>
        private void DrawHealthBar(SpriteBatch spriteBatch, float curHealth, float totalHealth, Rectangle rec, Color col)
        {
            // Example: 75 of 300 gives 0.25, so the fill is Math.Round(400 * 0.25) = 100 pixels
            // wide. The ratio is not clamped, so a current value above the total gives a fill
            // wider than rec.
            float percent = curHealth / totalHealth;
            int fullwidth = (int)Math.Round(rec.Width * percent);

            Rectangle fullRec = rec;
            fullRec.Width = fullwidth;
            // The outline moves up and left by 2 and grows by 2. For a 400 by 25 bar at (150,
            // 400), the outline is at (148, 398) and is 402 by 27.
            rec = new Rectangle(rec.X - 2, rec.Y - 2, rec.Width + 2, rec.Height + 2);
            // The outline is drawn first in black, then the coloured fill is drawn over it, so the
            // fill stays visible.
            DrawPrimitives.drawRectangle2(rec, game.TextureLoader.WhitePixelTexture, Color.Black, spriteBatch, false, 2);
            DrawPrimitives.drawRectangle2(fullRec, game.TextureLoader.WhitePixelTexture, col, spriteBatch, true, 2);
        }


        #endregion
    }
}
