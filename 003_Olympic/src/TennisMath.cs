/*
 * Standalone vector and geometry helpers: length clamping, angle wrapping, a Catmull-Rom cubic,
 * ground-plane segment crossing, circle and sphere overlap, a ray-triangle test and the closest
 * point on a segment.
 */
using UnityEngine;

public static class TennisMath {

  public static Vector3 Truncate(Vector3 vector, float maxValue) {

		if (vector.magnitude != 0.0f) {

      // Cut it to max value
      float value = maxValue / vector.magnitude;
			value = (value < 1.0f) ? value : 1.0f;
      return vector * value;
		}
		return vector;
	}

  public static float NormalizeAngle(float angle) {

    // The result lies in (-180, 180]: 450 becomes 90, 190 becomes -170, and -90 wraps to 270 and
    // returns as -90.
    if (angle < 0 || angle >= 360.0f) {
      angle -= Mathf.Floor(angle / 360.0f) * 360.0f;
    }
    if (angle > 180.0f) {
      angle -= 360.0f;
    }
    return angle;
  }

  public static float CatmullRomSpline(float x, float v0, float v1, float v2, float v3) {

    // Cubic in Horner form; x = 0 gives v1 and x = 1 gives v2.
    return (((((-0.5f * v0) + (1.5f * v1) - (1.5f * v2) + (0.5f * v3)) * x + ((1.0f * v0) - (2.5f * v1) + (2.0f * v2) - (0.5f * v3))) * x + ((-0.5f * v0) + (0.5f * v2))) * x) + v1;
  }

  public static Vector3 Sub(out Vector3 ret, Vector3 v0, Vector3 v1) {
    ret.x = v0.x - v1.x;
    ret.y = v0.y - v1.y;
    ret.z = v0.z - v1.z;
    return ret;
  }
  public static float Dot(Vector3 v0, Vector3 v1) {
    return v0.x * v1.x + v0.y * v1.y + v0.z * v1.z;
  }
  public static Vector3 cross(out Vector3 ret, Vector3 v0, Vector3 v1) {
    ret.x = v0.y * v1.z - v0.z * v1.y;
    ret.y = v0.z * v1.x - v0.x * v1.z;
    ret.z = v0.x * v1.y - v0.y * v1.x;
    return ret;
  }

  public static bool LineLineIntersection(out Vector3 p, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3) {

    // Uses only x and z, treating p0-p1 and p2-p3 as segments given by their endpoints. a and b
    // are the segment parameters, and d is near zero when the segments are parallel.
    float a = ((p3.x - p2.x) * (p0.z - p2.z)) - ((p3.z - p2.z) * (p0.x - p2.x));
    float b = ((p1.x - p0.x) * (p0.z - p2.z)) - ((p1.z - p0.z) * (p0.x - p2.x));
    float d = ((p3.z - p2.z) * (p1.x - p0.x)) - ((p3.x - p2.x) * (p1.z - p0.z));

    p = Vector3.zero;
    if (Mathf.Abs(d) <= 1E-05f) {
      if (Mathf.Abs(a) <= 1E-05f && Mathf.Abs(b) <= 1E-05f) {
        // In the collinear case, the first segment's midpoint is returned.
        p = (p0 + p1) / 2f;
        return true;
      }
    } else {
      a /= d;
      b /= d;
      // For example, p0 (0,0,0), p1 (2,0,0), p2 (1,0,-1) and p3 (1,0,1) give a = b = 0.5 and p =
      // (1,0,0); y stays 0.
      if (a >= 0f && a <= 1f && b >= 0f && b <= 1f) {
        p.x = p0.x + a * (p1.x - p0.x);
        p.z = p0.z + a * (p1.z - p0.z);
        return true;
      }
    }

    return false;
  }

  public static bool circle_circle_intersection(out Vector2 ip, Vector2 c0, float r0, Vector2 c1, float r1) {

    ip = Vector2.zero;
    Vector2 v = c1 - c0;
    float d = Mathf.Sqrt(v.y * v.y + v.x * v.x);
    if (d > r0 + r1) return false;
    if (d < Mathf.Abs(r0 - r1)) return false;

    // a is the distance from c0 to the chord along the centre line, and h is half the chord; only
    // the crossing on the (-v.y, v.x) side is returned.
    float a = ((r0 * r0) - (r1 * r1) + (d * d)) / (2.0f * d);
    Vector2 p = c0 + (v * a / d);
    float h = Mathf.Sqrt(r0 * r0 - a * a);
    Vector2 v_ = new Vector2(-v.y * (h / d), v.x * (h / d));

    ip = p + v_;
    return true;
  }

  public static bool SphereIntersection(out Vector3 ip, Vector3 sphere1, Vector3 sphere2, float radius1, float radius2) {

    ip = Vector3.zero;

    Vector3 v = sphere2 - sphere1;
    if (v.magnitude <= radius2 + radius1) {
      // ip is the point on the first sphere's surface that faces the second sphere.
      ip = sphere1 + (v * radius1 / v.magnitude);
      return true;
    }

    return false;
  }

  public static bool RayTriangleIntersection(Vector3 point, Vector3 direction, Vector3 v0, Vector3 v1, Vector3 v2) {

    /*************************
        vector 'direction' and vector 'v0->v2' are crossed
    **************************/
    Vector3 t;
    Sub(out t, v1, v0);
    Vector3 n;
    Sub(out n, v2, v0);
    Vector3 cpVertex;

    cross(out cpVertex, direction, n);
    // det is unnormalized, and u and v are barycentric values scaled by det. Each sign branch
    // checks them against det without dividing, and no hit distance is computed.
    float det = Dot(t, cpVertex);

    if (det > 0.0f) {
      Vector3 tt;
      Sub(out tt, point, v0);
      float u = Dot(tt, cpVertex);
      if (u < 0.0f || u > det)
        return false;

      cross(out cpVertex, tt, t);
      float v = Vector3.Dot(direction, cpVertex);
      if (v < 0.0f || v + u > det)
        return false;

    } else if (det < 0.0f) {
      Vector3 tt;
      Sub(out tt, point, v0);
      float u = Dot(tt, cpVertex);
      if (u > 0.0f || u < det)
        return false;

      cross(out cpVertex, tt, t);
      float v = Vector3.Dot(direction, cpVertex);
      if (v > 0.0f || v + u < det)
        return false;

    } else {
      return false;
    }
    return true;
  }

  public static Vector3 ClosestPoint(Vector3 limit1, Vector3 limit2, Vector3 point) {
    var diff = limit2 - limit1;
    var d = diff.sqrMagnitude;
    // A segment with squared length under 0.001 returns limit1.
    if (d < 1e-3)
      return limit1;

    var s = Vector3.Dot(diff, limit1 - point);
    // t is the point's projection along the segment as a fraction, clamped to [0,1]. For example,
    // limit1 (0,0,0), limit2 (10,0,0) and point (3,5,0) give t = 0.3 and (3,0,0).
    var t = -s / d;
    return limit1 + (Mathf.Clamp01(t) * diff);
  }
}
