// A stand-in for Unity, written from the game's calls: the base of the things a coroutine waits for.
namespace UnityEngine
{
    public class YieldInstruction
    {
    }
}
