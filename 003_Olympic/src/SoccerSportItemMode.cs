/*
 * Links a scoring object to the match logic and its effects: a trigger hit raises Collision and
 * plays the crash clip, and a physical hit stops any SoccerBall, raises Crash, plays the collision
 * clip and restarts the crash particles at the hitting object.
 */
using UnityEngine;

public class SoccerSportItemMode : MonoBehaviour
{
	public ParticleSystem ptcsCrash;
	public AudioClip collisionAudio;
	public AudioClip CrashAudio;

	public System.Action Collision;
	public System.Action Crash;

	/// <summary>
	/// Replaces the particle system set in the inspector, so later hits play this one.
	/// </summary>
	public void Init(ParticleSystem _ptcsCrash)
	{
		ptcsCrash = _ptcsCrash;
	}

	private void OnTriggerEnter(Collider other)
	{
		// With no Collision listener the trigger does nothing, not even the sound.
		if (Collision == null) return;

		Collision();
		
		// The clip is skipped while it is still playing, so repeated entries do not stack it.
		if(!AudioManager.Instance.IsPlaying(CrashAudio))
		{
			AudioManager.Instance.PlayAudioClip(CrashAudio);
		}
	}

	private void OnCollisionEnter(Collision collision)
	{
		SoccerBall _ball = collision.gameObject.GetComponent<SoccerBall>();
		if (_ball != null) _ball.StopFly();

		if (Crash != null)
		{
			Crash();
		}

		if (collisionAudio != null && !AudioManager.Instance.IsPlaying(collisionAudio))
		{
			AudioManager.Instance.PlayAudioClip(collisionAudio);
		}

		if (null != ptcsCrash)
		{
			if (!ptcsCrash.gameObject.activeSelf)
				ptcsCrash.gameObject.SetActive(true);

			ptcsCrash.transform.position = collision.transform.position;
			// Stop before Play restarts the burst from the start even if the last one is still
			// running.
			ptcsCrash.Stop();
			ptcsCrash.Play();
		}
	}
}
