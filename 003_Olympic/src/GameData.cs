/*
 * Holds session-wide game state in one lazily created instance: the current sport and item, AI
 * capacity, per-sport levels, game levels and the ranking list. PlayGame counts a play and starts
 * the game scene. SetRankUserData builds the ranking list with the local player first and converts
 * each entry's country code through the country table.
 */
using Olympic.Common;
using System.Collections.Generic;

public class GameData
{
    private static GameData m_instance;
    
    public static GameData Instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new GameData();

            return m_instance;
        }
    }

    private int m_playGameCount;

    private float m_aiCapacity = 0.5f;
    private eSport m_currentGame;
    private int m_currentItem;

    private List<GameLevelData> m_gameLevel = new List<GameLevelData>();
    private List<MatchingData> m_rankUserData = new List<MatchingData>();

    //내부에서만 사용 하는 선수 스포츠별 레벨
    Dictionary<eSport, int> m_sportLevel = new Dictionary<eSport, int>();

    /// <summary>
    /// Keeps the last two decimal digits: 1203 gives 3, 57 gives 57, and -105 gives -5.
    /// </summary>
    public static int GetMissionID(int id)
    {
        return id % 100;
    }
    /// <summary>
    /// Clears only the per-sport levels; the ranking list, game levels and play count are kept.
    /// </summary>
    public void Initialize()
    {
        m_sportLevel.Clear();
    }

	public void PlayGame()
    {
        m_playGameCount++;
        SceneManager.Instance.ChangeGameSceneAsync(true);
    }

    public void PlayMainMenu(bool _isEndGame, bool _isRestart)
    {
        if (_isEndGame)
            SceneManager.Instance.ChangeSceneAsync(SceneManager.Scene.EndGame);
        else
            SceneManager.Instance.ChangeSceneAsync(SceneManager.Scene.MainMenu);
    }

	public void SetSportLevel(eSport _sport, int _level)
    {
        if (!m_sportLevel.ContainsKey(_sport))
        {
            m_sportLevel.Add(_sport, _level);

            return;
        }

        m_sportLevel[_sport] = _level;
    }

	public int GetSportLevel(eSport _sport)
    {
        // A sport that was never set reports level 1.
        if (!m_sportLevel.ContainsKey(_sport))
            return 1;

        return m_sportLevel[_sport];
    }

    public void SetRankUserData(List<MatchingData> _matchingDatas)
    {
        // A null or empty list leaves the previous ranking untouched.
        if (_matchingDatas == null || _matchingDatas.Count == 0)
            return;

        m_rankUserData.Clear();

        // The local player goes in at index 0 from AccountManager data, with the player name used
        // as both nickname and profile name.
        MatchingData matchingData = new MatchingData();
        matchingData.ImageIndex = AccountManager.Instance.ProfileImage;
        matchingData.Nickname = AccountManager.Instance.m_playerName;
        matchingData.ProfileImageUrl = AccountManager.Instance.PlayerImageURL;
        matchingData.ProfileName = AccountManager.Instance.m_playerName;
		matchingData.CountryCode = AccountManager.Instance.CountryCode;
        m_rankUserData.Add(matchingData);

        m_rankUserData.AddRange(_matchingDatas);

        for (int i = 0; i < m_rankUserData.Count; i++)
        {
			// Each entry, the local player included, takes the matching row's CountryCode3; codes
			// with no row stay unchanged.
			BaseCommon.BaseCountry_Code countryInfo = TableManager.Instance.Country.GetCode2(m_rankUserData[i].CountryCode);
			if (countryInfo != null)
			{
				m_rankUserData[i].CountryCode = countryInfo.CountryCode3;
			}
        }
    }

    public List<MatchingData> GetRankUserData()
    {
        // Returns the stored list itself, so caller changes alter the ranking held here.
        return m_rankUserData;
    }

    public string CurrentSportName()
    {
        return I2.Loc.LocalizationManager.GetTermTranslation(CurrentGame.ToString());
    }

	public int GetGameLevel(eSport _sport)
    {
        // Reads the GameLevel list, which is separate from m_sportLevel; a sport without an entry
        // reports level 1.
        GameLevelData gameLevelData = m_gameLevel.Find(data => data.Sport == _sport);
        if (gameLevelData == null)
            return 1;

        return gameLevelData.Level;
    }

    public eSport CurrentGame
    {
        get
        {
            return m_currentGame;
        }
        set
        {
            m_currentGame = value;
        }
    }

    public int CurrentItem
    {
        get
        {
            return m_currentItem;
        }
        set
        {
            m_currentItem = value;
        }
    }

    public float AICapacity
    {
        get
        {
            return m_aiCapacity;
        }
        set
        {
            m_aiCapacity = value;
        }
    }

    public List<GameLevelData> GameLevel
    {
        get
        {
            return m_gameLevel;
        }
        set
        {
            m_gameLevel = value;
        }
    }

    public int PlayGameCount
    {
        get
        {
            return m_playGameCount;
        }
    }
}
