/*
 * Holds a score clamped between zero and a limit; SetLimitScore resets the score, SetScore
 * replaces it (150 with limit 100 stores 100), and RemainScore is the gap left. AddLimitScore
 * extends only a positive limit.
 */
using UnityEngine;

public class LimitGameScore 
{
	float m_fLimitScore = 0;
	float m_fCurrentScore = 0;

	public LimitGameScore()
	{
	}

	public void SetLimitScore(float score)
	{
		m_fLimitScore = score;
		m_fCurrentScore = 0;
	}

	public void SetScore(float score)
	{
		m_fCurrentScore = score;
		m_fCurrentScore = Mathf.Clamp(m_fCurrentScore,0 , m_fLimitScore);
	}

	public void AddLimitScore(float score)
	{
		if(m_fLimitScore > 0)
			m_fLimitScore += score;
	}

	public float CurrentScore
	{
		get
		{
			return m_fCurrentScore;
		}
	}


	public float LimitScore
	{
		get
		{
			return m_fLimitScore;
		}
	}

	public float RemainScore
	{
		get
		{
			return Mathf.Max(LimitScore-CurrentScore , 0);
		}
	}
}
