/*
 * Pairs an X Curve and a Y Curve in one value.
 */
using Microsoft.Xna.Framework;

namespace PlatformHack
{
    public struct SwingCurveStruct
    {
        public Curve YCurve;
        public Curve XCurve;
    }
}
