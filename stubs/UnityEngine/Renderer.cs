// A stand-in for Unity, written from the game's calls: something drawn in the world, with its sorting
// layer and order, and the shader values set on it alone through a property block.
namespace UnityEngine
{
    public class Renderer : Component
    {
        MaterialPropertyBlock properties = new MaterialPropertyBlock();

        public bool enabled = true;
        public int sortingLayerID;
        public string sortingLayerName = "Default";
        public int sortingOrder;

        public void GetPropertyBlock(MaterialPropertyBlock block) { block.CopyFrom(properties); }
        public void SetPropertyBlock(MaterialPropertyBlock block) { properties.CopyFrom(block); }
    }
}
