// Stand-in for the Unity engine: the legacy Animation component, clips and per-clip states on the game
// clock; nothing is posed (not the real engine). Clips come from assets, so without them Play returns false.
// A clip's events (AnimationEvent: function name, time) are sent to the game object as the state's time
// passes them; the frame loop advances every animation once a frame.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public sealed class AnimationEvent
    {
        public string functionName { get; set; }
        public float time { get; set; }
        public string stringParameter { get; set; }
        public float floatParameter { get; set; }
        public int intParameter { get; set; }
        public Object objectReferenceParameter { get; set; }
    }

    public sealed class AnimationClip : Object
    {
        private List<AnimationEvent> m_events = new List<AnimationEvent>();

        public AnimationClip()
        {
            name = string.Empty;
        }

        public AnimationEvent[] events
        {
            get { return m_events.ToArray(); }
            set { m_events = new List<AnimationEvent>(value ?? new AnimationEvent[0]); }
        }

        public void AddEvent(AnimationEvent evt)
        {
            m_events.Add(evt);
        }

        /// <summary>
        /// Unity's AnimationClip.length is read-only and comes from the clip's curves. Here it is
        /// set by hand, so a clip left at 0 that plays once ends on its first step.
        /// </summary>
        public float length { get; set; }
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }
    }

    public sealed class AnimationState
    {
        internal Animation m_owner;
        internal bool m_enabled;
        private float m_time;
        private float m_speed = 1f;

        internal AnimationState(Animation owner, AnimationClip clip, string name)
        {
            m_owner = owner;
            this.clip = clip;
            this.name = name;
            weight = 1f;
        }

        private AnimationState()
        {
        }

        public AnimationClip clip { get; private set; }
        public string name { get; set; }
        public float weight { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }

        public bool enabled
        {
            get
            {
                m_owner.Advance();
                return m_enabled;
            }
            set
            {
                m_owner.Advance();
                m_enabled = value;
            }
        }

        public float speed
        {
            get
            {
                m_owner.Advance();
                return m_speed;
            }
            set
            {
                m_owner.Advance();
                m_speed = value;
            }
        }

        public float time
        {
            get
            {
                m_owner.Advance();
                return m_time;
            }
            set
            {
                m_owner.Advance();
                // Moving a playing clip on by hand passes its events too.
                if (m_enabled && value > m_time)
                {
                    FireEvents(m_time, value, value >= length);
                }
                m_time = value;
            }
        }

        internal WrapMode EffectiveWrap
        {
            get
            {
                if (wrapMode != WrapMode.Default) { return wrapMode; }
                if (clip != null && clip.wrapMode != WrapMode.Default) { return clip.wrapMode; }
                return m_owner.wrapMode;
            }
        }

        // Moves the playing state on by dt; a state that runs off its clip once stops and rewinds.
        internal void Step(float dt)
        {
            if (!m_enabled) { return; }
            float before = m_time;
            m_time += dt * m_speed;
            WrapMode wrap = EffectiveWrap;
            // PingPong wraps like Loop here, starting over from time 0, whereas Unity plays the
            // clip backwards from its end.
            if ((wrap == WrapMode.Loop || wrap == WrapMode.PingPong) && length > 0f && m_time >= length)
            {
                FireEvents(before, length, true);
                m_time = m_time % length;
                before = 0f;
            }
            if (wrap == WrapMode.Loop || wrap == WrapMode.PingPong) { FireEvents(before, m_time, false); return; }
            if (wrap == WrapMode.ClampForever)
            {
                FireEvents(before, Mathf.Clamp(m_time, 0f, length), m_time >= length);
                m_time = Mathf.Clamp(m_time, 0f, length);
                return;
            }
            bool end = (m_speed > 0f && m_time >= length) || (m_speed < 0f && m_time <= 0f);
            FireEvents(before, m_time, end);
            if (end)
            {
                m_enabled = false;
                m_time = 0f;
            }
        }

        // Sends the events whose time lies in [from, to), or up to the clip's end when it ends.
        private void FireEvents(float from, float to, bool end)
        {
            if (clip == null || to <= from) { return; }
            foreach (AnimationEvent e in clip.events)
            {
                if (e.time >= from && (e.time < to || (end && e.time <= to)) && !string.IsNullOrEmpty(e.functionName))
                {
                    // Every event sends its stringParameter and needs no receiver. Unity instead
                    // passes the parameter that matches the receiving method's signature and logs
                    // an error when no receiver exists.
                    m_owner.gameObject.SendMessage(e.functionName, e.stringParameter, SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        internal void SetTimeRaw(float t) { m_time = t; }
    }

    public class Animation : Behaviour, IEnumerable
    {
        private static readonly List<Animation> s_All = new List<Animation>();
        private List<AnimationState> m_states = new List<AnimationState>();
        private List<string> m_queue = new List<string>();
        private AnimationClip m_clip;
        private float m_lastClock;

        public WrapMode wrapMode { get; set; }

        // The default clip.
        public AnimationClip clip
        {
            get { return m_clip; }
            set
            {
                m_clip = value;
                if (value != null && Find(value.name) == null) { AddClip(value, value.name); }
            }
        }

        public AnimationState this[string name]
        {
            get
            {
                Advance();
                return Find(name);
            }
        }

        public bool isPlaying
        {
            get
            {
                Advance();
                foreach (AnimationState s in m_states)
                {
                    if (s.m_enabled) { return true; }
                }
                return false;
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState existing = Find(newName);
            if (existing != null) { m_states.Remove(existing); }
            m_states.Add(new AnimationState(this, clip, newName));
        }

        public int GetClipCount() { return m_states.Count; }

        public AnimationClip GetClip(string name)
        {
            AnimationState s = Find(name);
            return s != null ? s.clip : null;
        }

        public bool IsPlaying(string name)
        {
            Advance();
            AnimationState s = Find(name);
            return s != null && s.m_enabled;
        }

        public bool Play()
        {
            return m_clip != null && Play(m_clip.name);
        }

        // Starts the state at its current time and stops the others.
        public bool Play(string animation)
        {
            Advance();
            AnimationState target = Find(animation);
            if (target == null) { return false; }
            m_queue.Clear();
            // Every other playing state stops here. Unity's default play mode stops only the
            // states on the same layer, and this stub has no layers.
            foreach (AnimationState s in m_states)
            {
                if (s != target && s.m_enabled)
                {
                    s.m_enabled = false;
                    s.SetTimeRaw(0f);
                }
            }
            target.m_enabled = true;
            return true;
        }

        // No blending here: the clip starts at once.
        public void CrossFade(string animation)
        {
            Play(animation);
        }

        public void CrossFade(string animation, float fadeLength)
        {
            // fadeLength is ignored, whereas Unity fades the weights over that many seconds.
            Play(animation);
        }

        // Plays after what is playing now has finished.
        public AnimationState PlayQueued(string animation)
        {
            Advance();
            AnimationState target = Find(animation);
            if (target == null) { return null; }
            if (!AnyPlaying())
            {
                Play(animation);
            }
            else
            {
                m_queue.Add(animation);
            }
            // The queued state itself is returned, whereas Unity's PlayQueued plays and returns a
            // duplicate of the state.
            return target;
        }

        public void Stop()
        {
            Advance();
            m_queue.Clear();
            foreach (AnimationState s in m_states)
            {
                s.m_enabled = false;
                s.SetTimeRaw(0f);
            }
        }

        public void Stop(string name)
        {
            Advance();
            AnimationState s = Find(name);
            if (s == null) { return; }
            s.m_enabled = false;
            s.SetTimeRaw(0f);
        }

        public IEnumerator GetEnumerator()
        {
            return new List<AnimationState>(m_states).GetEnumerator();
        }

        private AnimationState Find(string name)
        {
            foreach (AnimationState s in m_states)
            {
                if (s.name == name) { return s; }
            }
            return null;
        }

        private bool AnyPlaying()
        {
            foreach (AnimationState s in m_states)
            {
                if (s.m_enabled) { return true; }
            }
            return false;
        }

        internal override void OnAttached()
        {
            s_All.Add(this);
        }

        internal override void TearDown()
        {
            s_All.Remove(this);
            base.TearDown();
        }

        internal static void AdvanceAll()
        {
            foreach (Animation a in s_All.ToArray())
            {
                if (!a.m_Destroyed)
                {
                    a.Advance();
                }
            }
        }

        // Catches the states up with the game clock; nothing moves while the component is off.
        internal void Advance()
        {
            float now = Time.time;
            float dt = now - m_lastClock;
            m_lastClock = now;
            if (dt <= 0f || !isActiveAndEnabled) { return; }
            foreach (AnimationState s in m_states) { s.Step(dt); }
            while (m_queue.Count > 0 && !AnyPlaying())
            {
                AnimationState next = Find(m_queue[0]);
                m_queue.RemoveAt(0);
                if (next != null)
                {
                    next.m_enabled = true;
                    next.SetTimeRaw(0f);
                }
            }
        }
    }
}
