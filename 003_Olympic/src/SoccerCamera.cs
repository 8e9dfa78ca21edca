/*
 * Moves the game camera after a shot and plays the end-of-match slow motion. Reset ties the camera
 * to a ball and puts it at a given pose. Shot records the camera's offset from a derived ball
 * point and starts following, and Update then eases the camera toward that point plus the offset.
 * PlayFinish lets only one CoFinish run at a time; it slows time and narrows the view, then
 * restores both.
 */
using UnityEngine;
using System.Collections;

public class SoccerCamera : IngameCamera
{
    /// <summary>
    /// Total forward travel the followed point can make; m_zDistanceLeft counts down from this
    /// value.
    /// </summary>
    private const float zFullDistance = 120f;
    public Vector3 PrintCameraPosition;
    public Vector3 PrintCameraRotation;
    private float m_zShrinkTime;
    private bool m_isFollwBall;
    private float m_zDistanceLeft = zFullDistance;
    private Vector3 m_lastPosition;
    private Vector3 m_cameraVector;
    private bool m_isFinish;

    private SoccerBall m_ball;

    /// <summary>
    /// This getter has side effects. Its x follows a third of the ball's x, and its y follows the
    /// ball only while it rises; on a rise it records the position and lifts the offset by 0.3 per
    /// second. Its z comes from the shrinking distance, not from the ball.
    /// </summary>
    private Vector3 ballPosition
    {
        get
        {
            Vector3 position = m_ball._position;
            position.x *= 0.33f;
            float delta = position.y - m_lastPosition.y;
            if (delta < 0f)
            {
                position.y = m_lastPosition.y;
            }
            else
            {
                m_lastPosition = position;
                m_cameraVector.y += Time.deltaTime * 0.3f;
            }
            // z moves forward as m_zDistanceLeft shrinks from 120.
            position.z = zFullDistance - m_zDistanceLeft;
            return position;
        }
    }

    public void Reset(SoccerBall currentBall, Transform cameraInframtion)
    {
        m_ball = currentBall;
        m_lastPosition = m_ball._position;
        _position = cameraInframtion.position;
        _transform.rotation = cameraInframtion.rotation;
        m_zDistanceLeft = zFullDistance;
        _animation.Stop();
        m_isFollwBall = false;
    }

    public void Shot()
    {
        if (m_ball != null)
        {
            m_lastPosition = m_ball._position;
            // Setting m_lastPosition first means the getter sees no drop, so the offset is taken
            // from the ball's current derived point and following begins from the current framing.
            m_cameraVector = _position - ballPosition;
        }
        m_isFollwBall = true;
    }

    void Update()
    {
        if (m_isFollwBall)
        {
            
            m_zShrinkTime += Time.deltaTime;
            if (m_zShrinkTime > 0.01f)
            {
                // Shrinks m_zDistanceLeft by 0.1% per 0.01 s, independent of frame rate; after 1 s about
                // 120*(1-0.999^100) ≈ 11.4 units.
                while (m_zShrinkTime > 0.01f)
                {
                    m_zShrinkTime -= 0.01f;
                    m_zDistanceLeft *= 0.999f;
                }
            }
            // A lerp factor of 10 times the frame time closes about a sixth of the remaining gap
            // per frame at 60 frames per second.
            _position = Vector3.Lerp(_position, ballPosition + m_cameraVector, Time.deltaTime * 10);
        }

        // Readouts of the camera position relative to the last recorded ball point, and of the
        // camera rotation.
        PrintCameraPosition = _position - m_lastPosition;
        PrintCameraRotation = _transform.rotation.eulerAngles;
    }

    public void StopFollowBall()
    {
        m_isFollwBall = false;
    }

    public void PlayFinish()
    {
        if (!m_isFinish)
        {
            StartCoroutine("CoFinish");
            m_isFinish = true;
        }
    }

    /// <summary>
    /// Timing uses real time because the coroutine itself changes Time.timeScale. For two seconds
    /// the time scale eases from its starting value to 0.1, reaching it after half a second, and
    /// the field of view eases to 75% of its start. Over the next second both ease back, and the
    /// starting time scale is then restored exactly.
    /// </summary>
    private IEnumerator CoFinish()
    {
        float lastRealTime = Time.realtimeSinceStartup;
        float runningTime = 0f;
        float deltatTime = 0f;
        float easeDelta0 = 0f;
        float easeDelta1 = 0f;
        float minTimeScale = 0.1f;
        float maxTimeScale = Time.timeScale;

        // The physics step is set once, from the time scale at the start.
        Time.fixedDeltaTime = Time.timeScale * 0.02f;

        float minFov = this.GetComponent<Camera>().fieldOfView * 0.75f;
        float maxFov = this.GetComponent<Camera>().fieldOfView;

        do
        {
            yield return null;

            deltatTime = Time.realtimeSinceStartup - lastRealTime;
            lastRealTime = Time.realtimeSinceStartup;
            runningTime += deltatTime;

            easeDelta0 = IngameUtility.easeOutExpo(0f, 1f, Mathf.Clamp01(runningTime * 2f));
            easeDelta1 = IngameUtility.easeOutQuint(0f, 1f, Mathf.Clamp01(runningTime));

            Time.timeScale = IngameUtility.linear(maxTimeScale, minTimeScale, easeDelta0);
            if (minFov != maxFov)
            {
                this.GetComponent<Camera>().fieldOfView = IngameUtility.linear(maxFov, minFov, easeDelta1);
            }
        }
        while (runningTime < 2f);

        // The way back begins from wherever the time scale ended up.
        minTimeScale = Time.timeScale;
        runningTime = 0f;
        lastRealTime = Time.realtimeSinceStartup;
        
        while (runningTime < 1f)
        {
            deltatTime = Time.realtimeSinceStartup - lastRealTime;
            lastRealTime = Time.realtimeSinceStartup;
            runningTime += deltatTime;

            easeDelta0 = IngameUtility.easeOutQuint(0f, 1f, Mathf.Clamp01(runningTime * 2f));
            easeDelta1 = IngameUtility.easeOutQuint(0f, 1f, Mathf.Clamp01(runningTime));

            Time.timeScale = IngameUtility.linear(minTimeScale, maxTimeScale, easeDelta0);
            if (minFov != maxFov)
            {
                this.GetComponent<Camera>().fieldOfView = IngameUtility.linear(minFov, maxFov, easeDelta1);
            }

            yield return null;
        }

        Time.timeScale = maxTimeScale;
        m_isFinish = false;
    }

    public Camera GetCamera()
    {
        return this.GetComponent<Camera>();
    }
}
