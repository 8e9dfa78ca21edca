/*
 * Shared table constants and the MovePoint segment. Each segment maps a time window to a fraction
 * of the path plus a sine arc of height; IsOut decides when a ball has gone too far past its hit
 * time.
 */
using UnityEngine;

public class TableDefine
{
	public const float defaultBitTime = 1.0f;											// 기본공격시 하나의 비트를 맞춰야 하는 시간
	private const int _score_enc = 100;													// 받아들이는 횟수에 대한 값
	private const int _oneScore = 750;

	public const float ballOutTime = 0.3f;

	public class MovePoint									// 공이 움직이는 지점별 데이터
	{
		public float m_fStartTime;									// 계산 시작 시간
		public float m_fEndTime;									// 계산 마감 시간
		public float m_fStartPosition;								// 계산 위치 1
		public float m_fEndPosition;								// 계산 위치 2
		public float m_fMaxHeight;									// 최대 높이

		public MovePoint()											// 초기화
		{
			m_fStartTime = 0f;
			m_fEndTime = 0f;
			m_fStartPosition = 0f;
			m_fEndPosition = 0f;
			m_fMaxHeight = 0f;
		}

		public MovePoint(float startTime, float endTime, float startPosition, float endPosition, float maxHeight)
		{
			m_fStartTime = startTime;
			m_fEndTime = endTime;
			m_fStartPosition = startPosition;
			m_fEndPosition = endPosition;
			m_fMaxHeight = maxHeight;
		}

		public void GetPoint(float time, out float position, out float height)
		{
			// Segment-local time, 0 at the start time and 1 at the end time. A segment with equal
			// times divides by zero.
			float t = (time - m_fStartTime) / (m_fEndTime - m_fStartTime);

			position = (m_fEndPosition - m_fStartPosition) * t + m_fStartPosition;
			// The height is zero at both ends and peaks at t 0.5. With a max of 1.5, t 0.25 gives
			// about 1.06.
			height = m_fMaxHeight * Mathf.Sin(Mathf.PI * t);
		}

		public bool IsOverTime(float time)
		{
			// Strictly greater, so a frame landing exactly on the end time stays in this segment.
			return m_fEndTime < time;
		}

		public float Time01(float time)
		{
			return (time - m_fStartTime) / (m_fEndTime - m_fStartTime);
		}
	}

	public static float OneScore
	{
		get
		{
			return 650f;
		}
	}

	public static bool IsOut(float delayTime)
	{
		// With ballOutTime 0.3, a delay of 0.31 s is out and 0.3 s is not.
		return delayTime > ballOutTime;
	}
}
