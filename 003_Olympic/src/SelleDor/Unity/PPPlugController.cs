/*
 * Bridges Unity C# code to an Android Java facade object: public methods forward to private static
 * wrappers that call the facade through AndroidJavaObject, and replies come back as strings to
 * OnEvent. Calls that expect a reply first store their PPEventHandler in a static map under a
 * fresh GUID and pass that GUID to Java. OnEvent parses "key|method|param", runs and removes the
 * matching handler once, and otherwise treats the key "main" as a global event. Global events go
 * to the last handler stored for that operation or to the public events. The Instance getter must
 * run before any wrapper, because it creates the facade object that all of them use.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace SelleDor.Unity {
    /// <summary>
    /// A single component on a persistent GameObject; most state is static, so the facade and the
    /// pending reply handlers are shared by every instance Unity creates.
    /// </summary>
    sealed class PPPlugController : MonoBehaviour {
        /// <summary>
        /// Fixed JSON replies, serialized once when the type initializes: {"response_code":0} for
        /// the locally answered calls, and 900 for the missing-permission case in loginBySNS.
        /// </summary>
        static string RESPONSE_SUCCESS = MiniJSON.Json.Serialize(new Dictionary<string, object>() {{"response_code", 0}});
        static string RESPONSE_PERMISSION_REQUIRED = MiniJSON.Json.Serialize(new Dictionary<string, object>() {{"response_code", 900}});

        /// <summary>
        /// The Unity player class whose static currentActivity is handed to the facade in
        /// _initialize; PPFACADE names the Java class instantiated there.
        /// </summary>
        static string MAIN_CLASS = "com.unity3d.player.UnityPlayer";
        static string PPFACADE = "com.selledor.unity3d.PPFacade";
        /// <summary>
        /// Prepended to Constants.Android.Permission names, so GET_ACCOUNTS becomes
        /// "android.permission.GET_ACCOUNTS", which is the form passed to the Java permission
        /// calls.
        /// </summary>
        static string PERMISSION_PREFIX = "android.permission.";

        /// <summary>
        /// One-shot reply handlers keyed by the GUID string from registerCallback; OnEvent removes
        /// an entry after running it, so each keyed reply is delivered once.
        /// </summary>
        static IDictionary<string, PPEventHandler> handlerMap = new Dictionary<string, PPEventHandler>();
        /// <summary>
        /// Created once by _initialize and never cleared; every private wrapper dereferences it, so
        /// calling one before Instance has been read throws NullReferenceException.
        /// </summary>
        static AndroidJavaObject ppFacade;

        /// <summary>
        /// Cached component; Unity's overloaded == makes a destroyed component compare equal to
        /// null, so Instance builds a new one after destruction.
        /// </summary>
        static PPPlugController _instance;

        /// <summary>
        /// Per-instance guard read by Initialize; SetProperties bypasses it.
        /// </summary>
        bool _initialized;

        /// <summary>
        /// Raised only from global "main" messages in OnEvent, each with the raw param string;
        /// nothing happens when there is no subscriber.
        /// </summary>
        public event Action<string> OnViewClose;
        public event Action<string> OnProfileChange;
        public event Action<string> OnRetryPurchase;
        public event Action<string> OnRetryUnfinishedPurchaseStart;
        public event Action<string> OnRetryUnfinishedPurchaseEnd;
        public event Action<string> OnIncompletePurchase;

        /// <summary>
        /// Last handler stored by the public methods for each operation, used when a "main" reply
        /// arrives; each new call overwrites the previous one, so only the latest caller receives
        /// global replies.
        /// </summary>
        PPEventHandler OnLogin;
        PPEventHandler OnLogout;
        PPEventHandler OnPurchase;
        PPEventHandler OnRestoreCompletedPurchases;
        PPEventHandler OnRequest;
        PPEventHandler OnExportContacts;
        PPEventHandler OnSendInvitation;
        PPEventHandler OnCheckUseServerSMS;
        PPEventHandler OnShareInvitation;
        PPEventHandler OnMemberApproved;
        PPEventHandler OnProfile;
        PPEventHandler OnProfileAll;
        PPEventHandler OnUnregisterAnonymousUser;
        PPEventHandler OnCheckPublisherPolicy;

        /// <summary>
        /// Receives a reply string in the form key|method|param. Example: "k|onLoginFail|{\"x\":1}"
        /// gives eventKey "k", methodName "onLoginFail" and param "{\"x\":1}".
        /// </summary>
        public void OnEvent(string msg){
            string eventKey = string.Empty;
            string methodName = string.Empty;
            string param = string.Empty;

            try {
                // param is everything after the second bar, so it may itself contain bars. With no
                // bar, index1 is -1 and Substring(0, -1) throws; with only one bar, index2 is -1
                // and the computed length goes negative; both cases land in the catch.
                int index1 = msg.IndexOf('|');
                int index2 = msg.IndexOf('|', index1 + 1);

                eventKey = msg.Substring(0, index1);
                methodName = msg.Substring(index1 + 1, index2 - index1 - 1);
                param = msg.Substring(index2 + 1);
            }
            catch(Exception e) {
                PPUtils.LogError("PPListener parse error. source:" + msg + ",e:"+ e);
                // Malformed messages are logged and dropped, and no handler runs.
                return;
            }

            PPEventHandler handler;
            // A registered GUID takes precedence over global routing: the handler runs and is then
            // removed, so a repeated reply with the same key falls through to the code below.
            if(handlerMap.TryGetValue(eventKey, out handler)){
                invokeCallback(methodName, param, handler);
                handlerMap.Remove(eventKey);
                return;
            }

            // Logged for every unmatched key, including the "main" key handled below.
            PPUtils.LogWarning("Unregistered callback handler: "+methodName);

            // Keys other than "main" that are not in handlerMap stop here after the warning.
            if("main".Equals(eventKey)) {
                // The Success and Fail variants of one operation share a stored handler;
                // invokeCallback picks the Success or Fail call from the method name.
                switch(methodName) {
                    // for global events
                    case "onLogin": 
                    case "onLoginFail":
                        invokeCallback(methodName, param, OnLogin);
                        break;
                    case "onLogout":
                    case "onLogoutFail":
                        invokeCallback(methodName, param, OnLogout);
                        break;
                    case "onPurchase":
                    case "onPurchaseFail":
                        // With no stored purchase handler, the reply goes to the OnRetryPurchase
                        // event instead, and is dropped if that event has no subscriber;
                        // onPurchase and onPurchaseFail both take this path.
                        if (OnPurchase == null) {
                            if (OnRetryPurchase != null) {
                                PPUtils.LogWarning("call OnRetryPurchase for iOS. param:" + param);
                                OnRetryPurchase(param);
                            }
                        } else {
                            invokeCallback (methodName, param, OnPurchase);
                        }
                        break;
                    case "onRestoreCompletedPurchases":
                    case "onRestoreCompletedPurchasesFail":
                        invokeCallback(methodName, param, OnRestoreCompletedPurchases);
                        break;
                    case "onRequest":
                    case "onRequestFail":
                        invokeCallback(methodName, param, OnRequest);
                        break;
                    case "onExportContacts":
                    case "onExportContactsFail":
                        invokeCallback(methodName, param, OnExportContacts);
                        break;
                    case "onSendInvitation":
                    case "onSendInvitationFail":
                        invokeCallback(methodName, param, OnSendInvitation);
                        break;
                    case "onCheckPublisherPolicy":
                    case "onCheckPublisherPolicyFail":
                        invokeCallback(methodName, param, OnCheckPublisherPolicy);
                        break;
                    case "onShareInvitation":
                    case "onShareInvitationFail":
                        invokeCallback(methodName, param, OnShareInvitation);
                        break;
                    case "onCheckUseServerSMS":
                    case "onCheckUseServerSMSFail":
                        invokeCallback(methodName, param, OnCheckUseServerSMS);
                        break;
                    case "onUnregisterAnonymousUser":
                    case "onUnregisterAnonymousUserFail":
                        invokeCallback(methodName, param, OnUnregisterAnonymousUser);
                        break;
                    case "onProfileChange":
                        // The events below have no success/fail split; subscribers receive param
                        // unchanged.
                        if (OnProfileChange != null) {
                            OnProfileChange(param);
                        }
                        break;
                    case "onViewClose":
                        if (OnViewClose != null) {
                            OnViewClose(param);
                        }
                        break;
                    case "onRetryPurchase":
                        if (OnRetryPurchase != null) {
                            OnRetryPurchase(param);
                        }
                        break;
                    case "onRetryUnfinishedPurchaseStart":
                        if (OnRetryUnfinishedPurchaseStart != null) {
                            OnRetryUnfinishedPurchaseStart(param);
                        }
                        break;
                    case "onRetryUnfinishedPurchaseEnd":
                        if (OnRetryUnfinishedPurchaseEnd != null) {
                            OnRetryUnfinishedPurchaseEnd(param);
                        }
                        break;
                    case "onIncompletePurchase":
                        if (OnIncompletePurchase != null) {
                            OnIncompletePurchase(param);
                        }
                        break;
                    default:
                        // Unknown global method names are only logged.
                        PPUtils.Log("Callback handler method : " + methodName);
                        break;
                }
            }
        }

        /// <summary>
        /// A method name containing "Fail" anywhere, such as onLoginFail, goes to Fail, and all
        /// others go to Success. A null callback is skipped, so a global event with no stored
        /// handler is dropped.
        /// </summary>
        void invokeCallback(string method, string param, PPEventHandler callback) {
            if (callback != null) {
                if (method.Contains("Fail")) {
                    callback.Fail(param);
                } else {
                    callback.Success(param);
                }
            }
        }

        /// <summary>
        /// A fresh GUID per call keeps keys unique, so two pending requests of the same kind each
        /// get their own reply. The Java side must return this key as the first field of its
        /// message for OnEvent to find the handler. A null callback is stored as is and later
        /// skipped by invokeCallback.
        /// </summary>
        private static string registerCallback(PPEventHandler callback) {
            string uuid = Guid.NewGuid().ToString();
            handlerMap.Add(uuid, callback);
            return uuid;
        }

        /// <summary>
        /// Lazily finds or creates the named GameObject and its component, then starts the Java
        /// facade; later reads return the cached component.
        /// </summary>
        public static PPPlugController Instance {
            get {
                if(_instance == null) {
                    var gameObject = GameObject.Find("SelleDor");
                    if(gameObject == null) {
                        // Created only when no object with this name exists, so an object already
                        // placed in the scene is reused.
                        gameObject = new GameObject("SelleDor");
                    }

                    _instance = gameObject.GetComponent<PPPlugController>();
                    if(_instance == null) {
                        _instance = gameObject.AddComponent<PPPlugController>();
                    }
                    PPUtils.Assert(_instance, "Can not found PPPlugController.");

                    // Also runs when a component is rebuilt after destruction, but _initialize
                    // does nothing once ppFacade exists.
                    _initialize();

                    // Keeps the object, and with it the component that receives OnEvent, alive
                    // across scene loads.
                    DontDestroyOnLoad(gameObject);
                }
                return _instance;
            }
        }

        void OnDestroy() {
            _finalize();
        }
        
        /// <summary>
        /// Only the first call on a component forwards properties, and later calls only log.
        /// Instance must have been read first so that the facade exists.
        /// </summary>
        public void Initialize(string jsonString) {
            PPUtils.Log(jsonString);

            if(_initialized) {
                PPUtils.Log("Already initialized");
                return ;
            }
            _initialized = true;

            setProperties(jsonString);
        }

        /// <summary>
        /// Forwards on every call, without the _initialized check.
        /// </summary>
        public void SetProperties(string jsonString) {
            setProperties(jsonString);
        }

        // Global Event Handlers
        public void Login(PPEventHandler callback) {
            // The handler is stored for global login replies and is also registered under a GUID
            // for the direct reply, so either path can reach it.
            OnLogin = callback;
            login(callback);
        }

        [Obsolete("deprecated, Not implemented yet.")]
        public void LoginById(string id, string password, PPEventHandler callback) {
            loginById(id, password, callback);
        }

        public void Logout(PPEventHandler callback) {
            OnLogout = callback;
            logout(callback);
        }

        /// <summary>
        /// The enum member's name is sent as the provider string, so renaming an enum member
        /// changes what the Java side receives.
        /// </summary>
        public void LoginByExternProvider(Constants.ServiceProvider serviceProvider, string providerUserSrl, string providerAccessToken, string ci, string ciIssueDate, PPEventHandler callback) {
            OnLogin = callback;
            loginByExternProvider(serviceProvider.ToString(), providerUserSrl, providerAccessToken, ci, ciIssueDate, callback);
        }

        public void LogoutByExternProvider(Constants.ServiceProvider serviceProvider, PPEventHandler callback) {
            OnLogout = callback;
            logoutByExternProvider(serviceProvider.ToString(), callback);            
        }

        public void UnregisterMemberByExternProvider(Constants.ServiceProvider serviceProvider, PPEventHandler callback) {
            unregisterMemberByExternProvider(serviceProvider.ToString(), callback);            
        }

        public void RevokeMemberByExternProvider(Constants.ServiceProvider serviceProvider, PPEventHandler callback) {
            revokeMemberByExternProvider(serviceProvider.ToString(), callback);            
        }

        public void MemberInfo(PPEventHandler callback) {
            memberInfo(callback);
        }

        public void AppInfo(PPEventHandler callback) {
            appInfo(callback);
        }

        public void Friends(PPEventHandler callback) {
            friends(callback);
        }

        /// <summary>
        /// Returns the boolean reported by the Java method.
        /// </summary>
        public bool OpenDashboard(int selectedTabId) {
            return openDashboard(selectedTabId);
        }

        [Obsolete("deprecated, please use openPromotionBanner(string selectionByKeyword, string payload) instead.")]
        public bool OpenPromotionBanner(string selectionByKeyword) {
            return openPromotionBanner(selectionByKeyword);
        }

        public bool OpenPromotionBanner(string selectionByKeyword, string payload) {
            return openPromotionBanner(selectionByKeyword, payload);
        }

        public bool OpenCustomerCenter() {
            return openCustomerCenter();
        }

        public void OpenTermsAndPolicy() {
            openTermsAndPolicy();
        }

        /// <summary>
        /// The purchase wrappers do not register the callback under a GUID, so results reach it
        /// only through a global onPurchase or onPurchaseFail message via OnPurchase.
        /// </summary>
        public bool Purchase(string storeInAppId, PPEventHandler callback) {
            OnPurchase = callback;
            return purchase(storeInAppId, callback);
        }

        public bool Purchase(string storeInAppId, bool isFirstPay, PPEventHandler callback) {
            OnPurchase = callback;
            return purchase(storeInAppId, isFirstPay, callback);
        }

        public bool Purchase(string storeInAppId, string userPayload, PPEventHandler callback) {
            OnPurchase = callback;
            return purchase(storeInAppId, userPayload, callback);
        }

        public bool Purchase(string storeInAppId, bool isFirstPay, string userPayload, string ci, string ciIssueDate, PPEventHandler callback) {
            OnPurchase = callback;
            return purchase(storeInAppId, isFirstPay, userPayload, ci, ciIssueDate, callback);
        }

        [Obsolete("deprecated, don't use it.")]
        public void SetPurchaseProperties(string purchaseId, string properties) {
            setPurchaseProperties(purchaseId, properties);
        }

        public void FinishPurchase(string purchaseId, PPEventHandler callback = null) {
            finishPurchase(purchaseId, callback);
        }

        public void FinishPurchase(string purchaseId, string payId, PPEventHandler callback = null) {
            finishPurchase(purchaseId, payId, callback);
        }

        public void RestoreCompletedPurchases() {
            restoreCompletedPurchases();
        }

        /// <summary>
        /// Returns the Java method's long result immediately; the callback receives the later
        /// reply.
        /// </summary>
        public long ExportContacts(PPEventHandler callback) {
            OnExportContacts = callback;
            return exportContacts(callback);
        }

        /// <summary>
        /// OnRequest is not set here, so replies reach the callback only through its GUID.
        /// </summary>
        public void Request(string path, string jsonParam, string method, bool requireAccessToken, string extraInfo, PPEventHandler callback) {
            request(path, jsonParam, method, requireAccessToken, extraInfo, callback);
        }

        public void ResetDevice() {
            resetDevice();
        }

        public void SendInvitation(string encPhoneNumber, string snsUserSrl, string rewardId, bool isReview, PPEventHandler callback) {
            OnSendInvitation = callback;
            sendInvitation(encPhoneNumber, snsUserSrl, rewardId, isReview, callback);
        }

        public void ShareInvitation(bool isReview, PPEventHandler callback) {
            OnShareInvitation = callback;
            shareInvitation(isReview, callback);
        }

        public void OpenFriendBlock() {
            openFriendBlock();
        }

        /// <summary>
        /// The ProfileType name is sent as text; replies arrive only through the registered GUID,
        /// because no global handler is stored.
        /// </summary>
        public void OpenProfile(Constants.ProfileType profileType, PPEventHandler callback) {
            openProfile(profileType.ToString(), callback);
        }

        public void GetProfile(Constants.ProfileType profileType, PPEventHandler callback) {
            getProfile(profileType.ToString(), callback);
        }

        public void GetProfileAll(PPEventHandler callback) {
            getProfileAll(callback);
        }

        /// <summary>
        /// Returns the Java side's int status code unchanged.
        /// </summary>
        public int CheckNetworkStatus() {
            return checkNetworkStatus();
        }

        public void RegisterAlarm(int alarmId, long intervalTime, string jsonMessage) {
            registerAlarm(alarmId, intervalTime, jsonMessage);
        }

        public void CancelAlarm(int alarmId) {
            cancelAlarm(alarmId);
        }

        public void CheckDeviceContacts(PPEventHandler callback = null) {
            checkDeviceContacts();
        }

        public void OpenMergeToBribevelID() {
            openMergeToBribevelID();
        }

        public bool CheckSMSEnable() {
            return checkSMSEnable();
        }

        public void OpenMemberApprove(PPEventHandler callback) {
            openMemberApprove();
        }

        public void OpenMemberApprovePurchase(PPEventHandler callback) {
            openMemberApprovePurchase(callback);
        }

        public string GetInfoFromDevice(string itemKey) {
            return getInfoFromDevice(itemKey);
        }

        public void SetExternReferrer() {
            setExternReferrer();
        }

        public void SetAdvertisePolicy(bool adTermsAgree, bool adNightAgree) {
            setAdvertisePolicy(adTermsAgree, adNightAgree);
        }

        public bool IsAdvertiseTerm() {
            return isAdvertiseTerm();
        }

        public bool IsAdvertiseNightTerm() {
            return isAdvertiseNightTerm();
        }

        public void UnregisterAnonymousUser(PPEventHandler callback) {
            OnUnregisterAnonymousUser = callback;
            unregisterAnonymousUser(callback);
        }

        public void CheckPublisherPolicy(PPEventHandler callback) {
            OnCheckPublisherPolicy = callback;
            checkPublisherPolicy(callback);
        }

        public void AutologinWithSNS(PPEventHandler callback){
            OnLogin = callback;
            autologinWithSNS(callback);
        }

        public void LoginByGuest(PPEventHandler callback){
            OnLogin = callback;
            loginByGuest(callback);
        }

        public void LoginByMemberChoice(long targetMemberId, PPEventHandler callback){
            OnLogin = callback;
            loginByMemberChoice(targetMemberId, callback);
        }

        public void LoginBySNS(Constants.ServiceProvider serviceProvider, PPEventHandler callback){
            OnLogin = callback;
            loginBySNS(serviceProvider.ToString(), callback);
        }

        public void LoginBySNS(Constants.ServiceProvider serviceProvider, string accessToken, PPEventHandler callback){
            OnLogin = callback;
            loginBySNS(serviceProvider.ToString(), accessToken, callback);
        }

        public void LoginByAccessToken(string accessToken, PPEventHandler callback){
            OnLogin = callback;
            loginByAccessToken(accessToken, callback);
        }

        public void LogoutWithSNS(PPEventHandler callback){
            OnLogin = callback;
            logoutWithSNS(callback);
        }

        public bool IsAvailableGuestLogin(){
            return isAvailableGuestLogin();
        }

        /// <summary>
        /// The permissions are sent as one joined string; see grantPermissions.
        /// </summary>
        public void GrantPermissions(Constants.Android.Permission[] permissions, PPEventHandler callback) {
            grantPermissions(permissions, callback);
        }

        /// <summary>
        /// Returns those of the given permissions that are not yet granted.
        /// </summary>
        public Constants.Android.Permission[] HasPermissions(Constants.Android.Permission[] permissions) {
            return hasPermissions(permissions);
        }

        public void RegisterChannelUri(PPEventHandler callback) {
            registerChannelUri(callback);
        }

        public void CheckPayLimit(string productId, bool firstPurchase, PPEventHandler callback) {
            checkPayLimit(productId, firstPurchase, callback);
        }

        public void VerifyReceipt(string receipt, PPEventHandler callback) {
            verifyReceipt(receipt, callback);
        }

        public void GetProductReceipt(string productId, PPEventHandler callback) {
            getProductReceipt(productId, callback);
        }

        public void ContinueUnfinishedPurchases(Action<int, string, string, string> callback) {
            continueUnfinishedPurchases(callback);
        }

        public void OpenWebView(string url, string layout, string reload, PPEventHandler callback) {
            openWebView(url, layout, reload, callback);
        }

        public void CopyClipboard(string copydata) {
            copyClipboard(copydata);
        }

        public void OpenMarketStore(string url, string referrer) {
            openMarketStore(url, referrer);
        }

        public void SetStoreSimulator(string configUrl, Action<Exception> callback) {
            setStoreSimulator(configUrl, callback);
        }

        /// <summary>
        /// Does work only while ppFacade is null: it reads UnityPlayer.currentActivity through JNI
        /// and passes it to the facade's initialize method before any wrapper can use the facade.
        /// </summary>
        private static void _initialize() {
            if(ppFacade == null) {
                AndroidJavaClass jc = new AndroidJavaClass(MAIN_CLASS);
                ppFacade = new AndroidJavaObject(PPFACADE);

                ppFacade.Call("initialize", new object[]{jc.GetStatic<AndroidJavaObject>("currentActivity")});
            }
        }

        private static void _finalize() {
        }

        /// <summary>
        /// Passes the JSON text to Java without parsing it.
        /// </summary>
        private static void setProperties(string jsonString) {
            ppFacade.Call("setProperties", new object[]{jsonString});
        }

        // --------- methods for Native App ----------
        private static void login(PPEventHandler callback) {
            // The GUID key is the only argument; Java's reply has to carry it back for OnEvent to
            // find the handler.
            ppFacade.Call("login", new object[]{registerCallback(callback)});
        }

        private static void logout(PPEventHandler callback) {
            ppFacade.Call("logout", new object[]{registerCallback(callback)});
        }

        private static void loginById(string id, string password, PPEventHandler callback) {
        }
        
        private static void loginByExternProvider(string provider, string providerUserSrl, string providerAccessToken, string ci, string ciIssueDate, PPEventHandler callback) {
            // Argument order must match the Java method: here the GUID comes first, while request,
            // sendInvitation and shareInvitation pass it last.
            ppFacade.Call("loginByExternProvider", new object[]{registerCallback(callback), provider, providerUserSrl, providerAccessToken, ci, ciIssueDate});
        }

        private static void logoutByExternProvider(string provider, PPEventHandler callback) {
            ppFacade.Call("logoutByExternProvider", new object[]{registerCallback(callback), provider});
        }

        private static void unregisterMemberByExternProvider(string provider, PPEventHandler callback) {
            ppFacade.Call("unregisterMemberByExternProvider", new object[]{registerCallback(callback), provider});
        }

        private static void revokeMemberByExternProvider(string provider, PPEventHandler callback) {
            ppFacade.Call("revokeMemberByExternProvider", new object[]{registerCallback(callback), provider});
        }
        
        private static void memberInfo(PPEventHandler callback) {
        }
        
        private static void appInfo(PPEventHandler callback) {
        }
        
        private static void friends(PPEventHandler callback) {
        }
        
        private static bool openDashboard(int selectedTabId) {
            // Call<bool> reads the Java boolean return value; the wrappers that call without a
            // type argument discard any result.
            return ppFacade.Call<bool>("openDashboard", new object[]{selectedTabId});
        }
        
        private static bool openPromotionBanner(string selectionByKeyword) {
            return ppFacade.Call<bool>("openPromotionBanner", new object[]{selectionByKeyword});
        }

        private static bool openPromotionBanner(string selectionByKeyword, string payload) {
            return ppFacade.Call<bool>("openPromotionBanner", new object[]{selectionByKeyword, payload});
        }
        
        private static bool openCustomerCenter() {
            return ppFacade.Call<bool>("openCustomerCenter");
        }

        private static void openTermsAndPolicy() {
            ppFacade.Call("openTermsAndPolicy");
        }
        
        private static bool purchase(string storeInAppId, PPEventHandler callback) {
            // Only the product id is sent to Java; the callback parameter is not used here.
            return ppFacade.Call<bool>("purchase", new object[]{storeInAppId});
        }
        
        private static bool purchase(string storeInAppId, bool isFirstPay, PPEventHandler callback) {
            return ppFacade.Call<bool>("purchase", new object[]{storeInAppId, isFirstPay});
        }
        
        private static bool purchase(string storeInAppId, string userPayload, PPEventHandler callback) {
            return ppFacade.Call<bool>("purchase", new object[]{storeInAppId, userPayload});
        }
        
        private static bool purchase(string storeInAppId, bool isFirstPay, string userPayload, string ci, string ciIssueDate, PPEventHandler callback) {
            // AndroidJavaObject chooses the Java overload by the count and types of the arguments,
            // so the four purchase wrappers reach different Java signatures through their object
            // arrays.
            return ppFacade.Call<bool>("purchase", new object[]{storeInAppId, isFirstPay, userPayload, ci, ciIssueDate});
        }
        
        private static void setPurchaseProperties(string purchaseId, string properties) {
        }
        
        private static void finishPurchase(string purchaseId, PPEventHandler callback) {
            ppFacade.Call("finishPurchase", new object[]{purchaseId});
        }

        private static void finishPurchase(string purchaseId, string payId, PPEventHandler callback) {
            ppFacade.Call("finishPurchase", new object[]{purchaseId, payId});
        }

        private static void retryUnfinishedPurchase() {
            ppFacade.Call("retryUnfinishedPurchase");
        }

        private static void retrieveUnfinishedPurchaseItemCount() {
            ppFacade.Call("retrieveUnfinishedPurchaseItemCount");
        }

        private static void restoreCompletedPurchases() {
        }

        private static long exportContacts(PPEventHandler callback) {
            return ppFacade.Call<long>("exportContacts", new object[]{registerCallback(callback)});
        }
        
        private static void request(string path, string jsonParam, string method, bool requireAccessToken, string extraInfo, PPEventHandler callback) {
            // Here the GUID is the last of six arguments.
            ppFacade.Call("request", new object[]{path, jsonParam, method, requireAccessToken, extraInfo, registerCallback(callback)});
        }
        
        private static void resetDevice() {
            ppFacade.Call("resetDevice");
        }
        
        private static void sendInvitation(string encPhoneNumber, string snsUserSrl, string rewardId, bool isReview, PPEventHandler callback) {
            ppFacade.Call("sendInvitation", new object[]{encPhoneNumber, snsUserSrl, rewardId, isReview, registerCallback(callback)});
        }
        
        private static void shareInvitation(bool isReview, PPEventHandler callback) {
            ppFacade.Call("shareInvitation", new object[]{isReview, registerCallback(callback)});
        }

        private static void openFriendBlock() {
            ppFacade.Call("openFriendBlock");
        }

        private static void openProfile(string profileType, PPEventHandler callback) {
            ppFacade.Call("openProfile", new object[]{profileType, registerCallback(callback)});
        }

        private static void getProfile(string profileType, PPEventHandler callback) {
            ppFacade.Call("getProfile", new object[]{profileType, registerCallback(callback)});
        }
        
        private static void getProfileAll(PPEventHandler callback) {
            ppFacade.Call("getProfileAll", new object[]{registerCallback(callback)});
        }

        private static int checkNetworkStatus() {
            return ppFacade.Call<int>("checkNetworkStatus");
        }

        private static void registerAlarm(int alarmId, long intervalTime, string jsonMessage) {
            // alarmId is passed as a Java int and intervalTime as a Java long.
            ppFacade.Call("registerAlarm", new object[]{alarmId, intervalTime, jsonMessage});
        }
        
        private static void vibrateDevice(long[] pattern, int repeatParam) {
            ppFacade.Call("vibrateDevice", new object[]{pattern, repeatParam});
        }
        
        private static void vibrateDevice(long vTime) {
            ppFacade.Call("vibrateDevice", new object[]{vTime});
        }
        
        private static void vibrateCancel() {
            ppFacade.Call("vibrateCancel");
        }
        
        private static void cancelAlarm(int alarmId) {
            ppFacade.Call("cancelAlarm", new object[]{alarmId});
        }
        
        private static void checkDeviceContacts() {
            ppFacade.Call("checkDeviceContacts");
        }
        
        private static void openMergeToBribevelID() {
            ppFacade.Call("openMergeToBribevelID");
        }
        
        private static bool checkSMSEnable() {
            return ppFacade.Call<bool>("checkSMSEnable");
        }

        private static void openMemberApprove() {
            ppFacade.Call("openMemberApprove");
        }

        private static void openMemberApprovePurchase(PPEventHandler callback) {
        }

        private static string getInfoFromDevice(string itemKey) {
            return ppFacade.Call<string>("getInfoFromDevice", new object[]{itemKey});
        }

        private static void setExternReferrer() {
            ppFacade.Call("setExternReferrer");
        }

        private static void setAdvertisePolicy(bool adTermsAgree, bool adNightAgree) {
            // Both consent flags are sent in a single call.
            ppFacade.Call("setAdvertisePolicy", new object[]{adTermsAgree, adNightAgree});
        }

        private static bool isAdvertiseTerm() {
            return ppFacade.Call<bool>("isAdvertiseTerm");
        }

        private static bool isAdvertiseNightTerm() {
            return ppFacade.Call<bool>("isAdvertiseNightTerm");
        }

        private static void unregisterAnonymousUser(PPEventHandler callback) {
            ppFacade.Call("unregisterAnonymousUser", new object[]{registerCallback(callback)});
        }

        private static void checkPublisherPolicy(PPEventHandler callback) {
            ppFacade.Call("checkPublisherPolicy", new object[]{registerCallback(callback)});
        }

        private static void autologinWithSNS(PPEventHandler callback) {
            ppFacade.Call("autologinWithSNS", new object[]{registerCallback(callback)});
        }

        private static void loginByGuest(PPEventHandler callback) {
            ppFacade.Call("loginByGuest", new object[]{registerCallback(callback)});
        }

        private static void loginByMemberChoice(long targetMemberId, PPEventHandler callback) {
            ppFacade.Call("loginByMemberChoice", new object[]{registerCallback(callback), targetMemberId});
        }

        /// <summary>
        /// The enum name must equal "google" exactly, because the string comparison is
        /// case-sensitive.
        /// </summary>
        private static void loginBySNS(String provider, PPEventHandler callback) {
            // redirect login if google login needs GET_ACCOUNTS permission.
            if(provider == "google" 
                && !hasPermission(Constants.Android.Permission.GET_ACCOUNTS)) {
                // Fails synchronously with {"response_code":900} before any GUID is registered or
                // Java is called, so no later reply follows for this attempt.
                callback.Fail(RESPONSE_PERMISSION_REQUIRED);
                return;
            }
            
            // Reached when the permission is granted or the provider is not "google": the callback
            // is registered and the call forwarded.
            ppFacade.Call("loginBySNS", new object[]{registerCallback(callback), provider});
        }

        private static void loginByAccessToken(String accessToken, PPEventHandler callback) {
            ppFacade.Call("loginByAccessToken", new object[]{registerCallback(callback), accessToken});
        }

        private static void loginBySNS(String provider, String accessToken, PPEventHandler callback) {
            // This overload performs no permission check.
            ppFacade.Call("loginBySNS", new object[]{registerCallback(callback), provider, accessToken});
        }

        private static void logoutWithSNS(PPEventHandler callback) {
            ppFacade.Call("logoutWithSNS", new object[]{registerCallback(callback)});
        }

        private static bool isAvailableGuestLogin() {
            return ppFacade.Call<bool>("isAvailableGuestLogin");
        }

        private static void grantPermissions(Constants.Android.Permission[] permissions, PPEventHandler callback) {
            // Builds one colon-joined list: [GET_ACCOUNTS] becomes
            // "android.permission.GET_ACCOUNTS", two entries become two prefixed names separated
            // by ":", and an empty array sends an empty string.
            string[] ps = new String[permissions.Length];

            for (int i = 0; i < permissions.Length; i++){
                ps[i] = PERMISSION_PREFIX + permissions[i].ToString();
            }

            ppFacade.Call("grantPermissions", new object[]{registerCallback(callback), string.Join(":", ps)});
        }

        private static bool hasPermission(Constants.Android.Permission permission) {
            // String concatenation turns the enum value into its name after the prefix.
            return ppFacade.Call<bool>("hasPermission", new object[]{PERMISSION_PREFIX + permission});
        }

        /// <summary>
        /// Makes one Java call per entry and keeps the input order; an empty input or one where
        /// every permission is granted yields an empty array.
        /// </summary>
        private static Constants.Android.Permission[] hasPermissions(Constants.Android.Permission[] permissions) {
            List<Constants.Android.Permission> requiredPermissions = new List<Constants.Android.Permission>();

            for (int i = 0; i < permissions.Length; ++i) {
                if(!hasPermission(permissions[i])) {
                    requiredPermissions.Add(permissions[i]);
                }
            }

            return requiredPermissions.ToArray();
        }

        private static void registerChannelUri(PPEventHandler callback) {
            // Answers success synchronously with {"response_code":0} without calling Java; a null
            // callback throws NullReferenceException here, whereas the Java-backed calls only
            // store it.
            callback.Success(RESPONSE_SUCCESS);
        }

        private static void checkPayLimit(string productId, bool firstPurchase, PPEventHandler callback) {
            // Gives the same immediate success reply as registerChannelUri, and its other
            // arguments are not used.
            callback.Success(RESPONSE_SUCCESS);
        }

        private static void verifyReceipt(string receipt, PPEventHandler callback) {
            // Gives the same immediate success reply, without sending the receipt anywhere.
            callback.Success(RESPONSE_SUCCESS);
        }

        private static void getProductReceipt(string productId, PPEventHandler callback) {
            callback.Success(RESPONSE_SUCCESS);
        }


        private static void continueUnfinishedPurchases(Action<int, string, string, string> callback) {
        }

        private static void openWebView(string url, string layout, string reload, PPEventHandler callback) {
        }

        private static void copyClipboard(string copydata) {
        }

        private static void openMarketStore(string url, string referrer) {
        }

        private static void setStoreSimulator(string configUrl, Action<Exception> callback) {
            // Invokes the callback at once with a null exception; a null callback throws.
            callback(null);
        }
    }
}
