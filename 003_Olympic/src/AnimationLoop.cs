/*
 * Asks the attached Animation to play the named clip every LateUpdate while that component exists
 * and is enabled.
 */
using UnityEngine;

/// <summary>
/// Animation loop.
/// </summary>
public class AnimationLoop : MonoBehaviour
{
	public string animationName;
	
	void LateUpdate()
	{
		if (GetComponent<Animation>() != null && GetComponent<Animation>().enabled) 
		{
			GetComponent<Animation>().Play(animationName);
		}
	}
}
