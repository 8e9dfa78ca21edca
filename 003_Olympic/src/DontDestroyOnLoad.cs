/*
 * Marks this component's object to survive scene loads, starting in Awake.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour 
{
	
	void Awake () 
	{
		Object.DontDestroyOnLoad (this);
	}
}
