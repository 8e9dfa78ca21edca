using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The network loading indicator. Each caller plays it under its own key and stops that key; the
/// indicator (the "PanelLoading" popup, a UIPopupPanelNetworkLoading) stays up while any key is
/// playing. A key may carry a time limit in seconds (0 = none), after which it stops by itself;
/// StopTimeout, called on every server reply, lifts the limits of the keys still playing.
/// </summary>
public static class NetworkLoading
{
    /// <summary>
    /// Limit of a key played without one: the web client's request time-out (30 s).
    /// </summary>
    public const float DEFAULT_TIMEOUT = 30f;

    private const string PANEL_NAME = "PanelLoading";

    /// <summary>
    /// Key → realtime at which it stops by itself (0 = never).
    /// </summary>
    private static Dictionary<string, float> m_dictKeys = new Dictionary<string, float>();
    private static UIPopupPanel m_panel = null;
    private static NetworkLoadingTimer m_timer = null;

    public static void Play(string _key)
    {
        Play(_key, DEFAULT_TIMEOUT);
    }

    public static void Play(string _key, float _timeout)
    {
        if (string.IsNullOrEmpty(_key))
        {
            return;
        }

        m_dictKeys[_key] = (_timeout > 0f) ? TimeHelper.realtimeSinceStartup + _timeout : 0f;

        ShowPanel();

        if (_timeout > 0f && m_timer == null)
        {
            GameObject go = new GameObject("_NetworkLoadingTimer");
            Object.DontDestroyOnLoad(go);
            m_timer = go.AddComponent<NetworkLoadingTimer>();
        }
    }

    public static void Stop(string _key)
    {
        if (string.IsNullOrEmpty(_key) || !m_dictKeys.Remove(_key))
        {
            return;
        }

        if (m_dictKeys.Count == 0)
        {
            HidePanel();
        }
    }

    public static void StopAll()
    {
        m_dictKeys.Clear();
        HidePanel();
    }

    /// <summary>
    /// A reply came: the keys still playing wait for their own Stop.
    /// </summary>
    public static void StopTimeout()
    {
        List<string> keys = new List<string>(m_dictKeys.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            m_dictKeys[keys[i]] = 0f;
        }
    }

    /// <summary>
    /// Stops the keys whose limit has passed.
    /// </summary>
    internal static void UpdateTimeout()
    {
        if (m_dictKeys.Count == 0)
        {
            return;
        }

        float now = TimeHelper.realtimeSinceStartup;
        List<string> expired = null;
        foreach (KeyValuePair<string, float> pair in m_dictKeys)
        {
            if (pair.Value > 0f && now >= pair.Value)
            {
                if (expired == null)
                {
                    expired = new List<string>();
                }
                expired.Add(pair.Key);
            }
        }

        if (expired != null)
        {
            for (int i = 0; i < expired.Count; i++)
            {
                Stop(expired[i]);
            }
        }
    }

    private static void ShowPanel()
    {
        // The panel goes with its scene; a new one is played after a scene change.
        if (m_panel != null && UIPopupPanelManager.IsPlayPanel(m_panel))
        {
            return;
        }

        // It goes at once when stopped, also when the reply came before it was in.
        m_panel = UIPopupPanelManager.PlayPopup(PANEL_NAME, PopupAttribute.Top | PopupAttribute.ImmediateOut);

        UIPopupPanelNetworkLoading loadingPanel = m_panel as UIPopupPanelNetworkLoading;
        if (loadingPanel != null && loadingPanel.loadingAnimation != null)
        {
            loadingPanel.loadingAnimation.Play();
        }
    }

    private static void HidePanel()
    {
        if (m_panel != null)
        {
            UIPopupPanelManager.Stop(m_panel);
        }
        m_panel = null;
    }
}

/// <summary>
/// Persistent object that runs NetworkLoading's time limits every frame.
/// </summary>
public class NetworkLoadingTimer : MonoBehaviour
{
    void Update()
    {
        NetworkLoading.UpdateTimeout();
    }
}
