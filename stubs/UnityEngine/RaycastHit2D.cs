// A stand-in for Unity, written from the game's calls: what a ray hit; collider is null for no hit.
namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Collider2D collider;
    }
}
