/*
 * Drives one tennis player on one side of the court. It subscribes to the main game's state
 * callbacks. In every Play frame it runs the current rally phase held in onCurrUpdate (serve,
 * wait, return or shot), then steers its position toward m_target with a seek behaviour. Phase
 * changes go through ChangeUpdate, and IsChangeUpdate reports the first frame of a new phase so
 * that each phase runs its setup once. Animation events on TennisCharEvent trigger the hits:
 * OnShot builds a three-point curve and launches the shared TennisBall. When m_drag is set, touch
 * drags after the ball crosses the net are turned into a hit by DragShot.
 */
using System;
using UnityEngine;

public class TennisEnemy : MonoBehaviourObject
{
    public enum Anim
    {
        Idle,

        MoveR,
        MoveL,

        Serve,

        ForeHand,
        ForeHandFailed,

        BackHand,
        BackHandFailed,

        Success,
        Failure,

        Count,
    }

    public enum Shot
    {
        Default,
        Lobbing,
        Smash,

        Count,
    }

    public enum State
    {
        None,
        Serve,
        Wait,
        Return,
        Shot,
        End,
    }

    public TennisDefine.CourtType courtType;

    public GameObject shadowObject;

    public TennisCourtInformation court;

    public ParticleSystem ptcsShot;

    public AudioClip audioChance;

    public float mass = 1f;
    public float maxVelocity = 3f;

    public float maxSpeed = 3f;
    public float maxForce = 3f;

    public float radius = 1f;
    public float height = 1f;

    public float seekSlowingRadius = 0.5f;

    public int maxChancePercent = 100;

    public Vector2 addChancePercent;

    public TennisDrag m_drag;
    public TennisMyArea m_myArea;
    public TennisBallSpeed m_ballSpeed;

    private Vector3 m_shotForce = Vector3.zero;

    private TennisCharEvent m_charEvent;
    private GameObject m_gobjChar;
    private Transform m_transHand;

    private Animation m_animChar;
    private string[] m_animNames;

    private TennisBall m_ball;

    private Quaternion m_rotation;

    private Vector3 m_position;

    private Vector3 m_target;
    private Vector3 m_velocity;
    private Vector3 m_steering;

    private Vector3 m_desiredVelocity;

    private float m_distance;

    private float m_chancePercent;

    private bool m_isCollisionDrag;
    private bool m_isServe;
    private bool m_isDrag;

    private int m_returnCount;

    private Action onFinishMove;

    private Action onPrevUpdate;
    private Action onCurrUpdate;

    /// <summary>
    /// Caches the placed pose. OnReadyGame reapplies m_rotation every round, and setting m_target
    /// equal to m_position keeps the seek at rest until a move is requested.
    /// </summary>
    private void Awake()
    {
        m_position = transform.position;
        m_rotation = transform.rotation;

        m_target = m_position;

        onPrevUpdate = null;
        onCurrUpdate = null;

        // Drag input is read only when m_drag is assigned; stopping it here makes every round
        // begin with no drag in progress.
        if (null != m_drag)
        {
            m_drag.Stop();
        }
    }

    /// <summary>
    /// Only an instance whose courtType is B subscribes to Intro, Play and Finish, so character
    /// spawning, serving and end animations run only for that side. Every instance registers the
    /// Initialize, Ready and per-frame Play handlers.
    /// </summary>
    private void Start()
    {
        if (courtType == TennisDefine.CourtType.B)
        {
            // Intro
            TennisMainGame.Instance.AddEvent_Begin(GameBase.GameState.Intro, OnIntroGame);

            // Play
            TennisMainGame.Instance.AddEvent_Begin(GameBase.GameState.Play, OnPlayGame);

            // Finish
            TennisMainGame.Instance.AddEvent_Begin(GameBase.GameState.Finish, OnFinishGame);
        }

        TennisMainGame.Instance.AddEvent_Begin(GameBase.GameState.Initialize, OnInitGame);
        TennisMainGame.Instance.AddEvent_Begin(GameBase.GameState.Ready, OnReadyGame);
        TennisMainGame.Instance.AddEvent_Update(GameBase.GameState.Play, OnUpdatePlay);
        TennisMainGame.Instance.AddEvent_LateUpdate(GameBase.GameState.Play, OnLateUpdatePlay);
    }

    /// <summary>
    /// The ball singleton must be cached before anything else uses m_ball. OnReadyGame is called
    /// here so the player is already placed before the first Ready.
    /// </summary>
    private void OnInitGame()
    {
        m_ball = TennisBall.Instance;

        OnReadyGame();

        Vector3 forward = transform.rotation * Vector3.forward * 100f;
        court.GetLenghtShot(courtType, Vector3.zero, forward, 1f, out float minDist, out float maxDist);
    }

    /// <summary>
    /// Resets the smash chance meter and replaces any earlier character model with a fresh one.
    /// Animation names are collected only once, and SetAnimation indexes them by Anim value, so
    /// entry i of m_animNames plays Anim i.
    /// </summary>
    private void OnIntroGame()
    {
        m_chancePercent = 0f;

        if (m_gobjChar != null)
        {
            Destroy(m_gobjChar);
        }

        m_gobjChar = GetCharacter();
        m_gobjChar.SetActive(true);

        m_animChar = m_gobjChar.GetComponent<Animation>();

        m_charEvent = m_gobjChar.GetComponent<TennisCharEvent>();

        // The ball is held at this transform and tossed from it during the serve.
        m_transHand = m_gobjChar.FindGameObject("Bip001 L Finger1").transform;

        if (m_animNames == null || m_animNames.Length == 0)
        {
            m_animChar.FindAnimNames(ref m_animNames);
        }
    }

    private void OnReadyGame()
    {
        TennisCourtInformation.AreaInfomation area = court.GetDefenceArea(courtType);

        // The start point is area.far point 0 moved by a quarter of the GetDirection(1, 0) vector,
        // because normalized times magnitude gives back that same vector. For example, a vector of
        // length 8 moves the player 2 units.
        Vector3 dir = area.far.GetDirection(1, 0);
        m_position = area.far.GetPoint(0) + dir.normalized * dir.magnitude * 0.25f;

        // Setting the target to the new position stops the seek from pulling the player back
        // toward last round's target.
        m_target = m_position;

        m_returnCount = 0;

        transform.position = m_position;
        transform.rotation = m_rotation;

        SetAnimation(Anim.Idle);

        StopDrag();
    }

    private void OnPlayGame()
    {
        m_ball.Reset();

        ChangeUpdate(OnUpdateServe);
    }

    /// <summary>
    /// Any pending move callback runs now instead of firing later. The side that last hit the ball,
    /// which is its Owner, plays Success.
    /// </summary>
    private void OnFinishGame()
    {
        if (onFinishMove != null)
        {
            onFinishMove();
            onFinishMove = null;
        }

        if (m_ball.Owner == this)
        {
            SetAnimation(Anim.Success);
        }
        else
        {
            SetAnimation(Anim.Failure);
        }
    }

    /// <summary>
    /// The phase handler runs before the seek, so a move requested in this frame is already steered
    /// in the same frame.
    /// </summary>
    private void OnUpdatePlay()
    {
        if (onCurrUpdate != null)
        {
            onCurrUpdate();
        }

        UpdateSeek();
    }

    /// <summary>
    /// Drag input is read only when the opponent made the last hit and the ball has crossed the
    /// net. The first press starts a drag, clears the phase handler so the AI stops acting, and
    /// hides the model and its shadow. Later frames feed the drag.
    /// </summary>
    private void OnLateUpdatePlay()
    {
        if (null == m_ball)
        {
            return;
        }

        if (this == m_ball.Owner || m_ball.IsNetOver == false)
        {
            return;
        }

        if (null != m_drag)
        {
            if (m_isDrag == false)
            {
                if (InputHelper.IsPressed)
                {
                    m_isDrag = true;

                    UpdateDragStart();

                    ChangeUpdate(null);

                    if (null != m_gobjChar && m_gobjChar.activeSelf)
                    {
                        m_gobjChar.SetActive(false);
                        shadowObject.SetActive(false);
                    }
                }
            }
            else
            {
                UpdateDragPlay();
            }
        }
    }

    /// <summary>
    /// On entry the ball is shown in the hand, owned by this player, and the serve animation
    /// starts. For as long as onEventServe stays set, the ball follows the hand every frame.
    /// </summary>
    private void OnUpdateServe()
    {
        if (IsChangeUpdate())
        {
            m_ball.SetActive(true);

            m_ball.Reset();

            m_ball.transform.position = m_transHand.position;
            m_ball.Owner = this;

            m_charEvent.onEventServe = OnReadyServe;

            SetAnimation(Anim.Serve);
        }

        if (m_charEvent.onEventServe != null)
        {
            m_ball.transform.position = m_transHand.position;
        }
    }

    /// <summary>
    /// Toss: throws the ball straight up from the hand at 4 units and arms the shot event, so the
    /// strike frame of the animation calls OnPlayServe.
    /// </summary>
    private void OnReadyServe()
    {
        m_ball.IsServe = true;
        m_ball.Settings(m_transHand.position, Vector3.up * 4f);
        m_ball.Play(false, false);

        m_charEvent.onEventShot = OnPlayServe;
    }

    /// <summary>
    /// The phase switches to Wait first. Setting m_isServe makes OnShot use the serve angle and
    /// length and leaves m_returnCount unchanged.
    /// </summary>
    private void OnPlayServe()
    {
        // 공 뿌린다.
        ChangeUpdate(OnUpdateWait);

        m_ball.IsServe = false;

        m_isServe = true;
        OnShot();

        (TennisGameSystem.Instance.GameCamera as TennisCamera).Play();
    }

    /// <summary>
    /// The player moves to Return only when all three hold: the ball reports that it can be
    /// returned, it is not a serve toss, and the opponent hit it last.
    /// </summary>
    private void OnUpdateWait()
    {
        if (IsChangeUpdate())
        {
            SetAnimation(Anim.Idle);
        }

        if (m_ball.IsReturn && m_ball.IsServe == false && m_ball.Owner != this)
        {
            m_ball.IsShot = false;

            ChangeUpdate(OnUpdateReturn);
        }
    }

    /// <summary>
    /// On entry the player scans the ball's contact record for the first point whose ground
    /// position lies inside this side's move area. Each point is tested with a downward ray from
    /// 0.5 units above it, and the player heads for the first match. An empty record sends the
    /// player straight back to Wait.
    /// </summary>
    private void OnUpdateReturn()
    {
        if (IsChangeUpdate())
        {
            if (m_ball.ContectRecord.Count > 0)
            {
                Vector3 target = Vector3.zero;
                float time = 0f;

                TennisCourtInformation.AreaInfomation area = court.GetDefenceArea(courtType);

                for (int i = 0; i < m_ball.ContectRecord.Count; ++i)
                {
                    Vector3 pos = m_ball.ContectRecord[i].GetXZ();

                    Ray ray = new Ray(pos + Vector3.up * 0.5f, Vector3.down);

                    if (area.move.Intersect(ray))
                    {
                        // Time to reach the point at top speed. For example, 6 units at a maxSpeed
                        // of 3 gives 2.
                        time = Vector3.Distance(pos, m_position.GetXZ()) / maxSpeed;

                        PlayMove(pos, time, OnBreaking);

                        // dirX mirrors the x axis for court A so that left and right follow this
                        // player's view. A non-negative mirrored x offset picks MoveL.
                        float dirX = courtType == TennisDefine.CourtType.A ? -1f : 1f;
                        SetAnimation((pos - m_position).x * dirX >= 0f ? Anim.MoveL : Anim.MoveR);

                        break;
                    }
                }
            }
            else
            {
                ChangeUpdate(OnUpdateWait);
                return;
            }
        }

        // Checked every frame. If the ball is within reach, the player freezes and enters Shot. If
        // the ball has stopped instead, a miss animation plays, and its next event returns the
        // player to Wait.
        if (IsShotRange(m_ball._position))
        {
            StopMove();

            ChangeUpdate(OnUpdateShot);
        }
        else if (m_ball.IsPlay == false)
        {
            m_charEvent.onEventNext = OnChangeWait;

            float dirX = courtType == TennisDefine.CourtType.A ? -1f : 1f;
            SetAnimation((m_ball.transform.position - m_position).x * dirX >= 0f ? Anim.BackHandFailed : Anim.ForeHandFailed);
        }
    }

    /// <summary>
    /// An out ball is missed. A can't-return ball is also missed while the chance meter is below
    /// full. With a full meter the camera plays the smash sequence and calls OnReadyShot when it
    /// ends; otherwise the swing starts at once.
    /// </summary>
    private void OnUpdateShot()
    {
        if (IsChangeUpdate())
        {
            m_isServe = false;

            if (m_ball.IsOut || (m_ball.CantReturn && m_chancePercent < maxChancePercent))
            {
                m_charEvent.onEventNext = OnChangeWait;

                float dirX = courtType == TennisDefine.CourtType.A ? -1f : 1f;
                SetAnimation((m_ball.transform.position - m_position).x * dirX >= 0f ? Anim.BackHandFailed : Anim.ForeHandFailed);
            }
            else
            {
                if (m_chancePercent >= maxChancePercent)
                {
                    TennisCamera camera = (TennisCamera)TennisGameSystem.Instance.GameCamera;
                    camera.Smash(m_ball._position, OnReadyShot);

                    AudioManager.Instance.PlayAudioClip(audioChance);
                }
                else
                {
                    OnReadyShot();
                }
            }
        }
    }

    /// <summary>
    /// Arms the hit on the animation's shot event and picks forehand or backhand with the same
    /// mirrored side test used for movement.
    /// </summary>
    private void OnReadyShot()
    {
        m_charEvent.onEventShot = OnPlayShot;

        float dirX = courtType == TennisDefine.CourtType.A ? -1f : 1f;
        SetAnimation((m_ball.transform.position - m_position).x * dirX >= 0f ? Anim.ForeHand : Anim.BackHand);
    }

    private void OnPlayShot()
    {
        OnShot();
        ChangeUpdate(OnUpdateWait);
    }

    /// <summary>
    /// A press that lands on a GUI element with UIPlaySound does not start the drag recording, so
    /// tapping a button is not treated as a swing.
    /// </summary>
    private void UpdateDragStart()
    {
        int layer = 1 << LayerMask.NameToLayer("GUI");
        Ray ray = TennisGameSystem.Instance.UiCamera2D.ScreenPointToRay(InputHelper.TouchPos);

        if (IngameUtility.RaycastAllComponent2D<UIPlaySound>(ray, 10000f, layer))
        {
            return;
        }

        m_isCollisionDrag = false;

        m_drag.Play(TennisGameSystem.Instance.CurrentTime);
        m_drag.AddPoint(InputHelper.TouchPos, TennisGameSystem.Instance.CurrentTime);
    }

    /// <summary>
    /// Records the touch every frame and latches once the drag path has touched the ball. While the
    /// finger is held, nothing happens until the drag's lifetime ends. A drag that ends without
    /// touching the ball only swings the camera and resets. A drag that touched the ball goes on to
    /// become the shot force.
    /// </summary>
    private void UpdateDragPlay()
    {
        TennisCamera camera = TennisGameSystem.Instance.GameCamera as TennisCamera;

        m_drag.AddPoint(InputHelper.TouchPos, TennisGameSystem.Instance.CurrentTime);

        if (m_isCollisionDrag == false && m_drag.IsCollision2D(m_ball._position))
        {
            m_isCollisionDrag = true;
        }

        if (true == InputHelper.IsPress)
        {
            if (m_drag.FinishedLifeTime(TennisGameSystem.Instance.CurrentTime))
            {
                if (m_isCollisionDrag == false)
                {
                    camera.Swing(m_drag.GetVector(0));
                    StopDrag();

                    return;
                }
            }
            else
            {
                return;
            }
        }
        else
        {
            if (m_isCollisionDrag == false)
            {
                camera.Swing(m_drag.GetVector(0));
                StopDrag();

                return;
            }
        }

        // While the camera is already in a smash sequence, the drag is discarded.
        if (camera.IsSmash)
        {
            StopDrag();
            return;
        }

        m_shotForce = m_drag.GetVector(0);

        // A drag of length 0.001 or less falls back to a straight-ahead shot.
        if (0.001f >= m_shotForce.magnitude)
        {
            m_shotForce = transform.rotation * Vector3.forward;
        }

        // A drag 90° or more away from forward is turned straight ahead, keeping its length, so
        // the ball is never sent backward.
        float angle = IngameUtility.AngleBetween(transform.rotation * Vector3.forward, m_shotForce.normalized).NormalizeAngle();

        if (angle >= 90f)
        {
            m_shotForce = transform.rotation * Vector3.forward * m_shotForce.magnitude;
        }

        m_isServe = false;

        // Smash when the target can't be returned or fever is full. The camera plays the smash,
        // then calls DragShot.
        bool isSmash = TennisTarget.Instance.CantReturn || TennisGameSystem.Instance.IsMaxFever;
        if (isSmash)
        {
            camera.Smash(m_ball._position, DragShot);

            AudioManager.Instance.PlayAudioClip(audioChance);
        }
        else
        {
            DragShot();
        }

        StopDrag();
    }

    private void StopDrag()
    {
        m_isCollisionDrag = false;
        m_isDrag = false;

        if (null != m_drag)
        {
            m_drag.Stop();
        }
    }

    /// <summary>
    /// Hit made by the AI. A full chance meter forces a Smash and empties the meter. Otherwise a
    /// random amount is added. Once the meter is at least half full, a roll of 0–99 at or under
    /// SuddenSmash fills it for the next hit. For example, with max 100, meter 60 and SuddenSmash
    /// 20, 21 of the 100 rolls fill it.
    /// </summary>
    public void OnShot()
    {
        if (null == m_ball)
        {
            return;
        }

        if (!m_isServe)
        {
            ++m_returnCount;
        }

        m_ball.Owner = this;
        m_ball.IsCheckTarget = null != m_drag;
        // CantReturn is set only on a drag-enabled side and follows the target's state.
        m_ball.CantReturn = null != m_drag && TennisTarget.Instance.CantReturn;

        CommonDefine.TournamentType tournamentType = TennisGameSystem.Instance.RankingSystem.TournamentType;
        int round = TennisGameSystem.Instance.Round;

        Vector3 ballPos = m_ball._position;

        Vector3 forward = transform.rotation * Vector3.forward;

        Shot shot = Shot.Default;
        if (m_chancePercent >= maxChancePercent)
        {
            shot = Shot.Smash;
            m_chancePercent = 0f;
        }
        else
        {
            // The float roll is truncated to int. For example, addChancePercent (10, 20) adds a
            // whole number from 10 to 20.
            int percent = (int)UnityEngine.Random.Range(addChancePercent.x, addChancePercent.y);
            if (m_chancePercent >= (maxChancePercent / 2) && UnityEngine.Random.Range(0, 100) <= TennisLevelManager.Instance.SuddenSmash)
            {
                percent = maxChancePercent;
            }

            m_chancePercent = Mathf.Clamp(m_chancePercent + percent, 0f, maxChancePercent);

            // A ball at or below radius height becomes a lob with a 30% chance.
            if (ballPos.y <= radius && UnityEngine.Random.value < 0.3f)
            {
                shot = Shot.Lobbing;
            }
        }

        float distributionRate = 1f;
        // With m_myArea set, the spread comes from the level data and grows with m_returnCount;
        // otherwise it stays 1.
        if (null != m_myArea)
        {
            distributionRate = TennisLevelManager.Instance.GetReceiveAreaDistribution(m_returnCount, tournamentType);
        }

        float minAngle;
        float maxAngle;
        if (m_isServe)
        {
            court.GetAngleShot_Serve(courtType, ballPos, forward, out minAngle, out maxAngle);
        }
        else
        {
            court.GetAngleShot(courtType, ballPos, forward, distributionRate, out minAngle, out maxAngle);
        }

        // A random yaw between the court's limits, applied to forward, gives the horizontal shot
        // direction.
        float rotDegree = UnityEngine.Random.Range(minAngle, maxAngle);

        Vector3 foot = Quaternion.AngleAxis(rotDegree, Vector3.up) * forward;
        float distance = 0f;
        float height = 0f;
        float speed = m_isServe ? UnityEngine.Random.Range(1.8f, 2f) : UnityEngine.Random.Range(1f, 2f);
        if (m_isServe)
        {
            // The serve length is probed with a long ray and lands at 80–90% of the way from min
            // to max. For example, min 4 and max 10 gives 8.8–9.4. The level table's serve speed
            // then replaces the earlier roll.
            court.GetLenghtShot_Serve(courtType, ballPos, foot * 100f, out float minDist, out float maxDist);

            distance = minDist + (maxDist - minDist) * UnityEngine.Random.Range(0.8f, 0.9f);
            foot *= distance;

            float[] range = TennisLevelManager.Instance.SubBallSpeed;
            speed = UnityEngine.Random.Range(range[0], range[1]);
        }
        else
        {
            court.GetLenghtShot(courtType, ballPos, foot * 100f, distributionRate, out float minDist, out float maxDist);

            // The shot kind sets depth, apex lift and speed. Default lands mid to deep, a lob
            // lands short with a 3–4 lift, and a smash lands deep, flat and fast.
            switch (shot)
            {
                case Shot.Default:
                    {
                        distance = minDist + (maxDist - minDist) * UnityEngine.Random.Range(0.5f, 0.9f);
                        height = UnityEngine.Random.Range(0.5f, 1f);
                        speed = UnityEngine.Random.Range(1f, 1.2f);
                    }
                    break;

                case Shot.Lobbing:
                    {
                        distance = minDist + (maxDist - minDist) * UnityEngine.Random.Range(0.15f, 0.5f);
                        height = UnityEngine.Random.Range(3f, 4f);
                        speed = UnityEngine.Random.Range(0.9f, 1f);
                    }
                    break;

                case Shot.Smash:
                    {
                        distance = minDist + (maxDist - minDist) * UnityEngine.Random.Range(0.8f, 0.9f);
                        speed = UnityEngine.Random.Range(2f, 2.5f);
                        height = 0f;
                    }
                    break;
            }

            // With m_ballSpeed set, the level table's speed range overrides the per-shot speed.
            if (null != m_ballSpeed)
            {
                float[] range = TennisLevelManager.Instance.BallSpeed;
                speed = UnityEngine.Random.Range(range[0], range[1]);
            }

            foot *= distance;
        }

        TennisCourtInformation.AreaInfomation area = court.GetAttackArea(courtType);

        // The landing point is the ball's ground position plus the scaled direction.
        Vector3[] catmullrom = GetCatmullrom(ballPos, ballPos.GetXZ() + foot, height);

        // Angle between the player's facing and the first curve segment, handed to the ball
        // together with the path.
        float rot0 = IngameUtility.AngleBetween(transform.rotation * Vector3.forward, (catmullrom[1] - catmullrom[0]).normalized).NormalizeAngle();
        m_ball.Settings(catmullrom, rot0, area, speed);
        m_ball.Play(shot == TennisEnemy.Shot.Smash, true);

        if (ptcsShot.gameObject.activeSelf == false)
        {
            ptcsShot.gameObject.SetActive(true);
        }

        ptcsShot.transform.position = ballPos;
        ptcsShot.Play();
    }

    /// <summary>
    /// Hit made by the player. It is ignored unless the ball is in play, over the net, not out, not
    /// a serve, and not already owned by this side. The signed drag yaw is clamped to the court's
    /// angles, and the drag length is added to the minimum distance and clamped. For example, min
    /// 5, max 12 and length 4 give 9, t = 4/7 ≈ 0.57 and a lift of about 1.57. A smash goes to
    /// maxDist, flat, at speed 2.
    /// </summary>
    public void DragShot()
    {
        if (null == m_ball)
        {
            return;
        }

        if (m_ball.Owner == this || m_ball.IsOut || m_ball.IsServe || m_ball.IsPlay == false || m_ball.IsNetOver == false)
        {
            return;
        }

        bool isSmash = TennisTarget.Instance.CantReturn || TennisGameSystem.Instance.IsMaxFever;

        Vector3 ballPos = m_ball._position;

        Vector3 forward = transform.rotation * Vector3.forward;

        // Snaps the player under the ball. UpdateSeek rewrites the transform from m_position on
        // the next frame.
        transform.position = ballPos.GetXZ();
        court.GetAngleShot(courtType, ballPos, forward, 1f, out float minAngle, out float maxAngle);

        float angle = IngameUtility.AngleBetween(forward, m_shotForce.normalized).NormalizeAngle();
        // AngleDir supplies the sign, so left and right drags turn opposite ways before the clamp.
        angle *= IngameUtility.AngleDir(forward, m_shotForce.normalized, Vector3.up);

        float maxRotDegree = Mathf.Clamp(angle, minAngle, maxAngle);
        Vector3 dir = Quaternion.AngleAxis(maxRotDegree, Vector3.up) * forward * m_shotForce.magnitude;

        m_shotForce = dir;

        court.GetLenghtShot(courtType, ballPos, m_shotForce * 100f, 1f, out float minDist, out float maxDist);
        float distance = Mathf.Clamp(minDist + m_shotForce.magnitude, minDist, maxDist);

        if (isSmash)
        {
            distance = maxDist;
        }

        float t = (distance - minDist) / (maxDist - minDist);
        m_shotForce = m_shotForce.normalized * distance;

        float height = Mathf.Lerp(3f, 0.5f, t);

        TennisCourtInformation.AreaInfomation area = court.GetAttackArea(courtType);

        Vector3 bound = ballPos.GetXZ() + m_shotForce;

        // A zero-length shot is abandoned before the ball changes.
        if (Vector3.Distance(ballPos, bound) == 0f)
        {
            return;
        }

        float speed = 1f;

        if (isSmash)
        {
            height = 0f;
            speed = 2f;
        }

        Vector3[] catmullrom = GetCatmullrom(ballPos, bound, height);

        angle = IngameUtility.AngleBetween(transform.rotation * Vector3.forward, (catmullrom[1] - catmullrom[0]).normalized).NormalizeAngle();

        m_ball.Owner = this;
        m_ball.IsCheckTarget = true;
        m_ball.CantReturn = isSmash;
        m_ball.Settings(catmullrom, angle, area, speed);
        m_ball.Play(isSmash, true);

        if (ptcsShot.gameObject.activeSelf == false)
        {
            ptcsShot.gameObject.SetActive(true);
        }

        ptcsShot.transform.position = ballPos;
        ptcsShot.Play();

        TennisCamera camera = TennisGameSystem.Instance.GameCamera as TennisCamera;
        camera.Swing(m_shotForce);

        // A full gauge is consumed by this hit. Otherwise each hit adds a twenty-fourth of the
        // maximum gauge.
        if (TennisGameSystem.Instance.IsMaxFever)
        {
            TennisGameSystem.Instance.feverSystem.ClearFeverGauge();
        }
        else
        {
            float plusFever = TennisGameSystem.Instance.feverSystem.MaxFeverGauge / 24f;
            TennisGameSystem.Instance.AddFeverPoint(plusFever);
        }
    }

    /// <summary>
    /// Steering is the desired velocity minus the current velocity. It is capped at maxForce,
    /// divided by mass, added to velocity, capped at maxSpeed and integrated over deltaTime.
    /// m_position is the source of truth and is copied to the transform every frame.
    /// </summary>
    private void UpdateSeek()
    {
        m_steering = Seek(m_target);

        m_steering = TennisMath.Truncate(m_steering, maxForce);
        m_steering /= mass;

        m_velocity = TennisMath.Truncate(m_velocity + m_steering, maxSpeed);
        m_position += m_velocity * Time.deltaTime;

        transform.position = m_position;
    }

    /// <summary>
    /// Inside seekSlowingRadius the desired speed shrinks linearly. For example, radius 0.5,
    /// distance 0.25 and maxVelocity 3 give 1.5. The first call inside the radius fires
    /// onFinishMove once and clears it.
    /// </summary>
    private Vector3 Seek(Vector3 target)
    {
        m_desiredVelocity = target - m_position;

        m_distance = m_desiredVelocity.magnitude;
        if (m_distance < seekSlowingRadius)
        {
            m_desiredVelocity = m_desiredVelocity.normalized * maxVelocity * (m_distance / seekSlowingRadius);

            if (onFinishMove != null)
            {
                onFinishMove();
            }

            onFinishMove = null;
        }
        else
        {
            m_desiredVelocity = m_desiredVelocity.normalized * maxVelocity;
        }

        return m_desiredVelocity - m_velocity;
    }

    private void OnBreaking()
    {
        SetAnimation(Anim.Idle);
    }

    private void OnChangeWait()
    {
        ChangeUpdate(OnUpdateWait);
    }

    /// <summary>
    /// Reach is a cylinder: a horizontal distance within radius and a ball height at or below
    /// height.
    /// </summary>
    private bool IsShotRange(Vector3 pos)
    {
        if (Vector3.Distance(pos.GetXZ(), transform.position.GetXZ()) <= radius)
        {
            if (pos.y <= height)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns true exactly once after the handler changes. Switching to the handler that is
    /// already current does not count as a change.
    /// </summary>
    private bool IsChangeUpdate()
    {
        if (onPrevUpdate != onCurrUpdate)
        {
            onPrevUpdate = onCurrUpdate;
            return true;
        }

        return false;
    }

    private void ChangeUpdate(Action onUpdate)
    {
        onCurrUpdate = onUpdate;
    }

    private void SetAnimation(Anim state)
    {
        if (null == m_animChar)
        {
            return;
        }

        // Only Idle blends, using 0.5; every other clip cuts in immediately.
        float blendTime = state == Anim.Idle ? 0.5f : 0f;

        m_animChar.PlayAnim(m_animNames[(int)state], false, blendTime);
    }

    private void PlayMove(Vector3 target, float time, Action onFinish)
    {
        // The target is flattened to the ground so the seek never steers vertically.
        m_target = target.GetXZ();

        onFinishMove = onFinish;
    }

    /// <summary>
    /// Retargets to one step ahead along the next velocity, so the player eases to a stop near
    /// where it stands. The Seek call can also fire a pending onFinishMove.
    /// </summary>
    private void StopMove()
    {
        Vector3 steering = Seek(m_target);

        steering = TennisMath.Truncate(steering, maxForce);
        steering /= mass;

        Vector3 velocity = TennisMath.Truncate(m_velocity + steering, maxSpeed);

        m_target = m_position + velocity * Time.deltaTime;
    }

    /// <summary>
    /// Three points: start, raised midpoint, end. The midpoint is lifted to at least twice the net
    /// height and then raised by height. For example, net 0.9, start y 1, end y 0 and a lob height
    /// of 3 give a midpoint y of 4.8.
    /// </summary>
    private Vector3[] GetCatmullrom(Vector3 start, Vector3 end, float height)
    {
        Vector3[] catmullrom = new Vector3[3];
        catmullrom[0] = start;
        catmullrom[1] = start + (end - start) * 0.5f;
        catmullrom[2] = end;

        if (catmullrom[1].y < TennisCourtInformation.Instance.GetHeightNet() * 2f)
        {
            catmullrom[1].y = TennisCourtInformation.Instance.GetHeightNet() * 2f;
        }

        if (height > 0f)
        {
            catmullrom[1] += Vector3.up * height;
        }

        return catmullrom;
    }

    private GameObject GetCharacter()
    {
        IngameRankingSystem.Tournament tournament = TennisGameSystem.Instance.RankingSystem.GetCurrentTournament();

        // The model comes from the second tournament player's image index. Indices above 7 are
        // replaced by a random one from 0–7.
        int index = tournament.players[1].imageIndex;
        if (index > 7)
        {
            index = UnityEngine.Random.Range(0, 8);
        }

        GameObject prefab = AssetBundleManager.Instance.GetCharacter("Tennis", index.ToString());
        GameObject gobj = Instantiate(prefab);

        // Parented at the local origin with no rotation, so the model follows this object's pose.
        Transform trans = gobj.transform;
        trans.parent = transform;
        trans.localPosition = Vector3.zero;
        trans.localRotation = Quaternion.identity;

        return gobj;
    }
}
