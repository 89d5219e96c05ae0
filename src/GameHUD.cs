/*
 * Builds and draws the in-level heads-up display for one Level. The constructor centres a
 * 900-pixel-wide layout inside the given title-safe rectangle, fixes every bar, icon and minimap
 * position as an offset from one hudLocation corner, and takes its textures and fonts from the
 * level's shared TextureLoader. Update must run before Draw each frame: it re-reads the player's
 * selected powers, weapons, hit points, power points and experience into the icon fields and bar
 * values, and Draw only renders them. Draw opens and closes its own SpriteBatch pass and skips
 * everything while the level is loading. The boss bar is refreshed and drawn only while the level
 * reports a boss fight.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PlatformHack
{
    /// <summary>
    /// a type that represents the hud for a level in the game
    /// </summary>
    public class GameHUD
    {
        //level
        /// <summary>
        /// a reference back to the level that the hud is related with.  Different levels (and thus maps)  will have different huds,
        /// and some of the stats of the huds may depend on the map (comparing things like "collectables" collected on the map verus 
        /// the total possible collectables that could be collected on the map, etc).
        /// </summary>
        Level lev;

        //initializing
        Rectangle titleArea;
        /// <summary>
        /// Every bar, icon, key and minimap position in the constructor and Draw is an offset from
        /// this point, so moving it shifts the whole HUD together.
        /// </summary>
        Vector2 hudLocation; //where the hud is going to be drawn (upper left corner)
        /// <summary>
        /// Computed from the rectangle as passed to the constructor, before the horizontal centring
        /// shift is applied.
        /// </summary>
        Vector2 center; //the center of the title safe area so we can draw texts centered

        //textures
        Texture2D BGTexture; //background texture of the hud
        Texture2D Power1Icon; //texture for Power1 icon (which power is chosen)
        Texture2D SwordIcon; //texture for the sword icon
        Texture2D GunIcon; //texture for the Gun Icon
        Texture2D Power2Icon; //texture for the Power2 icon (which power is chosen)

        //keys
        Texture2D Key01Texture;
        Texture2D Key02Texture;
        Texture2D Key03Texture;


        //fonts
        SpriteFont hudFont; //font drawn to the center of the screen for "press start to begin" crap
        SpriteFont hudBigFont; //font drawn to the center of the screen for "press start to begin" crap
        /// <summary>
        /// Used for the player's experience level number drawn at the left of the bars.
        /// </summary>
        SpriteFont scoreFont; //font drawn for the info at the top of the screen

        //Win
        Texture2D winOverlay; //the texture you see for winning the game
        Texture2D loseOverlay; //the texture you see for dying in the game
        Texture2D diedOverlay;
        Texture2D LevelTitleOverlay; //texture for displaying level title
        Texture2D LevelClearOverlay; //texture for displaying level title
        Texture2D GameOverOverlay;
        Texture2D WhitePixel;

        //properties
        bool showWin; //if the player has won the game
        bool showLose; //if the player is currently showing a message for dying
        bool showDead;
        bool showLevelTitle;
        bool showLevelClear;
        bool showGameOver;

        //healthBar
        HealthBar playerHealthBar;
        HealthBar playerXPBar;
        HealthBar playerPowerBar;

        //uses
        public Minimap miniMap; //the minimap in the upper right corner

        //bossbar
        HealthBar bossHealthBar;

        /// <summary>
        /// constructor to create a new hud.
        /// </summary>
        /// <param name="lev">the level that the information is associated with</param>
        public GameHUD(Level lev, Rectangle titleArea)
        {
            // Must be set first: LoadTextures and the icon getters read both the player state and
            // the shared TextureLoader through this reference.
            this.lev = lev;

            // Shifts the rectangle right so a 900-pixel HUD sits centred; for example, a 1280-wide
            // area at X 0 gives an offset of (1280 - 900) / 2 = 190, so X becomes 190.
            this.titleArea = getCenteredTitleArea(titleArea);
            //if the titleArea is more than 50 px from the top, move it up 50 px drawing the hud a little higher
            if (titleArea.Y > 50)
            {
                // The test reads the parameter rather than the centred copy, but both have the
                // same Y because centring changes only X. For example, Y 72 puts the HUD at Y 22,
                // while Y 40 leaves it at 40.
                hudLocation = new Vector2(this.titleArea.X, this.titleArea.Y - 50);
            }
            else
            {
                hudLocation = new Vector2(this.titleArea.X, this.titleArea.Y);
            }

            // Uses the unshifted parameter, so this is the middle of the rectangle the caller
            // passed, not of the centred copy.
            center = new Vector2((titleArea.X) + (titleArea.Width / 2.0f), (titleArea.Y) + (titleArea.Height / 2.0f));
            // The bar rectangles are absolute screen positions fixed once here, so they do not
            // follow later changes to hudLocation. Health and power are 225 by 30, and experience
            // is a thin 505 by 10 strip below them.
            Rectangle playerHealthRec = new Rectangle((int)hudLocation.X + 105, (int)hudLocation.Y + 20, 225, 30);
            Rectangle playerPowerBarRec = new Rectangle((int)hudLocation.X + 105, (int)hudLocation.Y + 58, 225, 30);
            Rectangle playerExpRec = new Rectangle((int)hudLocation.X + 105, (int)hudLocation.Y + 98, 500 + 5, 10);

            //ammo recs
            Rectangle Ammo01Rec = new Rectangle((int)hudLocation.X + 358, (int)hudLocation.Y + 76, 42, 9);
            Rectangle Ammo02Rec = new Rectangle((int)hudLocation.X + 411, (int)hudLocation.Y + 76, 42, 9);
            Rectangle Ammo03Rec = new Rectangle((int)hudLocation.X + 466, (int)hudLocation.Y + 76, 42, 9);



            //healthBars
            playerHealthBar = new HealthBar(lev, playerHealthRec, Color.Red, 100);
            playerPowerBar = new HealthBar(lev, playerPowerBarRec, Color.Blue, 100);
            // Each player bar gets a total of 100 because Update feeds it whole percentages, not
            // raw point counts.
            playerXPBar = new HealthBar(lev, playerExpRec, Color.Purple, 100);

            //minimap
            miniMap = new Minimap(lev, new Vector2((int)hudLocation.X + 620, (int)hudLocation.Y + 10), 2, new Rectangle(0, 0, 250, 115));
            // The 800-pixel boss bar is built on every level and starts full; only Update and Draw
            // check bossFight before using it.
            Rectangle bossbarRec = new Rectangle((int)hudLocation.X + 50, (int)hudLocation.Y + 150, 800, 20);
            bossHealthBar = new HealthBar(lev, bossbarRec, Color.DarkRed, 100);

            //load textures and fonts
            LoadTextures();
        }

        /// <summary>
        /// based on the title area width, we need to do some computing to get the real target width
        /// the hud is 900 pixels wide.  if titleArea is wider than this, we need to compute the offset
        /// amount for the x coordinate and add it...
        /// </summary>
        /// <param name="titleArea"></param>
        /// <returns></returns>
        private Rectangle getCenteredTitleArea(Rectangle titleArea)
        {
            // Areas 900 pixels wide or narrower get no offset and keep their X. Integer division
            // drops an odd pixel: a width of 1001 gives an offset of 50. Rectangle is a struct, so
            // changing the parameter leaves the caller's value unchanged.
            int offset = 0;
            if (titleArea.Width > 900)
            {
                offset = (titleArea.Width - 900) / 2;
            }
            titleArea.X = titleArea.X + offset;

            return titleArea;
        }

        /// <summary>
        /// texture loader
        /// </summary>
        private void LoadTextures()
        {
            // The HUD only stores references taken from the level's TextureLoader; it loads no
            // content of its own.
            BGTexture = lev.game.TextureLoader.HUDTextures.BGTexture;
            WhitePixel = lev.game.TextureLoader.WhitePixelTexture;
            hudFont = lev.game.TextureLoader.GameFonts.HUDFont;
            hudBigFont = lev.game.TextureLoader.GameFonts.HUDFontBig;
            scoreFont = lev.game.TextureLoader.GameFonts.HUDFontScore;
            Key01Texture = lev.game.TextureLoader.HUDTextures.Key01Texture;
            Key02Texture = lev.game.TextureLoader.HUDTextures.Key02Texture;
            Key03Texture = lev.game.TextureLoader.HUDTextures.Key03Texture;
            // The icons are filled here so they are set even if Draw runs before the first Update;
            // Update recomputes them every frame.
            Power1Icon = GetPower1Texture();
            Power2Icon = GetPower2Texture();
            SwordIcon = GetSwordTexture();
            GunIcon = GetGunTexture();

        }

        /// <summary>
        /// Gets the current icon texture for power1 that will be drawn
        /// </summary>
        /// <returns>return the icon texture</returns>
        private Texture2D GetPower1Texture()
        {
            // Stays null when the selected attack power is none of the five listed values, and
            // Draw then leaves that icon slot empty.
            Texture2D curPower1 = null;
            if (lev.player.playerInventory.attackPowerSelected == AttackDefendPower.DamageShield)
            {
                curPower1 = lev.game.TextureLoader.HUDTextures.IDamageShield;
            }
            else if (lev.player.playerInventory.attackPowerSelected == AttackDefendPower.SuperShield)
            {
                curPower1 = lev.game.TextureLoader.HUDTextures.IPowerShield;
            }
            else if (lev.player.playerInventory.attackPowerSelected == AttackDefendPower.Shield)
            {
                curPower1 = lev.game.TextureLoader.HUDTextures.IShield;
            }

            else if (lev.player.playerInventory.attackPowerSelected == AttackDefendPower.PowerBeam)
            {
                curPower1 = lev.game.TextureLoader.HUDTextures.IPowerBeam;
            }
            else if (lev.player.playerInventory.attackPowerSelected == AttackDefendPower.SpreadBeam)
            {
                curPower1 = lev.game.TextureLoader.HUDTextures.ISpreadBeam;
            }
            return curPower1;
        }

        /// <summary>
        /// Gets the current icon texture for the sword
        /// </summary>
        /// <returns>returns the icon texture</returns>
        private Texture2D GetSwordTexture()
        {
            // Null when the inventory has no sword; otherwise the power-sword icon takes
            // precedence over the plain sword.
            Texture2D curWeapon = null;
            if (lev.player.playerInventory.Sword)
            {
                if(lev.player.playerPowers.powerSword)
                {
                    curWeapon = lev.game.TextureLoader.HUDTextures.IPowerSword;
                }
                else
                {
                    curWeapon = lev.game.TextureLoader.HUDTextures.ISword;
                }
            }
            return curWeapon;
        }

        /// <summary>
        /// Gets the current icon texture for the gun
        /// </summary>
        /// <returns></returns>
        private Texture2D GetGunTexture()
        {
            // Null when there is no gun; the spreadGun power selects the spread icon, and every
            // other case shows the fast-gun icon.
            Texture2D curWeapon = null;
            if (lev.player.playerInventory.Gun)
            {
                if (lev.player.playerPowers.spreadGun)
                {
                    curWeapon = lev.game.TextureLoader.HUDTextures.ISpreadGun;
                }
                else
                {
                    curWeapon = lev.game.TextureLoader.HUDTextures.IFastGun;
                }
            }
            return curWeapon;
        }

        /// <summary>
        /// gets the current icon for power2 (the second power)
        /// </summary>
        /// <returns>returns the icon texture</returns>
        private Texture2D GetPower2Texture()
        {
            // Only Grapple and PowerJump have icons; any other explore power leaves this null, so
            // Draw omits that slot.
            Texture2D curPower2 = null;
            if (lev.player.playerInventory.explorePowerSelected == ExplorePower.Grapple)
            {
                curPower2 = lev.game.TextureLoader.HUDTextures.IGrappleHook;
            }
            else if (lev.player.playerInventory.explorePowerSelected == ExplorePower.PowerJump)
            {
                curPower2 = lev.game.TextureLoader.HUDTextures.IPowerJump;
            }

            return curPower2;
        }

        //method to update the Hud before it is drawn
        //mostly updates health bars to show the correct information for the player
        public void Update()
        {
            // The icons are re-derived every frame, so picking up a weapon or switching powers
            // shows on the next Draw without any separate notification.
            Power1Icon = GetPower1Texture();
            Power2Icon = GetPower2Texture();
            SwordIcon = GetSwordTexture();
            GunIcon = GetGunTexture();
            // Hit points and power points are converted to whole percentages to match the bars'
            // fixed total of 100; experience is passed straight through as PercentComplete.
            playerHealthBar.UpdateHealth(getHitPointPercent());
            playerPowerBar.UpdateHealth(getPowerPointPercent());
            playerXPBar.UpdateHealth(lev.player.playerExperience.PercentComplete);

            // Outside a boss fight the boss bar is not touched and keeps its last value, which
            // starts at the full 100 set in the constructor.
            if (lev.bossFight)
            {
                bossHealthBar.UpdateHealth(lev.bossPercent);
            }
        }

        /// <summary>
        /// gets the hitpoint percent
        /// </summary>
        /// <returns></returns>
        private int getHitPointPercent()
        {
            // Divides current by total hit points, scales the ratio to 0–100 and rounds it. For
            // example, 37 of 120 gives 30.83, which becomes 31.
            int hp = (int)Math.Round(((float)lev.player.hitPoints / (float)lev.player.TotalHitPoints) * (100));
            return hp;
        }

        //gets the powerpoint percent
        private int getPowerPointPercent()
        {
            // Uses the same scaling for power points. For example, 50 of 80 gives exactly 62.5,
            // and Math.Round turns it into 62 because ties round to the even number.
            int sp = (int)Math.Round(((float)lev.player.powerPoints / (float)lev.player.TotalPowerPoints) * (100));
            return sp;
        }


        /// <summary>
        /// the draw command for the console so that it gets drawn correctly
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // While the level is loading nothing is drawn at all, not even an empty Begin/End
            // pass.
            if (!lev.isLoading)
            {
         

                // Begin with default settings uses deferred sorting, so sprites appear in call
                // order: the background first and each later element on top of it.
                spriteBatch.Begin();
                //draw the texture for the background at the upper corner of the titleArea
                spriteBatch.Draw(BGTexture, hudLocation, Color.White);

                //draw the health bars
                playerHealthBar.Draw(spriteBatch);
                playerPowerBar.Draw(spriteBatch);
                playerXPBar.Draw(spriteBatch);

                
                // Each icon is placed by its pixel at (19, 19), so the X offsets below give that
                // point's position. The attack and explore power icons are drawn at 0.8 scale and
                // the weapons at full size.
                Vector2 iconOrigin = new Vector2(19, 19);
                //draw the icons
                //shield (defend)
                if (Power1Icon != null)
                    spriteBatch.Draw(Power1Icon, new Vector2(hudLocation.X + 375, hudLocation.Y + 45), null, Color.White, 0.0f, iconOrigin, .8f, SpriteEffects.None, 0.0f);


                //sword icon
                if (SwordIcon != null)
                    spriteBatch.Draw(SwordIcon, new Vector2(hudLocation.X + 430, hudLocation.Y + 45), null, Color.White, 0.0f, iconOrigin, 1f, SpriteEffects.None, 0.0f);
                
                //gun icon
                if (GunIcon != null)
                    spriteBatch.Draw(GunIcon, new Vector2(hudLocation.X + 485, hudLocation.Y + 45), null, Color.White, 0.0f, iconOrigin, 1f, SpriteEffects.None, 0.0f);

                //explore icon
                if (Power2Icon != null)
                    spriteBatch.Draw(Power2Icon, new Vector2(hudLocation.X + 540, hudLocation.Y + 45), null, Color.White, 0.0f, iconOrigin, .8f, SpriteEffects.None, 0.0f);

                //player's experience level in orange text at the left of the hud
                string playerlevel = lev.player.playerExperience.level.ToString();

                Vector2 levelMeasure = scoreFont.MeasureString(playerlevel);
                // Half the measured text size is passed as the origin, together with a 1.5 scale,
                // so the level number is anchored by its middle rather than its corner.
                Vector2 shadowOrigin = new Vector2(levelMeasure.X / 2, levelMeasure.Y / 2);

                DrawPrimitives.DrawShadowedString(spriteBatch, scoreFont, playerlevel, new Vector2(hudLocation.X + 75, hudLocation.Y + 55), Color.Black, Color.Orange, shadowOrigin, 1.5f);


                //minimap
                miniMap.Draw(gameTime, spriteBatch, true);

                //draw keys
                if (lev.player.playerInventory.hasKey('D'))
                    spriteBatch.Draw(Key01Texture, new Vector2(hudLocation.X + 905, hudLocation.Y + 20), Color.White);
                // Each key has a fixed slot in a column at X + 905, 40 pixels apart, so a key that
                // is missing leaves a gap instead of moving the others up.
                if (lev.player.playerInventory.hasKey('K'))
                    spriteBatch.Draw(Key02Texture, new Vector2(hudLocation.X + 905, hudLocation.Y + 60), Color.White);
                if (lev.player.playerInventory.hasKey('Q'))
                    spriteBatch.Draw(Key03Texture, new Vector2(hudLocation.X + 905, hudLocation.Y + 100), Color.White);

                //boss bar

                if (lev.bossFight)
                {
                    // Drawn last in the pass, so it appears over anything already drawn beneath
                    // its rectangle.
                    bossHealthBar.Draw(spriteBatch);
                }
                // End flushes the batch. Every draw above, including those the bars and the
                // minimap make with this batch, has to come before it.
                spriteBatch.End();
            }


        }
    }
}
