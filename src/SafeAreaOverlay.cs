using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    public class SafeAreaOverlay : DrawableGameComponent
    {
        SpriteBatch spriteBatch;
        Texture2D dummyTexture;

        public SafeAreaOverlay(Game game)
            : base(game)
        {
            DrawOrder = 1000;
        }


        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            
            // It doesn't really matter what colour this is
            // as we will multiple it by the semi-transparent
            // red we want to overlay.
            dummyTexture = new Texture2D(GraphicsDevice, 1, 1);
            dummyTexture.SetData(new Color[] { Color.White });
        }

        public Rectangle getTestSafeArea()
        {
            return new Rectangle(128, 72, 1024, 576);
        }

        public override void Draw(GameTime gameTime)
        {
            Viewport viewport = GraphicsDevice.Viewport;
            Rectangle safeArea = viewport.TitleSafeArea; //gets safe area
            safeArea = getTestSafeArea(); //for testing to see if hud renders at proper location

            //calculates necessary rectangles to display red rectangles to fill screen outside of safe area
            int right = viewport.X + viewport.Width;
            int bottom = viewport.Y + viewport.Height;

            Rectangle left = new Rectangle(viewport.X,
                                           viewport.Y,
                                           safeArea.X - viewport.X,
                                           viewport.Height);

            Rectangle rightRect = new Rectangle(safeArea.Right,
                                                viewport.Y,
                                                right - safeArea.Right,
                                                viewport.Height);

            Rectangle topRect = new Rectangle(safeArea.Left,
                                              viewport.Y,
                                              safeArea.Width,
                                              safeArea.Top - viewport.Y);

            Rectangle bottomRect = new Rectangle(safeArea.Left, //left
                                                 safeArea.Bottom, //top
                                                 safeArea.Width, //width
                                                 bottom - safeArea.Bottom); //height


            // Sure it's semi-transparent red! 
            Color semiTransparentRedColour = Color.Red * 0.5f;

            spriteBatch.Begin();
            // Left, right, top, bottom
            spriteBatch.Draw(dummyTexture, left, semiTransparentRedColour); //left box
            spriteBatch.Draw(dummyTexture, rightRect, semiTransparentRedColour); //right box
            spriteBatch.Draw(dummyTexture, topRect, semiTransparentRedColour); //top box
            spriteBatch.Draw(dummyTexture, bottomRect, semiTransparentRedColour); //bottom box
            spriteBatch.End();

        }
    }
}
