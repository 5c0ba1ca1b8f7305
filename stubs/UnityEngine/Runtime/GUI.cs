// Part of the stand-in for the Unity engine: immediate-mode GUI state (kept, not drawn).
namespace UnityEngine
{
    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
    }
}
