// A stand-in for Unity, written from the game's calls: the outline drawn around a UI text, with its
// colour and its width in x and y.
namespace UnityEngine.UI
{
    public class Outline : MonoBehaviour
    {
        public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
        public Vector2 effectDistance = new Vector2(1f, -1f);
    }
}
