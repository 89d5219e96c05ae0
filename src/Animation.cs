/*
 * Slices a horizontal strip of square frames from one texture and precomputes, for every frame,
 * its pixel colors, a mirrored copy and the bounding rectangle of visible pixels. Pixel collision
 * can then be checked without reading the texture again. The constructor does all the work through
 * setColorArrays, which calls setColorData once per frame for each flip; afterwards
 * getCollisionRectangle and getColorData only index the cached lists.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;


namespace PlatformHack
{
    /// <summary>
    /// Represents an animated texture.
    /// </summary>
    /// <remarks>
    /// Currently, this class assumes that each frame of animation is
    /// as wide as each animation is tall. The number of frames in the
    /// animation are inferred from this.
    /// </remarks>
    public class Animation
    {
        private Texture2D texture;
		public Texture2D texture2;

        private float frameTime;

        private bool isLooping;

        private List<Color[]> colorArrayList;
        private List<Color[]> colorArrayListFlip;

        private List<Rectangle> CollisionRecList;
        private List<Rectangle> CollisionRecListFlip;

        

        public Texture2D Texture
        {
            get { return texture; }
        }


        public float FrameTime
        {
            get { return frameTime; }
            set { frameTime = value; }
        }

        public bool IsLooping
        {
            get { return isLooping; }
        }

        public int FrameCount
        {
            // Frames are Texture.Height wide, so a 256×64 strip gives 4 frames; if the width is
            // not a multiple of the height, the integer division drops the leftover columns.
            get { return Texture.Width / FrameWidth; }
        }

        public int FrameWidth
        {
            // Assume square frames.
            get { return Texture.Height; }
        }

        public int FrameHeight
        {
            get { return Texture.Height; }
        }

        /// <summary>
        /// Constructors an animation.
        /// </summary>
        public Animation(Texture2D texture, float frameTime, bool isLooping)
        {
            this.texture = texture;
            this.texture2 = texture;
            this.frameTime = frameTime;
            this.isLooping = isLooping;

            // Runs in the constructor, so every list holds FrameCount entries before any lookup.
            setColorArrays();
        }


        private void setColorArrays()
        {
            //purpose: set the color and color flip array, the collison rectangle

        
            colorArrayList = new List<Color[]>();
            colorArrayListFlip = new List<Color[]>();
            CollisionRecList = new List<Rectangle>();
            CollisionRecListFlip = new List<Rectangle>();

            Color[] tempColorArray;
            Color[] tempColorArrayFlip;

            // All four lists are filled in frame order, so index i in each list belongs to frame
            // i.
            for (int i = 0; i < FrameCount; i++)
            {
                tempColorArray = setColorData(i, false);
                tempColorArrayFlip = setColorData(i, true);

                CollisionRecList.Add(Collision.getBoundingRectangleFromColorArray(tempColorArray, texture.Height, texture.Height));
                CollisionRecListFlip.Add(Collision.getBoundingRectangleFromColorArray(tempColorArrayFlip, texture.Height, texture.Height));

                colorArrayList.Add(tempColorArray);
                colorArrayListFlip.Add(tempColorArrayFlip);

            }
        }


        private Color[] setColorData(int FrameIndex, bool flip)
        {
            // Frame i occupies the square starting at x = i × Height; for example, frame 2 of a
            // 64-pixel-high strip is the 64×64 block starting at x = 128.
            Rectangle sourceRectangle = new Rectangle(FrameIndex * Texture.Height, 0, Texture.Height, Texture.Height);

            
                Color[] colorArray = new Color[Texture.Height * Texture.Height];
                Texture.GetData<Color>(0, sourceRectangle, colorArray, 0, colorArray.Length);

                if (flip)
                {
                    colorArray = flipColorArray(colorArray, Texture.Height, Texture.Height);
                }

            return colorArray;
        }


        /// <summary>
        /// Frames are square, so indexing rows by height is the same as indexing by width. Each row
        /// is reversed: j = width writes the row's last pixel into column 0.
        /// </summary>
        private Color[] flipColorArray(Color[] array, int width, int height)
        {
            // Returns the color array for the horizontally flipped image defined by parameter array.
            try
            {
                int count = getColorCount(array);

                Color[] dataFlip = new Color[height * width];

                Color[] tempArray = new Color[width];

                for (int i = 0; i < height; i++)
                {
                    for (int j = 0; j < width; j++)
                    {
                        tempArray[j] = array[height * i + j];
                    }

                    for (int j = width; j > 0; j--)
                    {
                        dataFlip[height * i + (width - j)] = tempArray[j - 1];
                    }
                }
                return dataFlip;
            }
            catch (Exception e)
            {
                throw new Exception("Error flipping color array for pix collision detection");
            }
        }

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

        /// <summary>
        /// Reads the frame one past FrameIndex. A looping animation wraps, so with 4 frames index 3
        /// reads frame 0; a non-looping one clamps, so index 3 stays at frame 3.
        /// </summary>
        public Rectangle getCollisionRectangle(int FrameIndex, bool flip)
        {
            if (IsLooping)
            {
                FrameIndex = ((FrameIndex + 1) % FrameCount);
            }
            else
            {
                FrameIndex = Math.Min(FrameIndex + 1, FrameCount - 1);

            }

            if (flip)
            {
                return CollisionRecListFlip[FrameIndex];
            }
            else
            {
                return CollisionRecList[FrameIndex];
            }

        }

        /// <summary>
        /// Uses the same index shift as getCollisionRectangle; flip true returns the mirrored
        /// pixels.
        /// </summary>
        public Color[] getColorData(int FrameIndex, bool flip)
        {
            if (IsLooping)
            {
                FrameIndex = ((FrameIndex + 1) % FrameCount);
            }
            else
            {
                FrameIndex = Math.Min(FrameIndex + 1, FrameCount - 1);
            }

            if (flip)
            {
                return colorArrayListFlip[FrameIndex];
            }
            else
            {
                return colorArrayList[FrameIndex];
            }

        }
    }
}
