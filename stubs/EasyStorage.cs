// Stand-in for EasyStorage, the Xbox save-device library (not on NuGet). There is one device, the disk:
// each container is a folder, each file a file, under the user's data folder
// (Environment.SpecialFolder.LocalApplicationData, so XDG_DATA_HOME points it elsewhere).
using System;
using System.IO;
using Microsoft.Xna.Framework;

namespace EasyStorage
{
    public interface IAsyncSaveDevice
    {
        bool IsReady { get; }
        void SaveAsync(string containerName, string fileName, Action<Stream> saveAction);
        bool FileExists(string containerName, string fileName);
        void Load(string containerName, string fileName, Action<Stream> loadAction);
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

    public abstract class SaveDevice : IGameComponent, IAsyncSaveDevice
    {
        protected string folder;

        public bool IsReady
        {
            get { return folder != null; }
        }

        public void Initialize()
        {
        }

        string PathOf(string containerName, string fileName)
        {
            return Path.Combine(folder, containerName, fileName);
        }

        /// <summary>
        /// Runs saveAction on the calling thread and returns only once the file is closed, whereas
        /// EasyStorage's SaveAsync does the save in the background.
        /// </summary>
        public void SaveAsync(string containerName, string fileName, Action<Stream> saveAction)
        {
            string path = PathOf(containerName, fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (FileStream stream = File.Create(path))
            {
                saveAction(stream);
            }
        }

        public bool FileExists(string containerName, string fileName)
        {
            return File.Exists(PathOf(containerName, fileName));
        }

        public void Load(string containerName, string fileName, Action<Stream> loadAction)
        {
            using (FileStream stream = File.OpenRead(PathOf(containerName, fileName)))
            {
                loadAction(stream);
            }
        }
    }

    public class SharedSaveDevice : SaveDevice
    {
        public event EventHandler<SaveDeviceEventArgs> DeviceSelectorCanceled;
        public event EventHandler<SaveDeviceEventArgs> DeviceDisconnected;
        public event EventHandler DeviceSelected;

        public void PromptForDevice()
        {
            folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            if (DeviceSelected != null)
            {
                DeviceSelected(this, EventArgs.Empty);
            }
        }
    }
}
