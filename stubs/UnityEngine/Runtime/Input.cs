// Part of the stand-in for the Unity engine: pointer and back-key state, set by the host.
namespace UnityEngine
{
    public static class Input
    {
        internal static bool held, pendingUp, pendingEscape;
        private static bool up, escape;

        public static bool multiTouchEnabled { get; set; } = true;

        // Held while the host holds the pointer; Up only during the first frame after the host's press/release.
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && escape;

        // Start of a frame: what the host did since the last frame becomes this frame's state.
        internal static void BeginFrame()
        {
            up = pendingUp;
            escape = pendingEscape;
            pendingUp = pendingEscape = false;
        }

        internal static void Reset()
        {
            held = pendingUp = pendingEscape = up = escape = false;
            multiTouchEnabled = true;
        }
    }
}
