/*
 * Mirrors the game system's fever level and gauge. There is one slider per fever level, and only
 * the current level's slider is active. The text and the count and glow animations are chosen by
 * the same level index. Update polls each frame and acts only when the level or the gauge differs
 * from the last value seen.
 */
using UnityEngine;

public class BasketBallUIFever : MonoBehaviour 
{
	public UISlider[] feverSliders;
	public UILabel[] feverTextLabels;
	public string[] feverTexts;

	public Animation feverCountAnimation;
	public string[] feverCountAnimations;
	public Animation feverCountGlowAnimation;
	public string[] feverCountGlowAnimations;

	float m_fLastFeverGauge;
	int m_iLastFever;
	// Use this for initialization
	void Awake ()
	{
		m_fLastFeverGauge = 0.0f;
		m_iLastFever = 0;
		for(int i = 0 ; i < feverSliders.Length; ++i)
		{
			feverSliders[i].gameObject.SetActive(false);
			feverSliders[i].value = 0.0f;
		}

		// Leaves level 0's slider visible, matching the starting m_iLastFever of 0.
		feverSliders[0].gameObject.SetActive(true);
		UpdateFeverText((int)BasketBallGameSystem.EFever.NORMAL);
	}

	// Update is called once per frame
	void Update () 
	{
		int iFever = BasketBallGameSystem.Instance.CurrentFever;
		float fFeverGauge = BasketBallGameSystem.Instance.FeverGauge;
		if(iFever != m_iLastFever)
		{
			UpdateFever(iFever);
		}

		if(fFeverGauge != m_fLastFeverGauge)
		{
			UpdateGauge();
		}
	}

	void UpdateFever(int fever)
	{
		// Update calls this only when the level changed, so the new slider is shown and the
		// previous level's slider hidden.
		feverSliders[fever].gameObject.SetActive(true);
		feverSliders[m_iLastFever].gameObject.SetActive(false);

		UpdateFeverText(fever);

		m_iLastFever = fever;
	}

	void UpdateFeverText(int fever)
	{
		for(int i = 0; i < feverTextLabels.Length; ++i)
		{
			feverTextLabels[i].text = feverTexts[fever];
		}

		feverCountAnimation.Stop();
		feverCountAnimation.Play(feverCountAnimations[fever]);

		feverCountGlowAnimation.Stop();
		feverCountGlowAnimation.Play(feverCountGlowAnimations[fever]);
	}

	void UpdateGauge()
	{
		float fFeverGauge = BasketBallGameSystem.Instance.FeverGauge;
		// Writes into the slider of the last shown level; because Update handles a level change
		// first, that is the current level.
		feverSliders[m_iLastFever].value = fFeverGauge;
		m_fLastFeverGauge = fFeverGauge;
	}
}
