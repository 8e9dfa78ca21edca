/*
 * Shows remaining time as text, an optional fill sprite and countdown audio, refreshing only when
 * the time changes.
 */
using UnityEngine;
using System;

public class UIIngamePlayTime : MonoBehaviourObject
{
    public UILabel labelTime = null;
    public UISprite spriteTime = null;
    public CountDownAudio countDownAudio = null;

    private float m_curRemainTime = 0f;
    public int timeAnimationPlayTime = 10;

    public void Play(float _limitTime, float _remainTime)
    {
        if (m_curRemainTime != _remainTime)
        {
            labelTime.text = String.Format("{0:0}", _remainTime);

            if (null != spriteTime)
            {
                // The fill is remaining time over the limit, clamped to 0..1, so 30 of 60 gives
                // 0.5; a limit of zero or less empties it.
                if (_limitTime > 0f)
                    spriteTime.fillAmount = Mathf.Max(0f, Mathf.Min(_remainTime / _limitTime, 1f));
                else
                    spriteTime.fillAmount = 0f;
            }

            // The audio gets the time truncated, so 4.9 passes 4 while the label shows "5".
            countDownAudio.UpdateTime((int)_remainTime);

            m_curRemainTime = _remainTime;
        }
    }
}
