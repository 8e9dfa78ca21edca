using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FyberPlugin;

/// <summary>
/// Singleton that keeps one rewarded video ready and reports to OnResponseCallback whether a shown
/// video was watched to the end.
/// </summary>
public class PluginFyberManager : MonoBehaviour
{
    private const string PluginName = "FyberPlugin";
    private static PluginFyberManager m_instance;
    private Ad m_rewardedVideoAd;

    private string m_appid_ios = string.Empty;
    private string m_appid_aos = string.Empty;

    private string m_token_ios = string.Empty;
    private string m_token_aos = string.Empty;

    /// <summary>
    /// Called once per show and then cleared, so the caller must set it again before each
    /// ShowVideo.
    /// </summary>
    public Action<bool> OnResponseCallback;

    public static PluginFyberManager Instance
    {
        get
        {
            if (null == m_instance)
            {
                m_instance = FindObjectOfType(typeof(PluginFyberManager)) as PluginFyberManager;
                if(null == m_instance)
                {
                    GameObject go = new GameObject(PluginName);
                    m_instance = go.AddComponent<PluginFyberManager>();
                }
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Returns the iOS values on iOS builds and the Android values otherwise.
    /// </summary>
    public string AppID
    {
#if UNITY_IOS
        get { return m_appid_ios; }
#else
        get { return m_appid_aos; }
#endif
    }

    public string SecurityToken
    {
#if UNITY_IOS
        get { return m_token_ios; }
#else
        get { return m_token_aos; }
#endif
    }

    public string UserID
    {
        get;
        set;
    }

    public bool IsInitialized
    {
        get;
        private set;
    }

    public bool IsVideoAd
    {
        get { return (null != m_rewardedVideoAd); }
    }

	void Awake()
    {
        gameObject.name = PluginName;
        m_instance = this;
        DontDestroyOnLoad(this);

        m_appid_ios = "YOUR_FYBER_IOS_APP_ID";
        m_appid_aos = "YOUR_FYBER_ANDROID_APP_ID";

        m_token_ios = "YOUR_FYBER_IOS_SECURITY_TOKEN";
        m_token_aos = "YOUR_FYBER_ANDROID_SECURITY_TOKEN";
    }

    IEnumerator Start()
    {
        // Guards against starting the SDK twice if Start runs again.
        if (false != IsInitialized)
            yield break;

        // Handlers are added before the SDK starts so no early event is lost; OnDisable removes
        // them again.
        FyberCallback.NativeError += OnNativeExceptionReceivedFromSDK;
        FyberCallback.AdAvailable += OnAdAvailable;
        FyberCallback.AdNotAvailable += OnAdNotAvailable;
        FyberCallback.RequestFail += OnRequestFail;
        FyberCallback.AdStarted += OnAdStarted;
        FyberCallback.AdFinished += OnAdFinished;

        Fyber.With(AppID).WithSecurityToken(SecurityToken).WithManualPrecaching().Start();

        IsInitialized = true;

        FyberLogger.EnableLogging(false);

        // The install report and precaching wait 5 s after starting the SDK.
        yield return new WaitForSeconds(5f);

        InstallReporter.Create(AppID).Report();
        CacheManager.StartPrecaching();

        // Every 30 s a new video is requested if none is held; this loop ends only when OnDisable
        // stops all coroutines.
        while(true)
        {
            yield return new WaitForSeconds(30f);
            if (false == IsVideoAd)
            {
                // The SDK's own completion notice is off; the result comes through OnAdFinished
                // instead.
                RewardedVideoRequester.Create().NotifyUserOnCompletion(false).Request();
            }
        }
    }

    void OnDisable()
    {
        StopAllCoroutines();

        #region Fyber Unregistration
        FyberCallback.NativeError -= OnNativeExceptionReceivedFromSDK;
        FyberCallback.AdAvailable -= OnAdAvailable;
        FyberCallback.AdNotAvailable -= OnAdNotAvailable;
        FyberCallback.RequestFail -= OnRequestFail;
        FyberCallback.AdStarted -= OnAdStarted;
        FyberCallback.AdFinished -= OnAdFinished;
        #endregion
    }

    void OnApplicationPause(bool isPause)
    {
        // Pausing or resuming downloads before the SDK starts is skipped.
        if (false == IsInitialized)
            return;

        if (isPause)
        {
            CacheManager.PauseDownloads();
        }
        else
        {
            CacheManager.ResumeDownloads();
        }
    }

    /// <summary>
    /// 광고 보기
    /// </summary>
    public void ShowVideo()
    {
        if (null != m_rewardedVideoAd)
        {
            m_rewardedVideoAd.Start();
            // The ad is cleared at once so it is shown only one time; the timed loop then requests
            // a new one.
            m_rewardedVideoAd = null;

            // The loading overlay stays up until OnAdFinished stops it under the same name.
            NetworkLoading.Play("PluginFyberManager", 0f);
        }
        else
        {
            Debug.Log("[Fyber] no rewarded video");

            // With no ad ready the caller gets an immediate failure, and the callback is cleared.
            ResponseCallback(false);
        }
    }

    #region Fyber Callbacks
    void OnAdAvailable(Ad ad)
    {
        Debug.Log("[Fyber] rewarded video available: " + ad.AdFormat + "and PlacementId: " + ad.PlacementId);

        switch (ad.AdFormat)
        {
            case AdFormat.REWARDED_VIDEO:
                // Only rewarded videos are kept; other formats are ignored.
                m_rewardedVideoAd = ad;
                break;
            default:
                break;
        }
    }

    void OnAdNotAvailable(AdFormat adFormat)
    {
        Debug.Log("[Fyber] rewarded video not available: " + adFormat);
        switch (adFormat)
        {
            case AdFormat.REWARDED_VIDEO:
                m_rewardedVideoAd = null;
                break;
            default:
                break;
        }
    }

    void OnAdStarted(Ad ad)
    {
        Debug.Log("[Fyber] rewarded video Started: " + ad.AdFormat + "and PlacementId: " + ad.PlacementId);

        switch (ad.AdFormat)
        {
            case AdFormat.REWARDED_VIDEO:
                // An ad that has started is used up, so it is cleared here too.
                m_rewardedVideoAd = null;
                break;
            default:
                break;
        }
    }

    void OnAdFinished(AdResult result)
    {
        Debug.Log("[Fyber] rewarded video closed with result: " + result.Status + "and message: " + result.Message);

        NetworkLoading.Stop("PluginFyberManager");

        switch (result.AdFormat)
        {
            case AdFormat.REWARDED_VIDEO:
                // Only the message CLOSE_FINISHED counts as success; any other close result
                // reports failure.
                ResponseCallback(result.Message.Equals("CLOSE_FINISHED"));
                break;
            default:
                break;
        }
    }

    void OnRequestFail(FyberPlugin.RequestError error)
    {
        Debug.Log("[Fyber] OnRequestError: " + error.Description);
    }

    void OnNativeExceptionReceivedFromSDK(string message)
    {
        Debug.Log("[Fyber] OnNativeExceptionReceivedFromSDK: " + message);
    }

    void ResponseCallback(bool isSuccess)
    {
        if (null != OnResponseCallback)
        {
            OnResponseCallback(isSuccess);
        }

        // Cleared after each call so a later ad does not reach an old caller.
        OnResponseCallback = null;
    }
    #endregion
}
