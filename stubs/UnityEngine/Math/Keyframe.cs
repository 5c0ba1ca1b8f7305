// Part of the stand-in for the Unity engine: one key of an animation curve.
using System;

namespace UnityEngine
{
    // A (time, value) key.
    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }
}
