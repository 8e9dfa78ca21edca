/*
 * Reacts to anything that touches this collider. It plays a clip a limited number of times, ends a
 * SoccerBall's steering when set to StopControl, animates a net region, fires the goal-post
 * callback, and replays a crash particle at the other object's position.
 */
using UnityEngine;
using System;

public class SoccerCollisionSound : MonoBehaviour
{
    public enum Control
    {
        None = -1,
        StopControl = 0,
    }
    
    public AudioClip CollisionAudioClip;
    public Control m_objectName;
    public int maxPlaySoundCount;
    public SoccerNet soccerNet;
    public SoccerNet.NetRegion m_netRegion;
    public Action onPlayGoalPostAnimation;
    public bool NogoalCollisionCheck = true;
    public ParticleSystem ptcsCrash;
    private int m_playCount = 0;

    /// <summary>
    /// Resets the counter so the clip can play maxPlaySoundCount times again.
    /// </summary>
    public void Init()
    {
        m_playCount = 0;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (CollisionAudioClip != null && m_playCount < maxPlaySoundCount)
        {
            AudioManager.Instance.PlayAudioClip(CollisionAudioClip);
            ++m_playCount;
        }

        if (m_objectName == Control.StopControl)
        {
            SoccerBall soccerBall = collision.gameObject.GetComponent<SoccerBall>();
            if (soccerBall != null)
            {
                soccerBall.StopFly();
            }
        }

        if (soccerNet != null)
        {
            soccerNet.Play(m_netRegion);
        }

        if (onPlayGoalPostAnimation != null)
        {
            onPlayGoalPostAnimation();
        }

        if (null != ptcsCrash)
        {
            if (false == ptcsCrash.gameObject.activeSelf)
                ptcsCrash.gameObject.SetActive(true);
            ptcsCrash.transform.position = collision.transform.position;
            // Calling Stop before Play restarts the effect even if it is still running.
            ptcsCrash.Stop();
            ptcsCrash.Play();
        }
    }
}
