// A stand-in for Unity, written from the game's calls: marks a script that also runs in the editor.
// There is no editor here, so the mark changes nothing.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : System.Attribute
    {
    }
}
