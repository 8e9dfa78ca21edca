// Stand-in for the Fyber Unity SDK (not the real SDK): the FyberPlugin classes that PluginFyberManager
// calls, called members only (the SDK's user enums are already in 003_Olympic/src/FyberPlugin/FyberPlugin.cs).
// Starting, precaching and install reports do nothing. A rewarded-video request always finds a video
// (AdAvailable); starting it plays it to the end (AdStarted, then AdFinished with CLOSE_FINISHED), so the
// reward flow runs. Every event arrives in a later frame, as the SDK's do.
using System;

namespace FyberPlugin
{
    public enum AdFormat
    {
        REWARDED_VIDEO,
    }

    public class Ad
    {
        internal Ad(AdFormat adFormat, string placementId)
        {
            AdFormat = adFormat;
            PlacementId = placementId;
        }

        public AdFormat AdFormat { get; private set; }
        public string PlacementId { get; private set; }

        public void Start()
        {
            Ad ad = this;
            NativeCallbackPump.Post(() =>
            {
                FyberCallback.OnAdStarted(ad);
                NativeCallbackPump.Post(() => FyberCallback.OnAdFinished(new AdResult(ad.AdFormat, "OK", "CLOSE_FINISHED")));
            });
        }
    }

    public class AdResult
    {
        internal AdResult(AdFormat adFormat, string status, string message)
        {
            AdFormat = adFormat;
            Status = status;
            Message = message;
        }

        public AdFormat AdFormat { get; private set; }
        public string Status { get; private set; }
        public string Message { get; private set; }
    }

    public class RequestError
    {
        public string Description { get; private set; }
    }

    public static class FyberCallback
    {
        public static event Action<Ad> AdAvailable;
        public static event Action<AdFormat> AdNotAvailable;
        public static event Action<Ad> AdStarted;
        public static event Action<AdResult> AdFinished;
        public static event Action<RequestError> RequestFail;
        public static event Action<string> NativeError;

        internal static void OnAdAvailable(Ad ad)
        {
            if (null != AdAvailable)
            {
                AdAvailable(ad);
            }
        }

        internal static void OnAdStarted(Ad ad)
        {
            if (null != AdStarted)
            {
                AdStarted(ad);
            }
        }

        internal static void OnAdFinished(AdResult result)
        {
            if (null != AdFinished)
            {
                AdFinished(result);
            }
        }
    }

    public class Fyber
    {
        public static Fyber With(string appId)
        {
            return new Fyber();
        }

        public Fyber WithSecurityToken(string securityToken)
        {
            return this;
        }

        public Fyber WithManualPrecaching()
        {
            return this;
        }

        public void Start()
        {
        }
    }

    public class RewardedVideoRequester
    {
        public static RewardedVideoRequester Create()
        {
            return new RewardedVideoRequester();
        }

        public RewardedVideoRequester NotifyUserOnCompletion(bool notifyUser)
        {
            return this;
        }

        public void Request()
        {
            NativeCallbackPump.Post(() => FyberCallback.OnAdAvailable(new Ad(AdFormat.REWARDED_VIDEO, string.Empty)));
        }
    }

    public class InstallReporter
    {
        public static InstallReporter Create(string appId)
        {
            return new InstallReporter();
        }

        public void Report()
        {
        }
    }

    public static class CacheManager
    {
        public static void StartPrecaching()
        {
        }

        public static void PauseDownloads()
        {
        }

        public static void ResumeDownloads()
        {
        }
    }

    public static class FyberLogger
    {
        public static void EnableLogging(bool shouldLog)
        {
        }
    }
}
