/*
 * Loads clips by name through ResMgr and plays them on two AudioSources that Awake adds to this
 * object: one for one-shot effects and one that loops for music. Effect calls check Sound when
 * they are made and scale by SoundVolume. The Music and MusicVolume setters act on the music
 * source straight away, and PlayMusic applies both again when it starts a clip. Instance is set in
 * Awake and cleared in OnDestroy.
 */
using UnityEngine;

namespace BRAVANIA
{
    /// <summary>
    /// Plays the game's sounds, loaded from the Audio resources by name. Sound and Music switch
    /// the effects and the background music; the volumes scale them. A clip with count variants
    /// is stored as name_1 .. name_count, and one of them is picked at random.
    /// </summary>
    public class AudioManager : MonoBehaviour
    {
        /// <summary>
        /// Points at the most recently awoken manager, or null once it is destroyed.
        /// </summary>
        public static AudioManager Instance = null;

        private bool m_sound = true;
        private bool m_music = true;
        private float m_musicVolume = 1.0f;
        private float m_soundVolume = 1.0f;
        private AudioSource m_source = null;
        private AudioSource m_musicSource = null;

        void Awake()
        {
            Instance = this;
            m_source = gameObject.AddComponent<AudioSource>();
            m_musicSource = gameObject.AddComponent<AudioSource>();
            m_musicSource.loop = true;
        }

        void OnDestroy()
        {
            Instance = null;
        }

        public bool Sound
        {
            get { return m_sound; }
            // Only gates later Play calls. One-shots already playing keep going.
            set { m_sound = value; }
        }

        public bool Music
        {
            get { return m_music; }
            set
            {
                m_music = value;
                // Muting rather than stopping leaves the track running, so switching music back on
                // makes it heard again.
                m_musicSource.mute = !value;
            }
        }

        public float MusicVolume
        {
            get { return m_musicVolume; }
            set
            {
                m_musicVolume = value;
                m_musicSource.volume = value;
            }
        }

        public float SoundVolume
        {
            get { return m_soundVolume; }
            // Applied at the next play. One-shots already playing keep their volume.
            set { m_soundVolume = value; }
        }

        public void PlayMusic(string name)
        {
            AudioClip clip = LoadClip(name);
            if (null == clip)
            {
                return;
            }
            m_musicSource.clip = clip;
            m_musicSource.volume = m_musicVolume;
            m_musicSource.mute = !m_music;
            // Replaces whatever track the music source was playing.
            m_musicSource.Play();
        }

        public void Play(string name)
        {
            Play(name, 1.0f);
        }

        public void Play(string name, float volume)
        {
            if (!m_sound)
            {
                return;
            }
            AudioClip clip = LoadClip(name);
            if (null != clip)
            {
                // The final volume is the given volume times SoundVolume. For example, 0.5 times
                // 0.8 is 0.4.
                m_source.PlayOneShot(clip, volume * m_soundVolume);
            }
        }

        public void Play(string name, int count, AudioSource source)
        {
            if (!m_sound)
            {
                return;
            }
            // Random.Range with ints excludes its maximum, hence count + 1. For example, count 3
            // picks name_1, name_2 or name_3. A count of 1 or less uses the bare name.
            string clipName = count > 1 ? string.Format("{0}_{1}", name, Random.Range(1, count + 1)) : name;
            AudioClip clip = LoadClip(clipName);
            if (null == clip)
            {
                // This overload plays at SoundVolume alone. It uses the shared effects source when
                // no source is given.
                return;
            }
            (null != source ? source : m_source).PlayOneShot(clip, m_soundVolume);
        }

        /// <summary>
        /// Silences every sound source of the object and its children (an effect spawned while
        /// sound is off).
        /// </summary>
        public void MuteSound(GameObject obj)
        {
            if (null == obj)
            {
                return;
            }
            // The overload without an argument leaves out inactive children.
            foreach (AudioSource source in obj.GetComponentsInChildren<AudioSource>())
            {
                source.mute = true;
            }
        }

        private AudioClip LoadClip(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            // The cast yields null for an asset that is not an AudioClip, and each caller skips a
            // null clip.
            return ResMgr.Instance.Load(ResType.ResType_Audio, name) as AudioClip;
        }
    }
}
