// A stand-in for Unity, written from the game's calls: maths constants.
namespace UnityEngine
{
    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
    }
}
