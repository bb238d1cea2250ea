// A stand-in for Unity, written from the game's calls: loads a scene at the end of the current frame,
// through the builder the host registered under that name (see EngineLoop).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { EngineLoop.RequestScene(sceneName); }
    }
}
