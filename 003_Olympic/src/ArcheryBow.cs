/*
 * Animates the bow and carries the mounted arrow through reload, draw and release. Both animation
 * clips run at speed zero and are posed by setting their time. MountArrow places an arrow at the
 * reload point, and Holding moves it along a curve to the draw start. Drawing poses the Draw clip
 * and slides the arrow toward full draw, and Shooting passes it the final matrix and launches it.
 * Update eases the bow in from its intro position, turns it toward HitPoint, and adds breathing or
 * draw jitter.
 */
using UnityEngine;
using System;
using Olympic.Common;

public class ArcheryBow : MonoBehaviourObject
{
	public enum AnimType
	{
		Idle,
		Draw
	}

	public SkinnedMeshRenderer bowRenderer;
	public Transform introTransform;
	public Transform startTransform;
	public Transform reloadTransform;
	public Transform[] drawRange;
	
	private Bezier3 m_reloadCurve = new Bezier3();

	private ArcheryArrow m_arrow = null;
	private GameObject m_resource;
	private Vector3 m_hitPoint;
	private Vector3 m_localPosition;
	private AnimType m_currAnimType;

	private float m_length;
	private float m_benging;
	private float m_breathing;
	private float m_shakePower;
	private bool m_isIntro = false;
	private bool m_isReLoad = false;
	
	public Vector3 StartPosition
	{
		get { return startTransform.position; }
	}

	public Vector3 MinDrawRange
	{
		get { return drawRange[0].position; }
	}
	
	public Vector3 MaxDrawRange
	{
		get { return drawRange[1].position; }
	}

	public float Bending
	{
		get { return m_benging; }
	}

	public bool IsArrow
	{
		get { return m_arrow != null ? true : false; }
	}

	public bool IsReLoad
	{
		get { return m_isReLoad; }
	}

	public ArcheryArrow Arrow
	{
		get { return m_arrow; }
	}

	public Vector3 HitPoint
	{
		get { return m_hitPoint; }
		set { m_hitPoint = value; }
	}

	public float ShakePower
	{
		set { m_shakePower = value; }
	}
	
	void Awake()
	{
		m_resource = _transform.Find("BowResource").gameObject;

		getAnimation(AnimType.Idle).time = 0.0f;
		getAnimation(AnimType.Idle).speed = 0.0f;
		getAnimation(AnimType.Draw).time = 0.0f;
		getAnimation(AnimType.Draw).speed = 0.0f;

		// Draw clip length in seconds; Drawing measures bend on this scale.
		m_length = getAnimation(AnimType.Draw).length;
		// Plays Idle, so m_currAnimType is Idle afterwards.
		MountArrow(null);

		m_isIntro = true;
		m_breathing = 0.0f;
		// The scene position is the rest pose; the bow starts at the intro position and eases
		// back.
		m_localPosition = _localPosition;
		_localPosition = introTransform.localPosition;
	}

	void Start()
	{
		EquipDataAddLevelUp equip = EquipManager.Instance.m_listPlayerEqups.Find(x => x.SportKey.Equals(Olympic.Common.eSport.Archery));
		if (equip != null)
		{
			BaseCommon.BaseEquip value = TableManager.Instance.Equip.GetEquip (Olympic.Common.eSport.Archery, equip.Level);
			bowRenderer.material.mainTexture = AssetBundleManager.Instance.GetEquipmentMap (value.AssetID,"B");
		}
	}

	void Update()
	{
		if(m_isIntro == true)
		{
			m_breathing += Time.deltaTime;
			// Each frame closes 6 times deltaTime of the gap; after 1.2 s it snaps to rest.
			_localPosition += (m_localPosition - _localPosition) * Time.deltaTime * 6.0f;

			if(m_breathing > 1.2f)
			{
				m_breathing = 0.0f;
				_localPosition = m_localPosition;
				m_isIntro = false;
			}
		}
		else
		{
			Vector3 direction = (HitPoint - StartPosition).normalized;
			Quaternion quaternion = Quaternion.LookRotation(direction, Vector3.up);
			_rotation = Quaternion.Slerp(_rotation, quaternion, ArcheryTimer.Instance.DeltaTime * 10.0f);
			
			// Holds whatever getAnimation last received; Shooting leaves it at Draw until the next
			// Holding or MountArrow.
			if(m_currAnimType == AnimType.Idle)
			{
				m_breathing += ArcheryTimer.Instance.DeltaTime;

				if(m_breathing >= Mathf.PI * 2.0f)
				{
					m_breathing -= Mathf.PI * 2.0f;
				}

				// Bobs 0.01 on a sine with a period of about 6.28 s.
				_localPosition = m_localPosition + Vector3.up * Mathf.Sin(m_breathing) * 0.01f;
			}
			else
			{
				if(m_arrow != null)
				{
					// Jitter is in local x and y only, scaled by ShakePower.
					Vector3 shakePosition = UnityEngine.Random.insideUnitSphere;
					shakePosition.z = 0.0f;
					_localPosition = m_localPosition + shakePosition * ArcheryTimer.Instance.DeltaTime * 0.02f * m_shakePower;
				}
				else
				{
					_localPosition = m_localPosition;
				}
			}
		}
	}

	public void MountArrow(ArcheryArrow arrow)
	{
		m_benging = 0.0f;
		m_breathing = 0.0f;

		getAnimation(AnimType.Idle).time = 0.0f;
		m_resource.GetComponent<Animation>().Play(AnimType.Idle.ToString());

		m_arrow = arrow;

		if(m_arrow == null)
			return;
		
		m_arrow._position = reloadTransform.position;
		m_arrow._rotation = reloadTransform.rotation;
		m_isReLoad = true;
	}

	public void Holding()
	{
		getAnimation(AnimType.Idle).time = 0.0f;
		m_resource.GetComponent<Animation>().Play(AnimType.Idle.ToString());

		// The control point sits 85 percent along the gap, pushed the same length forward; bending
		// runs from 0 to 1 in 0.2 s.
		if(m_isReLoad == true)
		{
			Vector3 direction = drawRange[0].position - reloadTransform.position;
			Vector3 middle = reloadTransform.position + direction * 0.85f;
			middle += _rotation * Vector3.forward * direction.magnitude;
			
			m_reloadCurve.Set(reloadTransform.position, middle, drawRange[0].position);
			
			m_benging += Time.deltaTime * 5.0f;

			if(m_benging >= 1.0f)
			{
				m_benging = 1.0f;
				m_isReLoad = false;
			}

			if(m_arrow != null)
			{
				m_arrow.Holding(GetReloadMatrix());
			}
		}
		else
		{
			m_benging = 0.0f;
			m_arrow.Holding(GetArrowMatrix());
		}
	}

	/// <summary>
	/// bend is a time in the Draw clip, capped at the clip length; for example, 0.75 on a 1.5 s
	/// clip puts the arrow halfway. Returns true at full draw.
	/// </summary>
	public bool Drawing(float bend)
	{
		if(bend >= m_length)
		{
			bend = m_length;
		}
		
		m_benging = bend / m_length;
		
		getAnimation(AnimType.Draw).time = bend;
		m_resource.GetComponent<Animation>().Play(AnimType.Draw.ToString());

		if(m_arrow != null)
		{
			m_arrow.Holding(GetArrowMatrix());
		}
		
		return bend >= m_length ? true : false;
	}

	public void Shooting(Vector3 point, Vector2 windSpeed)
	{
		if(m_arrow != null)
		{
			m_benging = 0.0f;
			m_breathing = 0.0f;

			// Snaps the arrow to the current draw pose before launch; the released reference makes
			// IsArrow false.
			m_arrow.Holding(GetArrowMatrix());
			m_arrow.Shooting(point, windSpeed);
			m_arrow = null;
		}

		m_resource.GetComponent<Animation>().Play(AnimType.Idle.ToString());
	}

	public void StopObject()
	{
		m_arrow.HideObject();
		m_arrow = null;
		ArcheryGameSystem.Instance.NextCount = true;
	}

	/// <summary>
	/// Side effect: records type as the current animation type, which Update branches on.
	/// </summary>
	private AnimationState getAnimation(AnimType type)
	{
		m_currAnimType = type;
		return m_resource.GetComponent<Animation>()[type.ToString()];
	}

	public Matrix4x4 GetReloadMatrix()
	{
		Matrix4x4 matrix = Matrix4x4.identity;
		Vector3 position = m_reloadCurve.GetVec3(m_benging);
		Quaternion rotation = Quaternion.Slerp(reloadTransform.rotation, drawRange[0].rotation, m_benging);
		matrix.SetTRS(position, rotation, Vector3.one);

		return matrix;
	}

	public Matrix4x4 GetArrowMatrix()
	{
		Matrix4x4 matrix = Matrix4x4.identity;
		Vector3 position = Vector3.Lerp(drawRange[0].position, drawRange[1].position, m_benging);
		Quaternion rotation = Quaternion.Slerp(drawRange[0].rotation, drawRange[1].rotation, m_benging);
		matrix.SetTRS(position, rotation, Vector3.one);

		return matrix;
	}
}
