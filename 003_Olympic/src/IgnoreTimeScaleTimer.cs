/*
 * Stopwatch on TimeHelper.realtimeSinceStartup: Play stamps a start time, time reports seconds
 * since it, and Resume moves the start forward by the span since Pause. A start of zero means
 * stopped.
 */
using UnityEngine;


public class IgnoreTimeScaleTimer : MonoBehaviourObject
{
    private float m_fStartTime = 0;
    private float m_fLastPauseTime = 0;
    public void Play()
    {
        m_fStartTime = TimeHelper.realtimeSinceStartup;
        m_fLastPauseTime = 0;
    }
    public void Stop()
    {
        m_fStartTime = 0;
        m_fLastPauseTime = 0;
    }

    public void Pause()
    {
        m_fLastPauseTime = TimeHelper.realtimeSinceStartup;
    }
    public void Resume()
    {
        if (m_fLastPauseTime > 0)
        {
            // Example: start 10, pause at 14, resume at 20 moves the start to 16, so time at 21
            // reads 5.
            m_fStartTime += TimeHelper.realtimeSinceStartup - m_fLastPauseTime;
        }
    }

    public bool IsPlaying { get { return m_fStartTime > 0; } }
    public float time
    {
        get
        {
            if (m_fStartTime > 0)
            {
                return TimeHelper.realtimeSinceStartup - m_fStartTime;
            }
            return 0;
        }
    }

}
