// A stand-in for Unity, written from the game's calls: the other shape in a touch between two objects.
namespace UnityEngine
{
    public class Collision2D
    {
        Collider2D other;

        internal Collision2D(Collider2D other) { this.other = other; }

        public GameObject gameObject { get { return other.gameObject; } }
        public Transform transform { get { return other.transform; } }
    }
}
