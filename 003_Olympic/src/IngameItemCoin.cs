/*
 * Handles a coin pickup: a trigger contact with an object tagged "ball" calls Hit, which adds a
 * coin through gameSystemInstance and hides the object. Subclasses hook in through DoTriggerEnter,
 * DoUpdate and the virtual Play, Stop and Hit.
 */
using UnityEngine;

public class IngameItemCoin : MonoBehaviourObject
{
	public GameSystemBase gameSystemInstance = null;
	
	public bool isTriggerHit = true;
	
	void OnTriggerEnter(Collider other) 
	{
		if( isTriggerHit && other.CompareTag("ball") )
		{
			Hit();
		}
		
		// This runs for every trigger contact, whether or not the other collider is a ball.
		DoTriggerEnter(other);
	}

	protected virtual void DoTriggerEnter(Collider other)
	{
	}

	void Update()
	{
		DoUpdate();
	}	
	protected virtual void DoUpdate()
	{
	}	
	
	public virtual void Play()
	{
		_gameObject.SetActive(true);
	}
	
	public virtual void Stop()
	{
		_gameObject.SetActive(false);
	}
	
	
	// destroy and give coin
	public virtual void Hit()
	{
		gameSystemInstance.AddCoin();
		Stop();
	}

}
