// Stand-in for the Unity-wiki drop-in script Math3d (not the original file): the two members the game calls.
using UnityEngine;

public class Math3d
{
    /// <summary>
    /// Intersection of the line linePoint1 + t * lineVec1 with the line linePoint2 + s * lineVec2.
    /// A hit counts only when both lines lie in one plane, are not parallel and the crossing lies
    /// within both vectors (0 &lt;= t, s &lt;= 1), so the vectors' lengths matter. On a miss the
    /// result is Vector3.zero and false is returned.
    /// </summary>
    public static bool LineLineIntersection(out Vector3 intersection, Vector3 linePoint1, Vector3 lineVec1, Vector3 linePoint2, Vector3 lineVec2)
    {
        intersection = Vector3.zero;

        Vector3 between = linePoint2 - linePoint1;
        Vector3 crossVec = Vector3.Cross(lineVec1, lineVec2);
        float crossSqr = crossVec.sqrMagnitude;

        // Parallel (or degenerate) lines have no single crossing.
        if (crossSqr < 1E-10f)
        {
            return false;
        }

        // Lines that are not in one plane never meet.
        float planarity = Vector3.Dot(between, crossVec);
        if (Mathf.Abs(planarity) > 1E-4f * between.magnitude * Mathf.Sqrt(crossSqr))
        {
            return false;
        }

        float t = Vector3.Dot(Vector3.Cross(between, lineVec2), crossVec) / crossSqr;
        float s = Vector3.Dot(Vector3.Cross(between, lineVec1), crossVec) / crossSqr;
        if (t < 0f || t > 1f || s < 0f || s > 1f)
        {
            return false;
        }

        intersection = linePoint1 + lineVec1 * t;
        return true;
    }

    /// <summary>
    /// Intersection of the infinite line linePoint + t * lineVec with the plane through planePoint
    /// with the given normal. A line parallel to the plane gives Vector3.zero and false.
    /// </summary>
    public static bool LinePlaneIntersection(out Vector3 intersection, Vector3 linePoint, Vector3 lineVec, Vector3 planeNormal, Vector3 planePoint)
    {
        intersection = Vector3.zero;

        float denominator = Vector3.Dot(lineVec, planeNormal);
        if (Mathf.Abs(denominator) < 1E-10f)
        {
            return false;
        }

        float length = Vector3.Dot(planePoint - linePoint, planeNormal) / denominator;
        intersection = linePoint + lineVec * length;
        return true;
    }
}
