using UnityEngine;

/// <summary>
/// The game clock. It runs on real time and stands still while the game is paused; Pause also
/// sets Time.timeScale to 0 so the engine's scaled time stops with it, and Resume restores the
/// scale. Reset ends any pause and sets the scale back to 1; the clock goes on from where it was.
/// </summary>
public static class TimeHelper
{
    private static bool m_isPause = false;

    /// <summary>
    /// Real time at which the running pause began.
    /// </summary>
    private static float m_pauseStartTime = 0f;

    /// <summary>
    /// Real time spent paused, which the clock leaves out.
    /// </summary>
    private static float m_pausedTime = 0f;

    private static float m_timeScaleBeforePause = 1f;

    /// <summary>
    /// Seconds of game time; frozen while paused.
    /// </summary>
    public static float time
    {
        get
        {
            float now = m_isPause ? m_pauseStartTime : Time.realtimeSinceStartup;
            return now - m_pausedTime;
        }
    }

    /// <summary>
    /// Real seconds since start-up, paused or not.
    /// </summary>
    public static float realtimeSinceStartup
    {
        get { return Time.realtimeSinceStartup; }
    }

    /// <summary>
    /// Real seconds of the current frame, for countdowns that go on whatever the time scale.
    /// </summary>
    public static float updateDeltaTime
    {
        get { return Time.unscaledDeltaTime; }
    }

    public static float timeScale
    {
        get { return Time.timeScale; }
    }

    /// <summary>
    /// Game time passed since _startTime (a value of time).
    /// </summary>
    public static float DurationTime(float _startTime)
    {
        return time - _startTime;
    }

    public static void Pause()
    {
        if (m_isPause)
        {
            return;
        }

        m_isPause = true;
        m_pauseStartTime = Time.realtimeSinceStartup;

        m_timeScaleBeforePause = Time.timeScale;
        Time.timeScale = 0f;
    }

    public static void Resume()
    {
        if (!m_isPause)
        {
            return;
        }

        EndPause();
        Time.timeScale = m_timeScaleBeforePause;
    }

    public static void Reset()
    {
        EndPause();
        m_timeScaleBeforePause = 1f;
        Time.timeScale = 1f;
    }

    private static void EndPause()
    {
        if (m_isPause)
        {
            m_pausedTime += Time.realtimeSinceStartup - m_pauseStartTime;
            m_isPause = false;
        }
    }
}
