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
            string sworddash = "";
            if (p.playerPowers.powerSword)
                sworddash = "Sword2";
            else
                sworddash = "Sword";

            wepTexture = this.Level.game.TextureLoader.WepTextureDic[sworddash].WepTexture1;
            
            RedPixel = this.Level.game.TextureLoader.WepTextureDic[sworddash].WhitePixelTexture;
            origin = new Vector2(wepTexture.Width / 2, wepTexture.Height / 2);
            wepTextureData = new Color[wepTexture.Width * wepTexture.Height];
            wepTexture.GetData<Color>(wepTextureData);
            swing1Animation = this.Level.game.TextureLoader.WepTextureDic[sworddash].WepAnimation1;
            swing2Animation = this.Level.game.TextureLoader.WepTextureDic[sworddash].WepAnimation2;
            swing3Animation = this.Level.game.TextureLoader.WepTextureDic[sworddash].WepAnimation3;

            swing1Animation.FrameTime = wepData.swingTime / 4;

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
