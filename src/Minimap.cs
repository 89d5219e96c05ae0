using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace PlatformHack
{
    public class Minimap
    {
        Texture2D WhitePixel;
        Texture2D MapTexture;
        Texture2D FOWTexture;
        Texture2D PlayerLocTexture;
        Level lev; //level reference
        Vector2 TopLeftPixel;
        Rectangle mapCrop;
        float scale;
        FogOfWar fow;
        Vector2 prevTile; //tracks the tile the player was on, to track player movements for drawing location and fow
        int drawCounter = 0;

        public Minimap(Level lev, Vector2 pos, int scale, Rectangle mapCrop)
        {
            this.lev = lev;
            WhitePixel = lev.game.TextureLoader.WhitePixelTexture;
            this.mapCrop = mapCrop;
            TopLeftPixel = pos;
            this.scale = scale;
            fow = new FogOfWar(lev.tiles, lev.tiles.GetLength(0), lev.tiles.GetLength(1));
        }

        //draw it pixel by pixel
        public void drawMiniMap(SpriteBatch spriteBatch, int scale)
        {
            for (int x = 0; x < lev.tiles.GetLength(0); x++)
            {
                for (int y = 0; y < lev.tiles.GetLength(1); y++)
                {
                    Rectangle block = getMapBlock(x, y, scale, TopLeftPixel);

                    if (lev.tiles[x, y] is DoorTile)
                    {
                        DoorTile dt = (DoorTile)lev.tiles[x, y];
                        switch (dt.doorChar)
                        {
                            case 'D': //doors
                                DrawPrimitives.drawRectangle(block.Left, block.Top, block.Right, block.Bottom, lev, Color.Red, spriteBatch, true, 0);
                                break;
                            case 'K': //keys
                                DrawPrimitives.drawRectangle(block.Left, block.Top, block.Right, block.Bottom, lev, Color.Green, spriteBatch, true, 0);
                                break;
                            case 'Q': //shutters
                                DrawPrimitives.drawRectangle(block.Left, block.Top, block.Right, block.Bottom, lev, Color.Blue, spriteBatch, true, 0);
                                break;
                            default:
                                DrawPrimitives.drawRectangle(block.Left, block.Top, block.Right, block.Bottom, lev, Color.White, spriteBatch, true, 0);
                                break;
                        }
                    }
                    else if (lev.checkSpecialTile(x, y, SpecialTileType.Chest))
                    {
                        DrawPrimitives.drawRectangle(block.Left, block.Top, block.Right, block.Bottom, lev, Color.Gold, spriteBatch, true, 0);
                    }
                    else if (lev.checkSpecialTile(x, y, SpecialTileType.Exit))
                    {
                        DrawPrimitives.drawRectangle(block.Left, block.Top, block.Right, block.Bottom, lev, Color.White, spriteBatch, true, 0);
                    }
                    else if (lev.tiles[x, y].Collision == TileCollision.Impassable)
                    {
                        DrawPrimitives.drawRectangle(block.Left, block.Top, block.Right, block.Bottom, lev, Color.Black, spriteBatch, true, 0);
                    }
                    else
                    {
                        DrawPrimitives.drawRectangle(block.Left, block.Top, block.Right, block.Bottom, lev, Color.Transparent, spriteBatch, true, 0);
                    }
                }
            }

            //draw a square for player location
            int pX = lev.player.BoundingRectangle.X / Tile.Width;
            int pY = lev.player.BoundingRectangle.Y / Tile.Height;
            Rectangle playerBlock = getMapBlock(pX, pY, scale, TopLeftPixel);
            DrawPrimitives.drawRectangle(playerBlock.Left, playerBlock.Top, playerBlock.Right, playerBlock.Bottom, lev, Color.Red, spriteBatch, true, 0);
        }

        private Rectangle getMapBlock(int x, int y, int scale, Vector2 offset)
        {
            int mapX = (int)offset.X + x + (scale * x); //got x offset from start
            int mapY = (int)offset.Y + y + (y * scale);
            return new Rectangle(mapX, mapY, scale, scale);
        }

        private Color getTransparentGray()
        {
            return new Color(127, 127, 127, 127); //for fow
        }

        private Color[] getMapColorArray()
        {
            int h = lev.tiles.GetLength(1); //height
            int w = lev.tiles.GetLength(0); //width
            Color[] colorArray = new Color[w * h];

            for (int x = 0; x < lev.tiles.GetLength(0); x++)
            {
                for (int y = 0; y < lev.tiles.GetLength(1); y++)
                {
                    if (lev.tiles[x, y] is DoorTile)
                    {
                        DoorTile dt = (DoorTile)lev.tiles[x, y];
                        switch (dt.doorChar)
                        {
                            //give door symbols in mapData keys
                            case 'D': //doors
                                colorArray[(y * w) + x] = Color.Red;
                                break;
                            case 'K': //keys
                                colorArray[(y * w) + x] = Color.Green;
                                break;
                            case 'Q': //shutters
                                colorArray[(y * w) + x] = Color.Blue;
                                break;
                            default:
                                colorArray[(y * w) + x] = Color.Black; //impassable sort of thing
                                break;
                        }
                    }
                    else if (lev.checkSpecialTile(x, y, SpecialTileType.Chest))
                    {
                        colorArray[(y * w) + x] = Color.Gold;
                    }
                    else if (lev.checkSpecialTile(x, y, SpecialTileType.Exit))
                    {
                        colorArray[(y * w) + x] = Color.White;
                    }
                    else if (lev.tiles[x, y].Collision == TileCollision.Impassable)
                    {
                        colorArray[(y * w) + x] = Color.Black;
                    }
                    else
                    {
                        colorArray[(y * w) + x] = Color.Transparent;
                    }
                }
            }
            return colorArray; //givin the color array of the map
        }

        private Color[] getFOWColorArray()
        {
            int h = lev.tiles.GetLength(1); //height
            int w = lev.tiles.GetLength(0); //width
            Color[] colorArray = new Color[w * h];
            for (int x = 0; x < lev.tiles.GetLength(0); x++)
            {
                for (int y = 0; y < lev.tiles.GetLength(1); y++)
                {
                    if (fow.mazeFog[x, y] == '?')
                    {
                        colorArray[(y * w) + x] = Color.DarkGray; //print unknown spot
                    }
                    else
                    {
                        colorArray[(y * w) + x] = Color.Transparent;
                    }
                }
            }
            return colorArray;
        }

        private Color[] getPlayerLocColorArray()
        {
            int h = lev.tiles.GetLength(1); //height
            int w = lev.tiles.GetLength(0); //width
            Color[] colorArray = new Color[w * h];
            int pX = lev.player.BoundingRectangle.X / Tile.Width;
            int pY = lev.player.BoundingRectangle.Y / Tile.Height;
            drawPlayerLoc(colorArray, w, pX, pY); //marks player location on minimap color array
            return colorArray;
        }

        private Color[] getColorArray()
        {
            int h = lev.tiles.GetLength(1); //height
            int w = lev.tiles.GetLength(0); //width
            Color[] colorArray = new Color[w * h];
            for (int x = 0; x < lev.tiles.GetLength(0); x++)
            {
                for (int y = 0; y < lev.tiles.GetLength(1); y++)
                {
                    if (fow.mazeFog[x, y] == '?')
                    {
                        colorArray[(y * w) + x] = getTransparentGray(); //print unknown spot
                    }
                    else if (lev.tiles[x, y] is DoorTile)
                    {
                        DoorTile dt = (DoorTile)lev.tiles[x, y];
                        switch (dt.doorChar)
                        {
                            //give door symbols in mapData keys
                            case 'D': //doors
                                colorArray[(y * w) + x] = Color.Red;
                                break;
                            case 'K': //keys
                                colorArray[(y * w) + x] = Color.Green;
                                break;
                            case 'Q': //shutters
                                colorArray[(y * w) + x] = Color.Blue;
                                break;
                            default:
                                colorArray[(y * w) + x] = Color.Black; //impassable sort of thing
                                break;
                        }
                    }
                    else if (lev.checkSpecialTile(x, y, SpecialTileType.Chest))
                    {
                        colorArray[(y * w) + x] = Color.Gold;
                    }
                    else if (lev.checkSpecialTile(x, y, SpecialTileType.Exit))
                    {
                        colorArray[(y * w) + x] = Color.White;
                    }
                    else if (lev.tiles[x, y].Collision == TileCollision.Impassable)
                    {
                        colorArray[(y * w) + x] = Color.Black;
                    }
                    else
                    {
                        colorArray[(y * w) + x] = Color.Transparent;
                    }
                }
            }
            //draw a square for player location
            int pX = lev.player.BoundingRectangle.X / Tile.Width;
            int pY = lev.player.BoundingRectangle.Y / Tile.Height;
            drawPlayerLoc(colorArray, w, pX, pY); //marks player location on minimap color array
            return colorArray; //givin the color array of the map
        }

        private Color[] drawPlayerLoc(Color[] colorArray, int mapWidth, int x, int y)
        {
            try
            {
                colorArray[(y * mapWidth) + x - 1] = Color.Red;
                colorArray[(y * mapWidth) + x] = Color.Red;
                colorArray[(y * mapWidth) + x + 1] = Color.Red;
                colorArray[((y - 1) * mapWidth) + x] = Color.Red;
                colorArray[((y + 1) * mapWidth) + x] = Color.Red;
            }
            catch
            { }

            return colorArray;
        }

        private Color[] DoubleMapColorArray2(Color[] colorArray, int width, int height, int n)
        {
            for (int i = 0; i < n; i++)
            {
                //width and height are widths of each n length colorArray
                Color[] paddedColorArray = new Color[colorArray.Length * 4];

                for (int j = 0; j < colorArray.Length; j++)
                {
                    int x = j % width; //get x value
                    int y = j / width; //get y value!

                    paddedColorArray[(y * 2 * width) + ((x * 2))] = colorArray[j];
                    paddedColorArray[(y * 2 * width) + ((x * 2) + 1)] = colorArray[j];
                    paddedColorArray[((y * 2) + 1) * width + ((x * 2))] = colorArray[j];
                    paddedColorArray[((y * 2) + 1) * width + ((x * 2) + 1)] = colorArray[j];
                }
                width *= 2; //double length
                height *= 2; //double length
                colorArray = paddedColorArray;
            }

            return colorArray;
        }

        private Color[,] DoubleColorGrid(Color[,] grid)
        {
            int x_length = grid.GetLength(0);
            int y_length = grid.GetLength(1);
            Color[,] grid2x = new Color[x_length * 2, y_length * 2];
            for (int i = 0; i < x_length; i++)
            {
                for (int j = 0; j < y_length; j++)
                {
                    grid2x[i * 2, j * 2] = grid[i, j];
                    grid2x[i * 2 + 1, j * 2] = grid[i, j];
                    grid2x[i * 2, j * 2 + 1] = grid[i, j];
                    grid2x[i * 2 + 1, j * 2 + 1] = grid[i, j];
                }
            }
            return grid2x;
        }

        private Color[] DoubleMapColorArray(Color[] colorArray, int width, int height)
        {
            //colorArray -> colorGrid -> colorGrid2x -> colorArray2x!
            Color[,] colorGrid = ColorArrayToColorGrid(colorArray, width, height);
            colorGrid = DoubleColorGrid(colorGrid);
            colorArray = ColorGridToColorArray(colorGrid);
            return colorArray;
        }

        private Color[,] ColorArrayToColorGrid(Color[] colorArray, int width, int height)
        {
            Color[,] colorGrid = new Color[width, height];
            for (int i = 0; i < width; i++)
            {
                for (int j = 0; j < height; j++)
                {
                    //width -> i, height -> j
                    //pixel color = colorArray[j * width + i]
                    colorGrid[i, j] = colorArray[j * width + i];
                }
            }
            return colorGrid;
        }

        private Color[] ColorGridToColorArray(Color[,] colorGrid)
        {
            int width = colorGrid.GetLength(0); //get x length
            int height = colorGrid.GetLength(1); //get y length

            Color[] colorArray = new Color[width * height];
            for (int i = 0; i < width; i++)
            {
                for (int j = 0; j < height; j++)
                {
                    colorArray[j * width + i] = colorGrid[i, j];
                }
            }
            return colorArray;
        }

        //gets a rectangle for the map texture
        private Rectangle getPlayerCenteredMapRec(float scale)
        {
            //these calculations are the opposite of those in getScale method
            //they're required to produce the rectangle proper for the scaled map texture
            int numTilesY = mapCrop.Height / (int)(Math.Floor(scale));
            int numTilesX = mapCrop.Width / (int)(Math.Floor(scale));

            int halfTileY = numTilesY / 2;
            int halfTileX = numTilesX / 2;

            int xOffset = 0;
            if (lev.player.BoundingRectangle.X / Tile.Width > halfTileX)
            {
                xOffset = lev.player.BoundingRectangle.X / Tile.Width - halfTileX; //start at some offset
            }

            int yOffset = 0;
            if (lev.player.BoundingRectangle.Y / Tile.Height > halfTileY)
            {
                yOffset = lev.player.BoundingRectangle.Y / Tile.Height - halfTileY; //start at some offset
            }

            if (!((lev.player.BoundingRectangle.X / Tile.Width) < lev.tiles.GetLength(0) - halfTileX)) //if near right edge
            {
                xOffset += lev.tiles.GetLength(0) - halfTileX - (lev.player.BoundingRectangle.X / Tile.Width); //adjust offset to anchor map rectangle
            }
            if (!((lev.player.BoundingRectangle.Y / Tile.Height) < lev.tiles.GetLength(1) - halfTileY)) //if near bottom
            {
                yOffset += lev.tiles.GetLength(1) - halfTileY - (lev.player.BoundingRectangle.Y / Tile.Height); //adjust offset to anchor map rectangle
            }

            return new Rectangle(xOffset, yOffset, numTilesX, numTilesY);
        }

        //makes a texture ready to be drawn from a 1-D color[] for an image stored in memory, (in this case to create the map texture we'll blit to the screen)
        private Texture2D GetTextureFromColorArray(SpriteBatch spriteBatch, Color[] colorArray)
        {
            int h = lev.tiles.GetLength(1); //height
            int w = lev.tiles.GetLength(0); //width
            Texture2D texture = new Texture2D(spriteBatch.GraphicsDevice, w, h); //initialize the texture with the proper dimensions
            texture.SetData(colorArray); //copies contents of color array into the texture

            return texture;
        }

        //stores a texture into RAM so don't need to rewrite it every frame.
        private void setMapTexture(SpriteBatch spriteBatch)
        {
            if (MapTexture == null) //set the map texture
            {
                MapTexture = GetTextureFromColorArray(spriteBatch, getMapColorArray());
            }

            //draw the fog of war and player location after every tile move if needed
            Vector2 nextTile = new Vector2((lev.player.BoundingRectangle.Y / Tile.Height), (lev.player.BoundingRectangle.X / Tile.Width));
            if (prevTile != nextTile)
            {
                if (fow.updateMazeFog((lev.player.BoundingRectangle.Y / Tile.Height), (lev.player.BoundingRectangle.X / Tile.Width)))
                {
                    if (FOWTexture != null)
                        FOWTexture.Dispose();
                    FOWTexture = GetTextureFromColorArray(spriteBatch, getFOWColorArray());
                }
                if (PlayerLocTexture != null)
                    PlayerLocTexture.Dispose();
                PlayerLocTexture = GetTextureFromColorArray(spriteBatch, getPlayerLocColorArray());
                prevTile = nextTile;
            }
        }

        //gets the scale based on the size of the TextureMap and a percent value of screen, creates a scale variable for scaling the map
        private float getScale(float percentMap, int width)
        {
            int numTiles = lev.tiles.GetLength(0); //number of tiles across the map

            float miniMapMaxWidth = numTiles * percentMap; //number of pixels to fill up

            float scale_calc = width / miniMapMaxWidth;

            //width * scale, height * scale -> pixel returned * scale = pixel size of image.
            //the scale is never below 1
            if (scale_calc < 1)
                scale_calc = 1;
            return scale_calc;
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, bool inHUD)
        {
            if (drawCounter == 0)
            {
                setMapTexture(spriteBatch); //set the texture
                drawCounter = 30; //updates every 30th frame
            }

            drawCounter--;

            if (inHUD) //map is rendered on the HUD
            {
                scale = getScale(1f, mapCrop.Width); //gets the scale, float from 1 to (minimap largest percent of screen), int is largest width of minimap, provides upper bound

                Rectangle mapLocation = getPlayerCenteredMapRec(scale);
                spriteBatch.Draw(MapTexture, TopLeftPixel, mapLocation, Color.White, 0f, new Vector2(0f, 0f), scale, SpriteEffects.None, 0); // draw the map to the screen
                spriteBatch.Draw(FOWTexture, TopLeftPixel, mapLocation, Color.White, 0f, new Vector2(0f, 0f), scale, SpriteEffects.None, 0); // draw the map to the screen
                spriteBatch.Draw(PlayerLocTexture, TopLeftPixel, mapLocation, Color.White, 0f, new Vector2(0f, 0f), scale, SpriteEffects.None, 0); // draw the map to the screen

                //draw rectangles to outline the minimap for ease of view on the screen
                Rectangle mapBox = new Rectangle((int)TopLeftPixel.X, (int)TopLeftPixel.Y,
                                                (int)(Math.Round(mapLocation.Width * scale)), (int)(Math.Round(mapLocation.Height * scale)));
                DrawPrimitives.drawRectangle2(mapBox, lev.game.TextureLoader.WhitePixelTexture, Color.Black, spriteBatch, false, 2);

                mapBox = new Rectangle(mapBox.X - 2, mapBox.Y - 2,
                                                mapBox.Width + 4, mapBox.Height + 4);
                DrawPrimitives.drawRectangle2(mapBox, lev.game.TextureLoader.WhitePixelTexture, Color.White, spriteBatch, false, 2);

                Color color = new Color(255, 114, 0); //dark orange
                mapBox = new Rectangle(mapBox.X - 2, mapBox.Y - 2,
                                                mapBox.Width + 4, mapBox.Height + 4);
                DrawPrimitives.drawRectangle2(mapBox, lev.game.TextureLoader.WhitePixelTexture, color, spriteBatch, false, 2);
            }
            else //map is rendered on the pause screen
            {
                scale = getScale(1f, 590);
                Vector2 origin = new Vector2(MapTexture.Width / 2, MapTexture.Height / 2);
                Vector2 location = new Vector2(spriteBatch.GraphicsDevice.Viewport.TitleSafeArea.Center.X,
                                                               spriteBatch.GraphicsDevice.Viewport.TitleSafeArea.Center.Y);
                spriteBatch.Draw(MapTexture, location, null, Color.White, 0f, origin, scale, SpriteEffects.None, 0); // draw the map to the screen
                spriteBatch.Draw(FOWTexture, location, null, Color.White, 0f, origin, scale, SpriteEffects.None, 0); // draw the map to the screen
                spriteBatch.Draw(PlayerLocTexture, location, null, Color.White, 0f, origin, scale, SpriteEffects.None, 0); // draw the map to the screen

                //draw rectangle to outline the minimap for ease of view on the screen
                Vector2 mapSpot = new Vector2(location.X - (origin.X * scale),
                                              location.Y - (origin.Y * scale));
                Rectangle mapBox = new Rectangle((int)mapSpot.X, (int)mapSpot.Y,
                                                (int)(Math.Round(MapTexture.Width * scale)), (int)(Math.Round(MapTexture.Height * scale)));
                DrawPrimitives.drawRectangle2(mapBox, lev.game.TextureLoader.WhitePixelTexture, Color.Black, spriteBatch, false, 5);
            }
        }
    }
}
