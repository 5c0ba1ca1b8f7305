// Part of the stand-in for the Unity engine: random numbers.
namespace UnityEngine
{
    // Unity's static random source.
    public static class Random
    {
        private static readonly System.Random rng = new System.Random();

        // A float in [0, 1].
        public static float value => (float)rng.NextDouble();

        // An int in [min, max); min when the range is empty.
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);

        public static float Range(float min, float max) => min + (max - min) * value;
    }
}
