/*
 * Static helpers draw rectangles, lines, circles, arcs, tile highlights and text through a
 * caller's SpriteBatch. Each shape is built from a one-pixel white texture that is stretched,
 * rotated or stamped over and over. Most helpers load that texture from the level's
 * ContentManager, drawCircle2 makes and caches its own, and drawRectangle2 and drawStraightLine
 * take it as an argument. The outline rectangles are built from the line helpers, and solid arcs
 * are filled through drawLine. Every draw call must come between the SpriteBatch's Begin and End,
 * as SpriteBatch.Draw requires.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Text.RegularExpressions;
namespace PlatformHack
{
    class DrawPrimitives
    {
        GraphicsDeviceManager graphics;
        ContentManager content;
        SpriteBatch spriteBatch;
        SpriteFont spriteFont;

        string[] roundLineTechniqueNames;
        float cameraX = 0;
        float cameraY = 0;
        float cameraZoom = 300;
        bool aButtonDown = false;
        int roundLineTechniqueIndex = 0;


        public DrawPrimitives(ref GraphicsDeviceManager graphics, ref ContentManager content)
        {
            this.graphics = graphics;
            this.content = content;
        }


        /// <summary>
        /// Computes per-axis scales that shrink the longer viewport side relative to the shorter
        /// one. At 1280x720, scaleX is 720/1280 = 0.5625 and scaleY is 1, and a portrait viewport
        /// swaps them. A square viewport takes the else branch and gets 1 and 1.
        /// </summary>
        public void Create2DProjectionMatrix()
        {
            float viewWidth = graphics.GraphicsDevice.Viewport.Width;
            float viewHeight = graphics.GraphicsDevice.Viewport.Height;
            float scaleX;
            float scaleY;
            if (viewWidth > viewHeight)
            {
                scaleX = viewHeight / viewWidth;
                scaleY = 1;
            }
            else
            {
                scaleX = 1;
                scaleY = viewWidth / viewHeight;
            }
        }

        /// <summary>
        /// Loads the texture by asset name on every call. ContentManager caches assets by name, so
        /// repeated calls return the same Texture2D.
        /// </summary>
        static Texture2D getWhitePixel(Level lev)
        {
            return lev.Content.Load<Texture2D>("Test/WhitePixel");
        }

        public static void drawRectangle(float leftX, float topY, float rightX, float bottomY, Level lev, Color col, SpriteBatch spriteBatch, bool solid, int thickness)
        {
            Texture2D whitePixel = getWhitePixel(lev);
            Vector2 vec = new Vector2(leftX, topY);
            // At scale 1 the source rectangle's size sets the size of the solid fill, and each
            // value is rounded, so a 10.6-wide box becomes 11 pixels.
            Rectangle recSource = new Rectangle((int)Math.Round(leftX), (int)Math.Round(topY), (int)Math.Round(rightX - leftX), (int)Math.Round(bottomY - topY));
            if (!solid)
            {
                Vector2 startCorner = new Vector2(leftX, topY);
                int thick = thickness;
                // The edges are widened by the thickness because drawLine2 puts each edge's
                // thickness to one side, and a vertical edge grows toward smaller X. With left 10,
                // top 20, right 110, bottom 70 and thickness 2, twidth is 104 and theight is 52.
                // The left edge then sits at x 12 and covers 10 to 12, and the right edge sits at
                // x 114 and covers 112 to 114.
                int twidth = (int)(rightX - leftX) + thick * 2;
                int theight = (int)(bottomY - topY) + thick;
                drawLine2(startCorner, new Vector2(startCorner.X + twidth, startCorner.Y), thick, lev, col, spriteBatch);
                drawLine2(new Vector2(startCorner.X, startCorner.Y + theight), new Vector2(startCorner.X + twidth, startCorner.Y + theight), thick, lev, col, spriteBatch);
                drawLine2(new Vector2(startCorner.X + thick, startCorner.Y), new Vector2(startCorner.X + thick, startCorner.Y + theight), thick, lev, col, spriteBatch);
                drawLine2(new Vector2(startCorner.X + twidth, startCorner.Y), new Vector2(startCorner.X + twidth, startCorner.Y + theight), thick, lev, col, spriteBatch);
            }
            else
            {
                spriteBatch.Draw(whitePixel, vec, recSource, col, 0.0f, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0.0f);
            }
        }


        /// <summary>
        /// The outline comes from drawStraightLine bars that grow right and down from each edge, so
        /// the right and bottom bars lie just outside rec. In the solid case rec is both the
        /// position and the source rectangle, so the fill's size is rec at scale 1.
        /// </summary>
        public static void drawRectangle2(Rectangle rec, Texture2D tex, Color col, SpriteBatch spriteBatch, bool solid, int thickness)
        {
            if (!solid)
            {
                Vector2 startCorner = new Vector2(rec.X,rec.Y);
                int thick = thickness;
                int t_width = rec.Width + thick*2;
                int t_height = rec.Height + thick;

                drawStraightLine(new Vector2(rec.X, rec.Y), new Vector2(rec.X + rec.Width, rec.Y), tex, col, spriteBatch, thickness);
                drawStraightLine(new Vector2(rec.X, rec.Y + rec.Height), new Vector2(rec.X + rec.Width, rec.Y + rec.Height), tex, col, spriteBatch, thickness);
                drawStraightLine(new Vector2(rec.X, rec.Y), new Vector2(rec.X, rec.Y + rec.Height), tex, col, spriteBatch, thickness);
                drawStraightLine(new Vector2(rec.X + rec.Width, rec.Y), new Vector2(rec.X + rec.Width, rec.Y + rec.Height), tex, col, spriteBatch, thickness);
            }
            else
            {
                spriteBatch.Draw(tex, new Vector2(rec.X,rec.Y), rec, col, 0.0f, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0.0f);
            }
        }

        /// <summary>
        /// Orientation is chosen by X alone. If A is left of B it draws a horizontal bar across the
        /// X span, otherwise a vertical bar from A down by B.Y - A.Y. Both calls in drawRectangle2
        /// pass the smaller coordinate first.
        /// </summary>
        public static void drawStraightLine(Vector2 A, Vector2 B, Texture2D tex, Color col, SpriteBatch spriteBatch, int thickness)
        {
            Rectangle destRect;
            if (A.X < B.X)
            {
                destRect = new Rectangle((int)A.X, (int)A.Y, (int)(B.X - A.X), thickness);
            }
            else
            {
                destRect = new Rectangle((int)A.X, (int)A.Y, thickness, (int)(B.Y - A.Y));
            }
            spriteBatch.Draw(tex, destRect, col);
        }

        /// <summary>
        /// Stretches the white pixel to the rounded distance and rotates it by the Atan2 angle
        /// about its top-left corner. On screen the thickness therefore lies to the right of the
        /// travel direction, which means toward smaller X for a line going straight down.
        /// </summary>
        public static void drawLine2(Vector2 startPos, Vector2 endPos, int width, Level lev, Color col, SpriteBatch spriteBatch)
        {
            Texture2D whitePixel = getWhitePixel(lev);
            try
            {
                // Convert.ToInt32 throws OverflowException for a NaN or out-of-range length, and
                // the empty catch below means such a line is simply not drawn.
                int distance = Convert.ToInt32(Math.Round(Helper.getDistance(startPos, endPos)));
                float rotation;

                int x_pos = Convert.ToInt32(Math.Round(startPos.X));
                int y_pos = Convert.ToInt32(Math.Round(startPos.Y));

                rotation = (float)(Math.Atan2(endPos.Y - startPos.Y, endPos.X - startPos.X));

                spriteBatch.Draw(whitePixel, new Rectangle(x_pos, y_pos, distance, width), null, col, rotation, new Vector2(0, 0), SpriteEffects.None, 0);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Plots a one-pixel line by stamping the start, stepping one unit along the normalized
        /// direction until the tracked coordinate passes endPos, then stamping the end. The sign of
        /// the X step picks which loop runs, and only a purely vertical line tests Y instead. The
        /// last step can land up to one unit past endPos.
        /// </summary>
        public static void drawLine(Vector2 startPos, Vector2 endPos, Level lev, Color col, SpriteBatch spriteBatch)
        {
            Texture2D whitePixel = getWhitePixel(lev);
            spriteBatch.Draw(whitePixel, startPos, col);
            Vector2 dif = endPos - startPos;
            Vector2 cur_pos = startPos;
            // When startPos equals endPos the direction normalizes to NaN. Every comparison below
            // is then false, so only the two end stamps are drawn.
            dif.Normalize();
            if (dif.X < 0)
            {
                while (cur_pos.X > endPos.X)
                {
                    cur_pos += dif;
                    spriteBatch.Draw(whitePixel, cur_pos, col);
                }
            }
            else if (dif.X > 0)
            {
                while (cur_pos.X < endPos.X)
                {
                    cur_pos += dif;
                    spriteBatch.Draw(whitePixel, cur_pos, col);
                }
            }
            else
            {
                if (dif.Y > 0)
                {
                    while (cur_pos.Y < endPos.Y)
                    {
                        cur_pos += dif;
                        spriteBatch.Draw(whitePixel, cur_pos, col);
                    }
                }
                else if (dif.Y < 0)
                {
                    while (cur_pos.Y > endPos.Y)
                    {
                        cur_pos += dif;
                        spriteBatch.Draw(whitePixel, cur_pos, col);
                    }
                }
            }
            spriteBatch.Draw(whitePixel, endPos, col);
        }

        /// <summary>
        /// Stamps single pixels from angle 0 up to 2π in steps of del. The sine term is negated
        /// because screen Y grows downward, so angles advance counter-clockwise on screen, the same
        /// convention drawCurvedSegment uses.
        /// </summary>
        public static void drawCircle(Vector2 origin, float radius, Level lev, Color col, SpriteBatch spriteBatch, bool solid)
        {
            Texture2D whitePixel = getWhitePixel(lev);
            Vector2 loc;
            float rot = 0;
            float del = .0029088822f;

            while (rot < (float)(Math.PI * 2))
            {
                loc = new Vector2((float)(origin.X + radius * Math.Cos(rot)), (float)(origin.Y + radius * Math.Sin(rot) * -1));
                if (solid)
                {
                }
                else
                {
                    spriteBatch.Draw(whitePixel, loc, col);
                }
                rot += del;
            }
        }

        static Texture2D circlePixel;

        /// <summary>
        /// Draws the same stamped circle, but needs no Level. Its 1x1 white texture is made from
        /// the SpriteBatch's device, kept in a static field, and remade if it is missing or
        /// disposed. One-degree steps give about 360 stamps, so large radii show gaps.
        /// </summary>
        public static void drawCircle2(Vector2 origin, float radius, Color col, SpriteBatch spriteBatch)
        {
            if (circlePixel == null || circlePixel.IsDisposed)
            {
                circlePixel = new Texture2D(spriteBatch.GraphicsDevice, 1, 1);
                circlePixel.SetData(new[] { Color.White });
            }
            Vector2 loc;
            float rot = 0;

            while (rot < (float)(Math.PI * 2))
            {
                loc = new Vector2((float)(origin.X + radius * Math.Cos(rot)), (float)(origin.Y + radius * Math.Sin(rot) * -1));
                spriteBatch.Draw(circlePixel, loc, col);
                rot += (float)(Math.PI / 180);
            }
        }
        /// <summary>
        /// Both endpoint angles are taken with Y negated, matching the point formula below, and lie
        /// between -π and π. After the swap the sweep runs counter-clockwise from the smaller
        /// angle, so endpoints at 170° and -170° sweep the 340° from -170° up to 170°. Only the
        /// directions of the endpoints matter, since every point is placed at radius.
        /// </summary>
        public static void drawCurvedSegment(Vector2 startPos, Vector2 endPos, Vector2 origin, float radius, Level lev, Color col, SpriteBatch spriteBatch, bool solid)
        {
            Texture2D whitePixel = getWhitePixel(lev);

            Vector2 loc;

            Vector2 vec1 = startPos - origin;
            vec1.Normalize();
            float theta1 = (float)(Math.Atan2(-vec1.Y, vec1.X));

            Vector2 vec2 = endPos - origin;
            vec2.Normalize();
            float theta2 = (float)(Math.Atan2(-vec2.Y, vec2.X));

            if (theta1 > theta2)
            {
                float temp = theta2;
                theta2 = theta1;
                theta1 = temp;
            }
            float del = (float)(Math.PI / 180);

            for (float rot = theta1; rot < theta2; rot += del)
            {
                loc = new Vector2((float)(origin.X + radius * Math.Cos(rot)), (float)(origin.Y + radius * Math.Sin(rot) * -1));
                // A solid arc draws a line from origin to each arc point, so one drawLine per
                // degree fills a wedge.
                if (solid)
                {
                    drawLine(origin, loc, lev, col, spriteBatch);
                }
                else
                {
                    spriteBatch.Draw(whitePixel, loc, col);
                }
            }
        }


        /// <summary>
        /// Fills with pink each tile that Collision.getLineTileList reports for the segment. Each
        /// tile index is converted to its world corner and covered by a full tile-size rectangle.
        /// </summary>
        public static void drawTiles(Level level, Vector2 point1, Vector2 point2, SpriteBatch spriteBatch)
        {
            Texture2D whitePixel = getWhitePixel(level);
            List<Vector2> tilelist = Collision.getLineTileList(point1, point2, level);
            Rectangle dest;
            Vector2 pos = new Vector2();
            foreach (Vector2 vec in tilelist)
            {
                pos = Collision.getWorldCoord(vec);
                dest = new Rectangle((int)pos.X, (int)pos.Y, Tile.Width, Tile.Height);
                spriteBatch.Draw(whitePixel, dest, Color.Pink);
            }
        }

        /// <summary>
        /// The back colour is drawn first at an offset of (2, 2), so the front text drawn next
        /// covers it except along the lower-right edge.
        /// </summary>
        public static void DrawShadowedString(SpriteBatch spriteBatch, SpriteFont font, string value, Vector2 position, Color frontColor, Color backColor, Vector2 origin, float scale)
        {
            value = CleanString(value);
            spriteBatch.DrawString(font, value, position + new Vector2(2, 2), backColor, 0, origin, scale, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, value, position, frontColor, 0, origin, scale, SpriteEffects.None, 0);
        }


        public static void DrawStringWordWrap(SpriteBatch spriteBatch, SpriteFont font, string text, Vector2 position, Color color, int width)
        {


            // The text is cleaned before wrapping. The 999 height is only the bound handed to
            // WordWrapper.WrapWord.
            StringBuilder builder = new StringBuilder(DrawPrimitives.CleanString(text));
            StringBuilder wrapped = new StringBuilder();

            Rectangle rect = new Rectangle((int)position.X, (int)position.Y, width, 999);


            WordWrapper.WrapWord(builder, wrapped, font, rect, 1.0f);


            spriteBatch.DrawString(font, wrapped.ToString(), position, color);

        }


        /// <summary>
        /// Returns an empty string for null or empty input. Otherwise it removes every character
        /// except letters, digits, space and : * / % . ' ? ! , - (the trailing hyphen is literal).
        /// Line breaks are removed as well, so "Hi" and "there!" on two lines become "Hithere!".
        /// </summary>
        public static string CleanString(string val)
        {
            if (val == "" || val == null)
                return "";
            return Regex.Replace(val, "[^a-zA-Z0-9 :*/%.'?!,-]", "");
        }
    }
}
