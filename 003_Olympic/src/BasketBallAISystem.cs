/*
 * Singleton timing model for the opponent's scoring, polled on each play frame by
 * BasketBallGameSystem. IsShooting reports when a randomly delayed shot time arrives, and
 * IsAddScore then rolls against m_aiCapacity. Every 12 regular shots fill the chance gauge and
 * open a 5-second window with shots every 0.3 seconds at half the success chance. ShotCount and
 * ShotMaxCount track the player's goals and throws, which BasketBall and BasketBallGameSystem
 * raise.
 */
using UnityEngine;

public class BasketBallAISystem : AISystem
{
	private const float CHANCE_ACTIVE_TIME = 5f;
	private const int ADD_CHANCE_GAUGE = 1;
	private const int MAX_CHANCE_GAUGE = 12;
	
	private int m_chanceGauge;
	private bool m_isChance;
	private float m_chanceActiveTime;
	
	private float[] m_shootingTime = new float[2];
	private float m_shootingDelayTime;
	private bool m_isOverTime;
	
	private float m_chanceShootingTime;
	
	private int m_shotCount;
	private int m_shotMaxCount;
	
	#region Singleton
	private static BasketBallAISystem m_instance = null;
	#endregion
	public static new BasketBallAISystem Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new BasketBallAISystem ();
			}
			
			return m_instance;
		}
	}
	
	public bool IsChance { get { return m_isChance; } }
	/// <summary>
	/// Clamped ratio of goals to throws; for example, 3 goals from 4 throws gives 0.75.
	/// </summary>
	public float Capacity { get { return Mathf.Clamp01((float)m_shotCount / (float)m_shotMaxCount); } }
	public int ShotCount
	{
		get { return m_shotCount; }
		set { m_shotCount = value; }
	}
	public int ShotMaxCount
	{
		get { return m_shotMaxCount; }
		set { m_shotMaxCount = value; }
	}
	
	public override void Init (float _aiCapacity)
	{
		m_aiCapacity = _aiCapacity;
		SelectAILevel(ref m_aiCapacity);
		
		m_shootingTime[0] = 0.8f;
		m_shootingTime[1] = 1.0f;
		m_chanceShootingTime = 0.3f;

		m_shotCount = 0;
		m_shotMaxCount = 0;
	}

	public void NextGame()
	{
		m_isOverTime = false;
		m_isChance = false;
		m_chanceGauge = 0;
	}
	
	public void NextRound(bool _isOverTime)
	{
		m_shootingDelayTime = 0;
		
		m_isChance = false;
		m_chanceGauge = 0;

		m_isOverTime = _isOverTime;
	}
	
	public bool IsShooting()
	{
		// Zero means no shot is scheduled, so the first call schedules one 0.8 to 1.0 seconds
		// ahead and returns false.
		if(m_shootingDelayTime == 0)
		{
			m_shootingDelayTime = TimeHelper.realtimeSinceStartup + UnityEngine.Random.Range(m_shootingTime[0], m_shootingTime[1]);
		}
		else
		{
			if(m_shootingDelayTime <= TimeHelper.realtimeSinceStartup)
			{
				if(m_isChance)
				{
					if(m_chanceActiveTime <= TimeHelper.realtimeSinceStartup)
					{
						m_isChance = false;
						m_chanceGauge = 0;
						
						m_shootingDelayTime = TimeHelper.realtimeSinceStartup + UnityEngine.Random.Range(m_shootingTime[0], m_shootingTime[1]);
					}
					else
					{
						m_shootingDelayTime = TimeHelper.realtimeSinceStartup + m_chanceShootingTime;
					}
				}
				else
				{
					m_chanceGauge += ADD_CHANCE_GAUGE;
					
					// When the gauge fills, the schedule is not moved, so the next call fires
					// again at once and then switches to the 0.3-second chance rhythm.
					if(m_chanceGauge >= MAX_CHANCE_GAUGE)
					{
						m_isChance = true;
						m_chanceActiveTime = TimeHelper.realtimeSinceStartup + CHANCE_ACTIVE_TIME;
					}
					else
					{
						m_shootingDelayTime = TimeHelper.realtimeSinceStartup + UnityEngine.Random.Range(m_shootingTime[0], m_shootingTime[1]);
					}
				}

				// In overtime each shot lowers the success chance by 0.01, so ten shots lower it
				// by 0.1.
				if(m_isOverTime)
					m_aiCapacity -= 0.01f;

				return true;
			}
		}
		
		return false;
	}
	
	public bool IsAddScore()
	{
		if(m_isChance)
		{
			// During a chance window, a capacity of 0.8 succeeds 40 percent of the time.
			if(m_aiCapacity * 0.5f > UnityEngine.Random.value)
			{
				return true;
			}
		}
		else
		{
			if(m_aiCapacity > UnityEngine.Random.value)
				return true;
		}
		
		return false;
	}
}
