/*
 * Sets up a sword melee weapon. Its textures come from the shared weapon texture dictionary under
 * "Sword2" when the player's powerSword power is set, and under "Sword" otherwise. The constructor
 * calls LoadContent right after the MeleeWeapon base constructor, so the player, level, weapon
 * data, swing type and sprite must already be set by then. LoadContent copies the weapon texture's
 * pixels into wepTextureData, sets the first swing's frame time and starts the animation that
 * matches swingType.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PlatformHack
{
    class Sword : MeleeWeapon
    {
        public Sword(Level level, ref Player p, bool left, int swingType, WeaponData wepData) : base(level, ref p, left, swingType, wepData)
        {
            LoadContent();
        }

        public void LoadContent() 
        {
            string textureKey = "";
            // The player's power is read only when the sword is built; a power gained later does
            // not change a sword that already exists.
            if (p.playerPowers.powerSword)
                textureKey = "Sword2";
            else
                textureKey = "Sword";

            wepTexture = this.Level.game.TextureLoader.WepTextureDic[textureKey].WepTexture1;
            
            RedPixel = this.Level.game.TextureLoader.WepTextureDic[textureKey].WhitePixelTexture;
            // The origin is the texture's centre, so drawing and rotation pivot on the middle of
            // the blade image.
            origin = new Vector2(wepTexture.Width / 2, wepTexture.Height / 2);
            // The array is sized width × height so GetData can fill it with one Color for every
            // pixel.
            wepTextureData = new Color[wepTexture.Width * wepTexture.Height];
            wepTexture.GetData<Color>(wepTextureData);
            swing1Animation = this.Level.game.TextureLoader.WepTextureDic[textureKey].WepAnimation1;
            swing2Animation = this.Level.game.TextureLoader.WepTextureDic[textureKey].WepAnimation2;
            swing3Animation = this.Level.game.TextureLoader.WepTextureDic[textureKey].WepAnimation3;

            // A quarter of the weapon's swing time. Only the first swing animation is retimed
            // here.
            swing1Animation.FrameTime = wepData.swingTime / 4;

            // swingType 1, 2 or 3 picks the matching animation, and any other value falls back to
            // the first swing.
            switch(swingType)
            {
                case 1:
                    sprite.PlayAnimation(swing1Animation);
                    break;
                case 2: 
                    sprite.PlayAnimation(swing2Animation);
                    break;
                case 3: 
                    sprite.PlayAnimation(swing3Animation);
                    break;
                default: 
                    sprite.PlayAnimation(swing1Animation);
                    break;
            }
        }
    }
}
