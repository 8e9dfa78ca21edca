/*
 * Plays one of several named animation states with an optional sound, activating the object first
 * so the animation can run.
 */
using UnityEngine;

public class UIIngameEffect : MonoBehaviour
{
    public AudioClip audioClip;
    public string[] animations;

    public void Play(int index = 0)
    {
        if (!this.gameObject.activeSelf)
            this.gameObject.SetActive(true);

        PlayAnimation(index);

        if (audioClip != null)
            AudioManager.Instance.PlayAudioClip(audioClip);
    }

    /// <summary>
    /// Same as Play(index), but the sound plays only when playAudio is true.
    /// </summary>
    public void Play(int index, bool playAudio)
    {
        if (!this.gameObject.activeSelf)
            this.gameObject.SetActive(true);

        PlayAnimation(index);

        if (audioClip != null && playAudio)
            AudioManager.Instance.PlayAudioClip(audioClip);
    }

    private void PlayAnimation(int index)
    {
        // Indexes are clamped, so with three names index 5 plays the third and -1 plays the first.
        index = Mathf.Clamp(index, 0, animations.Length - 1);
        GetComponent<Animation>().Stop();
        GetComponent<Animation>().Play(animations[index]);
    }
}
