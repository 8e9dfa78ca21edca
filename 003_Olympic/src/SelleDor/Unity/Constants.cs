/*
 * Collects the fixed names and codes the SelleDor Unity code works with: the scene object name,
 * callback method names, request parameter keys, initialization property keys, and enums for
 * locale, store market, orientation, permissions, platform, device, server, profile fields,
 * country and iOS purchase settings. Every member is a const string or an enum, so nothing here
 * holds state and no call order applies. Many enums reserve -1 for NONE so the first real member
 * is 0, while DeviceCd uses 0 for NONE. Reordering members or changing an explicit number changes
 * the integer each name stands for.
 */
namespace SelleDor.Unity
{
    /// <summary>
    /// SELLEDOR game object name on scene
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// A const, so its value is compiled into every assembly that reads it; callers in other
        /// assemblies keep the old string until they are rebuilt.
        /// </summary>
        public const string SELLEDOR_OBJECT = "SelleDor";

        /// <summary>
        /// Device's locale code
        /// KR, EN, JP
        /// </summary>
        public enum Locale
        {
            /// <summary>
            /// NONE at -1 leaves KR as 0, EN as 1 and JP as 2, so default(Locale) is KR, not NONE.
            /// </summary>
            NONE = -1,
            KR,
            EN,
            JP,
        }

        /// <summary>
        /// Android 마켓 타입
        /// </summary>
        public static class Android
        {
            /// <summary>
            /// With NONE at -1, GOOGLEPLAY is 0 and the list runs to NSTORE at 4; default(Market)
            /// is therefore GOOGLEPLAY.
            /// </summary>
            public enum Market
            {
                NONE = -1,

                GOOGLEPLAY,
                TSTORE,
                OLLEHMARKET,
                OZSTORE,
                NSTORE,
            }
            /// <summary>
            /// LANDSCAPE is 0, PORTRAIT 1 and SENSOR_LANDSCAPE 2, with NONE at -1 for no setting.
            /// </summary>
            public enum ScreenOrientation
            {
                NONE = -1,

                LANDSCAPE,
                PORTRAIT,
                SENSOR_LANDSCAPE,
            }

            /// <summary>
            /// No member has an explicit value, so numbers follow declaration order from
            /// READ_CALENDAR at 0 to WRITE_EXTERNAL_STORAGE at 23. There is no NONE, so
            /// default(Permission) is READ_CALENDAR, and inserting a member shifts every later
            /// number.
            /// </summary>
            public enum Permission
            {
                READ_CALENDAR,
                WRITE_CALENDAR,

                CAMERA,

                READ_CONTACTS,
                WRITE_CONTACTS,
                GET_ACCOUNTS,

                ACCESS_FINE_LOCATION,
                ACCESS_COARSE_LOCATION,

                RECORD_AUDIO,

                READ_PHONE_STATE,
                CALL_PHONE,
                READ_CALL_LOG,
                WRITE_CALL_LOG,
                ADD_VOICEMAIL,
                USE_SIP,
                PROCESS_OUTGOING_CALLS,

                BODY_SENSORS,

                SEND_SMS,
                RECEIVE_SMS,
                READ_SMS,
                RECEIVE_WAP_PUSH,
                RECEIVE_MMS,

                READ_EXTERNAL_STORAGE,
                WRITE_EXTERNAL_STORAGE
            }
        }

        /// <summary>
        /// Callback method names
        /// </summary>
        public static class Callbacks
        {
            /// <summary>
            /// Each string equals its field name, and most actions come as a pair: the plain name
            /// for success and the same name with a Fail suffix for failure, as with onLogin and
            /// onLoginFail.
            /// </summary>
            public const string onLogin = "onLogin";
            public const string onLoginFail = "onLoginFail";
            public const string onLogout = "onLogout";
            public const string onLogoutFail = "onLogoutFail";
            public const string onPurchase = "onPurchase";
            public const string onPurchaseFail = "onPurchaseFail";
            public const string onRestoreCompletedPurchases = "onRestoreCompletedPurchases";
            public const string onRestoreCompletedPurchasesFail = "onRestoreCompletedPurchasesFail";
            public const string onRequest = "onRequest";
            public const string onRequestFail = "onRequestFail";
            public const string onExportContacts = "onExportContacts";
            public const string onExportContactsFail = "onExportContactsFail";
            public const string onSendInvitation = "onSendInvitation";
            public const string onSendInvitationFail = "onSendInvitationFail";
            public const string onCheckUseServerSMS = "onCheckUseServerSMS";
            public const string onCheckUseServerSMSFail = "onCheckUseServerSMSFail";
            public const string onShareInvitation = "onShareInvitation";
            public const string onShareInvitationFail = "onShareInvitationFail";
            public const string onProfile = "onProfile";
            public const string onProfileFail = "onProfileFail";
            public const string onProfileAll = "onProfileAll";
            public const string onProfileAllFail = "onProfileAllFail";
            public const string onUnregisterAnonymousUser = "onUnregisterAnonymousUser";
            public const string onUnregisterAnonymousUserFail = "onUnregisterAnonymousUserFail";
            public const string onCheckPublisherPolicy = "onCheckPublisherPolicy";
            public const string onCheckPublisherPolicyFail = "onCheckPublisherPolicyFail";
            public const string onCheckDeviceContacts = "onCheckDeviceContacts";
            public const string onCheckDeviceContactsFail = "onCheckDeviceContactsFail";
            public const string onMemberApproved = "onMemberApproved";
            public const string onMemberApprovedFail = "onMemberApprovedFail";
            public const string onGrantPermissions = "onGrantPermissions";
            public const string onGrantPermissionsFail = "onGrantPermissionsFail";
            /// <summary>
            /// The seven names from onProfileChange to onIncompletePurchase have no Fail partner.
            /// </summary>
            public const string onProfileChange = "onProfileChange";
            public const string onViewClose = "onViewClose";
            public const string onRetryPurchase = "onRetryPurchase";
            public const string onRetryUnfinishedPurchaseStart = "onRetryUnfinishedPurchaseStart";
            public const string onRetryUnfinishedPurchaseEnd = "onRetryUnfinishedPurchaseEnd";
            public const string onUnfinishedPurchaseItemCount = "onUnfinishedPurchaseItemCount";
            public const string onIncompletePurchase = "onIncompletePurchase";
        }

        /// <summary>
        ///     Defines platform codes for sns types.
        /// </summary>
        public enum PlatformCode
        {
            /// <summary>
            /// NONE at -1 puts KAKAO at 0, T_GAME_CENTER at 1, DAUM at 2, NAVER at 3 and BAND at 4;
            /// removing T_GAME_CENTER would move DAUM, NAVER and BAND down by one.
            /// </summary>
            NONE = -1,

            /// <summary>
            /// 카카오
            /// </summary>
            KAKAO,

            /// <summary>
            /// Deprecated 사용하지 않습니다.
            /// </summary>
            T_GAME_CENTER,

            DAUM,
            NAVER,
            BAND,

        }
        /// <summary>
        /// Device Code
        /// </summary>
        public enum DeviceCd
        {
            /// <summary>
            /// Here NONE is 0 rather than -1, so IPHONE is 1, ANDROID is 2, and default(DeviceCd)
            /// is NONE.
            /// </summary>
            NONE = 0,

            IPHONE,
            ANDROID,

        }

        /// <summary>
        /// Parameters to pass server
        /// </summary>
        public static class Params
        {
            /// <summary>
            /// Key strings for server request parameters; APP_ID, APP_KEY and APP_SECRET have the
            /// same strings as the matching Properties keys.
            /// </summary>
            public const string APP_ID = "app_id";
            public const string APP_KEY = "app_key";
            public const string APP_SECRET = "app_secret";
            /// <summary>
            /// Some keys are abbreviated: APP_VERSION is app_ver, OS_VERSION is os_ver and PASSWORD
            /// is passwd, so the field name is not the string that is sent.
            /// </summary>
            public const string APP_VERSION = "app_ver";
            public const string UDID = "udid";
            public const string DEVICE_CD = "device_cd";
            public const string LOCAL_CD = "local_cd";
            public const string EMAIL = "email";
            public const string PASSWORD = "passwd";
            public const string ACCESS_TOKEN = "access_token";
            public const string OS_VERSION = "os_ver";
            public const string LOCALE = "locale";
            public const string JAILBREAK = "jailbreak_yn";
            public const string EXTRA_INFO = "extra_info";
            public const string DEVICE_TOKEN = "device_token";
            public const string INAPP_ID = "inapp_id";
            public const string CHECK_FIRST = "check_first_yn";
            public const string RECEIPT = "receipt";
            public const string PRODUCT_ID = "product_id";
            public const string PAY_ID = "pay_id";
        }

        /// <summary>
        /// Target server (QA or REAL)
        /// </summary>
        public enum TargetServer
        {
            /// <summary>
            /// DEV is pinned to 0, so QA is 1, REAL 2, TQ 3 and REAL_GLOBAL 4, with NONE at -1.
            /// </summary>
            NONE = -1,

            DEV = 0,
            QA,
            REAL,
            TQ,
            REAL_GLOBAL
        }

        /// <summary>
        /// Members are lower-case, so ToString yields nickname, gender, image or area; values run 0
        /// to 3 and there is no NONE.
        /// </summary>
        public enum ProfileType
        {
            nickname,
            gender,
            image,
            area,
        }

        /// <summary>
        /// Country Code of Service
        /// </summary>
        public enum LocalCd
        {
            /// <summary>
            /// Every member has an explicit value, so KOR 0, JPN 1, CHN 2 and GLOBAL 3 hold even if
            /// the members are reordered.
            /// </summary>
            NONE = -1,

            KOR = 0,
            JPN = 1,
            CHN = 2,
            GLOBAL = 3
        }

        /// <summary>
        /// SELLEDOR_INITIALIZE_PROPERTIES
        /// </summary>
        public static class Properties
        {
            /// <summary>
            /// Key strings for SelleDor initialization settings; the field prefixes ANDROID_, IOS_
            /// and WINDOWS_ mark settings for one platform, though the strings do not always carry
            /// that prefix.
            /// </summary>
            public const string APP_ID = "app_id";
            public const string APP_KEY = "app_key";
            public const string APP_SECRET = "app_secret";
            public const string DISPLAY_SDK_VERSION = "display_sdk_version";
            public const string REQUEST_TIMEOUT = "request_timeout";
            public const string REQUIRE_AGE_VERIFICATION = "require_age_verification";
            public const string ENABLE_CAMERA_GALLERY_PROFILE = "enable_camera_gallery_profile";
            /// <summary>
            /// The string is allow_vm, without the android_ prefix of the field name;
            /// ANDROID_USE_IMEI likewise maps to use_imei.
            /// </summary>
            public const string ANDROID_ALLOW_VM = "allow_vm";
            /// <summary>
            /// The string is old_policy; the allow_ part of the field name is not in it.
            /// </summary>
            public const string ALLOW_OLD_POLICY = "old_policy";
            public const string SHARE_UDID = "share_udid";
            public const string USE_ANALYTICS = "use_analytics";
            public const string LOG_LEVEL = "log_level";
            public const string TARGET_SERVER = "target_server";
            public const string EXTRA_SESSION_INFO = "extra_session_info";
            public const string EXTERNAL_PLATFORM_SESSION_ID = "external_platform_session_id";
            public const string EXTERNAL_PLATFORM_CODE = "external_platform_code";
            public const string EXTERNAL_ACCESS_TOKEN = "external_access_token";
            public const string EXTERNAL_NICKNAME = "external_nickname";
            public const string EXTERNAL_PROFILE_IMG_URL = "external_profile_img_url";
            public const string ANDROID_SCREEN_ORIENTATION = "android_screen_orientation";
            public const string ANDROID_CSBOARD_ORIENTATION = "android_csboard_orientation";
            public const string ANDROID_GCM_SENDER_ID = "android_gcm_sender_id";
            public const string ANDROID_TARGET_COUNTRY = "android_target_country";
            public const string ANDROID_TARGET_MARKET = "android_target_market";
            public const string ANDROID_TSTORE_APPLICATION_ID = "android_tstore_application_id";
            public const string ANDROID_OLLEH_APPLICATION_ID = "android_olleh_application_id";
            public const string ANDROID_OZ_APPLICATION_ID = "android_oz_application_id";
            public const string ANDROID_CHECK_CRACK_TOOLS = "android_check_crack_tools";
            public const string ANDROID_USE_RETRY_UNFINISHED_PURCHASE_ONLOGIN = "android_use_retry_unfinished_purchase_onlogin";
            public const string ANDROID_DISABLE_REFERRER_RECEIVER_CHECK = "android_disable_referrer_receiver_check";
            public const string ANDROID_USE_IMEI = "use_imei";
            public const string IOS_SUPPORTED_ORIENTATIONS = "ios_supported_orientations";
            public const string IOS_CSBOARD_ORIENTATION = "ios_csboard_orientation";
            public const string IOS_USE_PP_IN_APP_PURCHASE = "ios_use_pp_in_app_purchase";
            public const string IOS_IN_APP_PURCHASE_VERSION = "ios_in_app_purchase_version";
            public const string WINDOWS_STORE_APP_VERSION = "windows_store_app_version";
        }

        /// <summary>
        /// NONE is -1, Y is 0 and N is 1, so default(YN) and a cast of 0 both give Y, not N or
        /// NONE.
        /// </summary>
        public enum YN
        {
            NONE = -1,

            Y,
            N,
        }

        /// <summary>
        ///     Defines service providers for external session authentication type.
        /// </summary>
        public enum ServiceProvider
        {

            /// <summary>
            /// Facebook
            /// </summary>
            facebook,

            /// <summary>
            /// Google
            /// </summary>
            google,

            /// <summary>
            /// Naver
            /// </summary>
            naver,

            /// <summary>
            /// Kakao
            /// </summary>
            kakao,
        }
        /// <summary>
        ///     Defines Bribevel platform log level types.
        /// </summary>
        public enum LogLevel
        {
            /// <summary>
            /// Debug Log
            /// </summary>
            DEBUG,
            /// <summary>
            /// Error Log
            /// </summary>
            ERROR,
        }
        /// <summary>
        /// view kind
        /// </summary>
        public enum ViewKind
        {
            /// <summary>
            /// displayed banner region of the top.
            ///
            /// 대시보드 왼쪽 하단(리더보드, 업적) 영역에 배너가 보이는 영역.
            /// </summary>
            DASHBOARD_LEADERBOARD_ACHIEVEMENT,

            /// <summary>
            /// displayed bottom banner region.
            ///
            /// 대시보드 가운데 상단에 다이아 프로모션 배너가 보이는 영역.
            /// </summary>
            PROMOTION_BANNER,

            /// <summary>
            /// displayed input region inside the round tag display.
            ///
            /// 이메일, 페이스북, 네이버 로그인 화면에서 입력한 정보가 보이는 영역.
            /// </summary>
            INSPECTION_BANNER,

            /// <summary>
            /// displayed customercenter information about web in region.
            ///
            /// webview로 나갔을 때 고객센터 관련 모바일 버전 html 정보가 보이는 영역.
            /// </summary>
            CUSTOMER_CENTER
        }
        /// <summary>
        /// 서버에서 클라이언트로 전송하는 응답 코드
        /// </summary>
        public enum ResponseCode
        {
            /** 성공 */
            SUCCESS = 0,

            /** 타임 아웃 */
            TIMEOUT = 100,

            /** HTTP 통신 에러 */
            HTTP_STATUS_FAIL = 200,

            /** SelleDor 에러 */
            LOGIC_FAIL = 300,

            /** 게임 스토어 결제에러 */
            MARKET_FAIL = 400,

            /** 사용자 취소 */
            USER_CANCEL = 500,

            /** 기타 에러 */
            UNKNOWN = 600,

            /** 필수 권한 요청에 거부함 */
            PERMISSION_REQUIRED = 900,
        }

        #region iOS Constants

        /// <summary>
        /// Holds iOS-only enums, kept apart from the Android class above.
        /// </summary>
        public static class iOS
        {
            /// <summary>
            /// V2 and V3 equal their version numbers, so (int)V3 is 3; no member has the value 0 or
            /// 1.
            /// </summary>
            public enum PurchaseVersion
            {
                NONE = -1,

                V2 = 2,
                V3 = 3
            }

            /// <summary>
            /// Single orientations are the bits 1, 2, 4 and 8, so they combine with |;
            /// LANDSCAPELEFT | LANDSCAPERIGHT is 12, which has no named member, and without a Flags
            /// attribute ToString on it returns "12". NONE is -1, with all bits set, so masking
            /// NONE with &amp; matches every orientation; test for NONE before masking.
            /// </summary>
            public enum SupportedScreenOrientation
            {
                NONE = -1,

                PORTRAIT = 1,
                PORTRAITUPSIDEDOWN = 2,
                LANDSCAPELEFT = 4,
                LANDSCAPERIGHT = 8,
                /// <summary>
                /// 15 is 1 | 2 | 4 | 8, with every orientation bit set.
                /// </summary>
                ALL = 15
            }
        }

        #endregion iOS Constants

    }
}
