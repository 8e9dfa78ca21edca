/*
 * Gathers the match's players and runs a four-player knockout bracket. Players are added first,
 * either generated, with the first generated one being the local player, or from matching data.
 * Settings then seeds the four into the semifinal. Scores are written into each tournament and
 * Calculation is called round by round: the semifinal feeds Final and ConsolationFinal, and those
 * feed Win1st and Win3rd and set the local player's rank. For skeet the semifinal ranks all four
 * by score instead of playing two head-to-head pairs. GetAwardCeremony reads the podium back out.
 */
using System.Collections.Generic;
using UnityEngine;
using Olympic.Common;

public class IngameRankingSystem : MonoBehaviour
{
    public const int TOTAL_PLAYER_COUNT = 4;

    public class GamePlayer
    {
        public Texture image;
        public int imageIndex;
        public string uid;
        public string imageUrl;
        public string name;
        public string flag;
        public bool isCpu;
        public bool isMe;
        public int score;
    }

    /// <summary>
    /// Four parallel lists, one entry per player, kept aligned by the AddPlayer extension; every
    /// index refers to entry order.
    /// </summary>
    public class Tournament
    {
        public List<GamePlayer> players = new List<GamePlayer>();
        public List<int> scores = new List<int>();
        public List<int> ranks = new List<int>();
        public List<bool> wins = new List<bool>();

        public void Clear()
        {
            players.Clear();
            scores.Clear();
            ranks.Clear();
            wins.Clear();
        }
    }

    /// <summary>
    /// Carries the entry index with the score, so sorting can break ties by index and results can
    /// be written back to the right entry.
    /// </summary>
    public class OnlySort
    {
        public GamePlayer player;
        public int index;
        public int score;
    }

    public int RankingCount
    {
        get
        {
            return m_listPlayer.Count;
        }
    }

    public CommonDefine.TournamentType TournamentType
    {
        get { return m_tournamentType; }
        set { m_tournamentType = value; }
    }

    private CommonDefine.TournamentType m_tournamentType = CommonDefine.TournamentType.None;
    private bool m_exceptionSkeet;
    private List<GamePlayer> m_listPlayer = new List<GamePlayer>();
    /// <summary>
    /// Slots are filled only by Settings; GetTournament maps 0 Win1st, 1 Final, 2 SemiFinal, 3
    /// ConsolationFinal and 4 Win3rd.
    /// </summary>
    private Tournament[] m_tournament = new Tournament[6];
    private UniqueNumber m_uniqueNumber = new UniqueNumber(0, 10);
    /// <summary>
    /// Set only by the final rounds: 1 or 2 after the final, 3 after winning the consolation final,
    /// 0 after losing it.
    /// </summary>
    private int m_myRank;

    void Awake()
    {
        m_uniqueNumber.AddLimitNumber(AccountManager.Instance.ProfileImage);
    }

    public void AddPlayer( GamePlayer _gamePlayer )
    {
        // A null argument makes a generated player; the first one added while the list is empty is
        // the local player and all later ones are CPU players.
        if( _gamePlayer == null )
        {
            int imageIndex = 0;
            bool isMe = m_listPlayer.Count == 0;
            if (isMe)
            {
                imageIndex = AccountManager.Instance.ProfileImage;
                m_uniqueNumber.SetNumber(imageIndex);
            }
            else
            {
                imageIndex = m_uniqueNumber.GetNumber();
            }

            _gamePlayer = new GamePlayer();
            _gamePlayer.image = AssetBundleManager.Instance.GetProfileImage(imageIndex);
            _gamePlayer.imageIndex = imageIndex;
            _gamePlayer.imageUrl = string.Empty;
            _gamePlayer.uid = string.Empty;
            // Random.Range with int bounds 5 and 7 yields 5 or 6.
            _gamePlayer.name = isMe ? AccountManager.Instance.m_playerName : IngameUtility.RandName(Random.Range(5, 7));
            _gamePlayer.flag = isMe ? AccountManager.Instance.CountryCode : TableManager.Instance.Country.GetRandomCode3();
            _gamePlayer.isCpu = !isMe;
            _gamePlayer.isMe = isMe;
            _gamePlayer.score = 0;

            m_listPlayer.Add( _gamePlayer );
        }
        else
        {
            m_listPlayer.Add( _gamePlayer );
        }
    }

    public void AddPlayer( MatchingData _matchingData, bool isMe)
    {
        GamePlayer player = new GamePlayer();

        // ProfileName is preferred and Nickname is used when it is empty; for the local player on
        // an SNS platform, the account nickname overrides both.
        if (string.IsNullOrEmpty(_matchingData.ProfileName))
        {
            player.name = _matchingData.Nickname;
        }
        else
        {
            player.name = _matchingData.ProfileName;
        }

        if (isMe && AccountManager.Instance.IsPlatformSNS)
        {
            player.name = AccountManager.Instance.NickName;
        }
        

        int imageIndex = _matchingData.ImageIndex;
        player.imageIndex = imageIndex;
        player.imageUrl = _matchingData.ProfileImageUrl;
        player.uid = _matchingData.UID.ToString();
        player.flag = _matchingData.CountryCode;
        player.isCpu = !isMe;
        player.isMe = isMe;
        player.score = 0;

        // A non-empty URL loads the remote image; otherwise the bundled image for the index is
        // used.
        if (!string.IsNullOrEmpty(player.imageUrl))
        {
            player.image = ProfileImageManager.Instance.GetImage(player.imageUrl);
        }
        else
        {
            player.image = AssetBundleManager.Instance.GetProfileImage(imageIndex);
        }


        // The player is non-null here, so the overload simply appends it.
        AddPlayer(player);
    }

    public void AddPlayers(List<MatchingData> _matchingDatas)
    {
        // Entry 0 of the list is treated as the local player and all others as CPU players.
        for (int i = 0; i < _matchingDatas.Count; ++i)
        {
            GamePlayer player = new GamePlayer();

            // Here the name choice depends on whether ProfileImageUrl is empty, not on ProfileName
            // as in the single-player overload.
            if (string.IsNullOrEmpty(_matchingDatas[i].ProfileImageUrl))
            {
                player.name = _matchingDatas[i].Nickname;
            }
            else
            {
                player.name = _matchingDatas[i].ProfileName;
            }

            if (i == 0 && AccountManager.Instance.IsPlatformSNS)
            {
                player.name = AccountManager.Instance.NickName;
            }

            int imageIndex = _matchingDatas[i].ImageIndex;
            player.imageIndex = imageIndex;
            player.imageUrl = _matchingDatas[i].ProfileImageUrl;
            player.uid = _matchingDatas[i].UID.ToString();
            player.flag = _matchingDatas[i].CountryCode;
            player.isCpu = i != 0;
            player.isMe = i == 0;
            player.score = 0;

            if (!string.IsNullOrEmpty(player.imageUrl))
            {
                player.image = ProfileImageManager.Instance.GetImage(player.imageUrl);
            }
            else
            {
                player.image = AssetBundleManager.Instance.GetProfileImage(imageIndex);
            }

            AddPlayer(player);
        }
    }

    public void Settings(eSport sport)
    {
        // The type and the skeet flag are set even when there are too few players, and in that
        // case the tournaments keep whatever they held before (null on first use).
        m_tournamentType = CommonDefine.TournamentType.SemiFinal;
        m_exceptionSkeet = sport == eSport.Skeet;

        if (m_listPlayer.Count < TOTAL_PLAYER_COUNT)
        {
            return;
        }

        for (int i = 0; i < m_tournament.Length; ++i)
        {
            m_tournament[i] = new Tournament();
        }

        // 토너먼트 0, 1에는 참가자 X.
        m_tournament[0].Clear();
        m_tournament[1].Clear();

        // 준결승에만 참가자가 있음.
        m_tournament[2].AddPlayer(m_listPlayer[0]);
        m_tournament[2].AddPlayer(m_listPlayer[1]);
        m_tournament[2].AddPlayer(m_listPlayer[2]);
        m_tournament[2].AddPlayer(m_listPlayer[3]);

        // 토너먼트 3, 4에는 참가자 X.
        m_tournament[3].Clear();
        m_tournament[4].Clear();
    }

    public void Calculation(CommonDefine.TournamentType type)
    {
        // Any type other than these three does nothing.
        switch (type)
        {
            case CommonDefine.TournamentType.SemiFinal: CalcSemiFinal(); break;
            case CommonDefine.TournamentType.ConsolationFinal: CalcConsolationFinal(); break;
            case CommonDefine.TournamentType.Final: CalcFinal(); break;
        }
    }

    /// <summary>
    /// Skeet only: ranks the semifinal by score, highest first, with ties going to the lower entry
    /// index, and marks the top two as winners. Example: scores {8, 10, 8, 5} give ranks 2, 1, 3,
    /// 4, and entries 1 and 0 win.
    /// </summary>
    public void CalcRanking()
    {
        if (m_exceptionSkeet == false)
        {
            return;
        }

        Tournament thisTournament = GetTournament(CommonDefine.TournamentType.SemiFinal);

        List<OnlySort> list = new List<OnlySort>();

        for (int i = 0; i < thisTournament.Count(); ++i)
        {
            OnlySort temp = new OnlySort();
            temp.player = thisTournament.players[i];
            temp.score = thisTournament.GetScore(i);
            temp.index = i;
            list.Add(temp);
        }

        list.Sort((a, b) => 
        {
            if (a.score > b.score)
            {
                return -1;
            }
            else if (a.score < b.score)
            {
                return 1;
            }
            else if (a.index < b.index)
            {
                return -1;
            }
            else if (a.index > b.index)
            {
                return 1;
            }
            
            return 0;
        });

        for (int i = 0; i < list.Count; ++i)
        {
            thisTournament.SetWin(i < 2, list[i].index);
            thisTournament.SetRank(i + 1, list[i].index);
        }
    }

    void CalcSemiFinal()
    {
        Tournament thisTournament = GetTournament(CommonDefine.TournamentType.SemiFinal);
        // Sized by the semifinal's entry count; the indices 0..3 used below need four entries.
        GamePlayer[] winPlayer = new GamePlayer[thisTournament.Count()];

        if (m_exceptionSkeet)
        {
            List<OnlySort> list = new List<OnlySort>();

            for (int i = 0; i < thisTournament.Count(); ++i)
            {
                OnlySort temp = new OnlySort();
                temp.player = thisTournament.players[i];
                temp.score = thisTournament.GetScore(i);
                temp.index = i;
                list.Add(temp);
            }

            list.Sort((a, b) =>
            {
                if (a.score > b.score)
                {
                    return -1;
                }
                else if (a.score < b.score)
                {
                    return 1;
                }
                else if (a.index < b.index)
                {
                    return -1;
                }
                else if (a.index > b.index)
                {
                    return 1;
                }

                return 0;
            });

            for (int i = 0; i < list.Count; ++i)
            {
                // winPlayer ends up in rank order: the first two go to the final and the last two
                // to the consolation final.
                winPlayer[i] = list[i].player;
                thisTournament.SetWin(i < 2, list[i].index);
                thisTournament.SetRank(i + 1, list[i].index);
            }

            // Moves the local player to the front of its pair, so that the Final or
            // ConsolationFinal puts them at entry 0.
            if (winPlayer[1].isMe)
            {
                GamePlayer temp = winPlayer[1];
                winPlayer[1] = winPlayer[0];
                winPlayer[0] = temp;
            }
            else if (winPlayer[3].isMe)
            {
                GamePlayer temp = winPlayer[3];
                winPlayer[3] = winPlayer[2];
                winPlayer[2] = temp;
            }
        }
        else
        {
            // The winners of 0 vs 1 and of 2 vs 3 fill slots 0 and 1 (the final) and the losers
            // fill slots 2 and 3, so the players from pair 0 vs 1 take entry 0 in both matches.
            CompareTournament(thisTournament, 0, 1, out winPlayer[0], out winPlayer[2]);
            CompareTournament(thisTournament, 2, 3, out winPlayer[1], out winPlayer[3]);
        }

        // The next round is Final only when winPlayer[0] is the local player; any other outcome
        // leads to ConsolationFinal.
        if (winPlayer[0].isMe)
        {
            m_tournamentType = CommonDefine.TournamentType.Final;
        }
        else
        {
            m_tournamentType = CommonDefine.TournamentType.ConsolationFinal;
        }

        // Settings created these matches empty, so the two players become entries 0 and 1.
        thisTournament = GetTournament(CommonDefine.TournamentType.Final);
        thisTournament.AddPlayer(winPlayer[0]);
        thisTournament.AddPlayer(winPlayer[1]);

        thisTournament = GetTournament(CommonDefine.TournamentType.ConsolationFinal);
        thisTournament.AddPlayer(winPlayer[2]);
        thisTournament.AddPlayer(winPlayer[3]);
    }

    void CalcConsolationFinal()
    {
        Tournament thisTournament = GetTournament(CommonDefine.TournamentType.ConsolationFinal);

        GamePlayer win, lose;
        CompareTournament(thisTournament, 0, 1, out win, out lose);

        thisTournament = GetTournament(CommonDefine.TournamentType.Win3rd);
        thisTournament.AddPlayer(win);

        // The rank is left unchanged if the local player is in neither entry.
        if (win.isMe)
        {
            m_myRank = 3;
        }
        else if (lose.isMe)
        {
            m_myRank = 0;
        }
    }

    void CalcFinal()
    {
        Tournament thisTournament = GetTournament(CommonDefine.TournamentType.Final);

        GamePlayer win, lose;
        CompareTournament(thisTournament, 0, 1, out win, out lose);

        thisTournament = GetTournament(CommonDefine.TournamentType.Win1st);
        thisTournament.AddPlayer(win);

        if (win.isMe)
        {
            // The rank is left unchanged if the local player is in neither entry.
            m_myRank = 1;
        }
        else if (lose.isMe)
        {
            m_myRank = 2;
        }
    }

    void CompareTournament(Tournament tournament, int a, int b, out GamePlayer win, out GamePlayer lose)
    {
        // On a tied score index a is taken as the winner, so win and lose are always set.
        win = lose = null;
        
        // Example: scores 7 and 9 make b rank 1 and a rank 2, with the win flags set to match.
        if (tournament.GetScore(a) < tournament.GetScore(b))           // ai가 승리.
        {
            tournament.SetWin(false, a);
            tournament.SetWin(true, b);
            tournament.SetRank(2, a);
            tournament.SetRank(1, b);
            win = tournament.players[b];
            lose = tournament.players[a];
        }
        else                                                           // 플레이어가 승리.
        {
            tournament.SetWin(true, a);
            tournament.SetWin(false, b);
            tournament.SetRank(1, a);
            tournament.SetRank(2, b);
            win = tournament.players[a];
            lose = tournament.players[b];
        }
    }

    public GamePlayer[] GetAwardCeremony()
    {
        // None holds only before Settings, and then the players are returned in the order they
        // were added.
        if( m_tournamentType == CommonDefine.TournamentType.None)
        {
            return GetRanking();
        }

        GamePlayer[] players = new GamePlayer[TOTAL_PLAYER_COUNT];
        Tournament win1st = GetTournament(CommonDefine.TournamentType.Win1st);
        Tournament final = GetTournament(CommonDefine.TournamentType.Final);
        Tournament win3rd = GetTournament(CommonDefine.TournamentType.Win3rd);
        Tournament consolationFinal = GetTournament(CommonDefine.TournamentType.ConsolationFinal);

        // Reads Win1st, Final, Win3rd and ConsolationFinal, so both final rounds must have been
        // calculated first.
        players[0] = win1st.players[0];
        // The win flag of entry 0 picks the loser: if entry 0 won, entry 1 is second place.
        players[1] = final.IsWin(0) ? final.players[1] : final.players[0];
        players[2] = win3rd.players[0];
        players[3] = consolationFinal.IsWin(0) ? consolationFinal.players[1] : consolationFinal.players[0];

        return players;
    }

    public GamePlayer[] GetRanking()
    {
        return m_listPlayer.ToArray();
    }

    public Tournament[] GetTournament()
    {
        return m_tournament;
    }

    public int GetMyRank()
    {
        return m_myRank;
    }

    // 지금 진행하는 토너먼트.
    public Tournament GetCurrentTournament()
    {
        // Follows TournamentType, which CalcSemiFinal advances to Final or ConsolationFinal.
        return GetTournament(TournamentType);
    }

    public string TournamentTypeName()
    {
        // The enum member's name is used as the localization term key.
        return I2.Loc.LocalizationManager.GetTermTranslation(TournamentType.ToString());
    }

    public Tournament GetTournament(CommonDefine.TournamentType type)
    {
        switch(type)
        {
            case CommonDefine.TournamentType.Final: return m_tournament[1];
            case CommonDefine.TournamentType.SemiFinal: return m_tournament[2];
            case CommonDefine.TournamentType.ConsolationFinal: return m_tournament[3];
            case CommonDefine.TournamentType.Win1st: return m_tournament[0];
            case CommonDefine.TournamentType.Win3rd: return m_tournament[4];
        }

        // None and any unmapped type fall through to the consolation slot.
        return m_tournament[3];
    }
}
