/*
 * The football match HUD. It fills both players' profile, flag and score, plays a score animation
 * chosen from the change in the score gap, and toggles the half, overtime and final banners. Goal,
 * miss and fever popups each show for half a second.
 */
using UnityEngine;
using System.Collections;

public class UIPopupPanelFootballHUD : UIPopupPanelIngameBase
{
	//========================================================================================
	#region Enum & Define

	private enum PlayerState
	{
		/// <summary>
		/// None is -1, so My is 0 and Other is 1, the indices into players and tournament players.
		/// </summary>
		None = -1,

		My,
		Other,

		Count,
	};

	[System.Serializable]
	public class PlayerInformation
	{
		// 프로필
		public UITexture textureProfile;

		// 국적
		public UISprite spriteFlag;

		// 점수
		public UILabel labelScore;

		private IngameRankingSystem.GamePlayer m_player;

		public void SetInformation(IngameRankingSystem.GamePlayer _player)
		{
			m_player = _player;

			SetImgae();
		}

		private void SetImgae()
		{
			this.textureProfile.mainTexture = m_player.image;
		}
	};

	#endregion
	//========================================================================================

	//========================================================================================
	#region Variables

	public PlayerInformation[] players;

	public Animation animationScore;

	public GameObject firstHalf;
	public GameObject secondHalf;
	public GameObject overTime;

	public GameObject goal;
	public GameObject miss;
	public GameObject fever;

	public GameObject final;

	private int saveGap = 0;
	#endregion
	//========================================================================================

	//========================================================================================
	#region Override

	protected override void OnInit()
	{
	}

	protected override void OnUpdateUI()
	{
		UpdateFever();
	}

	#endregion
	//========================================================================================


	//========================================================================================
	#region Private

	private string ScoreAnimation(int _myScore, int _otherScore)
	{
		// A tie while the stored gap is still 0 shows the default clip and leaves saveGap
		// unchanged.
		if (_myScore == _otherScore && saveGap == 0)
			return "HUD_Score2P_Default";
		
		string _animation = "HUD_Score2P_";
		int _gap = _myScore - _otherScore;
		
		// The clip follows the gap's change since the last call. From 0, a score of 2 to 1 gives
		// gap 1, rising, so the clip is HUD_Score2P_Me3. Going back to 1 to 1 lowers the gap to 0
		// and gives HUD_Score2P_Opponent2.
		if (_gap - saveGap > 0)
		{
			_animation += "Me";
			_animation += AnimationClass(_gap);
		}
		else if (_gap - saveGap < 0)
		{
			_animation += "Opponent";
			_animation += AnimationClass(-_gap);
		}
		else
		{
			// An unchanged gap returns an empty name, and PlayScore then skips the animation.
			_animation = string.Empty;
		}
		
		saveGap = _gap;
		
		return _animation;
	}
	
	// gap에 따른 애니메이션 클래스
	private string AnimationClass(int _gap)
	{
		// Gaps of -1 or less map to 1, 0 to 2, 1 to 3 and 2 or more to 4.
		if (_gap <= -1)
			return "1";
		if (_gap == 0)
			return "2";
		if (_gap == 1)
			return "3";
		if (_gap >= 2)
			return "4";
		
		return string.Empty;
	}

	#endregion
	//========================================================================================

	//========================================================================================
	#region Public

	public void Settings(IngameRankingSystem.Tournament _tournament, int _myScore, int _otherScore)
	{
		// Both arrays need at least two entries, indexed by My (0) and Other (1).
		SetPlayerInformation((int)PlayerState.My, _tournament.players[(int)PlayerState.My], _myScore);
		SetPlayerInformation((int)PlayerState.Other, _tournament.players[(int)PlayerState.Other], _otherScore);
	}

	private void SetPlayerInformation(int _index, IngameRankingSystem.GamePlayer _player, int _score)
	{
		players[_index].SetInformation(_player);
		players[_index].spriteFlag.spriteName = _player.flag;
		players[_index].labelScore.text = _score.ToString();
	}

	public void PlayScore(int _myScore, int _otherScore)
	{
		string _animationClipName = ScoreAnimation(_myScore, _otherScore);
		
		// The labels below still update when no clip is chosen.
		if (!string.IsNullOrEmpty(_animationClipName))
		{
			animationScore.Stop();
			animationScore.Play(_animationClipName);
		}
		
		players[(int)PlayerState.My].labelScore.text = _myScore.ToString();
		players[(int)PlayerState.Other].labelScore.text = _otherScore.ToString();
	}

	public void PlayRoundState(SoccerDefine.RoundState _roundState)
	{
		// Round states other than these three are ignored.
		switch (_roundState)
		{
		case SoccerDefine.RoundState.FirstHalf:
			firstHalf.SetActive(true);
			break;
			
		case SoccerDefine.RoundState.SecondHalf:
			secondHalf.SetActive(true);
			break;
			
		case SoccerDefine.RoundState.OverTime:
			overTime.SetActive(true);
			break;
		}
	}

	public void StopRoundState(SoccerDefine.RoundState _roundState)
	{
		switch (_roundState)
		{
		case SoccerDefine.RoundState.FirstHalf:
			firstHalf.SetActive(false);
			break;
			
		case SoccerDefine.RoundState.SecondHalf:
			secondHalf.SetActive(false);
			break;
			
		case SoccerDefine.RoundState.OverTime:
			overTime.SetActive(false);
			break;
		}
	}

	public void PlayFinal()
	{
		final.SetActive(true);
	}

	public void StopFinal()
	{
		final.SetActive(false);
	}

	public void PlayGoal()
	{
		StartCoroutine(CoObjectAnimation(goal));
	}

	public void PlayMiss()
	{
		StartCoroutine(CoObjectAnimation(miss));
	}

	public void PlayFever()
	{
		StartCoroutine(CoObjectAnimation(fever));
	}

	private IEnumerator CoObjectAnimation(GameObject _gameObject)
	{
		if (!_gameObject.activeSelf) _gameObject.SetActive(true);

		// WaitForSeconds uses scaled time. Overlapping calls each run their own wait, so the first
		// to finish hides the object.
		yield return new WaitForSeconds(0.5f);

		_gameObject.SetActive(false);
	}

	#endregion
	//========================================================================================
}
