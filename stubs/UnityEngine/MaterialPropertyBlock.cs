// A stand-in for Unity, written from the game's calls: named shader values (numbers and colours) for
// one renderer.
using System.Collections.Generic;

namespace UnityEngine
{
    public class MaterialPropertyBlock
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetFloat(string name, float value) { floats[name] = value; }
        public void SetColor(string name, Color value) { colors[name] = value; }

        internal void CopyFrom(MaterialPropertyBlock other)
        {
            floats = new Dictionary<string, float>(other.floats);
            colors = new Dictionary<string, Color>(other.colors);
        }
    }
}
