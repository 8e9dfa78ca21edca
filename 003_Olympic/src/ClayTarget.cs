using UnityEngine;

/// <summary>
/// A pooled clay pigeon ("ClayPigeon"). Play sends it along the curve through its start, raised
/// control point and end over DelayTime seconds; while it flies it is listed in
/// ClayGameSystem.TargetList, where ClayFire looks for it. Hit breaks it and scores; at the end of
/// the curve it is gone unhit.
/// </summary>
public class ClayTarget : MonoBehaviourObject
{
    public ClayDefine.TargetType targetType = ClayDefine.TargetType.ClayPigeon;

    /// <summary>
    /// Scales the tap radius ClayFire tests against this target.
    /// </summary>
    public float hitDistanceRatio = 1f;

    private Bezier3 m_curve = new Bezier3();
    private float m_flightTime;
    private bool m_isPlaying;

    public bool IsPlaying
    {
        get { return m_isPlaying; }
    }

    /// <summary>
    /// Seconds from start to end; set by the shooter right after Play.
    /// </summary>
    public float DelayTime
    {
        get;
        set;
    }

    /// <summary>
    /// Screen x of the target minus the tap's, set by ClayFire before Hit.
    /// </summary>
    public float HitDirection
    {
        get;
        set;
    }

    public void Play(Vector3 begin, Vector3 center, Vector3 end, int trajectory)
    {
        m_curve.Set(begin, center, end);
        m_flightTime = 0f;
        m_isPlaying = true;
        _position = begin;

        ClayGameSystem.Instance.AddTarget(this);
    }

    private void Update()
    {
        if (!m_isPlaying)
            return;

        m_flightTime += Time.deltaTime;
        float t = DelayTime > 0f ? m_flightTime / DelayTime : 1f;
        _position = m_curve.GetVec3(Mathf.Clamp01(t));

        if (t >= 1f)
        {
            Stop();
        }
    }

    /// <summary>
    /// Breaks the pigeon: the disc effect, a pigeon hit (which the rivals' hit rate counts) and
    /// its score.
    /// </summary>
    public void Hit()
    {
        if (!m_isPlaying)
            return;

        ClayMaingame.Instance.clayEffectManager.PlayDiscHit(_position);
        ClayGameSystem.Instance.HitPigeon();
        ClayGameSystem.Instance.AddPigeonScore();

        Stop();
    }

    private void Stop()
    {
        m_isPlaying = false;
        ClayGameSystem.Instance.RemoveTarget(this);
        IngameObjectPool.Recycle(gameObject);
    }
}
