/*
 * Stand-in for XNA's Microsoft.Xna.Framework.Storage, which MonoGame does not ship. It does real
 * file I/O: a container is the folder <LocalApplicationData>/PlatformHack/<container name>/ (on
 * Linux $XDG_DATA_HOME or ~/.local/share). The selector and the container open at once.
 */
using System;
using System.IO;
using System.Threading;

namespace Microsoft.Xna.Framework.Storage
{
    /// <summary>
    /// An asynchronous call that is already complete when it is returned.
    /// </summary>
    public class CompletedAsyncResult : IAsyncResult
    {
        readonly ManualResetEvent waitHandle = new ManualResetEvent(true);

        public CompletedAsyncResult(object asyncState)
        {
            AsyncState = asyncState;
        }

        public object AsyncState { get; private set; }
        public WaitHandle AsyncWaitHandle { get { return waitHandle; } }
        public bool CompletedSynchronously { get { return true; } }
        public bool IsCompleted { get { return true; } }
    }

    public class StorageDevice
    {
        public bool IsConnected { get { return true; } }

        public static IAsyncResult BeginShowSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            // The callback runs before this returns, and EndShowSelector always gives a device,
            // whereas XNA calls back later and gives null if the selector is cancelled.
            return Complete(callback, state);
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return new StorageDevice();
        }

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            return Complete(callback, displayName);
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
                Environment.SpecialFolderOption.DoNotVerify),
                "PlatformHack", (string)result.AsyncState);
            Directory.CreateDirectory(folder);
            return new StorageContainer(folder);
        }

        static IAsyncResult Complete(AsyncCallback callback, object state)
        {
            IAsyncResult result = new CompletedAsyncResult(state);
            if (callback != null)
                callback(result);
            return result;
        }
    }

    public class StorageContainer : IDisposable
    {
        readonly string folder;

        public StorageContainer(string folder)
        {
            this.folder = folder;
        }

        public bool FileExists(string file)
        {
            return File.Exists(Path.Combine(folder, file));
        }

        public void DeleteFile(string file)
        {
            File.Delete(Path.Combine(folder, file));
        }

        public Stream CreateFile(string file)
        {
            return File.Create(Path.Combine(folder, file));
        }

        public Stream OpenFile(string file, FileMode fileMode)
        {
            return File.Open(Path.Combine(folder, file), fileMode);
        }

        /// <summary>
        /// Empty, since files go straight to disk, whereas XNA's Dispose commits the container's
        /// changes.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
