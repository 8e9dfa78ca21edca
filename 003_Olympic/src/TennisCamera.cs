/*
 * Drives the tennis view camera and the racket: once Play() is called, each late update eases the
 * camera from its starting position toward an offset scaled from the ball's position, and the
 * ready-state event snaps it back. Swing plays a left or right racket clip and then returns to
 * clip 0. Smash lowers Time.timeScale through a coroutine that fires the shot callback between a
 * slow-down phase and a recovery phase, with IsSmash true throughout.
 */
using UnityEngine;
using System;
using System.Collections;
using Olympic.Common;

public class TennisCamera : IngameCamera {

  public TennisBackground background;
  public GameObject racket;
  public MeshRenderer racketRenderer;
  public Camera cameraTennis;
  public bool IsSmash { get; private set; }
  public ParticleSystem ptcsSmash;
  public float minTimeScale;
  public Vector3 ratioRange;
  public Vector3 moveSpeed;

  Animation m_animation;
  string[] m_animationNames;
  Vector3 m_position;
  Vector3 m_followOffset;
  bool isPlay;
  Action onEventShot;

  void Start() {

    // 처음 시작할 때 준비 상태에 올 때 Reset 호출
    TennisMainGame.Instance.AddEvent_Begin(GameBase.GameState.Ready, OnReadyGame);
    // 경기 시작할 때 감독 카메라 위치 갱신
    TennisMainGame.Instance.AddEvent_LateUpdate(GameBase.GameState.Play, OnLateUpdatePlay);

    // Base position that every follow offset is added to and that OnReadyGame restores.
    m_position = transform.position;

    m_animation = racket.GetComponent<Animation>();
    IngameUtility.FindAnimNames(m_animation, ref m_animationNames);
    // Clip 0 is the clip played after each swing, and Swing uses clips 1 and 2, so the racket
    // needs at least three clips.
    IngameUtility.PlayAnim(m_animation, m_animationNames, 0, false, 0.5f);

    // The racket texture is replaced only when the player holds tennis equipment, using the asset
    // for that equipment's level.
    EquipDataAddLevelUp equipData = EquipManager.Instance.m_listPlayerEqups.Find(x => x.SportKey.Equals(eSport.Tennis));
    if (equipData != null)
    {
      BaseCommon.BaseEquip racketData = TableManager.Instance.Equip.GetEquip(eSport.Tennis, equipData.Level);
      racketRenderer.material.mainTexture = AssetBundleManager.Instance.GetEquipmentMap(racketData.AssetID);
    }
  }

  void OnReadyGame() {

    transform.position = m_position;
    m_followOffset = Vector3.zero;
    isPlay = false;
  }

  void OnLateUpdatePlay() {

    if (!isPlay) return;

    // 원하는 위치
    Vector3 pos = transform.position;
    // Target offset is the ball position scaled per axis, e.g. ball x 4 with ratioRange.x 0.5
    // gives an x target of 2.
    pos.x = TennisBall.Instance._position.x * ratioRange.x;
    pos.y = TennisBall.Instance._position.y * ratioRange.y;
    pos.z = TennisBall.Instance._position.z * ratioRange.z;

    // m_followOffset closes a fraction of its gap to the target each frame, e.g.
    // deltaTime 0.02 and moveSpeed 5 closes 10% per frame; deltaTime times moveSpeed above 1
    // overshoots.
    m_followOffset.x += (pos.x - m_followOffset.x) * Time.deltaTime * moveSpeed.x;
    m_followOffset.y += (pos.y - m_followOffset.y) * Time.deltaTime * moveSpeed.y;
    m_followOffset.z += (pos.z - m_followOffset.z) * Time.deltaTime * moveSpeed.z;

    // 부드럽게 위치 변경
    transform.position = m_position + m_followOffset;
  }

  public void Play() {

    isPlay = true;
  }

  public void Swing(Vector3 force) {

    // A negative x force picks clip 1, and anything else picks clip 2.
    int index = force.x < 0 ? 1 : 2;

    // Stopping the pending CoSwing means only the newest swing later returns the racket to clip 0.
    // Stopping by name works because the coroutine is also started by name.
    if (m_animation.IsPlaying(m_animationNames[1]) || 
      m_animation.IsPlaying(m_animationNames[2])) StopCoroutine("CoSwing");

    StartCoroutine("CoSwing", index);
  }

  IEnumerator CoSwing(int index) {
    yield return IngameUtility.WaitForAnimation(m_animation, m_animationNames[index]);
    IngameUtility.PlayAnim(m_animation, m_animationNames, 0, false, 0.5f);
  }

  public void Smash(Vector3 target, Action onAction) {

    IsSmash = true;
    // The coroutine runs to its first yield inside this call, so it captures the scale before it
    // is lowered. onEventShot is assigned afterwards but is read only after the first loop ends.
    StartCoroutine("CoSmash", Time.timeScale);
    Time.timeScale = minTimeScale;
    ptcsSmash.transform.position = target;
    onEventShot = onAction;
  }

  IEnumerator CoSmash(float timeScale) {
    
    IngameUtility.IgnoreTimeScale timer = new IngameUtility.IgnoreTimeScale();
    timer.Reset();
    background.FeverMode();

    if (!ptcsSmash.gameObject.activeSelf) ptcsSmash.gameObject.SetActive(true);

    ptcsSmash.transform.position = TennisBall.Instance._position;
    ptcsSmash.Play();

    do {
      timer.Update(1.25f);
      // The ease input saturates once RunningTime reaches 1/60, so the slow-down is almost
      // immediate, while the loop lasts until RunningTime reaches 1.
      float easeDelta = IngameUtility.easeOutQuint(0, 1f, Mathf.Clamp01(timer.RunningTime * 60));
      Time.timeScale = IngameUtility.linear(timeScale, minTimeScale, easeDelta);
      ptcsSmash.transform.position = TennisBall.Instance._position;
      yield return null;
    } while (timer.RunningTime < 1);

    // The reached scale overwrites the public minTimeScale, which carries into later smashes, and
    // the recovery loop eases from it back to the captured scale.
    minTimeScale = Time.timeScale;
    ptcsSmash.Stop();
    background.DefaultMode();

    if (onEventShot != null) onEventShot();

    timer.Reset();
    do {
      timer.Update(3);
      float easeDelta = IngameUtility.easeOutQuint(1, 0, Mathf.Clamp01(timer.RunningTime));
      Time.timeScale = IngameUtility.linear(timeScale, minTimeScale, easeDelta);
      yield return null;
    } while (timer.RunningTime < 1);

    // Restores the captured scale exactly rather than relying on the last eased value.
    Time.timeScale = timeScale;
    IsSmash = false;
    yield return null;
  }

  void OnDrawGizmos() {

    Gizmos.color = Color.red;
    Gizmos.DrawLine(transform.position, IngameUtility.GetXZ(transform.position));

    Gizmos.color = Color.yellow;
    IngameUtility.DrawGizmosCircleXZ(transform.position, 0.1f);
    IngameUtility.DrawGizmosCircleXZ(IngameUtility.GetXZ(transform.position), 0.1f);

    Gizmos.color = Color.white * 0.75f;
    Matrix4x4 tempMatrix = Gizmos.matrix;
    Gizmos.matrix = Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one);
    {
      // For an orthographic camera, a box is drawn in camera space: width 2*size*aspect, height
      // 2*size, and depth far minus near, centred between the planes. For example, size 5 and
      // aspect 1.5 give a 15 by 10 box.
      if (cameraTennis.orthographic) {
        float spread = cameraTennis.farClipPlane - cameraTennis.nearClipPlane;
        float center = (cameraTennis.farClipPlane + cameraTennis.nearClipPlane) * 0.5f;
        Gizmos.DrawWireCube(new Vector3(0, 0, center), new Vector3(cameraTennis.orthographicSize * 2 * cameraTennis.aspect, cameraTennis.orthographicSize * 2, spread));
      } else {
        Gizmos.DrawFrustum(Vector3.zero, cameraTennis.fieldOfView, cameraTennis.farClipPlane, cameraTennis.nearClipPlane, cameraTennis.aspect);
      }
    }
    // Restoring the matrix keeps later gizmo drawing in world space.
    Gizmos.matrix = tempMatrix;
  }
}
