/*
 * Holds a multiplayer point total and win and loss counts as settable properties over private ints
 * that start at zero.
 */
using UnityEngine;

public class MultiPlayData {

    int m_Point;
    public int Point
    {
        get { return m_Point; }
        set { m_Point = value; }
    }
    int m_Win;
    public int Win
    {
        get { return m_Win; }
        set { m_Win = value; }
    }
    int m_Lose;
    public int Lose
    {
        get { return m_Lose; }
        set { m_Lose = value; }
    }

	public MultiPlayData()
	{
        
	}

	public void Clear()
	{
    
	}




	}
