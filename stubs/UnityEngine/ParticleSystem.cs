// Stand-in for the Unity engine: ParticleSystem as play state on the game clock; no particles are made
// (not the real engine).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private bool m_playing;
        private float m_time;
        private float m_lastClock;

        // Unity's defaults for a new system.
        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public float startLifetime { get; set; } = 5f;
        public float startSize { get; set; } = 1f;

        // Playing until the last particle of a non-looping system has died.
        public bool isPlaying
        {
            get
            {
                Advance();
                return m_playing;
            }
        }

        private void Advance()
        {
            float now = Time.time;
            float dt = now - m_lastClock;
            m_lastClock = now;
            if (!m_playing || dt <= 0f) { return; }
            m_time += dt;
            if (!loop && m_time >= duration + startLifetime) { m_playing = false; }
        }

        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.Advance();
                if (!ps.m_playing) { ps.m_time = 0f; }
                ps.m_playing = true;
            }
        }

        public void Stop(bool withChildren = true)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.Advance();
                ps.m_playing = false;
                ps.m_time = 0f;
            }
        }

        public void Clear(bool withChildren = true)
        {
        }

        // Jumps the system t seconds ahead and leaves it paused, as Unity does.
        public void Simulate(float t, bool withChildren = true, bool restart = true)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.Advance();
                if (restart) { ps.m_time = 0f; }
                ps.m_time += t;
                ps.m_playing = false;
            }
        }

        private ParticleSystem[] Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new ParticleSystem[] { this };
        }
    }
}
