/*
 * Turns a touch drag into a shot through a three-step state held in onUpdateDragState.
 * UpdateDragStart checks the touch, UpdateDragPlay converts the drag into a force, and
 * UpdateDragStop fires the ball on the next frame. After the ball's collision callback, a
 * coroutine moves the ball to m_pervBall and clears m_ball, which SoccerMainGame watches to spawn
 * the next ball through PlayCount. The shot position index picks the ball start, the camera setup
 * and the defender placement together.
 */
using UnityEngine;
using System;
using System.Collections;
using Olympic.Common;

using Random = UnityEngine.Random;

public class SoccerPlayer : MonoBehaviour
{
	public DragHelper2 dragHelper;
	public Transform[] ballStartPosition;
	public Transform[] cameraInformation;
	public Transform[] targetPosition;
	public SoccerGoalKeeper goalKeeper;
	public Transform goalCenter;

	public Action onActionShoot;

	SoccerBall m_ball;
	SoccerBall m_pervBall;

	float m_standbyShotTime = 0f;
	private bool m_isPick = false;
	private bool m_isLong = false;
	private int m_iCameraIndex = 0;
	private int m_iTargetIndex = 0;
	private Vector3 m_force;
	private float m_horizontal;
	private float m_vertical;
	public float ballpower = 10000;

	Action onUpdateDragState;
	Action<bool> onCollision;

	public SoccerBall CurrentBall
	{
		get { return m_ball; }
	}
	public SoccerBall PervBall
	{ 
		get { return m_pervBall; }
	}
	public int CameraIdx
	{ 
		get { return m_iCameraIndex; }
	}
	public Vector3 TargetPosition
	{
		get { return targetPosition[m_iTargetIndex].position; }
	}
	public bool IsKeeperDefenseSuccess
	{
		get { return goalKeeper.IsDefenseSuccess; }
	}
	#region Shot

	void Start () 
	{		
		onCollision = OnCollision;
		SoccerGameSystem.Instance.MaxIndex = ballStartPosition.Length - 1;
	}

	private void OnCollision(bool _isMiss)
	{
		StartCoroutine(CoDelayNextRound(_isMiss));
	}

	/// <summary>
	/// A miss clears the ball after one frame, and any other result waits nextRoundDelayTime first.
	/// Until then CurrentBall stays set and no new ball is spawned.
	/// </summary>
	private IEnumerator CoDelayNextRound(bool _isMiss)
	{
		if (_isMiss)
		{
			yield return null;
		}
		else
		{
			yield return new WaitForSeconds(SoccerDefine.nextRoundDelayTime);
		}

		m_pervBall = m_ball;
		m_ball = null;
	}

	public float temp = 0.9f;
	/// <summary>
	/// A drag starts only on a press with a ball present and no pick in progress, and the state
	/// delegate advances only while the game is playing.
	/// </summary>
	void Update () 
	{
		if (SoccerGameSystem.Instance.IsGameOver == false)
		{
			if (onUpdateDragState == null && InputHelper.IsPressed && m_isPick == false && m_ball != null)
				onUpdateDragState = UpdateDragStart;

			m_standbyShotTime += Time.deltaTime;

			if (onUpdateDragState != null && SoccerGameSystem.Instance.IsPlaying == true)
			{
				onUpdateDragState();
			}
		}
	}

	public void EndFever()
	{
		if (CurrentBall != null)
		{
			CurrentBall.Restoration();
		}
		// Without a current ball, the keeper is reset against the shot's start position.
		goalKeeper.Reset(SoccerGameSystem.Instance.IsMaxFever, m_ball != null ? m_ball._position : ballStartPosition[m_iCameraIndex].position);
		SoccerGameSystem.Instance.defenderManager.Reset();
	}

	public void ReStartInit()
	{
		m_iCameraIndex = SoccerLevelManager.Instance.GetShotPositionIndex();
		m_ball.Reset(ballStartPosition[m_iCameraIndex].position);
		goalKeeper.Reset(SoccerGameSystem.Instance.IsMaxFever, m_ball._position);

		// There may be fewer camera entries than start positions, so the index is clamped. With 5
		// start positions and 3 camera entries, index 4 uses entry 2.
		int iCamera = Mathf.Min(m_iCameraIndex, cameraInformation.Length - 1);
		SoccerGameSystem.Instance.aniCamera.Reset(m_ball, cameraInformation[iCamera]);

		SoccerGameSystem.Instance.SetDefenderManager(ballStartPosition[m_iCameraIndex]);
	}

	/// <summary>
	/// Unlike ReStartInit, this also installs the new ball, picks a target and cancels any drag in
	/// progress.
	/// </summary>
	public void PlayCount(SoccerBall ball, bool isFever)
	{
		if (ball == null)
		{
			return;
		}
		m_iCameraIndex = SoccerLevelManager.Instance.GetShotPositionIndex();
		m_ball = ball;
		m_standbyShotTime = 0f;

		m_iTargetIndex = Random.Range(0, targetPosition.Length - 1);

		m_ball.Reset(ballStartPosition[m_iCameraIndex].position);
		goalKeeper.Reset(isFever, m_ball._position);

		int iCamera = Mathf.Min(m_iCameraIndex, cameraInformation.Length - 1);
		SoccerGameSystem.Instance.aniCamera.Reset(m_ball, cameraInformation[iCamera]);

		SoccerGameSystem.Instance.SetDefenderManager(ballStartPosition[m_iCameraIndex]);
		m_isPick = false;
		onUpdateDragState = null;
		dragHelper.Stop();
		SoccerDragHelper.Instance.Clear();
	}

	/// <summary>
	/// Touches over a UIPlaySound on the GUI layer are ignored and retried next frame. Otherwise
	/// the pick is taken, and only a touch whose world ray starts below y 2.47 begins recording; a
	/// higher touch cancels.
	/// </summary>
	void UpdateDragStart()
	{
		int layer = 1 << LayerMask.NameToLayer("GUI");
		Ray ray = SoccerGameSystem.Instance.UiCamera.ScreenPointToRay(InputHelper.TouchPos);
		if (IngameUtility.RaycastAllComponent2D<UIPlaySound>(ray, 10000f, layer))
		{
			return;
		}

		m_isPick = true;
		ray = Camera.main.ScreenPointToRay(InputHelper.TouchPos);
		if (ray.origin.y < 2.47f)
		{
			dragHelper.Play(2.47f);
			dragHelper.AddPoint3D(ray.origin, SoccerGameSystem.Instance.CurrentTime);
			onUpdateDragState = UpdateDragPlay;
		}
		else
		{
			StopDrag();
		}
	}

	/// <summary>
	/// While pressed, this waits until the drag helper reports enough duration and the drag reaches
	/// 0.15. On release, a drag below 0.15 cancels and one at or above it shoots.
	/// </summary>
	void UpdateDragPlay()
	{
		float mag = dragHelper.GetNoTimeCheckMagnitude(0).magnitude;
		if (InputHelper.IsPress == false)
		{
			if (mag < 0.15f)
			{
				StopDrag();
				return;
			}
		}
		else
		{
			if (dragHelper.Duration)
			{
				if (mag < 0.15f)
				{
					return;
				}
			}
			else
			{
				return;
			}
		}
		
		// An upward screen drag becomes forward force, and a drag with no forward part cancels the
		// shot.
		m_force = dragHelper.GetVector(0);
		m_force.z = m_force.y;
		m_force.y = 0f;
		if (m_force.z <= 0f)
		{
			m_force = Vector3.zero;
			StopDrag();
			return;
		}

		Vector3 pTarget = goalCenter.position;
		Vector3 pSrc = ballStartPosition[m_iCameraIndex].position;
		pTarget.y = 0; pSrc.y = 0;

		float t = ballpower;
		// The forward drag sets the loft as r = clamp01(z * 4). A z of 0.1 gives r = 0.4 and a
		// pitch of 3 + 14 * 0.4 = 8.6 degrees, and a z of 0.25 or more gives the full 17. The side
		// angle is clamped to 20 degrees and scaled by temp, giving 18 at 0.9.
		float r = Mathf.Clamp01((m_force.z * 0.8f) / 0.2f);

		m_horizontal = Vector3.Angle(m_force.normalized, Vector3.forward) * Mathf.Sign(m_force.normalized.x);
		m_horizontal = Mathf.Clamp(m_horizontal, -20f, 20f) * temp;
		m_vertical = Mathf.Lerp(3f, 17f, Mathf.Lerp(0f, 1f, r));
		// Rotating forward about -right raises the shot by m_vertical, the yaw turns it sideways,
		// and ballpower sets its magnitude.
		m_force = Quaternion.AngleAxis(m_vertical, -Vector3.right) * Quaternion.AngleAxis(m_horizontal, Vector3.up) * Vector3.forward * t;

		// The shot is then turned to follow the main camera's yaw, adjusted by 6.6 through
		// IngameUtility.
		float fAngle = IngameUtility.getAngle(Camera.main.transform.rotation.eulerAngles.y);
		fAngle = IngameUtility.AddValue(fAngle, 6.6f);
		m_force = Quaternion.AngleAxis(fAngle, Vector3.up) * m_force;

		onUpdateDragState = UpdateDragStop;
	}

	/// <summary>
	/// Fires with the force computed on the previous frame. onCollision later clears the ball
	/// through CoDelayNextRound.
	/// </summary>
	void UpdateDragStop()
	{
		m_ball.Shot(m_force, this, onCollision, SoccerGameSystem.Instance.IsMaxFever);
		SoccerGameSystem.Instance.FeverShotBGAnimation();
		SoccerGameSystem.Instance.AniCamera.Shot();

		if (onActionShoot != null)
			onActionShoot();
		
		StopDrag();
	}

	void StopDrag()
	{
		onUpdateDragState = null;
		dragHelper.Stop();
		m_isPick = false;
	}
	#endregion
}
