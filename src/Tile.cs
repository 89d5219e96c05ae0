using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace PlatformHack
{
    public class Tile
    {
        #region properties

        public static readonly Vector2 Size = new Vector2(64.0f, 48.0f);
        public const int Width = 64, Height = 48;

        Texture2D texture;
        /// <summary>
        /// The Texture representing this Tile
        /// </summary>
        public virtual Texture2D Texture { get { return texture; } set { texture = value; } }
    
        TileCollision collision;
        /// <summary>
        /// The Collision attribute of this Tile
        /// </summary>
        public virtual TileCollision Collision { get { return collision; } set { collision = value; } }
        #endregion

        #region constructor
        /// <summary>
        /// Initializes a new Tile object
        /// </summary>
        /// <param name="texture">Texture representing this Tile</param>
        /// <param name="collision">Collision attribute of this Tile</param>
        public Tile(Texture2D texture, TileCollision collision)
        {
            this.Texture = texture;
            this.Collision = collision;
        }
        
        #endregion
        
        /// <summary>
        /// Gets the TileSetType of a non-passable Tile depending on the types of its neighbors
        /// </summary>
        /// <param name="map">Tile map to determine the type from</param>
        /// <param name="x">X-location of the Tile</param>
        /// <param name="y">Y-location of the Tile</param>
        /// <returns>The TileSetType of the non-passable Tile of interest</returns>
        public static TileSetType getTileSetType(Tile[,] map, int x, int y)
        {
            bool[] EdgeArray = getEdgeTileArray(map, x, y);
            if (!EdgeArray[0] && !EdgeArray[2] && EdgeArray[6])
                return TileSetType.NorthEast;
            else if (!EdgeArray[0] && EdgeArray[2] && !EdgeArray[6])
                return TileSetType.NorthWest;
            else if (!EdgeArray[0] && EdgeArray[2] && EdgeArray[6])
                return TileSetType.North;
            else if (EdgeArray[0] && !EdgeArray[2] && !EdgeArray[4])
                return TileSetType.SouthEast;
            else if (EdgeArray[0] && !EdgeArray[4] && !EdgeArray[6])
                return TileSetType.SouthWest;
            else if (!EdgeArray[4] && EdgeArray[6] && EdgeArray[0])
                return TileSetType.South;
            else if (EdgeArray[0] && !EdgeArray[2] && EdgeArray[4])
                return TileSetType.East;
            else if (EdgeArray[0] && !EdgeArray[6] && EdgeArray[4])
                return TileSetType.West;
            else
                return TileSetType.Center;
        }
        
        /// <summary>
        /// Creates an ordered array containing the 8 neighbors of the Tile whose
        /// passability is to be determined. The array has 8 elements, and if the
        /// neighboring Tile is passable, then its corresponding slot in the array
        /// is set to false. Otherwise, its corresponding slot is set to true.
        /// </summary>
        /// <param name="map">Tile map to determine the type from</param>
        /// <param name="x">X-location of the Tile</param>
        /// <param name="y">Y-location of the Tile</param>
        /// <returns>An array of booleans describing the walls of the non-passable Tile</returns>
        private static bool[] getEdgeTileArray(Tile[,] map, int x, int y)
        {
            bool[] edgeArray = {
                                  getTileType(map, x, y-1),//up
                                  getTileType(map, x+1, y-1),//upright
                                  getTileType(map, x+1, y),//right
                                  getTileType(map, x+1, y+1),//downright
                                  getTileType(map, x, y+1),//down
                                  getTileType(map, x-1, y+1),//downleft
                                  getTileType(map, x-1, y),//left
                                  getTileType(map, x-1, y-1) //upleft
                              };
            return edgeArray;
        }
        
        /// <summary>
        /// Checks to see if the given Tile is not within the level and if so, returns true
        /// </summary>
        /// <param name="map">Tile map to determine the type from</param>
        /// <param name="x">X-location of the Tile</param>
        /// <param name="y">Y-location of the Tile</param>
        /// <returns>True if the Tile at the given coordinates is impassable</returns>
        private static bool getTileType(Tile[,] map, int x, int y)
        {
            if (x < 0 || x >= map.GetLength(0))
            {
                return true;
            }
            else if (y < 0 || y >= map.GetLength(1))
            {
                return true;
            }
            else
            {
                if (map[x, y].Collision == TileCollision.Impassable)
                    return true;
                else
                    return false;
            }
        }
    }
}
