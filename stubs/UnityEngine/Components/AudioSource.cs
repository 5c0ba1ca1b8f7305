// Part of the stand-in for the Unity engine: plays clips by printing them to the log.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool mute;
        private bool playing;
        private double startTime;

        // From Play until Stop, or until a non-looping clip has run its length.
        public bool isPlaying => playing && clip != null && (loop || Time.now - startTime < clip.length);

        public void Play()
        {
            playing = true;
            startTime = Time.now;
            PlayOneShot(clip);
        }

        public void Stop() => playing = false;

        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot != null && !mute)
            {
                Engine.Write("[Audio] play " + oneShot.name);
            }
        }
    }
}
