/*
 * Pairs a special tile's type with its tile position, built from separate x and y grid
 * coordinates.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    public struct SpecialTile
    {
        public Point tileLoc;
        public SpecialTileType type;

        public SpecialTile(int x, int y, SpecialTileType type)
        {
            tileLoc = new Point(x, y);
            this.type = type;
        }

    }
}
