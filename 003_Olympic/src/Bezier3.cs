// A quadratic Bezier curve through three points: the arrow's flight (start, raised middle, aim
// plus wind) and the bow's reload swing.

using UnityEngine;

public class Bezier3
{
    private const int GizmoSegments = 20;

    private Vector3 m_p0;
    private Vector3 m_p1;
    private Vector3 m_p2;

    /// <summary>
    /// Start point, control point and end point.
    /// </summary>
    public void Set(Vector3 p0, Vector3 p1, Vector3 p2)
    {
        m_p0 = p0;
        m_p1 = p1;
        m_p2 = p2;
    }

    /// <summary>
    /// The point at t (0 = start, 1 = end); past 1 the curve goes on along the same parabola, so a
    /// flying arrow keeps its course beyond the aim point.
    /// </summary>
    public Vector3 GetVec3(float t)
    {
        float u = 1.0f - t;
        return (u * u) * m_p0 + (2.0f * u * t) * m_p1 + (t * t) * m_p2;
    }

    /// <summary>
    /// Editor gizmo: the curve from start to end as line segments.
    /// </summary>
    public void OnDrawGizmos()
    {
        Vector3 prev = m_p0;
        for (int i = 1; i <= GizmoSegments; ++i)
        {
            Vector3 next = GetVec3((float)i / GizmoSegments);
            Gizmos.DrawLine(prev, next);
            prev = next;
        }
    }
}
