/*
 * Plays countdown clips once per new second value given to UpdateTime; repeated values stay
 * silent.
 */
using UnityEngine;

public class CountDownAudio : MonoBehaviour 
{
	[System.Serializable]
	public class TimeAudioInfo
	{
		public AudioClip oneSecondClip;
		public int minimumPlayTime;
	}

	public AudioClip oneSecondClip;
	public TimeAudioInfo[] timeAudioInfos;
	public int minimumPlayTime = 10;

	int m_curTime;

	public void UpdateTime(int time)
	{
		if (m_curTime != time)
		{
			// minimum time play first.
			if (time <= minimumPlayTime)
			{
				AudioManager.Instance.PlayAudioClip(oneSecondClip);
			}

			// Only the first entry in array order whose threshold is at or above time plays; e.g.
			// thresholds 5 then 10 with time 3 play only the clip for 5.
			foreach (TimeAudioInfo _timeAudioInfo in timeAudioInfos)
			{
				if (time <= _timeAudioInfo.minimumPlayTime)
				{
					AudioManager.Instance.PlayAudioClip(_timeAudioInfo.oneSecondClip);
					break;
				}
			}

			m_curTime = time;
		}
	}
}
