/*
 * Singleton component that sends a tracking call to the Android activity's AppsFlyerTrack method
 * when the store platform is Android; the iOS branch does nothing. Instance returns the existing
 * object or creates one named AppsflyerPlugin. Awake renames its object, takes over the static
 * instance and keeps the object across scene loads. The key strings and the URL and reward
 * properties are only held here.
 */
using UnityEngine;
using Olympic.Common;

public class PluginAppsflyerManager : MonoBehaviour
{
    private static PluginAppsflyerManager m_instance;
    private const string PluginName = "AppsflyerPlugin";

    public string TeatKey;
    public string RealKey;
    public static PluginAppsflyerManager Instance
    {
        get
        {
            if(null == m_instance)
            {
                m_instance = FindObjectOfType(typeof(PluginAppsflyerManager)) as PluginAppsflyerManager;
                if(null == m_instance)
                {
                    GameObject go = new GameObject(PluginName);
                    m_instance = go.AddComponent<PluginAppsflyerManager>();
                }
            }
            return m_instance;
        }
    }

    public string ImageUrl
    {
        get;
        set;
    }

    public string DownloadUrl
    {
        get;
        set;
    }

    public bool IsReward
    {
        get;
        set;
    }

    void Awake()
    {
        gameObject.name = PluginName;
        // The latest instance to wake replaces any earlier one.
        m_instance = this;
        DontDestroyOnLoad(this);
    }

    public void AppsFlyerTrack()
    {
        if (CommonDefine.GetPlatform() == eStore.Android)
        {
            using (AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                currentActivity.Call("AppsFlyerTrack");
            }
        }
        else if (CommonDefine.GetPlatform() == eStore.IOS)
        {
        }
    }
}
