// Part of the stand-in for the Unity engine: plays clips by printing them to the log.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() => PlayOneShot(clip);

        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot != null)
            {
                Engine.Write("[Audio] play " + oneShot.name);
            }
        }
    }
}
