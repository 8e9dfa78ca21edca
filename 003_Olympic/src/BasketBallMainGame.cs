/*
 * Runs one basketball tournament match as a GameBase state machine. OnAwake registers a begin
 * handler for each state, and most handlers open a popup whose close event advances the flow:
 * intro, versus, optional tutorial, item view, ready, play, finish, ranking, outro, result and
 * award ceremony. UpdatePlay feeds balls, stops throwing at time-up, drives fever visuals and the
 * HUD clock, and ends play once every ball is processed. Unfinished or tied matches return through
 * ranking to ready. Semifinals return to the intro, and finals report the medal to the server.
 */
using UnityEngine;
using System.Collections.Generic;

using Olympic.Common;

public class BasketBallMainGame : GameBase {

	public static BasketBallMainGame Instance { get { return (BasketBallMainGame)m_instance; } }
	
	public BasketBallManager basketBallManager;
	public BasketBallPicker basketBallPicker;
	public BasketBallHoopStand basketBallHoopStand;
	public BasketBallRoundManager basketBallRoundManager;
	public BasketBallCamera basketBallCamera;
	public BasketBallBackground basketBallBackground;
	public BasketBallItemBox basketBallItemBox;

	public AudioClip startWhistleSound;

	public AudioClip[] audioVoxQaurter;
	public AudioClip[] audioVoxCount;

	/// <summary>
	/// Zero while no forced end is pending; otherwise a real time five seconds after IsGameOver
	/// first held.
	/// </summary>
	private float m_forceEndGameTime;
	/// <summary>
	/// Tournament round captured at intro; it picks the score entries in ranking and the next state
	/// in outro.
	/// </summary>
	private CommonDefine.TournamentType m_gameState;
	private UIPopupPanelHUDTournament m_panelHUD;

	
	protected override void OnAwake() {

		AddEvent_Begin( GameState.Initialize, OnInitGame );
		AddEvent_Begin( GameState.Intro, OnIntroGame );
		AddEvent_Begin( GameState.Versus, OnVersusGame );
		AddEvent_Begin( GameState.Tutorial, OnTutorialGame );
		AddEvent_Begin( GameState.ItemView, OnItemView );
		AddEvent_Begin( GameState.Ready, OnReadyGame );
		AddEvent_Begin( GameState.Play, OnPlayGame );
		AddEvent_Begin( GameState.Finish, OnFinishGame );
		AddEvent_Begin( GameState.Ranking, OnRankingGame );
		AddEvent_Begin( GameState.Outro, OnOutroGame );
		AddEvent_Begin( GameState.Result, OnResultGame );
		AddEvent_Begin( GameState.AwardCeremony, OnAwardCeremonyGame );
		AddEvent_Update( GameState.Play, UpdatePlay );
		AddEvent_Update( GameState.Play, basketBallRoundManager.UpdateTime );
		AddEvent_PlayItem( PlayItem );
		AddEvent_PlayGameMoney( PlayCoin );
		// Max fever start and end are forwarded to the hoop stand so it can reset its parts.
		gameSystem.feverSystem.AddEvent_BeginMaxFever( basketBallHoopStand.StartFeverEvent );
		gameSystem.feverSystem.AddEvent_EndMaxFever( basketBallHoopStand.FinishFeverEvent );

		// The picker stays off until OnPlayGame; initialization is deferred through a zero-delay
		// DelayCall.
		basketBallPicker.SetActive( false );
		DelayCall( InitializeGame, 0.0f );
	}

	/// <summary>
	/// Both pausing and resuming call PauseGame.
	/// </summary>
	void OnApplicationPause( bool isPause ) {
		PauseGame();
	}

	/// <summary>
	/// Set at time-up so no more balls are fed; cleared in OnPlayGame.
	/// </summary>
	private bool m_isTimeOver = false;
	void UpdatePlay() {
		if( !m_isTimeOver ) {
			if( basketBallPicker.IsThrew) {
				basketBallManager.NextBall();
			}

			// At time-up the held ball is released, the picker disabled and the fever gauge frozen
			// while remaining balls finish.
			if( basketBallRoundManager.IsEndGame ) {
				m_isTimeOver = true;
				basketBallPicker.UnPick();
				basketBallPicker.SetActive( false );

				BasketBallGameSystem.Instance.feverSystem.SetFeverGageHold( true );
			}
		}

		// HurryUp starts only when not already playing, so it is not restarted every frame.
		if(BasketBallGameSystem.Instance.IsMaxFever) {
			basketBallBackground.FeverMode();
			if(!m_panelHUD.IsPlayHurryUp()) {
				m_panelHUD.PlayHurryUp(5);
			}
		} else {
			basketBallBackground.DefaultMode();
		}

		// The camera starts once the quarter number RoundCount + 1 reaches MoveStartQuarter; e.g.
		// with 3 it moves from the third quarter.
		if (basketBallRoundManager.RoundCount + 1 >= BasketBallLevelManager.Instance.MoveStartQuarter && !basketBallCamera.IsMove)
		{
			basketBallCamera.Move(0);
		}

		//강종 체크 타입
		if( m_forceEndGameTime == 0.0f && IsGameOver ) {
			m_forceEndGameTime = TimeHelper.realtimeSinceStartup + 5.0f;
		} else if( m_forceEndGameTime > 0.0f && !IsGameOver ) {
			m_forceEndGameTime = 0.0f;
		}

		m_panelHUD.PlayTime( BasketBallDefine.endgame_time - basketBallRoundManager.GameTime );

		// Fever points are read before the gauge is cleared, then passed back through SetFever
		// with 2.
		if( IsEndPlay() ) {
			float lateFeverPoint = BasketBallGameSystem.Instance.feverSystem.CurrentFeverPoint;
			BasketBallGameSystem.Instance.feverSystem.SetFeverGageHold( false );
			BasketBallGameSystem.Instance.feverSystem.ClearFeverGauge();

			BasketBallGameSystem.Instance.feverSystem.SetFever(2, lateFeverPoint);

			this.EndGame();
		}
	}

	/// <summary>
	/// Fills all TOTAL_PLAYER_COUNT ranking slots, with null players past the matched users; only
	/// the first user gets the true flag. AI and level values load before the intro.
	/// </summary>
	protected void OnInitGame() {

		List<MatchingData> _rankUsers = GameData.Instance.GetRankUserData();
		for( int i = 0; i < IngameRankingSystem.TOTAL_PLAYER_COUNT; ++i) {
			if( i < _rankUsers.Count ) {
				gameSystem.RankingSystem.AddPlayer( _rankUsers[i], i == 0 );
			} else {
				gameSystem.RankingSystem.AddPlayer( (IngameRankingSystem.GamePlayer)null );
			}
		}
		gameSystem.RankingSystem.Settings( GameData.Instance.CurrentGame );
		BasketBallAISystem.Instance.Init( GameData.Instance.AICapacity );
		BasketBallLevelManager.Instance.Init( GameData.Instance.GetGameLevel( eSport.Basketball ) );

		DelayCall( IntroGame, 0.0f );
	}


	protected void OnIntroGame() {
		UIPopupPanelHUDInOutro4P _panelHUDInOutro = UIPopupPanelManager.PlayPopup<UIPopupPanelHUDInOutro4P>( PopupAttribute.Reservation );
		_panelHUDInOutro.SettingsIntro( gameSystem.RankingSystem, gameSystem.RankingSystem.TournamentType , eSport.Basketball );
		_panelHUDInOutro.onCloseEvent += VersusGame;

		// Scores are cleared for every match, including the final after a semifinal.
		BasketBallGameSystem.Instance.ScoreClear();
		BasketBallAISystem.Instance.NextGame();

		m_gameState = gameSystem.RankingSystem.TournamentType;
		StartChanceEffect();
	}

	private UIPopupPanelHUDInOutro2P panelHUDIntro2P;
	protected void OnVersusGame() {
		panelHUDIntro2P = UIPopupPanelManager.PlayPopup<UIPopupPanelHUDInOutro2P>( PopupAttribute.Reservation );
		panelHUDIntro2P.SettingsIntro( gameSystem.RankingSystem );

		if( IsTutorial ) {
			panelHUDIntro2P.onCloseEvent = TutorialGame;
		} else {
			panelHUDIntro2P.onCloseEvent = ItemView;
		}
	}


	protected void OnTutorialGame() {
		UIPopupPanel panelHUDTutorial = UIPopupPanelManager.PlayPopup( playTutorialNames, PopupAttribute.Reservation );
		panelHUDTutorial.onCloseEvent = ItemView;
	}


	protected void OnItemView() {
		UIPopupPanel panelHUDItemView = UIPopupPanelManager.PlayPopup<UIPopupPanelHUDItemEffect>( PopupAttribute.Reservation );
		panelHUDItemView.onCloseEvent = ReadyGame;
	}


	protected void OnReadyGame() {
		// The HUD is created once per match, reused across quarters, and stopped in OnFinishGame
		// when the match ends.
		if( m_panelHUD == null ) {
			IngameRankingSystem.Tournament _tournament = gameSystem.RankingSystem.GetCurrentTournament();
			m_panelHUD = UIPopupPanelManager.PlayPopup<UIPopupPanelHUDTournament>(PopupAttribute.None);
			m_panelHUD.Init(gameSystem);
			m_panelHUD.Settings( eSport.Basketball, _tournament, BasketBallGameSystem.Instance.MySocer, BasketBallGameSystem.Instance.OtherSocer);
			m_panelHUD.SetActive( true );
			BasketBallGameSystem.Instance.onPlayScore = m_panelHUD.PlayScore;
		}
		
		// Regular rounds voice clip RoundCount and show quarter RoundCount + 1, marked last at
		// round_max_count; e.g. RoundCount 0 shows quarter 1. Later rounds are overtime with the
		// last clip.
		if( basketBallRoundManager.RoundCount < BasketBallDefine.round_max_count ) {
			AudioManager.Instance.PlayAudioClip( audioVoxQaurter[basketBallRoundManager.RoundCount] );
			int _quarter = basketBallRoundManager.RoundCount + 1;
			m_panelHUD.PlayQuarter( PlayGame, _quarter, _quarter >= BasketBallDefine.round_max_count, 1.5f );
			BasketBallAISystem.Instance.NextRound( false );
		} else {
			AudioManager.Instance.PlayAudioClip( audioVoxQaurter[audioVoxQaurter.Length - 1] );
			m_panelHUD.PlayOverTime( PlayGame, 1.5f );
			BasketBallAISystem.Instance.NextRound( true );
		}
		m_panelHUD.PlayTime( BasketBallDefine.endgame_time );
		// The countdown callback is attached at each ready and detached in OnFinishGame.
		basketBallRoundManager.onActionCount = OnCountDown;
		AudioManager.Instance.PlayAudioClip( startWhistleSound );
		basketBallManager.AllClear();
	}


	protected void OnPlayGame() {
		m_isTimeOver = false;
		basketBallPicker.SetActive( true );
	}

	private void OnCountDown( int count ) {
		// From RoundCount 3 on, each count with a clip is voiced; earlier rounds voice only count
		// 0.
		if( basketBallRoundManager.RoundCount >= 3 ) {
			if( count < audioVoxCount.Length ) {
				AudioManager.Instance.PlayAudioClip( audioVoxCount[ count ] );
			}
		} else {
			if( count == 0 ) {
				AudioManager.Instance.PlayAudioClip( audioVoxCount[ 0 ] );
			}
		}
	}


	protected void OnFinishGame() {
		// The round advances before IsReplayGame runs, so the check counts the quarter just
		// finished.
		basketBallRoundManager.NextRound();
		basketBallRoundManager.onActionCount = null;

		// The match ends only when all regular quarters are done and the scores differ; otherwise
		// the HUD stays and ranking follows at once.
		if( !IsReplayGame() ) {
			BasketBallGameSystem.Instance.feverSystem.InitFeverGauge();

			UIPopupPanelManager.Stop( m_panelHUD );
			m_panelHUD = null;
			UIPopupPanel initPopup = UIPopupPanelManager.PlayPopup( "PanelHUDFinish", PopupAttribute.None );
			initPopup.onCloseEvent = RankingGame;
		} else {
			DelayCall( RankingGame, 0.0f );
		}
	}


	protected void OnRankingGame() {
		IngameRankingSystem.Tournament _tournament = gameSystem.RankingSystem.GetCurrentTournament();
		UIPopupPanelHUDTournamentResult _popup = UIPopupPanelManager.PlayPopup<UIPopupPanelHUDTournamentResult>( PopupAttribute.Reservation );

		_popup.Settings( _tournament );
		_popup.SetBeforeScore( eSport.Basketball, 0, 0 );
		_popup.SetAfterScore( eSport.Basketball, 0, BasketBallGameSystem.Instance.MySocer, true, BasketBallGameSystem.Instance.OtherSocer, true, false );
		// Mid-match the result popup just shows the score and returns to ReadyGame for the next
		// quarter or overtime.
		if( IsReplayGame() ) {
			_popup.onCloseEvent = ReadyGame;

			return;
		}

		// The player's score goes to slot 0 and the opponent's to slot 1. The other bracket gets
		// random scores, 0 to 4 and 6 to 9, because integer Random.Range excludes its upper bound.
		switch( m_gameState ) {
		case CommonDefine.TournamentType.Final:
			IngameRankingSystem.Tournament _final = gameSystem.RankingSystem.GetTournament( m_gameState );
			IngameRnkingSystemUtility.SetScore( _final, BasketBallGameSystem.Instance.MySocer, 0 );
			IngameRnkingSystemUtility.SetScore( _final, BasketBallGameSystem.Instance.OtherSocer, 1 );
			gameSystem.RankingSystem.Calculation( m_gameState );

			_final = gameSystem.RankingSystem.GetTournament( CommonDefine.TournamentType.ConsolationFinal );
			IngameRnkingSystemUtility.SetScore( _final, UnityEngine.Random.Range(0, 5), 0 );
			IngameRnkingSystemUtility.SetScore( _final, UnityEngine.Random.Range(6, 10), 1 );
			gameSystem.RankingSystem.Calculation( CommonDefine.TournamentType.ConsolationFinal );

			break;
		case CommonDefine.TournamentType.ConsolationFinal:
			IngameRankingSystem.Tournament _consolationFinal = gameSystem.RankingSystem.GetTournament( m_gameState );
			IngameRnkingSystemUtility.SetScore( _consolationFinal, BasketBallGameSystem.Instance.MySocer, 0 );
			IngameRnkingSystemUtility.SetScore( _consolationFinal, BasketBallGameSystem.Instance.OtherSocer, 1 );
			gameSystem.RankingSystem.Calculation( m_gameState );

			_consolationFinal = gameSystem.RankingSystem.GetTournament( CommonDefine.TournamentType.Final );
			IngameRnkingSystemUtility.SetScore( _consolationFinal, UnityEngine.Random.Range(0, 5), 0 );
			IngameRnkingSystemUtility.SetScore( _consolationFinal, UnityEngine.Random.Range(6, 10), 1 );
			gameSystem.RankingSystem.Calculation( CommonDefine.TournamentType.Final );
			break;
		// A semifinal also fills slots 2 and 3 of the same tournament with random scores.
		case CommonDefine.TournamentType.SemiFinal:
			IngameRankingSystem.Tournament _semiFinal = gameSystem.RankingSystem.GetTournament( m_gameState );
			IngameRnkingSystemUtility.SetScore( _semiFinal, BasketBallGameSystem.Instance.MySocer, 0 );
			IngameRnkingSystemUtility.SetScore( _semiFinal, BasketBallGameSystem.Instance.OtherSocer, 1 );
			IngameRnkingSystemUtility.SetScore( _semiFinal, UnityEngine.Random.Range(0, 5), 2 );
			IngameRnkingSystemUtility.SetScore( _semiFinal, UnityEngine.Random.Range(6, 10), 3 );
			gameSystem.RankingSystem.Calculation( m_gameState );
			break;
		}

		_popup.onCloseEvent = OutroGame;
	}


	protected void OnOutroGame() {
		UIPopupPanelHUDInOutro2P _popup = UIPopupPanelManager.PlayPopup<UIPopupPanelHUDInOutro2P>( PopupAttribute.Reservation );

		_popup.SettingsOutro( gameSystem.RankingSystem, m_gameState );

		switch( m_gameState ) {
		case CommonDefine.TournamentType.Final:
		case CommonDefine.TournamentType.ConsolationFinal:
			_popup.onCloseEvent = ResultGame;
			break;
		case CommonDefine.TournamentType.SemiFinal:
			_popup.onCloseEvent = IntroGame;
			break;
		}

		basketBallRoundManager.RoundClear();
	}


	protected void OnResultGame() {
		DelayCall( AwardCeremonyGame, 0.0f );

	}


	protected void OnAwardCeremonyGame() {
		// Offline mode skips the server report and returns to the main menu.
		if (AccountManager.Instance.IsOfflineMode)
		{
			SceneManager.Instance.ChangeSceneAsync(SceneManager.Scene.MainMenu);
			return;
		}

		// Blends the stored and achieved AI capacity 70/30; e.g. 100 and 200 give 130.
		float nextCapacity = GameData.Instance.AICapacity * 0.7f + BasketBallAISystem.Instance.Capacity * 0.3f;
		PacketManager.Instance.ResponseCallback = onGameFinish;
		PacketManager.Instance.GameFinish( (eMedal)gameSystem.RankingSystem.GetMyRank(), nextCapacity );

		NetworkLoading.Play("GameFinish", 0f);
		
	}

	private void onGameFinish( GarmeLia.Common.BaseNotify _notify ) {

		NetworkLoading.Stop("GameFinish");
		// AMB 꺼주기
		BasketBallGameSystem.Instance.AMBOff();

		GameFinishNotify gameFinishNotify = (GameFinishNotify)_notify;
		// Codes -100 and 6 return silently; any other nonzero code shows a popup that leads to the
		// main menu.
		if( gameFinishNotify.ErrorCode != 0 ) {
			switch( gameFinishNotify.ErrorCode ) {
			case -100:
			case 6:
				break;
			default:
				MessageBoxManager.Instance.PlayOkPopupI2("Failed_Network_GameFinish" , SceneManager.Instance.GoMainMenu);
				break;
			}
			return;
		}

		UIPopupPanelMedalAward _medalAward = UIPopupPanelManager.PlayPopup<UIPopupPanelMedalAward>( PopupAttribute.Reservation );
		_medalAward.Play( gameSystem.RankingSystem.GetAwardCeremony(), gameFinishNotify.Offset, eSport.Basketball, gameFinishNotify.GameLevelOffset);

		// Achievements are set only on Android and iOS: Google Play gets 1, 1/30 and 1/100, and
		// Game Center gets 1, 30 and 100.
		if (CommonDefine.GetPlatform() == eStore.Android || CommonDefine.GetPlatform() == eStore.IOS)
		{
			GooglePlayGameServiceManager.Instance.SetAchievement(CommonDefine.AchievementType.BasketballNovice, 1d);
			GooglePlayGameServiceManager.Instance.SetAchievement(CommonDefine.AchievementType.BasketballEnthusiast_x30, 1 / 30f);
			GooglePlayGameServiceManager.Instance.SetAchievement(CommonDefine.AchievementType.BasketballEnthusiast_x100, 1 / 100f);

			iOSGameCenterManager.Instance.SetAchievement(CommonDefine.AchievementType.BasketballNovice, 1);
			iOSGameCenterManager.Instance.SetAchievement(CommonDefine.AchievementType.BasketballEnthusiast_x30, 30);
			iOSGameCenterManager.Instance.SetAchievement(CommonDefine.AchievementType.BasketballEnthusiast_x100, 100);

			if (gameFinishNotify.Offset.After >= CommonDefine.TOP_SCORE)
			{
				GooglePlayGameServiceManager.Instance.SetAchievement(CommonDefine.AchievementType.BasketballTopScore, 1d);
				iOSGameCenterManager.Instance.SetAchievement(CommonDefine.AchievementType.BasketballTopScore, 1);
			}
		}
	}

	protected void PlayItem( ItemManager _itemManager, ItemBoxBase _itemBoxBase ) {
		if (BasketBallGameSystem.Instance.IsMaxFever)
		{
			return;
		}
	}

	public void PlayCoin() {
	}

	private bool IsEndPlay() {
		return m_isTimeOver && basketBallManager.IsAllProcessed;
	}

	/// <summary>
	/// True while regular quarters remain or the score is tied, so a tie after round_max_count
	/// quarters adds an overtime round.
	/// </summary>
	private bool IsReplayGame() {
		return basketBallRoundManager.RoundCount < BasketBallDefine.round_max_count || BasketBallGameSystem.Instance.MySocer == BasketBallGameSystem.Instance.OtherSocer;
	}
}
