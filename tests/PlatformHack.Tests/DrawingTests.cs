/*
 * Checks, on a running game's graphics device, three kinds of drawing code. Animations' collision
 * rectangles and colour data must agree with a texture's opaque pixels for both facings. Word
 * wrapping must break a word too long for its bounds without losing characters. The circle and arc
 * helpers must light the expected pixels of a render target that is read back into memory.
 * LeftFilled builds the test textures and LitAround probes the read-back pixels with a small
 * tolerance.
 */
using System.Collections.Generic;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace PlatformHack.Tests
{
    /// <summary>
    /// Sprite collision data, text wrapping and the drawing helpers, on the real game's graphics
    /// device.
    /// </summary>
    [Collection("Game")]
    public class DrawingTests
    {
        /// <summary>
        /// A texture whose left columns are opaque and the rest clear.
        /// </summary>
        static Texture2D LeftFilled(GraphicsDevice device, int width, int height, int filled)
        {
            // The array is row-major, so i % width is the column; with width 32 and filled 4,
            // columns 0 to 3 of every row are white and the rest transparent.
            Color[] pixels = new Color[width * height];
            for (int i = 0; i < pixels.Length; i++)
                pixels[i] = i % width < filled ? Color.White : Color.Transparent;
            Texture2D texture = new Texture2D(device, width, height);
            texture.SetData(pixels);
            return texture;
        }

        /// <summary>
        /// True if any pixel in the 5×5 square centred on (x, y) has nonzero alpha. The row stride
        /// of 200 matches the render target's width, so x and y must stay at least 2 pixels from
        /// its edges.
        /// </summary>
        static bool LitAround(Color[] pixels, int x, int y)
        {
            for (int dy = -2; dy <= 2; dy++)
                for (int dx = -2; dx <= 2; dx++)
                    if (pixels[(y + dy) * 200 + x + dx].A != 0)
                        return true;
            return false;
        }

        [Fact]
        public void CollisionBoxesMatchThePixelsOfEachFacing()
        {
            using (GameDriver driver = new GameDriver())
            {
                GraphicsDevice device = driver.Game.GraphicsDevice;
                // For each facing, the animation's own rectangle must equal the one Collision
                // computes from that facing's colour data, so a flip applied to one and not the
                // other fails here.
                Animation strip = new Animation(LeftFilled(device, 32, 32, 4), 0.1f, true);
                foreach (bool flip in new[] { false, true })
                    Assert.Equal(Collision.getBoundingRectangleFromColorArray(strip.getColorData(0, flip), 32, 32), strip.getCollisionRectangle(0, flip));

                // a boss frame wider than it is tall
                BigAnimation big = new BigAnimation(new List<Texture2D> { LeftFilled(device, 40, 20, 10) }, 0.1f, true, true);
                Assert.Equal(40, big.FrameWidth);
                // Ten of forty columns are filled, so unflipped the box starts at 0 and flipped it
                // starts at 40 - 10 = 30.
                Assert.Equal(0, big.getCollisionRectangle(0, false).X);
                Assert.Equal(30, big.getCollisionRectangle(0, true).X);
                // Index 39 is the last pixel of the first row, which the mirrored data takes from
                // the filled column 0.
                Assert.Equal(Color.White, big.getColorData(0, true)[39]);
            }
        }

        [Fact]
        public void WrappedTextKeepsEveryCharacter()
        {
            using (GameDriver driver = new GameDriver())
            {
                SpriteFont font = driver.Game.screenManager.Font;
                StringBuilder wrapped = new StringBuilder();
                // The bounds are exactly as wide as "abcde", so "abcdefghij" cannot fit on one
                // line and must be broken inside the word itself.
                WordWrapper.WrapWord(new StringBuilder("abcdefghij klm"), wrapped, font,
                    new Rectangle(0, 0, (int)font.MeasureString("abcde").X, 999), 1f);

                Assert.Contains("\r\n", wrapped.ToString());
                // Taking out the inserted breaks and the original space must give back every
                // letter in order, so nothing is dropped or doubled at a break.
                Assert.Equal("abcdefghijklm", wrapped.ToString().Replace("\r\n", "").Replace(" ", ""));
            }
        }

        [Fact]
        public void CirclesAndArcsAreDrawnWhereAndAsAsked()
        {
            using (GameDriver driver = new GameDriver())
            {
                // PlayMap provides the Level that drawCurvedSegment takes as an argument.
                Level level = driver.PlayMap(GameWorlds.Forest1, 5, "....", ".P..", "####");
                GraphicsDevice device = driver.Game.GraphicsDevice;
                RenderTarget2D target = new RenderTarget2D(device, 200, 200);
                SpriteBatch batch = new SpriteBatch(device);
                device.SetRenderTarget(target);
                // Clearing to transparent makes zero alpha mean untouched, which LitAround depends
                // on.
                device.Clear(Color.Transparent);
                batch.Begin();
                DrawPrimitives.drawCircle2(new Vector2(50, 50), 20, new Color(128, 128, 128), batch);
                // the quarter from the right of (100, 100) to below it
                DrawPrimitives.drawCurvedSegment(new Vector2(150, 100), new Vector2(100, 150), new Vector2(100, 100), 50, level, Color.White, batch, false);
                batch.End();
                device.SetRenderTarget(null);
                Color[] pixels = new Color[200 * 200];
                target.GetData(pixels);

                // (70, 50) lies 20 pixels right of the centre (50, 50), the circle's rightmost
                // point, so it carries the 128 grey.
                Assert.Equal(128, pixels[50 * 200 + 70].R);
                // the arc passes through the lower right at 45 degrees, not the upper right
                Assert.True(LitAround(pixels, 135, 135));
                Assert.False(LitAround(pixels, 135, 65));
            }
        }
    }
}
