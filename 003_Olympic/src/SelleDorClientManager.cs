/*
 * Bridges the game to the PP platform plugin for login, logout, publisher-policy checks and store
 * purchases through one persistent Unity component. Each Request method records its kind in
 * m_eResponseType and passes the shared onResponseCallback. The plugin's answer reaches
 * onPPResponseSuccess or onResponseFailed, which pick a handler by that kind, update
 * AccountManager or PurchaseManager, and then fire ResponseCallbackDelegate once. A store purchase
 * then continues on the game server through PacketManager as a start request, an end request and
 * FinishPurchase. Retried purchases queue in PurchaseManager and drain one at a time through the
 * same chain until the queue is empty or a step fails.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;
using Olympic.Common;
using GarmeLia.Common;
using SelleDor.Unity;

public class SelleDorClientManager : MonoBehaviour
{
	/// <summary>
	/// Keys read from the plugin's JSON replies. The login handlers expect value.member.member_id,
	/// value.member.reg_path and value.access_token, and the purchase handlers expect the purchase
	/// keys under value.
	/// </summary>
	public const String json_response_code	= "response_code";
	public const String json_value			= "value";
	public const String json_result_code	= "result_code";
	public const String json_error_params	= "error_params";
	public const String json_anonymous_member_id	= "anonymous_member_id";
	public const String json_sns_member_id			= "sns_member_id";

	public const String json_developer_payload	= "developer_payload";
	public const String json_purchase_token		= "purchase_token";
	public const String json_transaction_id		= "transaction_id";
    public const String json_pay_id             = "pay_id";

    public const String json_store_product_id = "store_product_id";
	
	public const String json_member		= "member";
	public const String json_member_id	= "member_id";
	public const String json_access_token = "access_token";
	
	public const String json_reg_path		= "reg_path";
	public const String json_FB				= "FB";
	
	public const String json_view_kind		= "view_kind";

	/// <summary>
	/// Backing field for Instance, filled lazily from the scene or by creating a new object.
	/// </summary>
	static private SelleDorClientManager	m_instance = null;

	/// <summary>
	/// Built once in Awake and passed to every plugin request, so all replies funnel into the two
	/// dispatchers.
	/// </summary>
	private PPEventHandler onResponseCallback = null;								// PP 플러그인에서 응답 왔을때 실행될 delegate 함수변수 선언

	/// <summary>
	/// Only one pending kind is kept. A second request made before the first reply overwrites it,
	/// and the first reply is then dispatched as the second kind.
	/// </summary>
	private ppResponsePacketType m_eResponseType = ppResponsePacketType.eType_None;	// 요청한 패킷의 종류를 저장 할 변수
	/// <summary>
	/// Guards Init so that events are subscribed and the plugin is initialized only once per
	/// instance.
	/// </summary>
	private bool m_initialized							= false;
	static public SelleDorClientManager Instance
    {
        get
        {
            // An existing component in the scene is reused first. A new GameObject is created, and
            // kept across scene loads, only when none exists.
            if (null == m_instance)
            {
                m_instance = UnityEngine.Object.FindObjectOfType(typeof(SelleDorClientManager)) as SelleDorClientManager;

                if (null == m_instance)
                {
                    GameObject go = new GameObject();

                    m_instance = go.AddComponent<SelleDorClientManager>();
                    go.name = "SelleDorClientManager";

                    UnityEngine.Object.DontDestroyOnLoad(go);
                }
            }

            return m_instance;
        }
    }

    /// <summary>
    /// One-shot listener: both dispatchers and OnViewClose invoke it with the raw reply text and
    /// then set it to null, so callers must assign it again before each request.
    /// </summary>
    public Action<String>        ResponseCallbackDelegate       = null;
    public Action           FinalSuccessCallbackDelegate    = null;
    /// <summary>
    /// Called once by EndPolling when the retry queue is drained or a polling step fails, then
    /// cleared.
    /// </summary>
    public Action           FinalShopPollingDelegate        = null;

    /// <summary>
    /// True only while onResponseFailed runs its handler and ResponseCallbackDelegate, so a
    /// listener can tell a failed reply from a successful one.
    /// </summary>
    public bool             ResponseCallbackFailed          { get; private set; }
    /// <summary>
    /// Set by ProcessSNSLoginByProviderTokenFailed, and true only when a failure carried
    /// result_code 109 together with non-null error_params.
    /// </summary>
    public bool             IsAccountSwitch                 { get; private set; }       //계정 스위칭 상태인지 확인
    public bool             IsAdvertiseNightTerm
    {
        get
        {
            return PPPlugController.Instance.IsAdvertiseNightTerm();
        }
    }
    public bool             IsAdvertiseTerm
    {
        get
        {
            return PPPlugController.Instance.IsAdvertiseTerm();
        }
    }

    /// <summary>
    /// Filled from error_params when an SNS login fails with code 109: tempGuestMemberID from
    /// anonymous_member_id and tempSNSMemberID from sns_member_id.
    /// </summary>
    public int              tempGuestMemberID       = 0;
    public int              tempSNSMemberID         = 0;
    public int              tempMemberIDToSelect    = 0;

    #region MonoBehaviour

    /// <summary>
    /// Every Request method passes onResponseCallback, so it has to exist here before the first
    /// request is made.
    /// </summary>
    void Awake()
    {
        //PP Plug-in 요청시 요청 성공/실패시 실행되는 Delegate함수 설정
        onResponseCallback = new PPEventHandler(
            msg =>
            {
                onPPResponseSuccess( msg );
            },
            msg =>
            {
                onResponseFailed( msg );
            }
        );


        DontDestroyOnLoad( this );
    }

    void OnDestroy()
    {
        // Removes the same four handlers that Init adds, so the plugin keeps no references to a
        // destroyed component.
        PPPlugController.Instance.OnProfileChange        -= OnProfileChange;
        PPPlugController.Instance.OnViewClose            -= OnViewClose;
        PPPlugController.Instance.OnRetryPurchase        -= OnRetryPurchase;
        PPPlugController.Instance.OnIncompletePurchase   -= OnIncompletePurchase;
    }

    #endregion


    #region PP Callbacks

    void OnProfileChange(string msg)
    {
        PPUtils.Log("### OnProfileChange", msg);
    }

    void OnViewClose(string msg)
    {
        PPUtils.Log("### OnViewClose", msg);

        // A closed plugin view also consumes the pending listener: it receives the close message
        // and is cleared, so a later reply for the same request finds no listener.
        if (null != ResponseCallbackDelegate)
        {
            ResponseCallbackDelegate(msg);
        }
        ResponseCallbackDelegate = null;
    }

    void OnEvent(string msg)
    {
        PPUtils.Log("### OnEvent", msg);
    }

    void OnRetryPurchase(string msg)
    {
        PPUtils.Log("### OnRetryPurchase", msg);

        // Only replies with response_code 0 are queued. A missing key or any other code drops the
        // retry.
        var json = Json.Deserialize(msg) as Dictionary<string , object>;

        if(json.ContainsKey(json_response_code))
        {
            int result = Convert.ToInt32(json[json_response_code]);
            
            if (result != 0)
            {
                return;
            }
            
            // Queued entries are processed later by RequestShopPolling or
            // OnRetryUnfinishedPurchaseEnd.
            PurchaseManager.Instance.AddPolling( SetPurchaseInformation(msg) );
        }
    }

    void OnRetryUnfinishedPurchaseStart(string msg)
    {
        PPUtils.Log("### OnRetryUnfinishedPurchaseStart", msg);
    }
    void OnRetryUnfinishedPurchaseEnd(string msg)
    {
        PPUtils.Log("### OnRetryUnfinishedPurchaseEnd", msg);

        // Starts draining the queue with its head entry, and OnShopPollingStart and
        // OnShopPollingEnd continue from there. An empty queue does nothing here, unlike
        // RequestShopPolling, which still calls EndPolling.
        if(PurchaseManager.Instance.PollingCount > 0 )
        {
            PacketManager.Instance.ResponseCallback = OnShopPollingStart;
            PacketManager.Instance.RequestShopPurchaseStart( PurchaseManager.Instance.GetPolling().shopID );
        }
    }
    void OnIncompletePurchase(string msg)
    {
        PPUtils.Log("OnIncompletePurchase", msg);
    }
    #endregion


    #region PP Interfaces

    public void Init()
    {
        if (m_initialized == true)
        {
            return;
        }

        // Subscribed here behind the m_initialized guard, so repeated Init calls do not add
        // duplicate handlers.
        PPPlugController.Instance.OnProfileChange    += OnProfileChange;
        PPPlugController.Instance.OnViewClose        += OnViewClose;
        PPPlugController.Instance.OnRetryPurchase    += OnRetryPurchase;
        PPPlugController.Instance.OnIncompletePurchase += OnIncompletePurchase;


        // All settings go to the plugin as one JSON object, with enum settings sent as their int
        // values.
        Dictionary<string, object> initializeParams = new Dictionary<string, object>();
        initializeParams.Add("app_id",                      SelleDorSettings.BribevelAppId);
        initializeParams.Add("app_key",                     SelleDorSettings.BribevelAppKey);
        initializeParams.Add("app_secret",                  SelleDorSettings.BribevelAppSecret);
        initializeParams.Add("request_timeout",             15000);
        initializeParams.Add("target_server",               (int)SelleDorSettings.TargetServer);
        initializeParams.Add("log_level",                   (int)SelleDorSettings.LogLevel);
        
        // profile 연동을 위한 항목
        initializeParams.Add("enable_camera_gallery_profile", false);
        initializeParams.Add("share_udid",                  false);

        // Android 전용 설정 항목
        initializeParams.Add("android_target_market",       (int)SelleDorSettings.AndroidMarket);
        initializeParams.Add("android_screen_orientation",  (int)SelleDorSettings.AndroidScreenOrientation);
        initializeParams.Add("android_csboard_orientation", (int)SelleDorSettings.AndroidCSBoardOrientation);

        // iOS 전용 설정 항목
        initializeParams.Add("use_imei", false);											// VIP/QCheck 사용을 위한 Flag로 이 값이 true여야만 IMEI 정보를 수집한다.


        string jsonStrPPSetting = Json.Serialize(initializeParams);

        PPPlugController.Instance.Initialize(jsonStrPPSetting);


        m_initialized = true;
    }

    public bool IsGuestLoginPossible()
    {
        return PPPlugController.Instance.IsAvailableGuestLogin();
    }

    //PP 요청에 대해 받은 응답 Delegate
    void onPPResponseSuccess(String strResponseData)
    {
        // Dispatches by the kind recorded by the latest Request call, because the reply text
        // itself is not inspected to tell which request it answers.
        switch (m_eResponseType)
        {
            case ppResponsePacketType.eType_loginByGuest:
                processGuestLoginSuccess(strResponseData);
                break;
            case ppResponsePacketType.eType_autoLoginwithSNS:
                processAutoLoginSuccess(strResponseData);
                break;
            case ppResponsePacketType.eType_loginBySNSProvider:
                ProcessSNSLoginByProvider(strResponseData);
                break;
            case ppResponsePacketType.eType_loginBySNSToken:
                ProcessSNSLoginByProviderToken(strResponseData);
                break;
            case ppResponsePacketType.eType_logoutSNS:
                ProcessSNSLogout(strResponseData);
                break;

            case ppResponsePacketType.eType_loginMemberChoice:
                ProcessLoginByMemberChoice(strResponseData);
                break;

            case ppResponsePacketType.eType_purchase:
                ProcessPurchaseSuccess(strResponseData);
                break;
                
            case ppResponsePacketType.eType_checkPublishPolicy:
                ProcessSuccessPublishPolicyCheck(strResponseData);
                break;

            // Promotion banners and unknown kinds get no handler here, but they still reach
            // ResponseCallbackDelegate below.
            case ppResponsePacketType.eType_openPromotionBanner:
                break;
            default:
                break;
        }

        // The game-side listener runs after AccountManager or PurchaseManager has been updated, so
        // it sees the new state.
        if (null != ResponseCallbackDelegate)
        {
            ResponseCallbackDelegate(strResponseData);
        }
        ResponseCallbackDelegate = null;
    }

    void onResponseFailed(String strResponseData)
    {
        ResponseCallbackFailed = true;

        // Failures of autologin, provider login and token login all go to the same handler, which
        // decides whether an account switch is pending.
        switch (m_eResponseType)
        {
            case ppResponsePacketType.eType_loginByGuest:
                processGuestLoginFailed(strResponseData);
                break;

            case ppResponsePacketType.eType_autoLoginwithSNS:
                ProcessSNSLoginByProviderTokenFailed(strResponseData);
                break;

            case ppResponsePacketType.eType_loginBySNSProvider:
                ProcessSNSLoginByProviderTokenFailed(strResponseData);
                break;

            case ppResponsePacketType.eType_loginBySNSToken:
                ProcessSNSLoginByProviderTokenFailed(strResponseData);
                break;

            case ppResponsePacketType.eType_logoutSNS:
                ProcessFailureSNSLogout(strResponseData);
                break;

            // A failed member choice only reaches ResponseCallbackDelegate.
            case ppResponsePacketType.eType_loginMemberChoice:
                break;

            case ppResponsePacketType.eType_purchase:
                ProcessPurchaseFailed(strResponseData);
                break;

            case ppResponsePacketType.eType_checkPublishPolicy:
                ProcessFailurePublishPolicyCheck(strResponseData);
                break;

            case ppResponsePacketType.eType_openPromotionBanner:
                break;

            default:
                break;
        }

        if (null != ResponseCallbackDelegate)
        {
            ResponseCallbackDelegate(strResponseData);
        }

        // The listener is cleared and the failure flag reset, so the next reply starts with
        // ResponseCallbackFailed false.
        ResponseCallbackDelegate = null;

        ResponseCallbackFailed = false;
    }

    //게스트 로그인 실행 요청
    public void RequestPPLoginGuest()
    {
        // Each Request method stores its kind before calling the plugin, so the reply is routed
        // correctly whenever it arrives.
        m_eResponseType = ppResponsePacketType.eType_loginByGuest;

        PPPlugController.Instance.LoginByGuest(onResponseCallback);
    }

    //SNS[Facebook] 로그인 실행 요청
    public void RequestPPLoginSNSprividerFB()
    {
        m_eResponseType = ppResponsePacketType.eType_loginBySNSProvider;

        // SNS 로그인 시 인증하는 방법
        // 1) ServiceProvider 제공 SDK를 통해 인증, 인증 결과값(AccessToken) 을 획득
        // 2) PPPlugController.Instance.LoginBySNS로 인증 결과값을 전달

        PPPlugController.Instance.LoginBySNS(Constants.ServiceProvider.facebook, FacebookManager.Instance.AccessToken, onResponseCallback);
    }

    //SNS 자동로그인 실행 요청    
    public void RequestAutoPPLoginSNS()
    {
        m_eResponseType = ppResponsePacketType.eType_autoLoginwithSNS;

        // 이미 SNS에 로그인한 경우(FacebookManager.Instance.IsLogin == true)에만 호출해야 합니다.
        // SNS로 자동 로그인을 시도하여 성공 했을때 호출 합니다.
        PPPlugController.Instance.AutologinWithSNS(onResponseCallback);
    }

    /// <summary>
    /// Sends the game's user ID to the plugin as external_platform_session_id. No kind is recorded,
    /// because no reply callback is given.
    /// </summary>
    public void SetProperties(String userId)
    {
        Dictionary<string, object> properties = new Dictionary<string, object>();
        properties.Add("external_platform_session_id", userId);

        PPPlugController.Instance.SetProperties(Json.Serialize(properties));
    }

    //SNS 로그아웃
    public void RequestLogoutSNS()
    {
        m_eResponseType = ppResponsePacketType.eType_logoutSNS;

        //SNS 로그아웃
        PPPlugController.Instance.LogoutWithSNS(onResponseCallback);
    }

    //상점 구매 요청 (Product ID 제출)
    public void RequestPurchase(String _productID)
    {
        // Recorded so that a success starts the server-side purchase chain in
        // ProcessPurchaseSuccess and a failure clears PurchaseManager.
        m_eResponseType = ppResponsePacketType.eType_purchase;
        
        if( !PPPlugController.Instance.Purchase( _productID , onResponseCallback ) )
        {
        }
    }

    //게스트 전환 로그인하기 신청
    public void RequestLoginMemberChoice(int TargetMemberID)
    {
        m_eResponseType = ppResponsePacketType.eType_loginMemberChoice;

        PPPlugController.Instance.LoginByMemberChoice(TargetMemberID, onResponseCallback);
    }

    public void RequestCheckPublishPolicy()
    {
        m_eResponseType = ppResponsePacketType.eType_checkPublishPolicy;

        PPPlugController.Instance.CheckPublisherPolicy(onResponseCallback);
    }

    public void RequestPromotionBanner()
    {
        m_eResponseType = ppResponsePacketType.eType_openPromotionBanner;

        // Unlike the other requests, no onResponseCallback is passed, yet the recorded kind still
        // changes. Both dispatchers ignore eType_openPromotionBanner.
        PPPlugController.Instance.OpenPromotionBanner(String.Empty, String.Empty);
    }
    public void RequestShopPolling()
    {
        // Drains the retry queue through OnShopPollingStart. With nothing queued it goes straight
        // to EndPolling, so FinalShopPollingDelegate still fires.
        if( PurchaseManager.Instance.PollingCount > 0 )
        {
            PacketManager.Instance.ResponseCallback = OnShopPollingStart;
            PacketManager.Instance.RequestShopPurchaseStart( PurchaseManager.Instance.GetPolling().shopID );
        }
        else
        {
            EndPolling( );
        }
    }
    #endregion

    public void openTermsAndPolicy()
    {
        PPPlugController.Instance.OpenTermsAndPolicy();
    }

    public void OpenCustomerCenter()
    {
        PPPlugController.Instance.OpenCustomerCenter();
    }
    #region Process Packets

    //게스트 로그인 성공시 처리 함수
    void processGuestLoginSuccess(String strMsg)
    {
        // The reply must hold a value object containing a member entry, because member is read by
        // the indexer without a ContainsKey check.
        var json = Json.Deserialize(strMsg) as Dictionary<string, object>;

        if (json.ContainsKey(json_value))
        {
            Dictionary<string, object> data = (Dictionary<string, object>)json[json_value];

            Dictionary<string, object> member = (Dictionary<string, object>)data[json_member];
            if (member != null)
            {
                if (member.ContainsKey(json_member_id))
                {
                    int MemberID = Convert.ToInt32(member[json_member_id]);
                    AccountManager.Instance.MemberID = MemberID;
                }

                CheckedPlatformAndSettings(member);
            }

            // The guest token is stored and saved whenever it is present, even if unchanged,
            // unlike the SNS handlers, which save only on change.
            if (data.ContainsKey(json_access_token))
            {
                String AccessToken = Convert.ToString(data[json_access_token]);
                AccountManager.Instance.AccessToken = AccessToken;
                AccountManager.Instance.Save();
            }

            // Account info is saved even when value lacked member or token. A reply with no value
            // at all saves nothing.
            AccountManager.Instance.SaveAccountInfo();
        }
    }

    void processAutoLoginSuccess(String strMsg)
    {
        var json = Json.Deserialize(strMsg) as Dictionary<string, object>;

        if (json.ContainsKey(json_value))
        {
            Dictionary<string, object> data = (Dictionary<string, object>)json[json_value];

            Dictionary<string, object> member = (Dictionary<string, object>)data[json_member];
            if (member != null)
            {
                if (member.ContainsKey(json_member_id))
                {
                    int MemberID = Convert.ToInt32(member[json_member_id]);
                    AccountManager.Instance.MemberID = MemberID;
                }

                CheckedPlatformAndSettings(member);
            }

            if (data.ContainsKey(json_access_token))
            {
                
                String AccessToken = Convert.ToString(data[json_access_token]);
                // Saves only when the token differs from the stored one, so an unchanged token
                // causes no write.
                if(AccessToken != AccountManager.Instance.AccessToken)
                {
                    AccountManager.Instance.AccessToken = AccessToken;
                    AccountManager.Instance.Save();
                }
            }

            AccountManager.Instance.SaveAccountInfo();
        }
    }

    //SNS[Facebook] 로그인 시작 성공시 처리 함수
    void ProcessSNSLoginByProvider( String strMsg )
    {
        // Parses the same way as processAutoLoginSuccess: member ID and platform come from
        // value.member, the token is saved only when changed, and account info is saved at the
        // end.
        var json = Json.Deserialize(strMsg) as Dictionary<string, object>;

        if (json.ContainsKey(json_value))
        {

            Dictionary<string, object> data = (Dictionary<string, object>)json[json_value];

            Dictionary<string, object> member = (Dictionary<string, object>)data[json_member];
            if (member != null)
            {
                if (member.ContainsKey(json_member_id))
                {
                    int MemberID = Convert.ToInt32(member[json_member_id]);
                    AccountManager.Instance.MemberID = MemberID;
                }

                CheckedPlatformAndSettings(member);
            }

            if (data.ContainsKey(json_access_token))
            {
                String AccessToken = Convert.ToString(data[json_access_token]);
                if(AccessToken != AccountManager.Instance.AccessToken)
                {
                    AccountManager.Instance.AccessToken = AccessToken;
                    AccountManager.Instance.Save();
                }
            }

            AccountManager.Instance.SaveAccountInfo();
        }
    }
    
    //SNS로 로그인(인증확정) 성공시 처리 함수
    void ProcessSNSLoginByProviderToken( String strMsg )
    {
        // Same as ProcessSNSLoginByProvider except that SaveAccountInfo is not called. Save runs
        // only for a changed token or through CheckedPlatformAndSettings.
        var json = Json.Deserialize(strMsg) as Dictionary<string, object>;

        if (json.ContainsKey(json_value))
        {

            Dictionary<string, object> data = (Dictionary<string, object>)json[json_value];

            Dictionary<string, object> member = (Dictionary<string, object>)data[json_member];
            if (member != null)
            {
                if (member.ContainsKey(json_member_id))
                {
                    int MemberID = Convert.ToInt32(member[json_member_id]);
                    AccountManager.Instance.MemberID = MemberID;
                }

                CheckedPlatformAndSettings(member);
            }

            if (data.ContainsKey(json_access_token))
            {
                String AccessToken = Convert.ToString(data[json_access_token]);
                if(AccessToken != AccountManager.Instance.AccessToken)
                {
                    AccountManager.Instance.AccessToken = AccessToken;
                    AccountManager.Instance.Save();
                }
            }
        }
    }
    
    //상품 구매 성공시 처리 함수
    void ProcessPurchaseSuccess( string msg )
    {
        // The store reply is stored in PurchaseManager first, because RequestShopPurchaseStart
        // reads the ShopID it sets. The server's answer continues in OnShopPurchaseStart.
        PurchaseManager.Instance.SetPurchase( SetPurchaseInformation(msg) );
        PacketManager.Instance.ResponseCallback = OnShopPurchaseStart;
        PacketManager.Instance.RequestShopPurchaseStart( PurchaseManager.Instance.ShopID );
    }
    
    //단말기 공개 등급 조사 성공시 처리 함수
    public void ProcessSuccessPublishPolicyCheck( string strMsg )
    {
        var json = Json.Deserialize(strMsg) as Dictionary<string, object>;

        if (json.ContainsKey(json_value))
        {
            // value is cast straight to bool, so it must be a JSON boolean. false leaves
            // CheckedPublish unchanged and saves nothing.
            bool value = (bool) json[json_value];

            if( value )
            {
                AccountManager.Instance.CheckedPublish = true;
                AccountManager.Instance.Save( );
            }
        }
    }

    //게스트 전환 로그인 하기 성공시 처리 함수
    void ProcessLoginByMemberChoice(String strMsg)
    {
        // Stores the chosen member's ID, its platform and a changed token, without calling
        // SaveAccountInfo.
        var json = Json.Deserialize(strMsg) as Dictionary<string, object>;

        if (json.ContainsKey(json_value))
        {
            Dictionary<string, object> data = (Dictionary<string, object>)json[json_value];

            Dictionary<string, object> member = (Dictionary<string, object>)data[json_member];
            if (member != null)
            {
                if (member.ContainsKey(json_member_id))
                {
                    int MemberID = Convert.ToInt32(member[json_member_id]);
                    AccountManager.Instance.MemberID = MemberID;
                }

                CheckedPlatformAndSettings(member);
            }

            if (data.ContainsKey(json_access_token))
            {
                String AccessToken = Convert.ToString(data[json_access_token]);
                if(AccessToken != AccountManager.Instance.AccessToken)
                {
                    AccountManager.Instance.AccessToken = AccessToken;
                    AccountManager.Instance.Save();
                }
            }
        }
    }

    /// <summary>
    /// Maps reg_path to the account platform: null or empty means Guest, exactly "FB" means SNS,
    /// and any other value leaves AccountPlatform unchanged while Save still runs. For example,
    /// "fb" keeps the previous platform, because Equals is case-sensitive.
    /// </summary>
    void CheckedPlatformAndSettings( Dictionary<string , object> dict )
    {
        if( dict.ContainsKey( json_reg_path ) )
        {
            String strOwnership = Convert.ToString( dict[ json_reg_path ] );
            if( string.IsNullOrEmpty( strOwnership ) )
            {
                AccountManager.Instance.AccountPlatform = eAccount.Guest;
            }
            else
            {
                if( strOwnership.Equals( json_FB ) )
                {
                    AccountManager.Instance.AccountPlatform = eAccount.SNS;
                }
            }

            AccountManager.Instance.Save( );
        }
    }



    //SNS로 로그아웃 성공시 처리 함수
    void ProcessSNSLogout( String strMsg )
    {
        // Clears AccountManager and persists the cleared state.
        AccountManager.Instance.Clear();
        AccountManager.Instance.SaveAccountInfo();
    }

    //게스트 로그인 실패 처리함수
    void processGuestLoginFailed( string strData )
    {
    }

    //SNS로 로그인(인증확정) 실패시 처리 함수
    void ProcessSNSLoginByProviderTokenFailed( String strMsg )
    {
        // A direct cast is used here, so a reply that is not a JSON object throws instead of
        // yielding null.
        var json = (Dictionary<string, object>)Json.Deserialize(strMsg);

        if (json.ContainsKey(json_value))
        {
            Dictionary<string, object> data	= (Dictionary<string, object>)json[json_value];

            // Code 109 marks an account switch, which stays true only if error_params is present
            // and non-null; both member IDs are then copied. A reply without value leaves
            // IsAccountSwitch at its previous value.
            int result = Convert.ToInt32(data[json_result_code]);
            IsAccountSwitch = (result == 109);
            
            if( IsAccountSwitch && data.ContainsKey( json_error_params ) )
            {
                Dictionary<string , object> errorParams = (Dictionary<string, object>)data[json_error_params];

                if( errorParams != null )
                {
                    tempGuestMemberID = Convert.ToInt32( errorParams[ json_anonymous_member_id ] );
                    tempSNSMemberID   = Convert.ToInt32( errorParams[ json_sns_member_id ]       );
                }
                else
                {
                    IsAccountSwitch = false;
                }
            }
            else
            {
                IsAccountSwitch = false;
            }
        }
    }

    //상품 구매 실패시 처리 함수
    void ProcessPurchaseFailed(string msg)
    {
        // Drops the pending purchase, so no server request is made for it.
        PurchaseManager.Instance.Clear( );
    }

    //단말기 공개 등급 조사 실패시 처리 함수
    public void ProcessFailurePublishPolicyCheck( string strMsg )
    {
        var json = Json.Deserialize(strMsg) as Dictionary<string, object>;
        
        if (json.ContainsKey(json_response_code))
        {
            // A response_code of 500 stops loading indicators, closes all popups and quits after
            // half a second. Any other failure code is ignored here.
            if( Convert.ToInt32(json[json_response_code]) == 500 )
            {
                NetworkLoading.StopAll( );

                UIPopupPanelManager.Instance.ClearAll( );
                StartCoroutine( onApplicationQuit( ) );
            }
        }
    }
    System.Collections.IEnumerator onApplicationQuit( )
    {
        // Quit runs 0.5 seconds after the coroutine starts. Application.Quit has no effect inside
        // the Unity editor.
        yield return new WaitForSeconds( 0.5f );
        Application.Quit( );
    }
    //SNS로 로그아웃 실패시 처리 함수
    void ProcessFailureSNSLogout( String strMsg )
    {
    }


    #endregion

    #region 
    private PurchaseManager.Information SetPurchaseInformation( string _msg )
    {
        // Every field gets a default because C# requires all fields of a struct local created
        // without new to be assigned before it is returned. shopID 0 and "000" remain for any key
        // missing from the reply.
        PurchaseManager.Information info;
                                info.shopID             = 0;
                                info.productID          = "000";
                                info.developerPayload   = "000";
                                info.purchaseToken      = "000";
                                info.transactionID      = "000";
                                info.payID              = "000";

        var json = Json.Deserialize(_msg) as Dictionary<string, object>;

        if (json.ContainsKey(json_value))
        {
            Dictionary<string, object> data = (Dictionary<string, object>)json[json_value];

            if( data.ContainsKey(json_developer_payload) )
            {
                info.developerPayload           = Convert.ToString( data[ json_developer_payload ] );
            }

            if( data.ContainsKey( json_purchase_token ) )
            {
                info.purchaseToken              = Convert.ToString( data[ json_purchase_token ] );
            }

            if( data.ContainsKey( json_transaction_id ) )
            {
                info.transactionID              = Convert.ToString( data[ json_transaction_id ] );
            }

            if( data.ContainsKey( json_pay_id ) )
            {
                info.payID                      = Convert.ToString( data[ json_pay_id ] );
            }

            if( data.ContainsKey( json_store_product_id ) )
            {
                info.productID                  = Convert.ToString( data[ json_store_product_id ] );
                // shopID is looked up from the store product ID through the shop table. Without
                // store_product_id it stays 0.
                info.shopID = TableManager.Instance.ShopTable.GetShopID( info.productID );
            }
        }

        return info;
    }

    void OnShopPurchaseStart( BaseNotify notify )
    {
        // A transport failure or a nonzero server error discards the pending purchase and stops
        // the chain before the end request.
        if( !notify.Result || notify.ErrorCode != 0 )
    {
            PurchaseManager.Instance.Clear( );
            return;
        }

		// The end request is issued through a coroutine rather than inside this callback.
		// ResponseCallback is reassigned right before it, because it is a single property that
		// each request overwrites.
		Action function = () => 
		{
	        PacketManager.Instance.ResponseCallback = OnShopPurchaseEnd;
			PacketManager.Instance.RequestShopPurchaseEnd(PurchaseManager.Instance.DeveloperPayload, PurchaseManager.Instance.PurchaseToken, PurchaseManager.Instance.ShopID);
		};
		DelayCall(function, 0.0f);
    }

    void OnShopPurchaseEnd( BaseNotify notify )
    {
        if( !notify.Result || notify.ErrorCode != 0 )
        {
            PurchaseManager.Instance.Clear( );
            return;
        }

        // Completes the purchase on the plugin using the IDs saved from the store reply. The
        // success popup appears only when FinalSuccessCallbackDelegate is set, and the delegate
        // itself is not invoked here.
        PPPlugController.Instance.FinishPurchase( PurchaseManager.Instance.TransactionID , PurchaseManager.Instance.PayID , null );

        //구매 성공 후처리
        if (null != FinalSuccessCallbackDelegate)
        {
            UIPopupPanelManager.PlayPopup<UIPopupPanelPaymentSuccess>( PopupAttribute.None );
        }
    }

    void OnShopPollingStart( BaseNotify notify )
    {
        // A failure at any polling step abandons the whole queue through EndPolling, including
        // entries not yet tried.
        if( !notify.Result || notify.ErrorCode != 0 )
        {
            EndPolling( );
            return;
        }

		Action function = () => 
		{
			PacketManager.Instance.ResponseCallback = OnShopPollingEnd;
			// GetPolling still returns the head entry this start was made for, since nothing
			// removes it until OnShopPollingEnd.
			PacketManager.Instance.RequestShopPurchaseEnd( PurchaseManager.Instance.GetPolling().developerPayload, PurchaseManager.Instance.GetPolling().purchaseToken, PurchaseManager.Instance.GetPolling().shopID );
		};
		DelayCall(function, 0.0f);
    }
    void OnShopPollingEnd( BaseNotify notify )
    {
        if( !notify.Result || notify.ErrorCode != 0 )
        {
            EndPolling( );
            return;
        }

        // FinishPurchase must read the head entry before DeletePolling removes it, and the next
        // GetPolling then yields the following entry. With three queued entries, the start/end
        // pair runs three times before EndPolling.
        PPPlugController.Instance.FinishPurchase( PurchaseManager.Instance.GetPolling().transactionID, PurchaseManager.Instance.GetPolling().payID, null );

        PurchaseManager.Instance.DeletePolling( );

        if( PurchaseManager.Instance.PollingCount > 0 )
        {
            PacketManager.Instance.ResponseCallback = OnShopPollingStart;
            PacketManager.Instance.RequestShopPurchaseStart( PurchaseManager.Instance.GetPolling().shopID );
        }
        else
        {
            EndPolling( );
        }
    }
    private void EndPolling( )
	{
        // Clears any remaining entries, then fires FinalShopPollingDelegate once and nulls it, so
        // a second EndPolling does not repeat it.
        PurchaseManager.Instance.ClearPolling( );
		if( null != FinalShopPollingDelegate )
		{
			FinalShopPollingDelegate( );
		}
		FinalShopPollingDelegate = null;
	}

    private void DelayCall( Action function, float delayTime )
    {
        // Runs the action through IngameUtility.DelayCall on this component's coroutine, so it
        // stops if this object is destroyed or deactivated.
        StartCoroutine( IngameUtility.DelayCall(function, delayTime) );
    }
    #endregion
}
