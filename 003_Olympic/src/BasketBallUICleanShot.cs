/*
 * Shows the clean-shot bonus. It activates the object and writes "+" and the bonus into every
 * label, so 50 becomes "+50". It then plays the sound and restarts the animation and the particle
 * effect.
 */
using UnityEngine;

public class BasketBallUICleanShot : MonoBehaviour 
{
    public UILabel[] bonusLabels;
    public ParticleSystem particle;

    public AudioClip cleanShotAudioClip;

    public void Play(int bonusScore)
    {
        if (!gameObject.activeSelf)
            gameObject.SetActive(true);

        string text = GetBonusText(bonusScore);
        foreach (var label in bonusLabels)
            label.text = text;

        AudioManager.Instance.PlayAudioClip(cleanShotAudioClip);
        PlayAnimation();
    }

    string GetBonusText(int bonusScore)
    {
        return "+" + bonusScore.ToString();
    }

    void PlayAnimation()
    {
        // Stopping first makes a repeated clean shot restart the animation from the beginning.
        GetComponent<Animation>().Stop();
        GetComponent<Animation>().Play();
        particle.Play();
	}
}
