/*
 * Plays a sound when a collider tagged "ball" hits the ring. The ball's horizontal distance from
 * objectCenter, ignoring height, picks the out sound when it is above 0.6. Otherwise it picks the
 * in sound, which is not restarted while it is already playing.
 */
using UnityEngine;

public class BasketBallRing : MonoBehaviourObject
{
    public AudioClip audioCollisionInSound;
    public AudioClip audioCollisionOutSound;
	public Transform objectCenter;

	void OnCollisionEnter (Collision collision)
	{
		switch (collision.collider.tag) 
        {
		case "ball" :
			Vector3 centerPos = objectCenter.position;
			Vector3 ballPos = collision.transform.position;
			
			centerPos.y = 0;
			ballPos.y = 0;
		
			float radius = (ballPos - centerPos).magnitude;
			if(radius > 0.6f)
        	{
            	AudioManager.Instance.PlayAudioClip(audioCollisionOutSound);
        	}
			else if(false == AudioManager.Instance.IsPlaying(audioCollisionInSound))
			{
            	AudioManager.Instance.PlayAudioClip(audioCollisionInSound);
			}
			break;
		}
	}
}
