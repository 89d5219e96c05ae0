/*
 * Displays a controls picture centred over the dimmed screen beneath it, and closes itself as soon
 * as the controlling player presses select or cancel.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    // Shows the game controls image until the player accepts or cancels.

    class ControlsMenuScreen : MenuScreen
    {
        Texture2D texture;
        Vector2 origin;

        public ControlsMenuScreen(PlatformerGame game) : base("Game Controls", game)
        {
            texture = game.TextureLoader.MenuTextures.Controls;
            // This is half the texture size in whole pixels, so the picture's middle lands on the
            // draw point; for example, an image 801 pixels wide gives an origin X of 400.
            origin = new Vector2(texture.Width / 2, texture.Height / 2);
        }


        /// <summary>
        /// Select and cancel are handled the same way: either one only closes the screen and passes
        /// nothing on.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                ExitScreen();
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                ExitScreen();
            }
            
        }

        // Draws the controls image
        public override void Draw(GameTime gameTime)
        {
            // The dimming runs in every screen state, but the picture is drawn only while the
            // screen is active, so during fade-in and fade-out only the dark overlay shows.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);
            

            // Draw the image centered on the screen.
            if (ScreenState == ScreenState.Active)
            {
                SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
                // This is the centre of the title-safe area, and the origin set in the constructor
                // centres the picture on it.
                Vector2 position = new Vector2(spriteBatch.GraphicsDevice.Viewport.TitleSafeArea.Center.X, spriteBatch.GraphicsDevice.Viewport.TitleSafeArea.Center.Y);

                spriteBatch.Begin();

                spriteBatch.Draw(texture, position, null, Color.White, 0, origin, 1.0f, SpriteEffects.None, 0);

                spriteBatch.End();
            }
        }


    }
}
