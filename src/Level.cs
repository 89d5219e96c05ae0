/*
 * Loads one level from a text map in which each character becomes a tile and, for most characters,
 * also a game object such as the player's start, an enemy, trap, key, chest, exit, boss or script
 * trigger. The current world chooses the music, the background layers, the tile and platform
 * textures and which enemy each letter spawns. Each frame, Update moves the player, checks exits
 * and scripts, then updates every object list in a fixed order, and Draw scrolls the camera and
 * renders the background, the world and the particles. Spawned objects call back into the level
 * through the spawn and Despawn methods, which add to or remove from the shared lists. isOnScreen
 * reads the view size that ScrollCamera records during Draw, so collision culling in Update uses
 * the camera from the last drawn frame.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using System.Linq;

namespace PlatformHack
{
    /// <summary>
    /// Owns a ContentManager, so every texture loaded through Content here is released by Dispose.
    /// </summary>
    public class Level : IDisposable
    {
        public PlatformerGame game;

        /// <summary>
        /// Indexed [column, row]: GetLength(0) is Width and GetLength(1) is Height, both counted in
        /// tiles.
        /// </summary>
        public Tile[,] tiles;
        private List<Layer> layers;

        /// <summary>
        /// Pixel coordinates of the view's top-left corner in the world, clamped by ScrollCamera or
        /// MoveCamera and turned into a translation matrix in Draw.
        /// </summary>
        private float cameraPosition;
        private float cameraPositionYAxis;

        /// <summary>
        /// Set only in ScrollCamera's margin branch and zero until then, so before the first Draw
        /// isOnScreen accepts no rectangle with positive width or height.
        /// </summary>
        private int viewHeight;
        private int viewWidth;

        public Player player;
        public DefendPower playerDefendPower;
        public AttackPower playerAttackPower;
        public MeleeWeapon meleeWep;

        ContentManager content;

        /// <summary>
        /// Player and enemy projectiles are kept apart so each side is tested only against its own
        /// targets, and DespawnBullet and DespawnThrown need the isPlayer flag to find the right
        /// list.
        /// </summary>
        List<Bullet> playerBullets = new List<Bullet>();
        List<Thrown> playerThrown = new List<Thrown>();
        /// <summary>
        /// Each exit holds a pixel point and a target level index; Update calls ExitLevel while the
        /// player's rectangle contains that point.
        /// </summary>
        public List<ExitTile> exitTiles;

        /// <summary>
        /// Hazard beams that Update tests against the player; the player's own beams live inside
        /// playerAttackPower.
        /// </summary>
        List<ParticleBeam> particleBeams = new List<ParticleBeam>();
        
        List<EnvironmentEffect> effects = new List<EnvironmentEffect>();
        /// <summary>
        /// Tile coordinates of exits and chests read from the map, searched by checkSpecialTile;
        /// exits added by spawnLevelExitNearPlayer are not recorded here.
        /// </summary>
        public List<SpecialTile> specialTiles = new List<SpecialTile>();

        List<Bullet> enemyBullets = new List<Bullet>();
        List<Thrown> enemyThrown = new List<Thrown>();
        List<Enemy> enemies;
        List<Nest> nestList = new List<Nest>();
        List<Key> keyList = new List<Key>();
        public List<Trap> trapList = new List<Trap>();
        public List<Orb> orbList = new List<Orb>();
        public List<Chest> chestList = new List<Chest>();

        /// <summary>
        /// Null unless a 'B' tile appeared in a world that has a boss; every boss check in Update
        /// and Draw tests for null first.
        /// </summary>
        public Boss boss;
        /// <summary>
        /// Written by UpdateBoss every frame while a boss exists, and by UpdateEnemies while a
        /// MiniBoss is on screen.
        /// </summary>
        public bool bossFight = false;
        public int bossPercent = 100;

        public List<ScriptTrigger> scripts = new List<ScriptTrigger>();

        public GameParticleSystem Particles;
        /// <summary>
        /// Separate from game.random; used for hint choice and the random firework and skull
        /// positions of the ending.
        /// </summary>
        public Random r = new Random();
        /// <summary>
        /// Grows only during normal play frames, not during the ending, and is added to the
        /// player's experience by ExitLevel.
        /// </summary>
        public float playedSeconds;
        public String Comment = "";
        
        public ContentManager Content
        {
            get { return content; }
        }

        /// <summary>
        /// Counts down from four seconds once an ending starts; at zero or below Update shows the
        /// end-game popup.
        /// </summary>
        public TimeSpan EndGameTimer;
        /// <summary>
        /// When true, Update runs only the ending effects and particles; isKissEnding picks hearts
        /// and fireworks or swords and skulls.
        /// </summary>
        public bool isEndGame = false;
        public bool isKissEnding = true;
        public bool showedHint = false;
        
        /// <summary>
        /// Update and Draw do nothing while this is true, and the constructor sets it before
        /// loading.
        /// </summary>
        public bool isLoading;

        /// <summary>
        /// The order is required: exitTiles and enemies must exist before LoadTiles fills them,
        /// Content must exist for textures, and LoadLayers sizes its layers from the tiles array.
        /// </summary>
        public Level(IServiceProvider serviceProvider, string path, int levelIndex, PlatformerGame platformerGame)
        {
            isLoading = true;
            game = platformerGame;

            content = new ContentManager(serviceProvider, "Content");
            // The world song starts first, so boss, miniboss and script tiles met during LoadTiles
            // can switch the music and the last such call wins.
            game.gameAudio.playMusic(GetSongFromWorld());
            exitTiles = new List<ExitTile>();
            enemies = new List<Enemy>();

            LoadTiles(path);
            layers = new List<Layer>();
            LoadLayers();

            Particles = new GameParticleSystem(this);
            playedSeconds = 0;
        }

        public void Dispose()
        {
            // Unloads every asset that this level's ContentManager loaded; the level should not
            // draw after this.
            Content.Unload();
        }
        /// <summary>
        /// Maps the current world to its song; any world not listed plays the menu song.
        /// </summary>
        private SongTypes GetSongFromWorld()
        {
            switch (game.currentWorld)
            {
                case GameWorlds.Village1:
                    return SongTypes.Village1;
                case GameWorlds.Village2:
                    return SongTypes.Village2;
                case GameWorlds.Forest1:
                    return SongTypes.Forest1;
                case GameWorlds.Forest2:
                    return SongTypes.Forest2;
                case GameWorlds.Mountain:
                    return SongTypes.Mountain;
                case GameWorlds.Desert:
                    return SongTypes.Desert;
                case GameWorlds.Wasteland:
                    return SongTypes.Wasteland;
                default:
                    return SongTypes.Menu;
            }
        }
        /// <summary>
        /// Village worlds get a single layer, and the other worlds get a cloud layer with value 1
        /// followed by a scenery layer with value 4. Forest1 reads from the Forest2 folder and
        /// Forest2 from Forest3. A world not listed gets no layers, and Draw then draws no
        /// background.
        /// </summary>
        private void LoadLayers()
        {
            String pre;

            if (game.currentWorld == GameWorlds.Village1)
            {
                pre = "Background\\Village1\\";
                layers.Add(new Layer(content, pre + "Village", 1, tiles.GetLength(0) * Tile.Height, tiles.GetLength(1) * Tile.Width));
            }
            else if (game.currentWorld == GameWorlds.Village2)
            {
                pre = "Background\\Village2\\";
                layers.Add(new Layer(content, pre + "Village", 1, tiles.GetLength(0) * Tile.Height, tiles.GetLength(1) * Tile.Width));
            }
            else if (game.currentWorld == GameWorlds.Forest1)
            {
                pre = "Background\\Forest2\\";
                layers.Add(new Layer(content, pre + "Cloud", 1, tiles.GetLength(0) * Tile.Height, tiles.GetLength(1) * Tile.Width));
                layers.Add(new Layer(content, pre + "Forest", 4, tiles.GetLength(0) * Tile.Height, tiles.GetLength(1) * Tile.Width));
            }
            else if (game.currentWorld == GameWorlds.Forest2)
            {
                pre = "Background\\Forest3\\";
                layers.Add(new Layer(content, pre + "Cloud", 1, tiles.GetLength(0) * Tile.Height, tiles.GetLength(1) * Tile.Width));
                layers.Add(new Layer(content, pre + "Forest", 4, tiles.GetLength(0) * Tile.Height, tiles.GetLength(1) * Tile.Width));
            }
            else if (game.currentWorld == GameWorlds.Mountain)
            {
                pre = "Background\\Mountain\\";
                layers.Add(new Layer(content, pre + "Cloud", 1, tiles.GetLength(0) * Tile.Height, tiles.GetLength(1) * Tile.Width));
                layers.Add(new Layer(content, pre + "Mountain", 4, tiles.GetLength(0) * Tile.Height, tiles.GetLength(1) * Tile.Width));
            }
            else if (game.currentWorld == GameWorlds.Desert)
            {
                pre = "Background\\Desert\\";
                layers.Add(new Layer(content, pre + "Cloud", 1, tiles.GetLength(0) * Tile.Height, tiles.GetLength(1) * Tile.Width));
                layers.Add(new Layer(content, pre + "Desert", 4, tiles.GetLength(0) * Tile.Height, tiles.GetLength(1) * Tile.Width));
            }
            else if (game.currentWorld == GameWorlds.Wasteland)
            {
                pre = "Background\\Wasteland\\";
                layers.Add(new Layer(content, pre + "Cloud", 1, tiles.GetLength(0) * Tile.Height, tiles.GetLength(1) * Tile.Width));
                layers.Add(new Layer(content, pre + "Waste", 4, tiles.GetLength(0) * Tile.Height, tiles.GetLength(1) * Tile.Width));
            }
        }

        /// <summary>
        /// Reads the map in two passes: the first turns every character into a tile and its
        /// objects, and the second picks textures for impassable tiles, which needs every neighbour
        /// to exist already.
        /// </summary>
        private void LoadTiles(string path)
        {
            int width;
            List<String> lines = new List<String>();

            using (StreamReader reader = new StreamReader(TitleContainer.OpenStream(path)))
            {
                // Read level into array.
                String line = reader.ReadLine();
                // The first line fixes the width; an empty file makes ReadLine return null here
                // and throws before any check.
                width = line.Length;
                while (line != null)
                {
                    lines.Add(line);
                    if (line.Length != width)
                        throw new Exception(String.Format("The length of line {0} is different from all preceeding lines.", lines.Count));
                    line = reader.ReadLine();
                }
            }

            // Rows are parsed top to bottom and left to right within a row, so objects enter their
            // lists in reading order; 'b' tiles rely on this because they may read the player.
            tiles = new Tile[width, lines.Count];
            for (int y = 0; y < Height; ++y)
            {
                for (int x = 0; x < Width; ++x)
                {
                    char tileType = lines[y][x];
                    tiles[x, y] = LoadTile(tileType, x, y);
                }
            }

            // LoadStartTile rejects a second 'P', and this check rejects a map with none, so every
            // loaded level has exactly one player.
            if (player == null)
                throw new NotSupportedException("A level must have a starting point.");

            // Folder for the auto-tiled block textures; village worlds and any world not listed
            // use the Wasteland set.
            String blockType;
            if (game.currentWorld == GameWorlds.Forest1) blockType = "Tiles/Forest1/";
            else if (game.currentWorld == GameWorlds.Forest2) blockType = "Tiles/Forest2/";
            else if (game.currentWorld == GameWorlds.Mountain) blockType = "Tiles/Mountain/";
            else if (game.currentWorld == GameWorlds.Desert) blockType = "Tiles/Desert/";
            else blockType = "Tiles/Wasteland/";

            // Every impassable tile, including '#', '~', doors and fire-trap tiles, has its
            // texture replaced by the variant Tile.getTileSetType picks from the whole grid at
            // that cell.
            for (int y = 0; y < Height; ++y)
                for (int x = 0; x < Width; ++x)
                    if (tiles[x, y].Collision == TileCollision.Impassable)
                        tiles[x, y].Texture = Content.Load<Texture2D>(blockType + Tile.getTileSetType(tiles, x, y).ToString());
        }

        /// <summary>
        /// Returns the tile for one map character and registers any object it stands for; an
        /// unknown character throws with its column and row.
        /// </summary>
        private Tile LoadTile(char tileType, int x, int y)
        {
            switch (tileType)
            {
                // blank space
                case '.':
                    return new Tile(null, TileCollision.Passable);

                // Exit
                case 'X':
                    // 'X' always leads to the next level in sequence, while the digits below lead
                    // to a fixed level number.
                    return LoadExitTile(game.levelIndex + 1, x, y);

                // Floating platform
                case '-':
                    return LoadPlatformTile();

                // Enemy
                case 'A':
                // The same letter means a different enemy in each world; a letter with no case for
                // the current world leaves only an empty passable tile.
                case 'C':
                case 'G':
                case 'O':
                case 'R':
                case 'a':
                case 'b':
                case 'c':
                case 'r':
                    return LoadEnemyTile(x, y, tileType);

                case 'F':
                    return LoadFlyingEnemyTile(x, y);

                case 'N':
                    return LoadNest(x, y);
                
                // Doors
                case 'D':
                case 'K':
                case 'Q':
                    return LoadDoorTile(x, y, tileType);

                // Keys
                case 'd':
                case 'k':
                case 'q':
                    return LoadKeyTile(x, y, tileType);

                // Traps
                case 'T':
                case 't':
                    return LoadBlockTrap(x,y);

                case 'f':
                    return LoadFireTrap(x, y);

                case '%':
                    return LoadSpinTrap(x, y);

                // Player
                case 'P':
                    return LoadStartTile(x, y);

                // Barrier
                case '#':
                    // With a variation count of 1 the index is always 0, so this loads "BlockA0",
                    // which the second pass of LoadTiles then replaces because the tile is
                    // impassable.
                    return LoadVarietyTile("BlockA", 1, TileCollision.Impassable);

                // invisible barrier
                case '~':
                    return LoadTile("BlockInvis", TileCollision.Impassable);

                // Script trigger
                case 'S':
                    return LoadScriptTriggerTile(x, y);

                //Exits
                case '1':
                    // The digit becomes the target level number, so '3' makes an exit to level 3;
                    // only 1 to 9 can be written this way.
                    return LoadExitTile(Int32.Parse(tileType.ToString()), x, y);
                case '2':
                    return LoadExitTile(Int32.Parse(tileType.ToString()), x, y);
                case '3':
                    return LoadExitTile(Int32.Parse(tileType.ToString()), x, y);
                case '4':
                    return LoadExitTile(Int32.Parse(tileType.ToString()), x, y);
                case '5':
                    return LoadExitTile(Int32.Parse(tileType.ToString()), x, y);
                case '6':
                    return LoadExitTile(Int32.Parse(tileType.ToString()), x, y);
                case '7':
                    return LoadExitTile(Int32.Parse(tileType.ToString()), x, y);
                case '8':
                    return LoadExitTile(Int32.Parse(tileType.ToString()), x, y);
                case '9':
                    return LoadExitTile(Int32.Parse(tileType.ToString()), x, y);

                //chest
                case 's':
                    // 's', 'g' and '$' all make chests and differ only in the item they hold.
                    return LoadChestTile(x, y, ItemTypes.SwordPowerup);
                case 'g':
                    return LoadChestTile(x, y, ItemTypes.GunPowerup);

                //boss
                case 'B':
                    return LoadBoss(x, y);

                //treasure chest
                case '$':
                    return LoadChestTile(x, y, ItemTypes.Treasure);

                //environment effect
                case 'E':
                    return LoadEffect(x, y);

                default:
                    throw new NotSupportedException(String.Format("Unsupported tile type character '{0}' at position {1}, {2}.", tileType, x, y));
            }
        }

        /// <summary>
        /// Platform tiles use TileCollision.Platform; village worlds fall through to the Wasteland
        /// platform texture.
        /// </summary>
        private Tile LoadPlatformTile()
        {
            switch (game.currentWorld)
            {
                case GameWorlds.Forest1:
                    return new Tile(Content.Load<Texture2D>("Tiles/Forest1/Platform"), TileCollision.Platform);
                case GameWorlds.Forest2:
                    return new Tile(Content.Load<Texture2D>("Tiles/Forest2/Platform"), TileCollision.Platform);
                case GameWorlds.Mountain:
                    return new Tile(Content.Load<Texture2D>("Tiles/Mountain/Platform"), TileCollision.Platform);
                case GameWorlds.Desert:
                    return new Tile(Content.Load<Texture2D>("Tiles/Desert/Platform"), TileCollision.Platform);
                case GameWorlds.Wasteland:
                    return new Tile(Content.Load<Texture2D>("Tiles/Wasteland/Platform"), TileCollision.Platform);
                default:
                    return new Tile(Content.Load<Texture2D>("Tiles/Wasteland/Platform"), TileCollision.Platform);
 
            }


        }

        private Tile LoadTile(string name, TileCollision collision)
        {
            return new Tile(Content.Load<Texture2D>("Tiles/" + name), collision);
        }

        /// <summary>
        /// Picks a random suffix from 0 to variationCount - 1 and appends it to the base name
        /// before loading.
        /// </summary>
        private Tile LoadVarietyTile(string baseName, int variationCount, TileCollision collision)
        {
            int index = game.random.Next(variationCount);
            return LoadTile(baseName + index, collision);
        }

        /// <summary>
        /// The player is built from the saved inventory, experience and powers, so progress carries
        /// from one level to the next.
        /// </summary>
        private Tile LoadStartTile(int x, int y)
        {
            if (player != null)
                throw new NotSupportedException("A level may only have one starting point.");

            // Bottom-centre anchoring puts the player's feet on the cell floor: cell (2, 3) gives
            // x = 2.5 tiles and y = 4 tiles in pixels.
            Vector2 pos = RectangleExtensions.GetBottomCenter(GetBounds(x, y));
            player = new Player(this, pos, game.TextureLoader.PlayerTextures, game.thisSaveGameData.playerInventory, game.thisSaveGameData.playerExperience, game.thisSaveGameData.playerPowers);

            return new Tile(null, TileCollision.Passable);
        }
        
        /// <summary>
        /// The exit point is the cell centre in pixels; the cell is also recorded as an Exit
        /// special tile so checkSpecialTile can find it.
        /// </summary>
        private Tile LoadExitTile(int levelIndex, int x, int y)
        {
            ExitTile e = new ExitTile();
            e.exitPoint = GetBounds(x, y).Center;
            e.levelIndex = levelIndex;
            e.texture = Content.Load<Texture2D>("Tiles/Exit");
            exitTiles.Add(e);
            specialTiles.Add(new SpecialTile(x, y, SpecialTileType.Exit));
            return new Tile(null, TileCollision.Passable);
        }
        
        private Tile LoadEnemyTile(int x, int y, char c)
        {
            LoadWorldEnemy(x, y, c);
            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Enemies stand on the floor of their cell. The letter is looked up per world and the
        /// loader key decides the enemy, so 'A' is "JumpingSpider" in the forest worlds but
        /// "GoblinThrow" on the mountain.
        /// </summary>
        private void LoadWorldEnemy(int x, int y, char c)
        {
            Vector2 pos = RectangleExtensions.GetBottomCenter(GetBounds(x, y));

            if (game.currentWorld == GameWorlds.Village1 || game.currentWorld == GameWorlds.Village2)
            {
                switch (c)
                {
                    //old man
                    case 'O': enemies.Add(new Enemy(this, pos, EnemyLoader.getEnemy("OldMan")));
                        break;
                    case 'G': enemies.Add(new Enemy(this, pos, EnemyLoader.getEnemy("Girl")));
                        break;
                }
            }
            else if (game.currentWorld == GameWorlds.Forest1 || game.currentWorld == GameWorlds.Forest2)
            {
                switch (c)
                {
                    //small spider
                    case 'A': enemies.Add(new Enemy(this, pos, EnemyLoader.getEnemy("JumpingSpider")));
                        break;
                    //knife bandit
                    case 'C': enemies.Add(new Enemy(this, pos, EnemyLoader.getEnemy("BanditSlash")));
                        break;
                    case 'a': enemies.Add(new Enemy(this, pos, EnemyLoader.getEnemy("Spider")));
                        break;
                    case 'c': enemies.Add(new Enemy(this, pos, EnemyLoader.getEnemy("BanditThrow")));
                        break;
                    //girl captured
                    case 'G': enemies.Add(new Enemy(this, pos, EnemyLoader.getEnemy("Girl")));
                        break;
                    //boris
                    case 'b':
                        // Once the save data marks the bandit dead, this tile makes an exit to the
                        // next level beside the player instead; that reads player.Position, so 'P'
                        // must come earlier in reading order.
                        if (!game.thisSaveGameData.BanditDead)
                        {
                            game.gameAudio.playMusic(SongTypes.Boss);
                            enemies.Add(new MiniBoss(this, pos, EnemyLoader.getEnemy("MiniBoss")));
                        }
                        else { spawnLevelExitNearPlayer(game.levelIndex + 1); }
                        break;
                    //old man
                    case 'O': enemies.Add(new Enemy(this, pos, EnemyLoader.getEnemy("OldMan")));
                        break;
                }
            }
            else if (game.currentWorld == GameWorlds.Mountain)
            {
                switch (c)
                {
                    case 'A': enemies.Add(new Enemy(this, pos, EnemyLoader.getEnemy("GoblinThrow")));
                        break;
                    case 'C': enemies.Add(new Enemy(this, pos, EnemyLoader.getEnemy("FireDragon")));
                        break;
                    case 'a': enemies.Add(new Enemy(this, pos, EnemyLoader.getEnemy("Goblin")));
                        break;
                    case 'c': enemies.Add(new Enemy(this, pos, EnemyLoader.getEnemy("Dragon")));
                        break;
                    //girl captured
                    case 'G': enemies.Add(new Enemy(this, pos, EnemyLoader.getEnemy("Girl")));
                        break;
                    //old man
                    case 'O': enemies.Add(new Enemy(this, pos, EnemyLoader.getEnemy("OldMan")));
                        break;
                }

            }
            else if (game.currentWorld == GameWorlds.Desert)
            {
                switch (c)
                {
                    case 'A': enemies.Add(new Enemy(this, pos, EnemyLoader.getEnemy("Dervish")));
                        break;
                    case 'C': enemies.Add(new Enemy(this, pos, EnemyLoader.getEnemy("Scorpion")));
                        break;
                    case 'a': enemies.Add(new Enemy(this, pos, EnemyLoader.getEnemy("DervishMage")));
                        break;
                    case 'c': enemies.Add(new Enemy(this, pos, EnemyLoader.getEnemy("ScorpionRanged")));
                        break;
                    //girl captured
                    case 'G': enemies.Add(new Enemy(this, pos, EnemyLoader.getEnemy("Girl")));
                        break;
                    //old man
                    case 'O': enemies.Add(new Enemy(this, pos, EnemyLoader.getEnemy("OldMan")));
                        break;
                }
            }
            else if (game.currentWorld == GameWorlds.Wasteland)
            {
                switch (c)
                {
                    case 'A': enemies.Add(new Enemy(this, pos, EnemyLoader.getEnemy("Robot")));
                        break;
                    case 'C': enemies.Add(new Enemy(this, pos, EnemyLoader.getEnemy("BigRobot")));
                        break;
                    case 'a': enemies.Add(new Enemy(this, pos, EnemyLoader.getEnemy("RobotLazer")));
                        break;
                    case 'c': enemies.Add(new Enemy(this, pos, EnemyLoader.getEnemy("BigRobotMissile")));
                        break;
                    //dead girl
                    case 'r': enemies.Add(new Enemy(this, pos, EnemyLoader.getEnemy("RobotSuitDead")));
                        break;
                    //lady robot
                    case 'R': enemies.Add(new Enemy(this, pos, EnemyLoader.getEnemy("RobotSuit")));
                        break;
                    //old man
                    case 'O': enemies.Add(new Enemy(this, pos, EnemyLoader.getEnemy("OldMan")));
                        break;
                    //girl captured
                    case 'G': enemies.Add(new Enemy(this, pos, EnemyLoader.getEnemy("Girl")));
                        break;
                }
            }
        }

        /// <summary>
        /// 'F' always loads the "Flying" enemy data, whatever the world.
        /// </summary>
        private Tile LoadFlyingEnemyTile(int x, int y)
        {
            Vector2 pos = RectangleExtensions.GetBottomCenter(GetBounds(x, y));
            enemies.Add(new FlyingEnemy(this, pos, EnemyLoader.getEnemy("Flying")));
            return new Tile(null, TileCollision.Passable);
        }

        private Tile LoadNest(int x, int y)
        {
            Vector2 pos = RectangleExtensions.GetBottomCenter(GetBounds(x, y));
            nestList.Add(new Nest(this, pos));
            return new Tile(null, TileCollision.Passable);
        }

        private Tile LoadDoorTile(int x, int y, char c)
        {
            // A door is an impassable DoorTile that keeps its letter and a reference to the level.
            return new DoorTile(null, TileCollision.Impassable, c, this);
        }

        private Tile LoadKeyTile(int x, int y, char c)
        {
            // Keys sit at the cell centre, not the bottom, and keep their letter.
            Vector2 pos = RectangleExtensions.GetCenter(GetBounds(x, y));
            keyList.Add(new Key(this, pos, c));
            return new Tile(null, TileCollision.Passable);
        }

        private Tile LoadBlockTrap(int x, int y)
        {
            Vector2 pos = RectangleExtensions.GetCenter(GetBounds(x, y));
            // The end position equals the start position for this trap type.
            Trap t = new Trap(this,pos, TrapType.MovingBlock, 3.0f,true, pos);
            trapList.Add(t);
            return new Tile(null, TileCollision.Passable);
        }

        private Tile LoadSpinTrap(int x, int y)
        {
            Vector2 pos = RectangleExtensions.GetCenter(GetBounds(x, y));
            // The second position is the bottom centre of the cell ten rows down, so its y is (y +
            // 11) tiles: a trap in row 2 reaches row 13's top edge.
            Trap t = new Trap(this, pos, TrapType.SpinningBlades, 4.0f, true, RectangleExtensions.GetBottomCenter(GetBounds(x, y + 10)));
            trapList.Add(t);
            return new Tile(null, TileCollision.Passable);
        }

        private Tile LoadFireTrap(int x, int y)
        {
            Vector2 pos = RectangleExtensions.GetCenter(GetBounds(x, y));
            Trap t = new Trap(this, pos, TrapType.Flame, 5.0f, true, RectangleExtensions.GetBottomCenter(GetBounds(x, y + 10)));
            trapList.Add(t);
            // Unlike the other traps, a fire trap's cell is solid, so the player cannot pass
            // through it.
            return new Tile(null, TileCollision.Impassable);
        }

        private Tile LoadChestTile(int x, int y, ItemTypes type)
        {
            // The chest sits at the cell centre and its cell is also recorded as a Chest special
            // tile.
            Vector2 pos = RectangleExtensions.GetCenter(GetBounds(x, y));
            chestList.Add(new Chest(type, pos, this));

            specialTiles.Add(new SpecialTile(x, y, SpecialTileType.Chest));
            
            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Boss music starts for any 'B', but a boss object exists only in Forest2, Desert,
        /// Mountain and Wasteland; elsewhere boss stays null.
        /// </summary>
        private Tile LoadBoss(int x, int y)
        {
            game.gameAudio.playMusic(SongTypes.Boss);
            Vector2 pos = RectangleExtensions.GetCenter(GetBounds(x, y));
            if (game.currentWorld == GameWorlds.Forest2)
            {
                boss = new SpiderBoss(this, pos, "Boss\\Spider");
            }
            else if (game.currentWorld == GameWorlds.Desert)
            {
                boss = new MummyBoss(this, pos, "Boss\\Mummy");
            }
            else if (game.currentWorld == GameWorlds.Mountain)
            {
                boss = new DragonBoss(this, pos, "Boss\\Dragon");
            }
            else if (game.currentWorld == GameWorlds.Wasteland)
            {
                boss = new RobotBoss(this, pos, "Boss\\Robot");
            }

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// The trigger comes from ScriptTrigger.getScriptTrigger for this level index. Having any
        /// trigger also suppresses the random hint and clears the game HUD every frame in Update.
        /// </summary>
        private Tile LoadScriptTriggerTile(int x, int y)
        {
            if (game.currentWorld != GameWorlds.Village1 && game.currentWorld != GameWorlds.Village2)
            {
                game.gameAudio.playMusic(SongTypes.Script); // this is so village1 doesn't override the playing script music
            }
            Vector2 pos = RectangleExtensions.GetCenter(GetBounds(x, y));
            scripts.Add(ScriptTrigger.getScriptTrigger(game.levelIndex, this, pos));

            return new Tile(null, TileCollision.Passable);
        }

        private Tile LoadEffect(int x, int y)
        {
            EffectType type;
            float size;
            String texture;
            // Level 1 gets full-size fireworks; every other level gets a small fire at scale 0.2.
            switch(game.levelIndex){
                case 1:
                    type = EffectType.Fireworks;
                    size = 1;
                    texture = "Fireworks";
                    break;
                case 2:
                    type = EffectType.Fire;
                    size = 0.2f;
                    texture = "Burning";
                    break;
                default:
                    type = EffectType.Fire;
                    size = 0.2f;
                    texture = "Burning";
                    break;
            }
            Vector2 pos = RectangleExtensions.GetCenter(GetBounds(x, y));
            effects.Add(new EnvironmentEffect(this, pos, type, size, texture));
            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Columns outside the map count as walls so nothing walks off the sides, while rows above
        /// or below count as open so the player can jump above the top and fall below the bottom,
        /// where Update kills them.
        /// </summary>
        public TileCollision GetCollision(int x, int y)
        {
            if (x < 0 || x >= Width)
                return TileCollision.Impassable;
            if (y < 0 || y >= Height)
                return TileCollision.Passable;

            return tiles[x, y].Collision;
        }

        public Rectangle GetBounds(int x, int y)
        {
            // Converts a tile cell to its pixel rectangle: cell (3, 2) starts at (3 * Tile.Width,
            // 2 * Tile.Height).
            return new Rectangle(x * Tile.Width, y * Tile.Height, Tile.Width, Tile.Height);
        }

        public int Width
        {
            get { return tiles.GetLength(0); }
        }

        public int Height
        {
            get { return tiles.GetLength(1); }
        }

        /// <summary>
        /// Runs in one of three modes: nothing while loading, only the ending effects once an
        /// ending has begun, and otherwise a full game frame.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            if (!isLoading)
            {
                if (isEndGame)
                {
                    // Nothing here clears isEndGame, so once the timer is at or below zero the
                    // popup call repeats every frame. 999 is also the index CompleteExitLevel
                    // treats as game over.
                    if (EndGameTimer <= TimeSpan.Zero)
                    {
                        game.DisplayEndGamePopup(999, isKissEnding);
                    }
                    else
                    {
                        if (isKissEnding)
                        {
                            // One heart is spawned per frame at the centre of the view, and one
                            // firework at a random point of the view, x from 0 to 1199 and y from
                            // 0 to 699 past the camera.
                            Particles.spawnHeart(new Vector2(cameraPosition + this.viewWidth / 2, cameraPositionYAxis + this.viewHeight / 2));
                            Particles.spawnFireworks(new Vector2(cameraPosition + r.Next(0,1200), cameraPositionYAxis + r.Next(0,700)));

                        }
                        else
                        {
                            Particles.spawnSword(new Vector2(cameraPosition + this.viewWidth / 2, cameraPositionYAxis + this.viewHeight / 2));
                            Particles.spawnSkulls(new Vector2(cameraPosition + r.Next(0, 1200), cameraPositionYAxis + r.Next(0, 700)));
                        }
                        // Only particles move during the ending; the player, enemies and
                        // projectiles stay frozen.
                        UpdateParticles(gameTime);
                    }

                    EndGameTimer -= gameTime.ElapsedGameTime;
                }
                else
                {
                    // Shows at most one hint per level, only with hints on, no script triggers
                    // present and the player below level 10.
                    if (!showedHint && game.gameOption.hintOptions == GameOptions.HintOptions.On && this.scripts.Count == 0 && this.player.playerExperience.level < 10)
                    {
                        game.DisplayPopup(Hints.GetRandomHint(r));
                        showedHint = true;
                    }
                    playedSeconds += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    // A dead player only counts down the death timer and keeps falling under
                    // physics; no input or exit check runs.
                    if (!player.IsAlive)
                    {
                        player.DeathTimer -= gameTime.ElapsedGameTime;
                        player.ApplyPhysics(gameTime);
                    }
                    else
                    {
                        player.Update(gameTime);
                        // Compares pixels: the top edge at or below rows times tile height means
                        // the player is wholly below the map.
                        if (player.BoundingRectangle.Top >= Height * Tile.Height)
                        {
                            // player fell too far
                            player.OnKilled();
                        }

                        foreach (ExitTile e in exitTiles)
                        {
                            // Runs in every frame in which the player contains an exit point, and
                            // more than once if several exit points are inside the rectangle.
                            if (player.IsAlive &&
                                player.BoundingRectangle.Contains(e.exitPoint))
                            {
                                ExitLevel(e.levelIndex);
                            }
                        }

                        foreach (ScriptTrigger s in scripts)
                        {
                            // Any script trigger in the level removes the HUD each frame.
                            if (game.gameHUD != null) game.gameHUD = null;
                            s.Update(gameTime);
                        }

                    }
                    // These run whether or not the player is alive, so enemies and projectiles
                    // keep moving after death.
                    UpdateEnemies(gameTime);
                    UpdateBullets(gameTime);
                    UpdateThrown(gameTime);
                    UpdateMelee(gameTime);
                    UpdateKeys(gameTime);
                    UpdateTraps(gameTime);
                    UpdateOrbs(gameTime);
                    UpdateChests(gameTime);
                    UpdateBoss(gameTime);
                    UpdateParticles(gameTime);
                    UpdateNests(gameTime);
                    UpdatePowers(gameTime);

                    UpdateBeams(gameTime);
                    UpdateEffects(gameTime);
                }
            }

        }

        /// <summary>
        /// A cheap rectangle overlap is checked first, and only then the exact test of the beam's
        /// line segment against the player's rectangle.
        /// </summary>
        private void UpdateBeams(GameTime gameTime)
        {
            //Manage the ParticleBeams
            for (int i = 0; i < particleBeams.Count; i++)
            {
                //Check collision with player
                if (particleBeams[i].BoundingRectangle.Intersects(this.player.BoundingRectangle))
                {
                    if (Collision.IntersectLineRectangle(particleBeams[i].beam.A, particleBeams[i].beam.B, player.BoundingRectangle))
                    {
                        // Beams pass false as the third argument, as traps do, while enemy bullets
                        // pass true.
                        player.Hit(gameTime, particleBeams[i].damage, false);
                    }
                }

                // An index loop is used so a beam may remove itself from the list during Update
                // without the exception foreach would raise.
                particleBeams[i].Update(gameTime);
            }
        }

        private void UpdateEffects(GameTime gameTime)
        {
            foreach (EnvironmentEffect ee in this.effects)
            {
                ee.Update(gameTime);
            }
        }

        private void UpdateBeamsOld(GameTime gameTime)
        {
            //Manage the ParticleBeams
            for (int i = 0; i < particleBeams.Count; i++)
            {
                if (particleBeams[i].BoundingRectangle.Intersects(this.player.BoundingRectangle))
                {
                }

                particleBeams[i].Update(gameTime);
            }
        }
        
        /// <summary>
        /// An index loop lets a nest remove itself through DespawnNest while being updated.
        /// </summary>
        public void UpdateNests(GameTime gt)
        {
            for (int i = 0; i < nestList.Count; i++)
            {
                nestList[i].Update(gt);
            }
        }

        /// <summary>
        /// The defend power first removes on-screen enemy shots that touch its circle, then pushes
        /// away touching enemies. The attack power tests each of its beams against enemies, nests
        /// and the boss.
        /// </summary>
        public void UpdatePowers(GameTime gt)
        {
            int i;
            if (playerDefendPower != null)
            {
                playerDefendPower.Update(gt);

                //update bullet collision with defense
                for (i = 0; i < enemyBullets.Count; i++)
                {
                    // Only shots fully inside the view are blocked, following the isOnScreen rule.
                    if (isOnScreen(enemyBullets[i].BoundingRectangle))
                    {
                        if (playerDefendPower.BoundingCircle.Intersects(enemyBullets[i].BoundingRectangle))
                        {
                            DespawnBullet(enemyBullets[i], false);
                            i--;
                        }
                    }
                }

                for (i = 0; i < enemyThrown.Count; i++)
                {
                    if (isOnScreen(enemyThrown[i].BoundingRectangle))
                    {
                        if (playerDefendPower.BoundingCircle.Intersects(enemyThrown[i].BoundingRectangle))
                        {
                            DespawnThrown(enemyThrown[i], false);
                            i--;
                        }
                    }
                }

                // knockback for larger skills
                for (i = 0; i < enemies.Count; i++)
                {
                    if (isOnScreen(enemies[i].BoundingRectangle))
                    {
                        if (playerDefendPower.BoundingCircle.Intersects(enemies[i].BoundingRectangle))
                        {
                            // A unit vector from the shield's centre toward the enemy, used for
                            // both the push and the facing of the hit.
                            Vector2 dirVector = enemies[i].position - playerDefendPower.BoundingCircle.Center;
                            dirVector.Normalize();

                            //4th skill does damage/kill
                            if (playerDefendPower.skill == 3)
                            {
                                if (dirVector.X > 0)
                                {
                                    enemies[i].Hit(gt, SpriteEffects.FlipHorizontally, player.playerExperience.level * 6);
                                }
                                else
                                {
                                    enemies[i].Hit(gt, SpriteEffects.None, player.playerExperience.level * 6);
                                }
                            }
                            // Every on-screen enemy touching the shield is launched at 1000 times
                            // the unit direction, with 0.1 as the second argument, each frame it
                            // stays in contact, whatever the skill.
                            enemies[i].Launch(dirVector * 1000.0f, 0.1f);
                        }
                    }
                }
            }

            if (playerAttackPower != null)
            {
                playerAttackPower.Update(gt);

                // Each beam is tested with a rectangle overlap first and then the exact line test,
                // so an enemy is hit only where the beam's segment actually crosses it.
                foreach (ParticleBeam beam in playerAttackPower.attackBeams)
                {
                    for (i = 0; i < enemies.Count; i++)
                    {
                        if (isOnScreen(enemies[i].BoundingRectangle))
                        {
                            if (beam.BoundingRectangle.Intersects(enemies[i].BoundingRectangle))
                            {
                                if (Collision.IntersectLineRectangle(beam.beam.A, beam.beam.B, enemies[i].BoundingRectangle))
                                {
                                    // The hit takes its facing from the player, not from the
                                    // beam's direction.
                                    enemies[i].Hit(gt, player.flip, beam.damage);
                                }
                            }
                        }
                    }

                    for (i = 0; i < nestList.Count; i++)
                    {
                        if (isOnScreen(nestList[i].BoundingRectangle))
                        {
                            if (beam.BoundingRectangle.Intersects(nestList[i].BoundingRectangle))
                            {
                                if (Collision.IntersectLineRectangle(beam.beam.A, beam.beam.B, nestList[i].BoundingRectangle))
                                {
                                    nestList[i].Hit(beam.damage);
                                }
                            }
                        }
                    }
                    if (boss != null)
                    {
                        // The boss performs its own collision test against the beam.
                        boss.checkPowerAttack(beam);
                    }
                }
            }
        }

        public void DespawnNest(Nest n)
        {
            nestList.Remove(n);
        }

        public void UpdateParticles(GameTime gt)
        {
            Particles.Update(gt);
        }

        /// <summary>
        /// Only enemies fully on screen collide with the player, and a MiniBoss there drives the
        /// boss health bar. Every enemy updates each frame toward the player's position, wherever
        /// it is.
        /// </summary>
        private void UpdateEnemies(GameTime gameTime)
        {
            for (int i = 0; i < enemies.Count; i++)
            {
                if (isOnScreen(enemies[i].BoundingRectangle))
                {
                    //set miniboss health
                    if (enemies[i] is MiniBoss)
                    {
                        bossFight = true;
                        bossPercent = enemies[i].PercentHealth;
                    }
                    // player is passed by reference, so Collide can replace the level's player
                    // object.
                    enemies[i].Collide(gameTime, ref player);
                }
                enemies[i].Update(gameTime, player.Position);
            }
        }

        public void DespawnEnemy(Enemy e)
        {
            enemies.Remove(e);
        }

        /// <summary>
        /// Player throws use a rectangle test then a per-pixel test against enemies that are not
        /// dying, and a hit removes the throw. Enemy throws are tested the same way against the
        /// player, but removal is left to the throw's own Hit.
        /// </summary>
        private void UpdateThrown(GameTime gameTime)
        {
            for (int i = 0; i < playerThrown.Count; ++i)
            {
                Thrown t = playerThrown[i];
                t.Update(gameTime);

                //check player throws for hit on enemies
                for (int j = 0; j < enemies.Count; j++)
                {
                    Enemy e = enemies[j];
                    if (!e.dying)
                    {
                        if (t.BoundingRectangle.Intersects(e.BoundingRectangle))
                        {
                            // Collision occurred; consume the thrown and check if enemy dies.
                            if (Collision.IntersectPixels(t.BoundingRectangle, t.ColorArray, e.BoundingRectangle, e.ColorArray))
                            {
                                e.Hit(gameTime, player.flip, t.wepData.damage);
                                DespawnThrown(t, true);
                                --i;
                                break;
                            }
                        }
                    }

                }
            }
            // Enemy throws are not culled by screen position here.
            for (int i = 0; i < enemyThrown.Count; i++)
            {
                Thrown t = enemyThrown[i];
                t.Update(gameTime);

                if (t.BoundingRectangle.Intersects(player.BoundingRectangle))
                {
                    // Collision occurred; let the thrown handle the hit.
                    if (Collision.IntersectPixels(t.BoundingRectangle, t.ColorArray, player.BoundingRectangle, player.ColorArray))
                    {
                        t.Hit(gameTime);
                    }
                }
            }
        }

        public void DespawnThrown(Thrown t, bool isPlayer)
        {
            if (isPlayer)
            {
                playerThrown.Remove(t);
            }
            else
            {
                enemyThrown.Remove(t);
            }
        }

        public void DespawnTrap(Trap t)
        {
            trapList.Remove(t);
        }

        /// <summary>
        /// Walks backwards so removing the current bullet does not shift bullets not yet visited.
        /// Any bullet not fully on screen is removed, so bullets live only inside the view.
        /// </summary>
        private void UpdateBullets(GameTime gameTime)
        {
            Enemy e;
            for (int i = playerBullets.Count - 1; i >= 0; --i)
            {
                Bullet b = playerBullets[i];
                b.Update(gameTime);
                if (isOnScreen(b.BoundingRectangle))
                {
                    // check bullets for hit on enemies 
                    for (int j = 0; j < enemies.Count; j++)
                    {
                        e = enemies[j];
                        if (!e.dying && isOnScreen(e.BoundingRectangle))
                        {
                            if (b.BoundingCircle.Intersects(e.BoundingRectangle))
                            {
                                // Collision occurred; consume the bullet.
                                e.Hit(gameTime, player.flip, b.wepData.damage);
                                // The first enemy hit consumes the bullet, and the break stops it
                                // damaging a second enemy in the same pass.
                                DespawnBullet(b, true);
                                // Blood appears 50 pixels above the enemy's position, three
                                // particles for a bullet and ten for a melee hit.
                                Particles.spawnRedBlood(new Vector2(e.Position.X, e.Position.Y - 50), 3);
                                break;
                            }
                        }
                    }
                    // a bullet an enemy consumed goes no further
                    if (!playerBullets.Contains(b))
                        continue;
                    // check bullets for boss
                    if (boss != null)
                        boss.checkBulletAttack(b);
                    if (!playerBullets.Contains(b))
                        continue;

                    // check hits on nests
                    for (int j = 0; j < nestList.Count; j++)
                    {
                        if (isOnScreen(nestList[j].BoundingRectangle))
                        {
                            if (b.BoundingCircle.Intersects(nestList[j].BoundingRectangle))
                            {
                                nestList[j].Hit(b.wepData.damage);
                                DespawnBullet(b, true);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    DespawnBullet(b, true);
                }
            }

            // A bullet that hits the player is consumed; the rest still move on this frame.
            for (int i = enemyBullets.Count - 1; i >= 0; --i)
            {
                Bullet b = enemyBullets[i];
                b.Update(gameTime);
                if (isOnScreen(b.BoundingRectangle))
                {
                    if (b.BoundingCircle.Intersects(player.BoundingRectangle))
                    {
                        player.Hit(gameTime, b.wepData.damage, true);
                        DespawnBullet(b, false);
                        continue;
                    }
                }
                else
                {
                    DespawnBullet(b, false);
                }
            }
        }

        public void DespawnBullet(Bullet b, bool isPlayer)
        {
            if (isPlayer)
            {
                playerBullets.Remove(b);
            }
            else
            {
                enemyBullets.Remove(b);
            }
        }

        /// <summary>
        /// Does nothing until spawnMelee has set a weapon. The wide CollisionRectangle is tested
        /// first, then a per-pixel test of the weapon sprite against the enemy's rectangle, and
        /// only the first enemy hit is damaged each frame.
        /// </summary>
        private void UpdateMelee(GameTime gameTime)
        {
            if (meleeWep != null)
            {
                for (int i = 0; i < enemies.Count; i++)
                {
                    Enemy e = enemies[i];
                    if (!e.dying && isOnScreen(e.BoundingRectangle))
                    {
                        if (meleeWep.CollisionRectangle.Intersects(e.BoundingRectangle))
                        {
                            // Collision occurred; damage the enemy.
                            if (Collision.IntersectPixelRect(meleeWep.BoundingRectangle, meleeWep.ColorArray, e.BoundingRectangle))
                            {
                                e.Hit(gameTime, player.flip, meleeWep.wepData.damage);
                                Particles.spawnRedBlood(e.position + new Vector2(0, -50), 10);
                                break;
                            }
                        }
                    }
                }
                if (boss != null)
                    boss.checkMeleeAttack(meleeWep);

                // melee weapon on nests
                for (int j = 0; j < nestList.Count; j++)
                {
                    if (isOnScreen(nestList[j].BoundingRectangle))
                    {
                        if (meleeWep.CollisionRectangle.Intersects(nestList[j].BoundingRectangle))
                        {
                            // Nests use a per-pixel test on both sprites, and every overlapping
                            // nest takes damage, not just the first.
                            if (Collision.IntersectPixels(nestList[j].BoundingRectangle, nestList[j].ColorArray, meleeWep.BoundingRectangle, meleeWep.ColorArray))
                            {
                                nestList[j].Hit(meleeWep.wepData.damage);
                            }
                        }
                    }
                }

                //update melee
                if (meleeWep != null)
                {
                    // The weapon moves after the hit tests, so this frame's hits use last frame's
                    // swing position.
                    meleeWep.Update(gameTime);
                }
            }
        }

        /// <summary>
        /// While a boss exists, every frame marks the boss fight and copies its health percent for
        /// display.
        /// </summary>
        private void UpdateBoss(GameTime gameTime)
        {
            if (boss != null)
            {
                if (!bossFight)
                {
                    //boss fight just started
                }
                bossFight = true;
                bossPercent = boss.PercentHealth;
                boss.Update(gameTime);
            }
        }

        /// <summary>
        /// Adds this level's played time to the player's experience and shows the completion popup;
        /// the switch to the next level happens in CompleteExitLevel.
        /// </summary>
        public void ExitLevel(int levelIndex)
        {
            player.playerExperience.incrementTimePlayed(this.playedSeconds);
            game.DisplayLevelCompletePopup(levelIndex);
        }

        public void CompleteExitLevel(int levelIndex)
        {
            // 999 ends the game instead of loading a level.
            if (levelIndex == 999)
            {
                game.GameOver();
            }
            else
            {
                game.ExitLevel(levelIndex);
            }
        }

        /// <summary>
        /// Player bullets travel at 1000 and enemy bullets at 500.
        /// </summary>
        public void spawnBullet(Vector2 position, Vector2 direction, WeaponData wepData, bool isPlayer, BulletTypes type)
        {
            if (isPlayer)
            {
                playerBullets.Add(new Bullet(this, position, direction, 1000.0f, isPlayer, wepData, type));
            }
            else
            {
                enemyBullets.Add(new Bullet(this, position, direction,500.0f, isPlayer, wepData,type));
            }
        }

        /// <summary>
        /// Player throws travel at 300 and enemy throws at 150, both with zero for the two extra
        /// arguments.
        /// </summary>
        public void spawnThrown(Vector2 position, Vector2 direction, WeaponData wepData, bool isPlayer)
        {
            if (isPlayer)
            {
                playerThrown.Add(new Thrown(this, position, direction, 300.0f, isPlayer, 0, wepData, 0));
            }
            else
            {
                enemyThrown.Add(new Thrown(this, position, direction, 150.0f, isPlayer, 0, wepData,0));
            }
        }

        /// <summary>
        /// Boss projectiles go into enemyThrown, so they use the enemy throw collision in
        /// UpdateThrown and the shield in UpdatePowers; their damage is wrapped by
        /// WeaponData.GetWeaponDmg.
        /// </summary>
        public void spawnBossWeb(Vector2 position, Vector2 direction, int dmg)
        {
            enemyThrown.Add(new Thrown(this, position, direction, 500.0f, false, 500.0f, WeaponData.GetWeaponDmg(dmg), 1));
        }

        public void spawnBossMummySpell(Vector2 position, Vector2 direction, int dmg)
        {
            enemyThrown.Add(new MummySpell(this, position, direction, 500.0f, false, 500.0f, WeaponData.GetWeaponDmg(dmg), 1));
        }

        public void spawnBossMissile(Vector2 position, Vector2 direction, int dmg)
        {
            enemyThrown.Add(new Missile(this, position, direction, 300.0f, false, 500.0f, WeaponData.GetWeaponDmg(dmg), 1));
        }
        
        public void SpawnBeam(Vector2 position)
        {
            //float size, Beam b, (above)growSize,time, int
            Vector2 vector = position + new Vector2(300, 0);
            // The target is 300 pixels to the right of the start, and the damage is fixed at 10.
            particleBeams.Add(new ParticleBeam(this, position, 2f, vector, 5.0f, BeamType.Grow, ParticleType.Fire, 10));
        }
        /// <summary>
        /// One beam is made per destination, all starting from the same origin with the same
        /// damage.
        /// </summary>
        public void SpawnDragonBreath(Vector2 position, List<Vector2> destVectors, int dmg)
        {
            foreach (Vector2 vector in destVectors)
            {
                particleBeams.Add(new ParticleBeam(this, position, 20f, vector, 2.0f, BeamType.Grow, ParticleType.Fire, dmg));
            }
        }

        public void DespawnBeam(ParticleBeam pb)
        {
            particleBeams.Remove(pb);
        }
        
        /// <summary>
        /// A falling rock is a trap from position to endPosition; the damage set here is what
        /// UpdateTraps applies when it hits the player.
        /// </summary>
        public void SpawnFallingRock(Vector2 position, Vector2 endPosition, int dmg)
        {
            Trap t = new Trap(this, position, TrapType.FallingRock, 1.0f, true, endPosition);
            t.damage = dmg;
            trapList.Add(t);
        }

        public void spawnMelee(WeaponData wep, int type)
        {
            type = 1; // not going to work with the single-type for right now
            // The swing direction follows the facing: true unless the player sprite is flipped
            // horizontally.
            bool left;
            if (player.flip == SpriteEffects.FlipHorizontally)
            {
                left = false;
            }
            else
            {
                left = true;
            }
            
            // Only swords create a weapon; for any other type meleeWep keeps its previous value. A
            // new sword replaces any current one.
            switch(wep.wepType){
                case WeaponTypes.sword:
                    meleeWep = new Sword(this, ref player, left, type,wep);
                    break;
            }
        }

        public void DespawnMelee()
        {
            meleeWep = null;
        }

        public void spawnOrbs(Vector2 position, int num)
        {
            // Orb.SpawnRandomOrbs builds num orbs at the position, and UpdateOrbs then gives them
            // the player each frame.
            orbList.AddRange(Orb.SpawnRandomOrbs(position, num, this));
        }

        public void spawnKey(Vector2 position, char c)
        {
            keyList.Add(new Key(this, position, c));
        }

        /// <summary>
        /// Always builds a FlyingEnemy; the type name only selects the enemy data.
        /// </summary>
        public void spawnEnemy(Vector2 position, String type)
        {
            enemies.Add(new FlyingEnemy(this, position, EnemyLoader.getEnemy(type)));
        }

        /// <summary>
        /// The first call creates the power with the spread flag, and later calls only change the
        /// beam direction, so spread is fixed until deactivateAttackPower clears it.
        /// </summary>
        public void activateAttackPower(Vector2 direction, bool spread)
        {
            if (playerAttackPower == null)
            {
                playerAttackPower = new AttackPower(this, direction,spread);
            }
            else
            {
                playerAttackPower.UpdateBeamDirection(direction);
            }
        }

        public void deactivateAttackPower()
        {
            playerAttackPower = null;
        }

        /// <summary>
        /// The skill is fixed at creation; calls while a power exists are ignored, even with a
        /// different skill.
        /// </summary>
        public void activateDefendPower(int skill)
        {
            if (playerDefendPower == null)
            {
                playerDefendPower = new DefendPower(this, skill);
            }
        }

        public void deactivateDefendPower()
        {
            playerDefendPower = null;
        }

        private void UpdateKeys(GameTime gameTime)
        {
            // RemoveAt(i--) steps back after a removal so the key moved into slot i is still
            // visited in this pass.
            for (int i = 0; i < keyList.Count; ++i)
            {
                Key key = keyList[i];
                key.Update(gameTime);

                // Keys are collected on touch, wherever they are on screen.
                if (key.BoundingCircle.Intersects(player.BoundingRectangle))
                {
                    key.OnCollected(player);
                    keyList.RemoveAt(i--);
                }
            }
        }

        private void UpdateTraps(GameTime gameTime)
        {
            // Walks backwards so traps may be removed during their own Update. Damage is applied
            // only for traps fully on screen, but every trap updates.
            for (int i = trapList.Count - 1; i >= 0; --i)
            {
                if (isOnScreen(trapList[i].BoundingRectangle))
                {
                    if (trapList[i].Collide(ref player))
                    {
                        player.Hit(gameTime, trapList[i].damage, false);
                    }
                }
                trapList[i].Update(gameTime);
            }

        }

        private void UpdateOrbs(GameTime gameTime)
        {
            for (int i = 0; i < orbList.Count; ++i)
            {
                Orb orb = orbList[i];

                // Each orb gets the player so it can handle its own pickup.
                orb.Update(gameTime, player);
            }
        }

        public void DespawnOrb(Orb o)
        {
            orbList.Remove(o);
        }

        private void UpdateChests(GameTime gameTime)
        {
            for (int i = 0; i < chestList.Count; ++i)
            {
                Chest chest = chestList[i];
                // Only closed chests react, so each chest shows its "You found" popup once,
                // assuming OnCollected closes it.
                if (chest.isClosed)
                {
                    if (player.BoundingRectangle.Intersects(chest.BoundingRectangle))
                    {
                        game.DisplayFadePopup("You found "+chest.getItemName(),2);
                        chest.OnCollected(player);
                    }
                }
            }
        }

        public void spawnLevelExitNearPlayer(int lvl)
        {
            ExitTile e = new ExitTile();
            // The exit point is 200 pixels right of and 25 pixels above the player's position; it
            // is not added to specialTiles.
            e.exitPoint = new Point((int)player.Position.X + 200, (int)player.Position.Y - 25);
            e.levelIndex = lvl;
            e.texture = Content.Load<Texture2D>("Tiles/Exit");
            exitTiles.Add(e);
        }

        public void spawnScriptedLevelExit(int lvl)
        {
            // Goes straight to the level change, skipping the popup and the played-time update
            // that ExitLevel performs.
            CompleteExitLevel(lvl);
        }

        public void EndGameKillHer()
        {
            isEndGame = true;
            isKissEnding = false;
            game.gameAudio.playSound("KillEnding");
            // Both endings last four seconds of Update time before the end-game popup.
            EndGameTimer = TimeSpan.FromSeconds(4);
        }

        public void EndGameKissHer()
        {
            isEndGame = true;
            isKissEnding = true;
            game.gameAudio.playSound("KissEnding");
            EndGameTimer = TimeSpan.FromSeconds(4);
        }

        /// <summary>
        /// Draws the background layers unmoved with the camera values handed to them. It then
        /// scrolls the camera and draws the world under a translation matrix, back to front, and
        /// draws particles last in their own batch.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (!isLoading)
            {
                spriteBatch.Begin();
                foreach (Layer layer in layers)
                    layer.Draw(spriteBatch, cameraPosition, cameraPositionYAxis);
                spriteBatch.End();

                // The camera moves after the background is drawn, so the layers use the previous
                // frame's camera position.
                ScrollCamera(spriteBatch.GraphicsDevice.Viewport);
                Matrix cameraMatrix = Matrix.CreateTranslation(-cameraPosition, -cameraPositionYAxis, 0.0f);
                spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, null,
                    cameraMatrix);
                DrawTiles(spriteBatch);

                foreach (ExitTile e in exitTiles)
                {
                    // The origin is the texture's horizontal centre at three quarters of its
                    // height, so the exit point lies a quarter of the texture's height above its
                    // bottom: a 64-pixel texture gets origin y 48.
                    Vector2 origin = new Vector2(e.texture.Width / 2, e.texture.Height - (e.texture.Height / 4));
                    spriteBatch.Draw(e.texture, new Vector2(e.exitPoint.X, e.exitPoint.Y), null,
                             Color.White, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
                }
                foreach (Enemy e in enemies)
                    e.Draw(gameTime, spriteBatch);

                foreach (Key key in keyList)
                    key.Draw(gameTime, spriteBatch);

                foreach (Trap t in trapList)
                    t.Draw(gameTime, spriteBatch);

                foreach (Orb orb in orbList)
                    orb.Draw(gameTime, spriteBatch);

                foreach (Chest chest in chestList)
                    chest.Draw(gameTime, spriteBatch);

                if (boss != null)
                    boss.Draw(gameTime, spriteBatch);

                // draw player bullets
                foreach (Bullet b in playerBullets)
                {
                    b.Draw(gameTime, spriteBatch);
                }

                // draw enemy bullets
                foreach (Bullet b in enemyBullets)
                {
                    b.Draw(gameTime, spriteBatch);
                }

                foreach (Thrown t in playerThrown)
                {
                    t.Draw(gameTime, spriteBatch);
                }

                foreach (Thrown t in enemyThrown)
                {
                    t.Draw(gameTime, spriteBatch);
                }

                foreach (Nest n in nestList)
                    n.Draw(gameTime, spriteBatch);

                if (playerDefendPower != null)
                {
                    playerDefendPower.Draw(gameTime, spriteBatch);
                }

                if (playerAttackPower != null)
                {
                    playerAttackPower.Draw(gameTime, spriteBatch);
                }

                //Draw the particles
                foreach (ParticleBeam pb in particleBeams)
                {
                    pb.Draw(gameTime, spriteBatch);
                }

                // draw player and melee
                player.Draw(gameTime, spriteBatch);
                if (meleeWep != null)
                {
                    meleeWep.Draw(gameTime, spriteBatch);
                }
                spriteBatch.End();

                // draw particles
                spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied, null, null, null, null, cameraMatrix);
                // Particles get their own batch with NonPremultiplied blending but the same camera
                // matrix.
                Particles.Draw(spriteBatch, gameTime);
                spriteBatch.End();
            }
        }

        /// <summary>
        /// Draws only the columns under the view but every row. Camera at 130 with 40-pixel tiles
        /// gives left column 3, and an 800-pixel viewport gives right column 23; the extra column
        /// covers a partly visible tile, and right is clamped to the last column.
        /// </summary>
        private void DrawTiles(SpriteBatch spriteBatch)
        {

            int left = (int)Math.Floor(cameraPosition / Tile.Width);
            int right = left + spriteBatch.GraphicsDevice.Viewport.Width / Tile.Width;
            right = Math.Min(right, Width - 1);
            // For each tile position
            for (int y = 0; y < Height; ++y)
            {
                for (int x = left; x <= right; ++x)
                {
                    // If there is a visible tile in that position
                    Texture2D texture = tiles[x, y].Texture;
                    if (texture != null)
                    {
                        // Draw it in screen space.
                        Vector2 position = new Vector2(x, y) * Tile.Size;
                        spriteBatch.Draw(texture, position, Color.White);
                    }
                }
            }
        }

        /// <summary>
        /// True only when the rectangle lies wholly inside the view. With the view spanning 0 to
        /// 800, a rectangle from 790 to 810 is off screen, so objects at the edges are not counted.
        /// </summary>
        public bool isOnScreen(Rectangle rec)
        {
            int l = (int)Math.Floor(cameraPosition);
            int r = (l + viewWidth);
            int t = (int)Math.Floor(cameraPositionYAxis);
            int b = (t + viewHeight);
            if (rec.Left >= l && rec.Right <= r && rec.Top >= t && rec.Bottom <= b)
                return true;
            else
                return false;
        }

        public bool isBelowMap(Rectangle rec)
        {

            // True once the rectangle's top is at or below the map's bottom edge in pixels.
            if (rec.Top >= Height * Tile.Height)
            {
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// A linear search over exits and chests read from the map, matching tile coordinates and
        /// type.
        /// </summary>
        public bool checkSpecialTile(int x, int y, SpecialTileType type)
        {
            foreach (SpecialTile st in specialTiles)
            {
                if (st.tileLoc.X == x && st.tileLoc.Y == y && st.type == type)
                    return true;
            }

            return false;
        }
       
        /// <summary>
        /// Uses free look while the right stick is off centre. Otherwise it keeps the player inside
        /// a zone: 35% of the width from each side, 40% of the height from the top and 25% from the
        /// bottom.
        /// </summary>
        private void ScrollCamera(Viewport viewport)
        {
            if (game.gameInput.currentGamePadState.ThumbSticks.Right.X != 0 || game.gameInput.currentGamePadState.ThumbSticks.Right.Y != 0)
            {
                MoveCamera(viewport, game.gameInput.currentGamePadState.ThumbSticks.Right);
            }
            else
            {
                const float ViewMargin = 0.35f;

                // Calculate the edges of the screen.
                float marginWidth = viewport.Width * ViewMargin;
                float marginLeft = cameraPosition + marginWidth;
                float marginRight = cameraPosition + viewport.Width - marginWidth;

                float marginHeightTop = cameraPositionYAxis + viewport.Height * 0.4f;
                float marginHeightBottom = cameraPositionYAxis + viewport.Height - viewport.Height * 0.25f;
                viewHeight = viewport.Height;
                // The view size is stored only in this branch, so while the stick is held
                // isOnScreen keeps the size from the last follow frame.
                viewWidth = viewport.Width;

                // Calculate how far to scroll when the player is near the edges of the screen.
                float cameraMovementSide = 0.0f;
                // The camera moves by exactly how far the player passed the zone edge: with a 1280
                // viewport and camera at 0 the zone is 448 to 832, so a player at 900 moves it 68
                // pixels right.
                if (player.Position.X < marginLeft)
                    cameraMovementSide = player.Position.X - marginLeft;
                else if (player.Position.X > marginRight)
                    cameraMovementSide = player.Position.X - marginRight;

                float cameraMovementHeight = 0.0f;
                if (player.Position.Y < marginHeightTop)
                    cameraMovementHeight = player.Position.Y - marginHeightTop;
                else if (player.Position.Y > marginHeightBottom)
                    cameraMovementHeight = player.Position.Y - marginHeightBottom;

                // Update the camera position, but prevent scrolling off the ends of the level.
                float maxCameraPosition = Tile.Width * Width - viewport.Width;
                float maxCameraPositionHeight = (Tile.Height * Height) - viewport.Height;

                // The camera cannot go past either end of the level.
                cameraPosition = MathHelper.Clamp(cameraPosition + cameraMovementSide, 0.0f, maxCameraPosition);
                cameraPositionYAxis = MathHelper.Clamp(cameraPositionYAxis + cameraMovementHeight, 0.0f, maxCameraPositionHeight);

            }
        }

        /// <summary>
        /// Full stick deflection moves the camera 10 pixels per frame. Y is negated because the
        /// stick's up is positive while screen y grows downward.
        /// </summary>
        private void MoveCamera(Viewport viewport, Vector2 RightThumbStick)
        {
            Vector2 playerLoc = player.Position;

            const float ViewMargin = 0.35f;

            // Calculate the edges of the screen.
            float marginWidth = viewport.Width * ViewMargin;
            float marginLeft = cameraPosition + marginWidth;
            float marginRight = cameraPosition + viewport.Width - marginWidth;

            float marginHeightTop = cameraPositionYAxis + viewport.Height * 0.3f;
            float marginHeightBottom = cameraPositionYAxis + viewport.Height - viewport.Height * 0.1f;

            // Update the camera position, but prevent scrolling off the ends of the level.
            float maxCameraPosition = (Tile.Width * Width - viewport.Width);
            float maxCameraPositionHeight = (Tile.Height * Height) - viewport.Height;

            // The bounds keep the player at least 100 pixels from the left edge and within the
            // right edge, so the player cannot be scrolled out of view. With the player at x 2000
            // and a 1280 viewport, the camera's x stays between 820 and 1900.
            if (playerLoc.X - 100 < maxCameraPosition)
            {
                maxCameraPosition = player.Position.X - 100;
            }
            if (player.Position.Y - 100 < maxCameraPositionHeight)
            {
                maxCameraPositionHeight = player.Position.Y - 100;
            }

            float minCameraPositionX = 0.0f;
            float minCameraPositionY = 0.0f;

            if (player.Position.X - viewport.Width + 100 > minCameraPositionX)
            {
                minCameraPositionX = player.Position.X - viewport.Width + 100;
            }
            // Vertically the player is kept 100 pixels below the top edge and no farther than the
            // viewport's height below it.
            if (player.Position.Y - viewport.Height > minCameraPositionY)
            {
                minCameraPositionY = player.Position.Y - viewport.Height;
            }



            cameraPosition = MathHelper.Clamp(cameraPosition + RightThumbStick.X * 10.0f, minCameraPositionX, maxCameraPosition);
            cameraPositionYAxis = MathHelper.Clamp(cameraPositionYAxis + RightThumbStick.Y * -10.0f, minCameraPositionY, maxCameraPositionHeight);
        }
        /// <summary>
        /// Titles for levels 1 to 46; any other number gives an empty string.
        /// </summary>
        public static string GetLevelName(int level)
        {
            switch (level)
            {
                case 1: return "The Village";
                case 2: return "The Village...On fire!";
                case 3: return "Into the Forest";
                case 4: return "A Forest Clearing";
                case 5: return "Outlaw Forest";
                case 6: return "The Chasm";
                case 7: return "Boris the Bandit";
                case 8: return "A Forest Clearing";
                case 9: return "Infestation!";
                case 10: return "Spider Forest";
                case 11: return "The Upper Canopy";
                case 12: return "Deeper in the Web";
                case 13: return "Arachnae the Spider Queen";
                case 14: return "A Forest Clearing";
                case 15: return "The Foothills";
                case 16: return "Climbing Higher";
                case 17: return "Cliffhanger";
                case 18: return "In the Clouds";
                case 19: return "Into the Lair";
                case 20: return "The Tunnels";
                case 21: return "Vast Caverns";
                case 22: return "The Heart of the Mountain";
                case 23: return "Draxis the Dragon";
                case 24: return "A Mountain Pass";
                case 25: return "The Ruins";
                case 26: return "Little Twisty Passageways";
                case 27: return "Between the Dunes";
                case 28: return "Arid";
                case 29: return "The Monument";
                case 30: return "The Outer Pyramid";
                case 31: return "The Inner Pyramid";
                case 32: return "The Inner Sanctum";
                case 33: return "Ramsees the Eighth";
                case 34: return "A Desert Plain";
                case 35: return "The Wastes";
                case 36: return "Piled Debris";
                case 37: return "Endless Desolation";
                case 38: return "Junk Stacks";
                case 39: return "The Floating Blocks";
                case 40: return "A Maze of Refuse";
                case 41: return "The Canyon";
                case 42: return "Approaching the Fortress";
                case 43: return "The Fortress of Doom";
                case 44: return "The Fortress of Doom";
                case 45: return "The Fortress of Doom";
                case 46: return "The Fortress of Doom";
                default:
                    return "";
            }
        }
    }
}
