/*
 * Shows a popup over a centred background image listing a level's or the whole game's statistics,
 * and closes it on menu accept or cancel. Draw stacks label and value rows down a left column
 * using a running offset. With levelIndex 999 it takes kills, time and boss trophies from the save
 * data and adds a right-hand column of defeated bosses; otherwise it uses the current level's
 * figures, GetBossName and GetChestName. Either input raises its event and then calls this class's
 * ExitScreen, which puts the game back in Play and calls CompleteExitLevel before the base exit.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PlatformHack
{
    /// <summary>
    /// A popup message box which can be displayed on top of other screens.
    /// </summary>
    class LevelCompleteScreen : GameScreen
    {
        #region Events

        /// <summary>
        /// Event raised if the user accepts the message box.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Accepted;


        /// <summary>
        /// Event raised if the user cancels the message box.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Cancelled;


        #endregion
        #region Fields

        string title;
        string subtext;
        /// <summary>
        /// Compared against 999 in Draw to choose whole-game or single-level figures, and passed to
        /// CompleteExitLevel on exit.
        /// </summary>
        int levelIndex;

        #endregion


        #region Initialization


        /// <summary>
        /// Creates the popup for the given level; a level index of 999
        /// shows the statistics of the whole game.
        /// </summary>
        public LevelCompleteScreen(PlatformerGame game, string title, string subtext, int levelIndex)
        {
            IsPopup = true;
            this.title = title;
            this.subtext = subtext;

            this.levelIndex = levelIndex;
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);

            this.game = game;
        }



        #endregion

        #region Handle Input


        /// <summary>
        /// Responds to user input, accepting or cancelling the message box.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            // We pass in our ControllingPlayer, which may either be null (to
            // accept input from any player) or a specific index. If we pass a null
            // controlling player, the InputState helper returns to us which player
            // actually provided the input. We pass that through to our Accepted and
            // Cancelled events, so they can tell which player triggered them.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // Raise the accepted event, then exit the message box.
                if (Accepted != null)
                    Accepted(this, new PlayerIndexEventArgs(playerIndex));

                // Resolves to this class's ExitScreen, so accepting also resumes play and finishes
                // the level exit. The event handlers run before that happens.
                ExitScreen();
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                // Raise the cancelled event, then exit the message box.
                if (Cancelled != null)
                    Cancelled(this, new PlayerIndexEventArgs(playerIndex));

                // Cancelling leads to the same exit as accepting; only the raised event differs.
                ExitScreen();
            }
        }


        #endregion


        #region Draw


        /// <summary>
        /// Draws the level complete screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();
            // Both the screen position and the texture origin are centres, so the background is
            // drawn centred on the viewport whatever its size.
            Vector2 position = new Vector2(spriteBatch.GraphicsDevice.Viewport.Bounds.Center.X, spriteBatch.GraphicsDevice.Viewport.Bounds.Center.Y);
            Vector2 origin = new Vector2(game.TextureLoader.HUDTextures.SelectPopupBG.Width / 2, game.TextureLoader.HUDTextures.SelectPopupBG.Height / 2);
            spriteBatch.Draw(game.TextureLoader.HUDTextures.SelectPopupBG, position, null,
                     Color.White, 0,
                     origin, 1, SpriteEffects.None, 0);

            // Recovers the background's top-left corner, then moves 200 right and 50 down for the
            // text. With a 1280x720 viewport and an 800x600 background that gives (240, 60), then
            // (440, 110), and the right column starts 400 right and 200 down at (840, 310).
            Vector2 pictureTopCorner = new Vector2(position.X - game.TextureLoader.HUDTextures.SelectPopupBG.Width / 2, position.Y - game.TextureLoader.HUDTextures.SelectPopupBG.Height / 2);
            pictureTopCorner += new Vector2(200, 50);
            Vector2 rightSide = new Vector2(pictureTopCorner.X + 400, pictureTopCorner.Y + 200);


            // Vertical offset from pictureTopCorner for the left column. Fixed steps follow the
            // title and subtext, and each later row advances by its font's LineSpacing so rows do
            // not overlap.
            float leftOffset = 0;
            //Title
            DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.HugeSteampunk, title, pictureTopCorner, Color.Black, Color.White, new Vector2(0, 0), 1.0f);
            leftOffset+=100;

            DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.LargeSteampunk, subtext, pictureTopCorner + new Vector2(0, leftOffset), Color.Black, Color.White, new Vector2(0, 0), 1.0f);
            leftOffset += 75;
            int enemiesKilled;
            if (levelIndex == 999)
            {
                enemiesKilled = game.thisSaveGameData.playerExperience.enemiesKilled;
            }
            else
            {
                // A level's kills are the player's running count minus the count stored in the
                // save data; 57 running and 40 saved shows 17.
                enemiesKilled = game.currentLevel.player.playerExperience.enemiesKilled - game.thisSaveGameData.playerExperience.enemiesKilled;
            }
            DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.LargeSteampunk, "Enemies Killed", pictureTopCorner + new Vector2(0, leftOffset), Color.Black, Color.White, new Vector2(0, 0), 1.0f);
            leftOffset += ScreenManager.LargeSteampunk.LineSpacing;
            DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.MediumGothic, enemiesKilled.ToString(), pictureTopCorner + new Vector2(0, leftOffset), Color.Black, Color.White, new Vector2(0, 0), 1.0f);
            leftOffset += ScreenManager.MediumGothic.LineSpacing;

            // Vertical offset in the right column, which only the whole-game view uses. Each
            // defeated boss adds a fixed 25 pixels, so bosses not yet killed leave no gap.
            float rightOffset;
            if (levelIndex == 999)
            {
                rightOffset = 0;
                DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.LargeSteampunk, "Trophy Kills", rightSide + new Vector2(0, rightOffset), Color.Black, Color.White, new Vector2(0, 0), 1.0f);
                rightOffset += ScreenManager.LargeSteampunk.LineSpacing;
                if (game.thisSaveGameData.BanditDead)
                {
                    DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.MediumGothic, "Boris the Bandit", rightSide + new Vector2(0, rightOffset), Color.Black, Color.White, new Vector2(0, 0), 1.0f);
                    rightOffset += 25;
                }
                if (game.thisSaveGameData.SpiderDead)
                {
                    DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.MediumGothic, "Arachnae the Spider Queen", rightSide + new Vector2(0, rightOffset), Color.Black, Color.White, new Vector2(0, 0), 1.0f);
                    rightOffset += 25;
                }
                if (game.thisSaveGameData.DragonDead)
                {
                    DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.MediumGothic, "Draxis the Dragon", rightSide + new Vector2(0, rightOffset), Color.Black, Color.White, new Vector2(0, 0), 1.0f);
                    rightOffset += 25;
                }
                if (game.thisSaveGameData.MummyDead)
                {
                    DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.MediumGothic, "Ramsees the Eighth", rightSide + new Vector2(0, rightOffset), Color.Black, Color.White, new Vector2(0, 0), 1.0f);
                    rightOffset += 25;
                }
                if (game.thisSaveGameData.RobotDead)
                {
                    DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.MediumGothic, "Sam the Old Man", rightSide + new Vector2(0, rightOffset), Color.Black, Color.White, new Vector2(0, 0), 1.0f);
                    rightOffset += 25;
                }
            }
            else
            {
                DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.LargeSteampunk, "Bosses Defeated", pictureTopCorner + new Vector2(0, leftOffset), Color.Black, Color.White, new Vector2(0, 0), 1.0f);
                leftOffset += ScreenManager.LargeSteampunk.LineSpacing;
                // GetBossName returns an empty string on levels without a boss, so the heading is
                // still drawn with a blank row beneath it.
                DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.MediumGothic, GetBossName(), pictureTopCorner + new Vector2(0, leftOffset), Color.Black, Color.White, new Vector2(0, 0), 1.0f);
                leftOffset += ScreenManager.MediumGothic.LineSpacing;
            }




            string timePlayed;
            if (levelIndex == 999)
            {
                // Whole-game time comes already formatted from the save data, while a single
                // level's playedSeconds is formatted by GetTimeString.
                timePlayed = game.thisSaveGameData.playerExperience.getTimePlayedLong();
            }
            else
            {
                timePlayed = GetTimeString(game.currentLevel.playedSeconds);
            }
            DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.LargeSteampunk, "Time Played", pictureTopCorner + new Vector2(0, leftOffset), Color.Black, Color.White, new Vector2(0, 0), 1.0f);
            leftOffset += ScreenManager.LargeSteampunk.LineSpacing;
            DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.MediumGothic, timePlayed, pictureTopCorner + new Vector2(0, leftOffset), Color.Black, Color.White, new Vector2(0, 0), 1.0f);
            leftOffset += ScreenManager.MediumGothic.LineSpacing;
            if (levelIndex == 999)
            {
                DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.LargeSteampunk, "Treasure Chests", pictureTopCorner + new Vector2(0, leftOffset), Color.Black, Color.White, new Vector2(0, 0), 1.0f);
                leftOffset += ScreenManager.LargeSteampunk.LineSpacing;
                // The chest count comes from the current player's inventory in both views and is
                // shown against a fixed total of 20.
                DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.MediumGothic, game.currentLevel.player.playerInventory.GetNumberChest() + " / 20", pictureTopCorner + new Vector2(0, leftOffset), Color.Black, Color.White, new Vector2(0, 0), 1.0f);
                leftOffset += ScreenManager.MediumGothic.LineSpacing;
                DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.LargeSteampunk, "Game Complete", pictureTopCorner + new Vector2(0, leftOffset), Color.Black, Color.White, new Vector2(0, 0), 1.0f);
                leftOffset += ScreenManager.LargeSteampunk.LineSpacing;
                DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.MediumGothic, game.thisSaveGameData.GetGameComplete().ToString() + "%", pictureTopCorner + new Vector2(0, leftOffset), Color.Black, Color.White, new Vector2(0, 0), 1.0f);
                leftOffset += ScreenManager.MediumGothic.LineSpacing;

            }
            else
            {
                DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.LargeSteampunk, "Treasures Found", pictureTopCorner + new Vector2(0, leftOffset), Color.Black, Color.White, new Vector2(0, 0), 1.0f);
                leftOffset += ScreenManager.LargeSteampunk.LineSpacing;
                // Names the current level's treasure if its chest was collected, else "None"; the
                // count line follows either way.
                DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.MediumGothic, GetChestName(), pictureTopCorner + new Vector2(0, leftOffset), Color.Black, Color.White, new Vector2(0, 0), 1.0f);
                leftOffset += ScreenManager.MediumGothic.LineSpacing;
                DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.MediumGothic, game.currentLevel.player.playerInventory.GetNumberChest() + " / 20", pictureTopCorner + new Vector2(0, leftOffset), Color.Black, Color.White, new Vector2(0, 0), 1.0f);
                leftOffset += ScreenManager.MediumGothic.LineSpacing;
            }
            spriteBatch.End();
        }
        #endregion
        /// <summary>
        /// TotalMinutes is truncated rather than Minutes used, so hours fold into the minute count.
        /// 125.7 seconds gives "2 minutes, 5 seconds", and 3700 gives "61 minutes, 40 seconds".
        /// </summary>
        string GetTimeString(float seconds)
        {
            TimeSpan ts = TimeSpan.FromSeconds(seconds);
            return string.Format("{0} minutes, {1} seconds", (int)ts.TotalMinutes, ts.Seconds);
        }

        /// <summary>
        /// Keyed on game.levelIndex rather than this screen's levelIndex. Levels 7, 13, 23, 33 and
        /// 44 map to a boss, and every other level yields an empty string.
        /// </summary>
        string GetBossName()
        {
            switch (game.levelIndex)
            {
                case 7:
                    return "Boris the Bandit";
                case 13:
                    return "Arachnae the Spider Queen";
                case 23:
                    return "Draxis the Dragon";
                case 33:
                    return "Ramsees the Eighth";
                case 44:
                    return "Sam the Old Man";
                default:
                    return "";
            }
        }
        /// <summary>
        /// Asks the inventory whether the chest for game.levelIndex has been taken, and only then
        /// looks up its name through Chest.GetTreasureName.
        /// </summary>
        string GetChestName()
        {
            if (game.currentLevel.player.playerInventory.CheckTreasureChest(game.levelIndex))
            {
                return Chest.GetTreasureName(game.levelIndex);
            }
            else
            {
                return "None";
            }
        }
        /// <summary>
        /// Declared without override, so callers holding a LevelCompleteScreen, such as
        /// HandleInput, reach this version. A call through a GameScreen reference goes to the base
        /// method only.
        /// </summary>
        public void ExitScreen()
        {
            if (game != null)
            {
                game.gameState = GameState.Play;
            }
            // Called with levelIndex as stored, so in the whole-game view CompleteExitLevel
            // receives 999.
            game.currentLevel.CompleteExitLevel(levelIndex);
            // The base exit runs last, after the game state and the level have been updated.
            base.ExitScreen();
        }
    }
}
