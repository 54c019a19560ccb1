// Stand-in for UnityEngine.Application and RuntimePlatform (engine stand-in, see README): an Android player whose
// data folder is GAME_DATA_DIR (default ./savedata) and whose scenes come from Engine.SceneLoader.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }

    public static class Application
    {
        /// <summary>
        /// This is always Android here, whatever the host; Unity reports the platform it actually
        /// runs on.
        /// </summary>
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                dir = Path.GetFullPath(string.IsNullOrEmpty(dir) ? Path.Combine(Directory.GetCurrentDirectory(), "savedata") : dir);
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// The address is only printed here; Unity asks the device to open it.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }

        public static void Quit()
        {
            Engine.Quit = true;
        }

        [Obsolete("Use SceneManager.LoadSceneAsync")]
        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            AsyncOperation operation = new AsyncOperation();
            Engine.LoadLevel(levelName, operation);
            return operation;
        }
    }
}
