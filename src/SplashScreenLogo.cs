using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

namespace PlatformHack
{
    /// <summary>
    /// Displays the logo for a fixed amount of time, then brings up the title screen.
    /// </summary>
    class SplashScreenLogo : MenuScreen
    {
        private TimeSpan AnimatingTime; // the amount of time we spent in the animating state
        private TimeSpan DisplayTime; // the amount of time we spent in the display state
        
        ContentManager content;

        Texture2D TortadexLogo;
        Texture2D Logo;

        float logoSize = 3f;

        bool isAnimating = true;
        bool isDone = false;

        #region Initialization

        /// <summary>
        /// Constructor sets up the display timers.
        /// </summary>
        public SplashScreenLogo(PlatformerGame game)
            : base("Splash Screen", game)
        {
            AnimatingTime = TimeSpan.FromSeconds(0);
            DisplayTime = TimeSpan.FromSeconds(2);
        }

        /// <summary>
        /// Load the image we're going to use.  This could be made more generic if we wanted.
        /// </summary>
        public override void LoadContent()
        {
           this.Logo = game.TextureLoader.MenuTextures.Logo1;
        }



        protected override void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            isDone = true;
            ScreenManager.AddScreen(new SplashScreenTitle(game), null);
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            //do nothing
        }



        #endregion

        #region Updating

        /// <summary>
        /// Animates the title logo's movement.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (!isDone)
            {
                if (AnimatingTime > TimeSpan.Zero)
                {
                    // we're still animating the logo, so we update our heartbeat
                    AnimatingTime -= gameTime.ElapsedGameTime;
                    logoSize *= 0.95f;
                    isAnimating = true;

                }
                else if (DisplayTime > TimeSpan.Zero)
                {
                    // we're done zooming the logo, so sit back and wait for the display timeout
                    isAnimating = false;
                    DisplayTime -= gameTime.ElapsedGameTime;
                }
                else
                {
                    // our timeout has expired, so fire up the title screen
                    isDone = true;
                    ScreenManager.AddScreen(new SplashScreenTitle(game), null);
                }
            }
        }
        #endregion

        #region Drawing

        /// <summary>
        /// Draws the splash screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (!isDone)
            {
                SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

                Vector2 center = new Vector2(spriteBatch.GraphicsDevice.Viewport.TitleSafeArea.Center.X, spriteBatch.GraphicsDevice.Viewport.TitleSafeArea.Center.Y);
                Vector2 origin = new Vector2(Logo.Width / 2, Logo.Height / 2);

                spriteBatch.Begin();

                spriteBatch.Draw(Logo, center, null, Color.White, 0, origin, 1.0f, SpriteEffects.None, 0);


                spriteBatch.End();
            }
        }

        #endregion
    }
}
