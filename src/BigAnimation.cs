/*
 * Holds the frames of one animation and, when collision is requested, per-frame pixel arrays and
 * bounding rectangles for both the normal and the horizontally mirrored image. That data is either
 * read back from the textures at construction or copied from prebuilt BigAnimationFrame objects.
 * It is built once and later returned by index through getColorData and getCollisionRectangle.
 * Without collision, a single blank color array and a zero rectangle are returned instead.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    public class BigAnimation
    {
        public List<Texture2D> textures;
        /// <summary>
        /// Parallel to textures: entry i holds frame i's pixels in row-major order, and the Flip
        /// lists hold the mirrored version. These four lists are filled only when hasCollision is
        /// true.
        /// </summary>
        List<Color[]> colorArrayList;
        List<Color[]> colorArrayListFlip;
        List<Rectangle> CollisionRecList;
        List<Rectangle> CollisionRecListFlip;
        /// <summary>
        /// Sized from the first frame and returned for every frame and both orientations when there
        /// is no collision data.
        /// </summary>
        Color[] blankColorArray;

        bool hasCollision;
        float frameTime;
        bool isLooping;

        public float FrameTime { get { return frameTime; } set { frameTime = value; } }
        public bool IsLooping { get { return isLooping; } }
        public int FrameCount { get { return textures.Count; } }
        /// <summary>
        /// The first texture's size is reported for the whole animation, and an empty texture list
        /// throws here.
        /// </summary>
        public int FrameWidth { get { return textures[0].Width; } }
        public int FrameHeight { get { return textures[0].Height; } }

        public BigAnimation(List<Texture2D> textures, float frameTime, bool isLooping, bool hasCollision)
        {
            // textures must be assigned before either branch below, because both read textures[0]
            // or FrameCount.
            this.textures = textures;
            this.frameTime = frameTime;
            this.isLooping = isLooping;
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


        /// <summary>
        /// Unlike the texture constructor, this one reads nothing back from the textures: pixel
        /// arrays and rectangles are copied from each frame object as they are.
        /// </summary>
        public BigAnimation(List<BigAnimationFrame> frames, float frameTime, bool isLooping, bool hasCollision)
        {
            this.frameTime = frameTime;
            this.isLooping = isLooping;
            this.hasCollision = hasCollision;
            if (hasCollision)
            {
                fillLists(frames);
            }
            else
            {
                textures = new List<Texture2D>();
                foreach (BigAnimationFrame baf in frames)
                {
                    textures.Add(baf.texture);
                }
                setBlankColorArray();
            }
        }

        void fillLists(List<BigAnimationFrame> frames)
        {
            textures = new List<Texture2D>();
            colorArrayList = new List<Color[]>();
            colorArrayListFlip = new List<Color[]>();
            CollisionRecList = new List<Rectangle>();
            CollisionRecListFlip = new List<Rectangle>();
            foreach (BigAnimationFrame baf in frames)
            {
                textures.Add(baf.texture);
                colorArrayList.Add(baf.colorArray);
                colorArrayListFlip.Add(baf.colorArrayFlip);
                CollisionRecList.Add(baf.CollisionRec);
                CollisionRecListFlip.Add(baf.CollisionRecFlip);
            }
        }

        void setBlankColorArray()
        {
            // The array is allocated but never filled, so every entry is the default Color.
            blankColorArray = new Color[textures[0].Width * textures[0].Height];
        }

        void setColorArrays()
        {
            colorArrayList = new List<Color[]>();
            colorArrayListFlip = new List<Color[]>();
            CollisionRecList = new List<Rectangle>();
            CollisionRecListFlip = new List<Rectangle>();
            Color[] tempArray, tempFlip;
            // Each frame is read twice, plain and mirrored, and a bounding rectangle is computed
            // from each array so that the flipped rectangle matches the mirrored sprite.
            for (int j = 0; j < FrameCount; j++)
            {
                tempArray = setColorData(j, false);
                tempFlip = setColorData(j, true);
                CollisionRecList.Add(Collision.getBoundingRectangleFromColorArray(tempArray, textures[j].Width, textures[j].Height));
                CollisionRecListFlip.Add(Collision.getBoundingRectangleFromColorArray(tempFlip, textures[j].Width, textures[j].Height));

                colorArrayList.Add(tempArray);
                colorArrayListFlip.Add(tempFlip);
            }
        }

        Color[] setColorData(int FrameIndex, bool flip)
        {
            Color[] array = new Color[textures[FrameIndex].Width * textures[FrameIndex].Height];
            // GetData with a null rectangle copies the whole top mip level, so the array length
            // must equal width × height.
            textures[FrameIndex].GetData<Color>(0, null, array, 0, array.Length);
            if (flip) { array = flipColorArray(array, textures[FrameIndex].Width, textures[FrameIndex].Height); }
            return array;
        }

        /// <summary>
        /// Mirrors each row left to right into a new array. With width 3 and a row a,b,c: j=3
        /// writes c to column 0, j=2 writes b to column 1, and j=1 writes a to column 2, giving
        /// c,b,a.
        /// </summary>
        Color[] flipColorArray(Color[] array, int width, int height)
        {
            try
            {
                int aCount = getColorCount(array);

                Color[] resultArray = new Color[height * width];
                Color[] currentRow = new Color[width];
                for (int i = 0; i < height; i++)
                {
                    for (int j = 0; j < width; j++)
                    {
                        currentRow[j] = array[width * i + j];
                    }
                    for (int j = width; j > 0; j--)
                    {
                        resultArray[width * i + (width - j)] = currentRow[j - 1];
                    }
                }
                return resultArray;
            }
            catch (Exception e)
            {
                // Any indexing failure, such as an array shorter than width × height, is rethrown
                // as this exception with its own message.
                throw new Exception("Error flipping color array for pix collision detection");
            }
        }

        int getColorCount(Color[] array)
        {
            int count = 0;
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i].A != 0) { count++; }
            }
            return count;
        }

        /// <summary>
        /// Returns the precomputed rectangle for the frame and orientation, and an index outside
        /// 0..FrameCount-1 throws. Without collision data, a zero-sized rectangle at the origin
        /// comes back whatever the index.
        /// </summary>
        public Rectangle getCollisionRectangle(int FrameIndex, bool flip)
        {
            if (hasCollision)
            {
                if (IsLooping)
                {
                }
                else { }
                if (flip)
                {
                    return CollisionRecListFlip[FrameIndex];
                }
                else
                {
                    return CollisionRecList[FrameIndex];
                }
            }
            else
            {
                return new Rectangle(0, 0, 0, 0);
            }
        }

        /// <summary>
        /// Returns the stored array itself, so a caller that writes to it changes the data for
        /// later checks. Without collision, every call shares blankColorArray.
        /// </summary>
        public Color[] getColorData(int FrameIndex, bool flip)
        {
            if (hasCollision)
            {
                if (IsLooping)
                {
                }
                else { }
                if (flip)
                {
                    return colorArrayListFlip[FrameIndex];
                }
                else
                {
                    return colorArrayList[FrameIndex];
                }
            }
            else
            {
                return blankColorArray;
            }
        }
    }
}
