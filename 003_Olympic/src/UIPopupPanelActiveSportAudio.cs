/*
 * Plays a clip chosen by sport and tournament round each time the object is enabled, after a
 * delay, and can stop that clip when the object is disabled. Settings picks the round and the
 * array index. OnEnable arms a time that Update fires once.
 */
using UnityEngine;

[RequireComponent(typeof(UIPopupPanel))]
public class UIPopupPanelActiveSportAudio : MonoBehaviour 
{
	public AudioClip[] audio3rd;
	public AudioClip[] audioFinal;
	public AudioClip[] audioSemiFinal;
    public float playRate = 1;

	public float playDelayTime;
	public bool isDisableStop = false;

	private float m_fAudioPlayTime;
	private bool m_isPlay = false;

	private CommonDefine.TournamentType m_tournament = CommonDefine.TournamentType.None; 
	private int m_sport;

	public void Settings(CommonDefine.TournamentType tournament, Olympic.Common.eSport sport)
	{
		m_tournament = tournament;
		// Turns the sport enum into a zero-based index into the clip arrays; a sport with value 1
		// uses element 0.
		m_sport = (int)sport - 1;
	}

	void OnEnable()
	{
		// Each enable re-arms playback, so the clip plays once per activation. PlayAudio reads
		// m_tournament only when the delay has passed, so Settings must run before then.
		m_fAudioPlayTime = TimeHelper.time + playDelayTime;
		m_isPlay = true;
	}

	void OnDisable()
	{
		if(isDisableStop && AudioManager.IsInstance())
		{
			// Only SemiFinal, Final and ConsolationFinal have clips. Any other round, including
			// the default None, neither plays nor stops anything.
			switch(m_tournament)
			{
			case CommonDefine.TournamentType.SemiFinal :
				AudioManager.Instance.StopAudioClip(audioSemiFinal[m_sport]);
				break;
			case CommonDefine.TournamentType.Final :
				AudioManager.Instance.StopAudioClip(audioFinal[m_sport]);
				break;
			case CommonDefine.TournamentType.ConsolationFinal :
				AudioManager.Instance.StopAudioClip(audio3rd[m_sport]);
				break;
			}
		}
	}

	void Update () 
	{
		if(m_isPlay && TimeHelper.time >= m_fAudioPlayTime)
		{
			PlayAudio();
			m_isPlay = false;
		}
	}

	private void PlayAudio()
	{
		switch(m_tournament)
		{
		case CommonDefine.TournamentType.SemiFinal :
			AudioManager.Instance.PlayAudioClip(audioSemiFinal[m_sport]);
			break;
		case CommonDefine.TournamentType.Final :
			AudioManager.Instance.PlayAudioClip(audioFinal[m_sport]);
			break;
		case CommonDefine.TournamentType.ConsolationFinal :
			AudioManager.Instance.PlayAudioClip(audio3rd[m_sport]);
			break;
		}
	}
}
