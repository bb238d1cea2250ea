// A stand-in for Unity, written from the game's calls: a sprite drawn in the world, tinted by a colour.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}
