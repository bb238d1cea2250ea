// A stand-in for Unity, written from the game's calls: a UI label. Setting null leaves an empty text.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        string shown = "";

        public int fontSize = 14;

        public string text
        {
            get { return shown; }
            set { shown = value ?? ""; }
        }
    }
}
