// A stand-in for Unity, written from the game's calls: a sound player. No sound is made; its volume
// is kept.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public void Play() { }
        public void Pause() { }
    }
}
