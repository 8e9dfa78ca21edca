/*
 * Basketball game system singleton that keeps the match score between the player (MySocer) and the
 * AI (OtherSocer). It reports each change through onPlayScore, passing 0 for a player point and 1
 * for an AI point. Player goals arrive from BasketBall through Goal or GoalOnlyScore, and misses
 * through NoGoal. AI points come from OnUpdateAi, which is registered for the Play state at init,
 * and the ambient loop runs from init until the object is destroyed.
 */
using static IngameUtility;
using Olympic.Common;
using System;
using UnityEngine;

public class BasketBallGameSystem : GameSystemBase
{
	#region Singleton
	public static new BasketBallGameSystem Instance { get { return (BasketBallGameSystem)m_instance; } }
	#endregion

	// Fever stage index as CurrentFever gives it; stage 0 is the gauge without fever.
	public enum EFever { NORMAL = 0 }

	public AudioClip goalAudioClip;
	public AudioClip ambAudioClip;
	
	public AudioClip[] audioVoxCleanShot;
	public AudioClip[] audioComCrowdScore;

	private BasketBallDefine.GoalType m_lastGoalType;
	public BasketBallDefine.GoalType LastGoalType { get { return m_lastGoalType; } }
	private int m_lastGoalFever;
	public int LastGoalFever { get { return m_lastGoalFever; } }
	private float m_lastGoalScoreBonus;
	public float LastGoalScoreBonus { get { return m_lastGoalScoreBonus; } }

	private int m_mySocer;
	public int MySocer { get { return m_mySocer; } }
	private int m_otherSocer;
	public int OtherSocer { get { return m_otherSocer; } }

	private bool m_isComboDefence;

	public Action<eSport, int, int, int> onPlayScore;

	protected override void OnInit()
	{
		m_isComboDefence = false;
		m_gameBase.AddEvent_Update(GameBase.GameState.Play, OnUpdateAi);

		AudioManager.Instance.PlayAudioClip(ambAudioClip, true, true);
	}

	void OnDestroy()
	{
		AMBOff();
	}

	protected override void OnComboScoreBonus()
	{
	}

	protected override int OnCalcLastBonus()
	{
		return 0;
	}

	private void OnUpdateAi()
	{
		// IsShooting is called first so its schedule advances even after the round ends; the
		// success roll happens only for a scheduled shot while the game is still on.
		if (BasketBallAISystem.Instance.IsShooting() &&
			false == BasketBallMainGame.Instance.basketBallRoundManager.IsEndGame &&
			BasketBallAISystem.Instance.IsAddScore())
		{
			m_otherSocer++;

			if (onPlayScore != null)
				onPlayScore(eSport.Basketball, 1, m_mySocer, m_otherSocer);
		}
	}

	public void AMBOff()
	{
		if (AudioManager.Instance.IsPlaying(ambAudioClip))
			AudioManager.Instance.StopAudioClip(ambAudioClip);
	}

	public void ScoreClear()
	{
		m_mySocer = 0;
		m_otherSocer = 0;
	}

	public void Goal(bool _isFever, BasketBallDefine.GoalType type)
	{
		// Paired with ShotMaxCount from ThrowBall to give the AI capacity ratio.
		BasketBallAISystem.Instance.ShotCount++;

		switch (type)
		{
			case BasketBallDefine.GoalType.Clean:
				
				// The clean-shot voice and crowd clips start only when neither set is already
				// playing.
				if (!IngameUtility.IsPalyAudioClip(audioVoxCleanShot) && 
					!IngameUtility.IsPalyAudioClip(audioComCrowdScore))
				{
					IngameUtility.PlayAudioClipRandom(audioVoxCleanShot);
					IngameUtility.PlayAudioClipRandom(audioComCrowdScore);
				}
				
				break;
			case BasketBallDefine.GoalType.Normal:
				break;
			case BasketBallDefine.GoalType.Backboard:
				break;
		}

		AudioManager.Instance.PlayAudioClip(goalAudioClip);

		// Recorded before AddScore; BasketBallGameEffect reads LastGoalType to pick its effect.
		m_lastGoalType = type;
		m_lastGoalFever = feverSystem.CurrentFever;
		m_lastGoalScoreBonus = TotalScoreBonus;

		m_mySocer += BasketBallDefine.Score;

		AddScore((float)BasketBallDefine.Score, !_isFever, string.Empty);

		if (onPlayScore != null)
			onPlayScore(eSport.Basketball, 0, m_mySocer, m_otherSocer);
	}

	/// <summary>
	/// Adds the point and reports it without counting a shot, playing sounds or recording last-goal
	/// data.
	/// </summary>
	public void GoalOnlyScore(bool _isFever)
	{
		m_mySocer += BasketBallDefine.Score;
		
		AddScore((float)BasketBallDefine.Score, !_isFever, string.Empty);

		if (onPlayScore != null)
			onPlayScore(eSport.Basketball, 0, m_mySocer, m_otherSocer);
	}

	public void NoGoal(bool _isFever)
	{
		// A pending combo defence turns one miss into a clean goal and is then used up; otherwise
		// the combo ends, a miss is recorded and the camera shakes.
		if (m_isComboDefence)
		{
			Goal(_isFever, BasketBallDefine.GoalType.Clean);
			m_isComboDefence = false;
		}
		else
		{
			StopCombo();
			SetMiss();

			(GameCamera as BasketBallCamera).Play();
		}
	}
}
