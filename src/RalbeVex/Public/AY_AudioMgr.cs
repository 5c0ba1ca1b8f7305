/*
 * Plays clips from Resources/Audio unless muted, through two lazily made AudioSources that survive
 * scene loads.
 */
using UnityEngine;

namespace RalbeVex.Public
{
    /// <summary>
    /// Plays Audio/<name> unless the sound is muted; the mute switch is kept in AY_Data.
    /// </summary>
    public static class AY_AudioMgr
    {
        private static AudioSource soundSource;
        private static AudioSource longSource;

        public static bool soundMute
        {
            get { return AY_Data.GetBool("audio", "soundMute", false); }
            set { AY_Data.SetBool("audio", "soundMute", value); }
        }

        /// <summary>
        /// Creates the source's GameObject the first time it is asked for and reuses it after that.
        /// </summary>
        private static AudioSource Source(ref AudioSource source, string name)
        {
            if (source == null)
            {
                GameObject go = new GameObject(name);
                Object.DontDestroyOnLoad(go);
                source = go.AddComponent<AudioSource>();
            }
            return source;
        }

        public static void PlaySound(string name)
        {
            if (!soundMute)
            {
                // PlayOneShot lets short sounds overlap on one source.
                Source(ref soundSource, "AY_Sound").PlayOneShot(Resources.Load<AudioClip>("Audio/" + name));
            }
        }

        public static void PlayLongSound(string name)
        {
            if (!soundMute)
            {
                AudioSource source = Source(ref longSource, "AY_LongSound");
                // The long source plays one clip at a time, and a new call replaces the clip.
                // Muting is checked only when a sound starts.
                source.clip = Resources.Load<AudioClip>("Audio/" + name);
                source.Play();
            }
        }
    }
}
