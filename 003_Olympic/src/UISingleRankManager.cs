/*
 * Lazily created singleton holding the sport selected for single ranking, a refresh delegate set
 * through the write-only RefreshFun, and a two-entry array of new-record flags. The class is
 * plain, not a MonoBehaviour, so Unity never calls its Awake. Init calls the private Awake once to
 * set m_isAwake.
 */
using UnityEngine;
using Olympic.Common;
using GarmeLia.Common;

/// <summary>
/// UI SingleRank.
/// </summary>
public class UISingleRankManager
{
    public static UISingleRankManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new UISingleRankManager();
            }

            return m_instance;
        }
    }

    private static UISingleRankManager m_instance;

    bool[] m_isNewRecord = new bool[2];

    public delegate void DelegateRefresh();

    private DelegateRefresh Refresh;

    public DelegateRefresh RefreshFun { set { Refresh = value; } }

    private bool m_isAwake = false;

    private eSport m_selectSport;

    public eSport SelectSport { get { return m_selectSport; } set { m_selectSport = value; } }

    private bool IsBlitzMode
    {
        get
        {
            return false;
        }
    }

    void Awake()
    {
        m_isAwake = true;
    }

    public void Init()
    {
        if (m_isAwake == false)
        {
            Awake();
        }
    }
}
