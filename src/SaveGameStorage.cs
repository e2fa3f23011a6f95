/*
 * Saves and loads one SaveGame as an XML file in a storage container, asking the player for a
 * storage device through the Guide when needed. Save and Load are polled: each call moves its own
 * request flags one step and returns, and the caller keeps calling until saveFinished or
 * loadFinished turns true. The device found by one operation is kept in device, and
 * deviceRequested decides whether the next Save shows the selector again or writes straight to the
 * device it already has.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;

namespace wellato
{
    public class SaveGameStorage
    {
        public bool saveFinished;
        public bool saveRequested;
        public bool loadRequested;
        public bool loadFinished;
        public IAsyncResult result;
        public StorageDevice device;
        public SaveGame storageSG;
        /// <summary>
        /// Starts true, so the first Save shows the device selector; a finished Save or Load clears
        /// it so later saves reuse the device.
        /// </summary>
        public bool deviceRequested = true;

        public IAsyncResult GetStorage()
        {
            return Guide.BeginShowStorageDeviceSelector(null, null);
        }

        public void Save(SaveGame sg)
        {
            // A device that was never chosen or has since been disconnected forces the selector to
            // be shown again.
            if (device == null || !device.IsConnected)
            {
                deviceRequested = true;
            }

            // The selector is only opened while no Guide screen is up, so a call made during
            // another Guide screen just waits for a later call.
            if (!saveFinished && !Guide.IsVisible && !saveRequested && deviceRequested)
            {
                result = GetStorage();
                saveRequested = true;
            }

            // Until the player finishes with the selector, IsCompleted stays false and the call
            // returns with nothing written.
            if (saveRequested && result.IsCompleted && deviceRequested)
            {
                device = Guide.EndShowStorageDeviceSelector(result);

                if (device == null)
                {
                    // A null device means no device was picked; clearing saveRequested lets the
                    // next call open the selector again.
                    saveRequested = false;
                    return;
                }

                StorageContainer container;
                string filename;

                container = device.OpenContainer("WellatoSave");

                filename = Path.Combine(container.Path, "savegame.xml");

                // Save the file
                using (container)
                using (FileStream fs = File.Open(filename, FileMode.Create))
                {
                    // FileMode.Create above truncates any older save, so the file holds only this
                    // SaveGame.
                    XmlSerializer XmlSer = new XmlSerializer(typeof(SaveGame));
                    XmlSer.Serialize(fs, sg);
                }
                
                saveRequested = false;
                saveFinished = true;
                deviceRequested = false;
            }

            // Runs only when a device is already held, writing without the selector; after the
            // branch above has saved, saveFinished is already true and this is skipped.
            if (!saveFinished && !deviceRequested)
            {
                StorageContainer container;
                string filename;

                container = device.OpenContainer("WellatoSave");
                
                filename = Path.Combine(container.Path, "savegame.xml");

                // Save the file
                using (container)
                using (FileStream fs = File.Open(filename, FileMode.Create))
                {
                    XmlSerializer XmlSer = new XmlSerializer(typeof(SaveGame));
                    XmlSer.Serialize(fs, sg);
                }

                saveRequested = false;
                saveFinished = true;
            }
        }

        public void Load()
        {
            // Unlike Save, this ignores deviceRequested, so every load shows the selector.
            if (!loadFinished && !Guide.IsVisible && !loadRequested)
            {
                result = GetStorage();
                loadRequested = true;
            }

            if (loadRequested && result.IsCompleted)
            {
                device = Guide.EndShowStorageDeviceSelector(result);

                if (device == null)
                {
                    loadRequested = false;
                    return;
                }

                StorageContainer container;
                string filename;

                container = device.OpenContainer("WellatoSave");

                filename = Path.Combine(container.Path, "savegame.xml");

                if (!File.Exists(filename))
                {
                    // A missing save file yields a new default SaveGame rather than an error.
                    storageSG = new SaveGame();
                }
                else
                {
                    // Open the file
                    using (FileStream fs = File.Open(filename, FileMode.Open, FileAccess.Read))
                    {
                        // Read the data from the file. A save that can't be read is treated as
                        // missing.
                        XmlSerializer XmlSer = new XmlSerializer(typeof(SaveGame));
                        try
                        {
                            storageSG = (SaveGame)XmlSer.Deserialize(fs);
                        }
                        catch (InvalidOperationException)
                        {
                            storageSG = new SaveGame();
                        }
                    }
                }

                container.Dispose();

                loadRequested = false;
                // Marks the chosen device as known, so a later Save writes to it without asking
                // again.
                deviceRequested = false;
                loadFinished = true;                
            }
        }
    }
}
