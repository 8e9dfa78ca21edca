/*
 * Switches fever-level audio when UpdateFever gets a level different from the last one. It stops
 * the tracked loop clip, plays that level's one-shot and looping clips, and on max fever adds one
 * clip picked at random. Stop silences every configured clip.
 */
using UnityEngine;

public class FeverAudio : MonoBehaviour 
{
	[System.Serializable]
	public class FeverAudioInfo
	{
		public AudioClip clip;
		public AudioClip loopClip;
	}

	public FeverAudioInfo[] feverAudioInfo;
	public AudioClip[] maxFeverAudioClips;

	AudioClip m_currentLoopAudioClip;

	/// <summary>
	/// -1 means no level yet, so the first call with any level starts playback.
	/// </summary>
	int m_fever = -1;

	// Use this for initialization
	void Start () 
	{
	}
	
	public void UpdateFever(int fever, bool isMaxFever)
	{
		if (fever != m_fever)
		{
			if (m_currentLoopAudioClip != null)
			{
				AudioManager.Instance.StopAudioClip(m_currentLoopAudioClip);
			}

			// fever indexes feverAudioInfo directly and must be a valid index into it.
			if (feverAudioInfo[fever].clip != null)
			{
				AudioManager.Instance.PlayAudioClip(feverAudioInfo[fever].clip, false, true);
			}

			if (feverAudioInfo[fever].loopClip != null)
			{
				AudioManager.Instance.PlayAudioClip(feverAudioInfo[fever].loopClip, true, true);

				m_currentLoopAudioClip = feverAudioInfo[fever].loopClip;
			}

			if (isMaxFever)
			{
				if (maxFeverAudioClips.Length > 0)
				{
					AudioManager.Instance.PlayAudioClip(maxFeverAudioClips[Random.Range(0, maxFeverAudioClips.Length)]);
				}
			}

			m_fever = fever;
		}
	}

	public void Stop()
	{
		foreach (FeverAudioInfo _feverAudioInfo in feverAudioInfo)
		{
			if (_feverAudioInfo.clip != null)
			{
				AudioManager.Instance.StopAudioClip(_feverAudioInfo.clip);
			}

			if (_feverAudioInfo.loopClip != null)
			{
				AudioManager.Instance.StopAudioClip(_feverAudioInfo.loopClip);
			}
		}
	}
}
