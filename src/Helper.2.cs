/*
 * Static maths helpers for greatest common divisors, reducing vectors to small steps or unit-X
 * slopes, point distances, Curves built from evenly spaced values, and vector rotation.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace PlatformHack
{
    public class Helper
    {

        /// <summary>
        /// Remainder form of Euclid's algorithm, e.g. gcd(8, 20) → gcd(20, 8) → gcd(8, 4) → gcd(4,
        /// 0) = 4.
        /// </summary>
        public static int gcd(int x, int y)
        {
            if (y == 0)
                return x;
            return gcd(y, x % y);
        }



        /// <summary>
        /// Subtracts the smaller from the larger until they match, e.g. (8, 20) → (8, 12) → (8, 4)
        /// → (4, 4) gives 4; both inputs must be positive for the loop to finish.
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
        /// Rounds each component, then divides both by their gcd, e.g. (9.1, 6.2) → (9, 6) → (3,
        /// 2).
        /// </summary>
        public static Vector2 reduceVector(Vector2 vec)
        {
            int x = (int)Math.Round(vec.X, 0);
            int y = (int)Math.Round(vec.Y, 0);
            int z = gcd(x, y);
            return new Vector2(x / z, y / z);
        }

        /// <summary>
        /// Produces a slope with X of ±1 and Y carrying the original sign, e.g. (3, -6) → (1, -2).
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
        /// Euclidean distance, e.g. (1, 1) to (4, 5) is 5.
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


            // Spreads keys evenly from 0 towards 100, e.g. five values at 0, 20, 40, 60 and 80;
            // the non-smooth path adds a key 0.01 earlier holding the prior value, giving a step
            // at each key.
            float num = 100f / numArray.Length;

            for (int i = 0; i < numArray.Length; i++)
            {

                if (!smooth)
                {
                    if (!(i -1 < 0))
                    {
                        curve.Keys.Add(new CurveKey(i * num-0.01f, numArray[i-1]));
                    }

                }

                curve.Keys.Add(new CurveKey(i * num, numArray[i]));
            }

            return curve;
        }



        public static Vector2 getRotatedSlope(Vector2 vec1, float radians)
        {

            // Turns the vector about Z by the given radians, e.g. (0, 1) by π/2 gives about (-1,
            // 0).
            Matrix mat = Matrix.Identity * Matrix.CreateRotationZ(radians);
            return Vector2.Transform(vec1, mat);
        }

       
    }
}
