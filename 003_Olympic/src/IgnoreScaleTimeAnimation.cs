// Plays a legacy Animation clip on real time, so HUD and popup animations keep running while
// Time.timeScale is slowed or zero. The owner calls Init, Play, then Update every frame with
// Time.realtimeSinceStartup; the clip is held at speed 0 and posed at the time the wrapper keeps.

using UnityEngine;
using System;

public class IgnoreScaleTimeAnimation
{
    private Animation m_animation;
    private string m_name;
    private AnimationState m_state;
    private float m_stateSpeed = 1.0f;

    private float m_lastRealTime;
    private float m_time;
    private float m_length;
    private bool m_isReverse;
    private bool m_isPlay;

    private Action m_onStop;

    public bool IsPlay
    {
        get { return m_isPlay; }
    }

    public bool IsStop
    {
        get { return !m_isPlay; }
    }

    /// <summary>
    /// Stamps the real time from which the next Update counts.
    /// </summary>
    public void Init(float realTime)
    {
        m_lastRealTime = realTime;
    }

    /// <summary>
    /// Starts the clip from its start, or from its end backwards with isReverse. A missing clip
    /// counts as one of zero length, which ends on the next Update.
    /// </summary>
    public void Play(Animation animation, string name, bool isReverse = false)
    {
        m_animation = animation;
        m_name = name;
        m_state = (animation != null && !string.IsNullOrEmpty(name)) ? animation[name] : null;
        m_length = m_state != null ? m_state.length : 0.0f;
        m_isReverse = isReverse;
        m_time = isReverse ? m_length : 0.0f;
        m_isPlay = true;

        if (m_state != null)
        {
            m_animation.Play(name);
            // The wrapper moves the time itself, so the engine must not advance the clip; the
            // clip's own speed comes back when it ends or stops.
            m_stateSpeed = m_state.speed != 0.0f ? m_state.speed : 1.0f;
            m_state.speed = 0.0f;
            Apply();
        }
    }

    /// <summary>
    /// Advances the clip by the real time passed since the last Update or Init (deltaTime and
    /// timeScale are those of the frame and do not change the step). The stop events run once when
    /// the clip ends.
    /// </summary>
    public void Update(float realTime, float deltaTime, float timeScale)
    {
        float step = Mathf.Max(0.0f, realTime - m_lastRealTime);
        m_lastRealTime = realTime;

        if (!m_isPlay)
        {
            return;
        }

        m_time += m_isReverse ? -step : step;

        bool isEnd = m_isReverse ? (m_time <= 0.0f) : (m_time >= m_length);
        if (isEnd)
        {
            m_time = m_isReverse ? 0.0f : m_length;
        }

        Apply();

        if (isEnd)
        {
            Finish();
        }
    }

    /// <summary>
    /// Jumps to the last frame and ends the clip at once, running the stop events.
    /// </summary>
    public void PlayEnd()
    {
        if (!m_isPlay)
        {
            return;
        }

        m_time = m_isReverse ? 0.0f : m_length;
        Apply();
        Finish();
    }

    /// <summary>
    /// Stops without running the stop events; the pose stays where it is.
    /// </summary>
    public void Stop()
    {
        if (m_isPlay && m_state != null)
        {
            m_state.speed = m_stateSpeed;
        }

        m_isPlay = false;
    }

    /// <summary>
    /// Adds a handler for the end of the clip; the handlers run once and are then cleared.
    /// </summary>
    public void AddEvent_Stop(Action onStop)
    {
        m_onStop += onStop;
    }

    private void Apply()
    {
        if (m_state == null || m_animation == null)
        {
            return;
        }

        m_state.enabled = true;
        m_state.weight = 1.0f;
        m_state.time = m_time;
    }

    private void Finish()
    {
        m_isPlay = false;

        if (m_state != null && m_animation != null)
        {
            m_state.speed = m_stateSpeed;
            m_animation.Stop(m_name);
        }

        Action onStop = m_onStop;
        m_onStop = null;
        if (onStop != null)
        {
            onStop();
        }
    }
}
