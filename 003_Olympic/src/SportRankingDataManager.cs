using System.Collections.Generic;
using Olympic.Common;

/// <summary>
/// The rankings PacketManager receives, kept for the ranking popups: per sport (eSport.None =
/// the medal ranking, entries are RankMedal; a sport's entries are RankSport) and per ranking
/// type, the list and my own rank (one RankingBySportManager per sport). Also my current medal
/// total, last week's result, the rank change of the last game and a few session flags.
/// </summary>
public class SportRankingDataManager
{
    private static SportRankingDataManager m_instance;
    public static SportRankingDataManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new SportRankingDataManager();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// The sport whose ranking was asked for last; PacketManager files the replies under it.
    /// </summary>
    public eSport selectedSportType = eSport.None;

    /// <summary>
    /// The last game raised my rank (EndGame then shows the rank change).
    /// </summary>
    public bool isRiseRank = false;

    public bool m_boolGoldMedalAcquired = false;

    /// <summary>
    /// Games finished without a medal since the item hint was last shown.
    /// </summary>
    public int m_medalNotAcquredCount = 0;

    private Dictionary<eSport, RankingBySportManager> m_dictSport = new Dictionary<eSport, RankingBySportManager>();
    private RankMedal m_myMedalCurrent = CreateRankMedal(null);
    private SimpleMedal m_myMedalLastWeek = null;
    private List<SimpleSport> m_listMySportLastWeek = null;
    private List<RankSport> m_listRankingChange = new List<RankSport>();

    public void SetRankData<T>(ERankType _type, eSport _sport, List<T> _list) where T : BaseRank
    {
        List<BaseRank> list = new List<BaseRank>();
        if (_list != null)
        {
            for (int i = 0; i < _list.Count; i++)
            {
                list.Add(_list[i]);
            }
        }
        GetSport(_sport).SetRankList(_type, list);
    }

    public void SetMyRankData<T>(ERankType _type, eSport _sport, ref T _myRank) where T : BaseRank
    {
        GetSport(_sport).SetMyRank(_type, _myRank);
    }

    /// <summary>
    /// The list kept for the type and sport; empty when none has come.
    /// </summary>
    public List<BaseRank> GetRankData(ERankType _type, eSport _sport)
    {
        return GetSport(_sport).GetRankList(_type);
    }

    /// <summary>
    /// My rank for the type and sport, or null.
    /// </summary>
    public BaseRank GetMyRankData(ERankType _type, eSport _sport)
    {
        return GetSport(_sport).GetMyRank(_type);
    }

    public bool IsRankCount(ERankType _type, eSport _sport)
    {
        return GetRankData(_type, _sport).Count > 0;
    }

    /// <summary>
    /// My medal total and medal rank now (never null; zero before the server has sent it).
    /// </summary>
    public RankMedal GetMyMedalDataCurrent()
    {
        return m_myMedalCurrent;
    }

    public void AssignMyTotalMedalCurrent(ref SimpleMedal _medal)
    {
        m_myMedalCurrent = CreateRankMedal(_medal);
    }

    /// <summary>
    /// After a game (following ClearList): my medal total from the result.
    /// </summary>
    public void AssignAllMyData(ref SimpleMedal _medal)
    {
        AssignMyTotalMedalCurrent(ref _medal);
    }

    public void AssignMyLastWeekMedalData(ref SimpleMedal _medal)
    {
        m_myMedalLastWeek = _medal;
    }

    public void AssignMyLastWeekScoreData(ref List<SimpleSport> _listSport)
    {
        m_listMySportLastWeek = _listSport;
    }

    /// <summary>
    /// Last week's medal result, or null.
    /// </summary>
    public SimpleMedal GetRankMedalLastWeek()
    {
        return m_myMedalLastWeek;
    }

    /// <summary>
    /// Last week's result in the sport, or null.
    /// </summary>
    public SimpleSport GetMySportScoreLastWeek(eSport _sport)
    {
        if (m_listMySportLastWeek == null)
        {
            return null;
        }
        return m_listMySportLastWeek.Find(x => x != null && x.Sport == _sport);
    }

    /// <summary>
    /// My entry and the one I passed, for the rank change popup.
    /// </summary>
    public void AssignRankingChangeData(ref List<RankSport> _listRank)
    {
        m_listRankingChange = (_listRank != null) ? _listRank : new List<RankSport>();
    }

    public List<RankSport> GetRankingChangeList()
    {
        return m_listRankingChange;
    }

    /// <summary>
    /// Drops the rankings (out of date after a game). My medal total stays until the next reply
    /// assigns it (the login's, a game's), so the login's own InitList keeps what the login set.
    /// </summary>
    public void ClearList()
    {
        foreach (RankingBySportManager sport in m_dictSport.Values)
        {
            sport.ClearAll();
        }
    }

    /// <summary>
    /// Drops the national rankings of every sport (my nation has changed).
    /// </summary>
    public void ClearNationalList()
    {
        foreach (RankingBySportManager sport in m_dictSport.Values)
        {
            sport.Clear(ERankType.eNational);
        }
    }

    /// <summary>
    /// Drops everything held for the account (login, logout).
    /// </summary>
    public void InitList()
    {
        ClearList();
        m_myMedalLastWeek = null;
        m_listMySportLastWeek = null;
        m_listRankingChange = new List<RankSport>();
    }

    private RankingBySportManager GetSport(eSport _sport)
    {
        RankingBySportManager sport;
        if (!m_dictSport.TryGetValue(_sport, out sport))
        {
            sport = new RankingBySportManager();
            m_dictSport.Add(_sport, sport);
        }
        return sport;
    }

    private static RankMedal CreateRankMedal(SimpleMedal _medal)
    {
        RankMedal rankMedal = new RankMedal();
        rankMedal.Medal = new MedalData();
        if (_medal != null)
        {
            rankMedal.UID = _medal.UID;
            rankMedal.Rank = _medal.Rank;
            rankMedal.Point = _medal.Point;
            if (_medal.Medal != null)
            {
                rankMedal.Medal = _medal.Medal;
            }
        }
        return rankMedal;
    }
}
