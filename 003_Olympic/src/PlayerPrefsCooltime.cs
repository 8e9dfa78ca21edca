/*
 * Persists a cooldown as its start time and its length in seconds, under the given key and key +
 * "Sec". The constructor restores them only when both keys exist. Settings records now as the
 * start, and RemainTime subtracts the elapsed time from the length; for example, Settings(60)
 * followed by 45 s leaves 15.
 */
using UnityEngine;
using System;

public class PlayerPrefsCooltime
{
    private string m_cooltimeKey = string.Empty;
    private string m_cooltimeSecKey = string.Empty;

    private string m_lastDataTime;

    private double m_cooltimeSec;

    public PlayerPrefsCooltime(string key)
    {
        m_cooltimeKey = key;
        m_cooltimeSecKey = string.Format("{0}Sec", key);

        if (IsKey())
        {
            if (PlayerPrefs.HasKey(m_cooltimeKey) && PlayerPrefs.HasKey(m_cooltimeSecKey))
            {
                m_lastDataTime = PlayerPrefs.GetString(m_cooltimeKey);
                // The length is stored as a string and read back with the current culture,
                // matching Convert.ToString in Settings.
                m_cooltimeSec = Convert.ToDouble(PlayerPrefs.GetString(m_cooltimeSecKey));
            }
        }
    }

    /// <summary>
    /// 성공여부
    /// </summary>
    public bool IsEndCooltime
    {
        get
        {
            return (RemainTime <= 0f);
        }
    }

    /// <summary>
    /// 남은시간
    /// </summary>
    public double RemainTime
    {
        get
        {
            if (string.IsNullOrEmpty(m_lastDataTime))
                return 0f;

            // A value that no longer parses (saved under another culture) reads as over.
            DateTime preDateTime;
            if (!DateTime.TryParse(m_lastDataTime, out preDateTime))
                return 0f;
            TimeSpan timeSpan = DateTime.Now - preDateTime;

            double time = m_cooltimeSec - timeSpan.TotalSeconds;
            // A start time in the future, as after the clock is set back, counts as ended instead
            // of lengthening the wait.
            if(time > 0f && timeSpan.TotalSeconds >= 0f)
                return time;

            return 0;
        }
    }


    /// <summary>
    /// 쿨타임 설정( x초)
    /// </summary>
    public void Settings(double cooltimeSec)
    {
        m_cooltimeSec = cooltimeSec;
        m_lastDataTime = DateTime.Now.ToString();

        if (IsKey())
        {
            PlayerPrefs.SetString(m_cooltimeKey, m_lastDataTime);
            PlayerPrefs.SetString(m_cooltimeSecKey, Convert.ToString(m_cooltimeSec));
        }
    }

    private bool IsKey()
    {
        if (string.IsNullOrEmpty(m_cooltimeKey) || string.IsNullOrEmpty(m_cooltimeSecKey))
            return false;
        return true;
    }
}
