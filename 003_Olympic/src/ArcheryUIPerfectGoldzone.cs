/*
 * Replays the named clip from a stopped state on this object's Animation after making sure the
 * object is active, and plays the optional audio clip.
 */
using UnityEngine;

public class ArcheryUIPerfectGoldzone : MonoBehaviour
{
	public string feverAnimation;

    public AudioClip comboAudioClip;

	public void Play()
	{
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

		PlayAnimation();

        if (comboAudioClip != null)
        {
            AudioManager.Instance.PlayAudioClip(comboAudioClip);
        }
	}

	private void PlayAnimation()
	{
		this.GetComponent<UnityEngine.Animation>().Stop();
		this.GetComponent<UnityEngine.Animation>().Play(feverAnimation);
	}
}
