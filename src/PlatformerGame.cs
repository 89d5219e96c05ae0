/*
 * Runs the platformer's game loop. The constructor registers services and the screen manager, and
 * LoadContent opens the splash screen. Update and Draw then drive the current level and HUD, with
 * gameState deciding whether gameplay input and level updates run. Every level change goes through
 * LoadLevel, which looks for a level text file and either builds a new Level, loading screen and
 * HUD or switches to GameOver. Progress lives in thisSaveGameData for the active slot; methods
 * that change it copy it into thisSaveGameList and set GameSaveRequested, and UpdateSaveGame does
 * the write once a storage device has been chosen.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;

namespace PlatformHack
{
    public class PlatformerGame : Microsoft.Xna.Framework.Game
    {
        public GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        //game things
        public ScreenManager screenManager;
        public GameState gameState;
        public Loader TextureLoader;
        public Random random;
        public GameInput gameInput;
        /// <summary>
        /// Update reads gameplay input only while this is at or below zero and the state is not
        /// Menu, and counts it down only outside Menu state.
        /// </summary>
        public TimeSpan MenuCloseTimer;
        public float MenuCloseTime = 0.1f;
        public GameAudio gameAudio;
        public GameOptions gameOption;
        /// <summary>
        /// Update skips all storage-device work until this becomes true.
        /// </summary>
        public bool CompletedSplashScreen = false;

        //games
        public Level currentLevel;
        public int levelIndex;
        public GameWorlds currentWorld;

        public SaveGameList thisSaveGameList;
        /// <summary>
        /// Slot number used for every GetSavedGameData and UpdateSavedGameData call in this class.
        /// </summary>
        public int SavedGameIndex = 0;
        public SaveGameData thisSaveGameData;
        public bool initFileRead = false;
        /// <summary>
        /// Asks UpdateSaveGame to write the save list. UpdateSaveGame also sets it while the
        /// storage selector is first shown, so the first completed selection performs a save.
        /// </summary>
        public bool GameSaveRequested = false;
        /// <summary>
        /// While true, UpdateSaveGame loads the list instead of saving, and the save branch waits
        /// until the load has finished.
        /// </summary>
        public bool GameLoadRequested = false;

        //Keyboard stuff
        IAsyncResult deviceResult;
        /// <summary>
        /// Cached result of EndShowSelector. Both the save and load branches fill it only if it is
        /// still null.
        /// </summary>
        StorageDevice device;
        /// <summary>
        /// Pending on-screen keyboard request; null means no request is in flight.
        /// </summary>
        IAsyncResult KeyboardResult;
        public bool KeyboardRequested = false;
        public bool newGameRequested = false;

        //standard game HUD
        public bool loadedGame = false;
        public GameHUD gameHUD;
        public SafeAreaOverlay safeArea;

        //rumble
        public Rumble rumble;

        //player name
        public string charName = null;
        /// <summary>
        /// Holds the name typed on the Guide keyboard. UpdateKeyboard replaces an empty entry with
        /// a default name.
        /// </summary>
        public string GameComment = "";

        public PlatformerGame()
        {
            // The back buffer size comes from GameConstants and is applied when the device is
            // created.
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = GameConstants.BackBufferWidth;
            graphics.PreferredBackBufferHeight = GameConstants.BackBufferHeight;
            Content.RootDirectory = "Content";

            // Create the Game Services/Components

            Components.Add(new GamerServicesComponent(this));

            // Create the screen manager component.
            screenManager = new ScreenManager(this);
            // The GamerServicesComponent added above is what lets the Guide keyboard, marketplace
            // and storage selector calls used later in this class work.
            Components.Add(screenManager);

            random = new Random();
            gameInput = new GameInput();
            gameOption = new GameOptions();

            //safe area
            safeArea = new SafeAreaOverlay(this);

            //make the game lists
            thisSaveGameList = new SaveGameList(true);
            thisSaveGameData = new SaveGameData();

            //audio stuff
            gameAudio = new GameAudio(Services, ref gameOption);

            //rumble things
            rumble = new Rumble();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            TextureLoader = new Loader(Content);

            // Runs after the sprite batch and texture loader exist, so the splash screen is pushed
            // once content can be loaded.
            StartGameMenu();
        }

        public void PurchaseGame()
        {
            // Acts only in trial mode. Any exception from the marketplace call is swallowed, so a
            // failed purchase attempt leaves the game running.
            if (Guide.IsTrialMode)
            {
                try
                {
                    Guide.ShowMarketplace(gameInput.gamePlayerIndex);
                }
                catch (Exception)
                {

                }
            }
        }

        public void StartGameMenu()
        {           
            gameState = GameState.Menu;
            screenManager.AddScreen(new SplashScreenLogo(this), null);  
        }

        /// <summary>
        /// Does not create the save here. It raises both flags so that UpdateKeyboard asks for a
        /// name, and Update builds a fresh level-1 save once KeyboardRequested drops back to false.
        /// </summary>
        public void startNewGame(int index)
        {
            SavedGameIndex = index;
            KeyboardRequested = true;
            newGameRequested = true;            
            gameState = GameState.Menu;           
        }

        public void continueGame(int index)
        {
            SavedGameIndex = index;
            thisSaveGameData = thisSaveGameList.GetSavedGameData(SavedGameIndex);
            gameState = GameState.Play;
            // Resumes at the slot's levelUnlocked, the highest level recorded for that save.
            levelIndex = thisSaveGameData.levelUnlocked;
            LoadLevel(levelIndex);
        }

        public void ChangeLevel(int level)
        {
            gameState = GameState.Play;
            levelIndex = level;
            LoadLevel(levelIndex);
        }

        public void TestGame(int level)
        {
            gameState = GameState.Play;
            // Builds a throwaway save with level 36 unlocked, buffed inventory, experience and
            // powers, and no bosses dead. It is not written to the save list here.
            thisSaveGameData = new SaveGameData(36, Inventory.LoadBuffedInventory(level), Experience.LoadBuffedXP(level), PlayerPowers.LoadBuffedPowers(), "Tester", false, false, false, false, false);
            levelIndex = level;
            LoadLevel(levelIndex);
        }

        public void quitGame()
        {
            // Clearing the level and HUD stops Update and Draw from touching them.
            gameState = GameState.Menu;
            currentLevel = null;
            gameHUD = null;         
        }

        public void GameOver()
        {
            gameState = GameState.GameOver;
            // Pushes the background, main menu and credits screens in that order, then switches to
            // menu music.
            screenManager.AddScreen(new BackgroundScreen(this), gameInput.gamePlayerIndex);
            screenManager.AddScreen(new MainMenuScreen(this), gameInput.gamePlayerIndex);
            screenManager.AddScreen(new CreditsMenuScreen(this), gameInput.gamePlayerIndex);
            gameAudio.playMusic(SongTypes.Menu);
        }

        public void LoadWorld(GameWorlds world)
        {
            currentWorld = world;
        }

        void LoadLevel(int levIndex)
        {
            // The world is set before the file check, so it changes even when the level turns out
            // not to exist.
            currentWorld = getGameWorld(levIndex);

            // For example, levIndex 3 gives "Content/Level/3.txt".
            string levelPath = String.Format("Level/{0}.txt", levIndex);

            levelPath = "Content/" + levelPath;

            // Find the path of the level file.
            bool levelFileFound;

            try
            {
                // The stream is opened and closed only to test whether the file exists; any
                // exception counts as missing.
                StreamReader test = new StreamReader(TitleContainer.OpenStream(levelPath));
                test.Close();
                levelFileFound = true;
            }
            catch 
            {                
                levelFileFound = false;
            }

            // A missing level file is how play ends after the last level: the state becomes
            // GameOver instead of loading anything.
            if (!levelFileFound)
            {
                //no more levels
                gameState = GameState.GameOver;
            }
            else
            {
                levelIndex = levIndex;

                //dispose any old levels
                if (currentLevel != null) currentLevel.Dispose();

                //make a new level
                currentLevel = new Level(Services, levelPath, levIndex, this);

                //level loading screen
                screenManager.AddScreen(new Loading2Screen(this), gameInput.gamePlayerIndex);               

                //add new Hud
                gameHUD = new GameHUD(currentLevel, GraphicsDevice.Viewport.TitleSafeArea);
            }
        }

        GameWorlds getGameWorld(int level)
        {
            // Maps level numbers to worlds: 1 is Village1, 2 is Village2, 3 to 8 Forest1, 9 to 14
            // Forest2, 15 to 24 Mountain, 25 to 34 Desert, and 35 or higher Wasteland. Zero and
            // negative numbers fall into Forest1 because they are below 9.
            if (level == 1)
                return GameWorlds.Village1;
            else if (level == 2) 
                return GameWorlds.Village2;
            else if (level< 9)
                return GameWorlds.Forest1;
            else if (level < 15)
                return GameWorlds.Forest2;
            else if (level < 25)
                return GameWorlds.Mountain;
            else if (level < 35)
                return GameWorlds.Desert;
            else
                return GameWorlds.Wasteland;
        }

        /// <summary>
        /// kill the boss
        /// </summary>
        public void KillBoss(BossType type)
        {
            switch (type)
            {
                case BossType.Bandit:
                    // Beating the Bandit also grants the gun.
                    thisSaveGameData.playerInventory.Gun = true;
                    thisSaveGameData.BanditDead = true;
                    break;
                case BossType.Spider:
                    thisSaveGameData.SpiderDead = true;
                    break;
                case BossType.Dragon:
                    thisSaveGameData.DragonDead = true;
                    break;
                case BossType.Mummy:
                    thisSaveGameData.MummyDead = true;
                    break;
                case BossType.Robot:
                    thisSaveGameData.RobotDead = true;
                    break;                
            }

            // Runs for every type, including ones without a case, so the slot is always stored and
            // a save is requested.
            thisSaveGameList.UpdateSavedGameData(SavedGameIndex, thisSaveGameData);
            GameSaveRequested = true;
        }

        /// <summary>
        /// exit the level
        /// </summary>
        public void ExitLevel(int level)
        {  
            //keep the highest unlocked level
            int highestLevel;

            // Keeps the larger of the two values. With levelUnlocked 5, exiting with level 3 keeps
            // 5, while level 7 raises it to 7.
            if (level < thisSaveGameData.levelUnlocked)
            {
                highestLevel = thisSaveGameData.levelUnlocked;
            }
            else
            {
                highestLevel = level;
            }

            //save the data
            thisSaveGameData = new SaveGameData(highestLevel, currentLevel.player.playerInventory, currentLevel.player.playerExperience, currentLevel.player.playerPowers, thisSaveGameData.charName, thisSaveGameData.BanditDead, thisSaveGameData.SpiderDead, thisSaveGameData.DragonDead, thisSaveGameData.MummyDead, thisSaveGameData.RobotDead);
            thisSaveGameList.UpdateSavedGameData(SavedGameIndex, thisSaveGameData);
            GameSaveRequested = true;

            //display the popup
            DisplayFadePopup("Stage Complete!", 2f);
            gameAudio.playSound("ExitLevel");

            // The argument is also the level loaded next, so callers pass the destination level.
            LoadLevel(level);
        }

        public void DisplayScriptPopup(ScriptTrigger script)
        {
            screenManager.AddScreen(new ScriptWindowScreen(script.message, script.leftPic, script.rightPic, this, script.nextLvl), gameInput.gamePlayerIndex);
            // Switching to Menu stops gameplay input and level updates in Update while the popup
            // is open.
            gameState = GameState.Menu;
        }

        public void DisplayPopup(string message)
        {
            screenManager.AddScreen(new PopupWindow(message, this), gameInput.gamePlayerIndex);
            gameState = GameState.Menu;
        }

        public void DisplayFadePopup(string message, float seconds)
        {
            // Unlike the other popups, this leaves gameState alone, so the level keeps running
            // under the fading message.
            screenManager.AddScreen(new FadePopupWindow(message, seconds, this), gameInput.gamePlayerIndex);
        }

        public void DisplayMapPopup()
        {
            gameState = GameState.Menu;
            screenManager.AddScreen(new MapMenu(this), gameInput.gamePlayerIndex);
        }

        public void DisplayLevelCompletePopup(int levelIndex)
        {
            gameState = GameState.Menu;
            screenManager.AddScreen(new LevelCompleteScreen(this, "Level Complete", "Good Job " + thisSaveGameData.charName + "!", levelIndex), gameInput.gamePlayerIndex);
        }

        public void DisplayEndGamePopup(int levelIndex, bool kissHer)
        {
            gameState = GameState.Menu;
            if (kissHer)
            {
                screenManager.AddScreen(new LevelCompleteScreen(this, "The End", thisSaveGameData.charName + " the Romantic!", levelIndex), gameInput.gamePlayerIndex);                
            }
            else
            {
                screenManager.AddScreen(new LevelCompleteScreen(this, "The End", thisSaveGameData.charName + " the Avenger!", levelIndex), gameInput.gamePlayerIndex);
            }    
         }

        protected override void Update(GameTime gameTime)
        {
            // Input is polled only in non-menu states, and only after MenuCloseTimer has run out.
            if (MenuCloseTimer <= TimeSpan.Zero && gameState != GameState.Menu)
            {
                gameInput.getInput(gameTime);
            }

            if (gameState != GameState.Menu)
            {
                MenuCloseTimer -= gameTime.ElapsedGameTime;
            }
            //update rumble
            rumble.Update((float)gameTime.ElapsedGameTime.TotalSeconds, gameInput.gamePlayerIndex);      

            // Polled every frame regardless of state, so a pending name request can finish while
            // menus are open.
            UpdateKeyboard(gameTime);

            //save file stuff
            if (CompletedSplashScreen)
            {
                UpdateSaveGame(gameTime);
            }

          
            // Completes a new game only after the keyboard request has ended. It stores a fresh
            // level-1 save in the chosen slot, requests a write, and loads level 1.
            if (newGameRequested && !KeyboardRequested)
            {
                if (charName != "")
                {
                    levelIndex = 1;
                    thisSaveGameData = new SaveGameData(levelIndex, new Inventory(), new Experience(), new PlayerPowers(), charName, false, false, false, false, false);
                    thisSaveGameList.UpdateSavedGameData(SavedGameIndex, thisSaveGameData);
                    GameSaveRequested = true;
                    newGameRequested = false;
                    gameState = GameState.Play;
                    LoadLevel(levelIndex);
                }
            }

            if (gameState == GameState.Play)
            {
                if (currentLevel != null)
                {
                    if (gameInput.JumpButton.isPressed)
                    {
                        // Respawn: pressing jump after the player has died and the death timer has
                        // dropped below zero adds the played seconds to experience, saves, and
                        // reloads the same level. The reloaded level is then updated in the same
                        // frame.
                        if (!currentLevel.player.IsAlive && currentLevel.player.DeathTimer < TimeSpan.Zero)
                        {
                            thisSaveGameData.playerExperience.incrementTimePlayed(currentLevel.playedSeconds);
                            thisSaveGameList.UpdateSavedGameData(SavedGameIndex, thisSaveGameData);
                            GameSaveRequested = true;
                            LoadLevel(levelIndex);
                        }
                    }

                    currentLevel.Update(gameTime);
                }

                if (gameHUD != null)
                {
                    gameHUD.Update();
                }
            }
            else if (gameState == GameState.GameOver)
            {
                
            }    
            
            base.Update(gameTime);
        }

        /// <summary>
        /// keyboard input for name screen
        /// </summary>
        void UpdateKeyboard(GameTime gameTime)
        {
            // make sure we need the keyboard
            if (KeyboardRequested)
            {
                // if we haven't requested input or finished getting input, start the request
                if (KeyboardResult == null && !Guide.IsVisible)
                {
                    string titleText = "Name";
                    string descriptionText = "Pick a name for your character";
                    string initialText = "";

                    // Starts the asynchronous keyboard only when no request is pending and the
                    // Guide is hidden; later frames wait for IsCompleted.
                    KeyboardResult = Guide.BeginShowKeyboardInput(gameInput.gamePlayerIndex, titleText, descriptionText,
                        initialText, null, null);
                }
                // if we've got a request that has completed, grab the results, reset
                else if (KeyboardResult != null && KeyboardResult.IsCompleted)
                {
                    // store the name
                    charName = DrawPrimitives.CleanString(Guide.EndShowKeyboardInput(KeyboardResult));
                                      
                    // use a default name when none was given
                    if (charName == "")
                    {
                        // PlayerIndex prints as its enum name, so player one gets "PlayerOne".
                        charName = "Player" + gameInput.gamePlayerIndex;
                    }

                    // reset guide stuff
                    KeyboardResult = null;
                    // Clearing this flag is what lets Update finish the new game.
                    KeyboardRequested = false;
                   
                }
            }
        }

        /// <summary>
        /// Shows the storage selector once, then on each frame after it completes carries out
        /// pending save or load requests. Any exception drops both requests.
        /// </summary>
        void UpdateSaveGame(GameTime gameTime)
        {
            
            if (deviceResult == null)
            {
                initFileRead = false;
                
                if (!Guide.IsVisible && !GameSaveRequested)
                {                              
                    try
                    {
                        // Setting this before the selector opens stops a second selector from
                        // being started, and makes the first completed selection write the save
                        // list.
                        GameSaveRequested = true;                        
                        deviceResult = StorageDevice.BeginShowSelector(gameInput.gamePlayerIndex, null, null);                        
                    }
                    catch
                    {
                        deviceResult = null;
                        GameSaveRequested = false;                        
                    }
                }
            }

            //check for saving to the storage device
            try
            {
                if (deviceResult != null && deviceResult.IsCompleted)
                {
                    if (GameSaveRequested)
                    {
                        //grab the storage device
                        if (device == null)
                        {
                            device = StorageDevice.EndShowSelector(deviceResult);
                        }

                        if (device != null && device.IsConnected)
                        {                            
                            //save...  make sure the file was read first                            
                            if (!GameLoadRequested)
                            {
                                // Raises the stored unlocked level to the current level before
                                // writing, if the current one is higher.
                                if (levelIndex > thisSaveGameData.levelUnlocked)
                                {
                                    thisSaveGameData.levelUnlocked = levelIndex;
                                }

                                SaveGame.SaveGameToMemory(device, thisSaveGameList);
                            }
                        }

                        // Cleared even when no connected device was found, so the request is
                        // dropped rather than retried.
                        GameSaveRequested = false;
                    }

                    if (GameLoadRequested)
                    {
                        //grab the storage device
                        if (device == null)
                        {
                            device = StorageDevice.EndShowSelector(deviceResult);
                        }

                        if (device != null && device.IsConnected)
                        {  
                            //load
                            thisSaveGameList = SaveGame.LoadGameFromMemory(device);
                            // The active slot is reread from the freshly loaded list.
                            thisSaveGameData = thisSaveGameList.GetSavedGameData(SavedGameIndex);

                            // Marks that the loaded slot has progress beyond the first level.
                            if (thisSaveGameData.levelUnlocked > 1)
                            {
                                loadedGame = true;
                            }                           
                        }

                        GameLoadRequested = false;
                    }
                }
            }
            catch (Exception)
            {
                // A failed save or load is not retried unless something requests it again.
                GameLoadRequested = false;
                GameSaveRequested = false;
            }                      
        }

        protected override void Draw(GameTime gameTime)
        {
            // The level is drawn first and the HUD over it. base.Draw then draws the registered
            // components after both.
            graphics.GraphicsDevice.Clear(Color.Black);

            if (currentLevel != null)
            {
                currentLevel.Draw(gameTime, spriteBatch);
            }

            if (gameHUD != null)
            {
                gameHUD.Draw(gameTime, spriteBatch);
            }

            base.Draw(gameTime);
        }
    }
}
