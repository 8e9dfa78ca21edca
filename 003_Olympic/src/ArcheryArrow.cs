/*
 * Drives one pooled arrow through a shot. StartObject resets it, Holding pins its tail to a matrix
 * from the bow, and Shooting builds a curve from the current position to the aim point shifted by
 * wind. FixedUpdate then moves the arrow along that curve and raycasts each step. GetCollision
 * sorts hits by tag: target, fever-target and ground hits stop the arrow and start the trail fade
 * and shake in Update. Every collider hit restarts StopObject, which later hides the arrow and
 * returns it to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Olympic.Common;

public class ArcheryArrow : MonoBehaviourObject
{
	/// <summary>
	/// NONE is the value until the first Holding call; HOLD while on the bow, FLY along the curve,
	/// STOP after a stopping hit.
	/// </summary>
	public enum State
	{
		NONE = -1,
		HOLD,
		FLY,
		STOP
	}

	/// <summary>
	/// Values double as indexes into pivot: HEAD reads pivot[0], TAIL reads pivot[1].
	/// </summary>
	public enum PivotType
	{
		NONE = -1,
		HEAD,
		TAIL
	}

	public TrailRenderer trail;
	/// <summary>
	/// Index 0 plays on normal target hits and index 1 at max fever; neither plays unless the array
	/// has at least two entries.
	/// </summary>
	public ParticleSystem[] particle;
	public GameObject shadow;
	public GameObject shadow2;
	/// <summary>
	/// Index 0 is for a target hit whose Hit result is 0, index 1 for any other target result, and
	/// index 2 for every non-target hit.
	/// </summary>
	public AudioClip[] hitAudio;
	public Transform[] pivot;
	public Material[] trailMaterial;

	protected GameObject m_arrowWing;
	private Material m_arrowDefaultMaterial;
	private Renderer m_arrowWingRenderer;
	private Renderer m_trailRenderer;

	/// <summary>
	/// Starts at NONE so the first SetPivotArrow places the model without shifting the transform.
	/// </summary>
	private PivotType m_prevPivot = PivotType.NONE;
	private State m_state = State.NONE;
	private GameObject m_resource;
	private Transform m_parent;
	private Vector3 m_direction;
	private Vector3 m_prevPosition;
	private Vector3 m_prevDirection;
	private Quaternion m_initRotation;
	private Quaternion m_prevRotation;
	private Vector3 m_shadow2Offset;
	private Bezier3 m_bezier = new Bezier3();
	
	/// <summary>
	/// Curve parameter; it grows by 2.4 per second, so going from 0 to 1 takes about 0.42 s.
	/// </summary>
	private float m_timeStep = 0.0f;
	private float m_rollingAngle = 0.0f;
	private float m_rollingSpeed = 0.0f;
	private float m_trailAlpha = 0.0f;
	private float m_missTime = 0.0f;
	/// <summary>
	/// 1 target, 2 fever target, 3 ground, -1 hurdle or item. Values above 0 stop the arrow. Only
	/// StartObject resets it, so an untagged hit keeps the previous hit's value.
	/// </summary>
	private int m_colliderType = 0;

	private bool m_isAwake = false;
	private bool m_isStart = false;
	private float m_shakeIntenity = 0.0f;
	private float m_maxShakeIntenity = 60.0f;
	/// <summary>
	/// True while StopObject is pending, so StartObject and GetCollision can cancel it by name.
	/// </summary>
	private bool m_isCoroutine = false;
	private bool m_isCollision = false;
	private bool m_isAssetBundle = false;
	private Vector3 m_hitPoint = Vector3.zero;
	protected ArcheryEquipment m_archeryEquipment;
	
	public bool IsShow
	{
		get { return m_resource != null ? m_resource.activeSelf : false; }
	}

	public int PreviousPivot
	{
		get { return (int)m_prevPivot; }
	}

	public State CurrentState
	{
		get { return m_state; }
	}

	public Quaternion PrevRotation
	{
		get { return m_prevRotation; }
	}

	public bool EndLine
	{
		get { return m_timeStep >= 1.0f ? true : false; }
	}

	public bool MiddleLine
	{
		get { return m_timeStep >= 0.5f ? true : false; }
	}

	public bool IsCollision
	{
		get { return m_isCollision; }
	}

	public bool IsAssetBundle
	{
		get { return m_isAssetBundle; }
	}

	public int ColliderType
	{
		get { return m_colliderType; }
	}

	public Vector3 HitPoint
	{
		get { return m_hitPoint; }
	}

	/// <summary>
	/// Guarded because StartObject calls it directly on a pooled object before Unity may have.
	/// </summary>
	void Awake()
	{
		if (m_isAwake == false)
		{
			m_parent = _transform.parent;

			m_resource = _transform.Find("ArrowResource").gameObject;
			m_arrowWing = m_resource.transform.Find("arrow_wing").gameObject;
			m_arrowWingRenderer = m_arrowWing.GetComponent<Renderer>();
			m_trailRenderer = trail.GetComponent<Renderer>();
			
			// The wing's own material instance is kept as the default that StartObject restores,
			// so the render queue set next carries over.
			m_arrowDefaultMaterial = m_arrowWingRenderer.material;
			m_arrowWingRenderer.material.renderQueue = 3000;

			// Local offset of shadow2, later added to a world-space hit position.
			m_shadow2Offset = shadow2.transform.localPosition;
			
			m_resource.SetActive(false);
			shadow2.SetActive(false);
			shadow.SetActive(false);

			m_initRotation = m_resource.transform.localRotation;
			m_direction = Vector3.forward;

			// No shift happens here because the previous pivot is still NONE.
			SetPivotArrow(PivotType.TAIL);

			m_isAwake = true;
		}
	}

	void Start()
	{
		if (m_isStart == false)
		{
			OnInitEquipment();

			m_isStart = true;
		}
	}

	public void StartObject()
	{
		if (m_isAwake == false)
			Awake ();

		if(m_isStart == false)
			Start ();

		// Cancels the previous use's pending StopObject, which would otherwise hide and recycle
		// the arrow during this round.
		if(m_isCoroutine == true)
		{
			m_isCoroutine = false;

			StopCoroutine("StopObject");
		}

		m_isCollision = false;
		m_resource.SetActive(true);
		m_resource.transform.localRotation = m_initRotation;
		shadow.SetActive(true);
		shadow2.SetActive(false);
		trail.enabled = false;
		_transform.parent = m_parent;
		m_timeStep = 0.0f;
		trail.time = 0.5f;
		trail.endWidth = 0.02f;
		trail.startWidth = 0.2f;
		// The wing default carries the equipment texture if InitEquipment found one.
		m_trailRenderer.material = trailMaterial[0];
		m_arrowWingRenderer.material = m_arrowDefaultMaterial;
		m_colliderType = 0;
	}

	/// <summary>
	/// Called each frame the bow holds the arrow. The stored rotation seeds m_prevRotation, so
	/// flight starts turning from the held pose.
	/// </summary>
	public void Holding(Matrix4x4 matrix)
	{
		m_state = State.HOLD;
		SetPivotArrow(PivotType.TAIL);

		_position = matrix.GetColumn(3);
		// With the translation cleared, the product below is only the rotated forward axis.
		matrix.SetColumn(3, Vector3.zero);
		
		m_direction = matrix * Vector3.forward;
		m_direction.Normalize();

		m_prevRotation = Quaternion.LookRotation(m_direction, Vector3.up);
		_rotation = m_prevRotation;
	}

	/// <summary>
	/// force is the aim point: the curve ends there after wind is added to x and y, while the
	/// initial direction is taken before wind.
	/// </summary>
	public void Shooting(Vector3 force, Vector2 windSpeed)
	{
		m_state = State.FLY;
		// Leaving TAIL moves the transform forward along the held direction, so the tip becomes
		// the origin that the curve and raycasts track.
		SetPivotArrow(PivotType.HEAD);

		m_trailAlpha = 0.0f;
		m_missTime = 0.1f;

		trail.enabled = true;
		m_trailRenderer.material.SetColor("_Color", Color.white);

		m_prevPosition = _position;
		m_direction = (force - _position).normalized;
		m_prevDirection = m_direction;

		// Roll speed in radians per second, applied in FixedUpdate.
		m_rollingSpeed = Random.Range(5.0f, 15.0f);
		m_rollingAngle = 0.0f;
		
		force.x += windSpeed.x;
		force.y += windSpeed.y;

		// Midpoint of the straight line raised by 0.5; for example, (0,1,0) to (0,1,70) gives
		// (0,1.5,35).
		Vector3 middle = _position + (force - _position) * 0.5f + Vector3.up * 0.5f;

		m_bezier.Set(_position, middle, force);
	}

	IEnumerator StopObject()
	{
		// A type 1 target hit waits 2 s; every other hit waits 1 s.
		float delayTime = (m_colliderType == 1) ? 2.0f : 1.0f;
		m_isCoroutine = true;

		yield return new WaitForSeconds(delayTime);

		_transform.parent = m_parent;
		
		m_resource.SetActive(false);
		shadow.SetActive(false);
		shadow2.SetActive(false);
		trail.enabled = false;
		m_isCoroutine = false;

		gameObject.Recycle();
	}

	public void HideObject()
	{
		// Recycles at once and leaves any pending StopObject running.
		gameObject.Recycle();

		m_resource.SetActive(false);
		shadow.SetActive(false);
		shadow2.SetActive(false);
	}

	void FixedUpdate()
	{
		if(m_state == State.FLY)
		{
			m_timeStep += ArcheryTimer.Instance.FixedDeltaTime * 2.4f;

			_position = m_bezier.GetVec3(m_timeStep);
			// A stationary step normalizes to zero, so the previous direction is reused to keep
			// LookRotation valid.
			m_direction = (_position - m_prevPosition).normalized;

			if(m_direction.magnitude == 0.0f)
			{
				m_direction = m_prevDirection;
			}

			// Turns at most 90 degrees per second, so the arrow lags behind sharp bends in the
			// curve.
			_rotation = Quaternion.RotateTowards (m_prevRotation, Quaternion.LookRotation(m_direction, Vector3.up), 90.0f * ArcheryTimer.Instance.FixedDeltaTime);
			
			m_prevDirection = m_direction;
			m_prevRotation = _rotation;

			m_resource.transform.localRotation = Quaternion.AngleAxis(90.0f, Vector3.right);
			m_resource.transform.localRotation *= Quaternion.AngleAxis(m_rollingAngle * Mathf.Rad2Deg, Vector3.up);

			m_rollingAngle += ArcheryTimer.Instance.FixedDeltaTime * m_rollingSpeed;

			if(m_rollingAngle > Mathf.PI * 2.0f)
			{
				m_rollingAngle -= Mathf.PI * 2.0f;
			}
			
			float distance = Vector3.Distance(_position, m_prevPosition);

			// A zero-length ray finds nothing, so a stationary step still probes 0.01 ahead.
			if(distance == 0.0f)
			{
				distance = 0.01f;
			}

			// The ray covers exactly this step's segment.
			Ray ray = new Ray(m_prevPosition, m_direction);
			RaycastHit[] hits = Physics.RaycastAll (ray, distance);

			// Hits on the segment are processed nearest first until one of them stops the arrow.
			System.Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));
			for(int i = 0; i < hits.Length && m_state == State.FLY; ++i)
			{			
				GetCollision(hits[i]);
			}
			
			// Counts down only past the curve end while still flying; it is held at zero so OnMiss
			// fires once per shot.
			if(EndLine && m_missTime > 0.0f)
			{
				m_missTime -= ArcheryTimer.Instance.FixedDeltaTime;

				if(m_missTime <= 0.0f)
				{
					m_missTime = 0.0f;
					ArcheryGameSystem.Instance.IsMiss = true;
					ArcheryGameSystem.Instance.OnMiss();
				}
			}

			m_prevPosition = _position;
		}
	}

	void Update()
	{
		if(m_trailAlpha > 0.0f)
		{
			// Fades from 1 to 0 in 0.5 s after a stop.
			m_trailAlpha -= ArcheryTimer.Instance.DeltaTime * 2.0f;

			if(m_trailAlpha <= 0.0f)
			{
				m_trailAlpha = 0.0f;
			}

			m_trailRenderer.material.SetColor("_Color", new Color(1.0f, 1.0f, 1.0f, m_trailAlpha));
		}
		
		if(m_state == State.STOP && m_shakeIntenity > 0.0f)
		{
			// Proportional decay at about 2.8 per second; falling from 60 to Mathf.Epsilon takes
			// roughly 38 s.
			m_shakeIntenity -= m_shakeIntenity * ArcheryTimer.Instance.DeltaTime * 2.8f;

			// At full intensity the tilt about x is within about ±3 degrees, shrinking as
			// intensity falls, and it is applied on top of the impact rotation.
			Quaternion q = Quaternion.AngleAxis(6 * (Mathf.PerlinNoise(m_shakeIntenity, m_shakeIntenity) - 0.5f) * (m_shakeIntenity / m_maxShakeIntenity), Vector3.right);
			_rotation = m_prevRotation * q;

			if(m_shakeIntenity <= Mathf.Epsilon)
			{
				m_shakeIntenity = 0.0f;
				_rotation = m_prevRotation;
			}
		}
	}

	/// <summary>
	/// Reparents the model so the chosen pivot sits at the transform origin. It then shifts the
	/// transform along m_direction by the horizontal length of pivot[0]: backward when leaving
	/// HEAD, forward when leaving TAIL. For example, pivot[0] at (0.3, 5, 0.4) gives a shift of
	/// 0.5.
	/// </summary>
	void SetPivotArrow(PivotType current)
	{
		// Skipped when the pivot is unchanged, or before Awake has found the resource.
		if(m_prevPivot == current || m_resource == null)
			return;

		m_resource.transform.parent = _transform;
		m_resource.transform.localPosition = -pivot[((int)current)].localPosition;

		Vector3 hitpoint = pivot[0].localPosition;
		hitpoint.y = 0.0f;
		
		if(m_prevPivot == PivotType.HEAD)
		{
			_transform.position -= m_direction * hitpoint.magnitude;
		}
		else if(m_prevPivot == PivotType.TAIL)
		{
			_transform.position += m_direction * hitpoint.magnitude;
		}
		
		m_prevPivot = current;
	}
	
	void GetCollision(RaycastHit hitInfo)
	{
		if(hitInfo.collider != null)
		{	
			if(hitInfo.collider.CompareTag("soccer_target1") == true)
			{
				m_colliderType = 1;
			}
			else if(hitInfo.collider.CompareTag("soccer_target2") == true)
			{
				m_colliderType = 2;
			}
			else if(hitInfo.collider.CompareTag("bottom") == true)
			{
				m_colliderType = 3;
			}
			else if(hitInfo.collider.CompareTag("hurdle") == true)
			{
				m_colliderType = -1;
			}
			else if(hitInfo.collider.CompareTag("item") == true)
			{
				m_colliderType = -1;
				Transform parent = hitInfo.collider.transform.parent;
				// The ArcheryItemBox sits on the collider's parent, and it is hit only while
				// active.
				ArcheryItemBox item = parent.GetComponent<ArcheryItemBox>();

				if(item.gameObject.activeSelf == true)
				{
					item.Hit();
				}
			}
			else if(hitInfo.collider.CompareTag("item_coin") == true)
			{
				m_colliderType = -1;
				IngameItemCoin item = hitInfo.collider.gameObject.GetComponent<IngameItemCoin>();
				
				if(item.gameObject.activeSelf == true)
				{
					item.Hit();		
				}
			}

			// Only type 1, 2 and 3 stop the arrow, which ends FixedUpdate's hit loop.
			if(m_colliderType > 0)
			{
				m_state = State.STOP;
				m_trailAlpha = 1.0f;
				m_isCollision = true;
				m_shakeIntenity = m_maxShakeIntenity;
				_position = hitInfo.point;
				m_hitPoint = hitInfo.point;
			}

			if(m_colliderType == 1 || m_colliderType == 2)
			{
				// The hit shadow goes 0.1 off the surface along the normal and replaces the ground
				// shadow.
				shadow2.transform.position = m_shadow2Offset + (_position + hitInfo.normal * 0.1f);
				shadow2.SetActive(true);
				shadow.SetActive(false);

				if(particle.Length > 1)
				{
					if(ArcheryGameSystem.Instance.IsMaxFever == true)
					{
						particle[1].transform.position = hitInfo.point + hitInfo.normal * 0.1f;
						particle[1].Play();
					}
					else
					{
						particle[0].transform.position = hitInfo.point + hitInfo.normal * 0.1f;
						particle[0].Play();
					}
				}

				int result = 0;

				if(m_colliderType == 1)
				{
					ArcheryTarget target = hitInfo.collider.gameObject.GetComponent<ArcheryTarget>();
					if(target != null)
					{
						result = target.Hit(this);
					}
				}
				else if(m_colliderType == 2)
				{
					ArcheryFeverTarget target = hitInfo.collider.gameObject.GetComponent<ArcheryFeverTarget>();
					if(target != null)
					{
						result = target.Hit(this);
					}
				}

				if(result == 0)
				{
					AudioManager.Instance.PlayAudioClip(hitAudio[0]);
				}
				else
				{
					AudioManager.Instance.PlayAudioClip(hitAudio[1]);
				}
			}
			else
			{
				// Ground, hurdle, item and untagged hits all take this branch.
				AudioManager.Instance.PlayAudioClip(hitAudio[2]);
				ArcheryGameSystem.Instance.PlayMissAudio();
			}

			// Runs for every collider hit, including ones that do not stop the arrow, and restarts
			// the hide delay.
			if(m_isCoroutine == true)
			{
				StopCoroutine("StopObject");
			}
			StartCoroutine("StopObject");
		}
	}

	/// <summary>
	/// Called once from Start; subclasses can replace the equipment setup.
	/// </summary>
	protected virtual void OnInitEquipment()
	{
		InitEquipment();
	}

	void InitEquipment()
	{
		EquipDataAddLevelUp equip = EquipManager.Instance.m_listPlayerEqups.Find(x => x.SportKey.Equals(Olympic.Common.eSport.Archery));
		if (equip != null)
		{
			BaseCommon.BaseEquip value = TableManager.Instance.Equip.GetEquip (Olympic.Common.eSport.Archery, equip.Level);			
			m_arrowWingRenderer.material.mainTexture = AssetBundleManager.Instance.GetEquipmentMap (value.AssetID, string.Empty);
			// Keeps the equipped texture as the default that StartObject restores.
			m_arrowDefaultMaterial = m_arrowWingRenderer.material;
		}
	}
}
