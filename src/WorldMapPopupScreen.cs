/*
 * Shows a popup world map on which the player picks a level: level markers and connecting path
 * images are drawn over a map texture, with chest icons on levels that hold treasure. The
 * constructor reads the highest unlocked level from the save data and builds the markers before
 * the paths, since each path reads a marker's level number. It then preselects the marker for the
 * current level and sets every marker's state. Left and right move the selection among unlocked
 * markers, select asks for confirmation before loading the chosen level, and the triggers switch
 * to other menu screens.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace PlatformHack
{
    /// <summary>
    /// Popup screen for selecting a level out of the world select
    /// </summary>
    class WorldMapPopupScreen : GameScreen
    {
        #region Properties

        // List of level data
        List<TextureLoc> LevelLocations;
        /// <summary>
        /// UpdateLevelLoc never touches these, so a path's draw colour depends only on the state it
        /// got when built.
        /// </summary>
        List<TextureLoc> PathLocations;

        Texture2D BackgroundMap;
        Texture2D ChestIcon;

        // Gets the index of the currently selected level
        int curSelectedLevel = 0;

        /// <summary>
        /// Highest unlocked level number (a level index, not a list position); a marker counts as
        /// unlocked when its level index is at most this.
        /// </summary>
        int maxLevel = 1;

        /// <summary>
        /// Level indices that have a treasure chest; Draw puts a chest icon on each marker whose
        /// level index is in this list.
        /// </summary>
        public List<int> ChestLevelList;

        #endregion

        #region Events

        public event EventHandler<PlayerIndexEventArgs> Accepted;
        /// <summary>
        /// Raised on cancel, just before the screen exits.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Cancelled;

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public WorldMapPopupScreen(PlatformerGame game)
        {
            this.game = game;

            // Must be set before the load calls below, which pass it to every TextureLoc.
            maxLevel = game.thisSaveGameData.levelUnlocked;
            
            LoadLevelLocations();
            // Paths must load after markers, because LoadPath reads LevelLocations.
            LoadPathLocations();
            LoadContent();

            // curSelectedLevel is a position in LevelLocations, not a level number; UpdateLevelLoc
            // must follow so the chosen marker is marked selected.
            curSelectedLevel = GetSelectedLevelIndex();

            UpdateLevelLoc();

            ChestLevelList = GetChestLevel();
        }

        private void LoadContent()
        {
            BackgroundMap = game.Content.Load<Texture2D>("Menu/Map/WorldMap");
        }

        /// <summary>
        /// Markers are added in route order with strictly increasing level indices, which
        /// GetSelectedLevelIndex and the right-step check in HandleInput rely on. Level numbers
        /// skipped between entries have no marker. Draw shows Level.GetLevelName for the selected
        /// marker, not the name stored here. ChestIcon is also loaded here, so Draw needs this to
        /// have run.
        /// </summary>
        private void LoadLevelLocations()
        {
            LevelLocations = new List<TextureLoc>();

            Texture2D skull = game.Content.Load<Texture2D>("Menu/Map/Skull");
            Texture2D star = game.Content.Load<Texture2D>("Menu/Map/Star");
            ChestIcon = game.Content.Load<Texture2D>("Menu/Map/ChestIcon");

            LevelLocations.Add(new TextureLoc(new Vector2(150, 610), star, 2, maxLevel, "Village"));
            LevelLocations.Add(new TextureLoc(new Vector2(210, 565), star, 5, maxLevel, "Forest I"));
            LevelLocations.Add(new TextureLoc(new Vector2(300, 565), star, 6, maxLevel, "Forest II"));
            LevelLocations.Add(new TextureLoc(new Vector2(355, 505), star, 7, maxLevel, "Boris the Bandit"));
            LevelLocations.Add(new TextureLoc(new Vector2(340, 440), star, 9, maxLevel, "Spider Forest I"));
            LevelLocations.Add(new TextureLoc(new Vector2(270, 460), star, 10, maxLevel, "Spider Forest II"));
            LevelLocations.Add(new TextureLoc(new Vector2(200, 480), star, 11, maxLevel, "Spider Forest II"));
            LevelLocations.Add(new TextureLoc(new Vector2(140, 425), star, 12, maxLevel, "Spider Forest III"));
            LevelLocations.Add(new TextureLoc(new Vector2(230, 370), skull, 13, maxLevel, "Queen of Spiders"));
            LevelLocations.Add(new TextureLoc(new Vector2(300, 310), star, 15, maxLevel, "Mountain I"));
            LevelLocations.Add(new TextureLoc(new Vector2(410, 305), star, 16, maxLevel, "Mountain II"));
            LevelLocations.Add(new TextureLoc(new Vector2(524, 345), star, 17, maxLevel, "Mountain III"));
            LevelLocations.Add(new TextureLoc(new Vector2(555, 445), star, 18, maxLevel, "Mountain IV"));
            LevelLocations.Add(new TextureLoc(new Vector2(645, 455), star, 19, maxLevel, "Mountain V"));
            LevelLocations.Add(new TextureLoc(new Vector2(715, 415), star, 20, maxLevel, "Mountain VI"));
            LevelLocations.Add(new TextureLoc(new Vector2(675, 335), star, 21, maxLevel, "Mountain VII"));
            LevelLocations.Add(new TextureLoc(new Vector2(600, 250), star, 22, maxLevel, "Mountain VIII"));
            LevelLocations.Add(new TextureLoc(new Vector2(485, 175), skull, 23, maxLevel, "Dragon"));
            LevelLocations.Add(new TextureLoc(new Vector2(610, 160), star, 25, maxLevel, "Desert I"));
            LevelLocations.Add(new TextureLoc(new Vector2(710, 190), star, 26, maxLevel, "Desert II"));
            LevelLocations.Add(new TextureLoc(new Vector2(790, 175), star, 27, maxLevel, "Desert III"));
            LevelLocations.Add(new TextureLoc(new Vector2(860, 185), star, 28, maxLevel, "Desert IV"));
            LevelLocations.Add(new TextureLoc(new Vector2(920, 190), star, 29, maxLevel, "Desert V"));
            LevelLocations.Add(new TextureLoc(new Vector2(1000, 230), star, 30, maxLevel, "Desert VI"));
            LevelLocations.Add(new TextureLoc(new Vector2(900, 260), star, 31, maxLevel, "Desert VII"));
            LevelLocations.Add(new TextureLoc(new Vector2(820, 300), star, 32, maxLevel, "Desert VIII"));
            LevelLocations.Add(new TextureLoc(new Vector2(920, 340), skull, 33, maxLevel, "Mummy"));
            LevelLocations.Add(new TextureLoc(new Vector2(900, 400), star, 35, maxLevel, "Wasteland I"));
            LevelLocations.Add(new TextureLoc(new Vector2(985, 410), star, 36, maxLevel, "Wasteland II"));
            LevelLocations.Add(new TextureLoc(new Vector2(1090, 425), star, 37, maxLevel, "Wasteland III"));
            LevelLocations.Add(new TextureLoc(new Vector2(1145, 475), star, 38, maxLevel, "Wasteland IV"));
            LevelLocations.Add(new TextureLoc(new Vector2(1130, 550), star, 39, maxLevel, "Wasteland V"));
            LevelLocations.Add(new TextureLoc(new Vector2(1030, 530), star, 40, maxLevel, "Wasteland VI"));
            LevelLocations.Add(new TextureLoc(new Vector2(940, 520), star, 41, maxLevel, "Wasteland VII"));
            LevelLocations.Add(new TextureLoc(new Vector2(885, 585), star, 42, maxLevel, "Wasteland VIII"));
            LevelLocations.Add(new TextureLoc(new Vector2(1020, 650), skull, 44, maxLevel, "The Final Showdown"));
        }

        private void LoadPathLocations()
        {
            PathLocations = new List<TextureLoc>();

            List<Vector2> PathPositions = LoadPathPositions();
            // Builds 35 paths for the gaps between the 36 markers: path i+1 uses texture Path(i+1)
            // and the level index of LevelLocations[i+1] plus one. For example, i = 0 loads Path1
            // with level index 5 + 1 = 6.
            for (int i = 0; i < 35; i++)
            {
                PathLocations.Add(LoadPath(PathPositions[i], i+1, maxLevel));
            }
        }

        /// <summary>
        /// Screen positions of the 35 path images, in the same route order as the markers; the list
        /// must hold at least the 35 entries LoadPathLocations reads.
        /// </summary>
        private List<Vector2> LoadPathPositions()
        {
            List<Vector2> pos = new List<Vector2>();
            pos.Add(new Vector2(181, 584));
            pos.Add(new Vector2(253, 565));
            pos.Add(new Vector2(325, 534));
            pos.Add(new Vector2(348, 473));
            pos.Add(new Vector2(305, 449));
            pos.Add(new Vector2(234, 467));
            pos.Add(new Vector2(168, 453));
            pos.Add(new Vector2(174, 390));
            pos.Add(new Vector2(270, 330));
            pos.Add(new Vector2(360, 300));
            pos.Add(new Vector2(470, 320));
            pos.Add(new Vector2(545, 400));
            pos.Add(new Vector2(600, 450));
            pos.Add(new Vector2(675, 440));
            pos.Add(new Vector2(700, 375));
            pos.Add(new Vector2(640, 290));
            pos.Add(new Vector2(550, 225));
            pos.Add(new Vector2(545, 160));
            pos.Add(new Vector2(660, 170));
            pos.Add(new Vector2(750, 180));
            pos.Add(new Vector2(825, 175));
            pos.Add(new Vector2(890, 190));
            pos.Add(new Vector2(950, 215));
            pos.Add(new Vector2(950, 250));
            pos.Add(new Vector2(860, 280));
            pos.Add(new Vector2(860, 320));
            pos.Add(new Vector2(910, 370));
            pos.Add(new Vector2(940, 405));
            pos.Add(new Vector2(1040, 415));
            pos.Add(new Vector2(1120, 450));
            pos.Add(new Vector2(1135, 515));
            pos.Add(new Vector2(1080, 540));
            pos.Add(new Vector2(990, 525));
            pos.Add(new Vector2(910, 550));
            pos.Add(new Vector2(940, 615));
            return pos;
        }

        /// <summary>
        /// index also picks the marker whose level number, plus one, goes to TextureLoc, so it must
        /// be below LevelLocations.Count.
        /// </summary>
        private TextureLoc LoadPath(Vector2 position, int index, int maxIndex)
        {
            Texture2D tex = game.Content.Load<Texture2D>("Menu/Map/Path" + index);
            return new TextureLoc(position, tex, LevelLocations[index].index+1, maxIndex, "Path"+index);
        }

        /// <summary>
        /// Gets the index of the map location for the current level.
        /// </summary>
        private int GetSelectedLevelIndex()
        {
            int levelIndex = game.levelIndex;
            int index = 0;

            // Keeps the last marker whose level index does not exceed the current level; since
            // indices increase, that is the highest such marker. For example, levelIndex 8 passes
            // levels 2, 5, 6 and 7 but not 9, giving position 3. If no marker qualifies, position
            // 0 is returned.
            for (int i = 0; i < LevelLocations.Count; i++)
            {
                if (LevelLocations[i].index <= levelIndex)
                {
                    index = i;
                }
            }

            return index;
        }

        #endregion

        #region Updating
        /// <summary>
        /// Responds to user input, changing the selected entry and accepting
        /// or cancelling the menu.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            // Left trigger opens the power selection screen and right trigger the character info
            // menu. Both call base.ExitScreen directly, so unlike the cancel path they leave
            // gameState and MenuCloseTimer unchanged.
            if (input.IsNewButtonPress(Buttons.LeftTrigger, ControllingPlayer, out playerIndex))
            {
                ScreenManager.AddScreen(new PowerSelectScreen(game), playerIndex);
                base.ExitScreen();
            }

            if (input.IsNewButtonPress(Buttons.RightTrigger, ControllingPlayer, out playerIndex))
            {
                ScreenManager.AddScreen(new CharInfoMenu(game), playerIndex);
                base.ExitScreen();
            }

            if (input.IsMenuRight(ControllingPlayer))
            {
                // Stepping right needs a next marker whose level is unlocked, so the selection
                // stops at the first locked marker.
                if ((curSelectedLevel + 1) < LevelLocations.Count)
                {
                    if (LevelLocations[curSelectedLevel + 1].index <= maxLevel)
                    {
                        curSelectedLevel++;
                        UpdateLevelLoc();
                    }
                }
            }

            if (input.IsMenuLeft(ControllingPlayer))
            {
                // Stepping left is bounded only by the start of the list; markers to the left
                // always have lower level indices.
                if (curSelectedLevel > 0)
                {
                    curSelectedLevel--;
                    UpdateLevelLoc();
                }
            }

            // Select takes precedence over cancel when both are pressed in the same update.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                SelectLevel(playerIndex);
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                // Raise the cancelled event, then exit the screen.
                if (Cancelled != null)
                    Cancelled(this, new PlayerIndexEventArgs(playerIndex));

                // Resolves to this class's ExitScreen, which returns the game to Play and restarts
                // the menu close timer.
                ExitScreen();
            }
        }

        public void ExitScreen()
        {
            if (game != null)
            {
                game.gameState = GameState.Play;
                // The timer restarts at MenuCloseTime seconds each time this popup closes this
                // way.
                game.MenuCloseTimer = TimeSpan.FromSeconds(game.MenuCloseTime);
            }
            base.ExitScreen();
        }

        /// <summary>
        /// In order to not have a redundancy between the level positions and selected level, whenever you highlight a spot on the map
        /// it is stored in the level location list
        /// 
        /// This method goes through the list to make sure that all others are set to normal.  That way, we can just update the locations once
        /// when we need to, and then the draw method can take care of the rest.
        /// </summary>
        private void UpdateLevelLoc()
        {
            // The selected position gets state 2 even ahead of the lock check. For example, with
            // maxLevel 9 and curSelectedLevel 2, positions 0, 1, 3 and 4 (levels 2, 5, 7, 9) get
            // 1, position 2 gets 2, and every marker from level 10 on gets 0.
            for (int i = 0; i < LevelLocations.Count; i++)
            {
                if (curSelectedLevel == i)
                {
                    LevelLocations[i].state = 2;
                }
                else if (LevelLocations[i].index <= maxLevel)
                {
                    LevelLocations[i].state = 1;
                }
                else
                {
                    LevelLocations[i].state = 0;
                }
            }
        }

        /// <summary>
        /// Accepting the level.  Loads a new set of screens with the new level and exits this one
        /// </summary>
        void SelectLevel(PlayerIndex playerIndex)
        {
            // Are you sure dialog
            MessageBoxScreen messageBox = new MessageBoxScreen("If you switch stages, all your progress will be lost.  Continue?");

            // Only Accepted is subscribed, so the level changes only on confirmation; nothing in
            // this class reacts to the box being declined.
            messageBox.Accepted += ConfirmSelect;

            ScreenManager.AddScreen(messageBox, playerIndex);
        }

        void ConfirmSelect(object sender, PlayerIndexEventArgs e)
        {
            // Load the selected level
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, game, new GameplayScreen(game));

            game.gameInput.gamePlayerIndex = e.PlayerIndex;

            // Uses the marker's level index, not the list position: position 1 ("Forest I") loads
            // level 5.
            game.ChangeLevel(LevelLocations[curSelectedLevel].index);
        }

        #endregion

        #region Draw
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();
            
            Color steampunkOrange = new Color(217, 150, 54);

            // The popup is centred on the viewport; popupTopLeft anchors the title and the trigger
            // icons drawn at the end.
            Vector2 center = new Vector2(spriteBatch.GraphicsDevice.Viewport.Bounds.Center.X, spriteBatch.GraphicsDevice.Viewport.Bounds.Center.Y);
            Vector2 popupOrigin = new Vector2(game.TextureLoader.HUDTextures.SelectPopupBG.Width / 2, game.TextureLoader.HUDTextures.SelectPopupBG.Height / 2);
            Vector2 popupTopLeft = new Vector2(center.X - popupOrigin.X, center.Y - popupOrigin.Y);
            
            spriteBatch.Draw(game.TextureLoader.HUDTextures.SelectPopupBG, center, null, Color.White, 0f, popupOrigin, 1f, SpriteEffects.None, 0f);

            // Takes the 1000 by 600 region at (140, 60) of the map texture and draws it at the
            // same screen coordinates, so marker and path positions are pixels of both the map and
            // the screen.
            Rectangle origMapSize = new Rectangle(140, 60, 1000, 600);
            spriteBatch.Draw(BackgroundMap, new Vector2(140, 60), origMapSize, Color.White, 0f, new Vector2(0,0), 1f, SpriteEffects.None, 0f);
            string title = "World Map";
            Vector2 titleSize = ScreenManager.LargeSteampunk.MeasureString(title);
            // The title is centred horizontally, with its centre one title height below the
            // popup's top edge.
            DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.LargeSteampunk, title, new Vector2(center.X, popupTopLeft.Y + titleSize.Y), Color.Black, steampunkOrange, new Vector2(titleSize.X / 2, titleSize.Y / 2), 1f);

            Color drawColor;
            // Paths are drawn before markers so markers appear on top; a path is grey unless its
            // state is above 0.
            foreach (TextureLoc loc in PathLocations)
            {
                drawColor = Color.Gray;
                if (loc.state > 0)
                {
                    drawColor = Color.White;
                }

                spriteBatch.Draw(loc.texture, loc.position, null, drawColor, 0f, loc.origin, 1f, SpriteEffects.None, 0f);
            }

            string levelName = "";
            string treasureName = "";

            // Grey for locked (0), white for unlocked (1), orange for selected (2); only the
            // selected marker supplies the level name shown below the map.
            foreach (TextureLoc loc in LevelLocations)
            {
                drawColor = Color.Gray;
                if (loc.state == 1)
                {
                    drawColor = Color.White;
                }
                else if (loc.state == 2)
                {
                    drawColor = steampunkOrange;
                    levelName = Level.GetLevelName(loc.index);
                }

                // Draw the Shadow
                spriteBatch.Draw(loc.texture, loc.position + new Vector2(2, 2), null, Color.Black, 0f, loc.origin, 1f, SpriteEffects.None, 0f);
                spriteBatch.Draw(loc.texture, loc.position, null, drawColor, 0f, loc.origin, 1f, SpriteEffects.None, 0f);

                if (ChestLevelList.Contains(loc.index))
                {
                    // Level 2's chest is looked up as chest 3 for both the inventory check and the
                    // treasure name; every other level uses its own index.
                    int chestLevel = loc.index;
                    if(chestLevel == 2)
                        chestLevel = 3;
                    Vector2 newChestLoc = new Vector2(loc.position.X - 20, loc.position.Y - 20);
                    // Reads the current level's player inventory, so a current level with a player
                    // must exist while this screen draws. The icon sits 20 pixels up and left of
                    // the marker, with a 1-pixel black shadow.
                    if (game.currentLevel.player.playerInventory.CheckTreasureChest(chestLevel) == true)
                    {
                        spriteBatch.Draw(ChestIcon, newChestLoc + new Vector2(1, 1), null, Color.Black, 0f, new Vector2(10, 10), 1f, SpriteEffects.None, 0f);
                        spriteBatch.Draw(ChestIcon, newChestLoc, null, steampunkOrange, 0f, new Vector2(10, 10), 1f, SpriteEffects.None, 0f);

                        // Only the selected marker sets the treasure text, so treasureName stays
                        // empty when the selected level has no chest.
                        if (loc.state == 2)
                        {
                            treasureName = "Treasure Found: " + Chest.GetTreasureName(chestLevel);
                        }
                    }
                    else
                    {
                        spriteBatch.Draw(ChestIcon, newChestLoc + new Vector2(1, 1), null, Color.Black, 0f, new Vector2(10, 10), 1f, SpriteEffects.None, 0f);
                        spriteBatch.Draw(ChestIcon, newChestLoc, null, Color.Gray, 0f, new Vector2(10, 10), 1f, SpriteEffects.None, 0f);

                        if (loc.state == 2)
                        {
                            treasureName = "Hidden Treasure!";
                        }
                    }
                }
            }
            

            // center.Y + popupOrigin.Y is the popup's bottom edge, so the level name is centred
            // 100 pixels above it. The treasure line goes one text height plus 10 pixels lower, at
            // 0.8 scale.
            Vector2 NamePosition = new Vector2(center.X, center.Y + popupOrigin.Y - 100);
            Vector2 StringSize = ScreenManager.Font.MeasureString(levelName);
            Vector2 NameOrigin = new Vector2(StringSize.X/2, StringSize.Y/2);

            DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.Font, levelName, NamePosition, Color.White, Color.Black, NameOrigin, 1f);

            //Draw the treasure title
            NamePosition.Y = NamePosition.Y + (StringSize.Y + 10);
            StringSize = ScreenManager.Font.MeasureString(treasureName);
            NameOrigin = new Vector2(StringSize.X / 2, StringSize.Y / 2);

            DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.Font, treasureName, NamePosition, Color.White, Color.Black, NameOrigin, .8f);

            // These icons mark the trigger shortcuts handled in HandleInput and sit at fixed
            // offsets from the popup's top-left corner.
            spriteBatch.Draw(game.TextureLoader.MenuTextures.LeftTriggerButton, popupTopLeft + new Vector2(39, 33), Color.White);
            spriteBatch.Draw(game.TextureLoader.MenuTextures.RightTriggerButton,  popupTopLeft + new Vector2(1097, 556), Color.White);

            spriteBatch.End();
        }

        #endregion

        #region GetChestLoc

        /// <summary>
        /// Returns a new list of the 20 level indices that carry a chest; the constructor builds it
        /// once and Draw only reads it.
        /// </summary>
        public List<int> GetChestLevel()
        {
            List<int> list = new List<int>();

            list.Add(2);
            list.Add(10);
            list.Add(11);
            list.Add(12);
            list.Add(18);
            list.Add(21);
            list.Add(22);
            list.Add(26);
            list.Add(29);
            list.Add(30);
            list.Add(31);
            list.Add(32);
            list.Add(35);
            list.Add(36);
            list.Add(37);
            list.Add(38);
            list.Add(39);
            list.Add(40);
            list.Add(41);
            list.Add(42);

            return list;
        }

        #endregion
    }
}
