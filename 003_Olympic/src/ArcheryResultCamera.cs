/*
 * After a positive shot, eases this camera over 1.5 s from its set position to the midpoint
 * between that position and the arrow. It then resolves the score and hands control back to the
 * main camera, passing on whether play should advance.
 */
using UnityEngine;

public class ArcheryResultCamera : MonoBehaviourObject
{
	private bool m_isAction;
	private float m_time;

	private ArcheryCamera m_archeryCamera;
	private bool m_nextRound;

	private Vector3 m_arrowPosition;
	private Vector3 m_savePositin;

	private void Update()
	{
		if(m_isAction == true)
		{
			m_time += UnityEngine.Time.deltaTime;
			// Progress is time over 1.5 s, eased by easeOutCubic.
			float h = m_time / 1.5f;
			_position = Vector3.Lerp(m_savePositin, m_arrowPosition, IngameUtility.easeOutCubic(0, 1, h));
			
			if (m_time > 1.5f)
			{
				ArcheryGameSystem.Instance.PlayResultScore(NextCount);
				m_isAction = false;
			}
		}
	}

	public void SetInformation(Vector3 _pos, Quaternion _rot, float _fov, Vector3 _arrowPosition)
	{
		_position = _pos;
		_rotation = _rot;
		gameObject.GetComponent<Camera>().fov = _fov;

		// The target is the midpoint between camera and arrow; a camera at (0,0,0) and an arrow at
		// (0,0,10) give (0,0,5).
		m_arrowPosition = _arrowPosition + ( _pos - _arrowPosition ) * 0.5f;
		m_savePositin = _pos;
	}

	public void StartObject(ArcheryCamera _camera, int _collisionType, bool _nextRound)
	{
        //긍정평가 상태일때만 따로 진행.
		if (_nextRound && (_collisionType == 1))
		{
			//기본 피니쉬샷 점수 변경
			ArcheryGameSystem.Instance.PlayAddScore();

			m_archeryCamera = _camera;
			m_nextRound = _nextRound;
			gameObject.GetComponent<Camera>().enabled = true;
			m_isAction = true;
			m_time = 0f;
		}
		else
		{
			m_isAction = false;
		}
	}

	private void NextCount()
	{
		// Switches back to the main camera and raises NextCount so the main game can count the
		// next shot.
		gameObject.GetComponent<Camera>().enabled = false;
		if (m_archeryCamera != null)
			m_archeryCamera.GetComponent<Camera>().enabled = true;
		ArcheryGameSystem.Instance.NextCount = m_nextRound;
    }
}
