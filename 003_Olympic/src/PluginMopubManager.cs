using System;
using UnityEngine;

public class PluginMopubManager : MonoBehaviour
{
	private static PluginMopubManager m_instance;
	public static PluginMopubManager Instance
	{
		get
		{
			if (null == m_instance)
			{
				m_instance = (PluginMopubManager)FindObjectOfType(typeof(PluginMopubManager));
				if (null == m_instance)
				{
					GameObject go = new GameObject("MoPubPlugin");
					m_instance = go.AddComponent<PluginMopubManager>();
				}
			}

			return m_instance;
		}
	}
	private const string AdIdForIOS = "YOUR_MOPUB_IOS_AD_UNIT_ID";
	private const string AdIdForAOS = "YOUR_MOPUB_ANDROID_AD_UNIT_ID";
	public string AdUnitID {
#if UNITY_IOS
		get { return AdIdForIOS; }
#else
		get { return AdIdForAOS; }
#endif
	}

    public Action onCloseEvent;

	#region Monobehaviour Functions
	void OnEnable()
	{
		MoPubManager.onInterstitialLoadedEvent += onInterstitialLoadedEvent;
		MoPubManager.onInterstitialFailedEvent += onInterstitialFailedEvent;
		MoPubManager.onInterstitialShownEvent += onInterstitialShownEvent;
		MoPubManager.onInterstitialClickedEvent += onInterstitialClickedEvent;
		MoPubManager.onInterstitialDismissedEvent += onInterstitialDismissedEvent;
		MoPubManager.onInterstitialExpiredEvent += onInterstitialExpiredEvent;
	}


	void OnDisable()
	{
		MoPubManager.onInterstitialLoadedEvent -= onInterstitialLoadedEvent;
		MoPubManager.onInterstitialFailedEvent -= onInterstitialFailedEvent;
		MoPubManager.onInterstitialShownEvent -= onInterstitialShownEvent;
		MoPubManager.onInterstitialClickedEvent -= onInterstitialClickedEvent;
		MoPubManager.onInterstitialDismissedEvent -= onInterstitialDismissedEvent;
		MoPubManager.onInterstitialExpiredEvent -= onInterstitialExpiredEvent;
	}


    void Awake()
    {
        gameObject.name = "MoPubPlugin";

        m_instance = this;

        DontDestroyOnLoad(this);
    }
	#endregion

	public void Play()
	{
		MoPub.requestInterstitialAd( AdUnitID, string.Empty );
        NetworkLoading.Play("PluginMopubManager", 1200.0f);
	}

	#region Callbacks
	void onInterstitialLoadedEvent()
	{
		MoPub.showInterstitialAd( AdUnitID );
	}


	void onInterstitialFailedEvent()
	{
        NetworkLoading.Stop("PluginMopubManager");

		responseCallback();
	}


	void onInterstitialShownEvent()
	{
        NetworkLoading.Stop("PluginMopubManager");
	}


	void onInterstitialClickedEvent()
	{
        NetworkLoading.Stop("PluginMopubManager");
	}


	void onInterstitialDismissedEvent()
	{
        NetworkLoading.Stop("PluginMopubManager");

        responseCallback();
	}


	void onInterstitialExpiredEvent()
	{
        NetworkLoading.Stop("PluginMopubManager");
	}

    private void responseCallback()
    {
        if (null != onCloseEvent)
        {
            onCloseEvent();
        }
        
		onCloseEvent = null;
	}
	#endregion
}
