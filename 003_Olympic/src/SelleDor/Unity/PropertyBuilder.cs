/*
 * Collects start-up settings through chained setter calls and turns them into a JSON object
 * string. Each setter stores one value and returns the same instance, so calls can follow the
 * three-argument constructor in one chain. ToJSON runs the private Build, which always writes the
 * app id, key and secret, the target server and the log level. For the other values it checks,
 * Build adds a key only when the value was set. Null booleans, null or empty strings and enums
 * equal to NONE count as unset and leave their key out.
 */
using System.Collections.Generic;

namespace SelleDor.Unity
{
    internal sealed class PropertyBuilder
    {
        /// <summary>
        /// The public constructor always overwrites these three, and Build writes them
        /// unconditionally, even when a string is null.
        /// </summary>
        private int appId = 0;
        private string appKey = null;
        private string appSecret = null;

        /// <summary>
        /// Nullable so Build can tell "never set" (null) apart from an explicit false; any value
        /// set here, false included, is written.
        /// </summary>
        private bool? displaySdkVersion = null;
        private bool? requestTimeout = null;
        private bool? requireAgeVerification = null;
        private bool? enableCameraGalleryProfile = null;
        private bool? allowOldPolicy = null;

        private bool? shareUdid = null;
        private bool? useAnalytics = null;

        /// <summary>
        /// Enum fields start at the enum's zero value; targetServer and logLevel are written as
        /// ints whether or not a setter ran.
        /// </summary>
        private Constants.TargetServer targetServer;
        private Constants.LogLevel logLevel;
        private string extraSessionInfo = null;

        // 3rd party
        private string externalPlatformSessionId = null;
        private Constants.PlatformCode externalPlatformCode;
        private string externalAccessToken = null;
        private string externalNickname = null;
        private string externalProfileImgUrl = null;

        private bool? androidAllowVm = null;
        private string androidGcmSenderId = null;
        private Constants.Android.Market androidMarket;
        private string androidTstoreApplicationId = null;
        private string androidOllehApplicationId = null;
        private string androidOzApplicationId = null;
        private Constants.Android.ScreenOrientation androidScreenOrientation;
        private Constants.Android.ScreenOrientation androidCsboardOrientation;
        private bool? androidUseImei = null;

        private Constants.iOS.PurchaseVersion iosPurchaseVersion;
        private Constants.iOS.SupportedScreenOrientation iosScreenOrientation;
        private Constants.iOS.SupportedScreenOrientation iosCsboardOrientation;

        private string wsaAppVersion = null;

        /// <summary>
        /// Being private, it blocks new PropertyBuilder() from outside, so every instance is
        /// created with the three app values.
        /// </summary>
        private PropertyBuilder()
        {
            // Require Constructor Parameter.
            // Do not make default constructor.
        }

        /// <summary>
        /// No checks are made: an appId of 0 or a null or empty key or secret is stored and
        /// serialized as given.
        /// </summary>
        public PropertyBuilder(int appId, string appKey, string appSecret)
        {
            this.appId = appId;
            this.appKey = appKey;
            this.appSecret = appSecret;
        }

        #region Required, Optional

        // [Optional]
        public PropertyBuilder DisplaySdkVersion(bool displaySdkVersion)
        {
            // Each setter overwrites any earlier value and returns this, so the last call in a
            // chain wins; e.g. DisplaySdkVersion(true).DisplaySdkVersion(false) writes false.
            this.displaySdkVersion = displaySdkVersion;
            return this;
        }

        // [Optional]
        public PropertyBuilder RequestTimeout(bool requestTimeout)
        {
            this.requestTimeout = requestTimeout;
            return this;
        }

        // [Optional]
        public PropertyBuilder RequireAgeVerification(bool requireAgeVerification)
        {
            this.requireAgeVerification = requireAgeVerification;
            return this;
        }

        // [Optional]
        public PropertyBuilder EnableCameraGalleryProfile(bool enableCameraGalleryProfile)
        {
            this.enableCameraGalleryProfile = enableCameraGalleryProfile;
            return this;
        }

        // [Optional]
        public PropertyBuilder AllowOldPolicy(bool allowOldPolicy)
        {
            this.allowOldPolicy = allowOldPolicy;
            return this;
        }

        #endregion Required, Optional

        #region Service Properties, Developer Use Only

        // [Service Properties] Developer Use Only
        public PropertyBuilder ShareUdid(bool shareUdid)
        {
            // Once a bool is passed here the key is always added; no call sets it back to null.
            this.shareUdid = shareUdid;
            return this;
        }

        // [Service Properties]
        public PropertyBuilder UseAnalytics(bool useAnalytics)
        {
            this.useAnalytics = useAnalytics;
            return this;
        }

        // [Service Properties]
        public PropertyBuilder TargetServer(Constants.TargetServer targetServer)
        {
            // If this is never called, Build still writes target_server using the enum's zero
            // value.
            this.targetServer = targetServer;
            return this;
        }

        // [Service Properties]
        public PropertyBuilder LogLevel(Constants.LogLevel logLevel)
        {
            this.logLevel = logLevel;
            return this;
        }

        // [Service Properties]
        public PropertyBuilder ExtraSessionInfo(string extraSessionInfo)
        {
            // Build treats null and empty alike, so ExtraSessionInfo("") leaves extra_session_info
            // out of the output.
            this.extraSessionInfo = extraSessionInfo;
            return this;
        }

        // [Service Properties]
        public PropertyBuilder ExternalPlatformSessionId(string externalPlatformSessionId)
        {
            this.externalPlatformSessionId = externalPlatformSessionId;
            return this;
        }

        // [Service Properties]
        public PropertyBuilder ExternalPlatformCode(Constants.PlatformCode externalPlatformCode)
        {
            this.externalPlatformCode = externalPlatformCode;
            return this;
        }

        // [Service Properties]
        public PropertyBuilder ExternalAccessToken(string externalAccessToken)
        {
            this.externalAccessToken = externalAccessToken;
            return this;
        }

        // [Service Properties]
        public PropertyBuilder ExternalNickname(string externalNickname)
        {
            this.externalNickname = externalNickname;
            return this;
        }

        // [Service Properties]
        public PropertyBuilder ExternalProfileImgUrl(string externalProfileImgUrl)
        {
            this.externalProfileImgUrl = externalProfileImgUrl;
            return this;
        }

        // [Service Properties] Android Only
        public PropertyBuilder AndroidAllowVm(bool androidAllowVm)
        {
            this.androidAllowVm = androidAllowVm;
            return this;
        }

        // [Service Properties] Android Only
        public PropertyBuilder AndroidGcmSenderId(string androidGcmSenderId)
        {
            this.androidGcmSenderId = androidGcmSenderId;
            return this;
        }

        // [Service Properties] Android Only
        public PropertyBuilder AndroidMarket(Constants.Android.Market androidMarket)
        {
            // Passing Market.NONE keeps android_target_market out of the output, since Build skips
            // NONE.
            this.androidMarket = androidMarket;
            return this;
        }

        // [Service Properties] Android Only
        public PropertyBuilder AndroidTstoreApplicationId(string androidTstoreApplicationId)
        {
            this.androidTstoreApplicationId = androidTstoreApplicationId;
            return this;
        }

        // [Service Properties] Android Only
        public PropertyBuilder AndroidOllehApplicationId(string androidOllehApplicationId)
        {
            this.androidOllehApplicationId = androidOllehApplicationId;
            return this;
        }

        // [Service Properties] Android Only
        public PropertyBuilder AndroidOzApplicationId(string androidOzApplicationId)
        {
            this.androidOzApplicationId = androidOzApplicationId;
            return this;
        }

        // [Service Properties] Android Only
        public PropertyBuilder AndroidScreenOrientation(Constants.Android.ScreenOrientation orientation)
        {
            // The same enum type feeds two keys, android_screen_orientation and
            // android_csboard_orientation, each skipped when NONE.
            this.androidScreenOrientation = orientation;
            return this;
        }

        // [Service Properties] Android Only
        public PropertyBuilder AndroidCsboardOrientation(Constants.Android.ScreenOrientation orientation)
        {
            this.androidCsboardOrientation = orientation;
            return this;
        }

        // [Service Properties] Android Only
        public PropertyBuilder AndroidUseImei(bool androidUseImei)
        {
            this.androidUseImei = androidUseImei;
            return this;
        }

        // [Service Properties] iOS Only
        public PropertyBuilder iOSPurchaseVersion(Constants.iOS.PurchaseVersion purchaseVersion)
        {
            this.iosPurchaseVersion = purchaseVersion;
            return this;
        }

        // [Service Properties] iOS Only
        public PropertyBuilder iOSScreenOrientation(Constants.iOS.SupportedScreenOrientation orientation)
        {
            this.iosScreenOrientation = orientation;
            return this;
        }

        // [Service Properties] iOS Only
        public PropertyBuilder iOSCsboardOrientation(Constants.iOS.SupportedScreenOrientation orientation)
        {
            this.iosCsboardOrientation = orientation;
            return this;
        }

        // [Service Properties] WSA Only
        public PropertyBuilder WsaAppVersion(string wsaAppVersion)
        {
            this.wsaAppVersion = wsaAppVersion;
            return this;
        }

        #endregion Service Properties, Developer Use Only

        /// <summary>
        /// Collects the set values into a new dictionary keyed by the JSON field names;
        /// Dictionary.Add would throw on a repeated key, and each key is added at most once here.
        /// </summary>
        private IDictionary<string, object> Build()
        {
            Dictionary<string, object> props = new Dictionary<string, object>();

            props.Add("app_id", appId);
            props.Add("app_key", appKey);
            props.Add("app_secret", appSecret);

            // Comparing a bool? with null checks HasValue; boxing a bool? that has a value stores
            // the plain bool, so the JSON gets true or false.
            if (displaySdkVersion != null)
            {
                props.Add("display_sdk_version", displaySdkVersion);
            }
            if (requestTimeout != null)
            {
                props.Add("request_timeout", requestTimeout);
            }
            if (requireAgeVerification != null)
            {
                props.Add("require_age_verification", requireAgeVerification);
            }
            if (enableCameraGalleryProfile != null)
            {
                props.Add("enable_camera_gallery_profile", enableCameraGalleryProfile);
            }
            if (allowOldPolicy != null)
            {
                // The key name differs from the field: allowOldPolicy is written as old_policy.
                props.Add("old_policy", allowOldPolicy);
            }

            if (shareUdid != null)
            {
                props.Add("share_udid", shareUdid);
            }
            if (useAnalytics != null)
            {
                props.Add("use_analytics", useAnalytics);
            }

            // Cast to int so the dictionary holds the numeric enum value; e.g. a member with value
            // 2 becomes "target_server":2.
            props.Add("target_server", (int)targetServer);
            props.Add("log_level", (int)logLevel);

            // IsNullOrEmpty drops both null and "", so unlike the bool? options an empty string is
            // never sent.
            if (!string.IsNullOrEmpty(extraSessionInfo))
            {
                props.Add("extra_session_info", extraSessionInfo);
            }

            if (!string.IsNullOrEmpty(externalPlatformSessionId))
            {
                props.Add("external_platform_session_id", externalPlatformSessionId);
            }
            // Enum options use NONE as their unset marker and are written as ints only when
            // another member was chosen.
            if (externalPlatformCode != Constants.PlatformCode.NONE)
            {
                props.Add("external_platform_code", (int)externalPlatformCode);
            }
            if (!string.IsNullOrEmpty(externalAccessToken))
            {
                props.Add("external_access_token", externalAccessToken);
            }
            if (!string.IsNullOrEmpty(externalNickname))
            {
                props.Add("external_nickname", externalNickname);
            }
            if (!string.IsNullOrEmpty(externalProfileImgUrl))
            {
                props.Add("external_profile_img_url", externalProfileImgUrl);
            }

            // Android values are written whenever set, without checking the running platform;
            // allow_vm and use_imei are the two keys here without the android prefix.
            if (androidAllowVm != null)
            {
                props.Add("allow_vm", androidAllowVm);
            }
            if (!string.IsNullOrEmpty(androidGcmSenderId))
            {
                props.Add("android_gcm_sender_id", androidGcmSenderId);
            }
            // Written under the key android_target_market, not android_market.
            if (androidMarket != Constants.Android.Market.NONE)
            {
                props.Add("android_target_market", (int)androidMarket);
            }
            if (!string.IsNullOrEmpty(androidTstoreApplicationId))
            {
                props.Add("android_tstore_application_id", androidTstoreApplicationId);
            }
            if (!string.IsNullOrEmpty(androidOllehApplicationId))
            {
                props.Add("android_olleh_application_id", androidOllehApplicationId);
            }
            if (!string.IsNullOrEmpty(androidOzApplicationId))
            {
                props.Add("android_oz_application_id", androidOzApplicationId);
            }
            if (androidScreenOrientation != Constants.Android.ScreenOrientation.NONE)
            {
                props.Add("android_screen_orientation", (int)androidScreenOrientation);
            }
            if (androidCsboardOrientation != Constants.Android.ScreenOrientation.NONE)
            {
                props.Add("android_csboard_orientation", (int)androidCsboardOrientation);
            }
            if (androidUseImei != null)
            {
                props.Add("use_imei", androidUseImei);
            }

            // The concrete Dictionary is returned as IDictionary; in this class it is only handed
            // to the serializer.
            return props;
        }

        /// <summary>
        /// Each call runs Build again and serializes it with MiniJSON, so the string reflects every
        /// setter call made so far.
        /// </summary>
        public string ToJSON()
        {
            return MiniJSON.Json.Serialize(Build());
        }
    }
}
