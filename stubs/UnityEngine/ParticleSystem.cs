// A stand-in for Unity, written from the game's calls: a particle effect. No particles are made.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public void Stop() { }
    }
}
