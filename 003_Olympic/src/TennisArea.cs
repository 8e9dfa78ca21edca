/*
 * Describes a court quad by four Transforms, flattened through GetPoint. Points 0 and 1 form one
 * edge and points 2 and 3 the opposite one, so the outline runs 0-1-3-2-0, and triangles (0,1,2)
 * and (1,3,2) cover it. The queries cover ray hits, slicing a segment against the outline, random
 * points and the center. GetRandomPoint records its construction in debugPoints, which
 * OnDrawGizmos draws when isGizmos is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class TennisArea : MonoBehaviour {
    public bool isGizmos;
    public Transform[] points;
    public Color pointColor = Color.red;
    public Color lineColor = Color.white;

    /// <summary>
    /// The first four slots hold the shrunk corners and the last four the two random grid lines
    /// from GetRandomPoint.
    /// </summary>
    Vector3[] debugPoints = new Vector3[8];

    /// <summary>
    /// Tests the ray against both triangles of the quad.
    /// </summary>
    public bool Intersect(Ray ray) {
        Vector3 intersection;
        return IngameUtility.rayTriangleIntersect(ray, GetPoint(0), GetPoint(1), GetPoint(2), out intersection) ||
               IngameUtility.rayTriangleIntersect(ray, GetPoint(1), GetPoint(3), GetPoint(2), out intersection);
    }

    public Vector3[] GetSlicePoints(Vector3 from, Vector3 to) {
        // With four points this makes five slots, closing the outline by repeating point 0.
        Vector3[] rect = new Vector3[points.Length + 1];
        rect[0] = GetPoint(0);
        rect[1] = GetPoint(1);
        rect[2] = GetPoint(3);
        rect[3] = GetPoint(2);
        rect[4] = GetPoint(0);

        return SliceRectPoints(rect, IngameUtility.GetXZ(from), IngameUtility.GetXZ(to));
    }

    /// <summary>
    /// Crosses the infinite line through points a and b with the line from -&gt; to. On failure it
    /// returns from's XZ with false.
    /// </summary>
    public bool GetLineIntersection(out Vector3 intersection, Vector3 from, Vector3 to, int a, int b) {
        Vector3 dirAB = GetPoint(b) - GetPoint(a);
        Vector3 v = IngameUtility.GetXZ(to) - IngameUtility.GetXZ(from);

        if(Math3d.LineLineIntersection(out intersection, GetPoint(a), dirAB.normalized, IngameUtility.GetXZ(from), v.normalized))
            return true;

        intersection = IngameUtility.GetXZ(from);
        return false;
    }

    /// <summary>
    /// Each triangle is picked with even odds, so points are not area-weighted when the triangles
    /// differ in size.
    /// </summary>
    public Vector3 GetRandPointInPolygon() {
        if(Random.Range(0, 2) == 0) 
            return IngameUtility.GetRandomPointInTriangle(GetPoint(0), GetPoint(1), GetPoint(2));
        else
            return IngameUtility.GetRandomPointInTriangle(GetPoint(1), GetPoint(3), GetPoint(2));
    }

    /// <summary>
    /// Crosses the line joining midpoints of edges 0-1 and 3-2 with the line joining midpoints of
    /// 2-0 and 1-3.
    /// </summary>
    public Vector3 GetCenter() {
        Vector3 p0 = Vector3.Lerp(GetPoint(0), GetPoint(1), 0.5f);
        Vector3 p1 = Vector3.Lerp(GetPoint(3), GetPoint(2), 0.5f);

        Vector3 p2 = Vector3.Lerp(GetPoint(2), GetPoint(0), 0.5f);
        Vector3 p3 = Vector3.Lerp(GetPoint(1), GetPoint(3), 0.5f);

        Vector3 intersection;
        TennisMath.LineLineIntersection(out intersection, p0, p1, p2, p3);

        return intersection;
    }

    /// <summary>
    /// Pulls each corner toward the center by half of size per axis, then joins random grid steps
    /// on opposite edges. With step 4, t is one of 0, 0.25, 0.5 or 0.75, never 1.
    /// </summary>
    public Vector3 GetRandomPoint(Vector3 size, int step) {
        Vector3 center = GetCenter();
        size = IngameUtility.GetXZ(size) * 0.5f;

        Vector3 p0 = SizeVector3(GetPoint(0), center, size);
        Vector3 p1 = SizeVector3(GetPoint(1), center, size);
        Vector3 p2 = SizeVector3(GetPoint(2), center, size);
        Vector3 p3 = SizeVector3(GetPoint(3), center, size);

        debugPoints[0] = p0;
        debugPoints[1] = p1;
        debugPoints[2] = p2;
        debugPoints[3] = p3;

        Vector3 p4 = Vector3.Lerp(p0, p1, (float)Random.Range(0, step) / (float)step);
        Vector3 p5 = Vector3.Lerp(p2, p3, (float)Random.Range(0, step) / (float)step);
        
        Vector3 p6 = Vector3.Lerp(p2, p0, (float)Random.Range(0, step) / (float)step);
        Vector3 p7 = Vector3.Lerp(p1, p3, (float)Random.Range(0, step) / (float)step);

        debugPoints[4] = p4;
        debugPoints[5] = p5;
        debugPoints[6] = p6;
        debugPoints[7] = p7;

        Vector3 pos;
        // Falls back to the center when the two grid lines do not cross.
        if(TennisMath.LineLineIntersection(out pos, p4, p5, p6, p7)) {
            return pos;
        }

        return center;
    }

    /// <summary>
    /// Shifts each component of from toward to by the matching size component. For from (0,0,0), to
    /// (2,0,-3) and size (0.5,0,1), x moves +0.5 and z moves -1.
    /// </summary>
    Vector3 SizeVector3(Vector3 from, Vector3 to, Vector3 size) {
        Vector3 p = from;

        p.x = from.x + (IngameUtility.Sign(to.x - from.x) * size.x);
        p.y = from.y + (IngameUtility.Sign(to.y - from.y) * size.y);
        p.z = from.z + (IngameUtility.Sign(to.z - from.z) * size.z);

        return p;
    }

    public Vector3 GetRandPointInLine(int a, int b) {
        return Vector3.Lerp(GetPoint(a), GetPoint(b), Random.value);
    }

    public float GetDistance(int a, int b) {
        return (GetPoint(a) - GetPoint(b)).magnitude;
    }

    /// <summary>
    /// The vector points from b to a.
    /// </summary>
    public Vector3 GetDirection(int a, int b) {
        return GetPoint(a) - GetPoint(b);
    }

    public Vector3 GetPoint(int i) {
        return IngameUtility.GetXZ(points[i].position);
    }

    /// <summary>
    /// Crosses the line from -&gt; to with each outline edge, treated as infinite lines. Any count
    /// of hits other than exactly two gives null, and two hits come back nearest to from first.
    /// </summary>
    public Vector3[] SliceRectPoints(Vector3[] rect, Vector3 from, Vector3 to) {
        // Inputs with fewer than four entries are rejected with null.
        if(rect != null && rect.Length < 4)
            return null;

        List<Vector3> _points = new List<Vector3>();

        for(int i = 0; i < rect.Length - 1; ++i) {
            Vector3 intersection;
            Vector3 vA = rect[i + 1] - rect[i];
            Vector3 vB = to - from;
            if(Math3d.LineLineIntersection(out intersection, rect[i], vA.normalized, from, vB.normalized)) {
                _points.Add(intersection);
            }
        }

        if(_points.Count != 2)
            return null;

        _points.Sort(
            delegate(Vector3 a, Vector3 b) {
                if(Vector3.Distance(from, a) < Vector3.Distance(from, b))
                    return -1;
                else if(Vector3.Distance(from, a) > Vector3.Distance(from, b))
                    return 1;
                else
                    return 0;
            }
        );

        return _points.ToArray();
    }

    void DrawPoints(Transform[] trans, Color color) {
        Gizmos.color = color;
        for(int i = 0; i < trans.Length; ++i) {
            IngameUtility.DrawGizmosCircleXZ(trans[i].position, 0.1f, 30, 1f);
        }
    }

    void DrawLines(Transform[] trans, Color color) {
        // Skips drawing unless there are at least four points.
        if(trans.Length < 4)
            return;

        Gizmos.color = color;
        // Draws the outline in the same 0-1-3-2 order that GetSlicePoints uses.
        Gizmos.DrawLine(trans[0].position, trans[1].position);
        Gizmos.DrawLine(trans[1].position, trans[3].position);
        Gizmos.DrawLine(trans[3].position, trans[2].position);
        Gizmos.DrawLine(trans[2].position, trans[0].position);
    }

    public void DrawGizmos() {
        Gizmos.color = Color.cyan;
        IngameUtility.DrawGizmosCircleXZ(GetCenter(), 0.25f, 30, 1);

        DrawPoints(points, pointColor);
        DrawLines(points, lineColor);
    }

    void OnDrawGizmos() {
        if(!isGizmos)
            return;

        DrawGizmos();

        // Magenta shows the shrunk quad, and red and yellow show the two grid lines whose crossing
        // GetRandomPoint returned.
        Gizmos.color = Color.magenta;
        Gizmos.DrawLine(debugPoints[0], debugPoints[1]);
        Gizmos.DrawLine(debugPoints[1], debugPoints[3]);
        Gizmos.DrawLine(debugPoints[3], debugPoints[2]);
        Gizmos.DrawLine(debugPoints[2], debugPoints[0]);
        TextGizmo.DrawText(debugPoints[0], "p0");
        TextGizmo.DrawText(debugPoints[1], "p1");
        TextGizmo.DrawText(debugPoints[2], "p2");
        TextGizmo.DrawText(debugPoints[3], "p3");

        Gizmos.color = Color.red;
        Gizmos.DrawLine(debugPoints[4], debugPoints[5]);

        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(debugPoints[6], debugPoints[7]);
    }
}
