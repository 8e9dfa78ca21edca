// Stand-in for the Unity engine: AudioClip, AudioSource and AudioListener as play state on the game
// clock; no sound is made (not the real engine).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public AudioClip()
        {
            name = string.Empty;
        }

        public float length { get; set; }
        /// <summary>
        /// Always true in this stub, unlike Unity, where a clip that is still loading reports
        /// false.
        /// </summary>
        public bool isReadyToPlay { get { return true; } }
    }

    public class AudioSource : Behaviour
    {
        private bool m_playing;
        private bool m_paused;
        private float m_time;
        private float m_lastClock;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }

        // Playing until the clip has run out, unless it loops.
        public bool isPlaying
        {
            get
            {
                Advance();
                return m_playing;
            }
        }

        public float time
        {
            get
            {
                Advance();
                return m_time;
            }
            set
            {
                Advance();
                m_time = value;
            }
        }

        private void Advance()
        {
            float now = Time.time;
            float dt = now - m_lastClock;
            m_lastClock = now;
            if (!m_playing || dt <= 0f) { return; }
            m_time += dt * pitch;
            float length = clip != null ? clip.length : 0f;
            if (m_time >= length)
            {
                if (loop && length > 0f)
                {
                    m_time %= length;
                }
                else
                {
                    m_playing = false;
                    m_time = 0f;
                }
            }
        }

        public void Play()
        {
            Advance();
            if (clip == null) { return; }
            m_time = 0f;
            m_playing = true;
            m_paused = false;
        }

        /// <summary>
        /// Both overloads do nothing in this stub, so no play state changes, unlike Unity, which
        /// plays the clip over whatever is running.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }

        public void Stop()
        {
            Advance();
            m_playing = false;
            m_paused = false;
            m_time = 0f;
        }

        public void Pause()
        {
            Advance();
            m_paused = m_playing;
            m_playing = false;
        }

        public void UnPause()
        {
            Advance();
            m_playing = m_paused;
            m_paused = false;
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
