/*
 * Difficulty values for the current game level and tournament type, loaded from the level table
 * and reached through a static instance. NextRound raises the top ball speed, and the receive-area
 * spread grows with the return count up to a cap set by tournament type.
 */
using UnityEngine;

public class TennisLevelManager : MonoBehaviour
{
    private const float ADD_BALL_SPEED = 0.15f;
    private const float MAX_BALL_SPEED = 1.5f;

    private const float ADD_RECEIVE_AREA_DISTRIBUTION = 0.25f;

    private float m_suddenSmash;

    private float[] m_ballSpeed = new float[2];
    private float m_receiveAreaDistribution;

    private float[] m_subBallSpeed = new float[2];

    private int m_targetPresetIndex;

    private bool m_isAwake;

    private static TennisLevelManager m_instance;

    /// <summary>
    /// The first cap applies to ConsolationFinal and the second to every other type.
    /// </summary>
    private readonly float[] MAX_RECEIVE_AREA_DISTRIBUTION = new float[] { 0.75f, 1f };

    public static TennisLevelManager Instance
    {
        get { return m_instance; }
    }

    public float SuddenSmash
    {
        get { return m_suddenSmash; }
    }

    public float[] BallSpeed
    {
        get { return m_ballSpeed; }
    }

    public float[] SubBallSpeed
    {
        get { return m_subBallSpeed; }
    }

    public int TargetPresetIndex
    {
        get { return m_targetPresetIndex; }
    }

    private void Awake()
    {
        m_isAwake = true;

        m_instance = this;
    }

    public void Init(int _gameLevel, CommonDefine.TournamentType _type)
    {
        // Calls Awake itself when Init runs before the component has awoken, so Instance is set
        // before it is used.
        if (m_isAwake == false)
        {
            Awake();
        }
        
        BaseCommon.BaseTennis level = TableManager.Instance.TennisLevel.GetBaseTennis(_gameLevel, _type);

        m_suddenSmash = level.SuddenSmash;

        m_receiveAreaDistribution = level.ReceiveAreaDistribution;

        m_ballSpeed[0] = level.MinBallSpeed;
        m_ballSpeed[1] = level.MaxBallSpeed;

        m_subBallSpeed[0] = level.SubBallSpeedMin;
        m_subBallSpeed[1] = level.SubBallSpeedMax;

        m_targetPresetIndex = level.TargetPresetIndex;
    }

    public void NextRound(CommonDefine.TournamentType _type)
    {
        // Adds 0.15 per round up to 1.5. For example, 1.2 becomes 1.35, then 1.5, then stays at
        // 1.5.
        m_ballSpeed[1] = Mathf.Min(m_ballSpeed[1] + ADD_BALL_SPEED, MAX_BALL_SPEED);
    }

    /// <summary>
    /// Adds 0.25 per return to the base. For example, base 0.3 with 2 returns gives 0.8, capped to
    /// 0.75 for ConsolationFinal.
    /// </summary>
    public float GetReceiveAreaDistribution(int _count, CommonDefine.TournamentType _type)
    {
        int index = (_type == CommonDefine.TournamentType.ConsolationFinal) ? 0 : 1;

        float add = _count * ADD_RECEIVE_AREA_DISTRIBUTION;

        return Mathf.Min(m_receiveAreaDistribution + add, MAX_RECEIVE_AREA_DISTRIBUTION[index]);
    }
}
