/*
 * Keeps a show counter that resets at a deadline set to the next noon, saved in PlayerPrefs under
 * the given key and key_COUNT. The constructor restores both values only when both keys exist.
 * Otherwise the count is 0 and there is no deadline, so the cooldown reads as ended. Settings
 * starts a new period, RemainTime counts down to its deadline, and IsShowCount compares the
 * counter with the limit.
 */
#region using 선언
#region Imports	// 유니티 에디터와 사용되는 유니티 grammathe
using UnityEngine;
#endregion

#region Standardization	// c# 명령어와 사용되는 데이터 형식 열거형 (namespace를 통하여 정의된 것) :
using System.Text;		// StringBuilder


using System;
#endregion

#endregion

public class PlayerPrefsADCount
{
    private string m_datekey = string.Empty;
    private string m_countKey = string.Empty;

    private string m_lastDataTime;

    private int m_maxShowCount;
    private int m_showCount;

    public PlayerPrefsADCount(string key, int maxCount)
    {
        m_datekey = key;
        m_countKey = string.Format("{0}_COUNT", key);

        m_maxShowCount = maxCount;

        if (IsKey())
        {
            if (PlayerPrefs.HasKey(m_datekey) && PlayerPrefs.HasKey(m_countKey))
            {
                m_lastDataTime = PlayerPrefs.GetString(m_datekey);
                m_showCount = PlayerPrefs.GetInt(m_countKey);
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

    public bool IsShowCount
    {
        get
        {
            // With a limit of 3, counts 0 to 2 allow another show and a count of 3 does not.
            return m_showCount < m_maxShowCount;
        }
    }

    public int ShowCount
    {
        get { return m_showCount; }
        set
        {
            // Each assignment is saved to PlayerPrefs at once.
            m_showCount = value;

            if (!string.IsNullOrEmpty(m_countKey))
                PlayerPrefs.SetInt(m_countKey, m_showCount);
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

            // The time is stored with the device's current culture, so parsing assumes the same
            // culture as when it was saved; a value that no longer parses reads as expired.
            DateTime destDayTime;
            if (!DateTime.TryParse(m_lastDataTime, out destDayTime))
                return 0f;
            TimeSpan remaining = (destDayTime - DateTime.Now);

            if(remaining.TotalSeconds > 0f)
                return remaining.TotalSeconds;

            // A passed deadline reports 0, never a negative time.
            return 0;
        }
    }


    public void Settings()
    {
        DateTime addDay = DateTime.Now;

        // From noon onward the deadline moves to tomorrow; at 09:30 it is today's 12:00, and at
        // 15:00 it is tomorrow's 12:00.
        if (addDay.Hour >= 12)
        {
            addDay = addDay.AddHours(24f);
        }

        DateTime fixDay = new DateTime(addDay.Year, addDay.Month, addDay.Day, 12, 0, 0);

        m_lastDataTime = fixDay.ToString();
        m_showCount = 0;

        if (IsKey())
        {
            PlayerPrefs.SetString(m_datekey, m_lastDataTime);
            PlayerPrefs.SetInt(m_countKey, m_showCount);
        }
    }

    private bool IsKey()
    {
        if (string.IsNullOrEmpty(m_datekey) || string.IsNullOrEmpty(m_countKey))
            return false;
        return true;
    }
}
