/*
 * A collectible key placed on the level. It bobs up and down around its placed position, picks its
 * texture from its key character, and on pickup adds that character to the player's inventory and
 * plays a sound. Update recomputes the bounce offset, and Position, BoundingCircle and Draw all
 * read it, so collision follows the drawn key.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace PlatformHack
{
    public class Key
    {
        Texture2D texture;
        Vector2 origin;
        SoundEffect collectedSound;

        public Level Level
        {
            get { return level; }
        }
        Level level;

        Vector2 basePosition;
        // animation
        float bounce;

        public Vector2 Position
        {
            get { return basePosition + new Vector2(0.0f, bounce); }
        }

        public Circle BoundingCircle
        {
            // The radius is a third of a tile width, centred on the bobbing position.
            get { return new Circle(Position, Tile.Width / 3.0f); }
        }
        char keyChar;

        public Key(Level level, Vector2 position, char c)
        {
            this.level = level;
            this.basePosition = position;
            keyChar = c;

            LoadContent();
        }

        public void LoadContent()
        {
            switch (keyChar)
            {
                // Key characters 'd', 'k' and 'q' choose the three key textures; any other
                // character uses the first texture but is still stored as given.
                case 'd':
                    texture = Level.game.TextureLoader.itemTextures.Key01Texture;
                    break;
                case 'k':
                    texture = Level.game.TextureLoader.itemTextures.Key02Texture;
                    break;
                case 'q':
                    texture = Level.game.TextureLoader.itemTextures.Key03Texture;
                    break;
                default:
                    texture = Level.game.TextureLoader.itemTextures.Key01Texture;
                    break;
            }
            origin = new Vector2(texture.Width / 2.0f, texture.Height / 2.0f);
        }

        public void Update(GameTime gameTime)
        {
            double time = gameTime.TotalGameTime.TotalSeconds * 3;
            // The phase depends on X, so keys in different columns bob out of step; bounce only
            // moves Y, so reading Position here does not feed back into it.
            float phase = Position.X * -0.75f;
            // The amplitude is 18% of texture height: a 32-pixel key swings ±5.76 pixels, with one
            // cycle every 2π/3 ≈ 2.1 seconds.
            bounce = ((float)Math.Sin(time + phase)) * 0.18f * texture.Height;
        }

        public void OnCollected(Player collectedBy)
        {
            // The key goes to level.player's inventory, whatever player is passed in.
            level.player.playerInventory.addKey(keyChar);
            level.game.gameAudio.playSound("KeyPickup");
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, Position, null, Color.White, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
        }
    }
}
