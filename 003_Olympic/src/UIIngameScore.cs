/*
 * Shows a floating score popup at a hit's screen position with at most one highlight badge. Play
 * resets all badges and both animation players, picks the highlight by a fixed priority, sets the
 * score text, maps the world point into UI camera space, and registers OnStop through
 * AddEvent_Stop; OnStop hides the popup again. Until then, LateUpdate advances both players each
 * frame using Time.realtimeSinceStartup.
 */
using UnityEngine;

public class UIIngameScore : MonoBehaviour
{
	public UILabel LabelScore;
	public UILabel LabelCombo;

	public GameObject GoMultiShot;
	public GameObject GoCombo;
	public GameObject GoBonus;
	public GameObject GoBonusPerfect;
	public GameObject GoQuickShot;

	public Animation AnimateObject;
	public Animation AnimateObjectCombo;

	/// <summary>
	/// Members are cast to int to index m_animateNames, so the clip order found on AnimateObject
	/// must match this order; eTypeCombo indexes m_animateNamesCombo for AnimateObjectCombo the
	/// same way.
	/// </summary>
	protected enum eType
	{
		Combo1,
		Combo2,
		Combo3,
		MultiShot,
		QuickShot,
		Bonus,
		BonusPerfect,
	}
	private string[]	m_animateNames;

	protected enum eTypeCombo
	{
		ComboColor1,
		ComboColor2,
		ComboColor3,
	}
	private string[]	m_animateNamesCombo;

	private GameSystemBase			m_gameSystemBase;

	private IgnoreScaleTimeAnimation			m_animation = new IgnoreScaleTimeAnimation();
	private IgnoreScaleTimeAnimation			m_animationCombo = new IgnoreScaleTimeAnimation();

	private void Awake()
	{
		IngameUtility.FindAnimNames(AnimateObject, ref m_animateNames);
		IngameUtility.FindAnimNames(AnimateObjectCombo, ref m_animateNamesCombo);
	}

	/// <summary>
	/// Keeps the game system that supplies Combo, IsMaxFever and both cameras, and hides the popup
	/// until the first Play.
	/// </summary>
	public void Init(GameSystemBase _gameSystemBase)
	{
		m_gameSystemBase = _gameSystemBase;
		
		gameObject.SetActive(false);
	}
	
	public void Play(Vector3 pos, float score)
	{
		Play(pos, score, false, false, false, false);
	}

	public void Play(Vector3 pos, float score, bool isHighSpeed, bool isMultiShot, bool isBonus, bool isBonusPerfect)
	{
		m_animation.Stop();
		m_animationCombo.Stop();
		GoMultiShot.SetActive(false);
		GoCombo.SetActive(false);
		GoBonus.SetActive(false);
		GoBonusPerfect.SetActive(false);
		GoQuickShot.SetActive(false);

		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
		m_animation.Init(Time.realtimeSinceStartup);
		m_animationCombo.Init(Time.realtimeSinceStartup);

		bool isCombo = 1 < m_gameSystemBase.Combo;
		// Max fever clears every special flag, which leaves only the combo branch or the final
		// fallback.
		if (m_gameSystemBase.IsMaxFever)
		{
			isBonus = false;
			isMultiShot = false;
			isHighSpeed = false;
			isBonusPerfect = false;
		}

		// Priority runs BonusPerfect, MultiShot, Bonus, QuickShot, then combo, and only the first
		// true case shows its badge.
		if (isBonusPerfect)
		{
			PlayAnim(eType.BonusPerfect);
			GoBonusPerfect.SetActive(true);
		}
		else if (isMultiShot)
		{
			PlayAnim(eType.MultiShot);
			GoMultiShot.SetActive(true);
		}
		else if (isBonus)
		{
			PlayAnim(eType.Bonus);
			GoBonus.SetActive(true);
		}
		else if (isHighSpeed)
		{
			PlayAnim(eType.QuickShot);
			GoQuickShot.SetActive(true);
		}
		else if (isCombo)
		{
			// A combo of 21 or more uses tier 3, 11 to 20 uses tier 2, and 2 to 10 uses tier 1;
			// for example, Combo 15 plays Combo2 with ComboColor2.
			if (m_gameSystemBase.Combo > 20)
			{
				PlayAnim(eType.Combo3);
				PlayAnimCombo(eTypeCombo.ComboColor3);
			}
			else if (m_gameSystemBase.Combo > 10)
			{
				PlayAnim(eType.Combo2);
				PlayAnimCombo(eTypeCombo.ComboColor2);
			}
			else
			{
				PlayAnim(eType.Combo1);
				PlayAnimCombo(eTypeCombo.ComboColor1);
			}

			LabelCombo.text = m_gameSystemBase.Combo.ToString();
			GoCombo.gameObject.SetActive(true);
		}
		else
		{
			// With no highlight and a combo of 0 or 1, max fever reuses the QuickShot clip without
			// showing its badge.
			PlayAnim(m_gameSystemBase.IsMaxFever ? eType.QuickShot : eType.Combo1);
		}

		LabelScore.text = (string.Format("{0:n0}", score));
		
		// Projects the point through the main camera, keeps only X and Y, then maps that 2D point
		// into the UI camera's space.
		pos = IngameUtility.GetXY( IngameUtility.Convert3Dto2D(pos, m_gameSystemBase.MainCamera) );
		transform.position = IngameUtility.Convert2Dto3D(pos, m_gameSystemBase.UiCamera2D);

		m_animation.Update(Time.realtimeSinceStartup, Time.deltaTime, Time.timeScale);
		m_animationCombo.Update(Time.realtimeSinceStartup, Time.deltaTime, Time.timeScale);

		// Registers OnStop for when the main animation stops.
		m_animation.AddEvent_Stop(OnStop);
	}

	private void LateUpdate()
	{
		m_animation.Update(Time.realtimeSinceStartup, Time.deltaTime, Time.timeScale);
		m_animationCombo.Update(Time.realtimeSinceStartup, Time.deltaTime, Time.timeScale);
	}

	private void PlayAnim(eType _type)
	{
		m_animation.Play(AnimateObject, m_animateNames[(int)_type]);
	}

	private void PlayAnimCombo(eTypeCombo _typeCombo)
	{
		m_animationCombo.Play(AnimateObjectCombo, m_animateNamesCombo[(int)_typeCombo]);
	}

	private void OnStop()
	{
		gameObject.SetActive(false);
	}
}
