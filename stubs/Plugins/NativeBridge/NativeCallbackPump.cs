// Stand-in for the native plug-ins' message delivery (not part of any SDK): on a device the Java side of
// an SDK answers through UnitySendMessage, which Unity runs on the main thread in a later frame. The SDK
// stand-ins post their answers here, and a hidden object runs them in its Update, so every callback
// arrives after the call that caused it has returned, as on a device.
using System;
using System.Collections.Generic;
using UnityEngine;

public sealed class NativeCallbackPump : MonoBehaviour
{
    private static NativeCallbackPump m_instance = null;
    private static readonly List<Action> m_pending = new List<Action>();

    /// <summary>
    /// Queues an answer; it runs in the pump's next Update. Answers posted while the queue is being
    /// run wait for the frame after.
    /// </summary>
    public static void Post(Action answer)
    {
        m_pending.Add(answer);

        if (null == m_instance)
        {
            GameObject go = new GameObject("NativeCallbackPump");
            m_instance = go.AddComponent<NativeCallbackPump>();
            DontDestroyOnLoad(go);
        }
    }

    void Update()
    {
        if (0 == m_pending.Count)
        {
            return;
        }

        Action[] answers = m_pending.ToArray();
        m_pending.Clear();

        foreach (Action answer in answers)
        {
            try
            {
                answer();
            }
            catch (Exception e)
            {
                Debug.LogError("[NativeCallbackPump] " + e);
            }
        }
    }

    void OnDestroy()
    {
        // The pump goes with everything else when the engine is reset; answers still queued are dropped,
        // as messages to a torn-down player are.
        if (m_instance == this)
        {
            m_instance = null;
            m_pending.Clear();
        }
    }
}
