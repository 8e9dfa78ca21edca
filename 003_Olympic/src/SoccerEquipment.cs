/*
 * Holds a ball's kick effects: KickShootAudioPlay plays every clip in KickShootAudioClip through
 * AudioManager, and KickParticlePlay plays the kick particle when one is assigned.
 */
using UnityEngine;

public class SoccerEquipment : MonoBehaviour
{
    public AudioClip[] KickShootAudioClip;
    public ParticleSystem KickParticle;
    public bool isRouteTarget;

    public bool IsRouteTarget
    {
        get { return isRouteTarget; }
    }


    public void KickAudioPlay()
    {
    }

    public void BallFlyAudioPlay()
    {
    }

    public void KickShootAudioPlay()
    {
        for (int i = 0; i < KickShootAudioClip.Length; i++)
        {
            AudioManager.Instance.PlayAudioClip(KickShootAudioClip[i]);
        }
    }

    public void KickParticlePlay()
    {
        if (KickParticle != null)
        {
            KickParticle.Play();
        }
    }
}
