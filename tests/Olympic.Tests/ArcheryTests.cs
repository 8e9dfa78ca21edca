// J16 Archery: arrows scored by ring on the target, sets of three arrows, set points, the shoot-off
// and the bracket, through ArcheryTarget.Hit and ArcheryGameSystem as ArcheryMainGame drives them.

using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ArcheryTests
{
	/// <summary>
	/// Opponent capacities. At 3 every draw lands past 10, so each arrow scores 10. At 0 an arrow
	/// scores about |N(0, 1.5)|: a set of three reaches 18 about once in 10^10 sets.
	/// </summary>
	private const float PerfectOpponent = 3f;
	private const float WeakOpponent = 0f;
	private const float OffTheFace = 0.7f;
	private const float AirMiss = -1f;

	private ArcheryGameSystem m_system;
	private ArcheryRoundManager m_rounds;
	private ArcheryTarget m_target;
	private ArcheryCamera m_camera;
	private ArcheryFollowCamera m_followCamera;
	private ArcheryResultCamera m_resultCamera;
	private ArcheryArrow m_arrow;
	private IngameRankingSystem m_ranking;
	private readonly List<int> m_shownArrowScores = new List<int>();
	private int m_shownMyTotal;
	private int m_shownOtherTotal;

	[Fact]
	public void SetsOfThreeArrowsEarnSetPointsUntilSixOrAShootOffAndTheResultGoesIntoTheBracket()
	{
		BuildScene();

		// Semifinal against an opponent who shoots 10 every time: five tied sets of 30 give 1 set
		// point each, 5-5, so a one-arrow shoot-off follows; a tied shoot-off is shot again and
		// the archer's arrow that flies past everything loses it.
		ArcheryAISystem.Instance.Init(PerfectOpponent);
		m_system.InitGame();
		m_rounds.Init();
		for (int set = 1; set <= 5; ++set)
		{
			Assert.Equal(ArcheryDefine.RoundState.Round, m_rounds.State);
			Assert.False(PlaySet(Ring(10), Ring(10), Ring(10)));
			Assert.Equal(30, m_system.MyScoreList[set - 1]);
			Assert.Equal(30, m_system.OtherScoreList[set - 1]);
			Assert.Equal(new[] { 30, 30 }, new[] { m_shownMyTotal, m_shownOtherTotal });
			Assert.Equal(new[] { set, set }, new[] { m_system.MySetPoint, m_system.OtherSetPoint });
			NextSet();
		}
		Assert.Equal(ArcheryDefine.RoundState.ShootOff, m_rounds.State);
		Assert.Equal(0, m_system.MySetPoint);
		Assert.Empty(m_system.MyScoreList);
		// Fifteen arrows in the gold, a fever point each.
		Assert.Equal(15f, m_system.feverSystem.CurrentFeverPoint);

		Assert.False(PlaySet(Ring(10)));
		Assert.Equal(1, m_system.MySetPoint);
		Assert.Equal(1, m_system.OtherSetPoint);
		NextSet();
		Assert.True(PlaySet(AirMiss));
		Assert.Equal(new List<int> { 10, 0 }, m_system.MyScoreList);
		Assert.Equal(1, m_system.PrevMySetPoint);
		Assert.Equal(3, m_system.OtherSetPoint);
		RecordMatch();
		Assert.Equal(CommonDefine.TournamentType.ConsolationFinal, m_ranking.TournamentType);

		// Bronze match against a weak opponent: each set won gives 2 set points, and the third
		// makes six and ends the match. The arrows show the score of the ring they struck.
		ArcheryAISystem.Instance.Init(WeakOpponent);
		m_system.InitGame();
		m_rounds.Init();
		m_shownArrowScores.Clear();
		Assert.False(PlaySet(Ring(10), Ring(9), Ring(8)));
		Assert.Equal(2, m_system.MySetPoint);
		NextSet();
		Assert.False(PlaySet(Ring(7), Ring(6), Ring(5)));
		Assert.Equal(4, m_system.MySetPoint);
		NextSet();
		Assert.True(PlaySet(Ring(10), OffTheFace, Ring(10)));
		Assert.Equal(new List<int> { 10, 9, 8, 7, 6, 5, 10, 0, 10 }, m_shownArrowScores);
		Assert.Equal(new List<int> { 27, 18, 20 }, m_system.MyScoreList);
		Assert.Equal(6, m_system.MySetPoint);
		Assert.Equal(0, m_system.OtherSetPoint);
		Assert.Equal(3, m_rounds.RoundCount);
		RecordMatch();
		Assert.Equal(3, m_ranking.GetMyRank());
	}

	/// <summary>
	/// The objects of the archery scene the sets run on, wired as ArcheryMainGame wires them.
	/// </summary>
	private void BuildScene()
	{
		EngineLoop.Reset();

		GameObject systemObject = new GameObject("ArcheryGameSystem");
		FeverSystem fever = new GameObject("FeverSystem").AddComponent<FeverSystem>();
		fever.transform.parent = systemObject.transform;
		fever.oneAddPoint = new float[] { 1f, 1f };
		fever.feverTerm = new float[] { 0f, 100f };
		fever.decreaseGaugeInSecond = new float[] { 0f, 0f };
		m_system = systemObject.AddComponent<ArcheryGameSystem>();
		m_system.feverSystem = fever;
		m_system.onPlayAddScore = score => m_shownArrowScores.Add(score);
		m_system.onPlayScore = (my, other) => { m_shownMyTotal = my; m_shownOtherTotal = other; };

		m_rounds = new GameObject("ArcheryRoundManager").AddComponent<ArcheryRoundManager>();

		ArcheryLevelManager levels = new GameObject("ArcheryLevelManager").AddComponent<ArcheryLevelManager>();
		levels.Init(9);
		Assert.Equal(70, levels.GetTargetDistance());
		Assert.Equal("70m", ArcheryDefine.GetDistance(0));

		GameObject targetObject = new GameObject("ArcheryTarget");
		m_target = targetObject.AddComponent<ArcheryTarget>();
		m_target.targetPosition = new GameObject("TargetPosition").transform;
		m_target.targetPosition.parent = targetObject.transform;
		m_target.targetHit = new GameObject[ArcheryDefine.targetArea.Length];
		for (int i = 0; i < m_target.targetHit.Length; ++i)
		{
			m_target.targetHit[i] = new GameObject("TargetHit" + i);
			m_target.targetHit[i].SetActive(false);
		}
		m_target.Play(levels.GetTargetDistance());

		m_camera = new GameObject("ArcheryCamera", typeof(Camera)).AddComponent<ArcheryCamera>();
		m_resultCamera = new GameObject("ArcheryResultCamera", typeof(Camera)).AddComponent<ArcheryResultCamera>();
		m_followCamera = new GameObject("ArcheryFollowCamera", typeof(Camera)).AddComponent<ArcheryFollowCamera>();
		m_followCamera.resultCamera = m_resultCamera;
		m_followCamera.SetSpeed(levels.GetTargetDistance());

		// A pooled arrow that is never shown: it struck the face at the world origin.
		GameObject arrowObject = new GameObject("ArcheryArrow");
		arrowObject.SetActive(false);
		m_arrow = arrowObject.AddComponent<ArcheryArrow>();

		m_ranking = new GameObject("RankingSystem").AddComponent<IngameRankingSystem>();
		m_ranking.AddPlayer(new IngameRankingSystem.GamePlayer { name = "Me", isMe = true });
		for (int i = 1; i < IngameRankingSystem.TOTAL_PLAYER_COUNT; ++i)
		{
			m_ranking.AddPlayer(new IngameRankingSystem.GamePlayer { name = "Cpu" + i, isCpu = true });
		}
		m_ranking.Settings(Olympic.Common.eSport.Archery);
	}

	/// <summary>
	/// Distance from the centre that lands in the middle of the ring worth that score.
	/// </summary>
	private static float Ring(int score)
	{
		return (10 - score + 0.5f) * ArcheryDefine.targetArea[0];
	}

	/// <summary>
	/// One set as ArcheryMainGame plays it (OnReadyGame, OnPlayGame, UpdatePlay, then the set count
	/// and end check of OnRankingGame). Returns whether the match is over.
	/// </summary>
	private bool PlaySet(params float[] arrows)
	{
		m_system.InitRound();
		m_system.NextCount = true;

		foreach (float arrow in arrows)
		{
			Assert.False(ConsumeNextCount());
			Shoot(arrow);
		}
		Assert.True(ConsumeNextCount());

		m_rounds.NextRound();
		Assert.Equal(m_shownMyTotal, m_system.MyScoreList[m_rounds.RoundCount - 1]);
		return IsMatchOver();
	}

	/// <summary>
	/// OnRankingGame for an undecided match: after five sets the scores start again for the
	/// shoot-off.
	/// </summary>
	private void NextSet()
	{
		if (m_rounds.RoundCount == 5)
		{
			m_system.InitGame();
		}
		m_rounds.SettingGameState();
	}

	/// <summary>
	/// ArcheryMainGame.UpdatePlay: the one-shot NextCount either brings the next arrow or ends the
	/// set, which ScoreCalculate closes.
	/// </summary>
	private bool ConsumeNextCount()
	{
		Assert.True(m_system.NextCount);
		m_system.NextCount = false;
		m_rounds.NextCount();
		m_target.Reset();

		if (m_rounds.IsNextRound)
		{
			m_system.ScoreCalculate();
			return true;
		}
		return false;
	}

	/// <summary>
	/// One arrow. A hit on the target face (the arrow at the origin, the target centre placed the
	/// given distance from it) is scored by ArcheryTarget.Hit and handed to the result camera, as
	/// the follow camera does; an arrow that flew past everything reports its miss while the follow
	/// camera rides with it. Either way the arrow's result ends in the next NextCount.
	/// </summary>
	private void Shoot(float distanceFromCentre)
	{
		if (distanceFromCentre == AirMiss)
		{
			m_followCamera.StartObject(m_camera, m_arrow);
			m_system.IsMiss = true;
			m_system.OnMiss();
		}
		else
		{
			Vector3 centre = m_target.targetPosition.position;
			m_target.targetPosition.position = new Vector3(distanceFromCentre, 0f, centre.z);
			m_target.Hit(m_arrow);
			m_resultCamera.StartObject(m_camera, 1, true);
		}

		Assert.True(EngineLoop.RunUntil(() => m_system.NextCount, 100, 0.1f));
		m_followCamera.StopObject();
	}

	/// <summary>
	/// ArcheryMainGame.IsEndGmae: six set points end a match of sets; a shoot-off ends as soon as
	/// the set points differ.
	/// </summary>
	private bool IsMatchOver()
	{
		if (m_rounds.State == ArcheryDefine.RoundState.Round)
		{
			return m_system.MySetPoint >= 6 || m_system.OtherSetPoint >= 6;
		}
		return m_system.MySetPoint != m_system.OtherSetPoint;
	}

	/// <summary>
	/// ArcheryMainGame.OnRankingGame for a decided match: the set points are the match's scores in
	/// the bracket, the other match of the stage gets random scores.
	/// </summary>
	private void RecordMatch()
	{
		CommonDefine.TournamentType stage = m_ranking.TournamentType;
		IngameRankingSystem.Tournament tournament = m_ranking.GetTournament(stage);
		IngameRnkingSystemUtility.SetScore(tournament, m_system.MySetPoint, 0);
		IngameRnkingSystemUtility.SetScore(tournament, m_system.OtherSetPoint, 1);
		if (stage == CommonDefine.TournamentType.SemiFinal)
		{
			IngameRnkingSystemUtility.SetScore(tournament, Random.Range(0, 5), 2);
			IngameRnkingSystemUtility.SetScore(tournament, Random.Range(6, 10), 3);
			m_ranking.Calculation(stage);
			return;
		}

		m_ranking.Calculation(stage);
		IngameRankingSystem.Tournament final = m_ranking.GetTournament(CommonDefine.TournamentType.Final);
		IngameRnkingSystemUtility.SetScore(final, Random.Range(0, 5), 0);
		IngameRnkingSystemUtility.SetScore(final, Random.Range(6, 10), 1);
		m_ranking.Calculation(CommonDefine.TournamentType.Final);
	}
}
