/*
 * Base class for per-mode ranking state, with ModeRankingUP tracking how the player's rank moved
 * between leagues. ClearLeague shifts the rank history, resets the current league values, then
 * calls OnClear so subclasses can reset their own state.
 */
using UnityEngine;
public class ModeRankingUP
{
    public int beforeMyRank = 0;
    public int afterMyRank = 0;
    public int afteryouRank = 0;
    public int upCount = 0;
}
public abstract class ModeRankingInfo
{
    #region abstract
    #endregion
    #region Property

    public void ClearAll()
    {
        ClearLeague();
    }
    public void ClearLeague()
    {
        // Order matters: the old after rank becomes before, then the current rank becomes after.
        // For example, after 7 and current rank 3 give before 7 and after 3.
        m_rankingUP.beforeMyRank = m_rankingUP.afterMyRank;
        m_rankingUP.afterMyRank = m_myRank;

        IsRankingUP = false;

        m_myRank = 0;
        m_myScore = 0f;
        // With the end time at 0, EndTime is no longer positive, so IsEndLeague reports true until
        // a new end time is set.
        m_endTime = 0f;
		
        m_mySportRank = 0;
		
		OnClear();
		
    }

    /// <summary>
    /// 업적 체크를 위해서 리턴하고 있는 에러 코드
    /// </summary>
    /// <returns></returns>
    public int GetLeagueRank()
    {
        return 0;
    }

    public void UpdateTitleID(int titleID)
    {
    }

    /// <summary>
    /// 업적 체크를 위해서 리턴하고 있는 에러 코드
    /// </summary>
    /// <returns></returns>
    public int GetMyLeagueRank()
    {
        return 0;
    }

	
	protected virtual void OnClear()
	{
		
	}

    public int MyRank { get { return m_myRank; } }
    public int MySportRank { get { return m_mySportRank; } }
    public float MyScore { get { return m_myScore; } }
    public float EndTime { get { return m_endTime - TimeHelper.realtimeSinceStartup; } }
    public bool IsRegistered { get { return m_isRegistered; } }
    public bool IsEndLeague { get { return EndTime <= 0.0f; } }
    public ModeRankingUP RankingUP { get { return m_rankingUP; } }

    public bool IsRankingUP { get; set; }

    public int MyImgaeIndex { set { } get { return -1; } }
    #endregion
    #region private

    protected int m_myRank;
    protected int m_mySportRank;
    protected bool m_isRegistered;
    protected float m_endTime;
    protected float m_myScore;

    protected ModeRankingUP m_rankingUP = new ModeRankingUP();

    #endregion
}
