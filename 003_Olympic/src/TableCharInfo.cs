/*
 * Exposes a character's animation and hand position, and relays OnServe and OnShot calls to
 * callbacks. Each callback fires once and is cleared, so it must be set again before the next
 * event.
 */
using UnityEngine;

public class TableCharInfo : MonoBehaviour
{
	public Animation animationChar = null;
	public Transform transformHand = null;			// 캐릭터 손

	public System.Action	onEventServe = null;
	public System.Action	onEventShot = null;

	/// <summary>
	/// World position of the hand transform; transformHand must be assigned.
	/// </summary>
	public Vector3			HandPosition { get { return transformHand.position; } }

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
