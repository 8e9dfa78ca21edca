/*
 * Shows a hit count: the child label gets the number and the attached animation restarts each
 * call.
 */
using UnityEngine;

public class SoccerUIHit : MonoBehaviour
{
	private UILabel m_labelHit;

	private void Awake()
	{
		m_labelHit = gameObject.GetComponentInChildren<UILabel>();
	}

	public void Play(int _hit)
	{
		if (!gameObject.activeSelf) gameObject.SetActive(true);

		m_labelHit.text = _hit.ToString();

		// Stopping first makes a new hit replay the animation from the beginning.
		GetComponent<Animation>().Stop();
		GetComponent<Animation>().Play();
	}
}
