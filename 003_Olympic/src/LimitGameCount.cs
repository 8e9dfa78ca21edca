/*
 * Counts rounds against a limit: SetLimitCount resets the count, PlayRound increments it,
 * ClearRound jumps it to the limit, and RemainCount never drops below zero. AddLimitCount extends
 * only a positive limit.
 */
using UnityEngine;

public class LimitGameCount 
{
	int m_iLimitCount = 0;
	int m_iCurrentCount = 0;

	public LimitGameCount()
	{
	}

	public void SetLimitCount(int count)
	{
		m_iLimitCount = count;
		m_iCurrentCount = 0;
	}

	public void PlayRound()
	{
		m_iCurrentCount++;
	}

	public void ClearRound()
	{
		m_iCurrentCount = m_iLimitCount;
	}

	public void AddLimitCount(int count)
	{
		if(m_iLimitCount > 0)
			m_iLimitCount += count;
	}

	public int CurrentCount
	{
		get
		{
			return m_iCurrentCount;
		}
	}


	public int LimitCount
	{
		get
		{
			return m_iLimitCount;
		}
	}

	public int RemainCount
	{
		get
		{
			return Mathf.Max(LimitCount-CurrentCount, 0);
		}
	}
}
