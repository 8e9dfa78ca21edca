/*
 * Shows the time as a whole-second value and restarts the animation each time that second changes
 * while it is at or below timeAnimationPlayTime.
 */
using UnityEngine;

public class UIIngameTime : MonoBehaviour
{
    public UILabel[] timeLabels;

    private float m_fCurTime;
    private int m_iCurTime;

    public int  timeAnimationPlayTime = 10;

    public void Play(float time)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        if (m_fCurTime != time)
        {
            foreach (UILabel label in timeLabels)
            {
                label.text = GetTimeText(time);
            }

            int curTime = (int)time;
            // With the default of 10, going from 10.2 to 9.9 changes curTime to 9 and restarts the
            // animation, while going from 9.9 to 9.5 does not.
            if (m_iCurTime != curTime && curTime <= timeAnimationPlayTime)
            {
                GetComponent<Animation>().Stop();
                GetComponent<Animation>().Play();
            }

            m_fCurTime = time;
            m_iCurTime = curTime;
        }
    }

    private string GetTimeText(float time)
    {
        return string.Format("{0:0}", (int)time);
    }
}
