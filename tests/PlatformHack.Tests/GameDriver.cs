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
            heldKeys.Add(key);
            Frames(2);
            heldKeys.Remove(key);
            Frames(2);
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
