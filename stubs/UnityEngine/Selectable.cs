// A stand-in for Unity, written from the game's calls: a UI control that can be made unusable.
// Its image is the one set for it, or else the Image on its own object.
namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        Image targetImage;

        public bool interactable = true;

        public Image image
        {
            get { return targetImage != null ? targetImage : GetComponent<Image>(); }
            set { targetImage = value; }
        }
    }
}
