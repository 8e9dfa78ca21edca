/*
 * Drives one kicked ball from the kick until it is put away. Shot unfreezes the rigidbody, applies
 * the kick force and spin, and starts two loops. FixedUpdate sweeps a ray along the path moved
 * since the last step to find a backboard or goal, and LateUpdate turns swipes read from the
 * shooter's drag helper into an extra sideways force. A flight ends by a goal, a backboard hit or
 * a 2.1 second timeout in Update, and each of these goes through Stop, which reports hit or miss
 * to the shot's callback and hides the ball through CoHide. Reset puts a pooled ball back at a
 * start point, frozen and with its collider off.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Olympic.Common;

public class SoccerBall : MonoBehaviourObject
{
    public Vector3 flyTorque = new Vector3(0f, 0f, 100);
    public TrailRenderer feverTrail;
    public TrailRenderer trail;
    public Transform ChildTransform;

    /// <summary>
    /// These flags guard Awake and Start so Initialize can run them before Unity does without
    /// repeating their setup.
    /// </summary>
    private bool m_isAwake;
    private bool m_isStart;

    private bool m_isFly;
    private bool m_isCollistion;
    /// <summary>
    /// Set when a drag sample is started, and cleared when the sample is used, when the helper is
    /// not dragging, or when the press ends, so a held press runs only one sample at a time.
    /// </summary>
    private bool m_isDragClick;
    private bool m_isMaxFever;
    private bool m_isGoginGudgment;
    private bool m_isHide;

    private SoccerEquipment m_SoccerEquipment;

    private DragHelper2 m_dragHelper;
    private Vector3 m_lastPosition;
    /// <summary>
    /// Steering force built up from swipes; it is added every LateUpdate while flying and decays
    /// toward zero.
    /// </summary>
    private Vector3 m_sideForce = Vector3.zero;


    /// <summary>
    /// Countdown that the raycast goal check waits for; Shot sets it to 0, so checks begin on the
    /// first physics step.
    /// </summary>
    private float m_controlDelayTime;
    /// <summary>
    /// Flight timeout in seconds; when it runs out, Update stops the ball as a miss.
    /// </summary>
    private float m_stopTime;
    /// <summary>
    /// CoHide restores m_baseScale, while Restoration eases back to m_ballScale; both are taken
    /// from the starting local scale.
    /// </summary>
    private Vector3 m_baseScale;
    private Vector3 m_ballScale = Vector3.one;

    /// <summary>
    /// Stop calls this with true for a miss and false for a goal.
    /// </summary>
    private Action<bool> onCollision;

    /// <summary>
    /// True from Shot until CoHide finishes putting the ball away.
    /// </summary>
    public bool IsHide
    {
        get { return m_isHide; }
    }

    public bool IsFlying
    {
        get { return m_isFly; }
    }

    public bool IsFever
    {
        get { return m_isMaxFever; }
    }

    /// <summary>
    /// Set once a goal has been reported for this shot; Shot clears it.
    /// </summary>
    public bool IsGoginGudgment
    {
        get { return m_isGoginGudgment; }
    }

    void Awake()
    {
        if (!m_isAwake)
        {
            // The ball stays frozen until a shot releases it.
            _rigidbody.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
            m_lastPosition = _transform.position;
            m_isAwake = true;
        }
    }

    void Start()
    {
        if (!m_isStart)
        {
            InitEquipment();
            m_isStart = true;
            m_ballScale = _transform.localScale;
        }
    }

    void FixedUpdate()
    {
        if (m_isCollistion)
        {
            // Inside FixedUpdate, Time.deltaTime gives the fixed step, so the delay counts down in
            // physics time.
            m_controlDelayTime -= Time.deltaTime;
            if (m_controlDelayTime <= 0f)
            {
                CollisionCheckUpdate();
            }
        }
    }

    void Update()
    {
        if (m_stopTime > 0f)
        {
            m_stopTime -= Time.deltaTime;

            if (m_stopTime <= 0f)
            {
                m_stopTime = 0f;
                // The timeout was reached with no goal or backboard hit, so the shot counts as a
                // miss.
                Stop(true);
            }
        }
    }

    void LateUpdate()
    {
        if (m_isFly)
        {
            BallControlUpdate();
        }
    }

    /// <summary>
    /// Casts along the segment from the previous check's position to the current one, then moves
    /// that origin forward, so successive calls cover the whole path without gaps even when the
    /// ball moves far in one step.
    /// </summary>
    private RaycastHit[] Raycast()
    {
        Vector3 curPosition = _transform.position;
        Ray ray = new Ray(m_lastPosition, curPosition - m_lastPosition);
        float distance = Vector3.Distance(m_lastPosition, curPosition);

        m_lastPosition = curPosition;

        return Physics.RaycastAll(ray, distance);
    }

    private void CollisionCheckUpdate()
    {
        Vector3 curPosition = _transform.position;
        RaycastHit[] hits = Raycast();
        // Hits are handled in the order RaycastAll returns them; items, hurdles and other balls
        // are ignored, and the first backboard or goal tag found ends the check.
        foreach (RaycastHit hit in hits)
        {
            if (hit.collider != null)
            {
                switch (hit.collider.tag)
                {
                    case "item":
                    case "hurdle":
                    case "ball":
                        {
                            
                        }
                        break;
                    case "backboard":
                        {
                            // A backboard hit ends the shot as a miss.
                            Stop(true);
                            return;
                        }
                    case "soccer_targetnormal":
                    case "goalline1":
                        {
                            // With fever the first goal hit scores Target1, otherwise Default;
                            // either way the first goal hit ends the check.
                            if (m_isMaxFever)
                            {
                                Goal(SoccerDefine.GoalType.Target1);
                                return;
                            }
                            else
                            {
                                Goal(SoccerDefine.GoalType.Default);
                                return;
                            }
                        }
                        break;
                }
            }

        }
    }

    private void Goal(SoccerDefine.GoalType _goalType)
    {
        // The goal is reported first, then marked as judged, and the ball stops as a non-miss,
        // which gives CoHide its 1.2 second delay.
        SoccerGameSystem.Instance.Goal(_position, _goalType, m_isMaxFever);
        m_isGoginGudgment = true;
        Stop(false);

        // A nonzero bonus count loses one per goal, and when the clamped result is 0 the camera
        // plays its finish effect. For example, 1 becomes 0 and triggers it, and a negative count
        // also clamps to 0 and triggers it.
        if (SoccerGameSystem.Instance.LastBonusCount != 0)
        {
            SoccerGameSystem.Instance.LastBonusCount--;
            int count = Mathf.Max(SoccerGameSystem.Instance.LastBonusCount, 0);
            if (count == 0)
                ((SoccerCamera)GameBase.BaseInstance.gameCamera).PlayFinish();
        }
    }

    private void BallControlUpdate()
    {
        // With no drag helper there is nothing to read swipes from, so the ball flies unsteered.
        if (m_dragHelper == null || !m_isFly)
        {
            return;
        }

        if (m_sideForce.magnitude > 0f)
        {
            // The force is scaled by the fixed step, then loses that same fraction of itself on
            // each call. With a step of 0.02 it shrinks by 2% per frame, and it is zeroed once its
            // length falls to Mathf.Epsilon.
            _rigidbody.AddForce(m_sideForce * Time.fixedDeltaTime);
            m_sideForce -= m_sideForce * Time.fixedDeltaTime;
            if (m_sideForce.magnitude <= Mathf.Epsilon)
            {
                m_sideForce = Vector3.zero;
            }
        }

        if (InputHelper.IsPress)
        {
            // Starts one short drag sample per press; the helper is played with 0 and 0.05 as its
            // arguments.
            if (!m_dragHelper.IsDraging && !m_isDragClick)
            {
                m_isDragClick = true;
                m_dragHelper.Play(0f, 0.05f);
            }

            if (m_dragHelper.IsDraging)
            {
                // A sample is used once it has more than three points: vector 0 is flattened to
                // the screen plane, then positive y is halved and negative y is scaled by 1.3.
                if (m_dragHelper.GetCount > 3)
                {
                    Vector3 force = m_dragHelper.GetVector(0);
                    force.z = 0f;
                    force.y *= Mathf.Sign(force.y) > 0f ? 0.5f : 1.3f;

                    float value = Mathf.Abs(force.magnitude);
                    if (value > Mathf.Epsilon)
                    {
                        // The length goes through IngameUtility.Liner with the ranges 0–0.05 and
                        // 0–2300, and the direction is turned from camera space to world space
                        // before it is added.
                        value = IngameUtility.Liner(0f, 0.05f, value, 0f, 2300f);
                        m_sideForce += (Camera.main.transform.rotation * force.normalized) * value;

                        // Sideways steering is capped at ±2500 and upward steering at 1500;
                        // downward y has no cap.
                        if (m_sideForce.x > 0f)
                        {
                            m_sideForce.x = Mathf.Min(m_sideForce.x, 2500f);
                        }
                        else
                        {
                            m_sideForce.x = Mathf.Max(m_sideForce.x, -2500f);
                        }

                        m_sideForce.y = Mathf.Min(m_sideForce.y, 1500f);
                    }

                    // Stopping the helper and clearing the flag lets the next frame of a held
                    // press start a new sample.
                    m_dragHelper.Stop();
                    m_isDragClick = false;
                }
            }
            else
            {
                m_isDragClick = false;
            }
        }
        else
        {
            m_isDragClick = false;
        }
    }

    /// <summary>
    /// Clears the steering state shared with BallControlUpdate, first running Awake and Start if
    /// Unity has not yet done so, so a pooled ball can be reset before its first frame.
    /// </summary>
    private void Initialize()
    {
        if (!m_isAwake)
        {
            Awake();
        }

        if (!m_isStart)
        {
            Start();
        }

        if (m_dragHelper != null)
        {
            m_dragHelper.Stop();
        }

        
        // Dropping the helper keeps a later Shot with no parent from steering with the previous
        // shooter's input.
        m_dragHelper = null;
        m_isDragClick = false;
        m_sideForce = Vector3.zero;
    }

    public void Reset(Vector3 position)
    {
        Initialize();
        // With the collider off and the rigidbody frozen, the ball sits at the start point with no
        // physics until Shot.
        _rigidbody.GetComponent<Collider>().enabled = false;
        _rigidbody.velocity = Vector3.zero;
        _rigidbody.angularVelocity = Vector3.zero;
        _rigidbody.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
        m_isFly = false;
        m_isCollistion = false;
        trail.enabled = false;
        _transform.position = position;
    }

    /// <summary>
    /// Each call adds one to SoccerAISystem's shot count. Stop must run later, through a goal, a
    /// backboard hit or the timeout, for the collision callback to fire and the ball to be
    /// recycled.
    /// </summary>
    public void Shot(Vector3 force, SoccerPlayer parent ,Action<bool> collision, bool isFever)
    {
        SoccerAISystem.Instance.ShotMaxCount++;
        m_isMaxFever = isFever;
        onCollision = collision;

        if (parent != null)
        {
            m_dragHelper = parent.dragHelper;
        }

        feverTrail.gameObject.SetActive(false);
        m_isGoginGudgment = false;
        m_isFly = true;
        m_isCollistion = true;
        m_isHide = true;
        m_lastPosition = this.transform.position;

        // The depth force grows by 20%. For example, a kick of (0, 300, 1000) becomes (0, 300,
        // 1200) before it is normalized and applied.
        force.z += force.z * 0.2f;
        Vector3 moveDir = force.normalized;

        // The spin axis is built from the direction as (x, -z, y) and scaled by 100, negated when
        // the kick has positive x, so kicks to either side spin in opposite senses.
        float offset = moveDir.x > 0f ? -100f : 100f;
        _rigidbody.maxAngularVelocity = 200f;
        _rigidbody.GetComponent<Collider>().enabled = true;
        _rigidbody.AddForce(force);
        _rigidbody.AddTorque(new Vector3(moveDir.x,-moveDir.z, moveDir.y) * offset);
        _rigidbody.constraints = RigidbodyConstraints.None;
        if (m_SoccerEquipment != null)
        {
            m_SoccerEquipment.KickAudioPlay();
            m_SoccerEquipment.KickParticlePlay();
            m_SoccerEquipment.KickShootAudioPlay();
            m_SoccerEquipment.BallFlyAudioPlay();
        }
        // A shot that has not ended within 2.1 seconds is stopped as a miss by Update.
        m_stopTime = 2.1f;
        m_controlDelayTime = 0f;
        trail.enabled = true;
    }

    /// <summary>
    /// Ends steering only; the raycast goal check and the timeout keep running.
    /// </summary>
    public void StopFly()
    {
        m_isFly = false;
    }

    /// <summary>
    /// Shared end of every shot: clears the steering state, fires the callback with _isMiss, then
    /// hides the ball.
    /// </summary>
    public void Stop(bool _isMiss)
    {
        Initialize();

        m_stopTime = 0f;
        m_isFly = false;
        m_isCollistion = false;
        if (onCollision != null)
        {
            onCollision(_isMiss);
        }
        StartCoroutine(CoHide(_isMiss));
        
    }

    /// <summary>
    /// A miss is cleaned up after one frame and a goal after 1.2 seconds. Then the ball is frozen
    /// and given back its starting scale, and its parent is returned to the pool.
    /// </summary>
    private IEnumerator CoHide(bool _isMiss)
    {
        if (_isMiss)
        {
            yield return null;
        }
        else
        {
            yield return new WaitForSeconds(1.2f);
        }
        m_sideForce = Vector3.zero;
        _rigidbody.velocity = Vector3.zero;
        _rigidbody.angularVelocity = Vector3.zero;
        _rigidbody.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
        _rigidbody.GetComponent<Collider>().enabled = false;
        _transform.localScale = m_baseScale;
        m_isHide = false;
        m_isFly = false;
        m_isCollistion = false;
        trail.enabled = false;
        feverTrail.gameObject.SetActive(false);
        _transform.parent.Recycle();
    }

    public void Restoration()
    {
        StartCoroutine(CoDecrease());
    }

    /// <summary>
    /// Eases the scale from its current value back to m_ballScale; value rises by 6 per second, so
    /// the loop lasts about a sixth of a second.
    /// </summary>
    private IEnumerator CoDecrease()
    {
        float value = 0f;
        Vector3 saveScale = this.transform.localScale;

        do
        {
            value += Time.deltaTime * 6f;
            _transform.localScale = Vector3.Lerp(saveScale, m_ballScale, IngameUtility.easeOutCirc(0f, 1f, value));
            yield return null;
        }
        while (value < 1.0f);
    }

    protected void SetSoccerEquipment(SoccerEquipment ball)
    {
        m_SoccerEquipment = ball;
    }

    /// <summary>
    /// Records the base scale and finds the child SoccerEquipment. When the player has football
    /// equipment, the ball texture is replaced by the one tied to that equipment's level.
    /// </summary>
    private void InitEquipment()
    {
        m_baseScale = _transform.localScale;
        m_SoccerEquipment = this.GetComponentInChildren<SoccerEquipment>();
        EquipDataAddLevelUp equip = EquipManager.Instance.m_listPlayerEqups.Find((x) => { return x.SportKey.Equals(eSport.Football); });
        if (equip != null)
        {
            MeshRenderer mesh = m_SoccerEquipment.GetComponent<MeshRenderer>();
            BaseCommon.BaseEquip eqip = TableManager.Instance.Equip.GetEquip(eSport.Football, equip.Level);
            mesh.material.mainTexture = AssetBundleManager.Instance.GetEquipmentMap(eqip.AssetID, string.Empty);
        }
    }
}
