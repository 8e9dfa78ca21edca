/*
 * Describes one launch lane from four child markers, whose local positions are read in Awake. It
 * produces random three-point arcs: the start and end are drawn inside the boxes that the Max/Min
 * markers span. The middle point is their midpoint raised by a random integer height taken from a
 * ClayDefine.trajectoryRange row. Both public methods compute the same arc and differ only in
 * output shape.
 */
using UnityEngine;

public class ClayTargetTrajectory : MonoBehaviourObject
{
    private Vector3 m_StartMax,m_StartMin;
    private Vector3 m_EndMax,m_EndMin;

    /// <summary>
    /// ClayTargetShooter multiplies a target's delay by this factor.
    /// </summary>
    public float tragetSpeedRivision;

    private void Awake()
    {
        m_StartMax = _transform.FindChild("StartMax").localPosition;
        m_StartMin = _transform.FindChild("StartMin").localPosition;
        m_EndMax = _transform.FindChild("EndMax").localPosition;
        m_EndMin = _transform.FindChild("EndMin").localPosition;
    }

    public void GetOneTrajectoryPoint(out Vector3 startPosition, out Vector3 centerPostion, out Vector3 endPosition, int type)
    {
        startPosition = RandomVector3(m_StartMax, m_StartMin);
        endPosition = RandomVector3(m_EndMax, m_EndMin);

        // This is the integer overload, so the upper bound is excluded: a row of {3, 6} yields 3,
        // 4 or 5.
        int height = Random.Range(ClayDefine.trajectoryRange[type, 0], ClayDefine.trajectoryRange[type, 1]);
        // For a start of (0,0,0), an end of (10,0,0) and a height of 4, the middle point is
        // (5,4,0).
        centerPostion = (endPosition - startPosition) * 0.5f + startPosition + Vector3.up * height;
    }

    public Vector3[] GetPoints(int type)
    {
        Vector3[] points = new Vector3[3];
        points[0] = RandomVector3(m_StartMax, m_StartMin);
        points[2] = RandomVector3(m_EndMax, m_EndMin);

        int height = Random.Range(ClayDefine.trajectoryRange[type, 0], ClayDefine.trajectoryRange[type, 1]);
        points[1] = (points[2] - points[0]) * 0.5f + points[0] + Vector3.up * height;
        return points;
    }

    private Vector3 RandomVector3(Vector3 leftVector, Vector3 rightVector)
    {
        // Each axis is drawn separately, so the point falls anywhere in the axis-aligned box
        // between the two markers.
        return new Vector3(
            Random.Range(leftVector.x, rightVector.x),
            Random.Range(leftVector.y, rightVector.y),
            Random.Range(leftVector.z, rightVector.z));
    }
}
