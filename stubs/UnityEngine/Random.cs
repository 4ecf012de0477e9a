// Stand-in for the Unity engine (UnityEngine): the engine's shared random number generator.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        internal static void Reseed(int seed) { rng = new System.Random(seed); }

        // Upper bound excluded; returns min when the range is empty.
        public static int Range(int min, int max) => max > min ? rng.Next(min, max) : min;

        // Both bounds included.
        public static float Range(float min, float max) => min + (max - min) * value;

        // 0 to 1, both included.
        public static float value => rng.Next(0, (1 << 24) + 1) / (float)(1 << 24);
    }
}
