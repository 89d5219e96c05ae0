/*
 * A tile whose look and solidity depend on the player's keys: the door opens once the current
 * player's inventory holds the key matching doorChar. Both properties are recomputed on every
 * read, so picking up a key opens matching doors at once without changing any tile state.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace PlatformHack
{
    public class DoorTile : Tile
    {
        public char doorChar;
        Level lev;
        Texture2D closedTexture;
        Texture2D openTexture;

        public override Texture2D Texture { 
            get 
            {
                // With no player in the level yet, the door is drawn closed.
                if (lev.player != null)
                {
                    if (lev.player.playerInventory.hasKey(doorChar))
                    {
                        return openTexture;
                    }
                }
                return closedTexture;
            }
        }
    
        public override TileCollision Collision
        {
            get
            {
                // This override ignores the collision value passed to the constructor. It returns
                // Impassable unless the player holds the key, and also when there is no player.
                if (lev.player != null)
                {
                    if (lev.player.playerInventory.hasKey(doorChar))
                    {
                        return TileCollision.Passable;
                    }
                }
                return TileCollision.Impassable;
            }
        }

        public DoorTile(Texture2D texture, TileCollision collision, char doorChar, Level lev) : base(texture, collision)
        {
            this.doorChar = doorChar;
            // lev must be assigned before LoadTextures runs, because the textures are read through
            // lev.game.
            this.lev = lev;
            LoadTextures();
        }

        private void LoadTextures()
        {
            // Load animated textures.
            switch (doorChar)
            {
                case 'D':
                    closedTexture = lev.game.TextureLoader.itemTextures.Door01ClosedTexture;
                    openTexture = lev.game.TextureLoader.itemTextures.Door01OpenTexture;
                    break;
                case 'K':
                    closedTexture = lev.game.TextureLoader.itemTextures.Door02ClosedTexture;
                    openTexture = lev.game.TextureLoader.itemTextures.Door02OpenTexture;
                    break;
                case 'Q':
                    closedTexture = lev.game.TextureLoader.itemTextures.Door03ClosedTexture;
                    openTexture = lev.game.TextureLoader.itemTextures.Door03OpenTexture;
                    break;
                default:
                    closedTexture = lev.game.TextureLoader.itemTextures.Door01ClosedTexture;
                    openTexture = lev.game.TextureLoader.itemTextures.Door01OpenTexture;
                    break;
            }

        }

    }
}
