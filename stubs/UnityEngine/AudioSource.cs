// A stand-in for Unity, written from the game's calls: a sound player. No sound is made; its volume
// and whether it plays are kept.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
    }
}
