// Stand-in for the Unity engine (not rebuilt): random numbers.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random _rng = new System.Random();

        // Both ends can come out, as in Unity.
        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)(_rng.Next(int.MaxValue) / (double)(int.MaxValue - 1));
        }

        // The maximum is excluded; min when max <= min.
        public static int Range(int min, int max) { return max > min ? min + _rng.Next(max - min) : min; }
    }
}
