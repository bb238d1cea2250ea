// A stand-in for Unity, written from the game's calls: a UI scrollbar; value and size stay within 0..1.
namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        float position;
        float handle = 0.2f;

        public float value
        {
            get { return position; }
            set { position = value < 0f ? 0f : (value > 1f ? 1f : value); }
        }

        public float size
        {
            get { return handle; }
            set { handle = value < 0f ? 0f : (value > 1f ? 1f : value); }
        }
    }
}
