// Part of the stand-in for the Unity engine: a rotation, kept as its Euler angles.
using System;

namespace UnityEngine
{
    // A rotation; no rotation maths, it only remembers its Euler angles in degrees.
    [Serializable]
    public struct Quaternion
    {
        public Vector3 eulerAngles { get; set; }

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };

        public override string ToString() => "Euler" + eulerAngles;
    }
}
