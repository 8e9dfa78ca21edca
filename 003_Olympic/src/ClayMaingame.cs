using UnityEngine;
using GarmeLia.Common;
using Olympic.Common;

/// <summary>
/// The skeet scene root. A match is ClayDefine.MaxRoundNumber stations; each station launches the
/// level's pigeons one after another and supplies one bullet per pigeon. The player's score is
/// the pigeons broken, the rivals' come from ClayAISystem. The semifinal ranks all four players
/// and sends the top two to the final; a final or third-place match that ends level goes to a
/// one-pigeon shoot-off until it is decided.
/// </summary>
public class ClayMaingame : GameBase
{
    public ClayRoundManager clayRoundManager;
    public ClayPatternManager clayPatternManager;
    public ClayEffectManager clayEffectManager;
    public ClayTargetShooter clayTargetShooter;
    public ClayFire clayFire;
    public ClayBackGround clayBackGround;

    private CommonDefine.TournamentType m_gameState;
    private UIPopupPanelSkeetHUD m_panelHUD;

    /// <summary>
    /// Pigeons each rival broke this match, in ClayAISystem's order; rival i sits at index i + 1
    /// of the tournament, the player at index 0.
    /// </summary>
    private int[] m_rivalScores = new int[0];

    private int m_launchCount;
    private float m_nextLaunchTime;
    private int m_stationStartPigeonCount;
    private bool m_isShootOff;
    private bool m_isPerfect;
    private bool m_isEndGame;

    public static ClayMaingame Instance
    {
        get { return m_instance as ClayMaingame; }
    }

    protected override void OnAwake()
    {
        AddEvent_Begin(GameState.Initialize, OnInitGame);
        AddEvent_Begin(GameState.Intro, OnIntroGame);
        AddEvent_Begin(GameState.Tutorial, OnTutorialGame);
        AddEvent_Begin(GameState.ItemView, OnItemView);
        AddEvent_Begin(GameState.Ready, OnReadyGame);
        AddEvent_Begin(GameState.Play, OnPlayGame);
        AddEvent_Begin(GameState.Finish, OnFinishGame);
        AddEvent_Begin(GameState.Ranking, OnRankingGame);
        AddEvent_Begin(GameState.Outro, OnOutroGame);
        AddEvent_Begin(GameState.Result, OnResultGame);
        AddEvent_Begin(GameState.AwardCeremony, OnAwardCeremonyGame);

        AddEvent_Update(GameState.Play, UpdatePlay);

        gameSystem.feverSystem.AddEvent_BeginMaxFever(OnBeginMaxFever);
        gameSystem.feverSystem.AddEvent_EndMaxFever(OnEndMaxFever);

        clayFire.onFire = OnFire;
        clayFire.onMultiShot = OnMultiShot;
        clayFire.onNoBullet = OnNoBullet;

        DelayCall(InitializeGame, 0f);
    }

    private void OnApplicationPause(bool isPause)
    {
        PauseGame();
    }

    //=============================================================================================

    private void OnInitGame()
    {
        var rankUsers = GameData.Instance.GetRankUserData();
        // Four seats; the ones past the matched users get CPU players, and only seat 0 is the
        // local player.
        for (int i = 0; i < IngameRankingSystem.TOTAL_PLAYER_COUNT; ++i)
        {
            if (i < rankUsers.Count)
                gameSystem.RankingSystem.AddPlayer(rankUsers[i], i == 0);
            else
                gameSystem.RankingSystem.AddPlayer((IngameRankingSystem.GamePlayer)null);
        }
        gameSystem.RankingSystem.Settings(GameData.Instance.CurrentGame);

        ClayAISystem.Instance.Init(GameData.Instance.AICapacity);

        DelayCall(IntroGame, 0f);
    }

    private void OnIntroGame()
    {
        m_gameState = gameSystem.RankingSystem.TournamentType;
        m_isShootOff = false;
        m_isEndGame = false;

        ClayGameSystem.Instance.ClearPigeonCount();
        ClayGameSystem.Instance.LevelManager.Init(GameData.Instance.GetGameLevel(eSport.Skeet), m_gameState);
        clayRoundManager.Init();

        ClayAISystem.Instance.NextGame(m_gameState);
        m_rivalScores = new int[IngameRnkingSystemUtility.Count(gameSystem.RankingSystem.GetTournament(m_gameState)) - 1];

        StartChanceEffect();

        var panel = UIPopupPanelManager.PlayPopup<UIPopupPanelSkeetHUDInOutro>(PopupAttribute.Reservation);
        panel.Settings(gameSystem.RankingSystem, m_gameState);

        if (IsTutorial)
            panel.onCloseEvent = TutorialGame;
        else
            panel.onCloseEvent = ItemView;
    }

    private void OnTutorialGame()
    {
        var panel = UIPopupPanelManager.PlayPopup(playTutorialNames, PopupAttribute.Reservation);
        panel.onCloseEvent = ItemView;
    }

    private void OnItemView()
    {
        var panel = UIPopupPanelManager.PlayPopup<UIPopupPanelHUDItemEffect>(PopupAttribute.Reservation);
        panel.onCloseEvent = ReadyGame;
    }

    private void OnReadyGame()
    {
        if (m_isShootOff)
            clayRoundManager.ShootOff();
        else
            clayRoundManager.NextStation(ClayGameSystem.Instance.LevelManager.TargetCount);

        m_launchCount = 0;
        m_stationStartPigeonCount = ClayGameSystem.Instance.PigeonCount;

        if (m_panelHUD == null)
        {
            m_panelHUD = UIPopupPanelManager.PlayPopup<UIPopupPanelSkeetHUD>(PopupAttribute.None);
            m_panelHUD.Init(gameSystem);
            // Shown at once (its In waits a frame), as the station banner's coroutine runs on it.
            m_panelHUD.SetActive(true);
        }

        m_panelHUD.Settings(gameSystem.RankingSystem.GetTournament(m_gameState), m_gameState,
            clayRoundManager.Station, clayRoundManager.SupplyBullet, clayRoundManager.IsLastStation, m_isShootOff);
        m_panelHUD.SettingsBullet(clayRoundManager.Bullet);
        m_panelHUD.PlayStation(PlayGame);
    }

    private void OnPlayGame()
    {
        clayFire.Init();
        m_nextLaunchTime = CurrentTime + ClayGameSystem.Instance.LevelManager.GetDelayTime();
    }

    private void UpdatePlay()
    {
        UpdateRivals();

        // The shooter counts a launch 0.3 seconds after the request, so requests are counted
        // here.
        if (m_launchCount < clayRoundManager.PigeonCount && CurrentTime >= m_nextLaunchTime)
        {
            ++m_launchCount;
            clayTargetShooter.PlayTargetReload();

            // The rivals shoot at every pigeon too; the player's hit rate is counted against it.
            ClayAISystem.Instance.Hit();
            ClayAISystem.Instance.TargetMaxCount++;

            m_nextLaunchTime = CurrentTime + ClayGameSystem.Instance.LevelManager.GetDelayTime();
        }

        // The station ends when every pigeon has been launched and none is still in the air.
        if (clayRoundManager.IsEndStation && ClayGameSystem.Instance.TargetList.Count == 0)
        {
            FinishGame();
        }
    }

    private void OnFinishGame()
    {
        ClayGameSystem.Instance.LevelManager.NextRound();
        UpdateScore();

        int stationHits = ClayGameSystem.Instance.PigeonCount - m_stationStartPigeonCount;
        m_isPerfect = !m_isShootOff && stationHits == clayRoundManager.PigeonCount;

        // After the last station (or a shoot-off) the match ends unless a final is level.
        if (m_isShootOff || clayRoundManager.IsLastStation)
        {
            m_isShootOff = IsLevel();
            m_isEndGame = !m_isShootOff;

            if (m_isShootOff)
                ClayAISystem.Instance.SetShootOffHandicap();
        }

        if (m_isEndGame)
        {
            ClayGameSystem.Instance.feverSystem.InitFeverGauge();
        }

        System.Action next = m_isEndGame ? (System.Action)PlayFinish : RankingGame;
        if (m_isPerfect && null != m_panelHUD)
            m_panelHUD.PlayPerfect(next);
        else
            DelayCall(next, 0f);
    }

    private void PlayFinish()
    {
        UIPopupPanelManager.Stop(m_panelHUD);
        m_panelHUD = null;

        var popup = UIPopupPanelManager.PlayPopup("PanelHUDFinish", PopupAttribute.None);
        popup.onCloseEvent = RankingGame;
    }

    private void OnRankingGame()
    {
        IngameRankingSystem.Tournament tournament = gameSystem.RankingSystem.GetTournament(m_gameState);

        if (m_isEndGame)
        {
            switch (m_gameState)
            {
                case CommonDefine.TournamentType.Final:
                    {
                        gameSystem.RankingSystem.Calculation(m_gameState);

                        // The third-place match is not played: slot 1 (6 to 9) beats slot 0 (0
                        // to 4).
                        var other = gameSystem.RankingSystem.GetTournament(CommonDefine.TournamentType.ConsolationFinal);
                        IngameRnkingSystemUtility.SetScore(other, Random.Range(0, 5), 0);
                        IngameRnkingSystemUtility.SetScore(other, Random.Range(6, 10), 1);
                        gameSystem.RankingSystem.Calculation(CommonDefine.TournamentType.ConsolationFinal);
                    }
                    break;

                case CommonDefine.TournamentType.ConsolationFinal:
                    {
                        gameSystem.RankingSystem.Calculation(m_gameState);

                        var other = gameSystem.RankingSystem.GetTournament(CommonDefine.TournamentType.Final);
                        IngameRnkingSystemUtility.SetScore(other, Random.Range(0, 5), 0);
                        IngameRnkingSystemUtility.SetScore(other, Random.Range(6, 10), 1);
                        gameSystem.RankingSystem.Calculation(CommonDefine.TournamentType.Final);
                    }
                    break;

                case CommonDefine.TournamentType.SemiFinal:
                    // All four scores were played; the top two go to the final.
                    gameSystem.RankingSystem.Calculation(m_gameState);
                    break;
            }
        }

        var popup = UIPopupPanelManager.PlayPopup<UIPopupPanelSkeetHUDResult>(PopupAttribute.Reservation);
        popup.Settings(tournament, m_isPerfect);

        if (m_isEndGame)
            popup.onCloseEvent = OutroGame;
        else
            popup.onCloseEvent = ReadyGame;
    }

    private void OnOutroGame()
    {
        var panel = UIPopupPanelManager.PlayPopup<UIPopupPanelHUDInOutro2P>(PopupAttribute.Reservation);
        panel.SettingsOutro(gameSystem.RankingSystem, m_gameState);

        switch (m_gameState)
        {
            case CommonDefine.TournamentType.Final:
            case CommonDefine.TournamentType.ConsolationFinal:
                panel.onCloseEvent = ResultGame;
                break;
            case CommonDefine.TournamentType.SemiFinal:
                panel.onCloseEvent = IntroGame;
                break;
        }
    }

    private void OnResultGame()
    {
        DelayCall(AwardCeremonyGame, 0f);
    }

    private void OnAwardCeremonyGame()
    {
        if (AccountManager.Instance.IsOfflineMode)
        {
            SceneManager.Instance.ChangeSceneAsync(SceneManager.Scene.MainMenu);
            return;
        }

        // The next AI level moves 30% toward the player's hit rate over the tournament.
        float capacity = GameData.Instance.AICapacity * 0.7f + ClayAISystem.Instance.Capacity * 0.3f;
        PacketManager.Instance.ResponseCallback = onGameFinish;
        PacketManager.Instance.GameFinish((eMedal)gameSystem.RankingSystem.GetMyRank(), capacity);
        NetworkLoading.Play("GameFinish");
    }

    private void onGameFinish(BaseNotify _notify)
    {
        NetworkLoading.Stop("GameFinish");
        ClayGameSystem.Instance.AMBOff();

        GameFinishNotify notify = (GameFinishNotify)_notify;
        // Error codes -100 (update) and 6 (maintenance) return quietly; any other error sends the
        // player to the main menu.
        if (notify.ErrorCode != 0)
        {
            switch (notify.ErrorCode)
            {
                case -100:
                case 6:
                    break;
                default:
                    MessageBoxManager.Instance.PlayOkPopupI2("Failed_Network_GameFinish", SceneManager.Instance.GoMainMenu);
                    break;
            }
            return;
        }

        var medalAward = UIPopupPanelManager.PlayPopup<UIPopupPanelMedalAward>(PopupAttribute.Reservation);
        medalAward.Play(gameSystem.RankingSystem.GetAwardCeremony(), notify.Offset, eSport.Skeet, notify.GameLevelOffset);

        if (CommonDefine.GetPlatform() == eStore.Android || CommonDefine.GetPlatform() == eStore.IOS)
        {
            GooglePlayGameServiceManager.Instance.SetAchievement(CommonDefine.AchievementType.SkeetNovice, 1d);
            GooglePlayGameServiceManager.Instance.SetAchievement(CommonDefine.AchievementType.SkeetEnthusiast_x30, 1d / 30d);
            GooglePlayGameServiceManager.Instance.SetAchievement(CommonDefine.AchievementType.SkeetEnthusiast_x100, 1d / 100d);

            iOSGameCenterManager.Instance.SetAchievement(CommonDefine.AchievementType.SkeetNovice, 1);
            iOSGameCenterManager.Instance.SetAchievement(CommonDefine.AchievementType.SkeetEnthusiast_x30, 30);
            iOSGameCenterManager.Instance.SetAchievement(CommonDefine.AchievementType.SkeetEnthusiast_x100, 100);

            if (notify.Offset.After >= CommonDefine.TOP_SCORE)
            {
                GooglePlayGameServiceManager.Instance.SetAchievement(CommonDefine.AchievementType.SkeetTopScore, 1d);
                iOSGameCenterManager.Instance.SetAchievement(CommonDefine.AchievementType.SkeetTopScore, 1);
            }
        }
    }

    //=============================================================================================

    /// <summary>
    /// Every shot fired uses a bullet; a hit updates the scores.
    /// </summary>
    private void OnFire(bool isHitted)
    {
        clayRoundManager.UseBullet();

        if (null != m_panelHUD)
            m_panelHUD.SettingsBullet(clayRoundManager.Bullet);

        if (isHitted)
            UpdateScore();
    }

    private void OnMultiShot(int count)
    {
        if (null != m_panelHUD)
            m_panelHUD.PlayMultiShot(count);
    }

    private void OnNoBullet()
    {
        if (null != m_panelHUD)
            m_panelHUD.PlayBulletEmpty();
    }

    private void OnBeginMaxFever()
    {
        // Misses do not break the combo while max fever lasts.
        clayFire.PlayMaxFever();
        clayBackGround.FeverMode();
    }

    private void OnEndMaxFever()
    {
        ClayGameSystem.Instance.IsLockMiss = false;
        clayBackGround.DefaultMode();
    }

    private void UpdateRivals()
    {
        bool isChanged = false;
        for (int i = 0; i < m_rivalScores.Length; ++i)
        {
            if (ClayAISystem.Instance.IsFire(i))
            {
                ++m_rivalScores[i];
                isChanged = true;
            }
        }

        if (isChanged)
            UpdateScore();
    }

    /// <summary>
    /// Writes the pigeons broken into the current tournament and ranks it as it stands: the
    /// semifinal through the ranking system's four-player order, a two-player match by the higher
    /// score (the player keeps the lead on a tie).
    /// </summary>
    private void UpdateScore()
    {
        IngameRankingSystem.Tournament tournament = gameSystem.RankingSystem.GetTournament(m_gameState);

        IngameRnkingSystemUtility.SetScore(tournament, ClayGameSystem.Instance.PigeonCount, 0);
        for (int i = 0; i < m_rivalScores.Length; ++i)
        {
            IngameRnkingSystemUtility.SetScore(tournament, m_rivalScores[i], i + 1);
        }

        if (m_gameState == CommonDefine.TournamentType.SemiFinal)
        {
            gameSystem.RankingSystem.CalcRanking();
        }
        else
        {
            bool isMeWin = IngameRnkingSystemUtility.GetScore(tournament, 0) >= IngameRnkingSystemUtility.GetScore(tournament, 1);
            IngameRnkingSystemUtility.SetWin(tournament, isMeWin, 0);
            IngameRnkingSystemUtility.SetWin(tournament, !isMeWin, 1);
            IngameRnkingSystemUtility.SetRank(tournament, isMeWin ? 1 : 2, 0);
            IngameRnkingSystemUtility.SetRank(tournament, isMeWin ? 2 : 1, 1);
        }

        if (null != m_panelHUD)
            m_panelHUD.SettingsScore(tournament);
    }

    /// <summary>
    /// A two-player match cannot be decided on a level score; the semifinal ranks level scores by
    /// seat, so it never goes to a shoot-off.
    /// </summary>
    private bool IsLevel()
    {
        if (m_gameState == CommonDefine.TournamentType.SemiFinal)
            return false;

        IngameRankingSystem.Tournament tournament = gameSystem.RankingSystem.GetTournament(m_gameState);
        return IngameRnkingSystemUtility.GetScore(tournament, 0) == IngameRnkingSystemUtility.GetScore(tournament, 1);
    }
}
