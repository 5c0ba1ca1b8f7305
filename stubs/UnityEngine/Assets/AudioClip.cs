// Part of the stand-in for the Unity engine: a sound (a silent placeholder one second long).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal AudioClip()
        {
        }

        public float length => 1f;
    }
}
