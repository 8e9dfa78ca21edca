using UnityEngine;
using System.Collections.Generic;
using Olympic.Common;

/// <summary>
/// The ranking lists and my rank of one sport, per ranking type; SportRankingDataManager keeps
/// one per sport. The static instance field and the setter are unused.
/// </summary>
public class RankingBySportManager
{
	private static RankingBySportManager m_instance;

    public RankingBySportManager()
    {
    }

    public void SetSportType(Olympic.Common.eStore _sportType)
    {
    }

    private Dictionary<ERankType, List<BaseRank>> m_dictRank = new Dictionary<ERankType, List<BaseRank>>();
    private Dictionary<ERankType, BaseRank> m_dictMyRank = new Dictionary<ERankType, BaseRank>();

    /// <summary>
    /// The list of the type; empty when none has come.
    /// </summary>
    public List<BaseRank> GetRankList(ERankType _type)
    {
        List<BaseRank> list;
        if (!m_dictRank.TryGetValue(_type, out list))
        {
            list = new List<BaseRank>();
            m_dictRank.Add(_type, list);
        }
        return list;
    }

    public void SetRankList(ERankType _type, List<BaseRank> _list)
    {
        m_dictRank[_type] = _list;
    }

    public BaseRank GetMyRank(ERankType _type)
    {
        BaseRank myRank;
        return m_dictMyRank.TryGetValue(_type, out myRank) ? myRank : null;
    }

    public void SetMyRank(ERankType _type, BaseRank _myRank)
    {
        m_dictMyRank[_type] = _myRank;
    }

    public void Clear(ERankType _type)
    {
        m_dictRank.Remove(_type);
        m_dictMyRank.Remove(_type);
    }

    public void ClearAll()
    {
        m_dictRank.Clear();
        m_dictMyRank.Clear();
    }
}
