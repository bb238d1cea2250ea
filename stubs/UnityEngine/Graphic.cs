// A stand-in for Unity, written from the game's calls: a UI element drawn in one colour.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }
}
