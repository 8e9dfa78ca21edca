/*
 * Tracks the set number, the shot within the set, and whether the match is in regular sets or a
 * shoot-off. The shot count is incremented before each arrow, so a set ends on the fourth
 * increment in Round and on the second in ShootOff.
 */
using UnityEngine;

public class ArcheryRoundManager : MonoBehaviour 
{
	private int m_roundCount;
	private int m_shotCount;
	private ArcheryDefine.RoundState m_roundState;

	public int RoundCount { get { return m_roundCount; } }
	public int ShotCount { get { return m_shotCount; } }
	/// <summary>
	/// Zero-based arrow index across sets: round 2, shot 1 gives 6.
	/// </summary>
	public int TotalShotCount { get { return m_roundCount * 3  + m_shotCount - 1; } }
	public ArcheryDefine.RoundState State { get { return m_roundState; } }

	public bool IsNextRound
	{ 
		get 
		{ 
			switch(m_roundState)
			{
				case ArcheryDefine.RoundState.Round:
					return m_shotCount > 3;
					
				case ArcheryDefine.RoundState.ShootOff:
					return m_shotCount > 1;
			}
			return false;
		} 
	}


	public void Init()
	{
		m_shotCount = 0;
		m_roundCount = 0;
		m_roundState = ArcheryDefine.RoundState.Round;
	}

	public void NextCount()
	{
		m_shotCount++;
	}

	public void NextRound()
	{
		m_shotCount = 0;
		m_roundCount++;
	}

	/// <summary>
	/// After five sets, play switches to the shoot-off and the round count returns to zero. A
	/// shoot-off stays a shoot-off.
	/// </summary>
	public void SettingGameState()
	{
		if(m_roundCount == 5)
		{
			m_roundCount = 0;
			if(m_roundState == ArcheryDefine.RoundState.Round)
				m_roundState = ArcheryDefine.RoundState.ShootOff;
		}
	}
}
