/*
 * A trial-mode splash screen that shows an image centred in the title-safe area, with an A
 * "Purchase" prompt and a B "Exit" prompt beneath it. Selecting an entry starts the purchase and
 * closes the screen. Cancelling quits the whole game.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace PlatformHack
{
    class SplashScreenTrail : MenuScreen
    {
        Texture2D TrailScreen;

        /// <summary>
        /// Constructor.
        /// </summary>
        public SplashScreenTrail(PlatformerGame game) : base("", game)
        {
            // Content loads here in the constructor, so the texture is ready before the first
            // Draw.
            LoadContent();

        }

        /// <summary>
        /// Load graphics content for the menu.
        /// </summary>
        public override void LoadContent()
        {
            TrailScreen = game.Content.Load<Texture2D>("Menu/PHTrailSplash");
        }



        /// <summary>
        /// Starts the purchase when an entry is selected and closes the screen.
        /// </summary>
        protected override void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            game.PurchaseGame();
            ExitScreen();
        }

        /// <summary>
        /// When the user cancels the menu, exit the game.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            // Ends the application through the screen manager's Game instead of returning to
            // another screen.
            ScreenManager.Game.Exit();
        }



        /// <summary>
        /// Draws the trial splash image with the purchase and exit prompts.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = this.ScreenManager.SpriteBatch;
            spriteBatch.Begin();
            // Setting the origin to half the texture size puts the image's centre on the target
            // point. Integer division drops an odd pixel, so a width of 1281 gives 640.
            Vector2 origin = new Vector2((int)TrailScreen.Width / 2, (int)TrailScreen.Height / 2);
            // The centre of the title-safe area, so the image stays inside the visible region.
            Vector2 center= new Vector2((int)spriteBatch.GraphicsDevice.Viewport.TitleSafeArea.Center.X,
                                        (int)spriteBatch.GraphicsDevice.Viewport.TitleSafeArea.Center.Y);
            spriteBatch.Draw(TrailScreen,
                center,
                null,
                Color.White,
                0.0f,
                origin,
                1f,
                SpriteEffects.None,
                0);
            // The prompts sit 250 pixels below centre, with the buttons at x offsets -250 and +150
            // and each label 50 pixels to the right of its button. With a centre of (640,360), the
            // A button is at (390,610), "Purchase" at (440,610), B at (790,610) and "Exit" at
            // (840,610).
            spriteBatch.Draw(game.TextureLoader.MenuTextures.AButton,
                center + new Vector2(-250, 250),
                null,
                Color.White,
                0.0f,
                new Vector2(0, 0),
                1f,
                SpriteEffects.None,
                0);
            spriteBatch.DrawString(ScreenManager.MediumGothic,
                                    "Purchase", 
                                    center + new Vector2(-200, 250),
                                    Color.White);
            spriteBatch.Draw(game.TextureLoader.MenuTextures.BButton,
                center + new Vector2(150, 250),
                null,
                Color.White,
                0.0f,
                new Vector2(0, 0),
                1f,
                SpriteEffects.None,
                0);
            spriteBatch.DrawString(ScreenManager.MediumGothic,
                                    "Exit",
                                    center + new Vector2(200, 250),
                                    Color.White);
            spriteBatch.End();
        }
    }
}
