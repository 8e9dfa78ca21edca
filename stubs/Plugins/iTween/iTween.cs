// Stand-in for iTween (not the real library): MoveTo and Stop, the calls the game makes. MoveTo adds an
// iTween component to the target that moves it over time in Update, with the easing and loop type given,
// and on completion sends "oncomplete" to "oncompletetarget" (default: the moved object).
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeOutSine,
        easeInOutSine,
    }

    public enum LoopType
    {
        none,
        loop,
        pingPong,
    }

    private const float DefaultTime = 1f;

    private bool m_isLocal;
    private Vector3 m_from;
    private Vector3 m_to;
    private float m_duration;
    private float m_delay;
    private float m_elapsed;
    private bool m_reverse;
    /// <summary>
    /// iTween's own default ease is easeOutExpo, but this stub falls back to easeOutSine, and its
    /// EaseType holds only three of iTween's many curves.
    /// </summary>
    private EaseType m_easeType = EaseType.easeOutSine;
    private LoopType m_loopType = LoopType.none;
    private string m_onComplete;
    private GameObject m_onCompleteTarget;
    private object m_onCompleteParams;
    private bool m_started;

    public static void MoveTo(GameObject target, Hashtable args)
    {
        if (target == null || args == null)
        {
            return;
        }

        iTween tween = target.AddComponent<iTween>();
        tween.m_isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
        // Only "position" sets the destination. iTween's "x", "y", "z" and "path" arguments, and
        // others such as "onstart", "onupdate" or "ignoretimescale", are not read by this stub.
        tween.m_to = (Vector3)args["position"];
        if (args.ContainsKey("easetype"))
        {
            tween.m_easeType = (EaseType)args["easetype"];
        }
        if (args.ContainsKey("looptype"))
        {
            tween.m_loopType = (LoopType)args["looptype"];
        }
        if (args.ContainsKey("delay"))
        {
            tween.m_delay = System.Convert.ToSingle(args["delay"]);
        }
        if (args.ContainsKey("oncomplete"))
        {
            tween.m_onComplete = (string)args["oncomplete"];
            tween.m_onCompleteTarget = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
            tween.m_onCompleteParams = args.ContainsKey("oncompleteparams") ? args["oncompleteparams"] : null;
        }

        // "speed" (units per second) wins over "time"; the duration is fixed when the move starts.
        if (args.ContainsKey("speed"))
        {
            tween.m_duration = -System.Convert.ToSingle(args["speed"]);
        }
        else
        {
            tween.m_duration = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : DefaultTime;
        }
    }

    public static void Stop(GameObject target)
    {
        if (target == null)
        {
            return;
        }

        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.enabled = false;
            Destroy(tween);
        }
    }

    private void Begin()
    {
        m_started = true;
        m_from = m_isLocal ? transform.localPosition : transform.position;
        if (m_duration < 0f)
        {
            // A negative duration holds a speed: time = distance / speed.
            float speed = -m_duration;
            m_duration = Vector3.Distance(m_from, m_to) / speed;
        }
    }

    void Update()
    {
        if (m_delay > 0f)
        {
            m_delay -= Time.deltaTime;
            return;
        }
        if (!m_started)
        {
            Begin();
        }

        m_elapsed += Time.deltaTime;
        float percent = m_duration > 0f ? Mathf.Clamp01(m_elapsed / m_duration) : 1f;
        float eased = Ease(m_reverse ? 1f - percent : percent);
        Apply(Vector3.LerpUnclamped(m_from, m_to, eased));

        if (percent < 1f)
        {
            return;
        }

        switch (m_loopType)
        {
            case LoopType.loop:
                m_elapsed = 0f;
                break;
            case LoopType.pingPong:
                m_elapsed = 0f;
                m_reverse = !m_reverse;
                break;
            default:
                if (!string.IsNullOrEmpty(m_onComplete) && m_onCompleteTarget != null)
                {
                    if (m_onCompleteParams != null)
                    {
                        m_onCompleteTarget.SendMessage(m_onComplete, m_onCompleteParams, SendMessageOptions.DontRequireReceiver);
                    }
                    else
                    {
                        m_onCompleteTarget.SendMessage(m_onComplete, SendMessageOptions.DontRequireReceiver);
                    }
                }
                enabled = false;
                Destroy(this);
                break;
        }
    }

    private void Apply(Vector3 position)
    {
        if (m_isLocal)
        {
            transform.localPosition = position;
        }
        else
        {
            transform.position = position;
        }
    }

    private float Ease(float t)
    {
        switch (m_easeType)
        {
            case EaseType.easeOutSine:
                return Mathf.Sin(t * Mathf.PI * 0.5f);
            case EaseType.easeInOutSine:
                return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
            default:
                return t;
        }
    }
}
