/*
 * Shared behaviour for list menus: subclasses add MenuEntry objects through MenuEntries in their
 * constructor. The base moves a wrapping selection index, plays sounds, and hands selection or
 * cancellation to virtual handlers. Update runs the base fade first, then updates each entry with
 * whether it is the selected one on an active screen. Draw places the small logo at the top of the
 * title-safe area and stacks the entries below it, sliding them sideways by the square of the fade
 * position.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
#endregion

namespace PlatformHack
{   
    /// <summary>
    /// the mamma jama for all screens with a bunch of stuff inside of them
    /// </summary>
    abstract class MenuScreen : GameScreen
    {
        #region Fields

        string menuTitle;
        
        /// <summary>
        /// Subclasses fill this list; its order is both the drawing order from top to bottom and
        /// the index the selection uses.
        /// </summary>
        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }
        List<MenuEntry> menuEntries = new List<MenuEntry>();
        /// <summary>
        /// Index into menuEntries; the up and down handlers keep it between 0 and Count - 1 as long
        /// as the list is not empty.
        /// </summary>
        int selectedEntry = 0;

        #endregion

        #region Construction
        /// <summary>
        /// create a new menu screen like the pause menu
        /// </summary>
        public MenuScreen(string menuTitle, PlatformerGame game)
        {
            this.menuTitle = menuTitle;
            this.game = game;

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        #endregion

        #region Virtual

        /// <summary>
        /// Responds to user input, changing the selected entry and accepting
        /// or cancelling the menu.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Move to the previous menu entry?
            if (input.IsMenuUp(ControllingPlayer))
            {
                selectedEntry--;

                // Moving up from the first entry wraps to the last, so with five entries index 0
                // becomes 4.
                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
                game.gameAudio.playSound("SwordWhoosh");
            }

            // Move to the next menu entry?
            if (input.IsMenuDown(ControllingPlayer))
            {
                selectedEntry++;

                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
                game.gameAudio.playSound("SwordWhoosh");
            }

            // Accept or cancel the menu? We pass in our ControllingPlayer, which may
            // either be null (to accept input from any player) or a specific index.
            // If we pass a null controlling player, the InputState helper returns to
            // us which player actually provided the input. We pass that through to
            // OnSelectEntry and OnCancel, so they can tell which player triggered them.
            PlayerIndex playerIndex;

            // Select is checked before cancel, and the else makes them exclusive, so a frame that
            // reports both only selects.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                OnSelectEntry(selectedEntry, playerIndex);
                game.gameAudio.playSound("GunShot");
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                OnCancel(playerIndex);
                game.gameAudio.playSound("GunShot");
            }
        }

       /// <summary>
       ///  Handler for when the user has chosen a menu entry.
       /// </summary>
        protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            menuEntries[selectedEntry].OnSelectEntry(playerIndex);
        }

        /// <summary>
        /// for when you exit stuff
        /// </summary>
        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            ExitScreen();
        }

        /// <summary>
        /// for when you cancel stuff
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            // Event-handler form, so a MenuEntry's Selected event can be wired to cancel; it calls
            // the virtual overload, so a subclass override still runs.
            OnCancel(e.PlayerIndex);
        }

        /// <summary>
        /// exits the screen when a menu entry goes back
        /// </summary>
        protected void MenuBack(object sender, PlayerIndexEventArgs e)
        {
            ExitScreen();
        }
        #region updating

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // The base update runs first so IsActive reflects this frame's state before deciding
            // which entry is selected.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Update each nested MenuEntry object.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                // No entry shows as selected while the screen is inactive, for example while it
                // fades out or another screen has focus.
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntries[i].Update(this, isSelected, gameTime);
            }
        }
        /// <summary>
        /// Draws the menu.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            //reference the sprite batch
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;
            //start writing to the sprite batch
            spriteBatch.Begin();

            //determine center of menu
            Vector2 viewCenter = new Vector2(spriteBatch.GraphicsDevice.Viewport.TitleSafeArea.Center.X,
                spriteBatch.GraphicsDevice.Viewport.TitleSafeArea.Y + 50);

            // make a vector named size and get the size of the menuTitle
            Vector2 titleOrigin = font.MeasureString(menuTitle) / 2;

            Color titleColor = new Color(192, 192, 192, (int)TransitionAlpha);

            Texture2D logo = game.TextureLoader.MenuTextures.LogoSmall;
            // Setting the origin at the logo's top centre puts viewCenter at the middle of its top
            // edge, so the logo is centred horizontally, 50 pixels below the top of the safe area.
            spriteBatch.Draw(logo, viewCenter, null, Color.White,
            0.0f, 
            new Vector2(logo.Width/2,0),
            1.0f, SpriteEffects.None, 0.0f);

            // draw each menu entry, draw the one selected differently
            Vector2 position = new Vector2(spriteBatch.GraphicsDevice.Viewport.TitleSafeArea.X + 400,
                viewCenter.Y+logo.Height + 50);
                    
            // Squaring eases the slide: at position 0.5 the factor is 0.25, so entries sit 64
            // pixels to the left while fading in, or 128 pixels to the right while fading out.
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            if (ScreenState == ScreenState.TransitionOn)
                position.X -= transitionOffset * 256;
            else
                position.X += transitionOffset * 512;

            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntry.Draw(this, position, isSelected, gameTime);

                position.Y += menuEntry.GetHeight(this);
            }

            spriteBatch.End();
        }
        #endregion
        #endregion

    }
}
