// Records a swipe while the screen is held (the soccer kick and the in-flight curve): points on the
// main camera's near plane, kept relative to the camera, with the game time of each. GetVector gives
// the swipe in camera axes (x right, y up). Play(duration) limits GetVector to the points of the first
// duration seconds and sets Duration once that time has passed; interval spaces the samples.

using UnityEngine;
using System.Collections.Generic;

public class DragHelper2 : MonoBehaviour
{
    private struct DragPoint
    {
        public Vector3 position;
        public float time;
    }

    private List<DragPoint> m_points = new List<DragPoint>();
    private bool m_isPlay = false;
    private float m_duration;
    private float m_interval;
    private float m_startTime;
    private float m_lastSampleTime;

    public bool IsDraging
    {
        get { return m_isPlay; }
    }

    public int GetCount
    {
        get { return m_points.Count; }
    }

    /// <summary>
    /// True once the duration given to Play has passed (never with a duration of 0).
    /// </summary>
    public bool Duration
    {
        get { return m_isPlay && m_duration > 0.0f && CurrentTime - m_startTime >= m_duration; }
    }

    /// <summary>
    /// Starts a new swipe. duration 0 means no time limit; interval 0 samples every frame.
    /// </summary>
    public void Play(float duration, float interval = 0.0f)
    {
        m_points.Clear();
        m_isPlay = true;
        m_duration = duration;
        m_interval = interval;
        m_startTime = CurrentTime;
        m_lastSampleTime = float.MinValue;
    }

    public void Stop()
    {
        m_isPlay = false;
        m_points.Clear();
    }

    /// <summary>
    /// Adds a world point (e.g. a touch ray's origin) taken at time on the game clock.
    /// </summary>
    public void AddPoint3D(Vector3 position, float time)
    {
        Camera camera = Camera.main;

        DragPoint point;
        point.position = camera != null ? position - camera.transform.position : position;
        point.time = time;

        m_points.Add(point);
        m_lastSampleTime = time;
    }

    /// <summary>
    /// The swipe from point startIndex to the last point recorded within the duration.
    /// </summary>
    public Vector3 GetVector(int startIndex)
    {
        int last = m_points.Count - 1;
        if (m_duration > 0.0f)
        {
            while (last > startIndex && m_points[last].time - m_startTime > m_duration)
            {
                --last;
            }
        }

        return GetVector(startIndex, last);
    }

    /// <summary>
    /// The swipe from point startIndex to the last point, whenever it was taken.
    /// </summary>
    public Vector3 GetNoTimeCheckMagnitude(int startIndex)
    {
        return GetVector(startIndex, m_points.Count - 1);
    }

    void Update()
    {
        if (!m_isPlay || !InputHelper.IsPress)
        {
            return;
        }

        float now = CurrentTime;
        if (now - m_lastSampleTime < m_interval)
        {
            return;
        }

        Camera camera = Camera.main;
        if (camera == null)
        {
            return;
        }

        AddPoint3D(camera.ScreenPointToRay(InputHelper.TouchPos).origin, now);
    }

    private Vector3 GetVector(int startIndex, int endIndex)
    {
        if (startIndex < 0 || endIndex <= startIndex || endIndex >= m_points.Count)
        {
            return Vector3.zero;
        }

        Vector3 swipe = m_points[endIndex].position - m_points[startIndex].position;

        Camera camera = Camera.main;
        return camera != null ? Quaternion.Inverse(camera.transform.rotation) * swipe : swipe;
    }

    // The clock of the game being played, which the callers also pass to AddPoint3D.
    private static float CurrentTime
    {
        get { return GameSystemBase.BaseInstance != null ? GameSystemBase.BaseInstance.CurrentTime : Time.time; }
    }
}
