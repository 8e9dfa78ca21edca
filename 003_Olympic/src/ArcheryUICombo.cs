/*
 * Shows a floating score popup at a world position. Play picks score, combo and gold clips from
 * the game system's combo count and fever state, moves itself over the hit on the 2D UI camera,
 * and hides itself when the score clip stops. The clips run on real time through
 * IgnoreScaleTimeAnimation and advance every LateUpdate. Init must run first to supply the
 * GameSystemBase, and Awake fills the clip name arrays that every Play indexes.
 */
using System;
using UnityEngine;

public class ArcheryUICombo : MonoBehaviour
{
	public UILabel LabelScore;
	public UILabel LabelCombo;
	
	public GameObject GoCombo;
	public GameObject GoGold;
	
	public UnityEngine.Animation AnimateObjectScore;
	public UnityEngine.Animation AnimateObjectCombo;
	public UnityEngine.Animation AnimateObjectGold;
	
	private GameSystemBase m_gameSystemBase;
	
	private string[] m_animateNamesScore;
	private string[] m_animateNamesCombo;
	private string[] m_animateNamesGold;
	
	private IgnoreScaleTimeAnimation m_animationScore = new IgnoreScaleTimeAnimation();
	private IgnoreScaleTimeAnimation m_animationCombo = new IgnoreScaleTimeAnimation();
	private IgnoreScaleTimeAnimation m_animationGold = new IgnoreScaleTimeAnimation();
	
	private void Awake()
	{
        // In the score name array, the last two clips serve gold zones 1 and 2, and index Length -
        // 3 is the last ordinary clip.
        IngameUtility.FindAnimNames(AnimateObjectScore, ref m_animateNamesScore);
        IngameUtility.FindAnimNames(AnimateObjectCombo, ref m_animateNamesCombo);
        IngameUtility.FindAnimNames(AnimateObjectGold, ref m_animateNamesGold);
	}

	public void Init(GameSystemBase _gameSystemBase)	
	{
		m_gameSystemBase = _gameSystemBase;
		gameObject.SetActive(false);
	}
	
	public void Play(Vector3 pos, float score, int goldzone)
	{
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
		
		m_animationScore.Stop();
		m_animationCombo.Stop();
		m_animationGold.Stop();
		GoCombo.SetActive(false);
		GoGold.SetActive(goldzone == 1 || goldzone == 2);
		
		// All animations are timed on real time so they keep playing while Time.timeScale is
		// slowed or zero.
		m_animationScore.Init(Time.realtimeSinceStartup);
		m_animationCombo.Init(Time.realtimeSinceStartup);
		m_animationGold.Init(Time.realtimeSinceStartup);
		// A combo starts at two hits, and the clip tier then rises every five combos. For example,
		// Combo 2 to 5 gives index 0, and Combo 6 gives (6 - 1) / 5 = 1.
		bool isCombo = 1 < m_gameSystemBase.Combo;
		if (GoGold.activeSelf)
		{
			PlayAnimGold(isCombo ? 1 : 0);
		}
		if (isCombo)
		{
			int index = (m_gameSystemBase.Combo - 1) / 5;
			PlayAnimScore(index, goldzone);
			PlayAnimCombo(index);
			LabelCombo.text = m_gameSystemBase.Combo.ToString();
			GoCombo.SetActive(true);
		}
		else
		{
			// Without a combo, max fever uses the last ordinary score clip and otherwise the
			// first. A gold zone overrides either choice in PlayAnimScore.
			PlayAnimScore(m_gameSystemBase.IsMaxFever ? (m_animateNamesScore.Length-3) : 0, goldzone);
		}
		LabelScore.text = String.Format("{0:n0}", score);
		// The world position is projected through the main camera and placed again at depth 0
		// through the 2D UI camera, so the popup sits over the hit.
		pos = IngameUtility.GetXY(IngameUtility.Convert3Dto2D(pos, m_gameSystemBase.MainCamera));
		transform.position = IngameUtility.Convert2Dto3D(pos, m_gameSystemBase.UiCamera2D, 0.0f);		
		// Advancing once here applies the clips just started in the same frame as Play rather than
		// at the next LateUpdate.
		m_animationScore.Update(Time.realtimeSinceStartup, Time.deltaTime, Time.timeScale);
		m_animationCombo.Update(Time.realtimeSinceStartup, Time.deltaTime, Time.timeScale);
		m_animationGold.Update(Time.realtimeSinceStartup, Time.deltaTime, Time.timeScale);
		// When the score clip ends, OnStop deactivates the popup until the next Play.
		m_animationScore.AddEvent_Stop(OnStop);

		
	}
	
	private void LateUpdate()
	{
		m_animationScore.Update(Time.realtimeSinceStartup, Time.deltaTime, Time.timeScale);
		m_animationCombo.Update(Time.realtimeSinceStartup, Time.deltaTime, Time.timeScale);
		m_animationGold.Update(Time.realtimeSinceStartup, Time.deltaTime, Time.timeScale);
	}
	
	private void PlayAnimScore(int _index, int goldzone)
	{
		// For example, with six score clips the tiers clamp to 0..3, gold zone 1 picks clip 5 and
		// gold zone 2 picks clip 4.
		_index = Mathf.Clamp(_index, 0, (m_animateNamesScore.Length - 3));
		if (goldzone == 1 || goldzone == 2)
		{
			_index = m_animateNamesScore.Length - goldzone;
		}
		m_animationScore.Play(AnimateObjectScore, m_animateNamesScore[_index], false);
	}
	
	private void PlayAnimCombo(int _index)
	{
		_index = Mathf.Clamp(_index, 0, m_animateNamesCombo.Length - 1);
		m_animationCombo.Play(AnimateObjectCombo, m_animateNamesCombo[_index], false);
	}
	
	private void PlayAnimGold(int _index)
	{
		_index = Mathf.Clamp(_index, 0, m_animateNamesGold.Length - 1);
		m_animationGold.Play(AnimateObjectGold, m_animateNamesGold[_index], false);
	}
	
	private void OnStop()
	{
		gameObject.SetActive(false);
	}

}
