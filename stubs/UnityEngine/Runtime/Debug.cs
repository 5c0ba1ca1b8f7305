// Part of the stand-in for the Unity engine: logging through Engine.Log.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Engine.Write(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => Log("[Warning] " + (message ?? "Null"));
        public static void LogError(object message) => Log("[Error] " + (message ?? "Null"));
    }
}
