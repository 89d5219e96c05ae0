/*
 * Plain data for one entry of a power selection screen: an id, texture, position, enabled,
 * selected and owned flags, a points value, a type and four integers named left, right, up and
 * down, all set by the constructor. name and description are not set there and stay null until
 * assigned.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    public class PowerSelectTexture
    {
        public int id;
        public string name;
        public string description;
        public Texture2D texture;
        public Vector2 position;

        public int left;
        public int right;
        public int up;
        public int down;
        public bool enabled;//on edge of screen
        public bool selected;
        public bool owned;
        public int points;
        public int type;

        public PowerSelectTexture(int id, Texture2D texture, Vector2 position, bool enabled, bool selected, bool owned, int points, 
            int left, int right, int up, int down, int type)
        {
            this.id = id;
            this.texture = texture;
            this.position = position;
            this.enabled = enabled;
            this.selected = selected;
            this.owned = owned;
            this.points = points;
            this.left = left;
            this.right = right;
            this.up = up;
            this.down = down;
            this.type = type;
        }
       
    }
}
