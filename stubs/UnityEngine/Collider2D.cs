// A stand-in for Unity, written from the game's calls: the 2D shape of an object that rays hit and
// that touches other shapes. A shape is taken as the rectangle around it.
namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        // The world rectangle around the shape.
        internal abstract void Extent(out float minX, out float minY, out float maxX, out float maxY);

        internal bool Contains(float x, float y)
        {
            float x0, y0, x1, y1;
            Extent(out x0, out y0, out x1, out y1);
            return x >= x0 && x <= x1 && y >= y0 && y <= y1;
        }

        internal bool Overlaps(Collider2D other)
        {
            float ax0, ay0, ax1, ay1, bx0, by0, bx1, by1;
            Extent(out ax0, out ay0, out ax1, out ay1);
            other.Extent(out bx0, out by0, out bx1, out by1);
            return ax0 < bx1 && bx0 < ax1 && ay0 < by1 && by0 < ay1;
        }
    }
}
