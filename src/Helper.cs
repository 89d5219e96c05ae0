/*
 * Static maths helpers: greatest common divisors, shrinking a vector to a small integer step or a
 * unit-X slope, distance between points, building a Curve from evenly spaced values, and rotating
 * a vector.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace PlatformHack
{
    public class Helper
    {

        /// <summary>
        /// Euclid's algorithm by remainder, e.g. gcd(12, 18) → gcd(18, 12) → gcd(12, 6) → gcd(6, 0)
        /// = 6.
        /// </summary>
        public static int gcd(int x, int y)
        {
            if (y == 0)
                return x;
            return gcd(y, x % y);
        }



        /// <summary>
        /// Same result by repeated subtraction, e.g. (12, 18) → (12, 6) → (6, 6) gives 6; the loop
        /// ends only when both inputs are positive.
        /// </summary>
        public static int gcd2(int x, int y)
        {
            while (x != y)
            {
                if (x > y)
                {
                    x = x - y;
                }
                else
                {
                    y = y - x;
                }
            }
            return x;
        }

        /// <summary>
        /// Rounds both components and divides by their gcd, e.g. (6.2, 3.9) → (6, 4) → (3, 2).
        /// </summary>
        public static Vector2 reduceVector(Vector2 vec)
        {
            int x = (int)Math.Round(vec.X, 0);
            int y = (int)Math.Round(vec.Y, 0);
            int divisor = gcd(x, y);
            if (divisor == 0)
                return Vector2.Zero;
            return new Vector2(x / divisor, y / divisor);
        }

        /// <summary>
        /// Rescales so X becomes ±1 while Y keeps its own sign, e.g. (-4, 2) → (-1, 0.5).
        /// </summary>
        public static Vector2 reduceVector2(Vector2 vec)
        {
            if (vec.Y < 0)
            {
                vec.Y = Math.Abs(vec.Y / vec.X) * -1;
            }
            else
            {
                vec.Y = Math.Abs(vec.Y / vec.X);
            }
            if (vec.X < 0)
            {
                vec.X = -1;
            }
            else
            {
                vec.X = 1;
            }
            return vec;
        }

        /// <summary>
        /// Straight-line distance, e.g. from (0, 0) to (3, 4) is 5.
        /// </summary>
        public static float getDistance(Vector2 vec1, Vector2 vec2)
        {
            double factor1 = Math.Pow(vec2.X - vec1.X, 2);
            double factor2 = Math.Pow(vec2.Y - vec1.Y, 2);
            return (float)Math.Sqrt(factor1 + factor2);
        }


        public static Curve getCurve(float[] numArray, bool smooth)
        {
            Curve curve = new Curve();


            // Keys span 0 to 100 in equal steps, so four values sit at 0, 25, 50 and 75; when not
            // smooth, an extra key 0.01 before each step repeats the previous value so the curve
            // jumps instead of blending.
            float spacing = 100f / numArray.Length;

            for (int i = 0; i < numArray.Length; i++)
            {

                if (!smooth)
                {
                    if (!(i -1 < 0))
                    {
                        curve.Keys.Add(new CurveKey(i * spacing-0.01f, numArray[i-1]));
                    }

                }

                curve.Keys.Add(new CurveKey(i * spacing, numArray[i]));
            }

            return curve;
        }



        public static Vector2 getRotatedSlope(Vector2 vec1, float radians)
        {

            // Rotates about the Z axis, e.g. (1, 0) by π/2 gives about (0, 1).
            Matrix mat = Matrix.Identity * Matrix.CreateRotationZ(radians);
            return Vector2.Transform(vec1, mat);
        }

       
    }
}
