/*
 * Saves and loads the save-slot list as XML in the file "PlatformHack.sav" inside the
 * "PlatformHack" storage container. Each method opens the container, blocks until it is ready, and
 * then works inside using blocks, so the container and stream are disposed on every exit. No
 * exception escapes: a failed save returns false and a failed load returns five empty slots.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using PlatformHack;


namespace PlatformHack
{
    public class SaveGame
    {
        public static bool SaveGameToMemory(StorageDevice device, SaveGameList data)
        {

            // Any exception from the device, container or serializer is caught and reported as a
            // false return.
            try
            {
                IAsyncResult result = device.BeginOpenContainer("PlatformHack", null, null);

                // Blocks the caller until the device has opened the container, so EndOpenContainer
                // gets a finished result.
                result.AsyncWaitHandle.WaitOne();

                using (StorageContainer container = device.EndOpenContainer(result))
                {
                    result.AsyncWaitHandle.Close();

                    string filename = "PlatformHack.sav";

                    // Each save replaces the whole file, so data must carry every slot, not just
                    // the one that changed.
                    if (container.FileExists(filename))
                        container.DeleteFile(filename);

                    using (Stream stream = container.CreateFile(filename))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(SaveGameList));
                        serializer.Serialize(stream, data);
                    }
                }
            }
            catch (Exception)
            {
                // error
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes a single SaveGameData rather than a list, under the same file name.
        /// </summary>
        public static bool SaveGameToMemoryOld(StorageDevice device, SaveGameData data)
        {

            try
            {
                IAsyncResult result = device.BeginOpenContainer("PlatformHack", null, null);

                result.AsyncWaitHandle.WaitOne();

                using (StorageContainer container = device.EndOpenContainer(result))
                {
                    result.AsyncWaitHandle.Close();

                    string filename = "PlatformHack.sav";

                    if (container.FileExists(filename))
                        container.DeleteFile(filename);

                    using (Stream stream = container.CreateFile(filename))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
                        serializer.Serialize(stream, data);
                    }
                }
            }
            catch (Exception)
            {
                // error
                return false;
            }

            return true;
        }

        public static SaveGameList LoadGameFromMemory(StorageDevice device)
        {
            SaveGameList copy;

            try
            {
                IAsyncResult result = device.BeginOpenContainer("PlatformHack", null, null);


                result.AsyncWaitHandle.WaitOne();

                using (StorageContainer container = device.EndOpenContainer(result))
                {
                    result.AsyncWaitHandle.Close();

                    string filename = "PlatformHack.sav";

                    // A missing file is not treated as an error: a fresh five-slot list is
                    // returned, as for a new player.
                    if (!container.FileExists(filename))
                    {
                        return new SaveGameList(true);
                    }

                    using (Stream stream = container.OpenFile(filename, FileMode.Open))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(SaveGameList));
                        // XmlSerializer builds the SaveGameList through its parameterless
                        // constructor and fills gameList from the file, so the slot count is
                        // whatever was saved.
                        copy = (SaveGameList)serializer.Deserialize(stream);
                    }
                }
            }
            catch (Exception)
            {
                // Any read or parse failure returns the same five empty slots as a missing file,
                // so callers never get null.
                return new SaveGameList(true);
            }

            return copy;
        }
    }
}
