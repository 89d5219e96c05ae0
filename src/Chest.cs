/*
 * A chest in the level that holds one item type and is drawn open or closed. On construction it
 * checks the saved game, so chests whose sword, gun or this level's treasure were already
 * collected start open. OnCollected opens it, plays a sound and hands the item to the player, and
 * getItemName supplies the pickup message text. Two static helpers pick a random chest item and
 * name treasures by index.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace PlatformHack
{
    public class Chest
    {
        public ItemTypes item;
        public Vector2 position;

        public Level lev;

        private Texture2D closedTexture;
        private Texture2D openTexture;

        public bool isClosed;
        private Vector2 origin;

        /// <summary>
        /// Centred on position like the drawn chest, with the closed texture's size, whichever
        /// texture is currently showing.
        /// </summary>
        public Rectangle BoundingRectangle
        {
            get
            {
                int left = (int)Math.Round(position.X - origin.X);
                int top = (int)Math.Round(position.Y - origin.Y);

                return new Rectangle(left, top, closedTexture.Width, closedTexture.Height);
            }
        }
        public Chest(ItemTypes item, Vector2 position, Level lev)
        {
            this.item = item;
            this.position = position;
            this.lev = lev;

            this.isClosed = true;

            // Only sword, gun and treasure chests consult the save data; all others always start
            // closed.
            if (item == ItemTypes.SwordPowerup)
            {
                if (lev.game.thisSaveGameData.playerInventory.Sword)
                {
                    this.isClosed = false;
                }
            }
            if (item == ItemTypes.GunPowerup)
            {
                if (lev.game.thisSaveGameData.playerInventory.Gun)
                {
                    this.isClosed = false;
                }
            }
            if (item == ItemTypes.Treasure)
            {
                // Treasure is tracked per level, keyed by the current level index.
                if (lev.game.thisSaveGameData.playerInventory.CheckTreasureChest(lev.game.levelIndex))
                {
                    this.isClosed = false;
                }
            }
            
            this.LoadTextures();
        }

        private void LoadTextures()
        {
            this.openTexture = lev.game.TextureLoader.itemTextures.ChestOpenTexture;
            this.closedTexture = lev.game.TextureLoader.itemTextures.ChestClosedTexture;
            // The origin is the closed texture's centre and is used for both textures, so the
            // chest is drawn centred on position.
            origin = new Vector2(closedTexture.Width / 2.0f, closedTexture.Height / 2.0f);
        }

        public void OnCollected(Player collectedBy)
        {
            // Opening the chest here is what switches Draw to the open texture.
            this.isClosed = false;

            lev.game.gameAudio.playSound("PlayerCelebrate");

            collectedBy.GetItem(this.item);
        }
        public string getItemName()
        {
            switch(item)
            {
                case ItemTypes.GrappleHook:
                    return "the Grapple Hook!";
                case ItemTypes.GunPowerup:
                    return "the Gun!";
                case ItemTypes.SwordPowerup:
                    return "the Sword!";
                    case ItemTypes.HealthPotion:
                    return "a Health Potion!";
                case ItemTypes.JumpBoots:
                    return "the Jump Boots! (Double Jump)";
                case ItemTypes.ManaPotion:
                    return "a Mana Potion!";
                case ItemTypes.StickyBoots:
                    return "the Sticky Boots! (Wall Jump)";
                case ItemTypes.Treasure:
                    // Adds one to the saved count to number this chest: with 4 treasures recorded,
                    // the message reads "5 / 20".
                    int numChest = this.lev.game.thisSaveGameData.playerInventory.GetNumberChest() + 1;
                    return "a Treasure Chest! " + numChest.ToString() + " / 20";
            }

            // Any item type without a case gets an empty string.
            return "";
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (isClosed)
            {
                spriteBatch.Draw(closedTexture, position, null, Color.White, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
            }
            else
            {
                spriteBatch.Draw(openTexture, position, null, Color.White, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
            }
        }

        public static ItemTypes getRandomChestBuff(System.Random r)
        {
            
            ItemTypes item;
            // r.Next(5) gives 0–4: sword and gun each come up 1 time in 5, and a health potion 3
            // times in 5.
            switch (r.Next(5))
            {
                case 0:
                    item = ItemTypes.SwordPowerup;
                    break;
                case 1:
                    item = ItemTypes.GunPowerup;
                    break;
                default:
                    item = ItemTypes.HealthPotion;
                    break;
            }
            return item;
        }
        public static string GetTreasureName(int index)
        {
            // Twenty indices have their own names; every other index falls back to a generic
            // trinket.
            switch (index)
            {
                case 3: return "A Shiny Pebble";
                case 10: return "A Deck of Playing Cards";
                case 11: return "A Very Fancy Hat";
                case 12: return "A Pewter Drinking Horn";
                case 18: return "A Bejewled Dragon Egg";
                case 21: return "A Pearl Necklace";
                case 22: return "A Platinum Flagon";
                case 26: return "A Burnished Copper Brooch";
                case 29: return "A Decorated Shrunken Head";
                case 30: return "Five Golden Rings";
                case 31: return "A Disturbing Vodoo Doll";
                case 32: return "A Coat of Many Colors";
                case 35: return "A Diamond Pendant";
                case 36: return "Ivory Playing Dice";
                case 37: return "A Glowing Crystal Ball";
                case 38: return "An Iron Scepter";
                case 39: return "A Golden Fleece";
                case 40: return "A Glorious Crown";
                case 41: return "The Spear of Destiny";
                case 42: return "The Holy Grail";
                default: return "A Shiny Trinket";

            }
        }
    }
}
