using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asynchronous loads over UnityEngine.WWW (heartbeat, API posts, images). Loads run one after
/// another in request order; a load asked for "immediately" starts at once beside them. Post
/// data added through WWWRequest goes with the next load, which is then a POST. The callback gets
/// the WWWObject when the load has ended, successfully or not.
/// </summary>
public class WWWManager : MonoBehaviour
{
    public delegate void CallbackLoadComplete(WWWObject wwwObject);

    public class WWWObject
    {
        public string url;
        public WWW www;

        internal byte[] postData;
        internal CallbackLoadComplete callback;
        internal bool isDone;

        public Texture2D Texture
        {
            get { return (www != null) ? www.texture : null; }
        }
    }

    /// <summary>
    /// Body of the next load.
    /// </summary>
    public class RequestData
    {
        private List<byte> m_postData = new List<byte>();

        public void AddPostData(byte[] _data)
        {
            if (_data != null)
            {
                m_postData.AddRange(_data);
            }
        }

        internal byte[] Take()
        {
            if (m_postData.Count == 0)
            {
                return null;
            }

            byte[] data = m_postData.ToArray();
            m_postData.Clear();
            return data;
        }
    }

    private static WWWManager m_instance = null;
    public static WWWManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = FindObjectOfType(typeof(WWWManager)) as WWWManager;
                if (m_instance == null)
                {
                    GameObject container = new GameObject("WWWManager");
                    m_instance = container.AddComponent<WWWManager>();
                    DontDestroyOnLoad(container);
                }
            }
            return m_instance;
        }
    }

    private RequestData m_request = new RequestData();
    private Queue<WWWObject> m_queue = new Queue<WWWObject>();
    private List<WWWObject> m_listLoading = new List<WWWObject>();
    private bool m_isQueueRunning = false;

    public RequestData WWWRequest
    {
        get { return m_request; }
    }

    /// <summary>
    /// True when the load ended without an error.
    /// </summary>
    public static bool IsSuccessWWWObject(WWWObject _wwwObject)
    {
        return _wwwObject != null
            && _wwwObject.isDone
            && _wwwObject.www != null
            && string.IsNullOrEmpty(_wwwObject.www.error);
    }

    /// <summary>
    /// True for a full URL ("scheme://..."), false for a path relative to a base URL.
    /// </summary>
    public static bool IsProtocolPath(string _url)
    {
        return !string.IsNullOrEmpty(_url) && _url.Contains("://");
    }

    public void LoadWWWAsync(string _url, CallbackLoadComplete _callback)
    {
        LoadWWWAsync(_url, false, _callback);
    }

    public void LoadWWWAsync(string _url, bool _isImmediately, CallbackLoadComplete _callback)
    {
        WWWObject wwwObject = new WWWObject();
        wwwObject.url = _url;
        wwwObject.postData = m_request.Take();
        wwwObject.callback = _callback;

        if (_isImmediately)
        {
            StartCoroutine(Load(wwwObject));
            return;
        }

        m_queue.Enqueue(wwwObject);
        if (!m_isQueueRunning)
        {
            StartCoroutine(RunQueue());
        }
    }

    /// <summary>
    /// Drops every load, running or queued, without calling back.
    /// </summary>
    public void StopAllLoadWWW()
    {
        StopAllCoroutines();
        m_isQueueRunning = false;
        m_queue.Clear();

        for (int i = 0; i < m_listLoading.Count; i++)
        {
            if (m_listLoading[i].www != null)
            {
                m_listLoading[i].www.Dispose();
            }
        }
        m_listLoading.Clear();
    }

    private IEnumerator RunQueue()
    {
        m_isQueueRunning = true;
        while (m_queue.Count > 0)
        {
            yield return Load(m_queue.Dequeue());
        }
        m_isQueueRunning = false;
    }

    private IEnumerator Load(WWWObject _wwwObject)
    {
        _wwwObject.www = (_wwwObject.postData != null) ? new WWW(_wwwObject.url, _wwwObject.postData) : new WWW(_wwwObject.url);
        m_listLoading.Add(_wwwObject);

        yield return _wwwObject.www;

        m_listLoading.Remove(_wwwObject);
        _wwwObject.isDone = true;

        if (_wwwObject.callback != null)
        {
            // A failing callback must not stop the loads queued behind it.
            try
            {
                _wwwObject.callback(_wwwObject);
            }
            catch (System.Exception ex)
            {
                Debug.LogError("WWWManager: callback of " + _wwwObject.url + " failed: " + ex);
            }
        }
    }
}
