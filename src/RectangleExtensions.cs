/*
 * Extension helpers on XNA rectangles: overlap depth for collisions, centre anchor points, and a
 * vertical mirror plane.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
	public static class RectangleExtensions
	{
		/// <summary>
		/// Returns A's signed overlap with B on each axis, or zero if they don't overlap. Touching
		/// edges count as no overlap because the test is &gt;=. Example: A=(0,0,10,10),
		/// B=(5,0,10,10) gives distanceX = 5 - 10 = -5 and minDistanceX = 10, so depthX = -10 + 5 =
		/// -5. distanceY is 0, which takes the negative branch, so depthY = -10.
		/// </summary>
		public static Vector2 GetIntersectionDepth(this Rectangle rectA, Rectangle rectB)
		{
			// Calculate half sizes.
			float halfWidthA = rectA.Width / 2.0f;
			float halfHeightA = rectA.Height / 2.0f;
			float halfWidthB = rectB.Width / 2.0f;
			float halfHeightB = rectB.Height / 2.0f;

			// Calculate centers.
			Vector2 centerA = new Vector2(rectA.Left + halfWidthA, rectA.Top + halfHeightA);
			Vector2 centerB = new Vector2(rectB.Left + halfWidthB, rectB.Top + halfHeightB);

			// Calculate current and minimum-non-intersecting distances between centers.
			float distanceX = centerA.X - centerB.X;
			float distanceY = centerA.Y - centerB.Y;
			float minDistanceX = halfWidthA + halfWidthB;
			float minDistanceY = halfHeightA + halfHeightB;

			// If we are not intersecting at all, return (0, 0).
			if (Math.Abs(distanceX) >= minDistanceX || Math.Abs(distanceY) >= minDistanceY)
				return Vector2.Zero;

			// Calculate and return intersection depths.
			float depthX = distanceX > 0 ? minDistanceX - distanceX : -minDistanceX - distanceX;
			float depthY = distanceY > 0 ? minDistanceY - distanceY : -minDistanceY - distanceY;
			return new Vector2(depthX, depthY);
		}

        public static Vector2 GetBottomCenter(this Rectangle rect)
        {
            // Halving with 2.0f keeps a fractional centre for odd widths.
            return new Vector2(rect.X + rect.Width / 2.0f, rect.Bottom);
        }

        public static Point GetBottomCenterPt(this Rectangle rect)
        {
            // The cast truncates, so for a width of 5 at X=0 this gives x=2.
            return new Point((int)(rect.X + rect.Width / 2.0f), rect.Bottom);
        }

        public static Point GetTopCenter(this Rectangle rect)
        {
            return new Point((int)(rect.X + rect.Width / 2.0f), rect.Top);
        }

        public static Vector2 GetCenter(this Rectangle rect)
        {
            return new Vector2(rect.Center.X, rect.Center.Y);
        }

        /// <summary>
        /// All three points share x = centerX, differing only in y or z, so the result is the plane
        /// x = centerX through the rectangle's horizontal middle. centerX uses integer division.
        /// </summary>
        public static Plane getFlipHorizontalPlane(Rectangle rec)
        {
            int centerX = rec.X + rec.Width / 2;
            int xA = rec.X;
            int xB = rec.X + rec.Width;
            int yA = rec.Y;
            int yB = rec.Y + rec.Height / 2;
            int yC = rec.Y + rec.Height;

            return new Plane(new Vector3(centerX, yA, 0), new Vector3(centerX, yC, 0), new Vector3(centerX, yA, -1));
        }
	}
}
