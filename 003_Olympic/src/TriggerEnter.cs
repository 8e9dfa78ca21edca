/*
 * Forwards each trigger entry to onCollider, passing this object's own collider first and the
 * entering collider second.
 */
using System;
using UnityEngine;

/// <summary>
/// 트리거에 충돌했을경우 시스템 연결
/// </summary>
public class TriggerEnter : MonoBehaviour
{
	private Collider m_collider = null;
	
	public Action<Collider, Collider> onCollider;
	
	private void Awake()
	{
		// The object's own collider is looked up once, in Awake.
		m_collider = GetComponent<Collider>();
	}
	
	private void OnTriggerEnter(Collider collider)
	{
		if (onCollider != null)
		{
			onCollider(m_collider, collider);
		}
	}
}
