/*
 * Shows a countdown number in every label, updating only when the value changes. For each new
 * value at or below timeAnimationPlayTime, 10 by default, it replays the animation.
 */
using UnityEngine;

public class BasketBallUITime : MonoBehaviour 
{
	public UILabel[] timeLabels;
	/// <summary>
	/// Starts at 0, so a first call with 0 activates the object but writes no text.
	/// </summary>
	int m_curTime = 0;

    public int timeAnimationPlayTime = 10;
	
	public void Play(int time)
	{
        if (!gameObject.activeSelf)
            gameObject.SetActive(true);

        if (m_curTime != time)
        {
            string text = time.ToString();
            foreach (var timeLabel in timeLabels)
                timeLabel.text = text;

            if (time <= timeAnimationPlayTime)
            {
                GetComponent<Animation>().Stop();
                GetComponent<Animation>().Play();
            }
            
            m_curTime = time;
        }
	}
}
