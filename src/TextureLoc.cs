/*
 * Holds a named texture with its position and center origin, and sets state to 1 when index is at
 * most maxIndex, otherwise 0.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    class TextureLoc
    {
        public int index;
        public Vector2 position;
        public Vector2 origin;
        public int state;
        public Texture2D texture;
        public String name;

        public TextureLoc(Vector2 position, Texture2D texture, int index, int maxIndex, String name)
        {
            this.index = index;
            this.position = position;
            this.texture = texture;
            this.name = name;
            // Integer division rounds down, e.g. a texture 33 wide gets origin X 16.
            this.origin = new Vector2(texture.Width / 2, texture.Height / 2);
            if (index <= maxIndex)
                this.state = 1;
            else
                this.state = 0;
        }
    }
}
