using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PlatformHack
{
    class FogOfWar
    {
        public char[,] mazeFog; //Fog of war grid
        public bool[,] mazeExploredSpace; //grid of space that has been explored
        int mazeHeight; //height of maze/grid/level
        int mazeWidth; //width of maze/grid/level
        MRPAS MRPASHelper; //FOV algorithm
        map MazeMap; //person's knowledge of the maze, default is "?"

        public FogOfWar(Tile[,] map, int height, int width)
        {
            mazeHeight = height;
            mazeWidth = width;
            mazeFog = new char[height, width];
            mazeExploredSpace = new bool[height, width];
            fillMap('?');
            MazeMap = new map(getCharArray(map), mazeWidth, mazeHeight);
            MRPASHelper = new MRPAS();//initializes the algorithm
        }

        private char[,] getCharArray(Tile[,] map)
        {
            char[,] charMap = new char[mazeHeight,mazeWidth];
            for (int i = 0; i < mazeHeight; i++)
            {
                for (int j = 0; j < mazeWidth; j++)
                {
                    if (map[i, j].Collision == TileCollision.Impassable)
                    {
                        charMap[i, j] = '#';
                    }
                    else
                    {
                        charMap[i, j] = '.';
                    }
                }
            }
            return charMap;
        }

        //fills the mazeFog array with whatever value is passed through
        private void fillMap(char c)
        {
            for (int i = 0; i < mazeHeight; i++)
            {
                for (int j = 0; j < mazeWidth; j++)
                {
                    mazeFog[i, j] = c;
                    mazeExploredSpace[i, j] = false;
                }
            }
        }

        /*update fog of war grid*/
        public bool updateMazeFog(int x, int y)
        {
            bool updated = false;
            MRPASHelper.computeFov(ref MazeMap, x, y, 0, true);//mrpas algorithm to find where light is coming from
            char[,] FOVmap = MazeMap.getFogMap();
            for (int i = 0; i < mazeHeight; i++)//iterate through and add on to the knowledge of the map
            {
                for (int j = 0; j < mazeWidth; j++)
                {
                    if (mazeFog[i, j] == '?' && FOVmap[i, j] == '.')
                    {
                        mazeFog[i, j] = '.';
                        if (!mazeExploredSpace[i, j])//if the space he's seeing for the first time
                        {
                            mazeExploredSpace[i, j] = true;
                            updated = true;
                        }
                    }
                }
            }
            return updated;
        }
    }
}
