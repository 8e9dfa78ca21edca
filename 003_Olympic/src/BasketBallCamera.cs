/*
 * Camera that stores its start position at init. On Move it slides along x by movePosition and
 * then back to that base, keeping IsMove true meanwhile. Play starts a small vertical shake around
 * the local pose captured at init, and DoUpdatePlay applies that shake each frame.
 */
using UnityEngine;
using System.Collections;
using static IngameUtility;

public class BasketBallCamera : IngameCamera
{
	public float movePosition;
	private Vector3 basePosition;

	private bool m_isMove;
	public bool IsMove { get { return m_isMove; } }
	
	private Shaking m_shake = new Shaking();
	
	protected override void DoInit()
	{
		basePosition = _position;

		m_shake.SetBasePosition(transform.localPosition);
		m_shake.SetBaseRotation(transform.localRotation);	
	}
	
	protected void DoUpdatePlay()
	{
		m_shake.Update(Time.deltaTime);
		
		transform.localPosition = m_shake.GetPosition(1f);
		transform.localRotation = m_shake.GetRotation(1f, Vector3.forward);
	}
	
	public void Play()
	{
		m_shake.Play(Vector3.up * 0.125f, 10, 1, true);
	}
	
	public void Move(float _delayTime = 0f)
	{
		// The sign is flipped at random on the stored field, so the magnitude of the move stays
		// fixed across calls.
		movePosition = movePosition * ((Random.value > 0.5f) ? 1f : -1f);
		
		StartCoroutine
		(
			CoMove(0f)
		);
	}
	
	IEnumerator CoMove(float _delayTime)
	{
		m_isMove = true;
		
		Vector3 nowPosition = _position;
		Vector3 targetPosition = _position;
		targetPosition.x += movePosition;
		
		float time = 0;
		
		while(time < 1)
		{
            // Each leg lasts 1 / MoveSpeed seconds, for example 0.5 s at speed 2; Vector3.Lerp
            // clamps the last frame's overshoot of time to 1.
            time += Time.deltaTime * BasketBallLevelManager.Instance.MoveSpeed;
			_position = Vector3.Lerp(nowPosition, targetPosition, time);
			
			yield return null;
		}
		
		yield return new WaitForSeconds(_delayTime);
		
		nowPosition = _position;
		targetPosition = basePosition;
		
		time = 0;
		
		while(time < 1)
		{
            time += Time.deltaTime * BasketBallLevelManager.Instance.MoveSpeed;
			_position = Vector3.Lerp(nowPosition, basePosition, time);
			
			yield return null;
		}
		
		m_isMove = false;
	}
}
