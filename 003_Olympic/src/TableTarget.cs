/*
 * Drives the character of tournament player index 1 at a table-tennis table. It spawns the
 * character model, serves when that side serves, and picks each return as a smash, a miss or a
 * normal shot. Between shots it slides sideways to follow the ball. Start hooks game-state events
 * and TableBall callbacks, and OnIntroGame must run before Play so that m_charInfo and m_names
 * exist. HitBall and ShotBall share m_isShot, m_isSmash and m_chancePercent: normal returns raise
 * the chance, a full chance forces a smash, and the smash resets it to 0.
 */
using UnityEngine;

public class TableTarget : MonoBehaviour {
    public enum Animate {
        Idle = 0,
        MoveR,
        MoveL,
        Serve,
        Forehand,
        ForehandFailed,
        Backhand,
        BackhandFailed,
        Success,
        Failure,

        /// <summary>
        /// Follows the last state, so its value equals the number of states (10).
        /// </summary>
        Count
    }

    // --> Property
    public Vector2 addChancePercent;
    /// <summary>
    /// Cap for m_missPercent. HitBall compares it with Random.value * 100, so a cap of 100 means a
    /// certain miss once it is reached.
    /// </summary>
    public float maxMissPercent = 100;
    /// <summary>
    /// Added on each normal Shot-type return. With 0.1, ten returns give a miss chance of about 1%.
    /// </summary>
    public float addMissPercent = 0.1f;
    /// <summary>
    /// Range(0, 100) yields 0..99, so a value of 1 wins on 0 or 1, which is about 2% of rolls.
    /// </summary>
    public int randChancePercent = 1;
    public int maxChancePercent = 100;

    // 변수
    Vector3 m_startPos;
    /// <summary>
    /// m_startPos and m_endPos are the two ends of the sideways move that OnUpdate interpolates.
    /// </summary>
    Vector3 m_endPos;
    /// <summary>
    /// Spawn position, restored at the start of every Play state.
    /// </summary>
    Vector3 m_savePosition;
    /// <summary>
    /// Eased 0..1 progress of the current sideways move, restarted by ReturnMove.
    /// </summary>
    IngameUtility.LinearValue m_linear = new IngameUtility.LinearValue();

    /// <summary>
    /// Animation clip names indexed by the Animate value cast to int, filled in OnIntroGame.
    /// </summary>
    string[] m_names;
    float m_missPercent;
    /// <summary>
    /// Smash build-up: it grows on each normal shot and resets on intro and after a smash.
    /// </summary>
    int m_chancePercent;
    TableCharInfo m_charInfo;

    bool m_isServe;
    /// <summary>
    /// Set while a return is being resolved, so repeated HitBall calls are ignored until it is
    /// cleared.
    /// </summary>
    bool m_isShot;
    /// <summary>
    /// Carries the smash decision from HitBall to ShotBall across the camera callback.
    /// </summary>
    bool m_isSmash;

    void Awake() {
        m_startPos = m_savePosition = this.transform.position;

        m_endPos = m_startPos;
    }

    void Start() {
        // Event
        TableMaingame.Instance.AddEvent_Begin(GameBase.GameState.Intro, OnIntroGame);
        TableMaingame.Instance.AddEvent_Begin(GameBase.GameState.Play, OnReadyGame);

        // Runs in LateUpdate during Play only.
        TableMaingame.Instance.AddEvent_LateUpdate(GameBase.GameState.Play, OnUpdate);

        // Assigned with = rather than +=, so these replace any earlier handler on TableBall.
        TableBall.Instance.onEventTargetShot = HitBall;
        TableBall.Instance.onEventTargetMove = ReturnMove;
    }

    void OnUpdate() {
        m_linear.Update(Time.deltaTime);
        // Moves only along the segment set by ReturnMove; when start and end are equal, the target
        // stays put.
        this.transform.position = Vector3.Lerp(m_startPos, m_endPos, m_linear.Value01);

		// While a serve callback is set, the ball is pinned to the character's hand each frame.
		if(m_charInfo.onEventServe != null)
			TableBall.Instance.transform.position = m_charInfo.HandPosition;
    }

    void OnIntroGame() {
        m_chancePercent = 0;
        if(m_charInfo != null) {
            // Removes the previous model before a new one is spawned, so only one stays under this
            // transform.
            Destroy(m_charInfo.gameObject);
            m_charInfo = null;
        }

        m_charInfo = GetCharInfo();

        IngameUtility.FindAnimNames(m_charInfo.animationChar, ref m_names);
    }

    void OnReadyGame() {
		TableBall.Instance.onEventStop += PlayFinish;

		this.transform.position = m_savePosition;
        // Collapses the move segment so OnUpdate keeps the target at the spawn point.
        m_endPos = m_startPos = m_savePosition;
        m_missPercent = 0;

		// When side 1 is not serving, the character just idles.
		if(TableGameSystem.Instance.WhoseServe() != 1) {
			m_charInfo.animationChar.Stop();
			m_charInfo.animationChar.Play(GetAnimteName(Animate.Idle));

			return;
		}

		// Hands the serve toss and serve hit callbacks to the character info.
		m_charInfo.onEventServe = OnServe;
		m_charInfo.onEventShot = OnServeShot;

		TableBall.Instance.transform.position = m_charInfo.HandPosition;
        m_charInfo.animationChar.Stop();
        m_charInfo.animationChar.Play(GetAnimteName(Animate.Serve));
        m_charInfo.animationChar.PlayQueued(GetAnimteName(Animate.Idle));
    }

    void OnServe() {
        Vector3 pos, endPos;
        TableBall.Instance.GetNextBallPosition(Random.value, out pos, out endPos);
        pos = m_charInfo.HandPosition;
        // The serve starts from the hand position.
        TableBall.Instance.Serve(pos, 0, null);
    }

    void OnServeShot() {
        Vector3 pos, endPos;
        TableBall.Instance.GetNextBallPosition(Random.value, out pos, out endPos);
        pos.x = this.transform.position.x;
        // The serve itself becomes a smash when the chance is already full.
        TableBall.Instance.Play(pos, endPos, 1, m_chancePercent >= maxChancePercent);

        m_isShot = false;
    }

    void HitBall(System.Action onAction) {
        if(!m_isShot) {
            m_isShot = true;

            Vector3 shotPos = TableBall.Instance.StartBallPosition;
            shotPos.x = this.transform.position.x;
            TableBall.Instance._position = shotPos;

            // Smash when the chance is full or on a SuddenSmash roll. Range(0, 100) yields 0..99,
            // so even SuddenSmash 0 smashes on a roll of 0, which is 1 time in 100.
            if(m_chancePercent >= maxChancePercent || UnityEngine.Random.Range(0, 100) <= TableLevelManager.Instance.SuddenSmash) {
                m_isSmash = true;

                TableCamera gameCam = TableGameSystem.Instance.GameCamera as TableCamera;
                // m_isShot stays true until the camera effect calls ShotBall.
                gameCam.Smash(TableBall.Instance._position, ShotBall);
            }
            else if(TableBall.Instance.IsSmash || UnityEngine.Random.Range(0, 100) <= TableLevelManager.Instance.MissRate) {
                PlayAnimShotFailed();

                if(onAction != null)
                    onAction();

                m_isShot = false;
            }
            else {
                if(TableBall.Instance.ShotType == TableBall.Type.Shot) {
                    // Fatigue miss. With addMissPercent 0.1, the fifth Shot return gives 0.5,
                    // which misses when Random.value * 100 <= 0.5.
                    m_missPercent = Mathf.Clamp(m_missPercent + addMissPercent, 0, maxMissPercent);
                    if(m_missPercent >= Random.value * 100) {
                        PlayAnimShotFailed();

                        if(onAction != null)
                            onAction();

                        m_isShot = false;
                        return;
                    }
                }

                ShotBall();
            }
        }
    }

    void ShotBall() {
        PlayAnimShot();

        Vector3 pos, endPos;
        TableBall.Instance.GetNextBallPosition(Random.value, out pos, out endPos);
        pos.x = this.transform.position.x;
        TableBall.Instance.Play(pos, endPos, 1, m_isSmash);

        if(m_isSmash) {
            m_isSmash = false;
            m_chancePercent = 0;
        }
        else {
            // The float range is truncated to int. For example, (5, 15) gives 5..14.
            int randomChance = (int)Random.Range(addChancePercent.x, addChancePercent.y);
            // maxChancePercent / 2 is integer division, so 100 gives 50.
            if(m_chancePercent >= maxChancePercent / 2 && Random.Range(0, 100) <= randChancePercent) {
                randomChance = maxChancePercent;
            }

            m_chancePercent = Mathf.Clamp(m_chancePercent + randomChance, 0, maxChancePercent);
        }

        m_isShot = false;
    }

    /// <summary>
    /// Starts a new eased move from the current position to the ball's x, keeping y and z.
    /// </summary>
    void ReturnMove(Vector3 pos) {
        m_endPos = m_startPos = this.transform.position;
        m_endPos.x = pos.x;

        m_linear.Init(0.0f, 1.0f);
        m_linear.Play(1.0f, 3.0f, false);
        m_linear.SetFunc(IngameUtility.easeOutQuad);

        float subX = m_endPos.x - m_startPos.x;
        // Moves of 1 unit or less play no move animation. A negative delta plays MoveR and a
        // positive one plays MoveL.
        if(Mathf.Abs(subX) > 1.0f) {
            if(IngameUtility.Sign(subX) < 0) {
                m_charInfo.animationChar.Stop();
                m_charInfo.animationChar.Play(GetAnimteName(Animate.MoveR));
                m_charInfo.animationChar.PlayQueued(GetAnimteName(Animate.Idle));
            }
            else if(IngameUtility.Sign(subX) > 0) {
                m_charInfo.animationChar.Stop();
                m_charInfo.animationChar.Play(GetAnimteName(Animate.MoveL));
                m_charInfo.animationChar.PlayQueued(GetAnimteName(Animate.Idle));
            }
        }
    }

    void PlayAnimShot() {
        m_charInfo.animationChar.Stop();
        // Forehand or backhand with equal odds, then Idle is queued.
        m_charInfo.animationChar.Play(GetAnimteName(Random.value < 0.5f ? Animate.Forehand : Animate.Backhand));
        m_charInfo.animationChar.PlayQueued(GetAnimteName(Animate.Idle));
    }

    void PlayAnimShotFailed() {
        Animate type = Random.value < 0.5f ? Animate.ForehandFailed : Animate.BackhandFailed;
        m_charInfo.animationChar.Stop();
        m_charInfo.animationChar.Play(GetAnimteName(type));
        // After a failed swing, Failure is queued instead of Idle.
        m_charInfo.animationChar.PlayQueued(GetAnimteName(Animate.Failure));
    }

    void PlayFinish() {
		// Celebrates only when TableBall reports owner 1 as the ball stops.
		if(TableBall.Instance.Owner == 1) {
        m_charInfo.animationChar.Stop();
        m_charInfo.animationChar.Play(GetAnimteName(Animate.Success));
		}
    }

    string GetAnimteName(Animate state) {
        // Relies on m_names having an entry for every Animate value up to Failure.
        return m_names[(int)state];
    }

    TableCharInfo GetCharInfo() {
        IngameRankingSystem.Tournament tournament = TableGameSystem.Instance.RankingSystem.GetCurrentTournament();

        // Indices above 7 are replaced by a random model index from 0 to 7, since the upper bound
        // of Range is exclusive.
        int imageIndex = tournament.players[1].imageIndex;
        if(imageIndex > 7)
            imageIndex = Random.Range(0, 8);
        GameObject origin = AssetBundleManager.Instance.GetCharacter("Tabletennis", imageIndex.ToString());
        GameObject go = GameObject.Instantiate(origin) as GameObject;
        TableCharInfo charInfo = go.GetComponent<TableCharInfo>();

        go.transform.parent = this.transform;
        // The model sits one unit above this transform, with no local rotation.
        go.transform.localPosition = Vector3.up;
        go.transform.localRotation = Quaternion.identity;

        return charInfo;
    }
}
