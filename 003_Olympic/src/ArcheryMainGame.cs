/*
 * Runs an archery match as a chain of game states. Each begin handler registered in OnAwake shows
 * a popup or sets up the scene, and that popup's close event or a DelayCall moves to the next
 * state. Ready prepares the HUD, target and cameras for a set. Play's per-frame update counts
 * shots through the round manager and moves to Finish when the set's arrows are used up. Finish
 * and Ranking read the set points to choose between another set, a shoot-off or the end of the
 * match, and then fill in bracket scores. Outro, Result and the award ceremony follow, and the
 * last of these reports the rank to the server.
 */
using UnityEngine;

public class ArcheryMainGame : GameBase {
	#region 아쳐리 서브 시스템
	public ArcheryArrowManager archeryArrowManager;
	public ArcheryActionCamera archeryActionCamera;
	public ArcheryFollowCamera archeryFollowCamera;
	public ArcheryCamera archeryCamera;
	public ArcheryPlayer archeryPlayer;
	public ArcheryTarget archeryTarget;
	public ArcheryBackground archeryBackground;
	public ArcheryUI archeryUI;
	public ArcheryItemBox archeryItemBox;
	public ArcheryRoundManager archeryRoundManager;
	#endregion

	#region 오디오 클립
	public AudioClip ambAudioClip;

	public AudioClip audioVoxPerfect;
	public AudioClip audioVoxFinal;
	public AudioClip audioVoxShootoff;
	public AudioClip audioVoxTimesup;

	public AudioClip[] audioVoxSet;
	public AudioClip[] audioVoxScore;

	public AudioClip[] audioWind;
	#endregion

	/// <summary>
	/// True from OnAwake until the first NextCount, which uses it to hand the cameras to the player
	/// exactly once.
	/// </summary>
	private bool m_isFirstLoop;
	/// <summary>
	/// Set once a set's last shot has been counted, so UpdatePlay stops advancing shots until the
	/// next OnPlayGame clears it.
	/// </summary>
	private bool m_isEndRound;
	/// <summary>
	/// Tournament stage of the current match, captured in OnIntroGame. Ranking uses it to pick
	/// which bracket scores to fill, and Outro uses it to pick the next state.
	/// </summary>
	private CommonDefine.TournamentType m_gameState;
	[HideInInspector]
	public UIPopupPanelArcheryHUD panelArcheryHUD;

	public static ArcheryMainGame Instance
	{
		// Casts the instance held by GameBase to this type.
		get { return (ArcheryMainGame)m_instance; }
	}

	/// <summary>
	/// Registers one begin handler per game state, plus the Play update and the item and money
	/// hooks, then starts InitializeGame through DelayCall.
	/// </summary>
	protected override void OnAwake()
	{
		AddEvent_Begin(GameState.Initialize, OnInitGame);
		AddEvent_Begin(GameState.Intro, OnIntroGame);
		AddEvent_Begin(GameState.Versus, OnVersusGame);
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

		AddEvent_PlayItem(PlayItemBox);
		AddEvent_PlayGameMoney(PlayGameMoney);

		m_isFirstLoop = true;

		DelayCall(InitializeGame);
	}

	void OnDestroy()
	{
		AMBOff();
	}
	/// <summary>
	/// Pauses on every pause notification, because isPause is never checked.
	/// </summary>
	void OnApplicationPause(bool isPause)
	{
		PauseGame();
	}

	/// <summary>
	/// Stops the ambient loop only if it is playing. It is called on destroy, on Result and after
	/// the GameFinish response.
	/// </summary>
	private void AMBOff()
	{
		if (AudioManager.Instance.IsPlaying(ambAudioClip))
			AudioManager.Instance.StopAudioClip(ambAudioClip);
	}

	#region 게임 순서.
	private void OnInitGame()
	{
		var rankUserData = GameData.Instance.GetRankUserData();
		// Fills every one of the TOTAL_PLAYER_COUNT slots. Slots come from the rank user data
		// while it lasts, with true passed only for index 0, and the remaining slots are added as
		// null.
		for (int i = 0; i < IngameRankingSystem.TOTAL_PLAYER_COUNT; ++i)
		{
			if (i < rankUserData.Count)
				gameSystem.RankingSystem.AddPlayer(rankUserData[i], (i == 0));
			else
				gameSystem.RankingSystem.AddPlayer(null);
		}
		gameSystem.RankingSystem.Settings(GameData.Instance.CurrentGame);

		ArcheryAISystem.Instance.Init(GameData.Instance.AICapacity);

		AudioManager.Instance.PlayAudioClip(ambAudioClip, true, true);
		DelayCall(IntroGame);
	}

	/// <summary>
	/// Outro on a semifinal closes into IntroGame, so this runs again for each new match. It
	/// therefore resets the round manager and the game system each time.
	/// </summary>
	private void OnIntroGame()
	{
		archeryRoundManager.Init();
		var panel = UIPopupPanelManager.PlayPopup<UIPopupPanelHUDInOutro4P>(PopupAttribute.Reservation);
		panel.SettingsIntro(gameSystem.RankingSystem, gameSystem.RankingSystem.TournamentType, Olympic.Common.eSport.Archery);
		panel.onCloseEvent += VersusGame;

		m_gameState = gameSystem.RankingSystem.TournamentType;

		ArcheryGameSystem.Instance.InitGame();
		ArcheryLevelManager.Instance.Init(GameData.Instance.GetGameLevel(Olympic.Common.eSport.Archery));

		StartChanceEffect();
	}

	private void OnVersusGame()
	{
		var panel = UIPopupPanelManager.PlayPopup<UIPopupPanelHUDInOutro2P>(PopupAttribute.Reservation);
		panel.SettingsIntro(gameSystem.RankingSystem);

		if (IsTutorial == true)
			panel.onCloseEvent = TutorialGame;
		else
			panel.onCloseEvent = ItemView;
	}

	private void OnTutorialGame()
	{
		var panel = UIPopupPanelManager.PlayPopup(playTutorialNames, PopupAttribute.Reservation);
		panel.onCloseEvent = ItemView;
	}

	protected void OnItemView()
	{
		var itemViewPanel = UIPopupPanelManager.PlayPopup<UIPopupPanelHUDItemEffect>(PopupAttribute.Reservation);
		itemViewPanel.onCloseEvent = ReadyGame;
	}

	private void OnReadyGame()
	{
        // The HUD is created on the first Ready of a match and reused for later sets, where only
        // its score is reset. OnFinishGame nulls it when the match ends, so the next match builds
        // a new one.
        if (panelArcheryHUD == null)
        {
			var tournament = gameSystem.RankingSystem.GetTournament(gameSystem.RankingSystem.TournamentType);
            panelArcheryHUD = UIPopupPanelManager.PlayPopup<UIPopupPanelArcheryHUD>(PopupAttribute.None);
            panelArcheryHUD.Init(gameSystem);
            panelArcheryHUD.Setting(tournament);
            panelArcheryHUD.SetActive(true);

            archeryPlayer.onOutTime = panelArcheryHUD.SetOutTime;
			archeryPlayer.onSetCrossHairShow = panelArcheryHUD.SetCrossHairShow;
			archeryPlayer.onActionTimeout = PlayAudioTimeout;


            ArcheryGameSystem.Instance.onPlayScore = panelArcheryHUD.PlayScore;
            ArcheryGameSystem.Instance.onPlayAddScore = panelArcheryHUD.PlayAddScore;
        }
        else
        {
            panelArcheryHUD.InitScore();
        }

		// RoundCount is zero-based. For example, RoundCount 2 shows set 3 and plays
		// audioVoxSet[2]. Set 5 plays the final voice instead, so audioVoxSet needs at least four
		// entries.
		if(archeryRoundManager.State == ArcheryDefine.RoundState.Round)
		{
			panelArcheryHUD.PlaySet(archeryRoundManager.RoundCount + 1);
			if (archeryRoundManager.RoundCount + 1 == 5)
				AudioManager.Instance.PlayAudioClip(audioVoxFinal);
			else
				AudioManager.Instance.PlayAudioClip(audioVoxSet[archeryRoundManager.RoundCount]);
		}
		else
		{
			panelArcheryHUD.PlayShootOff();
			AudioManager.Instance.PlayAudioClip(audioVoxShootoff);
		}

        ArcheryGameSystem.Instance.InitRound();

        panelArcheryHUD.onActionScore = PlayAudioScore;

		var targetDistance = ArcheryLevelManager.Instance.GetTargetDistance();

		archeryTarget.Play(targetDistance);

		// PlayGame is passed as the action camera's completion callback, so the Play state starts
		// only after the camera move from the target to the main camera ends.
		archeryActionCamera.Play(archeryTarget.targetPosition.position, archeryCamera._position, PlayGame);
		archeryItemBox.SetUp(archeryTarget._position + Vector3.forward * 5f);

		archeryCamera.SetUp(archeryTarget);
		archeryFollowCamera.SetSpeed(targetDistance);
	}

	/// <summary>
	/// Setting NextCount makes the first UpdatePlay count a shot and prepare the first arrow.
	/// </summary>
	protected void OnPlayGame()
	{
		m_isEndRound = false;
		ArcheryGameSystem.Instance.NextCount = true;
	}

	private void UpdatePlay()
	{
		// The fever gauge is held on every frame that fever is at maximum, even after the set has
		// ended.
		if (ArcheryGameSystem.Instance.IsMaxFever == true)
        {
			ArcheryGameSystem.Instance.feverSystem.SetFeverGageHold(true);
		}

		if (m_isEndRound == true)
			return;

		// NextCount is a one-shot flag raised elsewhere when a shot resolves. Clearing it here
		// makes each shot count once. In a regular set, the counts go 1, 2 and 3 for the three
		// arrows, and the fourth increment ends the set.
		if (ArcheryGameSystem.Instance.NextCount == true)
		{
			ArcheryGameSystem.Instance.NextCount = false;

			archeryRoundManager.NextCount();
			archeryTarget.Reset();
			if (archeryRoundManager.IsNextRound == true)
			{
				m_isEndRound = true;
                
                // Scores are calculated before Finish so that IsEndGmae sees the updated set
                // points.
                ArcheryGameSystem.Instance.ScoreCalculate();
                
        		DelayCall(FinishGame);
			}
			else
			{
				NextCount();
			}
		}
		
		archeryItemBox.UpdateTime(CurrentTime);
	}

	/// <summary>
	/// Clears the score voice callback. If the match is decided, it resets fever, detaches the
	/// timer callback and closes the HUD before the finish popup. Otherwise it goes straight to
	/// Ranking.
	/// </summary>
	private void OnFinishGame()
	{
		panelArcheryHUD.onActionScore = null;

		if (IsEndGmae() == true)
		{
			ArcheryGameSystem.Instance.feverSystem.InitFeverGauge();

			archeryPlayer.onOutTime = null;
			
			UIPopupPanelManager.Stop(panelArcheryHUD);
			panelArcheryHUD = null;
			var panel = UIPopupPanelManager.PlayPopup("PanelHUDFinish", PopupAttribute.None);
			panel.onCloseEvent = RankingGame;
		}
		else
		{
            DelayCall(RankingGame);
		}
			
	}

	private void OnRankingGame()
	{
		// The round counters advance before the score panel is filled, so RoundCount there equals
		// the number of completed sets.
		ArcheryLevelManager.Instance.NextRound();
		archeryRoundManager.NextRound();

		var tournament = gameSystem.RankingSystem.GetCurrentTournament();

		var panelScore = UIPopupPanelManager.PlayPopup<UIPopupPanelArcheryHUDResult>(PopupAttribute.None);
        panelScore.onActionPerfect = PlayAudioPerfect;
		panelScore.Setting(tournament, archeryRoundManager.State);
		panelScore.SetScore(ArcheryGameSystem.Instance.MyScoreList, ArcheryGameSystem.Instance.OtherScoreList, ArcheryGameSystem.Instance.MySetPoint, ArcheryGameSystem.Instance.OtherSetPoint, ArcheryGameSystem.Instance.PrevMySetPoint, ArcheryGameSystem.Instance.PrevOtherSetPoint, archeryRoundManager.RoundCount);
        
        if (IsEndGmae() == false)
        {
			// After the fifth undecided set, the game system is reinitialized and SettingGameState
			// switches to the shoot-off with the round count back at zero.
			if (archeryRoundManager.RoundCount == 5)
			    ArcheryGameSystem.Instance.InitGame();

			archeryRoundManager.SettingGameState();
            panelScore.onCloseEvent = ReadyGame;
        }
        else
        {
            // The played match gets both players' set points. The other bracket match gets random
            // scores: the integer Random.Range excludes its maximum, so slot 0 gets 0 to 4 and
            // slot 1 gets 6 to 9, which makes slot 1 always higher.
            switch (m_gameState)
            {
                case CommonDefine.TournamentType.Final:
                    {
                        //1등, 2등 1경기
                        var tournament1 = gameSystem.RankingSystem.GetTournament(m_gameState); ;
                        IngameRnkingSystemUtility.SetScore(tournament1, ArcheryGameSystem.Instance.MySetPoint, 0);
                        IngameRnkingSystemUtility.SetScore(tournament1, ArcheryGameSystem.Instance.OtherSetPoint, 1);
                        gameSystem.RankingSystem.Calculation(m_gameState);
                        //3등, 4등 1경기
                        var tournament2 = gameSystem.RankingSystem.GetTournament(CommonDefine.TournamentType.ConsolationFinal);
                        IngameRnkingSystemUtility.SetScore(tournament2, Random.Range(0, 5), 0);
                        IngameRnkingSystemUtility.SetScore(tournament2, Random.Range(6, 10), 1);
                        gameSystem.RankingSystem.Calculation(CommonDefine.TournamentType.ConsolationFinal);
                    }
                    break;
                case CommonDefine.TournamentType.ConsolationFinal:
                    {
                        //3등, 2등 1경기
                        var tournament2 = gameSystem.RankingSystem.GetTournament(m_gameState);
                        IngameRnkingSystemUtility.SetScore(tournament2, ArcheryGameSystem.Instance.MySetPoint, 0);
                        IngameRnkingSystemUtility.SetScore(tournament2, ArcheryGameSystem.Instance.OtherSetPoint, 1);
                        gameSystem.RankingSystem.Calculation(m_gameState);
                        //1등, 4등 1경기
                        var tournament1 = gameSystem.RankingSystem.GetTournament(CommonDefine.TournamentType.Final);
                        IngameRnkingSystemUtility.SetScore(tournament1, Random.Range(0, 5), 0);
                        IngameRnkingSystemUtility.SetScore(tournament1, Random.Range(6, 10), 1);
                        gameSystem.RankingSystem.Calculation(CommonDefine.TournamentType.Final);
                    }
                    break;
                // A semifinal writes all four slots of one tournament, with slots 2 and 3 getting
                // random scores.
                case CommonDefine.TournamentType.SemiFinal:
                    {
                        //결승전 1, 2경기
                        var tournament1 = gameSystem.RankingSystem.GetTournament(m_gameState);
                        IngameRnkingSystemUtility.SetScore(tournament1, ArcheryGameSystem.Instance.MySetPoint, 0);
                        IngameRnkingSystemUtility.SetScore(tournament1, ArcheryGameSystem.Instance.OtherSetPoint, 1);
                        IngameRnkingSystemUtility.SetScore(tournament1, Random.Range(0, 5), 2);
                        IngameRnkingSystemUtility.SetScore(tournament1, Random.Range(6, 10), 3);
                        gameSystem.RankingSystem.Calculation(m_gameState);
                    }
                    break;
            }

            panelScore.onCloseEvent = OutroGame;
        }
	}

	private void OnOutroGame()
	{
		var panel = UIPopupPanelManager.PlayPopup<UIPopupPanelHUDInOutro2P>(PopupAttribute.Reservation);
        panel.SettingsOutro(gameSystem.RankingSystem, m_gameState);

		// Final and ConsolationFinal lead to the result. SemiFinal leads back to Intro for the
		// next match. Any other stage leaves the close event unset.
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
		AMBOff();

		DelayCall(AwardCeremonyGame);
	}

	/// <summary>
	/// Offline play returns to the main menu without reporting. Otherwise the value sent is 70% of
	/// AICapacity plus 30% of the AI system's capacity, so 10 and 20 give 7 + 6 = 13. The rank is
	/// cast to the medal enum.
	/// </summary>
	protected void OnAwardCeremonyGame()
    {
		if(AccountManager.Instance.IsOfflineMode)
        {
			SceneManager.Instance.ChangeSceneAsync(SceneManager.Scene.MainMenu);
			return;
        }
		float response = GameData.Instance.AICapacity * 0.7f + ArcheryAISystem.Instance.Capacity * 0.3f;
		PacketManager.Instance.ResponseCallback = onGameFinish;
		PacketManager.Instance.GameFinish((Olympic.Common.eMedal)this.gameSystem.RankingSystem.GetMyRank(), response);

		NetworkLoading.Play("GameFinish");
	
    }

	/// <summary>
	/// Handles the server reply. Error codes -100 and 6 return silently. Any other nonzero code
	/// shows a popup that leads to the main menu. Success shows the medal award popup.
	/// </summary>
	private void onGameFinish(GarmeLia.Common.BaseNotify _notify)
	{
		NetworkLoading.Stop("GameFinish");

		AMBOff();

		var gameFinish = (Olympic.Common.GameFinishNotify)_notify;

		if (gameFinish.ErrorCode != 0)
		{
			switch (gameFinish.ErrorCode)
			{
				case -100: //업데이트
				case 6: //점검중.
					break;
				default:
					MessageBoxManager.Instance.PlayOkPopupI2("Failed_Network_GameFinish", SceneManager.Instance.GoMainMenu);
					break;
			}
			return;
		}
		var popup = UIPopupPanelManager.PlayPopup<UIPopupPanelMedalAward>(PopupAttribute.Reservation);
		popup.Play(this.gameSystem.RankingSystem.GetAwardCeremony(), gameFinish.Offset, Olympic.Common.eSport.Archery, gameFinish.GameLevelOffset);

        //국기 게임 클리어 업적 추가
        if (CommonDefine.GetPlatform() != Olympic.Common.eStore.None)
        {
            //업적 달성
            GooglePlayGameServiceManager.Instance.SetAchievement(CommonDefine.AchievementType.ArcheryNovice, 1);
            // The Google service receives each count achievement as a per-game fraction, 1/30 or
            // 1/100, while the iOS manager receives the counts 30 and 100.
            GooglePlayGameServiceManager.Instance.SetAchievement(CommonDefine.AchievementType.ArcheryEnthusiast_x30, 1 / 30f);
            GooglePlayGameServiceManager.Instance.SetAchievement(CommonDefine.AchievementType.ArcheryEnthusiast_x100, 1 / 100f);
            iOSGameCenterManager.Instance.SetAchievement(CommonDefine.AchievementType.ArcheryNovice, 1);
            iOSGameCenterManager.Instance.SetAchievement(CommonDefine.AchievementType.ArcheryEnthusiast_x30, 30);
            iOSGameCenterManager.Instance.SetAchievement(CommonDefine.AchievementType.ArcheryEnthusiast_x100, 100);
            //점수가 2000점이 넘으면
            if (gameFinish.Offset.After >= CommonDefine.TOP_SCORE)
            {
                //만점
                GooglePlayGameServiceManager.Instance.SetAchievement(CommonDefine.AchievementType.ArcheryTopScore, 1);
                iOSGameCenterManager.Instance.SetAchievement(CommonDefine.AchievementType.ArcheryTopScore, 1);
            }
        }
    }
    #endregion

    #region 함수
    /// <summary>
    /// Prepares the next arrow. It runs when a shot is counted but the set is not over.
    /// </summary>
    private void NextCount()
	{
        //스포츠 아이템 업그레이드 갱신
        if (ArcheryGameSystem.Instance.IsSportItemMode)
        {
            // In sport item mode the effect is set to 1.3 again on every shot.
            ArcheryGameSystem.Instance.SportItemEffect = 1.3f;
        }

        if (m_isFirstLoop == true)
		{
			m_isFirstLoop = false;
			archeryPlayer.SetUp(archeryCamera, archeryFollowCamera);
		}

		// The arrow, wind and camera reset happen only while the bow holds no arrow.
		if (archeryPlayer.IsArrow == false)
		{
			ArcheryAISystem.Instance.ShotCount++;
			archeryFollowCamera.StopObject();
            
			ArcheryArrow arrow = null;
			arrow = archeryArrowManager.NextRound();
            
			Vector2 windSpeed = ArcheryLevelManager.Instance.GetWindSpeed();
			var targetDistance = ArcheryLevelManager.Instance.GetTargetDistance();

			archeryPlayer.StartObject(arrow, windSpeed, targetDistance);
			
			panelArcheryHUD.ShowWindSpeed(windSpeed != Vector2.zero);
            
			// With no wind the player starts holding at once. Otherwise the HUD plays the wind
			// display and calls SetHolding when it finishes, so drawing cannot start before then.
			if (windSpeed == Vector2.zero)
			{
				archeryPlayer.SetHolding();
			}
			else
			{
				panelArcheryHUD.SetWindSpeed(windSpeed);
				panelArcheryHUD.PlayWindSpeed(archeryPlayer.SetHolding);
			}

			archeryCamera.Reset();
			archeryFollowCamera.SetSpeed(targetDistance);

			// Both wind clips are stopped before one is played. A magnitude under 3 picks
			// audioWind[0]; for example, (2, 2) has a magnitude of about 2.83, so audioWind[0]
			// plays.
			if (windSpeed.magnitude > 0f)
			{
				AudioManager.Instance.StopAudioClip(audioWind[0]);
				AudioManager.Instance.StopAudioClip(audioWind[1]);
				AudioManager.Instance.PlayAudioClip(windSpeed.magnitude < 3f ? audioWind[0] : audioWind[1]);
			}
		}

		if (ArcheryGameSystem.Instance.IsMaxFever == true)
			archeryBackground.FeverMode();
		else
			archeryBackground.DefaultMode();
	}

	/// <summary>
	/// In regular sets the match ends when either side reaches 6 set points. In a shoot-off it ends
	/// as soon as the set points differ. Any other state returns false.
	/// </summary>
	private bool IsEndGmae()
	{
		switch (archeryRoundManager.State)
		{
			case ArcheryDefine.RoundState.Round:
				return (ArcheryGameSystem.Instance.MySetPoint >= 6 || ArcheryGameSystem.Instance.OtherSetPoint >= 6);

			case ArcheryDefine.RoundState.ShootOff:
				return !(ArcheryGameSystem.Instance.MySetPoint == ArcheryGameSystem.Instance.OtherSetPoint);
		}
		return false;
	}

	protected void PlayItemBox(ItemManager _itemManager, ItemBoxBase _itemBoxBase)
	{
		// The item box is timed from the game's current time.
		archeryItemBox.Play(CurrentTime);
	}

	private void PlayAudioScore(int score)
	{
		if(score == 0)
        {
			return;
        }
		// Each score has two clips, and one is picked at random. Score 10 plays index 18 or 19, so
		// audioVoxScore needs two entries for each possible score. A score of 0 plays nothing.
		AudioManager.Instance.PlayAudioClip(audioVoxScore[(score - 1) * 2 + Random.Range(0, 2)]);
	}

	private void PlayAudioPerfect()
	{
		AudioManager.Instance.PlayAudioClip(audioVoxPerfect);
	}

	private void PlayAudioTimeout()
	{
		AudioManager.Instance.PlayAudioClip(audioVoxTimesup);
	}
	#endregion
}
