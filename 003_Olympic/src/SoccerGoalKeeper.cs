/*
 * Drives the goalkeeper. It loads a character model picked from the second tournament player.
 * Then, on each shot, it either dives at random or predicts where the ball will reach the goal
 * line and dives there if the animation can get there in time. Reset prepares each shot in normal
 * or fever mode, and OnTriggerStay makes at most one dive decision per shot, gated by
 * m_bIsDefense. EndAnimationEvent brings the keeper back to idle afterwards. The character's
 * SoccerSportItemMode reports blocks and fever hits through the callbacks set in OnIntro.
 * GetCharacter must run before Reset, because both use the animation and the sport item that it
 * caches.
 */
using UnityEngine;
using System.Collections;

public class SoccerGoalKeeper : MonoBehaviourObject
{
    /// <summary>
    /// Indexes aniDefense and aniSpeed. CenterBottom maps to the idle clip, and Count equals the
    /// ten entries in each of those arrays.
    /// </summary>
    public enum KeeperAnimationIndex
    {
        None = -1,
        CenterBottom,
        CenterTop,
        LongLeftBottom,
        LongLeftTop,
        LongRightBottom,
        LongRightTop,
        ShortLeftBottom,
        ShortLeftTop,
        ShortRightBottom,
        ShortRightTop,
        Count
    }

    //////////////////////////////////////////////////////////////////////////

    private enum KeeperMode
    {
        None = -1,
        Defense,
        Fever,

        Count
    }

    /// <summary>
    /// Random makes one random dive once the ball passes a fixed z. Defense predicts the ball's
    /// path on every physics step.
    /// </summary>
    private enum DefenseAnimationState
    {
        None = -1,
        Random,
        Defense,

        Count
    }

    //////////////////////////////////////////////////////////////////////////

    private const string aniDowm = "dowm";
    private const string aniCrash = "crash";

    //////////////////////////////////////////////////////////////////////////

    public GameObject shadow;
    public AudioClip jumpAudio;
    public ParticleSystem ptcsCrash;

    //////////////////////////////////////////////////////////////////////////

    private Transform body;
    private SoccerSportItemMode sportItemMode;
    private Animation keeperAnimation;
    private GameObject m_characterObject;
    private KeeperMode m_keeperMode = KeeperMode.None;
    private DefenseAnimationState m_eDefenseAnimationState = DefenseAnimationState.None;

    /// <summary>
    /// Clip names, indexed by KeeperAnimationIndex; entry 0 is the idle pose used for CenterBottom.
    /// </summary>
    private readonly string[] aniDefense = new string[10]
    {
        "keeper_idle",
        "center_top",
        "left_bottom",
        "left_top",
        "right_bottom",
        "right_top",
        "short_left_bottom",
        "short_left_top",
        "short_right_bottom",
        "short_right_top",
    };

    /// <summary>
    /// Playback speed for each aniDefense entry, applied in OnIntro; the two long bottom dives run
    /// 1.2 times faster.
    /// </summary>
    private readonly float[] aniSpeed = new float[10]
    {
        1.0f, 
        1.0f, 1.2f, 1.0f, 1.2f, 1.0f,
        1.0f, 1.0f, 1.0f, 1.0f
    };

    /// <summary>
    /// PlayCrash sets this when the sport item reports a block, and Reset clears it.
    /// </summary>
    private bool m_isDefenseSuccess = false;
    /// <summary>
    /// Becomes true once the keeper has committed to a reaction for this shot, which stops
    /// OnTriggerStay from deciding again. InitDefenseAction clears it for the next shot.
    /// </summary>
    private bool m_bIsDefense = false;

    // 수비 대기시 키퍼 그림자.
    private Vector3 m_shadowPos;
    /// <summary>
    /// The start position captured in Awake; Reset moves the keeper back here before each shot.
    /// </summary>
    private Vector3 m_position;
    private Vector3 m_ballPosition;
    /// <summary>
    /// The facing captured in Awake, which looks straight ahead; side dives and random dives use it
    /// instead of facing the ball.
    /// </summary>
    private Quaternion m_centerLookRotation;
    private Quaternion m_ballLookRotation;

    public bool IsDefenseSuccess
    {
        get { return m_isDefenseSuccess; }
    }

    void Awake()
    {
        // The shadow keeps this starting height; only its x and z follow the body later.
        m_shadowPos = shadow.transform.position;
        m_position = _transform.position;
        m_centerLookRotation = _transform.rotation;
    }

    void Start()
    {
        // Registers with the main game's state events. OnIntro loads the character, and
        // OnUpdatePlay runs every frame of the Play state.
        SoccerMainGame.Instance.AddEvent_Begin(GameBase.GameState.Intro, OnIntro);
        SoccerMainGame.Instance.AddEvent_Update(GameBase.GameState.Play, OnUpdatePlay);
    }

    private void OnIntro()
    {
        GetCharacter();

        if (keeperAnimation != null)
        {
            // Relies on aniDefense and aniSpeed both holding Count entries.
            for (int i = 0; i < (int)KeeperAnimationIndex.Count; i++)
            {
                keeperAnimation[aniDefense[i]].speed = aniSpeed[i];
            }
        }

        // Each hook is set only when the sport item has none, so an existing callback is never
        // replaced.
        if (sportItemMode.Collision == null)
        {
            sportItemMode.Collision = FeverCollision;
        }

        if (sportItemMode.Crash == null)
        {
            sportItemMode.Crash = PlayCrash;
        }
    }

    void OnUpdatePlay()
    {
        // 수비 대기시 스프라이트 그림자.
        if (null != shadow)
        {
            // Copies the body's ground position, while the shadow keeps the height captured in
            // Awake.
            m_shadowPos.x = body.transform.position.x;
            m_shadowPos.z = body.transform.position.z;
            shadow.transform.position = m_shadowPos;
        }
    }

    public void Reset(bool _isFever, Vector3 _ballStartPosition)
    {
        _transform.position = m_position;
        m_isDefenseSuccess = false;

        // Fever turns the collider into a trigger; otherwise a new defense mode is rolled for this
        // shot.
        if (_isFever)
        {
            InitFeverAction();
        }
        else
        {
            InitDefenseAction();
        }

        m_ballPosition = _ballStartPosition;
        m_ballLookRotation = GetBallLoockRotation(_position, m_ballPosition);

        // Every shot starts from the idle pose, facing the ball's start point.
        AnimationPlay(aniDefense[(int)KeeperAnimationIndex.CenterBottom], m_ballLookRotation);
    }

    // 기본 수비 액션.
    public void InitDefenseAction()
    {
        m_keeperMode = KeeperMode.Defense;
        m_bIsDefense = false;

        // A solid collider lets the ball bounce off during normal defense.
        sportItemMode.GetComponent<Collider>().isTrigger = false;

        // Rolled once per shot: a ratio of 0.3 makes about three shots in ten use a random dive
        // instead of prediction.
        if (SoccerLevelManager.Instance.GetRandomActionRatio() > UnityEngine.Random.value)
        {
            m_eDefenseAnimationState = DefenseAnimationState.Random;
            return;
        }

        m_eDefenseAnimationState = DefenseAnimationState.Defense;
    }

    // 골을 막았을 때.
    private void PlayCrash()
    {
        // Any block counts as a success. The crash clip plays only while the keeper is idle, and
        // then no further reaction is allowed.
        m_isDefenseSuccess = true;

        if (IsPlayAnimation(aniDefense[(int)KeeperAnimationIndex.CenterBottom]))
        {
            m_bIsDefense = true;
            AnimationPlay(aniCrash, m_ballLookRotation);
        }
    }

    void OnTriggerStay(Collider other)
    {
        // Reacts only in normal defense mode, and only until a dive has been committed.
        if (m_keeperMode != KeeperMode.Defense || m_bIsDefense) { return; }

        switch (m_eDefenseAnimationState)
        {
            case DefenseAnimationState.Random:
                {
                    // Waits for the ball to pass this fixed z before making the random dive.
                    if (other.transform.position.z > 17.900002f)
                    {
                        m_bIsDefense = true;
                        RandomAction();
                    }
                }
                break;

            case DefenseAnimationState.Defense:
                {
                    // Without a Rigidbody there is no velocity to predict from, so nothing
                    // happens.
                    Rigidbody rigidbody = other.GetComponent<Rigidbody>();

                    if (rigidbody != null)
                    {
                        // Can run on every physics step while the ball stays inside; DefensAction
                        // commits only when a dive can still arrive in time.
                        Prediction(other.transform.position, rigidbody.velocity);
                    }
                }
                break;
        }
    }

    // 랜덤 액션.
    private void RandomAction() 
    {
        // The integer Range excludes its upper bound, so this picks one of entries 1 through 9,
        // played facing straight ahead.
        int randomValue = UnityEngine.Random.Range(1, 10);

        AnimationPlay(aniDefense[randomValue], m_centerLookRotation);
        // The keeper returns to idle once the clip finishes.
        StartCoroutine(EndAnimationEvent(OnEndDefenseAnimation));

        if (randomValue != 0)
        {
            AudioManager.Instance.PlayAudioClip(jumpAudio);
        }
    }

    // 예측 수비 액션.
    private void Prediction(Vector3 _ballPosition, Vector3 _ballVelocity)
    {
        const float MAX_Z = 32.9f;
        const float INIT_TIME_STEP = 0.0f;
        const float MAX_TIME_STEP = 100.0f;

        // 정확하게 계산하지 말고 이정도 선에서 대충 하도록 하자.
        // 속도를 체크 하는 번거로운 짓을 안해도 됨.

        Vector3 trajectoryPoint = Vector3.zero;
        float timeStep = INIT_TIME_STEP;

        // Steps along the path one physics tick at a time until it reaches z 32.9 or 100 ticks
        // have passed. Because trajectoryPoint starts at zero, the loop runs at least once, and
        // timeStep ends one past the last tick it evaluated.
        while (trajectoryPoint.z < MAX_Z && timeStep < MAX_TIME_STEP)
        {
            trajectoryPoint = GetTrajectoryPoint(_ballPosition, _ballVelocity, timeStep);
            ++timeStep;
        }

        // Converts ticks to seconds; for example, 30 ticks at a 0.02 s fixed step give 0.6 s.
        timeStep *= Time.fixedDeltaTime;

        KeeperAnimationIndex targetAnimationState;
        float ratio_y = 1.0f;

        // Picks the dive from the predicted crossing point. A y above 1.71 selects the top clips,
        // and x picks the side and the reach. For example, x 2.5 and y 2.0 give ShortRightTop,
        // while x -5 below 1.71 gives LongLeftBottom.
        if (trajectoryPoint.y > 1.71f)
        {
            // 위쪽.
            if (trajectoryPoint.x > 0)
            {
                // 오른쪽.
                if (trajectoryPoint.x > 4.17f)
                {
                    targetAnimationState = KeeperAnimationIndex.LongRightTop;
                    ratio_y = IngameUtility.GetRatio01(3.17f, 4.96f, trajectoryPoint.x);
                }
                else if (trajectoryPoint.x > 1.65f)
                {
                    targetAnimationState = KeeperAnimationIndex.ShortRightTop;
                    ratio_y = IngameUtility.GetRatio01(1.0f, 4.17f, trajectoryPoint.x);
                }
                else
                {
                    targetAnimationState = KeeperAnimationIndex.CenterTop;
                }
            }
            // 왼쪽.
            else
            {
                if (trajectoryPoint.x < -4.17f)
                {
                    targetAnimationState = KeeperAnimationIndex.LongLeftTop;
                    ratio_y = IngameUtility.GetRatio01(-3.17f, -4.96f, trajectoryPoint.x);
                }
                else if (trajectoryPoint.x < -1.65f)
                {
                    targetAnimationState = KeeperAnimationIndex.ShortLeftTop;
                    ratio_y = IngameUtility.GetRatio01(-1.0f, -4.17f, trajectoryPoint.x);
                }
                else
                {
                    targetAnimationState = KeeperAnimationIndex.CenterTop;
                }
            }
        }
        else
        {
            // 아래쪽.
            if (trajectoryPoint.x > 0)
            {
                // 오른쪽.
                if (trajectoryPoint.x > 4.17f)
                {
                    targetAnimationState = KeeperAnimationIndex.LongRightBottom;
                    ratio_y = IngameUtility.GetRatio01(3.17f, 4.96f, trajectoryPoint.x);
                }
                else if (trajectoryPoint.x > 1.65f)
                {
                    targetAnimationState = KeeperAnimationIndex.ShortRightBottom;
                    ratio_y = IngameUtility.GetRatio01(1.0f, 4.17f, trajectoryPoint.x);
                }
                else
                {
                    targetAnimationState = KeeperAnimationIndex.CenterBottom;
                }
            }
            // 왼쪽.
            else
            {
                if (trajectoryPoint.x < -4.17f)
                {
                    targetAnimationState = KeeperAnimationIndex.LongLeftBottom;
                    ratio_y = IngameUtility.GetRatio01(-3.17f, -4.96f, trajectoryPoint.x);
                }
                else if (trajectoryPoint.x < -1.65f)
                {
                    targetAnimationState = KeeperAnimationIndex.ShortLeftBottom;
                    ratio_y = IngameUtility.GetRatio01(-1.0f, -4.17f, trajectoryPoint.x);
                }
                else
                {
                    targetAnimationState = KeeperAnimationIndex.CenterBottom;
                }
            }
        }

        // Passes the arrival time derived from the ticks, with a fixed ratio of 1.
        DefensAction(targetAnimationState, timeStep, 1.0f);
    }

    // 공의 경로.
    private Vector3 GetTrajectoryPoint(Vector3 startPosition, Vector3 startVelocity, float timeStep)
    {
        // Uses a projectile formula stepped in physics ticks: the position at tick n is start +
        // n·dt·v + (n² + n)·dt²·g/2. With dt 0.02 and n 10, the velocity term is 0.2·v and the
        // gravity term is 0.022·g, which is about 0.216 downward under standard gravity.
        float physicsTimeStep = Time.fixedDeltaTime;
        Vector3 physicsVelocity = physicsTimeStep * startVelocity;
        Vector3 physicsGravityAcceleration = physicsTimeStep * physicsTimeStep * Physics.gravity;

        return startPosition + timeStep * physicsVelocity + (timeStep * timeStep + timeStep) * physicsGravityAcceleration * 0.5f;
    }

    // 예측 애니메이션 판단.
    private void DefensAction(KeeperAnimationIndex _animationIndex, float _time, float _ratio)
    {
        // Each dive sets a facing and a frame value. The frame value is converted to an interval
        // for that clip and compared with the ball's arrival time.
        Quaternion rotation = Quaternion.identity;

        float animationTime = 0.0f;

        switch (_animationIndex)
        {
            case KeeperAnimationIndex.CenterTop:
                {
                    rotation = m_ballLookRotation;
                    animationTime = 18;
                }
                break;
            case KeeperAnimationIndex.LongLeftBottom:
            case KeeperAnimationIndex.LongRightBottom:
                {
                    rotation = m_centerLookRotation;
                    animationTime = 23;
                }
                break;
            case KeeperAnimationIndex.LongLeftTop:
            case KeeperAnimationIndex.LongRightTop:
                {
                    rotation = m_centerLookRotation;
                    animationTime = 28;
                }
                break;
            case KeeperAnimationIndex.ShortLeftBottom:
            case KeeperAnimationIndex.ShortRightBottom:
                {
                    rotation = m_centerLookRotation;
                    animationTime = 14;
                }
                break;
            case KeeperAnimationIndex.ShortLeftTop:
            case KeeperAnimationIndex.ShortRightTop:
                {
                    rotation = m_centerLookRotation;
                    animationTime = 21;
                }
                break;
            // CenterBottom, the idle pose, and any other index commit to no dive at all.
            default:
                {
                    m_bIsDefense = true;
                    return;
                }
        }

        float animationInterval = IngameUtility.GetFrameToTime(keeperAnimation, aniDefense[(int)_animationIndex], animationTime);

        // An arrival time of zero also ends the decision without a dive.
        if (_time == 0.0f)
        {
            m_bIsDefense = true;
        }
        else if (_time + SoccerLevelManager.Instance.KeeperDefenseDelayTime <= animationInterval * _ratio)
        {
            // Reached only when the arrival time plus the level's keeper delay fits within the
            // clip interval; for example, a 0.4 s arrival with a 0.1 s delay needs an interval of
            // at least 0.5 s. Otherwise m_bIsDefense stays false, and the next OnTriggerStay tries
            // again with a newer prediction.
            m_bIsDefense = true;

            AnimationPlay(_animationIndex, rotation);
            StartCoroutine(EndAnimationEvent(OnEndDefenseAnimation));

            if (_animationIndex != KeeperAnimationIndex.CenterBottom)
            {
                AudioManager.Instance.PlayAudioClip(jumpAudio);
            }
        }
    }

    // 랜덤, 예측 수비 종료.
    private void OnEndDefenseAnimation()
    {
        // Moves the keeper root to where the character's collider body ended up, so the next idle
        // starts where the dive landed.
        Vector3 position = sportItemMode.transform.position;
        position.y = _position.y; // 땅에서 출발, 수비 대기시 점프한 경우 보정.
        _position = position;

        m_bIsDefense = true;
        // Faces the ball's start position again from the new spot.
        AnimationPlay(aniDefense[(int)KeeperAnimationIndex.CenterBottom], GetBallLoockRotation(_position, m_ballPosition));
    }

    //////////////////////////////////////////////////////////////////////////
    // 피버 수비 액션.
    //////////////////////////////////////////////////////////////////////////

    public void InitFeverAction()
    {
        // Repeated calls during fever do nothing.
        if (m_keeperMode == KeeperMode.Fever) { return; }

        m_keeperMode = KeeperMode.Fever;
        // As a trigger, the collider lets the ball pass through instead of blocking it.
        sportItemMode.GetComponent<Collider>().isTrigger = true;
    }

    public void FeverCollision()
    {
        // Starts the fall clip once and lets it finish, instead of restarting it on every
        // collision.
        if (!IsPlayAnimation(aniDowm))
        {
            AnimationPlay(aniDowm, m_ballLookRotation);
        }
    }

    //////////////////////////////////////////////////////////////////////////
    // 유틸.
    //////////////////////////////////////////////////////////////////////////

    private Quaternion GetBallLoockRotation(Vector3 _keeperPosition, Vector3 _ballPosition)
    {
        // Flattens both points, takes the unsigned angle from world forward, and gives it the sign
        // of the ball's own x rather than its offset from the keeper. For example, a keeper at the
        // origin and a ball at x 3, z 4 give about +36.9 degrees around the up axis.
        _keeperPosition.y = 0.0f;
        _ballPosition.y = 0.0f;

        float angle = Vector3.Angle(Vector3.forward, _ballPosition - _keeperPosition);
        angle *= _ballPosition.x > 0 ? 1 : -1;

        return Quaternion.AngleAxis(angle, Vector3.up);
    }

    private bool IsPlayAnimation(string _animationNmae)
    {
        return keeperAnimation.IsPlaying(_animationNmae);
    }

    private void AnimationPlay(KeeperAnimationIndex _index, Quaternion _rotation)
    {
        AnimationPlay(aniDefense[(int)_index], _rotation);
    }

    private void AnimationPlay(string _animationNmae, Quaternion _rotation)
    {
        // Sets the facing before the clip starts. Stop followed by Play restarts even the same
        // clip from the beginning.
        _transform.rotation = _rotation;

        keeperAnimation.Stop();
        keeperAnimation.Play(_animationNmae);
    }

    private IEnumerator EndAnimationEvent(System.Action _onEvent)
    {
        // Checks every frame until no clip is playing, then fires the callback once.
        while (keeperAnimation.isPlaying)
        {
            yield return null;
        }

        if (_onEvent != null)
        {
            _onEvent.Invoke();
        }
    }

    // 캐릭터 선정.
    private void GetCharacter()
    {
        IngameRankingSystem.Tournament Tournament = SoccerGameSystem.Instance.RankingSystem.GetCurrentTournament();

        // Uses the second tournament player's image index; any value above 7 is replaced by a
        // random value from 0 to 7.
        int imageIndex = Tournament.players[1].imageIndex;
        if (imageIndex > 7) { imageIndex = UnityEngine.Random.Range(0, 8); }

        // Destroys any earlier model, so repeated intros keep only one keeper.
        if (m_characterObject != null)
        {
            Destroy(m_characterObject);
        }

        GameObject _prefab = AssetBundleManager.Instance.GetCharacter("Football", "Keeper" + imageIndex.ToString());
        m_characterObject = (GameObject)UnityEngine.GameObject.Instantiate(_prefab);

        // Parented with an identity local transform, so the model sits exactly on this object.
        m_characterObject.transform.parent = transform;
        m_characterObject.transform.localPosition = Vector3.zero;
        m_characterObject.transform.localRotation = Quaternion.identity;
        m_characterObject.transform.localScale = Vector3.one;

        // These cached references feed the animation, the collisions and the shadow, so they must
        // be found before OnIntro continues.
        keeperAnimation = m_characterObject.GetComponent<Animation>();
        sportItemMode = m_characterObject.GetComponentInChildren<SoccerSportItemMode>();

        body = sportItemMode.transform;

        sportItemMode.Init(ptcsCrash);
    }
}
