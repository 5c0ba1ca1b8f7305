// Part of the stand-in for the Unity engine: a particle effect that only keeps its state.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public float time;
        public float duration = 1f;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}
