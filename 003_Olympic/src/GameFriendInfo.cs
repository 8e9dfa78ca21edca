/*
 * Holds one friend's profile and score data on top of the FriendInfo base fields, plus a per-sport
 * record table. Overall best and weekly scores live in plain fields. Per-sport records are
 * SportInfo objects created on first access through GetSportInfo, then changed in place by
 * SetSportInfo and SetSportWeeklyScore.
 */
using System.Collections.Generic;
using UnityEngine;

using Olympic.Common;

public class GameFriendInfo : FriendInfo
{
	
	/// <summary>
	/// m_uid, m_name, m_profileURL and m_isReceiveStamina are fields inherited from FriendInfo; the
	/// rest are declared below.
	/// </summary>
	public GameFriendInfo(long uid, string name, string profileURL, 
                        bool isReceiveStamina, bool isReceiveChallenge, 
                        int level, float bestScore, float weeklyBestScore, 
                        int lastPlayCharID, int lastPlayEquipID,
                        int challengeWin, int challengeDraw, int challengeLose, bool isDormantUser)
	{
		m_uid = uid;
		m_name = name;
		m_profileURL = profileURL;
		m_isReceiveStamina = isReceiveStamina;
		m_iLevel = level;
		m_fBestScore = bestScore;
		m_fWeeklyBestScore = weeklyBestScore;
        m_lastPlayCharID = lastPlayCharID;
        m_lastPlayEquipID = lastPlayEquipID;
        m_challengeWin = challengeWin;
        m_challengeDraw = challengeDraw;
        m_challengeLose = challengeLose;
        m_isDormantUser = isDormantUser;
	}
	
	public void SetWeeklyScore(float weeklyBestScore)
	{
		m_fWeeklyBestScore = weeklyBestScore;
		
		// The best score never drops. With a best of 120 and a new weekly score of 150, the best
		// becomes 150, while a weekly score of 90 leaves it at 120.
		m_fBestScore = Mathf.Max(m_fBestScore, weeklyBestScore);
		
	}
    public void SetSportInfo(eSport game, float bestScore, float weeklyBestScore, int characterID, int characterLevel, int equipID, int equipLevel)
    {
        // Writes go straight into the stored SportInfo, which is a class, so no write-back to the
        // dictionary is needed.
        SportInfo info = GetSportInfo(game);
        info.bestScore = bestScore;
        info.weeklyBestScore = weeklyBestScore;
        info.characterID = characterID;
        info.characterLevel = characterLevel;
        info.equipID = equipID;
        info.equipLevel = equipLevel;
	}
	public void SetSportWeeklyScore(eSport game, float weeklyBestScore)
	{
		SportInfo info = GetSportInfo(game);
		
		// Applies the same never-drop rule as SetWeeklyScore to one sport's record.
		info.bestScore = Mathf.Max(info.bestScore, weeklyBestScore);
		
		info.weeklyBestScore = weeklyBestScore;
	}
	public float GetSportWeeklyScore(eSport game)
	{
		// Reading a sport with no record creates its entry and returns 0.
		SportInfo info = GetSportInfo(game);
		return info.weeklyBestScore;
	}

    public SportInfo GetSportInfo(eSport game)
    {
        // Lazily adds a default record, so this method returns an entry for any sport.
        if (!m_dictSportInfos.ContainsKey(game))
        {
            m_dictSportInfos.Add(game, new SportInfo());
        }

        return m_dictSportInfos[game];
    }
    public int Level { get { return m_iLevel; } }
    public float BestScore { get { return m_fBestScore; } }
    public float WeeklyBestScore { get { return m_fWeeklyBestScore; } }
	public bool IsDormantUser { get { return m_isDormantUser; }	}
    public int LastPlayCharID { get { return m_lastPlayCharID; } }
    public int LastPlayEquipID { get { return m_lastPlayEquipID; } }

    public int ChallengeWin { get { return m_challengeWin; } }
    public int ChallengeDraw { get { return m_challengeDraw; } }
    public int ChallengeLose { get { return m_challengeLose; } }

    public class SportInfo
    {
        public float bestScore;
        public float weeklyBestScore;

        public int characterID;
        public int characterLevel;
        public int equipID;
        public int equipLevel;

        /// <summary>
        /// Character and equipment IDs start at -1 and levels and scores at 0 until SetSportInfo
        /// writes values.
        /// </summary>
        public SportInfo()
        {
            bestScore = 0.0f;
            weeklyBestScore = 0.0f;
            characterID = -1;
            characterLevel = 0;
            equipID = -1;
            equipLevel = 0;
        }

    }

    private int m_iLevel;
    private float m_fBestScore;
    private float m_fWeeklyBestScore;
	
	//friendlist
    private int m_lastPlayCharID;
    private int m_lastPlayEquipID;
    private int m_challengeWin;
    private int m_challengeDraw;
    private int m_challengeLose;
    
    private bool m_isDormantUser = false;

    Dictionary<eSport, SportInfo> m_dictSportInfos = new Dictionary<eSport, SportInfo>();
}
