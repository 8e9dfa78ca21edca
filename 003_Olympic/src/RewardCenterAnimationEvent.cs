/*
 * Two handlers with no parameters, for an animation to call, each playing its assigned clip
 * through AudioManager.Instance.
 */
using UnityEngine;

public class RewardCenterAnimationEvent : MonoBehaviour
{

    public AudioClip audioBoxOpen;
    public AudioClip audioItemShow;

    void OnBoxOpenEvent()
    {
        AudioManager.Instance.PlayAudioClip(audioBoxOpen);
    }

    void OnItemShowEvent()
    {
        AudioManager.Instance.PlayAudioClip(audioItemShow);
    }
}
