/*
 * Forwards fever start and finish calls to the first BasketBallHoopStand found under this object
 * in Awake, and does nothing if none was found.
 */
using UnityEngine;

public class BasketBallMapSelecter : MonoBehaviour 
{
	BasketBallHoopStand m_currentHoopStand;
	void Awake()
	{
		m_currentHoopStand = gameObject.GetComponentInChildren<BasketBallHoopStand>();
	}

	public void StartFeverEvent()
	{
		if(null != m_currentHoopStand)
			m_currentHoopStand.StartFeverEvent();
	}

	public void FinishFevetEvent()
	{
		if(null != m_currentHoopStand)
			m_currentHoopStand.FinishFeverEvent();
	}
}
