/*
 * Simulates an AI soccer opponent. Init sets the scoring chance through SelectAILevel and a 2.5 to
 * 4 second shot interval. IsShooting is polled to schedule shots on real time and fire them, and
 * IsAddScore rolls whether a shot scores. NextRound clears the timer and sets overtime.
 */
using UnityEngine;

public class SoccerAISystem : AISystem
{
    private bool m_isOverTime;

    private float[] m_shootingTime = new float[2];
    private float m_shootingDelayTime;

    private int m_shotCount;
    private int m_shotMaxCount;
    
    private static SoccerAISystem m_instance;
    // singleton

    // property
    public static SoccerAISystem Instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new SoccerAISystem();
            return m_instance;
        }
    }

    public float Capacity
    {
        // Ratio of shots to maximum shots, kept within 0 to 1; for example, 3 of 4 gives 0.75.
        get { return Mathf.Clamp01((float)m_shotCount / (float)m_shotMaxCount); }
    }

    public int ShotCount
    {
        get { return m_shotCount; }
        set { m_shotCount = value; }
    }

    public int ShotMaxCount
    {
        get { return m_shotMaxCount; }
        set { m_shotMaxCount = value; }
    }

    public override void Init(float _aiCapacity)
    {
        m_aiCapacity = _aiCapacity;
        SelectAILevel(ref m_aiCapacity);
        m_shootingTime[0] = 2.5f;
        m_shootingTime[1] = 4.0f;

        m_shotCount = 0;
        m_shotMaxCount = 0;
    }

    public void NextGame()
    {
        m_isOverTime = false;
    }

    public void NextRound(bool _isOverTime)
    {
        m_isOverTime = _isOverTime;
        m_shootingDelayTime = 0.0f;
    }

    public bool IsShooting()
    {
        // Zero marks "not scheduled". The first poll after NextRound only schedules a shot and
        // returns false, so the first shot comes 2.5 to 4 s later.
        if (m_shootingDelayTime == 0.0f)
        {
            m_shootingDelayTime = TimeHelper.realtimeSinceStartup + Random.Range(m_shootingTime[0], m_shootingTime[1]);
        }
        else if (m_shootingDelayTime <= TimeHelper.realtimeSinceStartup)
        {
            m_shootingDelayTime = TimeHelper.realtimeSinceStartup + Random.Range(m_shootingTime[0], m_shootingTime[1]);

            // In overtime, every shot lowers the scoring chance by 0.01.
            if (m_isOverTime) { m_aiCapacity -= 0.01f; }

            return true;
        }

        return false;
    }

    public bool IsAddScore()
    {
        // Random.value lies in [0,1], so a capacity of 0.7 scores about 70% of shots.
        return m_aiCapacity > Random.value;
    }
}
