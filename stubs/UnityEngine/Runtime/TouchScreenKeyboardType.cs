// Part of the stand-in for the Unity engine: the kinds of on-screen keyboard.
namespace UnityEngine
{
    public enum TouchScreenKeyboardType
    {
        Default,
        ASCIICapable
    }
}
