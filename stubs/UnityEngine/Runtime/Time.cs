// Part of the stand-in for the Unity engine: frame time, driven by Engine.Tick.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        internal static float delta;
        internal static int frame;
        internal static bool inFixedUpdate;

        // Seconds since the start (or the last Engine.Reset), fixed within a frame.
        public static float time => (float)now;

        // The last tick's length; the fixed step inside FixedUpdate.
        public static float deltaTime => inFixedUpdate ? fixedDeltaTime : delta;
        public static float fixedDeltaTime => 0.02f;
        public static int frameCount => frame;

        // Wall-clock seconds since the process started; it moves within a frame.
        public static float realtimeSinceStartup => (float)(System.DateTime.Now - started).TotalSeconds;
        private static readonly System.DateTime started = System.Diagnostics.Process.GetCurrentProcess().StartTime;
    }
}
