/*
 * Records this object's position, rotation and local scale in Awake, and restores all three when
 * Reset is called.
 */
using UnityEngine;

/// <summary>
/// Transform 컨트롤
/// </summary>
public class TransformControl : MonoBehaviourObject
{
	private Vector3 m_awakePosition;
	private Quaternion m_awakeRotation;
	private Vector3 m_awakeScale;
	
	private void Awake()
	{
		m_awakePosition = _position;
		// Rotation is stored in world space and scale in local space.
		m_awakeRotation = _transform.rotation;
		m_awakeScale = _transform.localScale;
	}

	/// <summary>
	/// 리셋
	/// </summary>
	public void Reset()
	{
		_position = m_awakePosition;
		_transform.rotation = m_awakeRotation;
		_transform.localScale = m_awakeScale;
	}
}
