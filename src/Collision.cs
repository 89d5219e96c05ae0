using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PlatformHack
{
    /// <summary>
    /// Class for handling the majority of collisions within the project.
    /// </summary>
    class Collision
    {
        /// <summary>
        /// An instance of the Level class.
        /// </summary>
        Level level;

        /// <summary>
        /// The constructor for the Collision class.
        /// </summary>
        /// <param name="level">The current instance of the level class.</param>
        public Collision(Level level)
        {
            this.level = level;
        }

        /// <summary>
        /// Checks to see if there is a collision between a CollisionBeam and a Rectangle
        /// </summary>
        public static bool IntersectRectangleBeam(CollisionBeam beam, Rectangle rec)
        {
            foreach (Vector2 vec in beam.beamCoords)
            {
                if (rec.Intersects(new Rectangle((int)vec.X, (int)vec.Y, 1, 1)))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Determines if there is overlap of the non-transparent pixels between a CollisionBeam and a rectangle.
        /// </summary>
        public static bool IntersectPixelBeam(CollisionBeam beam, Rectangle rec, Color[] data)
        {
            int top;
            int bottom;
            int left;
            int right;
            if (beam.A.X <= beam.B.X)
            {
                left = Math.Max(rec.Left, (int)beam.A.X);
                right = Math.Min(rec.Right - 1, (int)beam.B.X);
            }
            else 
            { 
                left = Math.Max(rec.Left, (int)beam.B.X);
                right = Math.Min(rec.Right - 1, (int)beam.A.X);            
            }
            if (beam.A.Y <= beam.B.Y)
            {
                top = Math.Max(rec.Top, (int)beam.A.Y);
                bottom = Math.Min(rec.Bottom - 1, (int)beam.B.Y);
            }
            else
            {
                top = Math.Max(rec.Top, (int)beam.B.Y);
                bottom = Math.Min(rec.Bottom - 1, (int)beam.A.Y);
            }
            // For each pixel in the intersecting rectangle...
            for (int y = top; y <= bottom; y++)
            {
                for (int x = left; x <= right; x++)
                {
                    Color colorRec = data[(x - rec.Left) + (y - rec.Top) * rec.Width];
                    Color colorBeam;
                    if (beam.beamCoords.Contains(new Vector2(x, y)))
                    {
                        colorBeam = Color.Black;
                    }
                    else
                    {
                        colorBeam = Color.Transparent;
                    }
                    

                    // If both pixels are not completely transparent,
                    if (colorRec.A != 0 && colorBeam.A != 0)
                    {
                        // then an intersection has been found
                        return true;
                    }
                }
            }

            // No intersection found
            return false;
        }
        /// <summary>
        /// Determines if there is a non-transparent pixel of a sprite
        /// inside the overlap with a rectangle.
        /// </summary>
        /// <param name="rectangleA">Bounding rectangle of the first sprite</param>
        /// <param name="dataA">Pixel data of the first sprite</param>
        /// <param name="rectangleB">Bouding rectangle of the second sprite</param>
        /// <returns>True if non-transparent pixels overlap; false otherwise</returns>
        public static bool IntersectPixelRect(Rectangle rectangleA, Color[] dataA, Rectangle rectangleB)
        {
            // Find the bounds of the rectangle intersection
            int top = Math.Max(rectangleA.Top, rectangleB.Top);
            int bottom = Math.Min(rectangleA.Bottom, rectangleB.Bottom);
            int left = Math.Max(rectangleA.Left, rectangleB.Left);
            int right = Math.Min(rectangleA.Right, rectangleB.Right);

            // For each pixel in the intersecting rectangle...
            for (int y = top; y < bottom; y++)
            {
                for (int x = left; x < right; x++)
                {
                    // Get the color of the pixel at this point
                    Color colorA = dataA[(x - rectangleA.Left) +
                                         (y - rectangleA.Top) * rectangleA.Width];

                    // If the pixel is not completely transparent,
                    if (colorA.A != 0)
                    {
                        // then an intersection has been found
                        return true;
                    }
                }
            }

            // No intersection found
            return false;
        }
        /// <summary>
        /// Determines if there is overlap of the non-transparent pixels
        /// between two sprites.
        /// </summary>
        /// <param name="rectangleA">Bounding rectangle of the first sprite</param>
        /// <param name="dataA">Pixel data of the first sprite</param>
        /// <param name="rectangleB">Bouding rectangle of the second sprite</param>
        /// <param name="dataB">Pixel data of the second sprite</param>
        /// <returns>True if non-transparent pixels overlap; false otherwise</returns>
        public static bool IntersectPixels(Rectangle rectangleA, Color[] dataA, Rectangle rectangleB, Color[] dataB)
        {
            // Find the bounds of the rectangle intersection
            int top = Math.Max(rectangleA.Top, rectangleB.Top);
            int bottom = Math.Min(rectangleA.Bottom, rectangleB.Bottom);
            int left = Math.Max(rectangleA.Left, rectangleB.Left);
            int right = Math.Min(rectangleA.Right, rectangleB.Right);
            
            // For each pixel in the intersecting rectangle...
            for (int y = top; y < bottom; y++)
            {
                for (int x = left; x < right; x++)
                {
                    // Get the color of both pixels at this point
                    Color colorA = dataA[(x - rectangleA.Left) +
                                         (y - rectangleA.Top) * rectangleA.Width];
                    Color colorB = dataB[(x - rectangleB.Left) +
                                         (y - rectangleB.Top) * rectangleB.Width];

                    // If both pixels are not completely transparent,
                    if (colorA.A != 0 && colorB.A != 0)
                    {
                        // then an intersection has been found
                        return true;
                    }
                }
            }

            // No intersection found
            return false;
        }
        /// <summary>
        /// Determines if there is overlap of the non-transparent pixels
        /// between two sprites.
        /// </summary>
        /// <param name="transformA">World transform of the first sprite.</param>
        /// <param name="widthA">Width of the first sprite's texture.</param>
        /// <param name="heightA">Height of the first sprite's texture.</param>
        /// <param name="dataA">Pixel color data of the first sprite.</param>
        /// <param name="transformB">World transform of the second sprite.</param>
        /// <param name="widthB">Width of the second sprite's texture.</param>
        /// <param name="heightB">Height of the second sprite's texture.</param>
        /// <param name="dataB">Pixel color data of the second sprite.</param>
        /// <returns>True if non-transparent pixels overlap; false otherwise</returns>
        public static bool IntersectPixels(
                            Matrix transformA, int widthA, int heightA, Color[] dataA,
                            Matrix transformB, int widthB, int heightB, Color[] dataB)
        {
            // Calculate a matrix which transforms from A's local space into
            // world space and then into B's local space
            Matrix transformAToB = transformA * Matrix.Invert(transformB);

            // When a point moves in A's local space, it moves in B's local space with a
            // fixed direction and distance proportional to the movement in A.
            // This algorithm steps through A one pixel at a time along A's X and Y axes
            // Calculate the analogous steps in B:
            Vector2 stepX = Vector2.TransformNormal(Vector2.UnitX, transformAToB);
            Vector2 stepY = Vector2.TransformNormal(Vector2.UnitY, transformAToB);

            // Calculate the top left corner of A in B's local space
            // This variable will be reused to keep track of the start of each row
            Vector2 yPosInB = Vector2.Transform(Vector2.Zero, transformAToB);

            // For each row of pixels in A
            for (int yA = 0; yA < heightA; yA++)
            {
                // Start at the beginning of the row
                Vector2 posInB = yPosInB;

                // For each pixel in this row
                for (int xA = 0; xA < widthA; xA++)
                {
                    // Round to the nearest pixel
                    int xB = (int)Math.Round(posInB.X);
                    int yB = (int)Math.Round(posInB.Y);

                    // If the pixel lies within the bounds of B
                    if (0 <= xB && xB < widthB &&
                        0 <= yB && yB < heightB)
                    {
                        // Get the colors of the overlapping pixels
                        Color colorA = dataA[xA + yA * widthA];
                        Color colorB = dataB[xB + yB * widthB];

                        // If both pixels are not completely transparent,
                        if (colorA.A != 0 && colorB.A != 0)
                        {
                            // then an intersection has been found
                            return true;
                        }
                    }

                    // Move to the next pixel in the row
                    posInB += stepX;
                }

                // Move to the next row
                yPosInB += stepY;
            }

            // No intersection found
            return false;
        }

        /// <summary>
        /// used for CollisionRectangle
        /// </summary>
        /// <param name="rectangle"></param>
        /// <param name="transform"></param>
        /// <returns></returns>
        public static Rectangle CalculateBoundingRectangle(Rectangle rectangle,
                                                            Matrix transform)
        {
            // Get all four corners in local space
            Vector2 leftTop = new Vector2(rectangle.Left, rectangle.Top);
            Vector2 rightTop = new Vector2(rectangle.Right, rectangle.Top);
            Vector2 leftBottom = new Vector2(rectangle.Left, rectangle.Bottom);
            Vector2 rightBottom = new Vector2(rectangle.Right, rectangle.Bottom);

            // Transform all four corners into work space
            Vector2.Transform(ref leftTop, ref transform, out leftTop);
            Vector2.Transform(ref rightTop, ref transform, out rightTop);
            Vector2.Transform(ref leftBottom, ref transform, out leftBottom);
            Vector2.Transform(ref rightBottom, ref transform, out rightBottom);

            // Find the minimum and maximum extents of the rectangle in world space
            Vector2 min = Vector2.Min(Vector2.Min(leftTop, rightTop),
                                      Vector2.Min(leftBottom, rightBottom));
            Vector2 max = Vector2.Max(Vector2.Max(leftTop, rightTop),
                                      Vector2.Max(leftBottom, rightBottom));

            // Return that as a rectangle
            return new Rectangle((int)min.X, (int)min.Y,
                                 (int)(max.X - min.X), (int)(max.Y - min.Y));
        }
        /// <summary>
        /// used for SpriteTest Entity. calculates the collision rectangle.
        /// </summary>
        /// <param name="rectangle"></param>
        /// <param name="colorArray"></param>
        /// <param name="transform"></param>
        /// <returns></returns>
        public static Rectangle CalculateCollisionRectangle(Rectangle rectangle, Color[] colorArray,   Matrix transform)
        {
            // Get all four corners in local space
            Rectangle realRectangle = getBoundingRectangleFromColorArray(colorArray, rectangle.Width, rectangle.Height);
            Vector2 leftTop = new Vector2(realRectangle.Left, realRectangle.Top);
            Vector2 rightTop = new Vector2(realRectangle.Right, realRectangle.Top);
            Vector2 leftBottom = new Vector2(realRectangle.Left, realRectangle.Bottom);
            Vector2 rightBottom = new Vector2(realRectangle.Right, realRectangle.Bottom);

            // Transform all four corners into work space
            Vector2.Transform(ref leftTop, ref transform, out leftTop);
            Vector2.Transform(ref rightTop, ref transform, out rightTop);
            Vector2.Transform(ref leftBottom, ref transform, out leftBottom);
            Vector2.Transform(ref rightBottom, ref transform, out rightBottom);

            // Find the minimum and maximum extents of the rectangle in world space
            Vector2 min = Vector2.Min(Vector2.Min(leftTop, rightTop),
                                      Vector2.Min(leftBottom, rightBottom));
            Vector2 max = Vector2.Max(Vector2.Max(leftTop, rightTop),
                                      Vector2.Max(leftBottom, rightBottom));

            // Return that as a rectangle
            return new Rectangle((int)min.X, (int)min.Y,(int)(max.X - min.X), (int)(max.Y - min.Y));
        }

        /// <summary>
        /// Converts a Bounding Rectangle to a bounding rectangle based on the color area.
        /// </summary>
        public static Rectangle getBoundingRectangleFromColorArray(Color[] colorArray, int width, int height)
        {
            int left = width - 1;
            int right = 0;
            int top = height - 1;
            int bottom = 0;

            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    if (colorArray[y * width + x].A != 0)
                    {
                        if(y < top) top = y;
                        if(y > bottom) bottom = y;
                        if(x < left) left = x;
                        if(x > right) right = x;
                    }
                }
            }
            return new Rectangle(left, top, right - left, bottom - top);
        }


        /// <summary>
        /// returns whether or not a line intersects.
        /// </summary>
        public bool getLOS(Vector2 vec1, Vector2 vec2, ref Vector2 vecLOS)
        {
            bool zombieCanSeePlayer = true;
            vecLOS = vec2 - vec1;
            vecLOS.Normalize();
            Vector2 pos = vec1;
            while (vec1 != vec2 && incrementVector(ref pos, vecLOS, vec2, 24))
            {
                int left = (int)Math.Floor(pos.X / Tile.Width);
                int right = (int)Math.Ceiling(pos.X / Tile.Width) - 1;
                int top = (int)Math.Floor(pos.Y / Tile.Height);
                int bottom = (int)Math.Ceiling(pos.Y / Tile.Height) - 1;

                for (int y = top; y <= bottom; y++)
                {
                    for (int x = left; x <= right; x++)
                    {
                        TileCollision collision = level.GetCollision(x, y);
                        if (
                            collision == TileCollision.Platform ||
                             collision == TileCollision.Impassable)
                        {

                            zombieCanSeePlayer = false;
                        }
                    }
                }
            }
            return zombieCanSeePlayer; 
        }


        /// <summary>
        /// Checks for collision against objects on one of the sides.
        /// </summary>
        public static bool CheckWallCollision(Level level, Rectangle BoundingRectangle, Vector2 Position, int wall)
        {
            int plusX = 5;
            int left, right, top, bottom;
            Rectangle localBounds = BoundingRectangle;
            left = (int)Math.Floor((float)(localBounds.Left - plusX) / Tile.Width);
            right = (int)Math.Floor((float)(localBounds.Right + plusX) / Tile.Width);
            top = (int)Math.Floor((float)(localBounds.Top) / Tile.Height);
            bottom = (int)Math.Ceiling((float)(localBounds.Bottom) / Tile.Height) - 1;
            switch (wall)
            { 
                case 1: // left wall
                    for (int y = top; y <= bottom; y++)
                    {
                        if (level.GetCollision(left, y) == TileCollision.Impassable)
                            return true;
                    }
                    return false;
                case 2: // right wall
                    for (int y = top; y <= bottom; y++)
                    {
                        if (level.GetCollision(right, y) == TileCollision.Impassable)
                            return true;
                    }
                    return false;
                case 3: // up wall
                    for (int x = left; x <= right; x++)
                    {
                        if (level.GetCollision(x, top) == TileCollision.Impassable)
                            return true;
                    }
                    return false;
                case 4: // down wall
                    for (int x = left; x <= right; x++)
                    {
                        if (level.GetCollision(x, bottom) == TileCollision.Impassable)
                            return true;
                    }
                    return false;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Checks for collision against certain objects.
        /// Only checks for impassible objects.
        /// </summary>
        public static bool CheckCollision(Level level, Rectangle BoundingRectangle, Vector2 Position)
        {
            bool isColliding = false;
            int left, right, top, bottom;
            Rectangle localBounds = BoundingRectangle;
            left = (int)Math.Floor((float)localBounds.Left / Tile.Width);
            right = (int)Math.Ceiling((float)localBounds.Right / Tile.Width) - 1;
            top = (int)Math.Floor((float)localBounds.Top / Tile.Height);
            bottom = (int)Math.Ceiling((float)localBounds.Bottom / Tile.Height);




            for (int y = top; y < bottom; y++)
            {
                for (int x = right; x >= left; x--)
                {
                    if (level.GetCollision(x, y) == TileCollision.Impassable)
                    {
                        isColliding = true;
                    }
                }
            }
            return isColliding;
        }

        /// <summary>
        /// Handle collisions between the player and the level 
        /// objects, both for the player and powerups.
        /// </summary>
        public static void HandleCollisions(Level level, Rectangle BoundingRectangle, ref Vector2 Position,
                                ref float previousBottom, ref bool isOnGround, ref bool onLadder,
                                        ref bool onSpring, ref bool killed)
        {
            // Get the player's bounding rectangle and find neighboring tiles.
            Rectangle localBounds = BoundingRectangle;
            int left = (int)Math.Floor((float)localBounds.Left / Tile.Width);
            int right = (int)Math.Ceiling((float)localBounds.Right / Tile.Width) - 1;
            int top = (int)Math.Floor((float)localBounds.Top / Tile.Height);
            int bottom = (int)Math.Ceiling((float)localBounds.Bottom / Tile.Height) - 1;

            isOnGround = false;
            onLadder = false;
            onSpring = false;
            killed = false;

            // For each potentially colliding tile,
            for (int y = top; y <= bottom; y++)
            {
                for (int x = right; x >= left; x--)
                {
                    // If this tile is collidable,
                    TileCollision collision = level.GetCollision(x, y);
                    if ( collision == TileCollision.Platform || collision == TileCollision.Impassable )
                    {
                        // Determine collision depth (with direction) and magnitude.
                        Rectangle tileBounds = level.GetBounds(x, y);
                        localBounds = HandleCollision(BoundingRectangle, localBounds, collision, tileBounds, ref isOnGround, ref previousBottom, ref Position);
                    }
                    else if(collision == TileCollision.Ladder)
                    {
                        onLadder = true;
                    }
                    else if (collision == TileCollision.Spring)
                    {
                        onSpring = true;
                    }
                    else if (collision == TileCollision.Spike)
                    {
                        killed = true;
                    }
                }
            }

            // Save the new previous bottom value.
            previousBottom = localBounds.Bottom;
        }

        /// <summary>
        /// helper function (runs lots of times). handles collision between bounds and tiles.
        /// </summary>
        private static Rectangle HandleCollision(Rectangle BoundingRectangle, Rectangle bounds,
                        TileCollision collision, Rectangle tileBounds, ref bool isOnGround, ref float previousBottom, ref Vector2 Position)
        {
            Vector2 depth = RectangleExtensions.GetIntersectionDepth(bounds, tileBounds);
            if (depth != Vector2.Zero)
            {
                float absDepthX = Math.Abs(depth.X);
                float absDepthY = Math.Abs(depth.Y);

                // Resolve the collision along the shallow axis.
                if (absDepthY < absDepthX || collision == TileCollision.Platform)
                {
                    if (previousBottom <= tileBounds.Top + tileBounds.Height)
                        isOnGround = true;

                    // Resolve the collision along the Y axis.
                    if (collision == TileCollision.Impassable || isOnGround == true)
                    {
                        Position = new Vector2(Position.X, Position.Y + depth.Y);
                        bounds = new Rectangle(bounds.X, (int)Math.Round(bounds.Y + depth.Y), bounds.Width, bounds.Height);
                    }
                }
                else if (collision == TileCollision.Impassable)
                {
                    // Resolve the collision along the X axis.
                    Position = new Vector2(Position.X + depth.X, Position.Y);
                    bounds = new Rectangle((int)Math.Round(bounds.X + depth.X), bounds.Y, bounds.Width, bounds.Height);
                }
            }
            return bounds;
        }

        /// <summary>
        /// Calculates whether a line intersects with any impassable or Platform 
        /// tiles. Takes a pointer vector.
        /// </summary>
        public static bool getLineCollision(Vector2 point1, Vector2 point2, Level lev, out Vector2 collision)
        {
            List<Vector2> list = getLineTileList(point1, point2, lev);
            bool isIntersect = false;
            collision = new Vector2(0, 0);
            for (int i = 0; i < list.Count; i++)
            {
                if (lev.GetCollision((int)list[i].X, (int)list[i].Y) == TileCollision.Impassable || lev.GetCollision((int)list[i].X, (int)list[i].Y) == TileCollision.Platform)
                {
                    collision = getWorldCoord(list[i]);
                    isIntersect = true;
                    break;
                }
            }
            return isIntersect;
        }

        /// <summary>
        /// Used for pixel perfect collision checking, this function mirrors
        /// the color array data horizontally (reverses the pixels of each row).
        /// </summary>
        public static Color[] flipColorArray(Color[] array, int width, int height)
        {
            Color[] data = new Color[height * width];
            Color[] row = new Color[width];
            for (int y = 0; y < height; y++)
            {
                //fill an array with all values in the row
                for (int x = 0; x < width; x++)
                {
                    row[x] = array[width * y + x];
                }
                //place all values of that array into the flipped array, in reverse order.
                for (int x = width; x > 0; x--)
                {
                    data[width * y + (width - x)] = row[x - 1];
                }
            }
            return data;
        }
        /// <summary>
        /// Obtains rounded amount of non-transparent pixels in a color array.
        /// </summary>
        public static int getColorCount(Color[] array)
        {
            int colors = 0;
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i].A != 0)
                {
                    colors++;
                }
            }
            return colors;
        }

        /// <summary>
        /// Used to obtain the probabilitic points along a line with regards to the projectile radius.
        /// </summary>
        public static List<Vector2> PointsAlongLine(Vector2 start, Vector2 end, int spacing)
        {
            int diffX = (int)(end.X - start.X);
            int diffY = (int)(end.Y - start.Y);
            int lengthX = (int)Math.Abs(start.X - end.X);
            int lengthY = (int)Math.Abs(start.Y - end.Y);
            int distance = (int)Math.Sqrt((Math.Pow(lengthX, 2) + Math.Pow(lengthY, 2)));
            int numberOfPoints;
            int spaceX;
            int spaceY;
            if (spacing <= distance)
            {
                numberOfPoints = distance / spacing;
                spaceX = diffX / numberOfPoints;
                spaceY = diffY / numberOfPoints;
            }
            else
            {
                numberOfPoints = 1;
                spaceX = 1;
                spaceY = 1;
            }
            List<Vector2> list = new List<Vector2>();
            for (int i = 0; i < numberOfPoints; i++)
            {
                float posX = start.X + spaceX * i;
                float posY = start.Y + spaceY * i;
                list.Add(new Vector2(posX, posY));
            }
            return list;
        }

        /// <summary>
        /// Used to obtain the bounding rectangle of a line specified by a beginning and ending vector.
        /// </summary>
        public static Rectangle getLineBoundingRectangle(Vector2 A, Vector2 B)
        {
            Rectangle rec;
            if (A.X <= B.X)
            {
                if (A.Y <= B.Y)
                {
                    rec = new Rectangle((int)A.X, (int)A.Y, (int)(B.X - A.X), (int)(B.Y - A.Y));
                }
                else
                {
                    rec = new Rectangle((int)A.X, (int)B.Y, (int)(B.X - A.X), (int)(A.Y - B.Y));
                }
            }
            else
            {
                if (A.Y <= B.Y)
                {
                    rec = new Rectangle((int)B.X, (int)A.Y, (int)(A.X - B.X), (int)(B.Y - A.Y));
                }
                else
                {
                    rec = new Rectangle((int)B.X, (int)B.Y, (int)(A.X - B.X), (int)(A.Y - B.Y));
                }
            }
            rec.Width = rec.Width + 1;
            rec.Height = rec.Height + 1;
            return rec;
        }

        /// <summary>
        /// Calculates the distance between two points.
        /// </summary>
        public static float getDistance(Vector2 vec1, Vector2 vec2)
        {
            return (float)Math.Sqrt((Math.Pow(vec2.X - vec1.X, 2)) + (Math.Pow(vec2.Y - vec1.Y, 2)));
        }

        /// <summary>
        /// Used for the GlobalAmmo functions, this converts an array of floats to a spline.
        /// </summary>
        public static Curve getCurve(float[] numArray, bool smooth)
        {
            Curve curve = new Curve();
            float seconds = (100.0f / numArray.Length);
            for (int i = 0; i < numArray.Length; i++)
            {
                if (!smooth)
                {
                    if (!(i - 1 < 0))
                    {
                        curve.Keys.Add(new CurveKey((seconds * i) - 0.01f, numArray[i - 1])); //point just before the step, holding the previous value
                    }
                }
                curve.Keys.Add(new CurveKey((seconds * i), numArray[i]));
            }
            return curve;
        }

        /// <summary>
        /// Increments a vector (used in line intersection). Returns if destination is reached.
        /// </summary>
        private bool incrementVector(ref Vector2 position, Vector2 dir, Vector2 dest, int amount)
        {
            float dist = getDistance(position, dest);
            position.X += (dir.X * amount);
            position.Y += ( dir.Y * amount);
            float dist2 = getDistance(position, dest);

            if (dist2 > dist)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
         
        /// <summary>
        /// Takes two vectors, and returns a list of the world coordinate tiles this line intersects with.
        /// </summary>
        public static List<Vector2> getLineTileList(Vector2 point1, Vector2 point2, Level lev)
        {
            List<Vector2> list = new List<Vector2>();
            Vector2 dir = point2 - point1;
            dir.Normalize();
            list = addListPoint(list, getTileCoord(point1, lev));
            bool isDone = false;
            Vector2 pos = point1;

            if ((dir.X != 0 || dir.Y != 0) && !float.IsNaN(dir.X) && !float.IsNaN(dir.Y))
            {

                while (!isDone)
                {
                    list = addListPoint(list, getTileCoord(pos, lev));
                    pos = new Vector2(pos.X + dir.X * 48f, pos.Y + dir.Y * 48f);

                    isDone = checkDone(point2, pos, dir);

                }
            }
            list = addListPoint(list, getTileCoord(point2, lev));
            return list;
        }
        /// <summary>
        /// Used in getLineTileList. checks to see if the slope is equal to the end point.
        /// </summary>
        private static bool checkDone(Vector2 point2, Vector2 pos, Vector2 slope)
        {
            if (slope.X > 0 && pos.X > point2.X)
                return true;
            else if (slope.Y > 0 && pos.Y > point2.Y)
                return true;
            else if (slope.X < 0 && pos.X < point2.X)
                return true;
            else if (slope.Y < 0 && pos.Y < point2.Y)
                return true;
            else
                return false;
        }

        /// <summary>
        /// A helper function, adds a Vector2 to a List of Vector2 if it is not contained.
        /// </summary>
        private static List<Vector2> addListPoint(List<Vector2> list, Vector2 vec)
        {
            if (!list.Contains(vec))
            {
                list.Add(vec);
            }
            return list;
        }

        /// <summary>
        /// Returns the vector position of the tile given a point.
        /// </summary>
        public static Vector2 getTileCoord(Vector2 point, Level lev)
        {
            int tileX = (int)Math.Floor((point.X / Tile.Width));
            int tileY = (int)Math.Floor((point.Y / Tile.Height));
            return new Vector2(tileX, tileY); ;
        }
        /// <summary>
        /// Used to convert tile correlation, such as player.Position / 48, to world coordinates.
        /// </summary>
        public static Vector2 getWorldCoord(Vector2 point)
        {
            Vector2 closestPos = new Vector2(point.X * Tile.Width, point.Y * Tile.Height);
            return closestPos + new Vector2(Tile.Width / 2f, Tile.Height);
        }

        public static Vector2 getWorldCoordCenter(Vector2 point)
        {
            Vector2 closestPos = new Vector2(point.X * Tile.Width, point.Y * Tile.Height);
            return closestPos;
        }

       
        /// <summary>
        /// used for debugging
        /// </summary>
        public static void DrawCollisionTiles(GameTime gameTime, SpriteBatch spriteBatch, Rectangle BoundingRectangle, Level lev)
        {

            Rectangle localBounds = BoundingRectangle;
            int left = (int)Math.Floor((float)localBounds.Left / Tile.Width);
            int right = (int)Math.Ceiling((float)localBounds.Right / Tile.Width) - 1;
            int top = (int)Math.Floor((float)localBounds.Top / Tile.Height);
            int bottom = (int)Math.Ceiling((float)localBounds.Bottom / Tile.Height);
            Vector2 pos;

            for (int y = top; y <= bottom; y++)
            {
                for (int x = right; x >= left; x--)
                {
                    pos = new Vector2(x * Tile.Width, y * Tile.Height);
                    Rectangle rec = new Rectangle((int)pos.X, (int)pos.Y, Tile.Width, Tile.Height);
                    DrawPrimitives.drawRectangle(rec.X, rec.Y, rec.X + rec.Width, rec.Y + rec.Height, lev, Color.Yellow, spriteBatch, false, 5);
                   
                }
            }
        }


        /// <summary>
        /// Classifies the wall or ledge next to the bounding rectangle on the given side.
        /// </summary>
        public static EdgeCollisionType GetEdgeCollisionType(Rectangle BoundingRectangle, Level lev, bool isLeft)
        {
            int left, right, top, bottom;
            Rectangle localBounds = BoundingRectangle;
            left = (int)Math.Floor((float)localBounds.Left / Tile.Width);
            right = (int)Math.Ceiling((float)localBounds.Right / Tile.Width) - 1;
            top = (int)Math.Floor((float)localBounds.Top / Tile.Height);
            bottom = (int)Math.Ceiling((float)localBounds.Bottom / Tile.Height);
            if (isLeft)
            {
                //left hand side relative to enemy
                if (lev.GetCollision(left, bottom - 1) == TileCollision.Impassable)//if there is something underneath us,
                {
                    if (lev.GetCollision(left, bottom - 2) == TileCollision.Impassable)//and if there is another collision impassable block underneath us
                    {
                        return EdgeCollisionType.LeftBigWall;
                    }
                    return EdgeCollisionType.LeftSmallWall;
                }
                else
                {
                    if (lev.GetCollision(left, bottom) == TileCollision.Passable)//if it is open
                    {
                        if (lev.GetCollision(left, bottom + 1) == TileCollision.Impassable || lev.GetCollision(left, bottom + 1) == TileCollision.Platform)//if we can stand on something
                        {
                            return EdgeCollisionType.LeftSmallLedge;
                        }
                        return EdgeCollisionType.LeftBigLedge;
                    }
                }
            }
            else                                // right side ##########################################
            {
                if (lev.GetCollision(right, bottom - 1) == TileCollision.Impassable)//if there is something underneath us,
                {
                    if (lev.GetCollision(right, bottom - 2) == TileCollision.Impassable)//and if there is another collision impassable block underneath us
                    {
                        return EdgeCollisionType.RightBigWall;
                    }
                    return EdgeCollisionType.RightSmallWall;
                }
                else
                {
                    if (lev.GetCollision(right, bottom) == TileCollision.Passable)//if it is open
                    {
                        if (lev.GetCollision(right, bottom + 1) == TileCollision.Impassable || lev.GetCollision(right, bottom + 1) == TileCollision.Platform)//if we can stand on something
                        {
                            return EdgeCollisionType.RightSmallLedge;
                        }
                        return EdgeCollisionType.RightBigLedge;
                    }
                }
            }
            return EdgeCollisionType.None;
        }

        /// <summary>
        /// returns true if there is a ledge next to the boundingRectangle and you move in that direction.
        /// </summary>
        public static bool isLedge(Level lev, Rectangle BoundingRectangle, bool goLeft)
        {
            bool isLedgeBool;
            Vector2 vec = new Vector2((BoundingRectangle.X + (BoundingRectangle.Width / 2)), (BoundingRectangle.Y + BoundingRectangle.Height));
            Vector2 tileCoord = getTileCoord(vec, lev);
            TileCollision tile;
            if (goLeft)
            {
                tile = lev.GetCollision((int)tileCoord.X - 1, (int)tileCoord.Y);
            }
            else
            {
                tile = lev.GetCollision((int)tileCoord.X + 1, (int)tileCoord.Y);
            }

            if (tile == TileCollision.Platform || tile == TileCollision.Impassable)
            {
                isLedgeBool = false;//if there is collision at the enemy's feet then move on
            }
            else
            {
                isLedgeBool = true;//there is no collision
            }
            return isLedgeBool;
        }

        /// <summary>
        /// Returns a boolean value if a LINE2 intersects with a line1.
        /// </summary>
        public static bool IntersectLineLine(Vector2 L1A, Vector2 L1B, Vector2 L2A, Vector2 L2B)
        {
            double ua = (L2B.Y - L2A.Y) * (L1B.X - L1A.X) - (L2B.X - L2A.X) * (L1B.Y - L1A.Y);
            double ub = (L2B.X - L2A.X) * (L1A.Y - L2A.Y) - (L2B.Y - L2A.Y) * (L1A.X - L2A.X);
            double un = (L1B.X - L1A.X) * (L1A.Y - L2A.Y) - (L1B.Y - L1A.Y) * (L1A.X - L2A.X);

            if (ua == 0) return false; // lines are parallel

            double uA = ub / ua;
            double uB = un / ua;

            // Note that each of the two line is only a finite length. To be a proper intercept we need uA and uB to be between 0..1.
            if (uA >= 0 && uA <= 1 && uB >= 0 && uB <= 1)
            {
                return true; // lines intercept
            }
            return false; // lines don't intercept
        }

        public static bool IntersectLineRectangle(Vector2 A, Vector2 B, Rectangle Rec)
        {
            Vector2 topLeft = new Vector2(Rec.X, Rec.Y);
            Vector2 botLeft = new Vector2(Rec.X, Rec.Y + Rec.Height);
            Vector2 botRight = new Vector2(Rec.X + Rec.Width, Rec.Y + Rec.Height);
            Vector2 topRight = new Vector2(Rec.X + Rec.Width, Rec.Y);
            if (IntersectLineLine(A, B, topLeft, botLeft) || IntersectLineLine(A, B, botLeft, botRight) || IntersectLineLine(A, B, botRight, topRight) ||
                IntersectLineLine(A, B, topRight, topLeft))
                return true;
            else
                return false;
        }
    }//CollisionClass
}
