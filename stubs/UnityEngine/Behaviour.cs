// A stand-in for Unity, written from the game's calls: a component that can be switched on and off.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool enabledSelf = true;

        public bool enabled
        {
            get { return enabledSelf; }
            set
            {
                if (enabledSelf == value) return;
                enabledSelf = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null) mb.Refresh();
            }
        }
    }
}
