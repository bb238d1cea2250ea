// A stand-in for Unity, written from the game's calls: a screen size in pixels.
namespace UnityEngine
{
    public struct Resolution
    {
        public int width;
        public int height;
    }
}
