// A stand-in for Unity, written from the game's calls: a particle effect. It plays from the start, as
// the scenes' effects did, until it is stopped.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; } = true;

        public void Stop() { isPlaying = false; }
    }
}
