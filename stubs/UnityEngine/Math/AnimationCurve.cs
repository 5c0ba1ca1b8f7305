// Part of the stand-in for the Unity engine: a curve evaluated linearly between keys.
using System;
using System.Linq;

namespace UnityEngine
{
    // A curve through keys; Evaluate is linear between keys and clamped outside them.
    [Serializable]
    public class AnimationCurve
    {
        private Keyframe[] m_Keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public Keyframe[] keys
        {
            get => (Keyframe[])(m_Keys ?? new Keyframe[0]).Clone();
            set => m_Keys = (value ?? new Keyframe[0]).OrderBy(k => k.time).ToArray();
        }

        public static AnimationCurve Linear(float t0, float v0, float t1, float v1) => new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1));

        public float Evaluate(float time)
        {
            Keyframe[] k = keys; // a serializer-made curve may have none
            if (k.Length == 0)
            {
                return 0f;
            }
            int i = Array.FindIndex(k, e => e.time >= time);
            if (i <= 0)
            {
                return i == 0 ? k[0].value : k[k.Length - 1].value;
            }
            float span = k[i].time - k[i - 1].time;
            return k[i - 1].value + (k[i].value - k[i - 1].value) * (span <= 0f ? 1f : (time - k[i - 1].time) / span);
        }
    }
}
