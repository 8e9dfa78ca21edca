/*
 * Runs one soccer match as a chain of game states. Each begin handler registered in OnAwake opens
 * a popup or schedules a DelayCall, and the popup's close callback or the delayed call enters the
 * next state. During Play, each frame ticks the round timer and spawns a new ball through
 * PlayCount whenever the player's current ball has been cleared; the round ends once time hits
 * zero with no hidden ball. Ranking then loops back to Ready for the second half or overtime, or
 * records tournament scores and moves on to Outro. m_roundState carries the current half across
 * these loops, and panelFootballHUD is built once and reused.
 */
using Olympic.Common;
using GarmeLia;
using GarmeLia.Common;
using System;
using UnityEngine;

public class SoccerMainGame : GameBase
{
	public Transform SoccerItemBoxDummy;

	public SoccerPlayer soccerPlayer;
	public SoccerBackground soccerBackground;
	public SoccerRoundManager soccerRoundManager;
	public SoccerNet soccerNet;
	public SoccerCollisionSound[] soccerCollisionSound;

	public AudioClip startWhistleSound;

	public AudioClip finishWhistleScound;

	public AudioClip audioVoxKickoff;
	public AudioClip audioVox2ndHalf;
	public AudioClip audioVoxExtraTime;
	public AudioClip audioVoxFeverShoot;
	public AudioClip[] audioVoxGoal;
	public AudioClip[] audioVoxMiss;
	public AudioClip[] audioVoxShoot;

	UIPopupPanelHUDTournament panelFootballHUD;
	SoccerDefine.RoundState m_roundState = SoccerDefine.RoundState.None;
	CommonDefine.TournamentType m_gameState;
	bool m_isFever = false;
	bool m_bCurrFever = false;
	bool m_isEndGame = false;
	bool m_isTimeOver = false;
	UniqueNumber m_uGoal = new UniqueNumber(0, 5);
	UniqueNumber m_uMiss = new UniqueNumber(0, 3);
	UniqueNumber m_uShoot = new UniqueNumber(0, 3);

	UIPopupPanelHUDInOutro2P panelHUDIntro2P;

	public static SoccerMainGame Instance
	{
		get
		{
			return (SoccerMainGame)m_instance;
		}
	}

	/// <summary>
	/// Registers every state's begin handler and the Play update handler before any state runs,
	/// then defers InitializeGame through a zero-delay DelayCall instead of calling it directly.
	/// </summary>
	protected override void OnAwake()
	{
		AddEvent_Begin(GameBase.GameState.Initialize, OnInitGame);
		AddEvent_Begin(GameBase.GameState.Intro, OnIntroGame);
		AddEvent_Begin(GameBase.GameState.Versus, OnVersusGame);
		AddEvent_Begin(GameBase.GameState.Tutorial, OnTutorialGame);
		AddEvent_Begin(GameBase.GameState.ItemView, OnItemView);
		AddEvent_Begin(GameBase.GameState.Ready, OnReadyGame);
		AddEvent_Begin(GameBase.GameState.Play, OnPlayGame);
		AddEvent_Update(GameBase.GameState.Play, UpdatePlay);
		AddEvent_Begin(GameBase.GameState.Finish, OnFinishGame);
		AddEvent_Begin(GameBase.GameState.Ranking, OnRankingGame);
		AddEvent_Begin(GameBase.GameState.Outro, OnOutroGame);
		AddEvent_Begin(GameBase.GameState.Result, OnResultGame);
		AddEvent_Begin(GameBase.GameState.AwardCeremony, OnAwardCeremonyGame);

		GameSettingManager.Instance.Init();

		DelayCall(InitializeGame, 0f);
	}

	/// <summary>
	/// Fills every ranking slot up to TOTAL_PLAYER_COUNT, and only the first entry is added with
	/// the flag set to true. For example, if TOTAL_PLAYER_COUNT is 4 and two users are ranked,
	/// slots 2 and 3 are added as null players.
	/// </summary>
	protected void OnInitGame()
	{
		var ranks = GameData.Instance.GetRankUserData();
		for (int i = 0; i < IngameRankingSystem.TOTAL_PLAYER_COUNT; i++)
		{
			if (i < ranks.Count)
				gameSystem.RankingSystem.AddPlayer(ranks[i], i == 0);
			else
				gameSystem.RankingSystem.AddPlayer((IngameRankingSystem.GamePlayer)null);
		}
		gameSystem.RankingSystem.Settings(GameData.Instance.CurrentGame);
		SoccerAISystem.Instance.Init(GameData.Instance.AICapacity);
		SoccerLevelManager.Instance.Init(GameData.Instance.GetGameLevel(eSport.Football));
		DelayCall(IntroGame, 0f);
	}

	/// <summary>
	/// Starts a match at the first half and resets the shot counter. Outro also returns here after
	/// a semifinal, so each new match restarts from FirstHalf.
	/// </summary>
	protected void OnIntroGame()
	{
		m_roundState = SoccerDefine.RoundState.FirstHalf;
		soccerRoundManager.Init();

		var panel = UIPopupPanelManager.PlayPopup<UIPopupPanelHUDInOutro4P>(PopupAttribute.Reservation);
		panel.SettingsIntro(gameSystem.RankingSystem, gameSystem.RankingSystem.TournamentType, eSport.Football);
		// Unlike the other state handlers, this one appends to onCloseEvent with += instead of
		// replacing it.
		panel.onCloseEvent += VersusGame;

		// The tournament type is cached here, and both Ranking and Outro branch on it.
		m_gameState = gameSystem.RankingSystem.TournamentType;
		soccerBackground.DefaultPlay();
		SoccerAISystem.Instance.NextGame();
		SoccerGameSystem.Instance.defenderManager.Init();
		StartChanceEffect();
	}

	protected void OnVersusGame()
	{
		panelHUDIntro2P = UIPopupPanelManager.PlayPopup<UIPopupPanelHUDInOutro2P>(PopupAttribute.Reservation);
		panelHUDIntro2P.SettingsIntro(gameSystem.RankingSystem);
		// The tutorial is inserted only when IsTutorial is set; both paths reach ItemView next.
		if (IsTutorial)
		{
			panelHUDIntro2P.onCloseEvent = TutorialGame;
		}
		else
		{
			panelHUDIntro2P.onCloseEvent = ItemView;
		}
	}

	protected void OnTutorialGame()
	{
		var panel = UIPopupPanelManager.PlayPopup(playTutorialNames, PopupAttribute.Reservation);
		panel.onCloseEvent = ItemView;
	}

	protected void OnItemView()
	{
		var panel = UIPopupPanelManager.PlayPopup<UIPopupPanelHUDItemEffect>(PopupAttribute.Reservation);
		panel.onCloseEvent = ReadyGame;
	}

	protected void OnReadyGame()
	{
		// The HUD is created and wired to the score and goal callbacks only on the first Ready.
		// Later Ready entries for the second half or overtime reuse it.
		if (panelFootballHUD == null)
		{

			IngameRankingSystem.Tournament tournament = gameSystem.RankingSystem.GetCurrentTournament();
			panelFootballHUD = UIPopupPanelManager.PlayPopup<UIPopupPanelHUDTournament>(PopupAttribute.None);
			panelFootballHUD.Init(gameSystem);
			panelFootballHUD.Settings(eSport.Football, tournament, SoccerGameSystem.Instance.MyScoer, SoccerGameSystem.Instance.OtherScoer);
			panelFootballHUD.SetActive(true);
			SoccerGameSystem.Instance.onPlayScore = panelFootballHUD.PlayScore;
			SoccerGameSystem.Instance.onPlayGoal = panelFootballHUD.PlayGoal;
		}
		AudioManager.Instance.PlayAudioClip(startWhistleSound);
		// The round state picks the intro banner, the countdown length and the voice line. Both
		// halves get oneGameTime and overtime gets overtimeGameTime; the banner calls PlayGame
		// when it finishes.
		switch (m_roundState)
		{
			case SoccerDefine.RoundState.FirstHalf:
				panelFootballHUD.PlayFirstHalf(PlayGame);
				soccerRoundManager.GameTime = SoccerDefine.oneGameTime;
				AudioManager.Instance.PlayAudioClip(audioVoxKickoff);
				break;
			case SoccerDefine.RoundState.SecondHalf:
				panelFootballHUD.PlaySecondHalf(PlayGame);
				soccerRoundManager.GameTime = SoccerDefine.oneGameTime;
				AudioManager.Instance.PlayAudioClip(audioVox2ndHalf);
				break;
			case SoccerDefine.RoundState.OverTime:
				panelFootballHUD.PlayOverTime(PlayGame);
				soccerRoundManager.GameTime = SoccerDefine.overtimeGameTime;
				AudioManager.Instance.PlayAudioClip(audioVoxExtraTime);
				break;
		}

		SoccerAISystem.Instance.NextRound(m_roundState == SoccerDefine.RoundState.OverTime);
		SoccerGameSystem.Instance.onPlayAudioGoal = PlayAudioGoal;
		// Shows the full starting time before Play begins counting it down.
		panelFootballHUD.PlayTime(soccerRoundManager.GameTime);
	}

	/// <summary>
	/// If the player still holds a ball from the previous round, that ball is moved to a fresh shot
	/// position instead of being replaced. m_isTimeOver is cleared so that the next timer expiry
	/// ends this round.
	/// </summary>
	protected void OnPlayGame()
	{
		if (soccerPlayer.CurrentBall != null)
		{
			soccerPlayer.ReStartInit();
		}

		soccerPlayer.onActionShoot = PlayAudioShoot;
		m_isTimeOver = false;
	}

	private void UpdatePlay()
	{
		// The timer ticks every frame, and OtherGoal is told whether time has run out.
		panelFootballHUD.PlayTime(soccerRoundManager.GameTime);
		soccerRoundManager.UpdateTime();
		SoccerGameSystem.Instance.OtherGoal(soccerRoundManager.IsEndGame());

		if (SoccerGameSystem.Instance.IsMaxFever)
		{
			SoccerGameSystem.Instance.feverSystem.SetFeverGageHold(true);
		}

		// Catches the frame fever ends. m_isFever still holds the last max-fever value seen, so a
		// change from true to false with no hidden ball restores the normal background, ball and
		// keeper through EndFever.
		if (SoccerGameSystem.Instance.IsMaxFever == false && m_isFever != SoccerGameSystem.Instance.IsMaxFever &&
			SoccerGameSystem.Instance.BallManager.IsProcessed() == false)
		{
			m_isFever = SoccerGameSystem.Instance.IsMaxFever;
			EndFever();
		}

		// A null current ball means the player's collision coroutine has retired the last shot.
		// PlayCount then sets up the next ball, and the background follows the fever state.
		// PlayRound is skipped while fever is maxed.
		if (soccerPlayer.CurrentBall == null)
		{
			if (SoccerGameSystem.Instance.IsMaxFever == false)
				PlayRound();

			PlayCount();

			if (SoccerGameSystem.Instance.IsMaxFever)
			{
				soccerBackground.FeverPlay();
			}
			else
			{
				soccerBackground.DefaultPlay();
			}
			m_isFever = SoccerGameSystem.Instance.IsMaxFever;
		}
		else if (m_bCurrFever != SoccerGameSystem.Instance.IsMaxFever && (SoccerGameSystem.Instance.IsMaxFever == false))
		{
			m_bCurrFever = SoccerGameSystem.Instance.IsMaxFever;
		}

		// Round end waits until the timer reaches zero and no pooled ball is hidden. IsEndGame
		// stays true until GameTime is set again, so m_isTimeOver lets NextRound fire only once
		// per Play entry.
		if (soccerRoundManager.IsEndGame() && (SoccerGameSystem.Instance.BallManager.IsProcessed() == false) && m_isTimeOver == false)
		{
			m_isTimeOver = true;
			NextRound();
		}
	}

	/// <summary>
	/// Only a decided match end resets the fever gauge and shows the finish panel. A break after a
	/// half or a tied overtime stops the defenders and goes straight to Ranking.
	/// </summary>
	protected void OnFinishGame()
	{
		if (m_isEndGame)
		{
			SoccerGameSystem.Instance.feverSystem.InitFeverGauge();
			UIPopupPanelManager.Stop(panelFootballHUD);
			UIPopupPanel panel = UIPopupPanelManager.PlayPopup("PanelHUDFinish");
			panel.onCloseEvent = RankingGame;
		}
		else
		{
			SoccerGameSystem.Instance.defenderManager.Stop();
			DelayCall(RankingGame, 0f);
		}
	}

	/// <summary>
	/// The result panel's close callback picks the next state. FirstHalf always moves to
	/// SecondHalf, a tied SecondHalf moves to OverTime, and a tied OverTime stays in OverTime; each
	/// of these returns to Ready. Any other case records the match and goes to Outro.
	/// </summary>
	protected void OnRankingGame()
	{
		IngameRankingSystem.Tournament tournament = gameSystem.RankingSystem.GetCurrentTournament();
		var panel = UIPopupPanelManager.PlayPopup<UIPopupPanelHUDTournamentResult>(PopupAttribute.Reservation);
		panel.Settings(tournament);
		panel.SetBeforeScore(eSport.Football, 0, 0);
		panel.SetAfterScore(eSport.Football, 0,
							SoccerGameSystem.Instance.MyScoer, SoccerGameSystem.Instance.IsMyPerfect,
							SoccerGameSystem.Instance.OtherScoer, SoccerGameSystem.Instance.IsOtherPerfect,
							m_isEndGame);

		switch (m_roundState)
		{
			case SoccerDefine.RoundState.FirstHalf:
				AudioManager.Instance.PlayAudioClip(finishWhistleScound);
				m_roundState = SoccerDefine.RoundState.SecondHalf;
				panel.onCloseEvent = ReadyGame;
				return;

			case SoccerDefine.RoundState.SecondHalf:
				if (SoccerGameSystem.Instance.IsTie)
				{
					AudioManager.Instance.PlayAudioClip(finishWhistleScound);
					m_roundState = SoccerDefine.RoundState.OverTime;
					panel.onCloseEvent = ReadyGame;
					return;
				}
				break;
			case SoccerDefine.RoundState.OverTime:
				if (SoccerGameSystem.Instance.IsTie)
				{
					panel.onCloseEvent = ReadyGame;
					return;
				}
				break;
		}

		switch (m_gameState)
		{
			// The player's match fills slots 0 and 1, then ConsolationFinal gets random scores.
			// Integer Random.Range excludes its max, so slot 0 gets 0 to 4 and slot 1 gets 6 to 9,
			// and slot 1 always wins.
			case CommonDefine.TournamentType.Final:
				SoccerGameSystem.Instance.IsGameOver = true;
				SoccerGameSystem.Instance.AniCamera.StopFollowBall();
				IngameRankingSystem.Tournament avoidanceTournament = gameSystem.RankingSystem.GetTournament(m_gameState);
				IngameRnkingSystemUtility.SetScore(avoidanceTournament, SoccerGameSystem.Instance.MyScoer, 0);
				IngameRnkingSystemUtility.SetScore(avoidanceTournament, SoccerGameSystem.Instance.OtherScoer, 1);

				gameSystem.RankingSystem.Calculation(m_gameState);

				avoidanceTournament = gameSystem.RankingSystem.GetTournament(CommonDefine.TournamentType.ConsolationFinal);
				IngameRnkingSystemUtility.SetScore(avoidanceTournament, UnityEngine.Random.Range(0, 5), 0);
				IngameRnkingSystemUtility.SetScore(avoidanceTournament, UnityEngine.Random.Range(6, 10), 1);
				gameSystem.RankingSystem.Calculation(CommonDefine.TournamentType.ConsolationFinal);
				break;

			// Same as the Final case, with the two tournaments swapped.
			case CommonDefine.TournamentType.ConsolationFinal:
				SoccerGameSystem.Instance.IsGameOver = true;
				SoccerGameSystem.Instance.AniCamera.StopFollowBall();
				IngameRankingSystem.Tournament finalTournament = gameSystem.RankingSystem.GetTournament(m_gameState);
				IngameRnkingSystemUtility.SetScore(finalTournament, SoccerGameSystem.Instance.MyScoer, 0);
				IngameRnkingSystemUtility.SetScore(finalTournament, SoccerGameSystem.Instance.OtherScoer, 1);

				gameSystem.RankingSystem.Calculation(m_gameState);

				finalTournament = gameSystem.RankingSystem.GetTournament(CommonDefine.TournamentType.Final);
				IngameRnkingSystemUtility.SetScore(finalTournament, UnityEngine.Random.Range(0, 5), 0);
				IngameRnkingSystemUtility.SetScore(finalTournament, UnityEngine.Random.Range(6, 10), 1);
				gameSystem.RankingSystem.Calculation(CommonDefine.TournamentType.Final);
				break;

			// A semifinal records the player's match in slots 0 and 1 and random scores in slots 2
			// and 3.
			case CommonDefine.TournamentType.SemiFinal:
				IngameRankingSystem.Tournament semiFinal = gameSystem.RankingSystem.GetTournament(m_gameState);
				IngameRnkingSystemUtility.SetScore(semiFinal, SoccerGameSystem.Instance.MyScoer, 0);
				IngameRnkingSystemUtility.SetScore(semiFinal, SoccerGameSystem.Instance.OtherScoer, 1);
				IngameRnkingSystemUtility.SetScore(semiFinal, UnityEngine.Random.Range(0, 5), 2);
				IngameRnkingSystemUtility.SetScore(semiFinal, UnityEngine.Random.Range(6, 10), 3);
				gameSystem.RankingSystem.Calculation(m_gameState);
				break;
		}
		// Scores are cleared only after they have been written into the ranking.
		SoccerGameSystem.Instance.ClearSocer();
		panel.onCloseEvent = OutroGame;
	}

	protected void OnOutroGame()
	{
		var panel = UIPopupPanelManager.PlayPopup<UIPopupPanelHUDInOutro2P>(PopupAttribute.Reservation);
		panel.SettingsOutro(gameSystem.RankingSystem, m_gameState);

		// Final and ConsolationFinal go on to Result; SemiFinal loops back to Intro for the next
		// match.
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

	/// <summary>
	/// Clearing IsGameOver re-enables input handling in SoccerPlayer.Update. The award step is
	/// called directly through DelayCall instead of entering the AwardCeremony state.
	/// </summary>
	protected void OnResultGame()
	{
		SoccerGameSystem.Instance.IsGameOver = false;
		DelayCall(OnAwardCeremonyGame, 0f);
	}

	/// <summary>
	/// Offline play returns to the main menu without reporting. Online, the reported capacity
	/// blends 70% of the stored AI capacity with 30% of the AI system's value, so 1.0 and 0.5 give
	/// 0.85. The rank is cast to the medal enum, and the reply arrives in onGameFinish.
	/// </summary>
	protected void OnAwardCeremonyGame()
	{
		if (AccountManager.Instance.IsOfflineMode)
		{
			SceneManager.Instance.ChangeSceneAsync(SceneManager.Scene.MainMenu);
			return;
		}
		float capacity = GameData.Instance.AICapacity * 0.7f + SoccerAISystem.Instance.Capacity * 0.3f;

		PacketManager.Instance.ResponseCallback = onGameFinish;
		PacketManager.Instance.GameFinish((eMedal)gameSystem.RankingSystem.GetMyRank(), capacity);
		NetworkLoading.Play("GameFinish");
	}

	void OnApplicationPause(bool isPause)
	{
		PauseGame();
	}

	/// <summary>
	/// The loading indicator is stopped first in every case. Disconnect and forced-update errors
	/// show nothing here, and other errors show a popup that returns to the main menu. On success
	/// the medal popup plays and, on Android or iOS, achievements are set.
	/// </summary>
	private void onGameFinish(BaseNotify _notify)
	{
		NetworkLoading.Stop("GameFinish");
		SoccerGameSystem.Instance.AMBOff();

		GameFinishNotify notify = (GameFinishNotify)_notify;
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
		}
		else
		{
			UIPopupPanelMedalAward medalAwardPopup = UIPopupPanelManager.PlayPopup<UIPopupPanelMedalAward>(PopupAttribute.Reservation);
			medalAwardPopup.Play(gameSystem.RankingSystem.GetAwardCeremony(), notify.Offset, eSport.Football, notify.GameLevelOffset);

			if (CommonDefine.GetPlatform() == eStore.Android || CommonDefine.GetPlatform() == eStore.IOS)
			{
				GooglePlayGameServiceManager.Instance.SetAchievement(CommonDefine.AchievementType.FootballNovice, 1);
				GooglePlayGameServiceManager.Instance.SetAchievement(CommonDefine.AchievementType.FootballEnthusiast_x30, 30 / 900f);
				GooglePlayGameServiceManager.Instance.SetAchievement(CommonDefine.AchievementType.FootballEnthusiast_x100, 100 / 10000f);
				iOSGameCenterManager.Instance.SetAchievement(CommonDefine.AchievementType.FootballNovice, 1);
				iOSGameCenterManager.Instance.SetAchievement(CommonDefine.AchievementType.FootballEnthusiast_x30, 30);
				iOSGameCenterManager.Instance.SetAchievement(CommonDefine.AchievementType.FootballEnthusiast_x100, 100);
				if (notify.Offset.After >= CommonDefine.TOP_SCORE)
				{
					GooglePlayGameServiceManager.Instance.SetAchievement(CommonDefine.AchievementType.FootballTopScore, 1);
					iOSGameCenterManager.Instance.SetAchievement(CommonDefine.AchievementType.FootballTopScore, 1);
				}
			}

		}
	}

	private void NextRound()
	{
		// True only when a second half or overtime ends with the scores not tied. A tied second
		// half leaves it false, so Ranking schedules overtime.
		m_isEndGame = ((m_roundState == SoccerDefine.RoundState.SecondHalf || m_roundState == SoccerDefine.RoundState.OverTime) && SoccerGameSystem.Instance.IsTie == false);
		DelayCall(FinishGame, 0f);
	}

	private void EndFever()
	{
		soccerBackground.DefaultPlay();
		soccerPlayer.EndFever();
	}
	#region Count and audio

	/// <summary>
	/// Runs each time a new ball is needed. The previous ball counts as a miss only if it was not
	/// judged a goal. Its voice is the last miss clip when the keeper saved and Random.value
	/// exceeds 0.4 (about 60% of the time); otherwise m_uMiss picks the clip.
	/// </summary>
	private void PlayCount()
	{
		if (soccerPlayer.PervBall != null && soccerPlayer.PervBall.IsGoginGudgment == false)
		{
			panelFootballHUD.PlayMiss(null, 0.5f);
			(gameSystem as SoccerGameSystem).Miss();
			int iMiss;
			if (UnityEngine.Random.value > 0.4f  && soccerPlayer.IsKeeperDefenseSuccess)
			{
				iMiss = audioVoxMiss.Length - 1;
			}
			else
			{
				iMiss = m_uMiss.GetNumber();
			}

			AudioManager.Instance.PlayAudioClip(audioVoxMiss[iMiss]);
		}

		// Collision sounds and the net are re-armed so each can play again for the new ball.
		foreach (var collisionSound in soccerCollisionSound)
		{
			collisionSound.Init();
		}

		SoccerGameSystem.Instance.PlayCount();
		soccerNet.Init();
		soccerRoundManager.PlayCount++;

		// Hands the player a ball from the pool; the player's PlayCount returns early on a null
		// ball.
		soccerPlayer.PlayCount(SoccerGameSystem.Instance.BallManager.GetNextBall(), SoccerGameSystem.Instance.IsMaxFever);
	}

	private void PlayAudioGoal()
	{
		int index = m_uGoal.GetNumber();
		AudioManager.Instance.PlayAudioClip(audioVoxGoal[index]);
	}

	/// <summary>
	/// Fever shots always use the single fever clip, and normal shots pick from audioVoxShoot.
	/// </summary>
	private void PlayAudioShoot()
	{
		if (SoccerGameSystem.Instance.IsMaxFever)
			AudioManager.Instance.PlayAudioClip(audioVoxFeverShoot);
		else
		{
			int index = m_uShoot.GetNumber();
			AudioManager.Instance.PlayAudioClip(audioVoxShoot[index]);
		}
	}

	#endregion
}
