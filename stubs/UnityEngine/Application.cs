// Part of the plain stand-in for the Unity engine (headless): the app's place in the world. Scenes are not
// written, so loading one records its name and creates nothing; Quit and OpenURL are recorded, never acted on.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        // GAME_DATA_PATH, else Headless.PersistentDataPath, else <temp>/game-data; made on demand.
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Headless.PersistentDataPath;
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "game-data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        // Replaces the scene: every object not kept by DontDestroyOnLoad is destroyed at the end of the frame.
        public static void LoadLevel(string name)
        {
            Headless.LoadedScenes.Add(name);
            Headless.UnloadScene();
        }

        public static void LoadLevelAdditive(string name) { Headless.LoadedScenes.Add(name); }

        public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
        {
            Headless.LoadedScenes.Add(levelName);
            return new AsyncOperation();
        }

        public static bool CanStreamedLevelBeLoaded(string levelName) { return true; }

        public static void Quit() { Headless.QuitCalled = true; }

        public static void OpenURL(string url) { Headless.OpenedUrls.Add(url); }

        internal static void Reset()
        {
            platform = RuntimePlatform.LinuxPlayer;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // Only named in `using` lines of the scripts; scenes are loaded through Application.
    public static class SceneManager { }
}
