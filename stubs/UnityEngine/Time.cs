// A stand-in for Unity, written from the game's calls: simulated time, advanced by EngineLoop.Step.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now, realNow;

        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get { return (float)now; } }
        public static float realtimeSinceStartup { get { return (float)realNow; } }
        public static int frameCount { get; internal set; }
    }
}
