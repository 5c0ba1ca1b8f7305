// Part of the stand-in for the Unity engine: a sound (a silent placeholder).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal AudioClip()
        {
        }
    }
}
