/*
 * Animates a UI transform's local rotation, position or scale with one of five effects picked by
 * effectType. Awake registers a play/update pair for each effect in two dictionaries, saves the
 * starting rotation, position and scale, and starts the current effect. Each LateUpdate restarts
 * the effect when effectType changes or isReset is set, then runs its update for the frame. All
 * effects share one timer: play starts it and update advances it. Every update writes an offset
 * onto the saved base values rather than adding to the current transform.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIButtonEffect : MonoBehaviourObject
{
    public enum EffectType
    {
        Jingles,
        JinglesStep,
        Rolling,
        Breathing,
        Alert,
    }

    // input
    public EffectType effectType;
    public float speed = 1f;
    public float angle = 0f;       // for Jingles / JinglesStep / Breathing
    public float distance = 1f;    // for Breathing 
    public float size = 1f;        // for Breathing / Alert
    public float delayTime = 0f;   // for Alert
    public bool isLoop = false;
    public bool isRandom = false;
    public bool isReset = false;
    
    // local
    private System.Action OnPlay;
    private System.Action<float> OnUpdate;
    /// <summary>
    /// One timer is shared by every effect, so starting a new effect restarts it.
    /// </summary>
    private IngameUtility.Timer m_timer = new IngameUtility.Timer();
    private JinglesStep m_jinglesStep = null;

    // check
    private Quaternion m_rotation;
    private Vector3 m_position;
    private Vector3 m_scale;
    /// <summary>
    /// Remaining pause time for Alert. Zero means no pause is running, and it starts at zero, so
    /// the first pulse plays at once.
    /// </summary>
    private float m_delayTime;

    // Dictionary
    private Dictionary<EffectType, System.Action> m_dictPlay = new Dictionary<EffectType, System.Action>();
    private Dictionary<EffectType, System.Action<float>> m_dictUpdate = new Dictionary<EffectType, System.Action<float>>();

    #region Property

    /// <summary>
    /// Returns null for an unregistered type. CurrentUpdate indexes the dictionary directly, and
    /// Awake registers every EffectType value.
    /// </summary>
    private System.Action CurrentPlay
    {
        get
        {
            if (m_dictPlay.ContainsKey(effectType) == false)
                return null;

            return m_dictPlay[effectType];
        }        
    }

    private System.Action<float> CurrentUpdate
    {
        get
        {
            return m_dictUpdate[effectType];
        }        
    }

    #endregion

    #region Unity Functions
    
    void Awake()
    {
        AddEffect(EffectType.Jingles, Play_Jingles, Update_Jingles);
        AddEffect(EffectType.JinglesStep, Play_JinglesStep, Update_JinglesStep);
        AddEffect(EffectType.Rolling, Play_Rolling, Update_Rolling);
        AddEffect(EffectType.Breathing, Play_Breathing, Update_Breathing);
        AddEffect(EffectType.Alert, Play_Alert, Update_Alert);

        // Init
        m_rotation = _transform.localRotation;
        m_position = _transform.localPosition;
        m_scale = _transform.localScale;

        // Start
        OnPlay = CurrentPlay;
        OnUpdate = CurrentUpdate;
        if (OnPlay != null)
            OnPlay();
    }

    void LateUpdate()
    {
        // A change of effectType makes the stored OnPlay differ from the delegate now in the
        // dictionary. The new effect's play and update are then swapped in and started before this
        // frame's update runs.
        if (isReset || OnPlay != CurrentPlay)
        {
            isReset = false;
            OnPlay = CurrentPlay;
            OnUpdate = CurrentUpdate;
            OnPlay();
        }

        if (OnUpdate != null)
            OnUpdate(Time.deltaTime);
    }

    #endregion

    #region Jingles
    
    /// <summary>
    /// Holds the state of the stepped swing. With angle 10, successive steps ease 0→-10, -10→0,
    /// 0→10, 10→0 and then repeat.
    /// </summary>
    public class JinglesStep
    {
        public float direction = -1;
        public float currAngle = 0;
        public float nextAngle = 0;
        public float prevAngle = 0;

        /// <summary>
        /// Trace with angle 10: a fresh step has currAngle 0, so it stays 0 and next is 0 + 10×-1 =
        /// -10. At -10, |currAngle| ≥ 10, so currAngle = 10×-1 = -10, direction flips to 1 and next
        /// = 0. With angle 0 the next target is always 0.
        /// </summary>
        public void CalcNextAngle(float angle)
        {
            if (Mathf.Abs(currAngle) >= angle)
            {
                currAngle = angle * direction;
                direction *= -1f;
            }
            else
            {
                currAngle = 0f;
            }

            prevAngle = currAngle;
            nextAngle = currAngle + angle * direction;
        }
    }

    private void Play_Jingles()
    {
        // Speed is scaled by a random 0.9–1.1 and floored at 1. For example, speed 2 gives
        // 1.8–2.2, and speed 0.5 becomes 1. The timer runs one sine period, 0 to 2π.
        float targetSpeed = Mathf.Max(1f, speed * UnityEngine.Random.Range(0.9f, 1.1f));
        m_timer.Play(0f, Mathf.PI * 2f, targetSpeed, isLoop);
    }

    private void Update_Jingles(float deltaTime)
    {
        // When Update returns true and isRandom is set, the timer restarts with a newly randomized
        // speed, so cycles vary in length.
        if(m_timer.Update(Time.deltaTime) && isRandom)
        {
            float targetSpeed = Mathf.Max(1f, speed * UnityEngine.Random.Range(0.9f, 1.1f));
            m_timer.Play(0f, Mathf.PI * 2f, targetSpeed, isLoop);
        }

        _transform.localRotation = m_rotation * Quaternion.AngleAxis(angle * Mathf.Sin(m_timer.Value), Vector3.forward);
    }

    private void Play_JinglesStep()
    {
        m_jinglesStep = new JinglesStep();
        m_jinglesStep.CalcNextAngle(angle);
        m_timer.Play(0f, 1f, speed, isLoop);        
    }

    private void Update_JinglesStep(float deltaTime)
    {
        // Eases from prevAngle to nextAngle by the timer's 0–1 progress, with a cubic ease-in.
        m_jinglesStep.currAngle = IngameUtility.easeInCubic(m_jinglesStep.prevAngle, m_jinglesStep.nextAngle, m_timer.Value01);
        _transform.localRotation = m_rotation * Quaternion.AngleAxis(m_jinglesStep.currAngle, Vector3.forward);

        // loop check
        if(m_timer.Update(Time.deltaTime))
        {
            // Snaps to the exact end angle before CalcNextAngle runs. Its |currAngle| ≥ angle
            // check needs the full value, and an eased value short of the end would send the swing
            // back to 0.
            m_jinglesStep.currAngle = IngameUtility.easeInCubic(m_jinglesStep.prevAngle, m_jinglesStep.nextAngle, 1);
            m_jinglesStep.CalcNextAngle(angle);
        }
    }

    #endregion

    #region Rolling

    private void Play_Rolling()
    {
        m_timer.Play(0f, 1f, speed, isLoop);        
    }

    private void Update_Rolling(float deltaTime)
    {
        m_timer.Update(Time.deltaTime);
        // Timer progress 0–1 maps to one full 360° turn about the z axis.
        _transform.localRotation = m_rotation * Quaternion.AngleAxis(360 * m_timer.Value, Vector3.forward);
    }

    #endregion

    #region Breathing

    private void Play_Breathing()
    {
        m_timer.Play(0f, 1f, speed, isLoop);        
    }

    private void Update_Breathing(float deltaTime)
    {
        m_timer.Update(Time.deltaTime);

        // pos
        Vector3 dir = Quaternion.AngleAxis(angle, Vector3.forward) * Vector3.up;
        // sin(π·t) rises from 0 to 1 and back to 0 as t goes from 0 to 1. At t = 0.5, scale grows
        // by size and position moves distance along dir.
        float value = Mathf.Sin(Mathf.PI * m_timer.Value);
        _transform.localScale = m_scale + Vector3.one * value * size;
        _transform.localPosition = m_position + dir * value * distance;
    }

    #endregion

    #region New

    private void Play_Alert()
    {
        m_timer.Play(0f, 1f, speed, isLoop);
    }

    private void Update_Alert(float deltaTime)
    {
        // While a pause is pending it is counted down, and the effect skips that frame. Overshoot
        // below zero is clamped to 0 so the next frame resumes.
        if(m_delayTime != 0)
        {
            m_delayTime -= Time.deltaTime;
            if(m_delayTime <= 0f)
            {
                m_delayTime = 0f;
            }

            return;
        }

        // When Update returns true, the delayTime pause is loaded. A delayTime of 0 loads no
        // pause.
        if(m_timer.Update(Time.deltaTime))
        {
            m_delayTime = delayTime;
        }

        // Clamp01 keeps the scale offset between 0 and size even if the timer value leaves 0–1.
        float value = Mathf.Clamp01(Mathf.Sin(Mathf.PI * m_timer.Value));
        _transform.localScale = m_scale + Vector3.one * value * size;
    }
    
    #endregion

    #region User Functions

    /// <summary>
    /// A type that is already registered is ignored, which keeps both dictionaries holding the same
    /// keys.
    /// </summary>
    private void AddEffect(EffectType type, System.Action onPlay, System.Action<float> onUpdate)
    {
        if (m_dictPlay.ContainsKey(type))
            return;

        m_dictPlay.Add(type, onPlay);
        m_dictUpdate.Add(type, onUpdate);
    }

    #endregion

}
