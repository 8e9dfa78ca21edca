/*
 * A persistent Unity singleton that forwards calls to native methods on the current Android
 * activity and keeps a seed string for callers. Instance reuses an existing component or creates
 * one on a new object. Awake registers whichever copy wakes and keeps it across scene loads. Each
 * native call fetches the activity through UnityPlayer.currentActivity, so these calls work only
 * on an Android device.
 */
using UnityEngine;

public class PluginXigncodeManager : MonoBehaviour
{
	private static PluginXigncodeManager m_instance;
	public static PluginXigncodeManager Instance
	{
		get
		{
			if (null == m_instance)
			{
				m_instance = (PluginXigncodeManager)FindObjectOfType(typeof(PluginXigncodeManager));
				if (null == m_instance)
				{
					GameObject go = new GameObject("XigncodePlugin");
					m_instance = go.AddComponent<PluginXigncodeManager>();
				}
			}

			return m_instance;
		}
	}

    /// <summary>
    /// Set only through SetSeed and null until then. GetCookie2 does not read this field, so
    /// callers pass Seed in themselves.
    /// </summary>
    private string m_seed = null;
    public string Seed { get { return m_seed; } }

    void Awake()
    {
        gameObject.name = "XigncodePlugin";

        m_instance = this;

        DontDestroyOnLoad(this);
    }

    public void SetUserInfo(string userInfo)
    {
        AndroidJavaObject jPlugin = null;
        using (AndroidJavaClass jUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            jPlugin = jUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }

        jPlugin.Call("SetUserInfo_Xigncode", userInfo);
    }

    public void SetSeed(string seed)
    {
        m_seed = seed;
    }

    public string GetCookie()
    {
        string strvalue = string.Empty;
        
        AndroidJavaObject jPlugin;
        using (AndroidJavaClass jUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            jPlugin = jUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }
              
        strvalue = jPlugin.Call<string>("GetCookie_Xigncode");

        return strvalue;
    }

    public string GetCookie2(string seed)
    {
        string strvalue = string.Empty;

        AndroidJavaObject jPlugin;
        using (AndroidJavaClass jUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            jPlugin = jUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }

        strvalue = jPlugin.Call<string>("GetCookie2_Xigncode", seed);

        return strvalue;
    }
}
