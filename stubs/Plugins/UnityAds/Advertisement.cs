// Stand-in for the legacy Unity Ads package, namespace UnityEngine.Advertisements (not the real package):
// Advertisement, ShowOptions and ShowResult, written from their caller (UnityAdsManager), called members
// only. Ads are supported on the device; once initialized every zone is ready, and a shown ad plays to the
// end and reports Finished through the ShowOptions callback in a later frame, so the reward flow runs.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        private static bool m_initialized = false;

        public static bool isSupported
        {
            get { return true; }
        }

        public static void Initialize(string appId, bool testMode = false)
        {
            m_initialized = true;
        }

        public static bool IsReady(string zoneId = null)
        {
            return m_initialized;
        }

        public static void Show(string zoneId = null, ShowOptions options = null)
        {
            Action<ShowResult> callback = (null != options) ? options.resultCallback : null;
            NativeCallbackPump.Post(() =>
            {
                if (null != callback)
                {
                    callback(ShowResult.Finished);
                }
            });
        }
    }
}
