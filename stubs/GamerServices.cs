/*
 * Stand-in for XNA's Microsoft.Xna.Framework.GamerServices (the console's sign-in, store and
 * on-screen keyboard), which MonoGame does not ship. It is not a rebuild of those services:
 * the game is always in trial mode (the store answers unpaid and ShowMarketplace changes
 * nothing), PlayerIndex.One is the only signed-in gamer, and the on-screen keyboard is a name
 * entry fed by the game window's text input (printable characters append, Backspace deletes,
 * Enter completes), shown in the window title while it is open.
 */
using System;
using System.Threading;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game)
        {
            Guide.window = game.Window;
            game.Window.TextInput += Guide.OnTextInput;
        }
    }

    public class SignedInGamer
    {
        public PlayerIndex PlayerIndex { get; private set; }

        public SignedInGamer(PlayerIndex playerIndex)
        {
            PlayerIndex = playerIndex;
        }
    }

    public class SignedInGamerCollection
    {
        readonly SignedInGamer playerOne = new SignedInGamer(PlayerIndex.One);

        public SignedInGamer this[PlayerIndex index]
        {
            get { return index == PlayerIndex.One ? playerOne : null; }
        }
    }

    public class Gamer
    {
        public static readonly SignedInGamerCollection SignedInGamers = new SignedInGamerCollection();
    }

    public static class Guide
    {
        internal static GameWindow window;
        static KeyboardInputResult entry;
        static string windowTitle;

        public static bool IsTrialMode
        {
            get { return true; }
        }

        public static bool IsVisible
        {
            get { return entry != null && !entry.IsCompleted; }
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        /// <summary>
        /// A call while an entry is open replaces it, whereas XNA throws
        /// GuideAlreadyVisibleException while the guide is visible.
        /// </summary>
        public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description,
            string defaultText, AsyncCallback callback, object state)
        {
            entry = new KeyboardInputResult(title, defaultText, callback, state);
            if (window != null)
                windowTitle = window.Title;
            ShowEntry();
            return entry;
        }

        public static string EndShowKeyboardInput(IAsyncResult result)
        {
            // Returns the text as it stands even before Enter, and never null, while XNA's call
            // waits for completion and gives null on a cancelled entry.
            return ((KeyboardInputResult)result).Text;
        }

        internal static void OnTextInput(object sender, TextInputEventArgs e)
        {
            if (!IsVisible)
                return;

            if (e.Key == Keys.Enter)
            {
                if (window != null)
                    window.Title = windowTitle;
                entry.Complete();
                return;
            }

            if (e.Key == Keys.Back)
            {
                if (entry.Text.Length > 0)
                    entry.Text = entry.Text.Substring(0, entry.Text.Length - 1);
            }
            else if (!char.IsControl(e.Character))
            {
                entry.Text += e.Character;
            }
            ShowEntry();
        }

        static void ShowEntry()
        {
            if (window != null)
                window.Title = entry.Title + ": " + entry.Text + "_";
        }

        class KeyboardInputResult : IAsyncResult
        {
            readonly ManualResetEvent waitHandle = new ManualResetEvent(false);
            readonly AsyncCallback callback;

            public readonly string Title;
            public string Text;

            public KeyboardInputResult(string title, string text, AsyncCallback callback, object state)
            {
                Title = title;
                Text = text ?? "";
                this.callback = callback;
                AsyncState = state;
            }

            public object AsyncState { get; private set; }
            public WaitHandle AsyncWaitHandle { get { return waitHandle; } }
            public bool CompletedSynchronously { get { return false; } }
            public bool IsCompleted { get; private set; }

            public void Complete()
            {
                IsCompleted = true;
                waitHandle.Set();
                if (callback != null)
                    callback(this);
            }
        }
    }
}
