/*
 * Drives the in-match archery HUD for two players: names and flags, a running score with a lead
 * animation, the wind indicator, the shot timer, the crosshair fade, set and shoot-off banners,
 * and score popups with sounds for each arrow. OnUpdateUI fades the crosshair in while
 * SetCrossHairShow(true) holds and hides it together with the timer otherwise. Banner and wind
 * animations run in coroutines that wait for the clip to finish before deactivating the object or
 * firing a callback. Slot 0 of players is the local player and slot 1 the opponent.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIPopupPanelArcheryHUD : UIPopupPanelIngameBase
{
	#region Class.PlayerInformation
	/// <summary>
	/// Holds the inspector-set widgets for one player's HUD slot; SetInformation stores the player
	/// and copies its image to the profile texture.
	/// </summary>
	[Serializable]
	public class PlayerInformation
	{
		public UITexture textureProfile;
        public UISprite spriteFlag;
        public UILabel labelName;
		public UILabel labelScore;
		
		private IngameRankingSystem.GamePlayer m_player;
		
		public void SetInformation(IngameRankingSystem.GamePlayer _player)
		{
			m_player = _player;
			SetImgae();
		}
		
		private void SetImgae()
		{
			textureProfile.mainTexture = m_player.image;
		}
	}
	#endregion

	#region Enum.PlayerState
	private enum PlayerState : int
	{
		None = -1,
		My,
		Other,
		Count
	}
	#endregion

	public PlayerInformation[] players;

	public UnityEngine.Animation animationScore;

    public GameObject objectWindSpeed;
    public Transform transformWindSpeed;
    public GameObject objectNoWind;
    public UILabel labelWindSpeed;

    public UISprite spriteOutTime;
    public UILabel labelOutTime;
    public GameObject objectOutTime;

    public UISprite spriteCrossHair;

    public GameObject objectShootOff;

    public GameObject objectSet;
    public UILabel labelSet;
    public GameObject objectSetFinal;

    public UILabel labelDistance;

    public GameObject objectScore;
    public UILabel labelScore;

    public AudioClip[] aoudioPlayScore;

    /// <summary>
    /// This is the Animation on objectScore; when it is null, PlayAddScore does nothing.
    /// </summary>
    private UnityEngine.Animation m_animationAddScoer;
    private string[] m_addScoreAnimationName;

    /// <summary>
    /// Crosshair alpha in the range 0..1, raised in OnUpdateUI while the crosshair is shown.
    /// </summary>
    private float m_crossHairAlpha = 0;
    private bool m_isShowCrossHair = false;

    /// <summary>
    /// Receives each arrow's score from PlayAddScore after its popup clip and sound start.
    /// </summary>
    public Action<int> onActionScore;

    protected override void OnAwake()
    {
        // The order of these clip names decides PlayAddScore's choice: index 0 for a 10, index 1
        // for a 9 and index 2 for anything else.
        m_animationAddScoer = objectScore.GetComponent<UnityEngine.Animation>();
        if (m_animationAddScoer != null)
        {
            IngameUtility.FindAnimNames(m_animationAddScoer, ref m_addScoreAnimationName);
        }
    }

	protected override void OnInit()
	{
        // The crosshair starts fully transparent to match m_crossHairAlpha = 0.
        spriteCrossHair.color = new Color(1, 1, 1, 0);
        objectOutTime.SetActive(false);
	}


    protected override void OnUpdateUI()
    {
		UpdateFever();

        if (m_isShowCrossHair)
        {
            if (m_crossHairAlpha < 1)
            {
                // Alpha rises by 4 per second, so a full fade-in takes a quarter second. At 60
                // fps, for example, each frame adds about 0.067.
                m_crossHairAlpha = Mathf.Clamp01(m_crossHairAlpha + Time.deltaTime * 4);
                spriteCrossHair.color = new Color(1, 1, 1, m_crossHairAlpha);
            }
        }
        else
        {
            // Hiding is instant and also closes the shot timer. The check limits this to the first
            // frame after hiding.
            if (m_crossHairAlpha != 0)
            {
                m_crossHairAlpha = 0;
                spriteCrossHair.color = new Color(1, 1, 1, m_crossHairAlpha);
                objectOutTime.SetActive(false);
            }
        }
    }

    #region Tam Information
	public void Setting(IngameRankingSystem.Tournament _tournament)
	{
		// Tournament players 0 and 1 fill HUD slots 0 and 1 in the same order.
		SetPlayerInformation(0, _tournament.players[0]);
		SetPlayerInformation(1, _tournament.players[1]);
	}
	
	private void SetPlayerInformation(int _index, IngameRankingSystem.GamePlayer _player)
	{
		players[_index].SetInformation(_player);
        players[_index].spriteFlag.spriteName = _player.flag;
		players[_index].labelName.text = _player.name;
		players[_index].labelScore.text = "0";
	}
	#endregion
	
	#region Score
	public void InitScore()
	{
		players[0].labelScore.text = "0";
		players[1].labelScore.text = "0";

		animationScore.Stop();
		animationScore.Play("HUD_Score2P_Default");
	}

	public void PlayScore(int _myScore, int _otherScore)
	{
		string anim = ScoreAnimation(_myScore, _otherScore);
		if (!string.IsNullOrEmpty(anim))
		{
			animationScore.Stop();
			animationScore.Play(anim);
		}
		
		players[0].labelScore.text = _myScore.ToString();
		players[1].labelScore.text = _otherScore.ToString();
	}
	
	private int m_saveGap = 0;
	/// <summary>
	/// Picks a lead clip from how the gap (my score minus the opponent's) moved since the last
	/// call. A rise plays a Me clip, a fall plays an Opponent clip, and no change returns empty so
	/// the current clip keeps playing. For example, with a saved gap of 0, scores 9 and 7 give a
	/// gap of 2, which is a rise, so the result is HUD_Score2P_Me4. The new gap is stored for the
	/// next call.
	/// </summary>
	private string ScoreAnimation(int _myScore, int _otherScore)
	{
		if (_myScore == _otherScore && m_saveGap == 0)
		{
			return "HUD_Score2P_Default";
		}
		
		string anim = "HUD_Score2P_";
		int gap = _myScore - _otherScore;
		if (gap - m_saveGap > 0)
		{
			anim += "Me";
			anim += AnimationClass(gap);
		}
		else if (gap - m_saveGap < 0)
		{
			anim += "Opponent";
			anim += AnimationClass(-gap);
		}
		else
		{
			anim = string.Empty;
		}
		
		m_saveGap = gap;
		return anim;
	}
	
	private string AnimationClass(int _gap)
	{
		// The gap maps to a suffix: -1 or less gives 1, 0 gives 2, 1 gives 3, and 2 or more gives
		// 4.
		if (_gap <= -1)
		{
			return "1";
		}
		if (_gap == 0)
		{
            return "2";
        }
		if (_gap == 1)
		{
            return "3";
		}
		if (_gap >= 2)
		{
            return "4";
		}
		return string.Empty;
	}
	#endregion

    #region WindSpeed
    public void ShowWindSpeed(bool _show)
    {
        objectWindSpeed.SetActive(_show);
    }

    public void PlayWindSpeed(Action _event)
    {
        StartCoroutine(EndAnimationEvent(objectWindSpeed.GetComponent<UnityEngine.Animation>(), _event));
    }

    /// <summary>
    /// The clip is stopped, started again on the next frame and then polled each frame; _event runs
    /// once the clip is no longer playing.
    /// </summary>
    private IEnumerator EndAnimationEvent(UnityEngine.Animation _animation, Action _event)
    {
        _animation.Stop();
        yield return null;
        _animation.Play();
        while (_animation.isPlaying)
        {
            yield return null;
        }

        if (_event != null)
        {
            _event();
        }
    }

    public void SetWindSpeed(Vector2 windSpeed)
    {
        // A zero vector shows the no-wind icon instead of the arrow, but the label is still
        // written.
        objectNoWind.SetActive(windSpeed == Vector2.zero);
        transformWindSpeed.gameObject.SetActive(windSpeed != Vector2.zero);
        if (windSpeed != Vector2.zero)
        {
            // Signed angle from up, rotated by 90. For example, wind (1, 0) gives -90 + 90 = 0
            // degrees, (-1, 0) gives 180, and (0, 1) gives 90.
            float ang = Vector2.Angle(Vector2.up, windSpeed) * (windSpeed.x > 0 ? -1 : 1);
            transformWindSpeed.rotation = Quaternion.AngleAxis(ang + 90, Vector3.forward);
        }
        labelWindSpeed.text = I2.Loc.LocalizationManager.GetTermTranslationArgs("HUDArchery_WindSpeed", new object[] { Mathf.Abs(windSpeed.magnitude) });
    }
    #endregion

    #region OutTime
    public void SetOutTime(float time)
    {
        // The timer shows only while time is positive, and negative time is drawn as 0. The fill
        // is time / 15, so 7.5 fills half and reads 7.5.
        objectOutTime.SetActive(time > 0);
        time = Mathf.Max(time, 0);
        spriteOutTime.fillAmount = time / 15;
        labelOutTime.text = string.Format("{0:F1}", time);
    }
    #endregion

    #region CrossHair
    public void SetCrossHairShow(bool show)
    {
        m_isShowCrossHair = show;
    }
    #endregion

    public void PlayShootOff()
    {
        StartCoroutine(CoPlayAnimation(objectShootOff));
    }

    public void PlaySet(int setCount)
    {
        labelSet.text = I2.Loc.LocalizationManager.GetTermTranslationArgs("HUDArchery_Set", new object[] { setCount });

        // Set 5 also shows the final-set marker. The distance lookup is zero-based, so set 1 reads
        // ArcheryDefine.GetDistance(0).
        objectSetFinal.SetActive(setCount == 5);
        labelDistance.text = ArcheryDefine.GetDistance(setCount - 1);
        StartCoroutine(CoPlayAnimation(objectSet));
    }

    public void PlayAddScore(int score)
    {
        if (m_animationAddScoer == null)
        {
            return;
        }

        objectScore.SetActive(true);
        labelScore.text = score.ToString();
        // Clips and sounds use different bands. Clips split into 10, 9 and the rest. Sounds split
        // into 10, 8 to 9 and 6 to 7, with no sound below 6.
        if (score == 10)
        {
            m_animationAddScoer.Play(m_addScoreAnimationName[0]);
        }
        else if (score == 9)
        {
            m_animationAddScoer.Play(m_addScoreAnimationName[1]);
        }
        else
        {
            m_animationAddScoer.Play(m_addScoreAnimationName[2]);
        }

        if (score == 10)
        {
            AudioManager.Instance.PlayAudioClip(aoudioPlayScore[0]);
        }
        else if (score == 8 || score == 9)
        {
            AudioManager.Instance.PlayAudioClip(aoudioPlayScore[1]);
        }
        else if (score == 6 || score == 7)
        {
            AudioManager.Instance.PlayAudioClip(aoudioPlayScore[2]);
        }

        if (onActionScore != null)
        {
            onActionScore(score);
        }
    }

    /// <summary>
    /// Shows the object for at least one frame, waits while its Animation is playing and then hides
    /// it. With no Animation, the object is hidden after that one frame.
    /// </summary>
    private IEnumerator CoPlayAnimation(GameObject _gameObject)
    {
        if (!_gameObject.activeSelf)
        {
            _gameObject.SetActive(true);
        }

        yield return null;

        UnityEngine.Animation ani = _gameObject.GetComponent<UnityEngine.Animation>();
        if (ani != null)
        {
            while (ani.isPlaying)
            {
                yield return null;
            }
        }

        _gameObject.SetActive(false);
    }
}
