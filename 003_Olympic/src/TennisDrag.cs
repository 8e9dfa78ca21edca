/*
 * Records one touch swipe as camera-relative points: Play opens a window, AddPoint collects points
 * until saveTime has passed, and Stop keeps their positions in m_record. GetVector turns the start
 * and last points into a ground direction by raycasting them onto the Bottom layer. IsCollision2D
 * checks the ball's projected position against each stored point.
 */
using UnityEngine;
using System.Collections.Generic;

public class TennisDrag : MonoBehaviourObject {

  public TennisGameSystem gameSystem;

  PointInfo m_currPoint;
  List<PointInfo> m_points = new List<PointInfo>();
  float m_startTime;
  float m_lifeTime;
  float m_duration;
  bool m_isPlay;
  bool m_isOut;

  public float lifeTime = 0.5f;
  public float saveTime = 0.5f;
  public float width2d = 0.05f;
  public float curveAngle = 45;
  public float minDistance = 0.01f;

  List<Vector3> m_record = new List<Vector3>();

  float m_ballRadius = 0.05f;

  public bool IsPlay {
    get { return m_isPlay; }
  }

  public bool IsOut {
    get { return m_isOut; }
  }

  public int Count {
    get { return m_points.Count; }
  }

  public void Play(float currentTime) {

    m_isPlay = true;
    m_isOut = false;
    
    m_startTime = currentTime;
    m_lifeTime = lifeTime;
    // Both limits are copied here, so changing lifeTime or saveTime mid-swipe has no effect until
    // the next Play.
    m_duration = saveTime;
    
    m_currPoint = null;
    m_points.Clear();
  }

  public void Stop() {
    
    m_isPlay = false;

    m_record.Clear();
    for (int i = 0; i < m_points.Count; i++) {
      m_record.Add(m_points[i].pos);
    }

    m_points.Clear();
  }

  public void AddPoint(Vector3 touchPos, float currentTime) {

    if (FinishedDuration(currentTime)) return;

    // 터치 위치를 기준으로 레이캐스트 값을 구함
    // 로컬에서 처리한다
    Ray ray = TennisGameSystem.Instance.MainCamera.ScreenPointToRay(touchPos);

    PointInfo tempPoint = new PointInfo();
    // Stored relative to the camera; GetVector adds the current camera position back before
    // raycasting.
    tempPoint.pos = ray.origin - TennisGameSystem.Instance.MainCamera.transform.position;
    tempPoint.ray = ray.direction;
    tempPoint.dir = Vector3.zero;
    tempPoint.time = currentTime;

    if (m_currPoint != null) {

      Vector3 v = tempPoint.pos - m_currPoint.pos;
      // Points too close to the last accepted one, or lower than it, are dropped. Each accepted
      // point sets the previous point's dir.
      if (v.magnitude <= minDistance || v.y < 0) return;
      m_currPoint.dir = v;
    }

    m_points.Add(tempPoint);
    m_currPoint = tempPoint;
  }

  public void RemoveLastPoint() {

    // Needs at least one point, because an empty list makes the index -1.
    m_points.Remove(m_points[m_points.Count - 1]);
  }

  public bool FinishedDuration(float currentTime) {

    // For example, with start 10.0 and duration 0.5, this returns true from 10.5 on.
    return((currentTime - m_startTime) >= m_duration);
  }

  public bool FinishedLifeTime(float currentTime) {

    return((currentTime - m_startTime) >= m_lifeTime);
  }

  public Vector3 GetVector(int startIndex = 0) {

    if (m_points.Count == 0 || startIndex >= m_points.Count) return Vector3.zero;

    Transform transform = TennisGameSystem.Instance.MainCamera.transform;

    // 한번만 클릭 했을 경우 카메라 방향으로
    if (m_points.Count == 1) {
      return transform.rotation * Vector3.forward;
    }

    // 네트에서 터치한 방향으로 
    int maskTennisGround = (1 << LayerMask.NameToLayer("Bottom"));

    RaycastHit hit;

    // Raycasts reach 1000 units; if either one misses the Bottom layer, the camera's forward
    // direction is returned instead.
    Ray ray = new Ray(transform.position + m_points[m_points.Count - 1].pos, m_points[m_points.Count - 1].ray);
    if (!Physics.Raycast(ray, out hit, 1000, maskTennisGround)) {
      return transform.rotation * Vector3.forward;
    }

    ray = new Ray(transform.position + m_points[startIndex].pos, m_points[startIndex].ray);
    RaycastHit hit2;
    if (!Physics.Raycast(ray, out hit2, 1000, maskTennisGround)) {
      return transform.rotation * Vector3.forward;
    }

    debugPathFrom = hit2.point;
    debugPathTo = hit.point;

    // Vector from the start point's ground hit to the last point's ground hit.
    return hit.point - hit2.point;
  }

  public bool IsCollision2D(Vector3 pos) {

    pos = IngameUtility.Convert3Dto2Dto3D(pos, TennisGameSystem.Instance.MainCamera, 0);
    pos -= TennisGameSystem.Instance.MainCamera.transform.position;
    debugBallPos = pos;
    pos = IngameUtility.GetXY(pos);

    debugIp = Vector3.right * 1000;

    Vector3 ip;
    for (int i = 0; i < m_points.Count; i++) {
      // A hit occurs when the ball's circle (m_ballRadius) and a point's circle (width2d) overlap
      // in the XY plane; the first such point ends the search.
      if (TennisMath.SphereIntersection(out ip, pos, IngameUtility.GetXY(m_points[i].pos), m_ballRadius, width2d)) {
        debugIp = ip;
        return true;
      }
    }

    return false;
  }

  Vector3 debugIp;
  Vector3 debugBallPos;
  Vector3 debugPathFrom;
  Vector3 debugPathTo;
  void OnDrawGizmos() {
  }

  public class PointInfo {

    public Vector3 pos = Vector3.zero;
    public Vector3 dir = Vector3.zero;
    public Vector3 ray = Vector3.zero;
    public float time;
  }
}
