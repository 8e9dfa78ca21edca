/*
 * Holds the round countdown and the shot counter. UpdateTime subtracts scaled frame time each Play
 * frame and clamps at zero, so IsEndGame stays true until GameTime is set again.
 */
using UnityEngine;

public class SoccerRoundManager : MonoBehaviour
{
	private int m_playCount;
	private float m_gameTime;

	public int PlayCount
	{
		set { m_playCount = value;}
		get { return m_playCount; }
	}

	public float GameTime
	{
		set { m_gameTime = value; }
		get { return m_gameTime; }
	}

	public void Init()
	{
		m_playCount = 0;
	}

	public void UpdateTime()
	{
		m_gameTime -= Time.deltaTime * SoccerDefine.gameTimeVariation;
		if (m_gameTime <= 0)
		{
			m_gameTime = 0f;
		}
	}

	public bool IsEndGame()
	{
		return (m_gameTime <= 0);
	}
}
