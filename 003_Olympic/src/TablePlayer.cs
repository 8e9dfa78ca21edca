/*
 * Drives the player's paddle during play. On each late update the paddle either follows the touch
 * or, when there is no drag, hits any ball that crosses the paddle's screen point. In max fever a
 * hit waits for the camera smash before the ball is returned, and a normal return adds a share of
 * the fever gauge. The player serves at the start of play when WhoseServe returns 0.
 */
using UnityEngine;
using BaseCommon;

public class TablePlayer : MonoBehaviourObject
{
    public TableEquipment m_tableEquipment;
    public float colDistance = 1f;
    public Vector3 rotationLeft;
    public Vector3 rotationRight;
    public int chanceNumber = 10;

    private Camera m_gameCamera;
    private float m_fPaddleDistance;
    private bool m_isShot;

    void Start()
    {
        m_gameCamera = TableGameSystem.Instance.MainCamera;
        // This camera-to-paddle distance is fixed here and reused as the screen depth in
        // UpdateDrag, so the dragged paddle stays at this distance from the camera.
        m_fPaddleDistance = Vector3.Distance(m_gameCamera.transform.position, _position);

        TableMaingame.Instance.AddEvent_Begin(GameBase.GameState.Play, OnReadyGame);
        TableMaingame.Instance.AddEvent_LateUpdate(GameBase.GameState.Play, OnLateUpdate);

        //カラーチェンジ
        var _equip = EquipManager.Instance.m_listPlayerEqups.Find(x => x.SportKey.Equals(Olympic.Common.eSport.TableTennis));

        if (_equip != null)
        {
            var _renderer = m_tableEquipment.GetComponent<MeshRenderer>();

            BaseEquip _itemdata = TableManager.Instance.Equip.GetEquip(Olympic.Common.eSport.TableTennis, _equip.Level);

            _renderer.material.mainTexture = AssetBundleManager.Instance.GetEquipmentMap(_itemdata.AssetID, string.Empty);
        }
    }

    //_ サーブ
    private void OnReadyGame()
    {
        if (TableGameSystem.Instance.WhoseServe() != 0)
            return;

        TableBall.Instance.Serve(_position - Vector3.forward * 0.3f, 1, transform);
    }

    void OnLateUpdate()
    {
        // While a smash is waiting to call ShotBall, m_isShot blocks all further hit checks and
        // paddle movement.
        if (m_isShot)
            return;

        if (DragHelper.IsDraging)
        {
            UpdateDrag();
        }
        else
        {
            // 自動発射
            Vector3 position = IngameUtility.Convert3Dto2D(_position, m_gameCamera);
            Ray ray = m_gameCamera.ScreenPointToRay(position);
            RaycastHit[] rayCastHit = Physics.RaycastAll(ray);

            foreach (var hit in rayCastHit)
            {
                if (hit.collider.CompareTag("ball"))
                {
                    var tableBall = hit.collider.GetComponent<TableBall>();
                    if (tableBall == null)
                    {
                        tableBall = hit.collider.transform.parent.GetComponent<TableBall>();
                    }

                    // A ball counts only when it has not already been hit and its Time01 at the
                    // current time is above 0.5; the drag path uses the same test.
                    if (!tableBall.IsHit && tableBall.Time01(TableGameSystem.Instance.CurrentTime) > 0.5f)
                    {
                        HitBall(tableBall);
                    }
                }
            }
        }
    }

    private void UpdateDrag()
    {
        // UI
        Vector3 position = InputHelper.TouchPos;
        Camera uiCamera = TableGameSystem.Instance.UiCamera2D;

        // A touch that lands on a GUI-layer collider seen by the UI camera is ignored, and the
        // paddle stays where it is.
        if (Physics.Raycast(uiCamera.ScreenPointToRay(position), 10000, 1 << LayerMask.NameToLayer("GUI")))
        {
            return;
        }

        Ray ray = m_gameCamera.ScreenPointToRay(position);
        // Dragging uses a sphere cast of radius 0.5 rather than the thin ray of the automatic
        // check. The hit test runs before the paddle moves below, so HitBall measures from last
        // frame's paddle position.
        RaycastHit[] rayCastHit = Physics.SphereCastAll(ray, 0.5f);

        foreach (var hit in rayCastHit)
        {
            if (hit.collider.CompareTag("ball"))
            {
                var tableBall = hit.collider.GetComponent<TableBall>();
                if (tableBall == null)
                {
                    tableBall = hit.collider.transform.parent.GetComponent<TableBall>();
                }

                if (!tableBall.IsHit && tableBall.Time01(TableGameSystem.Instance.CurrentTime) > 0.5f)
                {
                    HitBall(tableBall);
                }
            }
        }

        //--- パドルの座標決定

        position.z = m_fPaddleDistance;
        _position = m_gameCamera.ScreenToWorldPoint(position);

        float t = InputHelper.TouchPos01.x;

        // The rotation interpolates the Euler angles by the touch's horizontal position: t of 0
        // gives rotationLeft, 1 gives rotationRight, and 0.5 gives the midpoint of the two.
        _rotation = Quaternion.Euler((rotationRight - rotationLeft) * t + rotationLeft);
    }

    private void HitBall(TableBall ball)
    {
        // Only the z gap counts: a ball at z 3.4 and a paddle at z 3.0 are 0.4 apart, which is a
        // hit with the default colDistance of 1.
        var distance = Mathf.Abs(ball._position.z - _position.z);
        if (distance < colDistance && !m_isShot)
        {
            m_isShot = true;
            if (TableGameSystem.Instance.IsMaxFever)
            {
                var camera = TableGameSystem.Instance.GameCamera as TableCamera;
                camera.Smash(ball._position, ShotBall);
            }
            else
            {
                ShotBall();
            }
        }
    }

    //_ 返球
    private void ShotBall()
    {
        Vector3 _returnPosition = TableBall.Instance.GetReturnPosition(Random.value);

        TableBall.Instance.Play(TableBall.Instance._position, _returnPosition, 0, TableGameSystem.Instance.IsMaxFever);

        m_tableEquipment.OnHit();

        // m_isShot is cleared only after the return, which turns hit checks back on.
        m_isShot = false;

        //---------------------------------
        if (TableGameSystem.Instance.IsMaxFever)
        {
            TableGameSystem.Instance.feverSystem.ClearFeverGauge();
        }
        else
        {
            //--- 1球あたりに溜まるチャージポイントを計算する。
            var feverPoint = TableGameSystem.Instance.feverSystem.MaxFeverGauge / chanceNumber;

            // With a MaxFeverGauge of 100 and chanceNumber 10, each return adds 10, so ten returns
            // fill the gauge; in max fever the smash empties the gauge instead.
            TableGameSystem.Instance.AddFeverPoint(feverPoint);
        }
    }
}
