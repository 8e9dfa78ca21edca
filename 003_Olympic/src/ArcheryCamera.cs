/*
 * Positions the archery camera and reports its aim point. SetUp turns it toward the target and
 * measures the target's depth. Move accumulates clamped offsets, which OnUpdateFollow eases toward
 * each fixed step before raycasting to refresh HitPoint. ZoomIn sets the field of view from t, and
 * ZoomOut lets OnUpdate ease it back to the value saved in DoInit.
 */
using UnityEngine;

public class ArcheryCamera : IngameCamera
{
	public Transform[] transformStartPosition;
	
	private Camera m_camera;
	private Vector3 m_savePoint = new Vector3();
	private Vector3 m_hitPoint = new Vector3();
	private Vector3 m_prevMove = new Vector3();
	private Vector3 m_nextMove = new Vector3();

	private float m_saveFov = 0.0f;
	private bool m_zoom = false;	
	private bool m_isSetting = false;
	private float m_distance = 0.0f;
	
	public Vector3 HitPoint
	{
		get { return m_hitPoint; }
	}

	void Awake()
	{
		m_savePoint = _position;
	}
	
	protected override void DoInit()
	{
		m_gameBase.AddEvent_FixedUpdate(GameBase.GameState.Play, OnUpdateFollow);
		m_gameBase.AddEvent_Update(GameBase.GameState.Play, OnUpdate);
		
		m_camera = GetComponent<Camera>();
		
		m_saveFov = m_camera.fov;

		m_hitPoint = Vector3.zero;
		// After this, m_savePoint is zero and offsets act as world positions.
		m_savePoint = Vector3.zero;
		m_prevMove = Vector3.zero;
		m_nextMove = Vector3.zero;
	}

	public void SetUp(ArcheryTarget _target)
	{
		if(_target == null)
			return;

		// Makes the next Reset skip repositioning, since SetUp has just done it.
		m_isSetting = true;
		
		Vector3 direction = (_target.targetPosition.position - m_savePoint).normalized;
		_rotation = Quaternion.LookRotation(direction, Vector3.up);
		
		// Depth used for HitPoint when the ray finds no target.
		m_distance = _target.targetPosition.position.z - _position.z;

		Vector3 movePosition = transformStartPosition[Random.Range(0, transformStartPosition.Length - 1)].position;
		m_prevMove = movePosition - m_savePoint;
		// Equal offsets make the camera jump rather than ease.
		m_nextMove = m_prevMove;
		OnUpdateFollow();
	}

	public void Reset()
	{
		if(m_isSetting == true)
		{
			m_isSetting = false;
		}
		else
		{
			Vector3 movePosition = transformStartPosition[Random.Range(0, transformStartPosition.Length - 1)].position;
			m_prevMove = movePosition - m_savePoint;
			m_nextMove = m_prevMove;
			OnUpdateFollow();
		}
	}
	
	private void OnUpdateFollow()
	{
		// Closes 20 times the fixed step of the gap, for example 40 percent per 0.02 s step.
		m_prevMove += (m_nextMove - m_prevMove) * ArcheryTimer.Instance.FixedDeltaTime * 20.0f;
		_position = m_savePoint + m_prevMove;
		m_hitPoint = _position + _rotation * Vector3.forward * m_distance;

		Ray ray = new Ray(_position, _rotation * Vector3.forward);
		RaycastHit[] hits = Physics.RaycastAll(ray, 1001.0f);
		
		// Takes the first soccer_target1 hit in array order, which RaycastAll does not sort.
		foreach(RaycastHit hitInfo in hits)
		{
			if(hitInfo.collider != null)
			{
				if(hitInfo.collider.CompareTag("soccer_target1") == false)
					continue;
				
				m_hitPoint = hitInfo.point;
				break;
			}
		}
	}

	private void OnUpdate()
	{	
		if(m_zoom == true)
		{
			GetComponent<Camera>().fov += (m_saveFov - GetComponent<Camera>().fov) * ArcheryTimer.Instance.DeltaTime * 30.0f;
			
			if(Mathf.Abs(m_saveFov - GetComponent<Camera>().fov) <= Mathf.Epsilon)
			{
				m_zoom = false;
			}
		}
	}

	/// <summary>
	/// x is clamped to plus or minus range and y to plus or minus 1. A y step that would leave the
	/// camera at height 0.5 or below is undone; for example, 0.6 plus -0.2 returns to 0.6.
	/// </summary>
	public void Move(Vector3 amount, float range)
	{
		m_nextMove += amount;

		if(Mathf.Abs(m_nextMove.x) >= range)
		{
			m_nextMove.x = range * Mathf.Sign(m_nextMove.x);
		}
		
		if(Mathf.Abs(m_nextMove.y) >= 1.0f)
		{
			m_nextMove.y = 1.0f * Mathf.Sign(m_nextMove.y);
		}
		
		if(m_savePoint.y + m_nextMove.y <= 0.5f)
		{
			m_nextMove.y -= amount.y;
		}
	}

	/// <summary>
	/// At max fever the target FOV is 10; otherwise it is 35. Also cancels a running zoom-out.
	/// </summary>
	public void ZoomIn(float t)
	{
		m_zoom = false;
		float target = ArcheryGameSystem.Instance.IsMaxFever == true ? 10 : 35;
		m_camera.fov = Mathf.Lerp(m_saveFov, target, t);
	}

	public void ZoomOut()
	{
		m_zoom = true;
	}

	public void Shot()
	{
		m_camera.fov = 35;
	}
}
