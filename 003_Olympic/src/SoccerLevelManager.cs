/*
 * Supplies per-level difficulty for football: the keeper's random-dive chance, the spread of shot
 * positions and the point at which defenders join, all rising with the round's play count. Init
 * reads the level's table row and must run before the getters. Init calls Awake itself if Unity
 * has not yet done so, so Instance is set either way.
 */
using UnityEngine;
using System.Linq;
using BaseCommon;

public class SoccerLevelManager : MonoBehaviour
{
    /// <summary>
    /// Indexed by play count plus level and clamped to the last entry, so this array must not be
    /// empty.
    /// </summary>
    public float[] m_keeperRandomActionRatio;
    public int[] rangeShotPosition;
    public int[] playDefenderCount;

    private float m_keeperDefenseDelayTime; // 점프 딜레이.
    private int m_level;
    private int[] m_playDefenderCount = new int[2];
    private bool m_isAwake;

    private static SoccerLevelManager m_instance;

    public static SoccerLevelManager Instance { get { return m_instance; } }

    /// <summary>
    /// An empty array switches that feature off.
    /// </summary>
    public bool IsActiveShotPosition { get { return !(rangeShotPosition.Length == 0); } }
    public bool IsActiveDefender { get { return !(playDefenderCount.Length == 0); } }
    public float KeeperDefenseDelayTime { get { return m_keeperDefenseDelayTime; } }

    void Awake()
    {
        m_isAwake = true;
        m_instance = this;
    }

    public void Init(int _gameLevel)
    {
        if (!m_isAwake)
        {
            Awake();
        }

        BaseFootball bf = TableManager.Instance.FootballLevel.GetBaseFootball(_gameLevel);

        m_playDefenderCount[0] = bf.DefenderOne;
        m_playDefenderCount[1] = bf.DefenDerTwo;
        m_keeperDefenseDelayTime = bf.KeeperSpeed;

        // Stored as one more than the given level, so level 0 starts indexing at 1.
        m_level = _gameLevel + 1;
    }

    public float GetRandomActionRatio()
    {
        // For example, level 0 with play count 3 gives index 4; with a three-entry array this
        // clamps to 2.
        int index = Mathf.Min(SoccerMainGame.Instance.soccerRoundManager.PlayCount + m_level, m_keeperRandomActionRatio.Length - 1);
        return m_keeperRandomActionRatio[index];
    }

    public int GetShotPositionIndex()
    {
        int index = Mathf.Min(SoccerMainGame.Instance.soccerRoundManager.PlayCount + m_level, rangeShotPosition.Length - 1);
        // The upper bound is excluded, so an entry of 3 yields 0, 1 or 2.
        return Random.Range(0, rangeShotPosition[index]);
    }

    public int GetDefenderMaxLevel()
    {
        // Checks the two-defender threshold first. With thresholds 2 and 5, a play count of 1
        // gives 0, a play count of 3 gives 1, and 5 or more gives 2.
        if (m_playDefenderCount[1] <= SoccerMainGame.Instance.soccerRoundManager.PlayCount)
        {
            return 2;
        }
        else if (m_playDefenderCount[0] <= SoccerMainGame.Instance.soccerRoundManager.PlayCount)
        {
            return 1;
        }

        return 0;
    }
}
