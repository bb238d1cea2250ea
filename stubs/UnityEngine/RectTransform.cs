// A stand-in for Unity, written from the game's calls: the Transform of a UI element, with a size.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
    }
}
