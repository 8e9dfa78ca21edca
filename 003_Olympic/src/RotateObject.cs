/*
 * Spins this object every frame about the chosen world or local axis, at angle times speed degrees
 * per second.
 */
using UnityEngine;

/// <summary>
/// 오브젝트 회전
/// </summary>
public class RotateObject : MonoBehaviour
{
	public enum Axis
	{
		X,
		Y,
		Z,
	}

	public bool isLocal = false;
	public Axis axis = Axis.Y;
	public float angle = 1.0f;
	public float speed = 1.0f;

	private void Update()
	{
		Space space = isLocal ? Space.Self : Space.World;
		switch (axis)
		{
		case Axis.X:
			// e.g. angle 90 and speed 2 turn the object 180 degrees per second.
			transform.Rotate(Vector3.right, Time.deltaTime * angle * speed, space);
			break;
		case Axis.Y:
			transform.Rotate(Vector3.up, Time.deltaTime * angle * speed, space);
			break;
		case Axis.Z:
			transform.Rotate(Vector3.forward, Time.deltaTime * angle * speed, space);
			break;
		}
	}
}
