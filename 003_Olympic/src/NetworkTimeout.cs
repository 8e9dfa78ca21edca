using UnityEngine;
using GarmeLia.Client;

/// <summary>
/// Watches the web client's time-out state. WebClientManager.OnRequestTimeOut (on the web
/// client's thread) sets IsRequest and RequestInfo; the next frame offers the player a retry of
/// that request (BaseWebClient.RetryRequest) or the way back to the title.
/// </summary>
public class NetworkTimeout : MonoBehaviour
{
    private static NetworkTimeout m_instance = null;
    public static NetworkTimeout Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = FindObjectOfType(typeof(NetworkTimeout)) as NetworkTimeout;
                if (m_instance == null)
                {
                    GameObject container = new GameObject("NetworkTimeout");
                    m_instance = container.AddComponent<NetworkTimeout>();
                    DontDestroyOnLoad(container);
                }
            }
            return m_instance;
        }
    }

    private static volatile bool m_isRequest = false;
    private static volatile RequestInfo m_requestInfo = null;

    /// <summary>
    /// True while a timed-out request waits for the player's answer.
    /// </summary>
    public static bool IsRequest
    {
        get { return m_isRequest; }
        set { m_isRequest = value; }
    }

    /// <summary>
    /// The request that timed out.
    /// </summary>
    public static RequestInfo RequestInfo
    {
        get { return m_requestInfo; }
        set { m_requestInfo = value; }
    }

    /// <summary>
    /// Creates the watcher before the first request (Title.Awake).
    /// </summary>
    public void FakeInitialize()
    {
    }

    /// <summary>
    /// Whether the device has a network to reach the server through.
    /// </summary>
    public static bool IsNetworkConnection()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    void Update()
    {
        if (!m_isRequest)
        {
            return;
        }

        m_isRequest = false;
        RequestInfo requestInfo = m_requestInfo;
        m_requestInfo = null;

        System.Action retry = () =>
        {
            WebClientManager.Instance.RetryRequest(requestInfo);
        };
        MessageBoxManager.Instance.PlayRetryPopup(retry, SceneManager.Instance.GoTitle);
    }
}
