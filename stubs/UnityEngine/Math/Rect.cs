// Part of the stand-in for the Unity engine: the rectangle value type.
using System;

namespace UnityEngine
{
    // A rectangle given by its corner and size.
    [Serializable]
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public override string ToString() => $"(x:{x}, y:{y}, width:{width}, height:{height})";
    }
}
