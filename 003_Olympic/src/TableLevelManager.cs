/*
 * Holds the table tennis difficulty values for one match and turns them into ball speeds that grow
 * with a count and are capped by tournament type. Init loads the values from the level table for a
 * game level and tournament type. MissRate and SuddenSmash are only exposed for other code to
 * read.
 */
using UnityEngine;
using BaseCommon;
using Olympic.Common;

public class TableLevelManager : MonoBehaviour
{
    private bool m_isAwake;

    //_ 落下速度
    private float m_ballSpeed = 1f;

    //_ 空振り確率
    private float m_missRate;

    //_ 悪送球の確率
    private float m_suddenSmash;

    private float[] m_speedIncrement = new float[2];

    private static TableLevelManager m_instance;

    private readonly float[] MAX_DEFAULT_BALL_SPEED = { 1.9f, 2.1f };
    private readonly float[] MAX_BALL_SPEED = { 2.0f, 2.5f };
    private const float ADD_DEFAULT_BALL_SPEED = 0.1f;
    private const float ADD_BALL_SPEED = 0.05f;

    public static TableLevelManager Instance
    {
        get { return m_instance; }
    }

    public float MissRate
    {
        get { return m_missRate; }
    }

    public float SuddenSmash
    {
        get { return m_suddenSmash; }
    }

    void Awake()
    {
        m_isAwake = true;
        m_instance = this;
    }

    public void Init(int _gameLevel, CommonDefine.TournamentType _type)
    {
        // Awakeが実行されてなかったら実行する。
        if (!m_isAwake)
        {
            Awake();
        }

        BaseTabletennis _baseTabletennis = TableManager.Instance.TableTennisLevel.GetBaseTabletennis(_gameLevel, _type);
        m_missRate = _baseTabletennis.MissRate;
        m_suddenSmash = _baseTabletennis.SuddenSmash;
        m_ballSpeed = _baseTabletennis.BallSpeed;
        m_speedIncrement[0] = _baseTabletennis.SpeedIncrementMin;
        m_speedIncrement[1] = _baseTabletennis.SpeedIncrementMax;
    }

    public float GetDefaultSpeed(int _count, CommonDefine.TournamentType _type)
    {
        // The semi-final uses the first cap and every other type uses the second.
        int _n = _type == CommonDefine.TournamentType.SemiFinal ? 0 : 1;
        // The base speed grows by 0.1 per count up to the cap: a base of 1.5 with count 3 gives
        // 1.8, and count 5 gives 2.0, which a semi-final caps at 1.9.
        float _add = _count * ADD_DEFAULT_BALL_SPEED;
        return Mathf.Min(m_ballSpeed + _add, MAX_DEFAULT_BALL_SPEED[_n]);
    }

    public float GetAddBallSpeed(int _count, CommonDefine.TournamentType _type)
    {
        int _n = _type == CommonDefine.TournamentType.SemiFinal ? 0 : 1;
        // Both increment bounds grow by 0.05 per count and are capped separately, then a random
        // value between them is returned. Bounds of 1.0 and 1.4 with count 4 become 1.2 and 1.6.
        // Once both bounds reach the cap, the result is the cap itself.
        float _add = _count * ADD_BALL_SPEED;
        float _min = Mathf.Min(m_speedIncrement[0] + _add, MAX_BALL_SPEED[_n]);
        float _max = Mathf.Min(m_speedIncrement[1] + _add, MAX_BALL_SPEED[_n]);
        return Random.Range(_min, _max);
    }
}
