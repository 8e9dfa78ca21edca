using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Archery match state: the score of the arrow in flight, both archers' set totals, the set points
/// (2 for a won set, 1 each for a tie), the opponent's arrows and the fever points of gold hits.
/// The HUD follows it through onPlayScore and onPlayAddScore.
/// </summary>
public class ArcheryGameSystem : GameSystemBase
{
	/// <summary>
	/// An arrow in the gold (9 or 10) earns a fever point.
	/// </summary>
	private const int GOLD_SCORE = 9;
	private const int SET_WIN_POINT = 2;
	private const int SET_TIE_POINT = 1;

	public AudioClip[] missAudioClip;

	/// <summary>
	/// Running set totals (mine, the opponent's) after each pair of arrows.
	/// </summary>
	public Action<int, int> onPlayScore;
	/// <summary>
	/// Score of the arrow that has just struck the target.
	/// </summary>
	public Action<int> onPlayAddScore;

	private int m_arrowScore;
	private int m_mySetScore;
	private int m_otherSetScore;

	private List<int> m_myScoreList = new List<int>();
	private List<int> m_otherScoreList = new List<int>();

	private int m_mySetPoint;
	private int m_otherSetPoint;
	private int m_prevMySetPoint;
	private int m_prevOtherSetPoint;

	private bool m_isNextCount;
	private bool m_isMiss;
	private float m_sportItemEffect = 1f;

	public static ArcheryGameSystem Instance { get { return (ArcheryGameSystem)m_instance; } }

	/// <summary>
	/// One-shot flag: raised when the next arrow (or the end of the set) may come, consumed by
	/// ArcheryMainGame's Play update.
	/// </summary>
	public bool NextCount
	{
		get { return m_isNextCount; }
		set { m_isNextCount = value; }
	}

	/// <summary>
	/// Raised by an arrow that flew past everything; cleared once that arrow's result is played.
	/// </summary>
	public bool IsMiss
	{
		get { return m_isMiss; }
		set { m_isMiss = value; }
	}

	/// <summary>
	/// While the archer aims, the fever gauge is held so it does not run down during the aim.
	/// </summary>
	public bool ZoomIn
	{
		set { feverSystem.SetFeverGageHold(value); }
	}

	/// <summary>
	/// Multiplier on the fever points of a gold hit in sport item mode.
	/// </summary>
	public float SportItemEffect
	{
		set { m_sportItemEffect = value; }
	}

	/// <summary>
	/// Set totals of the sets played, in order; a shoot-off's single arrow counts as a set.
	/// </summary>
	public List<int> MyScoreList { get { return m_myScoreList; } }
	public List<int> OtherScoreList { get { return m_otherScoreList; } }

	public int MySetPoint { get { return m_mySetPoint; } }
	public int OtherSetPoint { get { return m_otherSetPoint; } }
	/// <summary>
	/// Set points before the last ScoreCalculate, for the result panel's count-up.
	/// </summary>
	public int PrevMySetPoint { get { return m_prevMySetPoint; } }
	public int PrevOtherSetPoint { get { return m_prevOtherSetPoint; } }

	protected override void OnInit()
	{
		InitGame();
	}

	protected override void OnComboScoreBonus()
	{
	}

	protected override int OnCalcLastBonus()
	{
		return 0;
	}

	/// <summary>
	/// A new match, or the shoot-off after five undecided sets: set totals and set points start
	/// from zero.
	/// </summary>
	public void InitGame()
	{
		m_myScoreList.Clear();
		m_otherScoreList.Clear();
		m_mySetPoint = 0;
		m_otherSetPoint = 0;
		m_prevMySetPoint = 0;
		m_prevOtherSetPoint = 0;

		InitRound();
	}

	/// <summary>
	/// A new set: both totals back to zero and no arrow pending.
	/// </summary>
	public void InitRound()
	{
		m_arrowScore = 0;
		m_mySetScore = 0;
		m_otherSetScore = 0;
		m_isMiss = false;
		m_isNextCount = false;
	}

	/// <summary>
	/// The arrow in flight struck a scoring ring.
	/// </summary>
	public void Hit(int score)
	{
		m_arrowScore = score;

		if (score >= GOLD_SCORE)
		{
			AddFeverPoint(feverSystem.oneAddPoint[feverSystem.CurrentFever] * m_sportItemEffect);
		}
	}

	/// <summary>
	/// The arrow flew past the target and the ground: it scores nothing and breaks the run.
	/// </summary>
	public void OnMiss()
	{
		m_arrowScore = 0;

		PlayMissAudio();
		StopCombo();
		SetMiss();
	}

	public void PlayMissAudio()
	{
		IngameUtility.PlayAudioClipRandom(missAudioClip);
	}

	/// <summary>
	/// Shows the score of the arrow that struck the target.
	/// </summary>
	public void PlayAddScore()
	{
		if (onPlayAddScore != null)
		{
			onPlayAddScore(m_arrowScore);
		}
	}

	/// <summary>
	/// Closes one arrow: the opponent shoots its arrow, both set totals take their arrows and the
	/// HUD shows them; then onDone lets the match go on.
	/// </summary>
	public void PlayResultScore(Action onDone)
	{
		int otherScore = ArcheryAISystem.Instance.GetRandomScore();
		ArcheryAISystem.Instance.TotalSocer += otherScore;

		m_mySetScore += m_arrowScore;
		m_otherSetScore += otherScore;
		m_arrowScore = 0;
		m_isMiss = false;

		if (onPlayScore != null)
		{
			onPlayScore(m_mySetScore, m_otherSetScore);
		}

		if (onDone != null)
		{
			onDone();
		}
	}

	/// <summary>
	/// Closes a set: its totals join the lists and the higher total takes 2 set points, a tie 1
	/// each. The same holds for a shoot-off arrow, so a tied shoot-off leaves the points level.
	/// </summary>
	public void ScoreCalculate()
	{
		m_myScoreList.Add(m_mySetScore);
		m_otherScoreList.Add(m_otherSetScore);

		m_prevMySetPoint = m_mySetPoint;
		m_prevOtherSetPoint = m_otherSetPoint;

		if (m_mySetScore > m_otherSetScore)
		{
			m_mySetPoint += SET_WIN_POINT;
		}
		else if (m_mySetScore < m_otherSetScore)
		{
			m_otherSetPoint += SET_WIN_POINT;
		}
		else
		{
			m_mySetPoint += SET_TIE_POINT;
			m_otherSetPoint += SET_TIE_POINT;
		}
	}
}
