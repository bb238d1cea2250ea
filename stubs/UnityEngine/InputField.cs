// A stand-in for Unity, written from the game's calls: a UI text entry. Setting null leaves it empty.
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        string typed = "";

        public string text
        {
            get { return typed; }
            set { typed = value ?? ""; }
        }
    }
}
