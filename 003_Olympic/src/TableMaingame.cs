/*
 * Runs a table tennis tournament session as a chain of game states whose begin handlers are
 * registered in OnAwake. Each handler hands control on through a popup close event or a delayed
 * call. The flow goes from ranking setup through intro, versus, optional tutorial and item view.
 * It then loops through ready, play, finish and ranking once per rally until TableGameSystem
 * reports the match finished. A finished semi-final returns to the intro for the next match, while
 * a final or consolation final goes on to the result and award ceremony.
 */
using UnityEngine;
using GarmeLia.Common;
using Olympic.Common;

public class TableMaingame : GameBase
{
    /// <summary>
    /// The banner to show before the next rally; OnRankingGame sets it from the score flags and
    /// OnReadyGame reads it.
    /// </summary>
    public enum RoundState
    {
        None,
        Deuce,
        MatchPoint,
    };

    public TablePlayer tablePlayer;
    public AudioClip audioVoxDeuce;
    public AudioClip audioVoxMatchPoint;
    public AudioClip[] audioVoxScore;

    #region GameState関係処理

    private UIPopupPanelHUDTournament m_panelHUD;

    #endregion GameState関係処理

    private CommonDefine.TournamentType m_gameState;
    private RoundState m_roundState;

    /// <summary>
    /// The score before the latest point, so the ranking popup can animate from it to the new
    /// score; it is cleared at each intro.
    /// </summary>
    private int[] m_saveScore = new int[2];

    private UniqueNumber m_uniqueNum = new UniqueNumber(0, 5);

    public static TableMaingame Instance
    {
        get { return m_instance as TableMaingame; }
    }

    protected override void OnAwake()
    {
        AddEvent_Begin(GameState.Initialize, OnInitGame);
        {
            AddEvent_Begin(GameState.Intro, OnIntroGame);

            AddEvent_Begin(GameState.Versus, OnVersusGame);
        }
        AddEvent_Begin(GameState.Tutorial, OnTutorialGame);
        AddEvent_Begin(GameState.ItemView, OnItemView);
        {
            AddEvent_Begin(GameState.Ready, OnReadyGame);
            {
                AddEvent_Begin(GameState.Play, OnPlayGame);
                AddEvent_Begin(GameState.Finish, OnFinishGame);

                AddEvent_Begin(GameState.Ranking, OnRankingGame);
            }
            AddEvent_Begin(GameState.Outro, OnOutroGame);

            AddEvent_Begin(GameState.Result, OnResultGame);
            AddEvent_Begin(GameState.AwardCeremony, OnAwardCeremonyGame);
        }

        //-------------------------------------

        DelayCall(InitializeGame, 0f);
    }

    private void OnApplicationPause(bool isPause)
    {
        PauseGame();
    }

    // データセット.
    private void OnInitGame()
    {
        var matchUsers = GameData.Instance.GetRankUserData();
        // Fills every one of the TOTAL_PLAYER_COUNT ranking slots: the first entries come from the
        // matched users, only the first of them is flagged, and any remaining slots get a null
        // player.
        for (var i = 0; i < IngameRankingSystem.TOTAL_PLAYER_COUNT; i++)
        {
            if (i < matchUsers.Count)
            {
                gameSystem.RankingSystem.AddPlayer(matchUsers[i], (i == 0));
            }
            else
            {
                gameSystem.RankingSystem.AddPlayer((IngameRankingSystem.GamePlayer)null);
            }
        }

        gameSystem.RankingSystem.Settings(GameData.Instance.CurrentGame);
        DelayCall(IntroGame, 0f);
    }

    //_ プログレスデモ
    private void OnIntroGame()
    {
        var panel = UIPopupPanelManager.PlayPopup<UIPopupPanelHUDInOutro4P>(PopupAttribute.Reservation);
        panel.SettingsIntro(
            gameSystem.RankingSystem,
            gameSystem.RankingSystem.TournamentType,
            Olympic.Common.eSport.TableTennis
        );
        panel.onCloseEvent += VersusGame;

        //--- 最初の設定
        TableGameSystem.Instance.Round = 0;
        // This setup runs again before each match, because a finished semi-final comes back here
        // through IntroGame. The round counter, score, banner state and saved score all restart
        // from zero, and difficulty is reloaded for the new tournament type.
        TableGameSystem.Instance.ResetPoint();
        m_roundState = RoundState.None;

        m_gameState = gameSystem.RankingSystem.TournamentType;
        m_saveScore[0] = 0;
        m_saveScore[1] = 0;

        //--- 難易度設定
        TableLevelManager.Instance.Init(
            GameData.Instance.GetGameLevel(
                Olympic.Common.eSport.TableTennis
            ),
            m_gameState
        );

        //-- フィーバーインパクト
        StartChanceEffect();
    }

    //_ 1on1デモ
    protected void OnVersusGame()
    {
        var panel = UIPopupPanelManager.PlayPopup<UIPopupPanelHUDInOutro2P>(PopupAttribute.Reservation);
        panel.SettingsIntro(gameSystem.RankingSystem);

        // The tutorial runs only when IsTutorial is set; both paths end in the item view.
        if (IsTutorial)
            panel.onCloseEvent = TutorialGame;
        else
            panel.onCloseEvent = ItemView;
    }

    //_ チュートリアル
    private void OnTutorialGame()
    {
        var popup = UIPopupPanelManager.PlayPopup(playTutorialNames, PopupAttribute.Reservation);
        popup.onCloseEvent = ItemView;
    }

    protected void OnItemView()
    {
        var popup = UIPopupPanelManager.PlayPopup<UIPopupPanelHUDItemEffect>(PopupAttribute.Reservation);
        popup.onCloseEvent = ReadyGame;
    }

    //_ 準備
    protected void OnReadyGame()
    {
        // Drops the previous rally's stop handler, because OnPlayGame adds FinishGame with += on
        // every rally; without this, FinishGame would gain one more subscription per rally.
        TableBall.Instance.onEventStop = null;

        // The round count rises once per rally and drives WhoseServe, so the first rally runs with
        // Round 1.
        TableGameSystem.Instance.Round++;

        // The tournament HUD is created only on the first rally, and the score is reset so the HUD
        // starts at 0-0.
        if (m_panelHUD == null)
        {
            var currentTournament = gameSystem.RankingSystem.GetCurrentTournament();
            m_panelHUD = UIPopupPanelManager.PlayPopup<UIPopupPanelHUDTournament>(PopupAttribute.None);
            m_panelHUD.Init(gameSystem);
            TableGameSystem.Instance.ResetPoint();
            var score = TableGameSystem.Instance.Score;
            m_panelHUD.Settings(Olympic.Common.eSport.TableTennis, currentTournament, score[0], score[1]);
        }

        // Deuce and match point first play a banner, with 1.5 passed to the HUD, before PlayGame
        // runs; a normal rally starts play with a zero delay.
        switch (m_roundState)
        {
            case RoundState.Deuce:
                m_panelHUD.PlayDeuce(PlayGame, 1.5f);
                AudioManager.Instance.PlayAudioClip(audioVoxDeuce);
                break;

            case RoundState.MatchPoint:
                m_panelHUD.PlayMatchPoint(PlayGame, 1.5f);
                AudioManager.Instance.PlayAudioClip(audioVoxMatchPoint);
                break;

            default:
                DelayCall(PlayGame, 0f);
                break;
        }
    }

    //_ ゲーム本編
    protected void OnPlayGame()
    {
        // FinishGame runs when the ball raises its stop event, which ends this rally.
        TableBall.Instance.onEventStop += FinishGame;
    }

    //_ 決着
    private void OnFinishGame()
    {
        // The score voice index comes from m_uniqueNum, so audioVoxScore must hold a clip for
        // every index it can return.
        var n = m_uniqueNum.GetNumber();
        AudioManager.Instance.PlayAudioClip(audioVoxScore[n]);
        // The point goes to the side whose index TableBall.Owner holds when the ball stops.
        TableGameSystem.Instance.PlayPoint(TableBall.Instance.Owner);

        //--- 終了！
        if (TableGameSystem.Instance.IsFinishGame)
        {
            // Only a finished match closes the HUD and routes through the finish popup to
            // RankingGame; a normal point goes straight to OnRankingGame with a zero delay.
            UIPopupPanelManager.Stop(m_panelHUD);
            var popup = UIPopupPanelManager.PlayPopup("PanelHUDFinish", PopupAttribute.None);
            popup.onCloseEvent = RankingGame;
        }
        else
        {
            // ゲームの更新
            DelayCall(OnRankingGame, 0f);
        }

        //--- フィーバー中ならOFFにする
        if (gameSystem.IsMaxFever)
        {
            // Any point ends max fever: the fever effect is switched off and the gauge is emptied.
            gameSystem.feverSystem.FeverPlay(false);
            gameSystem.feverSystem.ClearFeverGauge();
        }
    }

    private void OnUpdateScore()
    {
        if (null != m_panelHUD)
        {
            var score = TableGameSystem.Instance.Score;
            m_panelHUD.PlayScore(Olympic.Common.eSport.TableTennis, TableBall.Instance.Owner, score[0], score[1]);
        }
    }

    //_ ランキング
    private void OnRankingGame()
    {
        var currentTournament = gameSystem.RankingSystem.GetCurrentTournament();

        var score = TableGameSystem.Instance.Score;

        // The popup animates from m_saveScore, the score before this point, to the current score;
        // m_saveScore is then updated for the next point.
        var popup = UIPopupPanelManager.PlayPopup<UIPopupPanelHUDTournamentResult>(PopupAttribute.Reservation);
        popup.onUpdateEvent = OnUpdateScore;
        popup.Settings(currentTournament);
        popup.SetBeforeScore(eSport.TableTennis, m_saveScore[0], m_saveScore[1]);
        popup.SetAfterScore(eSport.TableTennis, TableBall.Instance.Owner, score[0], score[1] == 0, score[1], score[0] == 0, TableGameSystem.Instance.IsFinishGame);

        m_saveScore[0] = score[0];
        m_saveScore[1] = score[1];

        //--- 終了
        if (TableGameSystem.Instance.IsFinishGame)
        {
            // Only the player's match has real scores. The other match of the same stage gets
            // random integers: slot 0 gets 0 to 4 and slot 1 gets 6 to 9, so slot 1 always wins
            // it. For a semi-final both matches sit in one tournament, with the player in slots 0
            // and 1 and the other match in slots 2 and 3.
            switch (m_gameState)
            {
                case CommonDefine.TournamentType.Final:
                    {
                        //--- 決勝戦の終了
                        var tournament = gameSystem.RankingSystem.GetTournament(m_gameState);
                        IngameRnkingSystemUtility.SetScore(tournament, score[0], 0);
                        IngameRnkingSystemUtility.SetScore(tournament, score[1], 1);
                        gameSystem.RankingSystem.Calculation(m_gameState);

                        tournament = gameSystem.RankingSystem.GetTournament(CommonDefine.TournamentType.ConsolationFinal);
                        IngameRnkingSystemUtility.SetScore(tournament, Random.Range(0, 5), 0);
                        IngameRnkingSystemUtility.SetScore(tournament, Random.Range(6, 10), 1);
                        gameSystem.RankingSystem.Calculation(CommonDefine.TournamentType.ConsolationFinal);
                    }
                    break;

                case CommonDefine.TournamentType.ConsolationFinal:
                    {
                        //--- 3位決定戦の終了
                        var tournament = gameSystem.RankingSystem.GetTournament(m_gameState);
                        IngameRnkingSystemUtility.SetScore(tournament, score[0], 0);
                        IngameRnkingSystemUtility.SetScore(tournament, score[1], 1);
                        gameSystem.RankingSystem.Calculation(m_gameState);

                        tournament = gameSystem.RankingSystem.GetTournament(CommonDefine.TournamentType.Final);
                        IngameRnkingSystemUtility.SetScore(tournament, Random.Range(0, 5), 0);
                        IngameRnkingSystemUtility.SetScore(tournament, Random.Range(6, 10), 1);
                        gameSystem.RankingSystem.Calculation(CommonDefine.TournamentType.Final);
                    }
                    break;

                case CommonDefine.TournamentType.SemiFinal:
                    //--- 準決勝の終了
                    {
                        var tournament = gameSystem.RankingSystem.GetTournament(m_gameState);
                        IngameRnkingSystemUtility.SetScore(tournament, score[0], 0);
                        IngameRnkingSystemUtility.SetScore(tournament, score[1], 1);
                        IngameRnkingSystemUtility.SetScore(tournament, Random.Range(0, 5), 2);
                        IngameRnkingSystemUtility.SetScore(tournament, Random.Range(6, 10), 3);
                        gameSystem.RankingSystem.Calculation(m_gameState);
                    }
                    break;
            }

            // Scores are cleared only after they have been copied into the ranking and into
            // m_saveScore.
            TableGameSystem.Instance.ResetPoint();
            popup.onCloseEvent = OutroGame;
        }
        else
        {
            // Match point is checked before deuce because a one-point lead in deuce sets both
            // flags: 5-4 in deuce shows the match point banner, and 5-5 shows the deuce banner.
            if (TableGameSystem.Instance.IsMatchPoint)
            {
                m_roundState = RoundState.MatchPoint;
            }
            else if (TableGameSystem.Instance.IsDeuce)
            {
                m_roundState = RoundState.Deuce;
            }
            else
            {
                m_roundState = RoundState.None;
            }

            popup.onCloseEvent = ReadyGame;
        }
    }

    //_ 簡易アウトロ
    private void OnOutroGame()
    {
        var panel = UIPopupPanelManager.PlayPopup<UIPopupPanelHUDInOutro2P>(PopupAttribute.Reservation);
        panel.SettingsOutro(gameSystem.RankingSystem, m_gameState);

        //--- 決勝戦
        switch (m_gameState)
        {
            // Only the final and consolation final lead to the result; after a semi-final the
            // intro runs again for the next match. No close event is set for any other tournament
            // type.
            case CommonDefine.TournamentType.Final:
            case CommonDefine.TournamentType.ConsolationFinal:
                panel.onCloseEvent = ResultGame;
                break;

            case CommonDefine.TournamentType.SemiFinal:
                panel.onCloseEvent = IntroGame;
                break;
        }
    }

    //_ リザルト
    private void OnResultGame()
    {
        DelayCall(AwardCeremonyGame, 0f);
    }

    //_ 授賞式
    protected void OnAwardCeremonyGame()
    {
        // Offline play goes straight back to the main menu without a finish request. Online, the
        // rank is sent cast to a medal value, and onGameFinish handles the reply while the
        // GameFinish loading indicator is shown.
        if (AccountManager.Instance.IsOfflineMode)
        {
            SceneManager.Instance.ChangeSceneAsync(SceneManager.Scene.MainMenu);
        }
        else
        {
            PacketManager.Instance.ResponseCallback = onGameFinish;
            PacketManager.Instance.GameFinish((eMedal)gameSystem.RankingSystem.GetMyRank(), 0f);
            NetworkLoading.Play("GameFinish", 0f);
        }
    }

    //_ ゲーム終了返答コール
    private void onGameFinish(BaseNotify _notify)
    {
        NetworkLoading.Stop("GameFinish");
        TableGameSystem.Instance.AMBOff();
        var notify = (GameFinishNotify)_notify;

        // Any error skips the medal ceremony. The two token errors show nothing here, and every
        // other error shows a popup that returns to the main menu.
        if (notify.ErrorCode != (int)eError.Successed)
        {
            // ネットワークエラー時のキャンセル処理
            if ((notify.ErrorCode == (int)eError.LINE_ERROR_INVALID_TOKEN) ||
                (notify.ErrorCode == (int)eError.LINE_ERROR_EXPIRED_TOKEN))
            {
            }
            else
            {
                MessageBoxManager.Instance.PlayOkPopupI2(
                    "Failed_Network_GameFinish",
                    SceneManager.Instance.GoMainMenu
                );
            }
            return;
        }

        //--- メダルの授与
        var medalStand = UIPopupPanelManager.PlayPopup<UIPopupPanelMedalAward>(PopupAttribute.Reservation);
        medalStand.Play(
            gameSystem.RankingSystem.GetAwardCeremony(),
            notify.Offset,
            eSport.TableTennis, notify.GameLevelOffset
        );

        // Achievements are sent to both the Google Play and Game Center managers on either mobile
        // store. The same achievement gets different values: 1/30 and 0.01 on the Google Play
        // manager, and the counts 30 and 100 on the Game Center manager.
        if (CommonDefine.GetPlatform() == eStore.Android || CommonDefine.GetPlatform() == eStore.IOS)
        {
            GooglePlayGameServiceManager.Instance.SetAchievement(
                CommonDefine.AchievementType.TableTennisNovice, 1d);
            GooglePlayGameServiceManager.Instance.SetAchievement(
                CommonDefine.AchievementType.TableTennisEnthusiast_x30, 1f / 30f);
            GooglePlayGameServiceManager.Instance.SetAchievement(
                CommonDefine.AchievementType.TableTennisEnthusiast_x100, 0.01f);

            iOSGameCenterManager.Instance.SetAchievement(
                CommonDefine.AchievementType.TableTennisNovice, 1);
            iOSGameCenterManager.Instance.SetAchievement(
                CommonDefine.AchievementType.TableTennisEnthusiast_x30, 30);
            iOSGameCenterManager.Instance.SetAchievement(
                CommonDefine.AchievementType.TableTennisEnthusiast_x100, 100);

            // The top score achievement is granted when the post-game value in notify.Offset
            // reaches CommonDefine.TOP_SCORE.
            if (notify.Offset.After >= CommonDefine.TOP_SCORE)
            {
                GooglePlayGameServiceManager.Instance.SetAchievement(
                    CommonDefine.AchievementType.TableTennisTopScore, 1d);
                iOSGameCenterManager.Instance.SetAchievement(
                    CommonDefine.AchievementType.TableTennisTopScore, 1);
            }
        }
    }
}
