/*
 * Loading2Screen shows the current level's name for a fixed two seconds. Once a level exists, it
 * clears that level's loading flag and removes every screen except gameplay and loading screens,
 * itself included.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
#endregion

namespace PlatformHack
{
    // used for game intro stuff, and level loading
    class Loading2Screen : GameScreen
    {
        float loadingTime;

        TimeSpan loadingTimer;
        PlatformerGame game;
        public Loading2Screen(PlatformerGame game)
        {
            this.game = game;
            loadingTime = 2f;
            // The timer is set only here, so each instance waits two seconds counted from its
            // first update.
            loadingTimer = TimeSpan.FromSeconds(loadingTime);
        }
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Counts down each frame; this override does not call the base Update, so the screen's
            // fade state does not advance.
            loadingTimer -= gameTime.ElapsedGameTime;

            // Wait until the loading time has run out.
            if (loadingTimer < TimeSpan.Zero)
            {
                // If no level exists yet, the timer stays expired and the check repeats every
                // frame until one does.
                if (game.currentLevel != null)
                {
                    game.currentLevel.isLoading = false;
                    this.ExitAllScreens();
                }
            }
        }
        public override void Draw(GameTime gameTime)
        {
            // handy sprite batch
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // position of the title
            Vector2 position = new Vector2(spriteBatch.GraphicsDevice.Viewport.Bounds.Center.X,
                spriteBatch.GraphicsDevice.Viewport.Bounds.Center.Y);

            // get the title of the level based on the level index
            string levelName = Level.GetLevelName(game.levelIndex);


            // title measurement
            Vector2 size = ScreenManager.HugeSteampunk.MeasureString(levelName);
            // centre of the title, used as its origin
            Vector2 titleOrigin = new Vector2(size.X / 2, size.Y / 2);

            Color titleColor = new Color(217, 150, 54);


            spriteBatch.Begin();
            //draw title
            DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.HugeSteampunk, Level.GetLevelName(game.levelIndex), position, Color.White, titleColor, titleOrigin, 1);
            spriteBatch.End();
        }
    }
}
