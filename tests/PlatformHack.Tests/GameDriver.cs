using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace PlatformHack.Tests
{
    /// <summary>
    /// Runs the real game frame by frame, with its save files in a temporary folder. Keys are held
    /// in the list that MonoGame's Keyboard.GetState reads, so they reach the game through its own
    /// input path.
    /// </summary>
    public sealed class GameDriver : IDisposable
    {
        public readonly PlatformerGame Game;
        public readonly string DataFolder;
        readonly List<Keys> heldKeys;

        public GameDriver(string dataFolder = null)
        {
            DataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "PlatformHackTest" + Guid.NewGuid());
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataFolder);
            Game = new PlatformerGame();
            heldKeys = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            heldKeys.Clear();
            Frames(1);
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Game.RunOneFrame();
        }

        public void Press(Keys key)
        {
            Hold(key);
            Frames(2);
            Release(key);
            Frames(2);
        }

        public void Hold(Keys key)
        {
            heldKeys.Add(key);
        }

        public void Release(Keys key)
        {
            heldKeys.Remove(key);
        }

        public void HoldUntil(Keys key, Func<bool> done)
        {
            Hold(key);
            FramesUntil(done);
            Release(key);
        }

        /// <summary>
        /// Types text into the game window, as its TextInput event delivers it, then Enter.
        /// </summary>
        public void Type(string text)
        {
            MethodInfo onTextInput = typeof(GameWindow).GetMethod("OnTextInput", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (char c in text + "\r")
                onTextInput.Invoke(Game.Window, new object[] { new TextInputEventArgs(c, c == '\r' ? Keys.Enter : Keys.None) });
            Frames(2);
        }

        /// <summary>
        /// Passes the splash and the title (which reads the save file) to the main menu.
        /// </summary>
        public void ToMainMenu()
        {
            Press(Keys.Enter);
            Press(Keys.Enter);
            Frames(20);
        }

        /// <summary>
        /// From the title screen: Play Game, the first slot, the name, then on into the level.
        /// </summary>
        public void NewGame(string name)
        {
            ToMainMenu();
            Press(Keys.Enter);
            Press(Keys.Enter);
            Type(name);
            FramesUntil(() => Game.currentLevel != null && !Game.currentLevel.isLoading);
        }

        /// <summary>
        /// Plays a map written by the test as level levelIndex of the given world, as LoadLevel
        /// would once the level's name screen has gone.
        /// </summary>
        public Level PlayMap(GameWorlds world, int levelIndex, params string[] rows)
        {
            Game.LoadWorld(world);
            Game.levelIndex = levelIndex;
            Game.currentLevel = new Level(Game.Services, WriteMap(rows), levelIndex, Game);
            Game.currentLevel.isLoading = false;
            Game.gameState = GameState.Play;
            return Game.currentLevel;
        }

        /// <summary>
        /// Writes a map beside the tests and gives its path as a level loader takes it.
        /// </summary>
        public static string WriteMap(params string[] rows)
        {
            Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "TestMaps"));
            File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "TestMaps", "map.txt"), string.Join("\n", rows));
            return "TestMaps/map.txt";
        }

        public void FramesUntil(Func<bool> done, int maxFrames = 600)
        {
            for (int i = 0; i < maxFrames && !done(); i++)
                Game.RunOneFrame();
            if (!done())
                throw new TimeoutException("the game did not get there in " + maxFrames + " frames");
        }

        public T Top<T>() where T : GameScreen
        {
            GameScreen[] screens = Game.screenManager.GetScreens();
            return screens[screens.Length - 1] as T;
        }

        public void Dispose()
        {
            heldKeys.Clear();
            Game.Dispose();
        }
    }
}
