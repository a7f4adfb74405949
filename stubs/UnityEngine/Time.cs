// Stand-in for the Unity engine (not rebuilt): frame time, advanced by Host.Step.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float unscaledTime { get; internal set; }
        public static float realtimeSinceStartup => unscaledTime;
    }
}
