/*
 * Shows a remaining play limit as a bar and a number. Each Play moves an eased value toward the
 * new limit by one frame, then refreshes the widgets if that eased value has moved.
 */
using UnityEngine;
using System;

public class UIIngamePlayLimit : MonoBehaviour 
{
    public UISlider sliderBar = null;
	public UILabel labelLimitCount = null;
    public UISprite spriteIconTime = null;
    private CountDownAudio m_countDownAudio = null;

    private float m_curRemainValue = 0f;

    private IngameUtility.LinearValue m_linear = new IngameUtility.LinearValue();
    private IngameUtility.UIEffectSprite<UISprite> m_iconTime = new IngameUtility.UIEffectSprite<UISprite>();

    void Awake()
    {
        m_countDownAudio = this.gameObject.GetComponent<CountDownAudio>();
        spriteIconTime.gameObject.SetActive(false);
    }

    public void Play(float _remainValue)
    {
        m_linear.Play(_remainValue, 1f, false);
        m_linear.Update(Time.deltaTime);

        m_iconTime.Update(Time.deltaTime);
        
		if (m_curRemainValue != m_linear.Value)
		{
			// The label shows the target value rounded, so 4.6 shows as "5", while the bar shows
			// the eased value in its 0-to-1 form.
			labelLimitCount.text = String.Format("{0:0}", _remainValue);
            sliderBar.value = m_linear.Value01;

            m_curRemainValue = m_linear.Value;
		}
    }
}
