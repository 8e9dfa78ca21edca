/*
 * Restarts the named clip on this object's Animation, activating the object first, and plays the
 * optional audio clip through AudioManager.
 */
using UnityEngine;

public class ArcheryUIGoldzone : MonoBehaviour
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
