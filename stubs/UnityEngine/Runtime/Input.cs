// Part of the stand-in for the Unity engine: pointer and back-key state, set by the host.
namespace UnityEngine
{
    public static class Input
    {
        internal static bool held, pendingDown, pendingUp, pendingEscape;
        private static bool down, up, escape;

        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition => Vector3.zero;

        // Held while the host holds the pointer; Down/Up only during the first frame after the host's press/release.
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && escape;

        // Start of a frame: what the host did since the last frame becomes this frame's state.
        internal static void BeginFrame()
        {
            down = pendingDown;
            up = pendingUp;
            escape = pendingEscape;
            pendingDown = pendingUp = pendingEscape = false;
        }

        internal static void Reset()
        {
            held = pendingDown = pendingUp = pendingEscape = down = up = escape = false;
            multiTouchEnabled = true;
        }
    }
}
