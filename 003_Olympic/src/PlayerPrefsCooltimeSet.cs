/*
 * Works like PlayerPrefsCooltime, but only the length is written to PlayerPrefs and nothing is
 * loaded back. The start time lives only in memory, so every new instance reads as ended until
 * Settings is called.
 */
using UnityEngine;
using System;

public class PlayerPrefsCooltimeSet
{
    private string m_cooltimeKey = string.Empty;

    private string m_lastDataTime;

    private double m_cooltimeSec;

    public PlayerPrefsCooltimeSet(string key)
    {
        m_cooltimeKey = key;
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

            DateTime preDateTime = DateTime.Parse(m_lastDataTime);
            TimeSpan timeSpan = DateTime.Now - preDateTime;

            double time = m_cooltimeSec - timeSpan.TotalSeconds;
            // The remaining time is the length minus the elapsed time; a negative elapsed span
            // counts as ended.
            if (time > 0f && timeSpan.TotalSeconds >= 0f)
                return time;

            return 0;
        }
    }


    /// <summary>
    /// 쿨타임 설정( x초)
    /// </summary>
    public void Settings(double cooltime)
    {
        m_cooltimeSec = cooltime;
        m_lastDataTime = DateTime.Now.ToString();
        PlayerPrefs.SetString(m_cooltimeKey, m_cooltimeSec.ToString());
    }
}
