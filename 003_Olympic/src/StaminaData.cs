/*
 * Tracks stamina that refills over time, using a stored count and one timestamp saved in
 * PlayerPrefs. Current stamina is the stored count plus one point for each full recovery period
 * since the timestamp, capped at the configured maximum. Spending stamina moves the timestamp
 * instead of lowering the stored count. The recovery time and the maximum are read from
 * TableManager's config table on every access.
 */
using UnityEngine;
using System;

public class ItemData
{

}


public class StaminaData {

	string m_lastDataTime;
	int m_stamina;
	const string key_cooltime = "KEY_STAMINA_DATA"; 

	public StaminaData() 
	{
		m_stamina = 0;
		// The saved timestamp lasts across restarts while m_stamina starts at 0, so after a
		// restart all stamina comes from elapsed time.
		if( PlayerPrefs.HasKey(key_cooltime) )
		{
			m_lastDataTime = PlayerPrefs.GetString(key_cooltime);
		}
		else
		{
			Reset();
		}
	}

	public float StaminaRecoveryTime
	{
		get
		{
			// 초단위
			return TableManager.Instance.GameConfig.GetStaminaRecoveryTime();
		}
	}

	public float StaminaRemainTime
	{
		get
		{
			int time = (int)StaminaRecoveryTime;
			// Seconds until the next point: with 300 s recovery and 750 s elapsed, 750 % 300 =
			// 150, so 150 s remain.
			return time - StaminaTimer%time;
		}
	}

	public float StaminaTimer
	{
		get
		{
			// 초단위
			if( string.IsNullOrEmpty(m_lastDataTime) == true )
				return 0f;

			// Parsed with the current culture, matching how it was written by ToString; a value
			// that no longer parses counts as no time passed.
			DateTime time;
			if( DateTime.TryParse(m_lastDataTime, out time) == false )
				return 0f;
			TimeSpan ts = DateTime.Now - time;

			if(ts.TotalSeconds >=0)
				return (float)ts.TotalSeconds;
			
			return 0f;
		}
	}

	public bool IsMaxStamina
	{
		get
		{
			// Compares the stored count only, not the time-recovered CurrentStamina.
			return m_stamina >= MaxStamina;
		}
	}

	public bool IsStamina
	{
		get
		{
			return CurrentStamina > 0 ? true : false;
		}
	}

	public int MaxStamina
	{
		get
		{
			return TableManager.Instance.GameConfig.GetStaminaMax();
		}
	}

	public int CurrentStamina
	{
		get
		{
			if(IsMaxStamina == false)
			{
				int time = (int)StaminaRecoveryTime;
				int count = 0;

				if(time != 0)
					count = (int)(StaminaTimer / time);

				return Mathf.Min(m_stamina+count, MaxStamina);
			}

			return m_stamina;
		}

		set 
		{
			m_stamina = value;
		}
	}

	public void Calc( int stamina)
	{
		// Only a target below CurrentStamina changes anything; an equal or higher value returns
		// without effect.
		int nSubNum = stamina - CurrentStamina;
		if( nSubNum < 0 )
		{
			float fTimer = StaminaTimer;
			if( IsMaxStamina == false )
				fTimer = Mathf.Min(fTimer, (MaxStamina - m_stamina) * StaminaRecoveryTime);
			float fDiff = fTimer - (Mathf.Abs((float)nSubNum) * StaminaRecoveryTime);
			// Example: m_stamina 0, max 5, 300 s recovery, 750 s elapsed; Calc(1) gives fDiff 450,
			// so the clock restarts 450 s back and leaves 1 point plus 150 s of progress.
			m_lastDataTime = DateTime.Now.AddSeconds(-fDiff).ToString();
			PlayerPrefs.SetString(key_cooltime, m_lastDataTime );
		}
	}

	public void SetRemainTime( int remainTime )
	{		
		// With 300 s recovery and remainTime 100, the timestamp moves 200 s into the past, so
		// StaminaRemainTime returns 100.
		remainTime = remainTime - (int)StaminaRecoveryTime;
		m_lastDataTime = DateTime.Now.AddSeconds(remainTime).ToString();
		PlayerPrefs.SetString(key_cooltime, m_lastDataTime );
	}

	public void Reset()
	{
		m_lastDataTime = DateTime.Now.ToString();
		PlayerPrefs.SetString( key_cooltime, m_lastDataTime);
	}

}
