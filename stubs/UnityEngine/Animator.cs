// A stand-in for Unity, written from the game's calls: an animation state machine. Nothing moves; the
// parameters the game sets are kept and can be read back.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // The names of the bool parameters that are true (a list, so that a copied object gets its own).
        List<string> trueBools = new List<string>();

        public void SetBool(string name, bool value)
        {
            trueBools.Remove(name);
            if (value) trueBools.Add(name);
        }

        public bool GetBool(string name) { return trueBools.Contains(name); }
    }
}
