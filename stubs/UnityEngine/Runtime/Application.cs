// Part of the stand-in for the Unity engine: the application and the device it runs on.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        // The device's network, set by the host.
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;

        // UNITY_PERSISTENT_DATA_PATH (read at each call), else ~/.config/unity3d/Wordful; created if missing.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                path = string.IsNullOrEmpty(path) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "Wordful") : path;
                Directory.CreateDirectory(path);
                return path;
            }
        }

        // No browser here: prints "[OpenURL] url".
        public static void OpenURL(string url) => Engine.Write("[OpenURL] " + url);
    }
}
