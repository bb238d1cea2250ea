// A stand-in for Unity, written from the game's calls: a picture. The art is blank; a sprite is
// known by its name only.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
