using UnityEngine;

/// <summary>
/// The other part of BasketBallHoopStand: OnUpdate, which Start registers for the Play state. It
/// runs the scheduled hoop moves of m_vAnimationEvents on the game clock and keeps the hoop still
/// while a hold is on: the first 10 s after Start, and max fever, which StartFeverEvent parks at
/// rest until its time is over.
/// </summary>
public partial class BasketBallHoopStand
{
	// True while a hold kept the hoop from moving; the event it interrupted starts again after it.
	private bool m_isHold = false;

	private void OnUpdate()
	{
		float time = BasketBallGameSystem.Instance.CurrentTime;

		// The schedule follows the clock even during a hold, so the hoop resumes with the event
		// whose time has come.
		while (m_iAnimationEventIndex + 1 < m_vAnimationEvents.Count && m_vAnimationEvents[m_iAnimationEventIndex + 1].time <= time)
		{
			++m_iAnimationEventIndex;
		}

		if (m_isFever || time < m_fCustomAnimationEndTime)
		{
			m_isHold = true;
			return;
		}

		if (m_iCurrentEventIndex == m_iAnimationEventIndex && false == m_isHold)
		{
			return;
		}

		m_isHold = false;

		// OnCompleteHoopStand reads m_iCurrentEventIndex to pick the loop that follows the move.
		m_iCurrentEventIndex = m_iAnimationEventIndex;

		AnimEvent _event = m_vAnimationEvents[m_iCurrentEventIndex];
		SetITween(m_iCurrentEventIndex, _event);
		AudioManager.Instance.PlayAudioClip(_event.audioClip);
	}
}
