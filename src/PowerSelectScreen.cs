/*
 * Runs a popup where the player spends power points on a grid of 15 power icons, held in
 * PowerIconDictionary under their ids. The constructor loads the background and font and builds
 * the grid. It then refreshes each icon's name, description, owned flag and enabled flag from the
 * player's powers. HandleInput moves the single selected flag along each icon's up, down, left and
 * right links, and a select press opens a confirm box. Accepting that box runs SelectPower, which
 * spends the points, activates the power, updates the inventory and refreshes every icon. Draw
 * places icons and text relative to the top-left corner of the background, which is centred on the
 * viewport.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;
#endregion

namespace PlatformHack
{
    /// <summary>
    /// Popup screen where the player spends power points on new powers.
    /// </summary>
    class PowerSelectScreen : GameScreen
    {
        #region Fields
        #endregion
        #region Events

        /// <summary>
        /// Raised on every select press in HandleInput, before any purchase check, so subscribers
        /// see presses that end up buying nothing.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Accepted;
        /// <summary>
        /// Raised only when cancel is pressed in a frame with no select press, just before the
        /// screen closes.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Cancelled;
        /// <summary>
        /// Drawn centred on the viewport; its top-left corner is the origin for every icon position
        /// and text offset in Draw.
        /// </summary>
        Texture2D bgTexture;
        /// <summary>
        /// Used for the power name, the player level and the column labels; the other text uses the
        /// screen manager's fonts.
        /// </summary>
        SpriteFont font;


        // Dictionary to hold PowerIcons data
        public Dictionary<int, PowerSelectTexture> PowerIconDictionary = new Dictionary<int, PowerSelectTexture>();
        #endregion

        #region Initialization

        /// <summary>
        /// Constructor fills in the menu contents.
        /// </summary>
        public PowerSelectScreen(PlatformerGame game)
        {
            // As a popup, this screen is drawn over the screen beneath it instead of replacing it.
            IsPopup = true;
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
            this.game = game;
            // Loaded once here, so the constructor needs a game whose Content manager can find
            // these assets.
            bgTexture = game.Content.Load<Texture2D>("Menu/Powers/PowerScreenBackground");
            font = game.Content.Load<SpriteFont>("Fonts/SteampunkLarge");

            // Fill the dictionary with textures
            fillIconDictionary();

        }


        #region fillIconDictionary

        /// <summary>
        /// Initial load up of icon dictionary and set textures associated with each
        /// icon.  If a player unlocks a new power, they get the icon after this step
        /// </summary>
        private void fillIconDictionary()
        {

            /***************************
            * Attack Column
            * ************************/

            PowerIconDictionary.Add(1, new PowerSelectTexture(1, getIconTexture("PowerSword"), new Vector2(282, 314),
                true, true, false, 1, -1, 2, 7, -1, 0));

            // Dictionary.Add throws on a duplicate key, so every new icon needs an id not used
            // above. That id is also passed as the first argument and is what GetSelected returns.
            PowerIconDictionary.Add(2, new PowerSelectTexture(2, getIconTexture("PowerBeam"), new Vector2(356, 314),
                true, false, false, 2, 1, 3, 8, -1, 0));

            /* add new icons below this comment and above the next one */
            /***************************
            * Defense Column
            * ************************/
            PowerIconDictionary.Add(3, new PowerSelectTexture(3, getIconTexture("Shield"), new Vector2(482, 314),
                true, false, false, 1, 2, 4, 9, -1, 1));

            // Icons in one column pair sit 74 pixels apart in x, and the column pairs start 200
            // pixels apart (282, 482, 682).
            PowerIconDictionary.Add(4, new PowerSelectTexture(4, getIconTexture("DoubleHealth"), new Vector2(556, 314),
                true, false, false, 1, 3, 5, 10, -1, 1));

            /* add new icons below this comment and above the next one */
            /***************************
            * Explore Column
            * ************************/
            PowerIconDictionary.Add(5, new PowerSelectTexture(5, getIconTexture("DoubleJump"), new Vector2(682, 314),
                true, false, false, 1, 4, 6, 11, -1, 2));

            // Rows sit at y 314, 190 and 64 relative to the background's top-left. Since screen y
            // grows downward, this first row is the lowest one drawn.
            PowerIconDictionary.Add(6, new PowerSelectTexture(6, getIconTexture("WallJump"), new Vector2(756, 314),
                true, false, false, 1, 5, -1, 12, -1, 2));

            

            /*---------------------------
			 * Next Row
			 * .------------------------*/

            /***************************
            * Attack Column
            * ************************/

            PowerIconDictionary.Add(7, new PowerSelectTexture(7, getIconTexture("FastGun"), new Vector2(282, 190),
                true, false, false, 1, -1, 8, 13, 1, 0));

            // Each later argument is a neighbour id, or -1 when there is none. HandleInput treats
            // a -1 link as a wall, and checkEnabled treats a -1 down link as no prerequisite.
            PowerIconDictionary.Add(8, new PowerSelectTexture(8, getIconTexture("SpreadBeam"), new Vector2(356, 190),
                true, false, false, 4, 7, 9, -1, 2, 0));			

            /* add new icons below this comment and above the next one */


            /***************************
            * Defense Column
            * ************************/
            PowerIconDictionary.Add(9, new PowerSelectTexture(9, getIconTexture("PowerShield"), new Vector2(482, 190),
                true, false, false, 2, 8, 10, 14, 3, 1));


            // The final argument is the column type (0, 1 or 2) that Draw uses to pick the owned
            // tint.
            PowerIconDictionary.Add(10, new PowerSelectTexture(10, getIconTexture("QuadHealth"), new Vector2(556, 190),
                true, false, false, 2, 9, 11, -1, 4, 1));



            /* add new icons below this comment and above the next one */
            /***************************
            * Explore Column
            * ************************/
            PowerIconDictionary.Add(11, new PowerSelectTexture(11, getIconTexture("TripleJump"), new Vector2(682, 190),
                true, false, false, 2, 10, 12, 15, 5, 2));

            
            // An icon whose neighbour links point at ids not added here would make navigation or
            // checkEnabled throw KeyNotFoundException.
            PowerIconDictionary.Add(12, new PowerSelectTexture(12, getIconTexture("GrappleHook"), new Vector2(756, 190),
                true, false, false, 2, 11, -1, -1, 6, 2));


            /*---------------------------
             * Next Row
             * .------------------------*/

            /***************************
            * Attack Column
            * ************************/

            PowerIconDictionary.Add(13, new PowerSelectTexture(13, getIconTexture("SpreadGun"), new Vector2(282, 64),
                true, false, false, 2, -1, 14, -1, 7, 0));

            /* add new icons below this comment and above the next one */


            /***************************
            * Defense Column
            * ************************/
            PowerIconDictionary.Add(14, new PowerSelectTexture(14, getIconTexture("DamageShield"), new Vector2(482, 64),
                true, false, false, 4, 13, 15, -1, 9, 1));

            /* add new icons below this comment and above the next one */


            /***************************
            * Explore Column
            * ************************/

            PowerIconDictionary.Add(15, new PowerSelectTexture(15, getIconTexture("PowerJump"), new Vector2(682, 64),
                true, false, false, 4, 14, -1, -1, 11, 2));
            
            // Names are only set in this pass, and checkOwned looks powers up by name. So until
            // this call runs, the icons have no meaningful owned or enabled state.
            UpdateAllIcons();
        }
        #endregion

        #region Update All Texture Icons
        /// <summary>
        /// Runs the ids in ascending order, 1 to 15. When checkEnabled reads a neighbour with a
        /// smaller id, that neighbour has already been refreshed in the same pass.
        /// </summary>
        private void UpdateAllIcons()
        {
            // Each name here must match the strings the player's power list recognises, because
            // ownership checks and ActivatePower both pass this name.
            updatePowerIconDictionary(1, "Power Sword", "Double the damage done by your sword.");
            updatePowerIconDictionary(2, "Power Beam", "Damage enemies in a short burst of power.");
            updatePowerIconDictionary(3, "Shield", "Summon a sphere to protect yourself from attacks.");
            // SelectPower compares against the exact text "Double Health" to decide whether to
            // recompute the player's HP, so renaming this entry breaks that check.
            updatePowerIconDictionary(4, "Double Health", "Double your health.");
            updatePowerIconDictionary(5, "Double Jump", "An extra jump in mid-air");
            updatePowerIconDictionary(6, "Wall Jump", "Jump off the walls.");
            updatePowerIconDictionary(7, "Fast Gun", "Your gun fires twice as many bullets.");
            updatePowerIconDictionary(8, "Spread Beam", "Your energy beam shoots out in a wide angle.");
            updatePowerIconDictionary(9, "Super Shield", "Increase the range and protection of your shield.");
            // Likewise matched by exact text "Quad Health" in SelectPower.
            updatePowerIconDictionary(10, "Quad Health", "Quadruple your health.");
            updatePowerIconDictionary(11, "Triple Jump", "A third jump in mid-air.");
            updatePowerIconDictionary(12, "Grapple Hook", "Shoot a beam of energy to swing from the ceiling.");
            updatePowerIconDictionary(13, "Spread Gun", "Your gun fires bullets at a wide angle.");
            updatePowerIconDictionary(14, "Damage Shield", "Your power shield will also damage enemies within range.");
            updatePowerIconDictionary(15, "Power Jump", "Shoot into the skies with a burst of power.");

        }
        #endregion

        #region updatePowerIconDictionary
        /// <summary>
        /// Throws KeyNotFoundException if the id was not added in fillIconDictionary.
        /// </summary>
        private void updatePowerIconDictionary(int id, string name, string desc)
        {
            // Set first because checkOwned on the next lines reads this name to query the player's
            // powers.
            PowerIconDictionary[id].name = name;
            PowerIconDictionary[id].description = desc;
            // Owned is set before enabled. That way the icon's own flag is current when any later
            // icon's checkEnabled reads it as a prerequisite.
            PowerIconDictionary[id].owned = checkOwned(id);
            PowerIconDictionary[id].enabled = checkEnabled(id);
        }
        #endregion

        #region checkEnabled / checkOwned
        /// <summary>
        /// An icon is enabled when it is id 1, when its down link is -1, or when the icon its down
        /// link names is owned. For example, an icon whose down link is 1 unlocks once Power Sword
        /// is owned.
        /// </summary>
        private bool checkEnabled(int powerID)
        {
            // automatically enable the base power
            if (powerID == 1)
            {
                // Id 1 skips the prerequisite check entirely, whatever its down link holds.
                return true;
            }
            else
            {
                // see if there are any powers above you that are not owned
                int targetPowerID = PowerIconDictionary[powerID].down;
                // No down neighbour means no prerequisite, so the icon is open from the start.
                if (targetPowerID == -1)
                {
                    return true;
                }
                else
                {
                    // This reads whatever owned flag the neighbour holds right now. A stale flag
                    // here gives a stale enabled result until the next refresh.
                    return PowerIconDictionary[PowerIconDictionary[powerID].down].owned;
                }
            }
        }
        private bool checkOwned(int powerID)
        {
            // Delegates to the player's power list by display name, so it needs
            // game.currentLevel.player to exist and the name to be set.
            return game.currentLevel.player.playerPowers.checkOwned(PowerIconDictionary[powerID].name);
        }
        #endregion

        #region getIconTexture

        private Texture2D getIconTexture(string textureName)
        {
            // Assets are looked up under the Menu/Powers folder, so textureName must match an
            // asset name there exactly.
            return game.Content.Load<Texture2D>(@"Menu/Powers/" + textureName);
        }
        #endregion

        #endregion

        #region Handle Input

        /// <summary>
        /// Handles input for the power select menu: switching to other menus,
        /// moving through the power grid and buying the selected power.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Shared out parameter. Each input check overwrites it, so each branch uses the index
            // from its own check.
            PlayerIndex playerIndex;

            // Open World Map Popup
            if (input.IsNewButtonPress(Buttons.RightTrigger, this.ControllingPlayer, out playerIndex))
            {
                // The map popup is added before this screen exits, so the new screen is already on
                // the stack when this one starts closing.
                this.ScreenManager.AddScreen(new WorldMapPopupScreen(game), playerIndex);
                // Calls the base ExitScreen directly, which skips this class's version.
                // game.gameState and MenuCloseTimer are left untouched while another menu takes
                // over.
                base.ExitScreen();
            }
            // Close Menu
            if (input.IsNewButtonPress(Buttons.LeftTrigger, this.ControllingPlayer, out playerIndex))
            {
                // The left and right trigger checks are separate ifs, so pressing both in one
                // frame adds both screens.
                this.ScreenManager.AddScreen(new MapMenu(game), playerIndex);
                base.ExitScreen();
            }

            // Navigate the Grid : Up
            if (input.IsMenuUp(ControllingPlayer))
            {
                // GetSelected returns -1 when no icon is flagged, and then the move is ignored.
                int selected = GetSelected();
                if (selected > -1)
                {
                    // A link of -1 leaves the selection where it is, so moving toward an edge of
                    // the grid does nothing.
                    int newSelect = PowerIconDictionary[selected].up;
                    if (newSelect > -1)
                    {
                        // The old flag is cleared as the new one is set, which keeps exactly one
                        // icon selected for GetSelected to find.
                        PowerIconDictionary[selected].selected = false;
                        PowerIconDictionary[newSelect].selected = true;
                    }
                }
            }

            // Navigate the Grid : Down
            if (input.IsMenuDown(ControllingPlayer))
            {
                // Same pattern as Up but follows the down link. All four directions are checked
                // independently, so a diagonal input can move twice in one frame.
                int selected = GetSelected();
                if (selected > -1)
                {
                    int newSelect = PowerIconDictionary[selected].down;
                    if (newSelect > -1)
                    {
                        PowerIconDictionary[selected].selected = false;
                        PowerIconDictionary[newSelect].selected = true;
                    }
                }
            }

            // Navigate the Grid : Left
            if (input.IsMenuLeft(ControllingPlayer))
            {
                int selected = GetSelected();
                if (selected > -1)
                {
                    int newSelect = PowerIconDictionary[selected].left;
                    if (newSelect > -1)
                    {
                        PowerIconDictionary[selected].selected = false;
                        PowerIconDictionary[newSelect].selected = true;
                    }
                }
            }

            // Navigate the Grid : Right
            if (input.IsMenuRight(ControllingPlayer))
            {
                int selected = GetSelected();
                if (selected > -1)
                {
                    int newSelect = PowerIconDictionary[selected].right;
                    if (newSelect > -1)
                    {
                        PowerIconDictionary[selected].selected = false;
                        PowerIconDictionary[newSelect].selected = true;
                    }
                }
            }

            // Selecting an Power
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // Fired before the purchase checks below, even for locked or owned powers.
                if (Accepted != null)
                    Accepted(this, new PlayerIndexEventArgs(playerIndex));

                // Find the selected Power
                PowerSelectTexture powerSelected = PowerIconDictionary[GetSelected()];

                // If the power is enabled and the player doesn't own it yet
                if (powerSelected.enabled && !powerSelected.owned)
                {
                    // if the player has enough power points
                    if (powerSelected.points <= game.currentLevel.player.playerExperience.powerPoints)
                    {
                        // For a power named Shield costing 2, this reads "Do you want to select
                        // Shield for 2 point(s)?".
                        string confirmString = string.Format("Do you want to select {0} for {1} point(s)?",
                            powerSelected.name, powerSelected.points);

                        // A purchase is offered only when cost is at most the player's points:
                        // with 3 points, a cost of 3 is offered, while a cost of 4 falls to the
                        // warning below.
                        MessageBoxScreen confirmSelectMenu = new MessageBoxScreen(confirmString);
                        // SelectPower runs only if the box is accepted. It looks up the selection
                        // again at that moment rather than using powerSelected.
                        confirmSelectMenu.Accepted += SelectPower;

                        // The box is pushed on top of this screen and takes input until it closes.
                        this.ScreenManager.AddScreen(confirmSelectMenu, playerIndex);
                    }
                    else
                    {
                        // the player doesn't have enough points
                        string warningString = string.Format("{0} requires {1} points.  You only have {2} points!",
                            powerSelected.name, powerSelected.points, game.currentLevel.player.playerExperience.powerPoints);

                        // No Accepted handler is attached, so this box only informs and changes no
                        // state.
                        MessageBoxScreen notEnoughPointsMenu = new MessageBoxScreen(warningString);

                        this.ScreenManager.AddScreen(notEnoughPointsMenu, playerIndex);

                    }
                }
            }

            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                // Reached only when select was not pressed in this frame, because of the else-if.
                if (Cancelled != null)
                    Cancelled(this, new PlayerIndexEventArgs(playerIndex));

                // Calls this class's ExitScreen, so the game state is set back to Play, unlike the
                // trigger paths.
                ExitScreen();
            }
        }

        #endregion


        #region Power Selection

        // when this method is called, the player is switching to a new power
        void SelectPower(object sender, PlayerIndexEventArgs e)
        {
            // Points are spent before the power is activated. Every line here reads the current
            // selection, so it must not change between the steps.
            game.currentLevel.player.playerExperience.spendPowerPoints(PowerIconDictionary[GetSelected()].points);
            game.currentLevel.player.playerPowers.ActivatePower(PowerIconDictionary[GetSelected()].name);
            // The inventory switches read playerPowers after ActivatePower, so they must run after
            // it to pick up the new power.
            game.currentLevel.player.playerInventory.SwitchAttackDefendPower(game.currentLevel.player.playerPowers);
			game.currentLevel.player.playerInventory.SwitchExplorePower(game.currentLevel.player.playerPowers);
            

            
            #region update all icons for new ownership data
            // The bought icon now shows as owned, and any icon whose down link names it becomes
            // enabled.
            UpdateAllIcons();
            #endregion
            
            #region check to see if player doubled his HP or Quads it
            // Runs after the refresh, which keeps the names unchanged, so the selected name still
            // matches.
            if (PowerIconDictionary[GetSelected()].name == "Double Health" || (PowerIconDictionary[GetSelected()].name == "Quad Health"))
            {
                // Recomputes HP only for the two health powers; other powers leave HP as it was.
                game.currentLevel.player.SetPlayerHP();
            }
            #endregion
        }
        #endregion

        #region exit screen

        /// <summary>
        /// Declared without override, so this method hides the base one. Code holding this screen
        /// as a GameScreen runs only the base version and skips the game-state reset.
        /// </summary>
        public void ExitScreen()
        {
            // Guards against a null game before touching its state, then exits regardless.
            if (this.game != null)
            {
                game.gameState = GameState.Play;
                // Restarts the game's menu close timer from MenuCloseTime seconds each time this
                // screen closes through this method.
                game.MenuCloseTimer = TimeSpan.FromSeconds(game.MenuCloseTime);
            }
            base.ExitScreen();

        }
        #endregion


        /// <summary>
        /// Returns the id of the first flagged icon in the dictionary's iteration order, or -1 when
        /// none is flagged.
        /// </summary>
        private int GetSelected()
        {
            foreach (PowerSelectTexture tex in PowerIconDictionary.Values)
            {
                // The icon's stored id is returned, so it must equal its dictionary key for later
                // lookups to hit the same entry.
                if (tex.selected) return tex.id;
            }
            return -1;
        }


        #region Draw

        /// <summary>
        /// Draws the popup background, the power grid with the selected power's
        /// details, the player's level and points, and the column labels.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // Every draw call below must sit between this Begin and the End at the bottom.
            spriteBatch.Begin();

            Color menuTitleColor = new Color(217, 150, 54);
            // Popup, background and title are all placed relative to this viewport centre.
            Vector2 centerPos = new Vector2(spriteBatch.GraphicsDevice.Viewport.Bounds.Center.X,
                spriteBatch.GraphicsDevice.Viewport.Bounds.Center.Y);

            // Half the popup size, using integer division, so an odd width or height drops half a
            // pixel.
            Vector2 centerOrigin = new Vector2(game.TextureLoader.HUDTextures.SelectPopupBG.Width / 2, game.TextureLoader.HUDTextures.SelectPopupBG.Height / 2);


            // Example: a 1280x720 viewport has centre (640, 360); a popup 1160x640 in size gives a
            // top-left of (60, 40).
            Vector2 popupTopLeft = new Vector2(centerPos.X - centerOrigin.X, centerPos.Y - centerOrigin.Y);

            // ----------------
            // draw our popup
            spriteBatch.Draw(game.TextureLoader.HUDTextures.SelectPopupBG, centerPos, null, Color.White, 0,
                centerOrigin, 1, SpriteEffects.None, 0);

            //----------------------
            // draw the power bg texture
            spriteBatch.Draw(bgTexture, centerPos, null, Color.White, 0,
                new Vector2(bgTexture.Width / 2, bgTexture.Height / 2), 1, SpriteEffects.None, 0);


            // ---------------
            // Title Text
            string title = "Power Select";
            // The size centres the title horizontally and puts its centre one title height below
            // the popup's top edge.
            Vector2 powerSelectTitleSize = ScreenManager.LargeSteampunk.MeasureString(title);

            // display the title
            DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.LargeSteampunk, title,
                new Vector2(centerPos.X, (popupTopLeft.Y + powerSelectTitleSize.Y)), Color.Black, menuTitleColor,
                new Vector2(powerSelectTitleSize.X / 2, powerSelectTitleSize.Y / 2), 1.0f);

            // Example: with centre (640, 360) and a 1000x500 background, the origin is (140, 110),
            // and icon 1 at (282, 314) is drawn at (422, 424).
            Vector2 origin = centerPos - new Vector2(bgTexture.Width / 2, bgTexture.Height / 2);

            foreach (PowerSelectTexture power in PowerIconDictionary.Values)
            {
                // -----------------
                // power.selected
                //
                // if the power is selected, draw the selected signal around it
                // also draw the name of the power and descriptions
                if(power.selected)
                {
                    // yellow if the power is enabled and affordable, red otherwise
                    Color color;
                    // Red marks a power that is locked or costs more than the player's points. A
                    // cost equal to the points counts as affordable and shows yellow.
                    if(power.enabled == false || (power.points > game.currentLevel.player.playerExperience.powerPoints))
                    {
                        color = Color.Red;

                    }
                    else
                    {
                        color = Color.Yellow;
                    }
                            
                    Vector2 position = power.position + origin;
                    // The outline starts 4 pixels up and left and is 58 pixels square, which
                    // frames a 50-pixel area with a 4-pixel margin on each side.
                    Rectangle rect = new Rectangle((int)position.X - 4, (int)position.Y - 4, 
                        58, 58);

                    // Name, points and description are drawn only for the selected icon, at fixed
                    // offsets from the background origin.
                    DrawPrimitives.drawRectangle2(rect, game.TextureLoader.WhitePixelTexture, color, spriteBatch,
                        true, 1);

                    // display the name of the power
                    DrawPrimitives.DrawShadowedString(spriteBatch, font, power.name,
                        new Vector2(30, 200) + origin, Color.Black, Color.White, new Vector2(0,0), 1);

                    // display the points of the power
                    DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.MediumGothic, power.points + " points",
                        new Vector2(30, 250) + origin, Color.Black, Color.White, new Vector2(0, 0), 1);

                    // display the description of the power
                    DrawPrimitives.DrawStringWordWrap(spriteBatch, ScreenManager.MediumGothic, power.description,
                        new Vector2(30, 300) + origin, Color.Black, 200);
                    
                }

                // -----------------
                // if the icon(power) is locked
                // make it gray
                Color iconColor;
                // A locked icon is greyed, and an unlocked one keeps its own colours.
                if (power.enabled)
                {
                    iconColor = Color.White;
                }
                else
                {
                    iconColor = Color.Gray;
                }
                // -----------------
                // if the icon(power) is owned
                // tint it with the color of its column
                if(power.owned)
                {
                    // this power is an attack
                    if (power.type == 0)
                    {
                        // An owned icon takes its column tint, which replaces the white or grey
                        // chosen above.
                        iconColor = Color.Pink;
                    }
                    // this power is a defend
                    else if (power.type == 1)
                    {
                        iconColor = Color.LightBlue;
                    }
                    // this power isa explore
                    else // type == 2
                    {
                        // Every type other than 0 or 1 lands here, so an unknown type is tinted as
                        // explore.
                        iconColor = Color.LightGreen;
                    }
                }

                // draw the images
                spriteBatch.Draw(power.texture, power.position + origin, null, iconColor, 0,
                    new Vector2(0,0), 1, SpriteEffects.None, 0);

            }

            // ----------------
            // player level
            DrawPrimitives.DrawShadowedString(spriteBatch, font, "Level " + game.currentLevel.player.playerExperience.level,
                    new Vector2(30, 30) + origin, Color.Black, Color.White, new Vector2(0,0), 1);

            // ----------
            // player points
            DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.MediumGothic, 
                + game.currentLevel.player.playerExperience.powerPoints + " points",
                new Vector2(30, 60) + origin, Color.Black, Color.White, new Vector2(0, 0), 1);

            // -------------------
            // Power Column Labels
            //
            DrawPrimitives.DrawShadowedString(spriteBatch, font, "ATTACK",
                    new Vector2(255, 400) + origin, Color.Pink, Color.Black, new Vector2(0, 0), .9f);

            // Labels sit 200 pixels apart, matching the column spacing of the icons, so each label
            // stays under its column.
            DrawPrimitives.DrawShadowedString(spriteBatch, font, "DEFEND",
                  new Vector2(455, 400) + origin, Color.LightBlue, Color.Black, new Vector2(0, 0), .9f);

            // Like the other two labels, this one is drawn at 0.9 scale with its top-left corner
            // at its position.
            DrawPrimitives.DrawShadowedString(spriteBatch, font, "EXPLORE",
                 new Vector2(655, 400) + origin, Color.LightGreen, Color.Black, new Vector2(0, 0), .9f);


            // --------
            // Left Trigger Key
            spriteBatch.Draw(game.TextureLoader.MenuTextures.LeftTriggerButton, popupTopLeft
                + new Vector2(39, 33), Color.White);


            // -----------
            // Right Trigger Key
            spriteBatch.Draw(game.TextureLoader.MenuTextures.RightTriggerButton, popupTopLeft
                + new Vector2(1097, 556), Color.White);

            // Ends the batch opened above, flushing all queued sprites and text.
            spriteBatch.End();
        }
        #endregion
    }
}
