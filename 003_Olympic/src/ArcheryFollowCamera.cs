using UnityEngine;
using System.Collections;

/// <summary>
/// Camera that rides behind the arrow from the release. An arrow stuck in the target is handed to
/// the result camera; after a miss, a ground hit or a fever-target hit the camera holds on the
/// arrow for a moment, then the arrow's result is played and the match goes on to the next arrow.
/// </summary>
public class ArcheryFollowCamera : MonoBehaviourObject
{
	public ArcheryResultCamera resultCamera;

	/// <summary>
	/// Camera place in the arrow's frame: behind the arrow and a little above it.
	/// </summary>
	public Vector3 followOffset = new Vector3(0f, 0.15f, -1.5f);

	/// <summary>
	/// How fast the camera closes on its place per second, per metre of target distance; a farther
	/// target means a faster arrow.
	/// </summary>
	public float followSpeedPerMetre = 0.25f;

	/// <summary>
	/// Seconds an arrow that did not stick in the target stays on screen.
	/// </summary>
	public float holdTime = 1f;

	private Camera m_camera;
	private ArcheryCamera m_standardCamera;
	private ArcheryArrow m_arrow;
	private float m_speed;
	private bool m_isFollow;

	void Awake()
	{
		m_camera = GetComponent<Camera>();
	}

	public void SetSpeed(int targetDistance)
	{
		m_speed = targetDistance * followSpeedPerMetre;
	}

	/// <summary>
	/// Takes over from the aiming camera at the release.
	/// </summary>
	public void StartObject(ArcheryCamera standardCamera, ArcheryArrow arrow)
	{
		m_standardCamera = standardCamera;
		m_arrow = arrow;

		if (m_standardCamera != null)
		{
			Camera standard = m_standardCamera.GetComponent<Camera>();
			_position = m_standardCamera._position;
			_rotation = m_standardCamera._rotation;
			if (m_camera != null && standard != null)
			{
				m_camera.fieldOfView = standard.fieldOfView;
				standard.enabled = false;
			}
		}

		if (m_camera != null)
		{
			m_camera.enabled = true;
		}

		m_isFollow = (m_arrow != null);
	}

	/// <summary>
	/// Before the next arrow: stops following and gives the view back to the aiming camera.
	/// </summary>
	public void StopObject()
	{
		StopCoroutine("CoHoldAndNext");
		m_isFollow = false;
		m_arrow = null;
		ShowStandardCamera();
	}

	void LateUpdate()
	{
		if (m_isFollow == false || m_arrow == null)
		{
			return;
		}

		Vector3 place = m_arrow._position + m_arrow._rotation * followOffset;
		float step = Mathf.Clamp01(Time.deltaTime * m_speed);
		_position = Vector3.Lerp(_position, place, step);
		_rotation = Quaternion.Slerp(_rotation, m_arrow._rotation, step);

		if (m_arrow.CurrentState == ArcheryArrow.State.STOP && m_arrow.ColliderType == 1)
		{
			// Stuck in the target: the result camera moves in, shows the score and advances.
			m_isFollow = false;
			if (resultCamera != null)
			{
				resultCamera.SetInformation(_position, _rotation, m_camera != null ? m_camera.fieldOfView : 35f, m_arrow._position);
				if (m_camera != null)
				{
					m_camera.enabled = false;
				}
				resultCamera.StartObject(m_standardCamera, m_arrow.ColliderType, true);
			}
			else
			{
				StartCoroutine("CoHoldAndNext");
			}
		}
		else if (m_arrow.CurrentState == ArcheryArrow.State.STOP || ArcheryGameSystem.Instance.IsMiss)
		{
			m_isFollow = false;
			// A fever-target hit scored as well; its score is shown before the result.
			if (m_arrow.CurrentState == ArcheryArrow.State.STOP && m_arrow.ColliderType == 2)
			{
				ArcheryGameSystem.Instance.PlayAddScore();
			}
			StartCoroutine("CoHoldAndNext");
		}
	}

	private IEnumerator CoHoldAndNext()
	{
		yield return new WaitForSeconds(holdTime);

		ShowStandardCamera();
		ArcheryGameSystem.Instance.PlayResultScore(NextCount);
	}

	private void NextCount()
	{
		ArcheryGameSystem.Instance.NextCount = true;
	}

	private void ShowStandardCamera()
	{
		if (m_camera != null)
		{
			m_camera.enabled = false;
		}

		if (m_standardCamera != null)
		{
			Camera standard = m_standardCamera.GetComponent<Camera>();
			if (standard != null)
			{
				standard.enabled = true;
			}
		}
	}
}
