/*
 * Controls a group of child coins that are shown together and hidden after a deadline. Awake
 * collects the coin components, and Start hides them. Play shows them, plays the Animation if one
 * is present, and records the end time. The owner must call UpdateTime with the current time for
 * the group to stop.
 */
using UnityEngine;
using System.Collections.Generic;

public class IngameItemCoins : MonoBehaviour 
{
	private bool m_isPlaying = false;
	private float m_fCoinEndTime;
	private List<IngameItemCoin> m_vCoins = new List<IngameItemCoin>();

	
	void Awake() 
	{
		// Without includeInactive, children that are inactive at Awake are not collected.
		IngameItemCoin[] ItemCoins = GetComponentsInChildren<IngameItemCoin>();
		
		foreach(IngameItemCoin item in ItemCoins)
		{
			m_vCoins.Add(item);
		}
	}
	void Start () 
	{
		Stop();
	}
	
	public void UpdateTime(float currentTime)
	{
		// The comparison is strict: with endTime 30, a currentTime of 30 keeps playing and 30.1
		// stops.
		if( m_isPlaying && m_fCoinEndTime < currentTime )
			Stop();
	}
	
	public void Play(float endTime)
	{
		foreach(IngameItemCoin item in m_vCoins)
			item.Play();
		
		if( null != GetComponent<Animation>() )
			GetComponent<Animation>().Play();
		
		m_fCoinEndTime = endTime;
		m_isPlaying = true;
	}
	public void Stop()
	{
		m_isPlaying = false;
		foreach(IngameItemCoin item in m_vCoins)
			item.Stop();
	}
	
	public bool is_play()
	{
		return m_isPlaying;	
	}
	public List<IngameItemCoin> get_coins()
	{
		return m_vCoins;
	}
}
