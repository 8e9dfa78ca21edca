/*
 * Forwards a DoEvent animation event to a named method on another script, invoking it with zero
 * delay.
 */
using UnityEngine;

public class AnimationEventListener : MonoBehaviour
{
	public MonoBehaviour	script;
	public string 			invokeFunction;
	
	void DoEvent()
	{
		if( script != null )
		{
			script.Invoke ( invokeFunction, 0.0f );
		}
	}
}
