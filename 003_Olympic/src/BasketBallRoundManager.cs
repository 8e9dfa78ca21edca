/*
 * Tracks the round number and the time elapsed in the current round; UpdateTime, called by its
 * owner each frame, stops adding time once it passes BasketBallDefine.endgame_time.
 */
using UnityEngine;

public class BasketBallRoundManager : MonoBehaviour 
{
	int m_roundCount;
	public int RoundCount	{ get { return m_roundCount; } }

	float m_gameTime;
	public float GameTime	{ get { return m_gameTime; } }

	public bool IsEndGame	{ get { return m_gameTime > BasketBallDefine.endgame_time; } }


	public System.Action<int> onActionCount;
	
	public void RoundClear()
	{
		m_roundCount = 0;
		m_gameTime = 0;
	}

	public void UpdateTime()
	{
		if(!IsEndGame)
		{
			float curTime = m_gameTime;
			m_gameTime += Time.deltaTime;

			// Fires onActionCount only when the whole-second part changes, passing 15 minus the
			// new second; crossing 3.0 sends 12.
			if((int)curTime != (int)m_gameTime)
			{
				if(null != onActionCount)
					onActionCount(15 - (int)m_gameTime);
			}
		}
	}

	public void NextRound()
	{
		m_roundCount++;
		m_gameTime = 0;
	}
}
