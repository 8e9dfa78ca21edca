/*
 * Runs the gameplay camera: it hooks the intro, ready and play states of the game base, plays the
 * intro animation, shakes its local pose on every play frame, and runs a slow-motion finish that
 * turns toward a point and narrows the view before restoring both. m_isFinish ties these together:
 * PlayFinish sets it, it blocks a second finish while one runs, and it suspends the shake so the
 * coroutine's rotation is not overwritten. The remaining methods are frustum helpers built on the
 * attached Camera: visibility tests, a line-to-frustum intersection, the four corners of the view
 * at a given depth, and an editor gizmo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClayCamera : IngameCamera {
    /// <summary>
    /// Values follow the plane order returned by GeometryUtility.CalculateFrustumPlanes, so a value
    /// can index that array directly.
    /// </summary>
    public enum eFrustumPlanes {
        None = -1,
        Left = 0,
        Right,
        Bottom,
        Top,
        Near,
        Far,
    };

    public struct ClipPlanePoints
    {
        public Vector3 UpperLeft;
        public Vector3 UpperRight;
        public Vector3 LowerLeft;
        public Vector3 LowerRight;
    }

    private static ClayCamera m_instance;

    /// <summary>
    /// The new modifier hides a base-class member of the same name; DoInit fills this one from the
    /// attached Animation component.
    /// </summary>
    private new Animation m_animation;

    // shaking
    IngameUtility.Shaking m_shaking = new IngameUtility.Shaking();
    /// <summary>
    /// Angle passed to the shake rotation; it is zero until ExplosionUFO sets it to 0.5, and
    /// nothing in this class sets it back.
    /// </summary>
    float m_expAngle;

    /// <summary>
    /// Set when PlayFinish starts CoFinish and cleared at the end of CoFinish, so it is true for
    /// the whole finish sequence.
    /// </summary>
    bool m_isFinish = false;
    public bool IsFinish
    {
        get { return m_isFinish; }
    }

    /// <summary>
    /// The base pose is captured before the events are hooked, so every later shake offset is
    /// applied relative to the camera's starting local position and rotation.
    /// </summary>
    protected override void DoInit()
    {
        m_shaking.SetBasePosition(_transform.localPosition);
        m_shaking.SetBaseRotation(_transform.localRotation);
        m_gameBase.AddEvent_Begin(GameBase.GameState.Intro, DoIntro);
        m_gameBase.AddEvent_Begin(GameBase.GameState.Ready, DoReady);
        m_gameBase.AddEvent_Update(GameBase.GameState.Play, DoUpdatePlay);

        m_animation = GetComponent<Animation>();
    }

    protected void DoUpdatePlay()
    {
        // Shaking is skipped during the finish so it does not fight the rotation that CoFinish
        // writes each frame.
        if (!m_isFinish)
        {
            // camera shaking
            m_shaking.Update(Time.deltaTime);
            _transform.localPosition = m_shaking.GetPosition(1f);
            _transform.localRotation = m_shaking.GetRotation(m_expAngle, Vector3.right);
        }
    }

    protected void DoIntro()
    {
        m_animation.Stop();
        m_animation.Play("SkeetCameraIntro");
    }

    protected void DoReady()
    {
    }

    public void ExplosionUFO()
    {
        m_expAngle = 0.5f;
        // Starts a shake along the camera's right axis with a 0.1 scale; DoUpdatePlay advances it
        // and applies the resulting pose each frame.
        m_shaking.Play(Vector3.right * 0.1f, 10, 1.0f, true, false, 0f);
    }

    /// <summary>
    /// A call while a finish is running is ignored. The coroutine is started by its string name, so
    /// renaming CoFinish without updating this string would silently start nothing.
    /// </summary>
    public void PlayFinish(Vector3 _target)
	{
        if (!m_isFinish)
        {
            StartCoroutine("CoFinish", _target);
            m_isFinish = true;
        }
	}

    /// <summary>
    /// Timing uses realtimeSinceStartup instead of deltaTime because the coroutine lowers
    /// Time.timeScale itself, and scaled time would slow its own progress. Phase one lasts 2 real
    /// seconds: the time scale eases toward 0.1 over the first 0.5 s (runningTime * 2 is clamped to
    /// 1), while rotation and FOV ease toward the target over the first second and then hold. Phase
    /// two lasts 1 s and eases everything back.
    /// </summary>
    IEnumerator CoFinish(Vector3 _target)
    {
        float lastRealTime = Time.realtimeSinceStartup;
        float runningTime = 0, deltatTime = 0, easeDelta0 = 0, easeDelta1 = 0;
        float minTimeScale = 0.1f, maxTimeScale = Time.timeScale;
        // The zoomed field of view is 75% of the current one; for example, 60 degrees narrows to
        // 45.
        float minFov = GetComponent<Camera>().fieldOfView * 0.75f, maxFov = GetComponent<Camera>().fieldOfView;
        Quaternion origin = transform.rotation, target = Quaternion.LookRotation(_target - _position);
        target.x = origin.x;
        do
        {
            // Yielding before the first measurement makes the first delta cover one whole frame
            // instead of zero.
            yield return null;

            deltatTime = Time.realtimeSinceStartup - lastRealTime;
            lastRealTime = Time.realtimeSinceStartup;
            runningTime += deltatTime;
            easeDelta0 = IngameUtility.easeOutExpo(0, 1f, Mathf.Clamp01(runningTime * 2));
            easeDelta1 = IngameUtility.easeOutQuint(0, 1f, Mathf.Clamp01(runningTime));
            Time.timeScale = IngameUtility.linear(maxTimeScale, minTimeScale, easeDelta0);
            transform.rotation = Quaternion.Slerp(origin, target, easeDelta1);
            // The two values differ unless the starting field of view is zero, in which case no
            // FOV writes are made.
            if (minFov != maxFov)
                GetComponent<Camera>().fieldOfView = IngameUtility.linear(maxFov, minFov, easeDelta1);
        }
        while (runningTime < 2);

        // Phase two eases the time scale back up from whatever value phase one left.
        minTimeScale = Time.timeScale;
        runningTime = 0;
        lastRealTime = Time.realtimeSinceStartup;
        // This loop yields at the end, so its first pass runs in the same frame that phase one
        // ended, with a delta near zero.
        while (runningTime < 1)
        {
            deltatTime = Time.realtimeSinceStartup - lastRealTime;
            lastRealTime = Time.realtimeSinceStartup;
            runningTime += deltatTime;
            easeDelta0 = IngameUtility.easeOutQuint(0, 1f, Mathf.Clamp01(runningTime * 2));
            easeDelta1 = IngameUtility.easeOutQuint(0, 1f, Mathf.Clamp01(runningTime));
            Time.timeScale = IngameUtility.linear(minTimeScale, maxTimeScale, easeDelta0);
            transform.rotation = Quaternion.Slerp(target, origin, easeDelta1);
            if (minFov != maxFov)
                GetComponent<Camera>().fieldOfView = IngameUtility.linear(minFov, maxFov, easeDelta1);
            yield return null;
        }

        // The captured time scale is restored exactly, whatever value the easing stopped at.
        Time.timeScale = maxTimeScale;
        m_isFinish = false;
    }


    /// <summary>
    /// Bounds takes a full size, so the tested box is radius wide on each axis; for example, a
    /// radius of 2 spans point ± 1.
    /// </summary>
    public bool Inside(Vector3 point, float radius)
    {
        Plane[] planes = GeometryUtility.CalculateFrustumPlanes(GetComponent<Camera>());
        return GeometryUtility.TestPlanesAABB(planes, new Bounds(point, Vector3.one * radius));
    }

    /// <summary>
    /// The test uses the renderer's world-space bounds.
    /// </summary>
    public bool Inside(Renderer renderer, float radius)
    {
        Plane[] planes = GeometryUtility.CalculateFrustumPlanes(GetComponent<Camera>());
        return GeometryUtility.TestPlanesAABB(planes, renderer.bounds);
    }

    /// <summary>
    /// Checks the six frustum planes in CalculateFrustumPlanes order (left, right, bottom, top,
    /// near, far), each against a line that starts at a and runs along the normalized direction a −
    /// b, and returns the point from the first plane Math3d.LinePlaneIntersection reports a hit on.
    /// </summary>
    public Vector3 Intersection(Vector3 a, Vector3 b)
    {
        Plane[] planes = GeometryUtility.CalculateFrustumPlanes(GetComponent<Camera>());

        Vector3 hitPoint = Vector3.zero;
        Vector3 normal = Vector3.zero,
            normalPos = Vector3.zero,
            nFrom = Vector3.zero,
            nTo = Vector3.zero;

        hitPoint = b;

        for (int idx = 0; idx < planes.Length; ++idx)
        {
            normal = planes[idx].normal;
            // A Unity plane satisfies dot(normal, p) + distance = 0, so −normal * distance is a
            // point on the plane.
            normalPos = (-normal) * planes[idx].distance;
            nFrom = a;
            nTo = Vector3.Normalize(new Vector3(a.x - b.x, a.y - b.y, a.z - b.z));

            if (Math3d.LinePlaneIntersection(out hitPoint, nFrom, nTo, normal, normalPos))
                return hitPoint;
        }

        return hitPoint;
    }

    /// <summary>
    /// Field of view is vertical, so the half-height is tan(fov / 2) * distance and the half-width
    /// is that times the aspect ratio. For example, at fov 60, distance 10 and aspect 16:9, the
    /// half-height is about 5.77 and the half-width about 10.26; each corner is the centre point
    /// offset by ± those along right and up.
    /// </summary>
    public ClipPlanePoints CameraClipPlanePoints(float distance)
    {
        ClipPlanePoints clipPlanePoints = new ClipPlanePoints();

        Vector3 cameraPosition = transform.position;
        float halfFOV = (GetComponent<Camera>().fieldOfView * 0.5f) * Mathf.Deg2Rad;
        float aspect = GetComponent<Camera>().aspect;

        float height = Mathf.Tan(halfFOV) * distance;
        float width = height * aspect;

        clipPlanePoints.LowerRight = cameraPosition + transform.forward * distance;
        clipPlanePoints.LowerRight += transform.right * width;
        clipPlanePoints.LowerRight -= transform.up * height;

        clipPlanePoints.LowerLeft = cameraPosition + transform.forward * distance;
        clipPlanePoints.LowerLeft -= transform.right * width;
        clipPlanePoints.LowerLeft -= transform.up * height;

        clipPlanePoints.UpperRight = cameraPosition + (transform.forward * distance);
        clipPlanePoints.UpperRight += transform.right * width;
        clipPlanePoints.UpperRight += transform.up * height;

        clipPlanePoints.UpperLeft = cameraPosition + (transform.forward * distance);
        clipPlanePoints.UpperLeft -= transform.right * width;
        clipPlanePoints.UpperLeft += transform.up * height;

        return clipPlanePoints;
    }

    /// <summary>
    /// Draws in the camera's local space by swapping the gizmo matrix, and restores the previous
    /// matrix so later gizmos are unaffected. orthographicSize is a half-height, hence the doubling
    /// for the box's height and width; the box is centred midway between the near and far planes.
    /// </summary>
    public void OnDrawGizmos()
    {
        Matrix4x4 temp = Gizmos.matrix;
        Gizmos.matrix = Matrix4x4.TRS(transform.position, transform.rotation,
                                      Vector3.one);
        if (GetComponent<Camera>().orthographic)
        {
            float spread = GetComponent<Camera>().farClipPlane -
                                GetComponent<Camera>().nearClipPlane;
            float center = (GetComponent<Camera>().farClipPlane +
                            GetComponent<Camera>().nearClipPlane) * 0.5f;
            Gizmos.DrawWireCube(new Vector3(0, 0, center),
                            new Vector3(GetComponent<Camera>().orthographicSize * 2 *
                                GetComponent<Camera>().aspect,
                                GetComponent<Camera>().orthographicSize * 2, spread));
        }
        else
        {
            Gizmos.DrawFrustum(Vector3.zero, GetComponent<Camera>().fieldOfView,
                GetComponent<Camera>().farClipPlane,
                GetComponent<Camera>().nearClipPlane,
                GetComponent<Camera>().aspect);
        }
        Gizmos.matrix = temp;
    }
}
