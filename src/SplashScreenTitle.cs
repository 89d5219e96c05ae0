/*
 * Shows the title logo with a flashing A-button prompt, and moves to the main menu when an entry
 * is selected. LoadContent takes the textures and starts the flash timer. Update keeps that timer
 * cycling once per flashTime. Draw shows the button only during part of each cycle. Selecting an
 * entry records which controller pressed it and pushes the background and main menu screens.
 */
using System;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace PlatformHack
{
    class SplashScreenTitle : MenuScreen
    {
        Texture2D TitleScreen;
        Texture2D AButton;

        TimeSpan FlashTimer;
        float flashTime;

        public SplashScreenTitle(PlatformerGame game) : base("", game)
        {
            flashTime = 1f;
        }

        public override void LoadContent()
        {
            TitleScreen = game.TextureLoader.MenuTextures.Logo2;
            AButton = game.TextureLoader.MenuTextures.AButton;

            FlashTimer = TimeSpan.FromSeconds(flashTime);
        }

        /// <summary>
        /// Saves the pressing controller so that later input is read from that same pad. The
        /// background screen is added before the menu so the menu ends up on top of it.
        /// </summary>
        protected override void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            game.CompletedSplashScreen = true;
            game.GameLoadRequested = true;
            game.gameInput.gamePlayerIndex = playerIndex;

            ScreenManager.AddScreen(new BackgroundScreen(game), null);
            ScreenManager.AddScreen(new MainMenuScreen(game), null);
        }

        /// <summary>
        /// Left empty so that pressing back on the title screen does nothing.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
        }


        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                     bool coveredByOtherScreen)
        {
            FlashTimer -= gameTime.ElapsedGameTime;
            if (FlashTimer < TimeSpan.Zero)
            {
                FlashTimer = TimeSpan.FromSeconds(flashTime);
            }

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
    
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();

            Vector2 origin = new Vector2(TitleScreen.Width / 2, TitleScreen.Height / 2);
            Vector2 center = new Vector2(spriteBatch.GraphicsDevice.Viewport.TitleSafeArea.Center.X, spriteBatch.GraphicsDevice.Viewport.TitleSafeArea.Center.Y);
            spriteBatch.Draw(TitleScreen, center, null, Color.White,
                0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);

            // The timer counts down from 1 second, so the button shows while more than a third of
            // a second remains. That means it is visible for two-thirds of each cycle and hidden
            // for the final third.
            if (FlashTimer.TotalSeconds > flashTime/3)
            {
                spriteBatch.Draw(AButton,
                    center + new Vector2(-100, 200), null, Color.White,
                    0.0f, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0.0f);
            }
            // The text is drawn on every frame, even when the button is hidden, and is offset so
            // it sits just to the right of the button icon.
            spriteBatch.DrawString(ScreenManager.Font, 
                " to start!",
                center + new Vector2(-50, 210), Color.White,
                0.0f, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0.0f);

            spriteBatch.End();
        }
    }
}
