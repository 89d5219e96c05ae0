/*
 * A parallax background layer: one texture repeated across the screen, drawn inside a plain
 * SpriteBatch.Begin, so it applies its own offset from the camera. A higher scroll value follows
 * the camera faster. Vertically the layer moves across whatever height the texture has beyond
 * the screen, spread over the level's height.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    public class Layer
    {
        /// <summary>
        /// A scroll value of ScrollDivisor would move the layer with the camera.
        /// </summary>
        const float ScrollDivisor = 8f;

        Texture2D texture;
        int scroll;
        int levelHeight;

        public Layer(ContentManager content, string texturePath, int scroll, int levelWidth, int levelHeight)
        {
            texture = content.Load<Texture2D>(texturePath);
            this.scroll = scroll;
            this.levelHeight = levelHeight;
        }

        public void Draw(SpriteBatch spriteBatch, float cameraX, float cameraY)
        {
            Viewport viewport = spriteBatch.GraphicsDevice.Viewport;

            float x = -((cameraX * scroll / ScrollDivisor) % texture.Width);
            float y = 0;
            int spareHeight = texture.Height - viewport.Height;

            if (spareHeight > 0 && levelHeight > viewport.Height)
                y = -spareHeight * MathHelper.Clamp(cameraY / (levelHeight - viewport.Height), 0, 1);

            for (; x < viewport.Width; x += texture.Width)
                spriteBatch.Draw(texture, new Vector2(x, y), Color.White);
        }
    }
}
