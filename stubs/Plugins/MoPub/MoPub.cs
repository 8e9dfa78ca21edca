// Stand-in for the MoPub Unity plug-in (not the real plug-in): MoPub and MoPubManager's interstitial calls
// and events, written from their caller (PluginMopubManager), called members only. A requested interstitial
// loads; a shown one is shown (a line in the log, as the ad's screen) and then dismissed by the player. Each
// event arrives in a later frame, as the plug-in's do, so the caller's loading overlay is up before the
// answers come.
using System;

public static class MoPub
{
    public static void requestInterstitialAd(string adUnitId, string keywords = "")
    {
        NativeCallbackPump.Post(MoPubManager.OnInterstitialLoaded);
    }

    public static void showInterstitialAd(string adUnitId)
    {
        UnityEngine.Debug.Log("[MoPub] interstitial shown");
        NativeCallbackPump.Post(() =>
        {
            MoPubManager.OnInterstitialShown();
            NativeCallbackPump.Post(MoPubManager.OnInterstitialDismissed);
        });
    }
}

public static class MoPubManager
{
    public static event Action onInterstitialLoadedEvent;
    public static event Action onInterstitialFailedEvent;
    public static event Action onInterstitialShownEvent;
    public static event Action onInterstitialClickedEvent;
    public static event Action onInterstitialDismissedEvent;
    public static event Action onInterstitialExpiredEvent;

    internal static void OnInterstitialLoaded()
    {
        if (null != onInterstitialLoadedEvent)
        {
            onInterstitialLoadedEvent();
        }
    }

    internal static void OnInterstitialShown()
    {
        if (null != onInterstitialShownEvent)
        {
            onInterstitialShownEvent();
        }
    }

    internal static void OnInterstitialDismissed()
    {
        if (null != onInterstitialDismissedEvent)
        {
            onInterstitialDismissedEvent();
        }
    }
}
