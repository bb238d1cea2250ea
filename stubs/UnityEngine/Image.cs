// A stand-in for Unity, written from the game's calls: a UI picture; fillAmount stays within 0..1.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        float fill = 1f;

        public Sprite sprite;

        public float fillAmount
        {
            get { return fill; }
            set { fill = value < 0f ? 0f : (value > 1f ? 1f : value); }
        }
    }
}
