using System;
using UnityEngine;

namespace SelleDor.Unity
{
    /// <summary>
    /// Manages setting datas using in <code>SelleDorClient</code> and Editor.
    /// </summary>
    [Serializable]
    public class SelleDorSettings : ScriptableObject
    {
        [Serializable]
        private class SelleDor
        {
            public int appId;
            public string appKey = string.Empty;
            public string appSecret = string.Empty;
        }

        [Serializable]
        private class Google
        {
            public bool support;
            public string clientId = string.Empty;
        }

        [Serializable]
        private class Facebook
        {
            public bool support;
            public string appId = string.Empty;
        }

        [Serializable]
        private class Naver
        {
            public bool support;
            public string appId = string.Empty;
            public string appName = string.Empty;
            public string appSecret = string.Empty;
            public string appCallbackIntent = string.Empty;
        }

        [Serializable]
        private class Push
        {
            public string gcmSenderId = string.Empty;
        }

        [Serializable]
        private class Android
        {
            public Constants.Android.Market market;
            public Constants.Android.ScreenOrientation screenOrientation;
            public Constants.Android.ScreenOrientation csboardOrientation;
        }

        [Serializable]
        private class iOS
        {
            public Constants.iOS.SupportedScreenOrientation screenOrientation = Constants.iOS.SupportedScreenOrientation.ALL;
            public Constants.iOS.SupportedScreenOrientation csboardOrientation = Constants.iOS.SupportedScreenOrientation.ALL;
            public Constants.iOS.PurchaseVersion purchaseVersion = Constants.iOS.PurchaseVersion.V3;
        }

        [Serializable]
        private class WSA
        {
            public string appVersion = string.Empty;
        }

        private const string SelleDorSettingsAssetName = "SelleDorSettings";
        private const string SelleDorSettingsPath = "SelleDorSDK/Resources";
        private const string SelleDorSettingsAssetExtension = ".asset";

        #region Inspector Properties

        [SerializeField]
        private SelleDor selleDor;
        [SerializeField]
        private Google google;
        [SerializeField]
        private Facebook facebook;
        [SerializeField]
        private Naver naver;
        [SerializeField]
        private Push push;
        [SerializeField]
        private Android android;
        [SerializeField]
        private iOS ios;
        [SerializeField]
        private WSA wsa;
        [SerializeField]
        private Constants.TargetServer targetServer;
        [SerializeField]
        private Constants.LogLevel logLevel;

        #endregion

        private static SelleDorSettings instance;

        #region Setting Properties

        /// <summary>
        /// Gets or sets target server.
        /// </summary>
        public static Constants.TargetServer TargetServer
        {
            get
            {
                return Instance.targetServer;
            }

            set
            {
                updateProperty(ref Instance.targetServer, value);
            }
        }

        /// <summary>
        /// Gets or sets log level.
        /// </summary>
        public static Constants.LogLevel LogLevel
        {
            get
            {
                return Instance.logLevel;
            }

            set
            {
                updateProperty(ref Instance.logLevel, value);
            }
        }

        /// <summary>
        /// Gets or sets app id for selledor.
        /// </summary>
        public static int BribevelAppId
        {
            get
            {
                return Instance.selleDor.appId;
            }

            set
            {
                updateProperty(ref Instance.selleDor.appId, value);
            }
        }

        /// <summary>
        /// Gets or sets app key for selledor.
        /// </summary>
        public static string BribevelAppKey
        {
            get
            {
                return Instance.selleDor.appKey;
            }

            set
            {
                updateProperty(ref Instance.selleDor.appKey, value);
            }
        }

        /// <summary>
        /// Gets or sets app secret for selledor.
        /// </summary>
        public static string BribevelAppSecret
        {
            get
            {
                return Instance.selleDor.appSecret;
            }

            set
            {
                updateProperty(ref Instance.selleDor.appSecret, value);
            }
        }

        /// <summary>
        /// Determines whether support google login or not.
        /// </summary>
        public static bool SupportGoogle
        {
            get
            {
                return Instance.google.support;
            }

            set
            {
                updateProperty(ref Instance.google.support, value);
            }
        }

        /// <summary>
        /// Gets or sets client id for google.
        /// </summary>
        public static string GoogleClientId
        {
            get
            {
                return Instance.google.clientId;
            }

            set
            {
                updateProperty(ref Instance.google.clientId, value);
            }
        }

        /// <summary>
        /// Determines whether support facebook login or not.
        /// </summary>
        public static bool SupportFacebook
        {
            get
            {
                return Instance.facebook.support;
            }

            set
            {
                updateProperty(ref Instance.facebook.support, value);
            }
        }

        /// <summary>
        /// Gets or sets app id for facebook.
        /// </summary>
        public static string FacebookAppId
        {
            get
            {
                return Instance.facebook.appId;
            }

            set
            {
                updateProperty(ref Instance.facebook.appId, value);
            }
        }

        /// <summary>
        /// Determines whether support naver login or not.
        /// </summary>
        public static bool SupportNaver
        {
            get
            {
                return Instance.naver.support;
            }

            set
            {
                updateProperty(ref Instance.naver.support, value);
            }
        }

        /// <summary>
        /// Gets or sets app id for naver.
        /// </summary>
        public static string NaverAppId
        {
            get
            {
                return Instance.naver.appId;
            }

            set
            {
                updateProperty(ref Instance.naver.appId, value);
            }
        }

        /// <summary>
        /// Gets or sets app name for naver.
        /// </summary>
        public static string NaverAppName
        {
            get
            {
                return Instance.naver.appName;
            }

            set
            {
                updateProperty(ref Instance.naver.appName, value);
            }
        }

        /// <summary>
        /// Gets or sets app secret for naver.
        /// </summary>
        public static string NaverAppSecret
        {
            get
            {
                return Instance.naver.appSecret;
            }

            set
            {
                updateProperty(ref Instance.naver.appSecret, value);
            }
        }

        /// <summary>
        /// Gets or sets app callback intent for naver.
        /// </summary>
        public static string NaverAppCallbackIntent
        {
            get
            {
                return Instance.naver.appCallbackIntent;
            }

            set
            {
                updateProperty(ref Instance.naver.appCallbackIntent, value);
            }
        }

        /// <summary>
        /// Gets or sets GCM sender id for push.
        /// </summary>
        public static string GcmSenderId
        {
            get
            {
                return Instance.push.gcmSenderId;
            }

            set
            {
                updateProperty(ref Instance.push.gcmSenderId, value);
            }
        }

        /// <summary>
        /// Gets or sets market to use.
        /// </summary>
        public static Constants.Android.Market AndroidMarket
        {
            get
            {
                return Instance.android.market;
            }

            set
            {
                updateProperty(ref Instance.android.market, value);
            }
        }

        /// <summary>
        /// Gets or sets screen orientation to use.
        /// </summary>
        public static Constants.Android.ScreenOrientation AndroidScreenOrientation
        {
            get
            {
                return Instance.android.screenOrientation;
            }

            set
            {
                updateProperty(ref Instance.android.screenOrientation, value);
            }
        }

        /// <summary>
        /// Gets or sets orientation to use csboard.
        /// </summary>
        public static Constants.Android.ScreenOrientation AndroidCSBoardOrientation
        {
            get
            {
                return Instance.android.csboardOrientation;
            }

            set
            {
                updateProperty(ref Instance.android.csboardOrientation, value);
            }
        }

        /// <summary>
        /// Gets or sets screen orientation to use.
        /// </summary>
        public static Constants.iOS.SupportedScreenOrientation iOSScreenOrientation
        {
            get
            {
                return Instance.ios.screenOrientation;
            }

            set
            {
                updateProperty(ref Instance.ios.screenOrientation, value);
            }
        }

        /// <summary>
        /// Gets or sets orientation to use csboard.
        /// </summary>
        public static Constants.iOS.SupportedScreenOrientation iOSCSBoardOrientation
        {
            get
            {
                return Instance.ios.csboardOrientation;
            }

            set
            {
                updateProperty(ref Instance.ios.csboardOrientation, value);
            }
        }

        /// <summary>
        /// Gets or sets purchase version to use.
        /// </summary>
        public static Constants.iOS.PurchaseVersion iOSPurchaseVersion
        {
            get
            {
                return Instance.ios.purchaseVersion;
            }

            set
            {
                updateProperty(ref Instance.ios.purchaseVersion, value);
            }
        }

        /// <summary>
        /// Gets or sets app version (in store).
        /// </summary>
        public static string WsaAppVersion
        {
            get
            {
                return Instance.wsa.appVersion;
            }

            set
            {
                updateProperty(ref Instance.wsa.appVersion, value);
            }
        }

        #endregion

        private static void updateProperty<T>(ref T property, T value)
        {
            if (property != null && !property.Equals(value))
            {
                property = value;
                DirtyEditor();
            }
        }

        private static SelleDorSettings Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = Resources.Load<SelleDorSettings>(SelleDorSettingsAssetName) as SelleDorSettings;

#if UNITY_EDITOR
                    string instanceName = SelleDorSettingsAssetName + SelleDorSettingsAssetExtension;
                    if (instance == null)
                    {
                        instance = UnityEditor.AssetDatabase.LoadAssetAtPath("Assets/" + SelleDorSettingsPath + "/" + instanceName, typeof(SelleDorSettings)) as SelleDorSettings;
                    }
#endif
                    if (instance == null)
                    {
                        instance = CreateInstance<SelleDorSettings>();
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// Checks setting values are valid.
        /// </summary>
        /// <returns>whether valid or not</returns>
        public static bool IsValid()
        {
            if (BribevelAppId <= 0)
            {
                Debug.LogError("You didn't specify a SelleDor App ID.");
                return false;
            }

            if (string.IsNullOrEmpty(BribevelAppKey))
            {
                Debug.LogError("You didn't specify a SelleDor App Key.");
                return false;
            }

            if (string.IsNullOrEmpty(BribevelAppSecret))
            {
                Debug.LogError("You didn't specify a SelleDor App Secret.");
                return false;
            }

            if (SupportGoogle && string.IsNullOrEmpty(GoogleClientId))
            {
                Debug.LogError("You didn't specify a Google Client ID.");
                return false;
            }

            if (SupportFacebook && string.IsNullOrEmpty(FacebookAppId))
            {
                Debug.LogError("You didn't specify a Facebook App ID.");
                return false;
            }

            if (SupportNaver)
            {
                if (string.IsNullOrEmpty(NaverAppId))
                {
                    Debug.LogError("You didn't specify a Naver App ID.");
                    return false;
                }

                if (string.IsNullOrEmpty(NaverAppName))
                {
                    Debug.LogError("You didn't specify a Naver App Name.");
                    return false;
                }

                if (string.IsNullOrEmpty(NaverAppSecret))
                {
                    Debug.LogError("You didn't specify a Naver App Secret.");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Gets base url of target server.
        /// </summary>
        /// <returns>target <code>Uri</code></returns>
        public static string GetBaseUrl()
        {
            switch (Instance.targetServer)
            {
                case Constants.TargetServer.DEV:
                    return "https://dev.gameplatform.example";
                case Constants.TargetServer.QA:
                    return "https://qa.gameplatform.example";
                case Constants.TargetServer.TQ:
                    return "https://tq.gameplatform.example";
                case Constants.TargetServer.REAL:
                    return "https://gameplatform.example";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Settings have been changed. This method need to callback from Editor.
        /// </summary>
        public static void SettingsChanged()
        {
            DirtyEditor();
        }

        private static void DirtyEditor()
        {
#if UNITY_EDITOR
            UnityEditor.EditorUtility.SetDirty(Instance);
#endif
        }
    }
}
