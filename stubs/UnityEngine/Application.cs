// Stand-in for Unity's UnityEngine.Application and its enums (RuntimePlatform, NetworkReachability,
// SystemLanguage): the program runs as in the Unity editor's play mode on this machine.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11,
        LinuxEditor = 16
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum SystemLanguage
    {
        English = 10,
        French = 14,
        German = 15,
        Indonesian = 20,
        Japanese = 22,
        Korean = 23,
        Portuguese = 28,
        Russian = 30,
        Spanish = 34
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxEditor; }
        }

        public static bool isEditor
        {
            get { return true; }
        }

        public static string version
        {
            get { return "1.0.0"; }
        }

        public static string identifier
        {
            get { return "com.example.game"; }
        }

        internal const string unityVersion = "2021.3.0f1";

        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static SystemLanguage systemLanguage
        {
            get { return SystemLanguage.English; }
        }

        // GAME_PERSISTENT_DATA_PATH, else <AppContext.BaseDirectory>/PersistentData (created on first use).
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(AppContext.BaseDirectory, "PersistentData");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        // Kept inside the persistent folder so that a run (or a test) owns all the files it writes.
        public static string temporaryCachePath
        {
            get
            {
                string path = Path.Combine(persistentDataPath, "TemporaryCache");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string streamingAssetsPath
        {
            get { return EngineHost.StreamingAssetsRoot; }
        }

        // The editor's Assets folder: here the program's own folder.
        public static string dataPath
        {
            get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); }
        }

        // The system browser is a plain stand-in that shows nothing: the app loses the focus to it
        // on the next frame and gets it back on the frame after, as when the player comes back.
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
            EngineHost.Post(() =>
            {
                EngineHost.SetFocus(false);
                EngineHost.Post(() => EngineHost.SetFocus(true));
            });
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }
}
