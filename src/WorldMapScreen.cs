/*
 * Shows a world map on which the player steps left and right through a fixed, ordered list of
 * level markers and starts the chosen level. Moving right is limited by the unlocked level number
 * from the save data. Markers and path pieces are built once in the constructor, and marker states
 * are recomputed after each move and decide the colours in Draw. Marker level numbers skip values,
 * so a marker's list position and its level number differ, and unlock checks use the number.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    class WorldMapScreen : MenuScreen
    {
        /// <summary>
        /// Markers in map order. Each holds its level number in index and a state: 0 for locked, 1
        /// for unlocked, 2 for selected.
        /// </summary>
        List<TextureLoc> LevelLocations;
        /// <summary>
        /// Path pieces drawn under the markers; nothing here changes their state after they are
        /// built.
        /// </summary>
        List<TextureLoc> PathLocations;
        Texture2D BackgroundMap;
        /// <summary>
        /// This is a position in LevelLocations, not a level number.
        /// </summary>
        int curSelectedLevel;
        /// <summary>
        /// Highest unlocked level number; it is compared against the markers' index values, not
        /// their positions.
        /// </summary>
        int maxLevel;

        public WorldMapScreen(PlatformerGame game) : base("World Map", game)
        {
            maxLevel = game.thisSaveGameData.levelUnlocked;// cant pick a level that isnt unlocked
            curSelectedLevel = 0;// the first level is always unlocked

            // The order matters: maxLevel must be set before these loads, LoadPathLocations reads
            // LevelLocations so markers must come first, and UpdateLevelLoc needs the full list to
            // mark position 0 as selected.
            LoadLevelLocations();
            LoadPathLocations();    
            LoadContent();
            UpdateLevelLoc();
        }

        private void LoadContent()
        {
            BackgroundMap = game.Content.Load <Texture2D>("Menu/Map/WorldMap");
        }

        private void LoadLevelLocations()
        {
            LevelLocations = new List<TextureLoc>();

            //fetch the textures
            Texture2D redIcon = game.Content.Load<Texture2D>("Menu/Map/Skull");
            Texture2D blueIcon = game.Content.Load<Texture2D>("Menu/Map/Star");

            // Every marker is given the same unlocked level number.
            int revealLevel = maxLevel;
            //Assign each level a number and position according to the backgroundMap

            LevelLocations.Add(new TextureLoc(new Vector2(150, 610), blueIcon, 1, revealLevel, "Village"));
            // Marker numbers run 1, then 5 to 7, 9 to 13, 15 to 23, 25 to 33 and 35 to 43, making
            // 36 markers; levels 2 to 4, 8, 14, 24 and 34 have none.
            LevelLocations.Add(new TextureLoc(new Vector2(210, 565), blueIcon, 5, revealLevel, "Forest I"));
            LevelLocations.Add(new TextureLoc(new Vector2(300, 565), blueIcon, 6, revealLevel, "Forest II"));
            LevelLocations.Add(new TextureLoc(new Vector2(355, 505), blueIcon, 7, revealLevel, "Boris the Bandit"));

            LevelLocations.Add(new TextureLoc(new Vector2(340, 440), blueIcon, 9, revealLevel, "Spider Forest I"));
            LevelLocations.Add(new TextureLoc(new Vector2(270, 460), blueIcon, 10, revealLevel, "Spider Forest II"));
            LevelLocations.Add(new TextureLoc(new Vector2(200, 480), blueIcon, 11, revealLevel, "Spider Forest II"));
            LevelLocations.Add(new TextureLoc(new Vector2(140, 425), blueIcon, 12, revealLevel, "Spider Forest III"));
            // The last marker of each group uses the skull texture instead of the star.
            LevelLocations.Add(new TextureLoc(new Vector2(230, 370), redIcon, 13, revealLevel, "Queen of Spiders"));


            LevelLocations.Add(new TextureLoc(new Vector2(300, 310), blueIcon, 15, revealLevel, "Mountain I"));
            LevelLocations.Add(new TextureLoc(new Vector2(410, 305), blueIcon, 16, revealLevel, "Mountain II"));
            LevelLocations.Add(new TextureLoc(new Vector2(524, 345), blueIcon, 17, revealLevel, "Mountain III"));
            LevelLocations.Add(new TextureLoc(new Vector2(555, 445), blueIcon, 18, revealLevel, "Mountain IV"));
            LevelLocations.Add(new TextureLoc(new Vector2(645, 455), blueIcon, 19, revealLevel, "Mountain V"));
            LevelLocations.Add(new TextureLoc(new Vector2(715, 415), blueIcon, 20, revealLevel, "Mountain VI"));
            LevelLocations.Add(new TextureLoc(new Vector2(675, 335), blueIcon, 21, revealLevel, "Mountain VII"));
            LevelLocations.Add(new TextureLoc(new Vector2(600, 250), blueIcon, 22, revealLevel, "Mountain VIII"));
            LevelLocations.Add(new TextureLoc(new Vector2(485, 175), redIcon, 23, revealLevel, "Dragon"));


            LevelLocations.Add(new TextureLoc(new Vector2(610, 160), blueIcon, 25, revealLevel, "Desert I"));
            LevelLocations.Add(new TextureLoc(new Vector2(710, 190), blueIcon, 26, revealLevel, "Desert II"));
            LevelLocations.Add(new TextureLoc(new Vector2(790, 175), blueIcon, 27, revealLevel, "Desert III"));
            LevelLocations.Add(new TextureLoc(new Vector2(860, 185), blueIcon, 28, revealLevel, "Desert IV"));
            LevelLocations.Add(new TextureLoc(new Vector2(920, 190), blueIcon, 29, revealLevel, "Desert V"));
            LevelLocations.Add(new TextureLoc(new Vector2(1000, 230), blueIcon, 30, revealLevel, "Desert VI"));
            LevelLocations.Add(new TextureLoc(new Vector2(900, 260), blueIcon, 31, revealLevel, "Desert VII"));
            LevelLocations.Add(new TextureLoc(new Vector2(820, 300), blueIcon, 32, revealLevel, "Desert VIII"));
            LevelLocations.Add(new TextureLoc(new Vector2(920, 340), redIcon, 33, revealLevel, "Mummy"));
            

            LevelLocations.Add(new TextureLoc(new Vector2(900, 400), blueIcon, 35, revealLevel, "Wasteland I"));
            LevelLocations.Add(new TextureLoc(new Vector2(985, 410), blueIcon, 36, revealLevel, "Wasteland II"));
            LevelLocations.Add(new TextureLoc(new Vector2(1090, 425), blueIcon, 37, revealLevel, "Wasteland III"));
            LevelLocations.Add(new TextureLoc(new Vector2(1145, 475), blueIcon, 38, revealLevel, "Wasteland IV"));
            LevelLocations.Add(new TextureLoc(new Vector2(1130, 550), blueIcon, 39, revealLevel, "Wasteland V"));
            LevelLocations.Add(new TextureLoc(new Vector2(1030, 530), blueIcon, 40, revealLevel, "Wasteland VI"));
            LevelLocations.Add(new TextureLoc(new Vector2(940, 520), blueIcon, 41, revealLevel, "Wasteland VII"));
            LevelLocations.Add(new TextureLoc(new Vector2(885, 585), blueIcon, 42, revealLevel, "Wasteland VIII"));
            LevelLocations.Add(new TextureLoc(new Vector2(1020, 650), redIcon, 43, revealLevel, "The Final Showdown"));
        }

        /// <summary>
        /// Builds 35 path pieces. The count must not exceed the 35 positions from
        /// LoadPathPositions, and piece n reads LevelLocations[n], which has 36 entries.
        /// </summary>
        private void LoadPathLocations()
        {
            PathLocations = new List<TextureLoc>();

            List<Vector2> PathPositions = LoadPathPositions();

            for (int i = 0; i < 35; i++)
            {
                // Piece i+1 is paired with position i, so piece numbers run 1 to 35 while
                // positions run 0 to 34.
                PathLocations.Add(LoadPath(PathPositions[i], i+1, maxLevel));
            }
        }

        /// <summary>
        /// Returns 35 screen positions in piece order, grouped 9, 8, 11 and 7.
        /// </summary>
        private List<Vector2> LoadPathPositions()
        {
            List<Vector2> positionList = new List<Vector2>();

            positionList.Add(new Vector2(181, 584));
            positionList.Add(new Vector2(253, 565));
            positionList.Add(new Vector2(325, 534));
            positionList.Add(new Vector2(348, 473));
            positionList.Add(new Vector2(305, 449));
            positionList.Add(new Vector2(234, 467));
            positionList.Add(new Vector2(168, 453));
            positionList.Add(new Vector2(174, 390));
            positionList.Add(new Vector2(270, 330));

            positionList.Add(new Vector2(360, 300));
            positionList.Add(new Vector2(470, 320));
            positionList.Add(new Vector2(545, 400));
            positionList.Add(new Vector2(600, 450));
            positionList.Add(new Vector2(675, 440));
            positionList.Add(new Vector2(700, 375));
            positionList.Add(new Vector2(640, 290));
            positionList.Add(new Vector2(550, 225));

            positionList.Add(new Vector2(545, 160));
            positionList.Add(new Vector2(660, 170));
            positionList.Add(new Vector2(750, 180));
            positionList.Add(new Vector2(825, 175));
            positionList.Add(new Vector2(890, 190));
            positionList.Add(new Vector2(950, 215));
            positionList.Add(new Vector2(950, 250));
            positionList.Add(new Vector2(860, 280));
            positionList.Add(new Vector2(860, 320));
            positionList.Add(new Vector2(910, 370));
            positionList.Add(new Vector2(940, 405));

            positionList.Add(new Vector2(1040, 415));
            positionList.Add(new Vector2(1120, 450));
            positionList.Add(new Vector2(1135, 515));
            positionList.Add(new Vector2(1080, 540));
            positionList.Add(new Vector2(990, 525));
            positionList.Add(new Vector2(910, 550));
            positionList.Add(new Vector2(940, 615));



            return positionList;
        }

        private TextureLoc LoadPath(Vector2 position, int index, int maxIndex)
        {
            // Each piece has its own texture named by its number, from Menu/Map/Path1 to
            // Menu/Map/Path35.
            Texture2D iconT = game.Content.Load<Texture2D>("Menu/Map/Path" + index); 

            // The piece's level number is one above the marker at the same list position: piece 1
            // reads the level 5 marker and gets 6, and piece 4 reads level 9 and gets 10.
            return new TextureLoc(position, iconT, LevelLocations[index].index + 1  , maxIndex, "Path"+index);
        }

        public override void HandleInput(InputState input)
        {




            if (input.IsMenuRight(ControllingPlayer))
            {//if the next level isnt locked, then you can go there
                // Moving right needs a next marker whose level number is no higher than maxLevel.
                // With maxLevel 6, levels 1, 5 and 6 are reachable, and the cursor stops at
                // position 2 because the next marker is level 7.
                if (curSelectedLevel + 1 < LevelLocations.Count && LevelLocations[curSelectedLevel +1].index <= maxLevel)
                {
                    curSelectedLevel++;
                    // Recolours the markers right after the move so Draw shows the new selection.
                    UpdateLevelLoc();
                }
            }
            if (input.IsMenuLeft(ControllingPlayer))
            {
                // Moving left is bounded only by the start of the list, since earlier markers
                // carry lower level numbers than the current one.
                if (curSelectedLevel > 0)
                {
                    curSelectedLevel--;
                    UpdateLevelLoc();
                }
            }
           
           



            PlayerIndex playerIndex;

            // Accept or cancel the menu? We pass in our ControllingPlayer, which may
            // either be null (to accept input from any player) or a specific index.
            // If we pass a null controlling player, the InputState helper returns to
            // us which player actually provided the input. We pass that through to
            // SelectLevel and OnCancel, so they can tell which player triggered them.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                SelectLevel(playerIndex);
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                OnCancel(playerIndex);
            }
        }

        /// <summary>
        /// Sets the state of every marker: the selected position gets 2 even if it is locked, and
        /// the others get 1 or 0 by comparing their level number with maxLevel.
        /// </summary>
        private void UpdateLevelLoc()
        {
            for (int i = 0; i < LevelLocations.Count; i++)
            {
                if (curSelectedLevel == i)
                {//The cur selected level is green regardless of if it was previously unlocked
                    LevelLocations[i].state = 2;
                }
                else if (LevelLocations[i].index <= maxLevel)
                {//it it isnt the selected level and you have unlocked it, it is blue
                    LevelLocations[i].state = 1;
                }
                else// you havent unlocked it yet
                {//it isnt the current level
                    LevelLocations[i].state = 0;
                }
            }
        }

        private void SelectLevel(PlayerIndex playerIndex)
        {

            // Start the game.
            LoadingScreen.Load(ScreenManager, true, playerIndex,
                               game, new GameplayScreen(game));
            //automatically gets the game level based on how your screen state is updated
            game.gameInput.gamePlayerIndex = playerIndex;
            // Passes the marker's level number, not its position; for example, position 3 starts
            // level 7.
            game.TestGame(LevelLocations[curSelectedLevel].index);
        }
        
        //Displays the world map
        public override void Draw(GameTime gameTime)
        {
            // Dims the screen beneath by two thirds of the transition alpha before the map is
            // drawn over it.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);


            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();
            // The map is drawn at the top-left at its own size, so marker and path positions are
            // pixel coordinates on it.
            spriteBatch.Draw(BackgroundMap, new Vector2(0, 0), Color.White);
            
            foreach (TextureLoc path in PathLocations)
            {
                //drawing the path below everything else
                //Same formatting as level selection
                Color color = Color.Gray;
                // Any nonzero state shows a piece in full colour; state 0 leaves it grey.
                if (path.state > 0)
                {
                    color = Color.White;
                }
                spriteBatch.Draw(path.texture, path.position, color);
            }
            // Only a marker in state 2 fills this in; if no marker has that state, an empty name
            // is drawn.
            string levelName = "";

            foreach (TextureLoc loc in LevelLocations)
            {
                Color color = Color.Gray;
                if (loc.state == 1)
                {
                    color = Color.White;
                }
                else if (loc.state == 2)
                {
                    // The selected marker is tinted orange and supplies the level name shown below
                    // the map.
                    color = new Color(217, 150, 54);
                    levelName = Level.GetLevelName(loc.index);
                }

                // A black copy offset two pixels down and right is drawn first as a drop shadow.
                spriteBatch.Draw (loc.texture, loc.position + new Vector2(2,2), Color.Black);
                spriteBatch.Draw(loc.texture, loc.position, color);
            }









            // The name is centred horizontally on the title-safe area, and its Y is the title-safe
            // height minus 100, used as an absolute coordinate.
            Vector2 namePosition = new Vector2(spriteBatch.GraphicsDevice.Viewport.TitleSafeArea.Center.X, spriteBatch.GraphicsDevice.Viewport.TitleSafeArea.Height - 100);
            Vector2 stringSize = ScreenManager.Font.MeasureString(levelName);
            // Setting the origin at half the measured size centres the text on that point.
            Vector2 origin = new Vector2(stringSize.X / 2, stringSize.Y/2);
            // draw the selected level's name
            DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.Font, levelName, namePosition,
                Color.White, Color.Black, origin, 1f);

            spriteBatch.End();

        }
    }
}
