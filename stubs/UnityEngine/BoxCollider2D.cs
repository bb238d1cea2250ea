// A stand-in for Unity, written from the game's calls: a rectangle of the given size around the
// object's position (moved by offset), in world units.
namespace UnityEngine
{
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        public Vector2 offset;

        internal override void Extent(out float minX, out float minY, out float maxX, out float maxY)
        {
            Vector3 p = transform.position;
            minX = p.x + offset.x - size.x / 2f;
            maxX = p.x + offset.x + size.x / 2f;
            minY = p.y + offset.y - size.y / 2f;
            maxY = p.y + offset.y + size.y / 2f;
        }
    }
}
