/*
 * Holds a value clamped between zero and a limit; SetHP subtracts its argument before clamping.
 */
using UnityEngine;

/// <summary>
/// up to 0
/// </summary>
public class LimitGameHP 
{
	float m_fLimitHP = 0;
	float m_fCurrentHP = 0;

	public LimitGameHP()
	{
	}

	public void SetLimitHP(float hp)
	{
		m_fLimitHP = hp;
		m_fCurrentHP = 0;
	}

	public void SetHP(float hp , bool unlock = false)
	{
		m_fCurrentHP -= hp;
		if(unlock == true && m_fCurrentHP < 0){
			// With unlock, going below zero raises the limit by the overshoot: limit 100, current
			// 10, SetHP(30, true) leaves limit 120, current 0.
			m_fLimitHP -= m_fCurrentHP;
		}
		m_fCurrentHP = Mathf.Clamp(m_fCurrentHP,0 , m_fLimitHP);
	}

	public void AddLimitHP(float hp)
	{
		if(m_fLimitHP > 0)
			m_fLimitHP += hp;
	}

	public float CurrentHP
	{
		get
		{
			return m_fCurrentHP;
		}
	}


	public float LimitHP
	{
		get
		{
			return m_fLimitHP;
		}
	}

	public float RemainHP
	{
		get
		{
			return Mathf.Max(LimitHP-CurrentHP , 0.0f);
		}
	}
}
