// A stand-in for Unity, written from the game's calls: simulated time, advanced by EngineLoop.Step.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now;

        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }
}
