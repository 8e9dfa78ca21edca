/*
 * Relays OnServe and OnShot calls to one-shot callbacks, clearing each after it fires.
 */
using UnityEngine;

public class TableCharEvent : MonoBehaviour
{
	public System.Action onEventServe = null;
	public System.Action onEventShot = null;

	void OnServe()
	{
		if (null != onEventServe)
		{
			onEventServe();
			onEventServe = null;
		}
	}

	void OnShot()
	{
		if (null != onEventShot)
		{
			onEventShot();
			onEventShot = null;
		}
	}
}
