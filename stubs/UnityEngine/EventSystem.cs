// A stand-in for Unity, written from the game's calls: the object that hands pointer and key events
// to the UI. Two scripts import its namespace but use nothing from it; here the host passes clicks on.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
    }
}
