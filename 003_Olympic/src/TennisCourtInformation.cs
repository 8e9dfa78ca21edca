/*
 * Holds the court's marker transforms and per-side areas, and answers geometry queries for shots,
 * working in the XZ ground plane. The last instance to wake becomes Instance. Areas are indexed by
 * court side: move and defence use the caller's own side, while attack and serve use the other
 * side. Angle and length queries store their working points in debug fields that OnDrawGizmos
 * draws, so the gizmos show the most recent query.
 */
using UnityEngine;

public class TennisCourtInformation : MonoBehaviour {

  static TennisCourtInformation m_instance = null;

  public bool isGizmos = false;
  public Transform[] courtPoints;
  public Transform[] netPoints;
  public Transform[] pivotPoints;
  public AreaInfomation[] areas;

  Vector3 debugAngleP0, debugAngleP1;
  Vector3 debugAngleDir0, debugAngleDir1;
  Vector3 debugLengthP0, debugLengthP1, debugLengthP2, debugLengthP3;

  public int randPointStep = 10;

  /// <summary>
  /// Only slots 0 and 1 are written, by the length queries.
  /// </summary>
  Vector3[] m_lineIntersection = new Vector3[4];

  public static TennisCourtInformation Instance {
    get { return m_instance; }
  }

  void Awake() {

    m_instance = this;
  }

  public Vector3 GetTopPointInNet() {

    Vector3 dir = netPoints[1].position - netPoints[0].position;
    // Midpoint between the two net markers.
    return netPoints[0].position + dir.normalized * (dir.magnitude * 0.5f);
  }

  public Vector3 GetDirTopPointInNet(Vector3 p0, Vector3 p1) {

    p0 = IngameUtility.GetXZ(p0);
    p1 = IngameUtility.GetXZ(p1);

    Vector3 ip;

    Vector3 t0 = IngameUtility.GetXZ(netPoints[0].position);
    Vector3 t1 = IngameUtility.GetXZ(netPoints[1].position);

    // Both lines are flattened first, so the crossing is found in the ground plane and then lifted
    // to net height.
    Math3d.LineLineIntersection(out ip, p0, p1 - p0, t0, t1 - t0);
    ip.y = GetHeightNet();
    return ip;
  }

  public float GetHeightNet() {

    return netPoints[0].position.y;
  }

  public TennisArea GetMoveArea(TennisDefine.CourtType courtType) {

    return areas[(int)courtType].move;
  }

  public AreaInfomation GetAttackArea(TennisDefine.CourtType courtType) {

    // Opposite side: courtType A (0) reads areas[1], and B (1) reads areas[0].
    int index = 1 - (int)courtType;
    return areas[index];
  }

  public AreaInfomation GetServeArea(TennisDefine.CourtType courtType) {

    int index = 1 - (int)courtType;
    return areas[index];
  }

  public AreaInfomation GetDefenceArea(TennisDefine.CourtType courtType) {

    return areas[(int)courtType];
  }

  public Vector3 GetPivot(TennisDefine.CourtType courtType) {

    return pivotPoints[(int)courtType].position;
  }

  public void GetAngleShot(TennisDefine.CourtType courtType, Vector3 pos, Vector3 dir, float size, out float angleA, out float angleB) {

    AreaInfomation area = GetAttackArea(courtType);

    // XZ 평면에서만 사용하기 때문에 y는 제외시켜준다
    pos = IngameUtility.GetXZ(pos);

    Vector3 target = area.shot.GetCenter();
    // size scales each corner toward the area centre, e.g. 0.5 halves its distance and 1 keeps the
    // area as authored.
    Vector3 p0 = target + ((area.shot.GetPoint(0) - target) * size);
    Vector3 p1 = target + ((area.shot.GetPoint(1) - target) * size);
    Vector3 dir0 = (p0 - pos).normalized;
    Vector3 dir1 = (p1 - pos).normalized;

    debugAngleP0 = p0;
    debugAngleP1 = p1;
    debugAngleDir0 = dir0;
    debugAngleDir1 = dir1;

    // Each angle is wrapped into (-180, 180] and multiplied by AngleDir taken about the up axis.
    angleA = TennisMath.NormalizeAngle(IngameUtility.AngleBetween(dir, dir0)) * IngameUtility.AngleDir(dir, dir0, Vector3.up);
    angleB = TennisMath.NormalizeAngle(IngameUtility.AngleBetween(dir, dir1)) * IngameUtility.AngleDir(dir, dir1, Vector3.up);
  }

  public void GetAngleShot_Serve(TennisDefine.CourtType courtType, Vector3 pos, Vector3 dir, out float angleA, out float angleB) {

    AreaInfomation area = GetServeArea(courtType);

    // XZ 평면에서만 사용하기 때문에 y는 제외시켜준다
    pos = IngameUtility.GetXZ(pos);

    // Serve corners are used as authored, with no size scaling.
    Vector3 dir0 = (area.serve.GetPoint(0) - pos).normalized;
    Vector3 dir1 = (area.serve.GetPoint(1) - pos).normalized;

    angleA = TennisMath.NormalizeAngle(IngameUtility.AngleBetween(dir, dir0)) * IngameUtility.AngleDir(dir, dir0, Vector3.up);
    angleB = TennisMath.NormalizeAngle(IngameUtility.AngleBetween(dir, dir1)) * IngameUtility.AngleDir(dir, dir1, Vector3.up);
  }

  public void GetLenghtShot(TennisDefine.CourtType courtType, Vector3 pos, Vector3 dir, float size, out float distMin, out float distMax) {

    AreaInfomation area = GetAttackArea(courtType);

    // XZ 평면에서만 사용하기 때문에 y는 제외시켜준다
    pos = IngameUtility.GetXZ(pos);

    // 숏 지점의 코트 영역을 벗어나지 않고, 최대 최소 값을 확인하여 위치를 구한다
    //          z2d    6
    //           |    \
    // x            
    //  ---------------------- 5    
    //           |        \
    // p0 --------------------- p1  p0p1 숏의 최대 거리
    //           |          \
    //  ---------------------- 4
    //           |           \
    //          p2            p3  p2p3 숏의 최소 거리
    //           |     o  \
    //  --------------------- 3 
    //           |       \
    //           |        \
    //  ---------------------
    Vector3 target = area.shot.GetCenter();
    Vector3 p0 = target + ((area.shot.GetPoint(0) - target) * size);
    Vector3 p1 = target + ((area.shot.GetPoint(1) - target) * size);
    Vector3 p2 = target + ((area.shot.GetPoint(2) - target) * size);
    Vector3 p3 = target + ((area.shot.GetPoint(3) - target) * size);

    debugLengthP0 = p0;
    debugLengthP1 = p1;
    debugLengthP2 = p2;
    debugLengthP3 = p3;

    Vector3 ip0, ip1;
    // The shot line from pos along dir is crossed with the far edge p0-p1 and the near edge p2-p3,
    // and the distances to those crossings bound how far the ball may go.
    Math3d.LineLineIntersection(out ip0, pos, dir, p0, p1-p0);
    Math3d.LineLineIntersection(out ip1, pos, dir, p2, p3 - p2);

    m_lineIntersection[0] = ip0;
    m_lineIntersection[1] = ip1;

    distMax = Vector3.Distance(pos, ip0);
    distMin = Vector3.Distance(pos, ip1);
  }

  public void GetLenghtShot_Serve(TennisDefine.CourtType courtType, Vector3 pos, Vector3 dir, out float distMin, out float distMax) {

    AreaInfomation area = GetServeArea(courtType);

    // XZ 평면에서만 사용하기 때문에 y는 제외시켜준다
    pos = IngameUtility.GetXZ(pos);

    Vector3 ip0, ip1;
    // Same edges as the shot version, read from the serve area's points 0-1 and 2-3 through
    // GetDirection.
    Math3d.LineLineIntersection(out ip0, pos, dir, area.serve.GetPoint(0), area.serve.GetDirection(1, 0));
    Math3d.LineLineIntersection(out ip1, pos, dir, area.serve.GetPoint(2), area.serve.GetDirection(3, 2));

    m_lineIntersection[0] = ip0;
    m_lineIntersection[1] = ip1;

    distMax = Vector3.Distance(pos, ip0);
    distMin = Vector3.Distance(pos, ip1);
  }

  public void GetHeightShot(TennisDefine.CourtType courtType, Vector3 pos, Vector3 forward, out float  h) {

    Vector3 dir = GetTopPointInNet() - pos;

    // Signed about the world right axis, giving the angle between forward and the direction to the
    // net top.
    h = TennisMath.NormalizeAngle(IngameUtility.AngleBetween(dir, forward)) * IngameUtility.AngleDir(dir, forward, Vector3.right);
  }

  public Vector3 GetRandomTargetPoint(TennisDefine.CourtType courtType, Vector3 size) {

    AreaInfomation area = GetDefenceArea(courtType);
    // The random point is drawn from the shot region of the given side's own area, with
    // randPointStep passed along.
    return area.shot.GetRandomPoint(size, randPointStep);
  }

  void OnDrawGizmos() {

    Gizmos.color = Color.red;
    Gizmos.DrawLine(debugAngleP0, debugAngleP0 - debugAngleDir0 * 10);
    Gizmos.DrawLine(debugAngleP1, debugAngleP1 - debugAngleDir1 * 10);

    Gizmos.color = Color.cyan;
    Gizmos.DrawLine(debugLengthP0, debugLengthP1);
    // The outline order p0, p1, p3, p2 walks around the edge of the scaled shot quad rather than
    // across it.
    Gizmos.DrawLine(debugLengthP1, debugLengthP3);
    Gizmos.DrawLine(debugLengthP3, debugLengthP2);
    Gizmos.DrawLine(debugLengthP2, debugLengthP0);

    // Only the intersection spheres depend on isGizmos; the lines above are always drawn.
    if (!isGizmos) return;

    Gizmos.color = Color.magenta;
    for (int i = 0; i < m_lineIntersection.Length; i++)
      Gizmos.DrawWireSphere(m_lineIntersection[i], 0.2f);
  }

  [System.Serializable]
  public class AreaInfomation {

    public TennisArea move;
    public TennisArea near;
    public TennisArea far;
    public TennisArea shot;
    public TennisArea serve;
  }
}
