// A stand-in for Unity, written from the game's calls: the log, written to the error stream so that
// it stays apart from what the host shows on screen.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.Error.WriteLine(message);
        }
    }
}
