using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace BRAVANIA
{
    /// <summary>
    /// Sound effects, slot sounds (story voices) and background music. Clips are loaded through
    /// ResMgr as ResType_Audio. Sound and Music switch effects and music on or off; the volumes are
    /// from 0 to 1.
    /// </summary>
    public class AudioManager : MonoBehaviour
    {
        public static AudioManager Instance;

        private AudioSource m_effectSource;
        private AudioSource m_backgroundSource;
        private List<AudioSource> m_slots = new List<AudioSource>();
        private List<AudioSource> m_pausedSources = new List<AudioSource>();
        private float m_backgroundVolume = 1f;
        private float m_backgroundScale = 1f;
        private bool m_sound = true;
        private bool m_music = true;
        private float m_musicVolume = 1f;

        public float SoundVolume = 1f;

        void Awake()
        {
            Instance = this;
            m_effectSource = gameObject.AddComponent<AudioSource>();
            m_backgroundSource = gameObject.AddComponent<AudioSource>();
            m_backgroundSource.loop = true;
        }

        void OnDestroy()
        {
            Instance = null;
        }

        public bool Sound
        {
            get { return m_sound; }
            set { m_sound = value; }
        }

        /// <summary>
        /// Turning music off pauses the background, turning it on resumes it.
        /// </summary>
        public bool Music
        {
            get { return m_music; }
            set
            {
                m_music = value;
                if (!m_music)
                {
                    m_backgroundSource.Pause();
                }
                else if (m_backgroundSource.clip != null)
                {
                    m_backgroundSource.Play();
                }
            }
        }

        public float MusicVolume
        {
            get { return m_musicVolume; }
            set
            {
                m_musicVolume = value;
                UpdateBackgroundVolume();
            }
        }

        public void Play(string name, float volume)
        {
            Play(name, 1, null, volume);
        }

        /// <summary>
        /// A name ending in "_N" with count N above 1 has N variants "_1" to "_N"; one is picked at
        /// random. Without a source the manager's own source plays it.
        /// </summary>
        public void Play(string name, int count, AudioSource source = null, float volume = 1f)
        {
            if (!m_sound || string.IsNullOrEmpty(name))
            {
                return;
            }
            if (count > 1)
            {
                name = name.Substring(0, name.Length - 1) + Random.Range(1, count + 1);
            }
            AudioClip clip = LoadClip(name);
            if (clip == null)
            {
                return;
            }
            if (source == null)
            {
                source = m_effectSource;
            }
            source.PlayOneShot(clip, volume * SoundVolume);
        }

        /// <summary>
        /// Plays on a slot of its own, so it can be stopped and measured; returns the slot, or -1
        /// when nothing plays.
        /// </summary>
        public int PlayInSlot(string name, bool loop, float volume)
        {
            if (!m_sound)
            {
                return -1;
            }
            AudioClip clip = LoadClip(name);
            if (clip == null)
            {
                return -1;
            }
            int slot = m_slots.IndexOf(null);
            if (slot < 0)
            {
                slot = m_slots.Count;
                m_slots.Add(null);
            }
            AudioSource source = gameObject.AddComponent<AudioSource>();
            source.clip = clip;
            source.loop = loop;
            source.volume = volume * SoundVolume;
            source.Play();
            m_slots[slot] = source;
            return slot;
        }

        public void StopBySlot(int slot)
        {
            if (slot < 0 || slot >= m_slots.Count || m_slots[slot] == null)
            {
                return;
            }
            m_slots[slot].Stop();
            Destroy(m_slots[slot]);
            m_slots[slot] = null;
        }

        /// <summary>
        /// The clip length in seconds, or 0 for an empty slot.
        /// </summary>
        public float GetSlotAudioLength(int slot)
        {
            if (slot < 0 || slot >= m_slots.Count || m_slots[slot] == null || m_slots[slot].clip == null)
            {
                return 0f;
            }
            return m_slots[slot].clip.length;
        }

        /// <summary>
        /// Starts the music at the given volume, fading in over fadeTime seconds.
        /// </summary>
        public void PlayBackground(string name, float volume, float fadeTime)
        {
            AudioClip clip = LoadClip(name);
            if (clip == null)
            {
                return;
            }
            StopCoroutine("FadeBackground");
            m_backgroundSource.clip = clip;
            m_backgroundVolume = volume;
            if (m_music)
            {
                m_backgroundSource.Play();
            }
            StartCoroutine("FadeBackground", new Vector2(0f, fadeTime));
        }

        public void StopBackground(float fadeTime)
        {
            StopCoroutine("FadeBackground");
            StartCoroutine("FadeBackground", new Vector2(-1f, fadeTime));
        }

        /// <summary>
        /// Scales the music volume until RestoreBackgroundVolume, e.g. 0.5 halves it.
        /// </summary>
        public void ModifyBackgroundVolume(float scale)
        {
            m_backgroundScale = scale;
            UpdateBackgroundVolume();
        }

        public void RestoreBackgroundVolume()
        {
            m_backgroundScale = 1f;
            UpdateBackgroundVolume();
        }

        /// <summary>
        /// Pauses what is playing; ResumeAll plays those sources on.
        /// </summary>
        public void PauseAll()
        {
            m_pausedSources.Clear();
            foreach (AudioSource source in gameObject.GetComponents<AudioSource>())
            {
                if (source.isPlaying)
                {
                    source.Pause();
                    m_pausedSources.Add(source);
                }
            }
        }

        public void ResumeAll()
        {
            foreach (AudioSource source in m_pausedSources)
            {
                if (source != null)
                {
                    source.Play();
                }
            }
            m_pausedSources.Clear();
        }

        /// <summary>
        /// Mutes the sounds an effect object carries, used while Sound is off.
        /// </summary>
        public void MuteSound(GameObject go)
        {
            if (go == null)
            {
                return;
            }
            foreach (AudioSource source in go.GetComponentsInChildren<AudioSource>())
            {
                source.mute = true;
            }
        }

        private AudioClip LoadClip(string name)
        {
            if (ResMgr.Instance == null)
            {
                return null;
            }
            return ResMgr.Instance.Load(ResType.ResType_Audio, name) as AudioClip;
        }

        private void UpdateBackgroundVolume()
        {
            m_backgroundSource.volume = m_backgroundVolume * m_backgroundScale * m_musicVolume;
        }

        // fade.x is the start factor (-1 fades out from the current volume and stops), fade.y the time.
        private IEnumerator FadeBackground(Vector2 fade)
        {
            bool fadeOut = fade.x < 0f;
            float time = 0f;
            while (time < fade.y)
            {
                time += Time.deltaTime;
                float scale = Mathf.Clamp01(time / fade.y);
                m_backgroundSource.volume = m_backgroundVolume * m_backgroundScale * m_musicVolume * (fadeOut ? 1f - scale : scale);
                yield return null;
            }
            if (fadeOut)
            {
                m_backgroundSource.Stop();
                m_backgroundSource.clip = null;
            }
            else
            {
                UpdateBackgroundVolume();
            }
        }
    }
}
