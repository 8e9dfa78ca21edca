/*
 * Records a short swipe as a list of touch points, using one scene-wide instance. Update adds a
 * point whenever the touch has moved more than 0.085 since the previous frame, within 0.5 seconds
 * of the drag start. It flags the drag as ended after that window or on release. IsDragLock pauses
 * all of this until Clear.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoccerDragHelper : MonoBehaviour
{
    private bool m_isLock;
    private float m_dragTime;
    private Vector3 m_prePoint;
    private Vector3 m_curPoint;
    private bool m_isEndDrag;

    private static SoccerDragHelper m_instance;

    private List<Vector3> m_pointList = new List<Vector3>();

    /// <summary>
    /// Uses the component already in the scene, or creates a host object to hold one.
    /// </summary>
    public static SoccerDragHelper Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = FindObjectOfType(typeof(SoccerDragHelper)) as SoccerDragHelper;
                if (m_instance == null)
                {
                    GameObject obj = new GameObject("_SoccerDragHelper");
                    m_instance = obj.AddComponent<SoccerDragHelper>();
                }
            }
            return m_instance;
        }
    }

    public bool IsDragLock
    {
        get { return m_isLock; }
        set { m_isLock = value; }
    }

    public bool IsEndDrag
    {
        get { return m_isEndDrag; }
    }

    public List<Vector3> Points
    {
        get { return m_pointList; }
    }

    /// <summary>
    /// Returns the step from each point to the next, so n points give n-1 vectors.
    /// </summary>
    public List<Vector3> PointDurations
    {
        get
        {
            List<Vector3> pointDurations = new List<Vector3>();
            for (int i = 1; i < m_pointList.Count; i++)
            {
                pointDurations.Add(m_pointList[i] - m_pointList[i - 1]);
            }
            return pointDurations;
        }
    }

    void Update()
    {
        if (m_isLock)
        {
            return;
        }

        if (InputHelper.IsPress)
        {
            m_isEndDrag = false;
            m_curPoint = InputHelper.TouchPos;

            if (Mathf.Abs((m_curPoint - m_prePoint).magnitude) > 0.085F)
            {
                // When InputHelper.IsPressed also holds, the old points are dropped and the 0.5
                // second window restarts from the game clock.
                if (InputHelper.IsPressed)
                {
                    if (m_pointList.Count > 0)
                    {
                        m_pointList.Clear();
                    }

                    m_dragTime = SoccerGameSystem.Instance.CurrentTime;
                }

                if (SoccerGameSystem.Instance.CurrentTime - m_dragTime < 0.5F)
                {
                    m_pointList.Add(m_curPoint);
                }
            }

            m_prePoint = m_curPoint;
        }

        if (SoccerGameSystem.Instance.CurrentTime - m_dragTime > 0.5F || !InputHelper.IsPress)
        {
            m_isEndDrag = true;
        }
        
    }

    public void Clear()
    {
        m_pointList.Clear();
        m_isLock = false;
    }
}
