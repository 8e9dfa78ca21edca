/*
 * Turns touches into shots. Each frame, Update eases the gun toward the last aim, asks ClayGun
 * whether the fire cooldown allows a shot, and fires at no more than two touch positions. A shot
 * is ignored over GUI sound buttons and re-aims the gun. While playing with bullets left, it
 * collects every active target close enough on screen, hits each one, plays the gun animation and
 * raises the callbacks. It then either reports a miss to ClayGameSystem or plays hit audio and
 * adds fever, with IsLockMiss holding back the miss path.
 */
using Olympic.Common;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClayFire : MonoBehaviourObject
{
    public GameObject clayGun;

    public ParticleSystem ptcMiss;

    private Quaternion m_targetRotation;

    public AudioClip audioChanceHit;
    public AudioClip audioHit;
    public AudioClip audioMiss;
    public AudioClip audioNoBullet;

    public Action onNoBullet;
    public Action<bool> onFire;
    public Action<int> onMultiShot;

    /// <summary>
    /// Cleared at the start of each shot and refilled by CollisionTarget, so it only ever holds the
    /// current shot's hits.
    /// </summary>
    private Queue<ClayTarget> m_collisionTarget = new Queue<ClayTarget>();

    ClayGun m_clayGun;

	private void Awake()
    {
        m_targetRotation = _transform.localRotation;
    }

    private void Start () {
        InitEquipment();
    }

    void InitEquipment()
    {
        m_clayGun = clayGun.GetComponent<ClayGun>();

        // If the player owns Skeet equipment, the gun mesh's texture is replaced by the map for
        // that equipment level; reading mesh.material gives this renderer its own material
        // instance.
        EquipDataAddLevelUp equip = EquipManager.Instance.m_listPlayerEqups.Find(x => x.SportKey.Equals(eSport.Skeet));
        if (equip != null)
        {
            MeshRenderer mesh = m_clayGun.transform.GetComponent<MeshRenderer>();

            var skeetEquipTable = TableManager.Instance.Equip.GetEquip(eSport.Skeet, equip.Level);
            mesh.material.mainTexture = AssetBundleManager.Instance.GetEquipmentMap(skeetEquipTable.AssetID, string.Empty);
        }
    }

    public void Init()
    {
        m_clayGun.Init();
    }

    private void Update()
    {
        // With t = deltaTime * 30 the gun closes a fixed share of the remaining angle each frame,
        // for example about half of it at 60 fps, so it eases in instead of snapping.
        _transform.localRotation = Quaternion.Slerp(_transform.localRotation, m_targetRotation, Time.deltaTime * 30.0f);

        UpdateMulti();
    }

    /// <summary>
    /// One cooldown check gates every touch in the frame, and reading Pressed or Press records the
    /// fire time. A held press is checked against ClayGun.Pressed; otherwise IsPress is checked
    /// against ClayGun.Press, which is always false unless isPressGun is set.
    /// </summary>
    private void UpdateMulti()
    {
        Vector3[] pos = MultiTouch.MultiTouchPos;

        bool check = false;
        if (InputHelper.IsPressed)
        {
            check = m_clayGun.Pressed;
        }
        else if (InputHelper.IsPress)
        {
            check = m_clayGun.Press;
        }

        if (check == false)
            return;

        int i = 0;
        foreach (Vector3 p in pos)
        {
            Shot(p);
            ++i;
            // i reaches 2 after the second shot, so a frame fires at most two touch positions.
            if (i > 1)
                break;
        }
    }

    void Shot(Vector3 pos)
    {
        Ray uiRay = ClayGameSystem.Instance.UiCamera2D.ScreenPointToRay(pos);

        // A tap that lands on a UIPlaySound component on the GUI layer is treated as a UI press,
        // not a shot.
        if (IngameUtility.RaycastAllComponent2D<UIPlaySound>(uiRay, 10000f, 1 << LayerMask.NameToLayer("GUI")))
            return;

        // The touch is projected 5000 units deep, and the gun's rotation is set to turn its
        // forward axis toward that point. This runs before the playing and bullet checks, so the
        // gun still re-aims outside play.
        Vector3 targetPos = ClayGameSystem.Instance.MainCamera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 5000f));
        Vector3 diff = targetPos - _position;
        m_targetRotation = Quaternion.FromToRotation(new Vector3(0, 0, 1), diff);

        m_collisionTarget.Clear();

        if (!ClayGameSystem.Instance.IsPlaying)
            return;

        if (ClayMaingame.Instance.clayRoundManager.IsRemainBullet() == false)
        {
            // The out-of-bullets sound and callback are skipped while the clip is already playing,
            // so rapid taps do not stack them.
            if (!AudioManager.Instance.IsPlaying(audioNoBullet))
            {
                AudioManager.Instance.PlayAudioClip(audioNoBullet);
                onNoBullet();
            };
            return;
        }

        CollisionTarget(pos, ClayGameSystem.Instance.TargetList);

        float prevPoint = ClayGameSystem.Instance.GameScore;

        if (m_collisionTarget.Count == 0)
        {
            Vector3 origin = ClayGameSystem.Instance.MainCamera.transform.position;
            // The miss effect is placed 10 to 15 units from the main camera along the aim
            // direction.
            ClayMaingame.Instance.clayEffectManager.PlayMiss(origin + diff.normalized * UnityEngine.Random.Range(10f, 15f));
        }

        // Hitting more than one target with a single shot raises onMultiShot with the hit count.
        bool needStopCombo = m_collisionTarget.Count > 1;
        bool isEgg = false;
        bool isHitted = false;

        foreach (ClayTarget target in m_collisionTarget)
        {
            target.Hit();
            isHitted = true;
        }

        m_clayGun.PlayShot(ClayGameSystem.Instance.IsMaxFever, !ClayGameSystem.Instance.IsMaxFever);

        if (onFire != null)
            onFire(isHitted);

        int diffPoint = (int)(ClayGameSystem.Instance.GameScore - prevPoint);

        if (ClayGameSystem.Instance.IsLockMiss)
        {
            if (!ClayGameSystem.Instance.IsMaxFever)
            {
                if (0 < m_collisionTarget.Count)
                {
                    if (isEgg)
                    {
                        ClayGameSystem.Instance.IsLockMiss = false;
                    }
                }
            }
        }

        if (onMultiShot != null && needStopCombo)
            onMultiShot(m_collisionTarget.Count);

        // With IsLockMiss set, a shot with no hits skips the miss penalty and takes the hit
        // branch, playing hit audio and, outside max fever, adding a fever point.
        if (m_collisionTarget.Count == 0 && !ClayGameSystem.Instance.IsLockMiss)
        {
            AudioManager.Instance.PlayAudioClip(audioMiss);
            ClayGameSystem.Instance.FailedFire();
        }
        else
        {
            if (ClayGameSystem.Instance.IsMaxFever)
            {
                AudioManager.Instance.PlayAudioClip(audioChanceHit);
            }
            else
            {
                ClayGameSystem.Instance.AddFeverPoint();
                AudioManager.Instance.PlayAudioClip(audioHit);
            }
        }
    }

    /// <summary>
    /// Each active target is projected to screen space with z zeroed, so the distance is measured
    /// in 2D pixels. The allowed radius is ShotCheckDistance times the target's hitDistanceRatio;
    /// for example, 160 px at a ratio of 1.5 becomes 240 px. HitDirection is positive when the
    /// target lies to the right of the touch.
    /// </summary>
    void CollisionTarget(Vector3 pos, List<ClayTarget> checkList)
    {
        float ratio = 1;
        for (int i = 0; i < checkList.Count; ++i)
        {
            if (!checkList[i].IsPlaying)
                continue;

            Vector3 target = ClayGameSystem.Instance.MainCamera.WorldToScreenPoint(checkList[i]._position);
            target.z = 0;
            if (ClayDefine.ShotCheckDistance * (checkList[i].hitDistanceRatio * ratio) >= Vector3.Distance(pos, target))
            {
                checkList[i].HitDirection = target.x - pos.x;
                m_collisionTarget.Enqueue(checkList[i]);
            }
        }
    }

    /// <summary>
    /// Locks out misses; Shot then skips FailedFire for empty shots until IsLockMiss is cleared.
    /// </summary>
    public void PlayMaxFever()
    {
        ClayGameSystem.Instance.IsLockMiss = true;
    }
}
