using UnityEngine;

/// <summary>
/// Skeet difficulty from SkeetLevelTable (bt_skeet): how many pigeons a station launches, how fast
/// they fly and how long the launcher waits between them. ClayGameSystem owns the one instance;
/// the last one created is Instance.
/// </summary>
public class ClayLevelManager
{
    /// <summary>
    /// Seconds a pigeon flies at speed factor 1; a faster pigeon flies for less, e.g. factor 1.2
    /// gives 2.5 seconds.
    /// </summary>
    public const float PigeonLifeTime = 3.0f;

    private static ClayLevelManager m_instance;

    private int m_targetCount;
    private float m_minSpeed = 1f;
    private float m_maxSpeed = 1f;
    private float m_nextSpeed;
    private float m_delayTimeMin;
    private float m_delayTimeMax;
    private int m_round;

    public static ClayLevelManager Instance
    {
        get { return m_instance; }
    }

    /// <summary>
    /// Pigeons per station: 10 in the semifinal and 12 in the finals.
    /// </summary>
    public int TargetCount
    {
        get { return m_targetCount; }
    }

    public int Round
    {
        get { return m_round; }
    }

    public ClayLevelManager()
    {
        m_instance = this;
    }

    /// <summary>
    /// Reads the row for the level and tournament and starts again from the first round.
    /// </summary>
    public void Init(int _gameLevel, CommonDefine.TournamentType _type)
    {
        SkeetLevelTable table = TableManager.Instance.SkeetLevel;

        m_targetCount = table.GetTargetCount(_gameLevel, _type);
        m_minSpeed = table.GetMinSpeed(_gameLevel, _type);
        m_maxSpeed = table.GetMaxSpeed(_gameLevel, _type);
        m_nextSpeed = table.GetNextSpeed(_gameLevel, _type);
        m_delayTimeMin = table.GetDelayTimeMin(_gameLevel, _type);
        m_delayTimeMax = table.GetDelayTimeMax(_gameLevel, _type);
        m_round = 0;
    }

    /// <summary>
    /// Each finished round raises the speed factor by NextSpeed.
    /// </summary>
    public void NextRound()
    {
        ++m_round;
    }

    /// <summary>
    /// Speed factor between MinSpeed and MaxSpeed plus NextSpeed per round played; the flight
    /// time is the base life time divided by it. Example: factor 1.1 in round 2 with NextSpeed
    /// 0.05 gives 3 / 1.2 = 2.5 seconds.
    /// </summary>
    public float GetPigeonLifeTime()
    {
        float speed = Random.Range(m_minSpeed, m_maxSpeed) + m_nextSpeed * m_round;
        return PigeonLifeTime / speed;
    }

    /// <summary>
    /// Seconds between two launches, between DelayTimeMin and DelayTimeMax.
    /// </summary>
    public float GetDelayTime()
    {
        return Random.Range(m_delayTimeMin, m_delayTimeMax);
    }
}
