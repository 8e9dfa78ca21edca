/*
 * Measures elapsed play time on TimeHelper.time against a limit: Play stamps a start, Pause stamps
 * the pause moment, and Resume shifts the start by the pause length TimeHelper.DurationTime
 * reports, so CurrentTime excludes pauses. After Stop, CurrentTime holds its last value until the
 * next Play; ClearTime zeroes everything, limit included.
 */
using UnityEngine;

public class LimitGameTimer
{
	bool m_isPlay = false;

	string m_limitTime = null;
	float m_fPlayStartTime = 0;
	float m_fPauseStartTime = 0;
	float m_fLastStopTime = 0;
	uint timekey = 0x58;
    
	public void SetLimitTime(float fLimitTime)
	{
		LimitTime = fLimitTime;
	}

	public void Play()
	{
		m_isPlay=true;
		m_fPlayStartTime= TimeHelper.time;
		m_fPauseStartTime = 0;
		m_fLastStopTime = 0;
	}
	public void Stop()
	{
		// Read before the flags are cleared, since afterwards CurrentTime returns m_fLastStopTime.
		m_fLastStopTime = this.CurrentTime;
		m_isPlay = false;
		m_fPlayStartTime = 0;
		m_fPauseStartTime = 0;
	}
	
	public void Pause()
	{
		if(IsPlaying == false || IsPause == true)
			return;
		
		m_fPauseStartTime= TimeHelper.time;
	}
	
	public void Resume()
	{
		if(IsPause == false)		
			return;
		m_fPlayStartTime += TimeHelper.DurationTime(m_fPauseStartTime);
		m_fPauseStartTime=0;
	}
	
	public void AddLimitTime(float time)
	{
		if(LimitTime > 0)
		{
			float limit = LimitTime;
			limit += time;
			LimitTime = limit;
		}
	}

	public void ClearTime()
	{
		m_isPlay = false;
		m_fPlayStartTime = 0;
		m_fPauseStartTime = 0;
		m_fLastStopTime = 0;
		LimitTime = 0;
	}
	
	public float CurrentTime
	{
		get
		{
			if(true == IsPause)
				return m_fPauseStartTime - m_fPlayStartTime;
			if(false == IsPlaying)
				return m_fLastStopTime;
				
			return Mathf.Max(TimeHelper.DurationTime(m_fPlayStartTime),0);
		}
	}
    
	/// <summary>
	/// The limit exists only as a string passed through Utility.XOR_EncryptDecrypt with timekey;
	/// each read reverses it and parses a number.
	/// </summary>
	public float LimitTime
	{
		get
		{
			return (float)System.Convert.ToDouble( Utility.XOR_EncryptDecrypt(m_limitTime, timekey));
		}
		private set
		{
			m_limitTime = Utility.XOR_EncryptDecrypt( System.Convert.ToString(value), timekey );
		}
	}
	
	public float RemainTime
	{
		get
		{
			return Mathf.Max( LimitTime - CurrentTime, 0);
		}
	}
	
	public bool IsPlaying
	{
		get
		{
			return m_isPlay;
		}
	}
	
	public bool IsPause
	{
		get
		{
			return IsPlaying && (m_fPauseStartTime > 0);
		}
	}
}
