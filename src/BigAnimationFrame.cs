/*
 * Holds one standalone animation frame texture and, when collision is wanted, precomputes its
 * pixel data, a horizontally mirrored copy and the bounding rectangle of each for pixel collision.
 * All of this work happens in the constructor, so later reads of the arrays and rectangles are
 * plain field access.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

namespace PlatformHack
{
    //this class is what is used in BigAnimation. The differences between this class and its parent Animation class are documented in that class

    public class BigAnimationFrame
    {
        public Texture2D texture;


        public bool hasCollision;

        /// <summary>
        /// Filled only when hasCollision is true; otherwise these stay null and both rectangles
        /// stay at their all-zero default.
        /// </summary>
        public Color[] colorArray;
        public Color[] colorArrayFlip;

        public Rectangle CollisionRec;
        public Rectangle CollisionRecFlip;

        Color[] blankColorArray;

        public BigAnimationFrame(Texture2D texture, bool hasCollision)
        {
           
            this.texture = texture;
            this.hasCollision = hasCollision;

            if (hasCollision)
            {
                setColorArrays();
            }
            else
            {
                setBlankColorArray();
            }
        }

        private void setBlankColorArray()
        {
            blankColorArray = new Color[1];
        }

        private void setColorArrays()
        {
            //purpose: set the color and color flip array, the collison rectangle

            colorArray = new Color[texture.Width * texture.Height];
            // Reads every pixel of the texture in row order, width × height values.
            texture.GetData(colorArray, 0, colorArray.Length);

            colorArrayFlip = flipColorArray(colorArray, texture.Width, texture.Height);

            CollisionRec = Collision.getBoundingRectangleFromColorArray(colorArray, texture.Width, texture.Height);
            CollisionRecFlip = Collision.getBoundingRectangleFromColorArray(colorArrayFlip, texture.Width, texture.Height);
        }

        /// <summary>
        /// Mirrors each row by copying it into tempArray and writing it back reversed. For width 3,
        /// row [a, b, c] becomes [c, b, a]: j = 3 writes tempArray[2] to column 0, and j = 1 writes
        /// tempArray[0] to column 2.
        /// </summary>
        private Color[] flipColorArray(Color[] array, int width, int height)
        {
            // Returns the color array for the horizontally flipped image defined by parameter array.
            try
            {
                Color[] dataFlip = new Color[height * width];

                Color[] tempArray = new Color[width];

                for (int i = 0; i < height; i++)
                {
                    for (int j = 0; j < width; j++)
                    {
                        tempArray[j] = array[width * i + j];
                    }

                    for (int j = width; j > 0; j--)
                    {
                        dataFlip[width * i + (width - j)] = tempArray[j - 1];
                    }
                }
                return dataFlip;
            }
            catch (Exception e)
            {
                // Any failure, such as an array shorter than width × height, is rethrown as a
                // plain Exception carrying this message.
                throw new Exception("Error flipping color array for pix collision detection");
            }
        }

        /// <summary>
        /// Counts the pixels whose alpha is non-zero.
        /// </summary>
        private int getColorCount(Color[] array)
        {
            int count = 0;

            for (int i = 0; i < array.Length; i++)
            {
                if (array[i].A != 0)
                {
                    count++;
                }
            }
            return count;
        }
    }
}
