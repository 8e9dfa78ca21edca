/*
 * Drives a tennis match as a chain of game states. OnAwake registers a begin handler for each
 * state, and each handler either shows a popup whose close event calls the next state's method or
 * schedules that call with DelayCall. The ball's stop event ends each point; OnRankingGame then
 * records the score and picks a deuce or match-point banner for the next ready phase, or, when the
 * match is over, settles the tournament tables. After the outro, a semifinal loops back to the
 * intro, while a final or consolation final goes on to the result and the award ceremony, which
 * reports the medal to the server.
 */
using UnityEngine;

using Olympic.Common;

#region [ TennisMainGame ]

public class TennisMainGame : GameBase
{
#region [ Public - Instance ]

    /// <summary>
    /// Casts the shared GameBase instance, so it yields null whenever the active game is not a
    /// TennisMainGame.
    /// </summary>
    public static TennisMainGame Instance
    {
        get
        {
            return GameBase.m_instance as TennisMainGame;
        }
    }
#endregion

#region [ Public - Variables ]

    /// <summary>
    /// Shown only while a point is played or resumed; it is hidden on init, pause and finish.
    /// </summary>
    public GameObject   objectDragLine;

    // vox
    public AudioClip    audioVoxDeuce;
    public AudioClip    audioVoxMatchPoint;

    // sfx
    public AudioClip[]  audioWon;
    /// <summary>
    /// PlayBallOut picks from audioWon and audioLose at random, so each array needs at least one
    /// clip when it is used.
    /// </summary>
    public AudioClip[]  audioLose;

    // score
    public AudioClip[]  audioVoxScore;


#endregion

    #region [ Private - Variables ]

    /// <summary>
    /// Created on the first ready phase while null and reused for later points; it is stopped when
    /// the match ends.
    /// </summary>
    UIPopupPanelHUDTournament   m_panelHUD;
    
    /// <summary>
    /// Tournament stage of the current match, read from the ranking system at each intro. It
    /// selects the level preset, which tables are settled and where the outro leads.
    /// </summary>
    CommonDefine.TournamentType m_gameState;

    /// <summary>
    /// Set after each point in OnRankingGame and read at the next ready phase to choose the deuce
    /// banner, the match-point banner or an immediate start.
    /// </summary>
    RoundState                  m_roundState;


    /// <summary>
    /// Score before the latest point, indexed by court side 0 and 1, so the result popup can go
    /// from the old score to the new one. It is zeroed at each intro.
    /// </summary>
    int[]                       m_saveScore                 = new int[2];


    #endregion

    #region [ Define - Enum / Definition ]

    public enum RoundState
    {
        None,
        Deuce,
        MatchPoint,
    }

#endregion

    #region [ Public - Override Functions ]

    /// <summary>
    /// Registers begin handlers for every state the match passes through, then schedules
    /// InitializeGame with DelayCall at zero delay.
    /// </summary>
    protected override void OnAwake()
    {
        AddEvent_Begin(GameState.Initialize,    OnInitGame);
        AddEvent_Begin(GameState.Intro,         OnIntroGame);
        AddEvent_Begin(GameState.Versus,        OnVersusGame);
        AddEvent_Begin(GameState.Tutorial,      OnTutorialGame);
        AddEvent_Begin(GameState.ItemView,      OnItemView);
        AddEvent_Begin(GameState.Ready,         OnReadyGame);
        AddEvent_Begin(GameState.Play,          OnPlayGame);
        AddEvent_Begin(GameState.Pause,         OnPauseGame);
        AddEvent_Begin(GameState.Resume,        OnResumeGame);
        AddEvent_Begin(GameState.Finish,        OnFinishGame);
        AddEvent_Begin(GameState.Ranking,       OnRankingGame);
        AddEvent_Begin(GameState.Outro,         OnOutroGame);
        AddEvent_Begin(GameState.Result,        OnResultGame);
        AddEvent_Begin(GameState.AwardCeremony, OnAwardCeremonyGame);

        DelayCall(InitializeGame, 0f);
    }

    /// <summary>
    /// PauseGame is called for both values of isPause.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        PauseGame();
    }

#endregion

#region [ Private - Game State Functions ]

    void OnInitGame()
    {
        var rankUser = GameData.Instance.GetRankUserData();
        // Fills every ranking slot up to TOTAL_PLAYER_COUNT. Slots covered by rank data get that
        // user, with only the first one flagged, and the rest get a null player. For example, with
        // 2 entries and 4 slots, slots 0 and 1 hold users, with slot 0 flagged, and slots 2 and 3
        // are null.
        for (var i = 0; i < IngameRankingSystem.TOTAL_PLAYER_COUNT; ++i)
        {
            if (i < rankUser.Count)
                gameSystem.RankingSystem.AddPlayer(rankUser[i], (0 == i));
            else
                gameSystem.RankingSystem.AddPlayer((IngameRankingSystem.GamePlayer)null);
        }
        gameSystem.RankingSystem.Settings(GameData.Instance.CurrentGame);

        objectDragLine.SetActive(false);
        
        DelayCall(IntroGame, 0f);
    }

    void OnIntroGame()
    {
        UIPopupPanelHUDInOutro4P cPopup = UIPopupPanelManager.PlayPopup<UIPopupPanelHUDInOutro4P>();
        cPopup.SettingsIntro(gameSystem.RankingSystem, gameSystem.RankingSystem.TournamentType, eSport.Tennis);
        cPopup.onCloseEvent += VersusGame;

        // Per-match reset of the round counter, round state, saved scores and points. It must run
        // before the first ready phase of each match, including the match that follows a
        // semifinal.
        TennisGameSystem.Instance.Round = 0;
        m_roundState = RoundState.None;

        m_gameState = gameSystem.RankingSystem.TournamentType;    // 전체 게임의 상태는 현재 상황에 따라 결정되어진다.

        m_saveScore[0] = 0;
        m_saveScore[1] = 0;

        TennisGameSystem.Instance.ResetPoint();
        // Uses m_gameState, so it has to come after the stage is read above.
        TennisLevelManager.Instance.Init(GameData.Instance.GetGameLevel(eSport.Tennis), m_gameState);

        StartChanceEffect();
    }
    
    /// <summary>
    /// Closing the versus popup goes to the tutorial first only when IsTutorial is set, and
    /// otherwise goes straight to the item view.
    /// </summary>
    protected void OnVersusGame()
    {
        UIPopupPanelHUDInOutro2P popup = UIPopupPanelManager.PlayPopup<UIPopupPanelHUDInOutro2P>();
        popup.SettingsIntro(gameSystem.RankingSystem);
        if (IsTutorial)
            popup.onCloseEvent = TutorialGame;
        else
            popup.onCloseEvent = ItemView;
    }

    void OnTutorialGame()
    {
        UIPopupPanel cPopup = UIPopupPanelManager.PlayPopup(playTutorialNames);
        cPopup.onCloseEvent = ItemView;
    }
    
    /// <summary>
    /// Closing the item effect popup starts the ready phase.
    /// </summary>
    protected void OnItemView()
    {
        var popup = UIPopupPanelManager.PlayPopup<UIPopupPanelHUDItemEffect>();
        popup.onCloseEvent = this.ReadyGame;
    }

    protected void OnReadyGame()
    {
        // Round is 1 on the first point. TennisTarget reads Round - 1 as a zero-based preset
        // index.
        TennisGameSystem.Instance.Round++;

        // Only when no HUD exists yet: it builds the HUD and shows it with a freshly reset score.
        if (null == m_panelHUD)
        {
            var tournament = gameSystem.RankingSystem.GetCurrentTournament();

            m_panelHUD = UIPopupPanelManager.PlayPopup<UIPopupPanelHUDTournament>(PopupAttribute.None);
            m_panelHUD.Init(gameSystem);
            TennisGameSystem.Instance.ResetPoint();
            var point = TennisGameSystem.Instance.Score;
            m_panelHUD.Settings(eSport.Tennis, tournament, (int)point[0], (int)point[1]);
        }

        // For deuce and match point, PlayGame is handed to the HUD banner with 1.5f and a voice
        // line plays. Otherwise play is scheduled at once.
        switch (m_roundState)
        {
            case RoundState.Deuce:
                m_panelHUD.PlayDeuce(this.PlayGame, 1.5f);
                AudioManager.Instance.PlayAudioClip(audioVoxDeuce);
                break;
            
            case RoundState.MatchPoint:
                m_panelHUD.PlayMatchPoint(this.PlayGame, 1.5f);
                AudioManager.Instance.PlayAudioClip(audioVoxMatchPoint);
                break;

            default:
                DelayCall(PlayGame, 0f);
                break;
        }
    }
    
    protected void OnPlayGame()
    {
        objectDragLine.SetActive(true);

        // Assigning the handlers rather than adding them keeps a single stop handler and a single
        // out handler on the ball for each point.
        TennisBall.Instance.onEventStop = this.FinishGame;
        TennisBall.Instance.onEventOut = PlayBallOut;
    }
    
    protected void OnPauseGame()
    {
        objectDragLine.SetActive(false);
    }
    
    void OnResumeGame()
    {
        objectDragLine.SetActive(true);
    }

    void OnFinishGame()
    {
        objectDragLine.SetActive(false);

        // Gives the point to the court of the ball's owner and advances the level manager before
        // the match-over check reads the updated score.
        TennisGameSystem.Instance.PlayPoint(TennisBall.Instance.Owner.courtType);
        TennisLevelManager.Instance.NextRound(m_gameState);

        // When the match is over, the HUD is stopped and the finish panel leads to the Ranking
        // state. Otherwise OnRankingGame is called directly through DelayCall.
        if (TennisGameSystem.Instance.IsFinishGame)
        {
            UIPopupPanelManager.Stop(m_panelHUD);
            var panel = UIPopupPanelManager.PlayPopup("PanelHUDFinish", PopupAttribute.None);
            panel.onCloseEvent = RankingGame;
        }
        else
            DelayCall(OnRankingGame, 0f);

        // Reaching max fever ends fever and empties the gauge after each point.
        if (gameSystem.IsMaxFever)
        {
            gameSystem.feverSystem.FeverPlay(false);
            gameSystem.feverSystem.ClearFeverGauge();
        }
    }

    /// <summary>
    /// Called back by the result popup: it updates the HUD and plays at most one score call. The
    /// two PlayAudioScore calls try the score in both orders because each entry lists the higher
    /// score first. For example, (Fifteen, Thirty) matches nothing, while (Thirty, Fifteen) matches
    /// clip 3.
    /// </summary>
    void OnUpdateScore()
    {
        if (null != m_panelHUD)
        {
            var point = TennisGameSystem.Instance.Score;
            m_panelHUD.PlayScore(eSport.Tennis, (int)TennisBall.Instance.Owner.courtType, (int)point[0], (int)point[1]);

            if (PlayAudioScore(point[0], point[1]))
                return;

            if (PlayAudioScore(point[1], point[0]))
                return;
        }
    }
    
    void OnRankingGame()
    {
        var tournament = gameSystem.RankingSystem.GetCurrentTournament();
        var point = TennisGameSystem.Instance.Score;
        // Shows the result popup going from the saved score to the current one, then saves the
        // current score as the starting point for the next result.
        UIPopupPanelHUDTournamentResult popup = UIPopupPanelManager.PlayPopup<UIPopupPanelHUDTournamentResult>(PopupAttribute.Reservation);
        popup.onUpdateEvent = OnUpdateScore;
        popup.Settings(tournament);
        popup.SetBeforeScore(eSport.Tennis, m_saveScore[0], m_saveScore[1]);
        // The flag after each side's score tells whether the opposing side is still at Love.
        popup.SetAfterScore(eSport.Tennis, (int)TennisBall.Instance.Owner.courtType, (int)point[0], (point[1] == TennisDefine.Point.Love), (int)point[1], (point[0] == TennisDefine.Point.Love), TennisGameSystem.Instance.IsFinishGame);
        m_saveScore[0] = (int)point[0];
        m_saveScore[1] = (int)point[1];

        // When the match is over, the real score goes into the played match's table and random
        // scores go into the other pair. Random.Range(0, 5) gives 0 to 4 and Random.Range(6, 10)
        // gives 6 to 9, so slot 1 always outscores slot 0 in a simulated match.
        if (TennisGameSystem.Instance.IsFinishGame)
        {
            switch (m_gameState)
            {
                case CommonDefine.TournamentType.Final:
                    {
                        // 최종 : 동메달
                        var tTournament = gameSystem.RankingSystem.GetTournament(m_gameState);
                        tTournament.SetScore((int)point[0], 0);
                        tTournament.SetScore((int)point[1], 1);
                        gameSystem.RankingSystem.Calculation(m_gameState);

                        var t2Tournament = gameSystem.RankingSystem.GetTournament(CommonDefine.TournamentType.ConsolationFinal);
                        t2Tournament.SetScore(Random.Range(0, 5), 0);
                        t2Tournament.SetScore(Random.Range(6, 10), 1);
                        gameSystem.RankingSystem.Calculation(CommonDefine.TournamentType.ConsolationFinal);
                    }
                    break;

                case CommonDefine.TournamentType.ConsolationFinal:
                    {
                        // 동메달전 : 결승
                        var tTournament = gameSystem.RankingSystem.GetTournament(m_gameState);
                        tTournament.SetScore((int)point[0], 0);
                        tTournament.SetScore((int)point[1], 1);
                        gameSystem.RankingSystem.Calculation(m_gameState);

                        var t2Tournament = gameSystem.RankingSystem.GetTournament(CommonDefine.TournamentType.Final);
                        t2Tournament.SetScore(Random.Range(0, 5), 0);
                        t2Tournament.SetScore(Random.Range(6, 10), 1);
                        gameSystem.RankingSystem.Calculation(CommonDefine.TournamentType.Final);
                    }
                    break;

                case CommonDefine.TournamentType.SemiFinal:
                    {
                        // 최하위전 : 동메달전 또는 최종
                        var tTournament = gameSystem.RankingSystem.GetTournament(m_gameState);
                        tTournament.SetScore((int)point[0], 0);
                        tTournament.SetScore((int)point[1], 1);
                        // The semifinal table has four score slots: the played match in slots 0
                        // and 1 and a simulated match in slots 2 and 3.
                        tTournament.SetScore(Random.Range(0, 5), 2);
                        tTournament.SetScore(Random.Range(6, 10), 3);
                        gameSystem.RankingSystem.Calculation(m_gameState);
                    }
                    break;
            }

            // Points are cleared so that a following match, after a semifinal, starts at Love.
            TennisGameSystem.Instance.ResetPoint();

            popup.onCloseEvent = OutroGame;
        }
        else
        {
            // Deuce needs both sides at Forty or above and level. Otherwise any side at Forty or
            // above means match point. For example, Forty-Forty gives Deuce, Forty-Thirty gives
            // MatchPoint and Thirty-Fifteen gives None.
            if ((int)TennisDefine.Point.Forty <= (int)point[0] && (int)TennisDefine.Point.Forty <= (int)point[1] && point[0] == point[1])
                m_roundState = RoundState.Deuce;
            else if ((int)TennisDefine.Point.Forty <= (int)point[0] || (int)TennisDefine.Point.Forty <= (int)point[1])
                m_roundState = RoundState.MatchPoint;
            else
                m_roundState = RoundState.None;

            popup.onCloseEvent = ReadyGame;
        }
    }

    void OnOutroGame()
    {
        var popup = UIPopupPanelManager.PlayPopup<UIPopupPanelHUDInOutro2P>();
        popup.SettingsOutro(gameSystem.RankingSystem, m_gameState);
        // A semifinal returns to the intro, which reads the stage again from the ranking system. A
        // final or consolation final goes on to the result. Any other stage sets no close event.
        switch (m_gameState)
        {
            case CommonDefine.TournamentType.Final:
            case CommonDefine.TournamentType.ConsolationFinal:
                popup.onCloseEvent = this.ResultGame;
                break;

            case CommonDefine.TournamentType.SemiFinal:
                popup.onCloseEvent = IntroGame;
                break;
        }
    }

    void OnResultGame()
    {
        DelayCall(AwardCeremonyGame, 0f);
    }

    protected void OnAwardCeremonyGame()
    {
        // In offline mode the server is skipped and the game returns to the main menu.
        if (AccountManager.Instance.IsOfflineMode)
        {
            SceneManager.Instance.ChangeSceneAsync(global::SceneManager.Scene.MainMenu);
            return;
        }

        // The callback is set before the request is sent. The rank is cast to eMedal and sent, and
        // a loading indicator keyed "GameFinish" is shown until onGameFinish stops it.
        PacketManager.Instance.ResponseCallback = onGameFinish;
        PacketManager.Instance.GameFinish((eMedal)gameSystem.RankingSystem.GetMyRank(), 0f);

        NetworkLoading.Play("GameFinish");
    }

    void onGameFinish(GarmeLia.Common.BaseNotify _notify)
    {
        NetworkLoading.Stop("GameFinish");

        TennisGameSystem.Instance.AMBOff();

        var notify = (GameFinishNotify)_notify;
        // Disconnection and forced-update errors show nothing here. Any other error shows a popup
        // that returns to the main menu. Every error returns before the award is shown.
        if (notify.ErrorCode != 0)
        {
            switch (notify.ErrorCode)
            {
                case PacketManager.eError_Nerwork_Disconnected:
                case (int)eError.Need_Force_Update:
                    break;

                default:
                    MessageBoxManager.Instance.PlayOkPopupI2("Failed_Network_GameFinish", SceneManager.Instance.GoMainMenu);
                    break;
            }
            return;
        }

        // 판돈 받기
        var popup = UIPopupPanelManager.PlayPopup<UIPopupPanelMedalAward>();
        popup.Play(gameSystem.RankingSystem.GetAwardCeremony(), notify.Offset, eSport.Tennis, notify.GameLevelOffset);

        // Achievements are reported only on Android or iOS builds.
        if (eStore.Android == CommonDefine.GetPlatform() || eStore.IOS == CommonDefine.GetPlatform())
        {
            // Ach
            GooglePlayGameServiceManager.Instance.SetAchievement(CommonDefine.AchievementType.TennisNovice, 1d);
            // The Google Play calls pass a step as a fraction of the goal: 1/30 of a 30-game goal
            // and 0.01 of a 100-game goal.
            GooglePlayGameServiceManager.Instance.SetAchievement(CommonDefine.AchievementType.TennisEnthusiast_x30, 1f / 30f);
            GooglePlayGameServiceManager.Instance.SetAchievement(CommonDefine.AchievementType.TennisEnthusiast_x100, 0.01f);

            iOSGameCenterManager.Instance.SetAchievement(CommonDefine.AchievementType.TennisNovice, 1);
            iOSGameCenterManager.Instance.SetAchievement(CommonDefine.AchievementType.TennisEnthusiast_x30, 30);
            iOSGameCenterManager.Instance.SetAchievement(CommonDefine.AchievementType.TennisEnthusiast_x100, 100);

            // The top-score achievement is set only when the score after the offset reaches
            // CommonDefine.TOP_SCORE.
            if (notify.Offset.After >= CommonDefine.TOP_SCORE)
            {
                GooglePlayGameServiceManager.Instance.SetAchievement(CommonDefine.AchievementType.TennisTopScore, 1d);
                iOSGameCenterManager.Instance.SetAchievement(CommonDefine.AchievementType.TennisTopScore, 1);
            }
        }
    }

#endregion

#region [ Private - User Functions ]
    
    /// <summary>
    /// A ball out on court A plays a random won clip, and a ball out on any other court plays a
    /// random lose clip.
    /// </summary>
    void PlayBallOut(TennisDefine.CourtType type)
    {
        if (TennisDefine.CourtType.A == type)
        {
            AudioManager.Instance.PlayAudioClip(audioWon[Random.Range(0, audioWon.Length)]);
        }
        else
        {
            AudioManager.Instance.PlayAudioClip(audioLose[Random.Range(0, audioLose.Length)]);
        }
    }

    /// <summary>
    /// Maps an ordered score pair to an audioVoxScore index. Indexes 0 to 8 cover the pairs from
    /// Fifteen-Love through Forty-Forty, with the higher score first, and index 9 covers any
    /// Advantage, so ten clips are needed. Pairs not listed, such as Love-Love or a lower score
    /// first, return false and play nothing.
    /// </summary>
    bool PlayAudioScore(TennisDefine.Point a, TennisDefine.Point b)
    {
        if (a == TennisDefine.Point.Advantage || b == TennisDefine.Point.Advantage)
        {
            AudioManager.Instance.PlayAudioClip(audioVoxScore[9]);
            return true;
        }
        else if (a == TennisDefine.Point.Fifteen && b == TennisDefine.Point.Love)
        {
            AudioManager.Instance.PlayAudioClip(audioVoxScore[0]);
            return true;
        }
        else if (a == TennisDefine.Point.Fifteen && b == TennisDefine.Point.Fifteen)
        {
            AudioManager.Instance.PlayAudioClip(audioVoxScore[1]);
            return true;
        }
        else if (a == TennisDefine.Point.Thirty && b == TennisDefine.Point.Love)
        {
            AudioManager.Instance.PlayAudioClip(audioVoxScore[2]);
            return true;
        }
        else if (a == TennisDefine.Point.Thirty && b == TennisDefine.Point.Fifteen)
        {
            AudioManager.Instance.PlayAudioClip(audioVoxScore[3]);
            return true;
        }
        else if (a == TennisDefine.Point.Thirty && b == TennisDefine.Point.Thirty)
        {
            AudioManager.Instance.PlayAudioClip(audioVoxScore[4]);
            return true;
        }
        else if (a == TennisDefine.Point.Forty && b == TennisDefine.Point.Love)
        {
            AudioManager.Instance.PlayAudioClip(audioVoxScore[5]);
            return true;
        }
        else if (a == TennisDefine.Point.Forty && b == TennisDefine.Point.Fifteen)
        {
            AudioManager.Instance.PlayAudioClip(audioVoxScore[6]);
            return true;
        }
        else if (a == TennisDefine.Point.Forty && b == TennisDefine.Point.Thirty)
        {
            AudioManager.Instance.PlayAudioClip(audioVoxScore[7]);
            return true;
        }
        else if (a == TennisDefine.Point.Forty && b == TennisDefine.Point.Forty)
        {
            AudioManager.Instance.PlayAudioClip(audioVoxScore[8]);
            return true;
        }

        return false;
    }
    #endregion
}

#endregion
