/*
 * Shows a remaining count as three digit labels, dimming the leading zeros.
 */
using UnityEngine;

public class UIIngamePlayCount : MonoBehaviourObject 
{
	public UILabel labelCount100 = null;
	public UILabel labelCount10 = null;
	public UILabel labelCount1 = null;

    private int m_curCount = 0;

	public void Play(int _remainCount)
	{
		// Labels refresh only when the count changes; since m_curCount starts at 0, a first call
		// with 0 leaves them untouched.
		if (m_curCount != _remainCount)
		{
			int count_100 = _remainCount / 100;
			int count_10  = (_remainCount / 10) % 10;
			int count_1   = _remainCount % 10;

			// For 7 the digits read 0, 0, 7, with the first two at 0.1 alpha; for 0 all three are
			// dimmed.
			labelCount100.alpha = (_remainCount > 99) ? 1.0f : 0.1f;
			
			labelCount10.alpha = (_remainCount > 9) ? 1.0f : 0.1f;
			
			labelCount1.alpha = (_remainCount > 0) ? 1.0f : 0.1f;

			labelCount100.text = count_100.ToString();
			labelCount10.text = count_10.ToString();
			labelCount1.text = count_1.ToString();

            m_curCount = _remainCount;
		}
	}
}
