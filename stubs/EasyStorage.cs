// Replacement for the EasyStorage save library, which no registry serves. The storage device is
// a folder on this computer; a PC has no device picker, so PromptForDevice selects that folder
// and DeviceSelected is raised from the next Update.
using System;
using System.IO;
using Microsoft.Xna.Framework;

namespace EasyStorage
{
    public enum Language
    {
        English
    }

    public static class EasyStorageSettings
    {
        /// <summary>The folder has no prompts to translate, so the languages are only accepted.</summary>
        public static void SetSupportedLanguages(params Language[] languages) { }
    }

    public delegate void FileAction(Stream stream);

    public interface ISaveDevice
    {
        void Save(string containerName, string fileName, FileAction saveAction);

        void Load(string containerName, string fileName, FileAction loadAction);
    }

    public enum SaveDeviceEventResponse
    {
        Nothing,
        Prompt,
        Force
    }

    public class SaveDeviceEventArgs : EventArgs
    {
        public SaveDeviceEventResponse Response { get; set; }
    }

    public class SharedSaveDevice : IGameComponent, IUpdateable, ISaveDevice
    {
        /// <summary>The device's folder, under the user's home; a test may point it elsewhere.</summary>
        internal static string RootDirectory = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify),
            "ArcadeGame", "SaveDevice");

        private bool selectionPending;

        public event EventHandler DeviceSelected;
        public event EventHandler<SaveDeviceEventArgs> DeviceSelectorCanceled;
        public event EventHandler<SaveDeviceEventArgs> DeviceDisconnected;
        public event EventHandler<EventArgs> EnabledChanged;
        public event EventHandler<EventArgs> UpdateOrderChanged;

        public bool Enabled { get { return true; } }

        public int UpdateOrder { get { return 0; } }

        public void Initialize() { }

        public void PromptForDevice()
        {
            selectionPending = true;
        }

        public void Update(GameTime gameTime)
        {
            if (selectionPending)
            {
                selectionPending = false;
                if (DeviceSelected != null)
                    DeviceSelected(this, EventArgs.Empty);
            }
        }

        public void Save(string containerName, string fileName, FileAction saveAction)
        {
            var container = Path.Combine(RootDirectory, containerName);
            Directory.CreateDirectory(container);
            using (var stream = File.Create(Path.Combine(container, fileName)))
            {
                saveAction(stream);
            }
        }

        /// <summary>A file that is not there throws FileNotFoundException.</summary>
        public void Load(string containerName, string fileName, FileAction loadAction)
        {
            using (var stream = File.OpenRead(Path.Combine(RootDirectory, containerName, fileName)))
            {
                loadAction(stream);
            }
        }
    }
}
