// A stand-in for Unity, written from the game's calls: a scrolling UI area. The game only holds a
// reference to one; it reads and sets nothing on it.
namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour
    {
    }
}
