/*
 * Rate-limits firing for ClayFire and plays the shot animation and particle. Pressed and Press
 * both compare game time with the last fire time plus their own delay, and they share
 * m_fLastFireTime, so reading either one when it returns true consumes the shot for both.
 */
using UnityEngine;

public class ClayGun : MonoBehaviourObject
{
    public float pressedDelay;
    public float pressDelay = 0.1f;

    public bool isPressGun;

    public string shotAnimation;
    public string feverShotAnimation;
    public ParticleSystem shotParticle;

    float m_fLastFireTime;

    public bool Pressed
    {
        get
        {
            bool result = false;

            if (ClayGameSystem.Instance.CurrentTime >= m_fLastFireTime + pressedDelay)
            {
                result = true;
                m_fLastFireTime = ClayGameSystem.Instance.CurrentTime;
            }
            return result;
        }
    }

    public bool Press
    {
        get
        {
            bool result = false;

            // A gun with isPressGun unset never fires through this path.
            if (isPressGun == false)
                return result;

            if (ClayGameSystem.Instance.CurrentTime >= m_fLastFireTime + pressDelay)
            {
                result = true;
                m_fLastFireTime = ClayGameSystem.Instance.CurrentTime;
            }

            return result;
        }
    }

    /// <summary>
    /// Starting the clock at the current time makes the first shot wait a full delay.
    /// </summary>
    public void Init()
    {
        m_fLastFireTime = ClayGameSystem.Instance.CurrentTime;
    }

    public void PlayShot(bool isFever, bool isMute)
    {
        // Fever selects the alternate animation; an empty animation name plays nothing, but the
        // particle still plays.
        string shot = isFever ? feverShotAnimation : shotAnimation;

        if (!string.IsNullOrEmpty(shot)) _animation.Play(shot);

        if (shotParticle != null) shotParticle.Play();
    }
}
