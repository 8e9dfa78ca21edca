using UnityEngine;

/// <summary>
/// Declares only a static instance field, a public constructor and an empty setter.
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
}
