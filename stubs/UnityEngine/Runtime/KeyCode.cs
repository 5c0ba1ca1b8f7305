// Part of the stand-in for the Unity engine: the key codes (only the back key here).
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27
    }
}
