/*
 * Runs login as an ordered chain of steps. Each public entry point clears the shared m_sInfo list,
 * adds step methods for a guest, Facebook or automatic login, and starts the chain with a
 * zero-delay call to m_sInfo.Next. It also shows a loading indicator for up to
 * CommonDefine.oneHour. Each step sends one request to Facebook, the publisher client
 * (SelleDorClientManager) or the game server (PacketManager), sets that manager's single callback
 * field, and schedules m_sInfo.Next on success; most failures open a retry popup that reruns the
 * same step. A publisher SNS login that reports an account switch takes the Step01 to Final
 * detour, which rejoins the chain.
 */
using UnityEngine;
using System.Collections.Generic;

using Olympic.Common;
using GarmeLia.Common;


public class LoginManager : MonoBehaviour
{
    private static LoginManager m_instance = null;
    /// <summary>
    /// Looks for a LoginManager already in the scene first. Only if none exists does it create a
    /// GameObject named LoginManager and mark it DontDestroyOnLoad; an instance found in the scene
    /// is returned as it is.
    /// </summary>
    public static LoginManager Instance
    {
        get
        {
            if (null == m_instance)
            {
                m_instance = FindObjectOfType(typeof(LoginManager)) as LoginManager;
                if (null == m_instance)
                {
                    GameObject container = new GameObject();
                    m_instance = container.AddComponent<LoginManager>();
                    container.name = "LoginManager";

                    DontDestroyOnLoad(container);
                }
            }

            return m_instance;
        }
    }

    /// <summary>
    /// Single step list shared by all three login entry points. Each entry point clears it before
    /// adding steps, so a new login replaces the chain built by the previous one.
    /// </summary>
    StateInformation m_sInfo = new StateInformation();

    /// <summary>
    /// Reset to false at the start of BribevelPublishPolicy and set true only when its publisher
    /// request succeeds. ServerPublishPolicy reads it to decide whether to send push settings to
    /// the game server.
    /// </summary>
    private bool isShowBribevelPublishPolicy;

    /// <summary>
    /// Uses the type name as the key, matching NetworkLoading.Play in the entry points. It serves
    /// as the chain's onFinishState and is also called on the cancel and abort paths.
    /// </summary>
    void StopNetwokLoading()
    {
        NetworkLoading.Stop(GetType().Name);
    }

    /// <summary>
    /// Six steps: publisher policy, publisher guest login, game server login, server push policy,
    /// web notice and shop polling. The caller's response is attached to the last step,
    /// BribevelShopPolling.
    /// </summary>
    public void LoginGuest(System.Action response)
    {
        m_sInfo.Clear();

        m_sInfo.Add(BribevelPublishPolicy, null , "[Guest] BribevelPublishPolicy");
        m_sInfo.Add(BribevelGuestLogin, null           , "[Guest] BribevelLogin");
        m_sInfo.Add(ServerLogin, null               , "[Guest] ServerLogin");
        m_sInfo.Add(ServerPublishPolicy, null       , "[Guest] ServerPublishPolicy");
        m_sInfo.Add(WebviewNotify, null             , "[Guest] WebviewNotify");
        m_sInfo.Add(BribevelShopPolling, response      , "[Guest] BribevelShopPolling");
        m_sInfo.onFinishState = StopNetwokLoading;
        
        // Starts the first step through the same DelayCall path that each step uses to advance.
        DelayCall(m_sInfo.Next, 0f);

        NetworkLoading.Play(GetType().Name, CommonDefine.oneHour);
    }

    /// <summary>
    /// Facebook login and the local user fetch run before the publisher SNS login. The response is
    /// attached to FBRefresh, added after shop polling.
    /// </summary>
    public void LoginFacebook(System.Action response)
    {
        m_sInfo.Clear();

        m_sInfo.Add(FBLogin, null, "[FB] FBLogin");
        m_sInfo.Add(FBLocalUser, null, "[FB] FBlocalUser");
        m_sInfo.Add(BribevelPublishPolicy, null , "[FB] BribevelPublishPolicy");
        m_sInfo.Add(BribevelSNSLogin, null             , "[FB] BribevelSNSLogin");
        m_sInfo.Add(ServerLogin, null               , "[FB] ServerLogin");    
        m_sInfo.Add(ServerPublishPolicy, null       , "[FB] ServerPublishPolicy");
        m_sInfo.Add(WebviewNotify, null             , "[FB] WebviewNotify");
        m_sInfo.Add(BribevelShopPolling, null          , "[FB] BribevelShopPolling");      
        m_sInfo.Add(FBRefresh, response             , "[FB] FBRefresh");
        m_sInfo.onFinishState = StopNetwokLoading;
        
        DelayCall(m_sInfo.Next, 0f);

        NetworkLoading.Play(GetType().Name, CommonDefine.oneHour);
    }

    /// <summary>
    /// Both branches use BribevelAutoLogin instead of a fresh publisher login. Only the SNS branch
    /// adds the Facebook steps, and it adds FBLogin only when the account is not already logged in.
    /// </summary>
    public void AutoLoginFacebook(System.Action response)
    {
        m_sInfo.Clear();
	
        if(AccountManager.Instance.IsPlatformSNS)
        {
            if (!AccountManager.Instance.IsLoggedIn)
            {
                m_sInfo.Add(FBLogin, null, "[Auto] FBLogin" );
            }

            m_sInfo.Add(FBLocalUser, null, "[Auto] FBlocalUser" );
            m_sInfo.Add(BribevelPublishPolicy, null , "[Auto] BribevelPublishPolicy");
            m_sInfo.Add(BribevelAutoLogin, null            , "[Auto] BribevelAutoLogin");
            m_sInfo.Add(ServerLogin, null               , "[Auto] ServerLogin");            
            m_sInfo.Add(ServerPublishPolicy, null       , "[Auto] ServerPublishPolicy");
            m_sInfo.Add(WebviewNotify, null             , "[Auto] WebviewNotify");
            m_sInfo.Add(BribevelShopPolling, null          , "[Auto] BribevelShopPolling");        
            m_sInfo.Add(FBRefresh, response             , "[Auto] FBRefresh");            
        }
        else
        {
            // The non-SNS branch matches the guest chain with auto login, so the response goes on
            // BribevelShopPolling.
            m_sInfo.Add(BribevelPublishPolicy, null , "[Auto] BribevelPublishPolicy");
            m_sInfo.Add(BribevelAutoLogin, null            , "[Auto] BribevelAutoLogin");
            m_sInfo.Add(ServerLogin, null               , "[Auto] ServerLogin");            
            m_sInfo.Add(ServerPublishPolicy, null       , "[Auto] ServerPublishPolicy");
            m_sInfo.Add(WebviewNotify, null             , "[Auto] WebviewNotify");
            m_sInfo.Add(BribevelShopPolling, response      , "[Auto] BribevelShopPolling");              

        }
        m_sInfo.onFinishState = StopNetwokLoading;
        
        DelayCall(m_sInfo.Next, 0f);
        NetworkLoading.Play(GetType().Name, CommonDefine.oneHour);
    }
    
    /// <summary>
    /// Installs four handlers on FacebookManager and then starts the login. Every handler calls
    /// onClear, so whichever fires first removes all four and a later Facebook event cannot
    /// re-enter this step. Only loginComplete advances the chain.
    /// </summary>
    private void FBLogin()
    {
        System.Action onClear = () =>
        {
            FacebookManager.Instance.authorized = null;
            FacebookManager.Instance.loginComplete = null;
            FacebookManager.Instance.loginCancel = null;
            FacebookManager.Instance.loginError = null;
        };

        FacebookManager.Instance.authorized = (bool isAuthorized) =>
        {
            onClear();
        };
        FacebookManager.Instance.loginComplete = () => 
        {
            DelayCall(m_sInfo.Next, 0f);
            onClear();
        };
        FacebookManager.Instance.loginCancel = () =>
        {
            StopNetwokLoading();
            // GoTitle runs only when the current scene is already Title; in any other scene a
            // cancel just stops the loading indicator.
            if (SceneManager.Instance.CurrentScene == SceneManager.Scene.Title)
            {
                SceneManager.Instance.GoTitle();
            }
            onClear();
        };
        FacebookManager.Instance.loginError = (string status, string message) => 
        {
            // The retry popup reruns FBLogin, which installs a fresh set of handlers.
            MessageBoxManager.Instance.PlayRetryPopup(FBLogin, SceneManager.Instance.OfflineMode);
            onClear();
        };

        FacebookManager.Instance.CallFBLogin();
    }

    /// <summary>
    /// The chain advances only on friendsComplete, which follows the invitable-friends request made
    /// in localUserComplete. localUserComplete does not call onClear itself, so the handlers stay
    /// set until friendsComplete or logoutComplete fires.
    /// </summary>
    private void FBLocalUser()
    {
        System.Action onClear = () =>
        {
            FacebookManager.Instance.friendsComplete = null;
            FacebookManager.Instance.localUserComplete = null;
            FacebookManager.Instance.localUserError = null;
            FacebookManager.Instance.logoutComplete = null;
        };

        FacebookManager.Instance.friendsComplete = () =>
        {
            DelayCall(m_sInfo.Next, 0f);
            onClear();
        };
        FacebookManager.Instance.localUserComplete = () =>
        {
            FacebookManager.Instance.GetInvitableFBFriends();

            // Achievements are set only on a store platform, with 100 passed to Google Play and 1
            // to Game Center.
            if (CommonDefine.GetPlatform() != Olympic.Common.eStore.None)
            {
                GooglePlayGameServiceManager.Instance.SetAchievement(CommonDefine.AchievementType.FacebookLogin, 100);
                iOSGameCenterManager.Instance.SetAchievement(CommonDefine.AchievementType.FacebookLogin, 1);
            }
        };
        FacebookManager.Instance.localUserError = (string status, string message) => 
        {
            // A local user error first logs out; the retry popup appears only when logoutComplete
            // fires.
            FacebookManager.Instance.CallFBLogout();
        };
        FacebookManager.Instance.logoutComplete = () =>
        {
            MessageBoxManager.Instance.PlayRetryPopup(FBLocalUser, SceneManager.Instance.OfflineMode);
            onClear();
        };

        FacebookManager.Instance.CallFBlocaluser();
    }
    
    /// <summary>
    /// On a platform other than eStore.None it registers onSuccess as the publisher response
    /// callback and sends a guest login. On eStore.None no request is sent and onSuccess runs at
    /// once with an empty string.
    /// </summary>
    private void BribevelGuestLogin()
    {        
        System.Action<string> onSuccess = (string notify) =>
        {            
            if ( SelleDorClientManager.Instance.ResponseCallbackFailed )
            {
                // A failed response is read as a JSON object whose "value" holds "result_code".
                // These redirects run outside m_sInfo: for example, code 140 runs
                // BribevelAutoLogin, and when that succeeds it schedules m_sInfo.Next, which moves
                // past the guest login step to ServerLogin.
                Dictionary<string, object> msg = MiniJSON.Json.Deserialize( notify ) as Dictionary<string, object>;
                Dictionary<string, object> result = (Dictionary<string, object>)msg["value"];
                int error_code = System.Convert.ToInt32(result["result_code"]);

                switch ( error_code )
                {
                case 140: // 토큰만료 - 오토로그인 시작
                    DelayCall( BribevelAutoLogin, 0f ); break;
                case 110: // 서버대기 - 게스트 Login 다시
                    DelayCall( BribevelGuestLogin, 0f ); break;
                default:
                    MessageBoxManager.Instance.PlayRetryPopup(BribevelGuestLogin, SceneManager.Instance.OfflineMode); break;
                }
            }
            else
                DelayCall( m_sInfo.Next, 0f );
        };

        if ( CommonDefine.GetPlatform() != Olympic.Common.eStore.None )
        {
            // 게스트 로그인
            SelleDorClientManager.Instance.ResponseCallbackDelegate = onSuccess;
            SelleDorClientManager.Instance.RequestPPLoginGuest();
        }
        else
            onSuccess( string.Empty );
    }

    /// <summary>
    /// Unlike the other publisher logins, this failure path checks IsAccountSwitch before offering
    /// a retry. If it is set, the account switch steps run and Final_FBAccountSwitch resumes the
    /// chain instead of this callback.
    /// </summary>
    private void BribevelSNSLogin()
    {        
        System.Action<string> onSuccess = (string notify) =>
        {
            if ( SelleDorClientManager.Instance.ResponseCallbackFailed )
            {
                if (SelleDorClientManager.Instance.IsAccountSwitch)
                {
                    Step01_AccountLoad();
                }
                else
                {
                    MessageBoxManager.Instance.PlayRetryPopup(BribevelSNSLogin, SceneManager.Instance.OfflineMode); 
                }
            }
            else
            {
                DelayCall(m_sInfo.Next, 0f);
            }
        };
        
        if ( CommonDefine.GetPlatform() != Olympic.Common.eStore.None )
        {
            // SNS Login
            SelleDorClientManager.Instance.ResponseCallbackDelegate = onSuccess;
            SelleDorClientManager.Instance.RequestPPLoginSNSprividerFB();
        }
        else
            onSuccess( string.Empty );
    }

    /// <summary>
    /// Success and failure are handled like the guest login, but the failure redirect depends on
    /// the account type.
    /// </summary>
    private void BribevelAutoLogin() // 오토 로그인
    {        
        System.Action<string> onSuccess = (string notify) =>
        {            
            if ( SelleDorClientManager.Instance.ResponseCallbackFailed )
            {
                Dictionary<string, object> msg = MiniJSON.Json.Deserialize( notify ) as Dictionary<string, object>;
                Dictionary<string, object> result = (Dictionary<string, object>)msg["value"];
                int error_code = System.Convert.ToInt32(result["result_code"]);

                switch ( error_code )
                {
                case 140: // 토큰만료 - 오토로그인 시작
                    DelayCall( BribevelAutoLogin, 0f ); break;
                case 110: // 서버대기 - 게스트 Login 다시
                    // For code 110, SNS accounts fall back to BribevelSNSLogin and all other
                    // accounts fall back to BribevelGuestLogin.
                    if (AccountManager.Instance.IsPlatformSNS)
                    {
                        DelayCall( BribevelSNSLogin, 0f );    
                    }
                    else
                    {
                        DelayCall( BribevelGuestLogin, 0f );
                    }
                    break;
                default:
                    MessageBoxManager.Instance.PlayRetryPopup(BribevelAutoLogin, SceneManager.Instance.OfflineMode); break;
                }
            }
            else
                DelayCall( m_sInfo.Next, 0f );
        };
        
        if ( CommonDefine.GetPlatform() != Olympic.Common.eStore.None )
        {
            SelleDorClientManager.Instance.ResponseCallbackDelegate = onSuccess;
            SelleDorClientManager.Instance.RequestAutoPPLoginSNS();
        }
        else
            onSuccess( string.Empty );
    }

    public void ServerLogin()
    {
        // In the editor the access token comes from PlayerPrefs rather than from the publisher
        // login steps.
        if(UnityEngine.Application.isEditor)
        {
            AccountManager.Instance.AccessToken = PlayerPrefs.GetString("KeyStoredAccessToken");
        }

        System.Action<BaseNotify> onSuccess = (BaseNotify _notify) =>
        {
            if (_notify.Result == false) // 서버 로그인 에러
            {
                MessageBoxManager.Instance.PlayRetryPopup(ServerLogin, SceneManager.Instance.OfflineMode);
            }
            else
            {
                // Any notify with Result true is cast to SynchronizationNotify.
                Olympic.Common.SynchronizationNotify notify = (Olympic.Common.SynchronizationNotify)_notify;

                // On a low client version the chain waits for the popup. The "no" action opens the
                // review URL when it is non-empty and returns to the title without advancing. The
                // "yes" action stores IsNewbie and continues like the normal branch.
                if (notify.IsLowVersion)
                {
                    System.Action no = () => // 리뷰서버로
                    {
                        if (!string.IsNullOrEmpty(notify.ClientReviewUrl))
                        {
                            UnityEngine.Application.OpenURL(notify.ClientReviewUrl);
                        }
                        SceneManager.Instance.GoTitle();
                    };
                    System.Action yes = () => 
                    {
                        AccountManager.Instance.IsNewbie = notify.IsNewbie;
                        AccountManager.Instance.SaveAccountInfo();
                        DelayCall(m_sInfo.Next, 0f);
                    };
                    MessageBoxManager.Instance.PlayUpdatePopupI2("Msg_ClientVersionLow", no, yes);
                }
                else
                {
                    AccountManager.Instance.IsNewbie = notify.IsNewbie;
                    AccountManager.Instance.SaveAccountInfo();
                    DelayCall(m_sInfo.Next, 0f);
                }

                // Runs as soon as the popup is shown or the next step is scheduled, not after the
                // user answers the version popup.
                if ( FacebookManager.Instance.IsLoggedIn )
                {
                    AccountManager.Instance.SaveFacebookLogin();
                }
            }

        };

        PacketManager.Instance.ResponseCallback = onSuccess;
        PacketManager.Instance.Login();
    }

    /// <summary>
    /// Skipped in the editor or once CheckedPublish is set. Otherwise a failed publisher check logs
    /// out of Facebook and returns to the title, leaving the chain unfinished. A success copies the
    /// two advertising terms into the push options and saves them.
    /// </summary>
    void BribevelPublishPolicy()
    {        
        isShowBribevelPublishPolicy = false;

        // 퍼블리싱팝업 확인
        if (UnityEngine.Application.isEditor || AccountManager.Instance.CheckedPublish) // 최초 로그인이 아닐때도 불려집니다.
        {
            DelayCall(m_sInfo.Next, 0f);
        }
        else
        {
            System.Action<string> onSuccess = (string notify) =>
            {                
                if ( SelleDorClientManager.Instance.ResponseCallbackFailed )
                {
                    FacebookManager.Instance.CallFBLogout();
                    SceneManager.Instance.GoTitle();
                }
                else
                {                    
                    OptionManager.Instance.SetPush(SelleDorClientManager.Instance.IsAdvertiseTerm);
                    OptionManager.Instance.SetNightPush(SelleDorClientManager.Instance.IsAdvertiseNightTerm);
                    OptionManager.Instance.Save();
                    
                    AccountManager.Instance.SaveAccountInfo();
    
                    isShowBribevelPublishPolicy = true;
                    DelayCall(m_sInfo.Next, 0f);
                }
            };
            
            // 항상 팝업 보이기
            SelleDorClientManager.Instance.ResponseCallbackDelegate = onSuccess;
            SelleDorClientManager.Instance.RequestCheckPublishPolicy();
        }
    }

    /// <summary>
    /// Sends the advertising choices only when the previous step ran the policy check in this
    /// chain. The response callback advances without looking at the response's result.
    /// </summary>
    void ServerPublishPolicy()
    {
        if (UnityEngine.Application.isEditor || !isShowBribevelPublishPolicy)
        {
            DelayCall(m_sInfo.Next, 0f);
        }
        else
        {
            System.Action<BaseNotify> onSuccess = (BaseNotify _notify) =>
            {
                DelayCall(m_sInfo.Next, 0f);                
            };

            bool isAdv = SelleDorClientManager.Instance.IsAdvertiseTerm;
            bool isAdvNight = SelleDorClientManager.Instance.IsAdvertiseNightTerm;
            PacketManager.Instance.ResponseCallback = onSuccess;
            PacketManager.Instance.RequestPushOnOff(isAdv, isAdvNight);
        }
    }

    /// <summary>
    /// Saves account info and advances whatever the response result. Up to 50 app-installed friend
    /// ids are sent; an empty friend list sends an empty list.
    /// </summary>
    void FBRefresh()
    {
        System.Action<BaseNotify> onSuccess = (BaseNotify notify) =>
        {
            AccountManager.Instance.SaveAccountInfo();
            DelayCall(m_sInfo.Next, 0f);
        };
        
        // 최신갱신.
        List<string> userIds = new List<string>();
        if (FacebookManager.Instance.m_listAppInstalledFriendList.Count > 0)
        {
            foreach(FBFriend friend in FacebookManager.Instance.m_listAppInstalledFriendList)
            {
                userIds.Add(friend.userid);
                
                // The loop breaks after the 50th id, so a list of 120 friends sends only the first
                // 50 in list order.
                if(userIds.Count >= 50)
                {
                    break;
                }
            }
        }
        
        PacketManager.Instance.ResponseCallback = onSuccess;
        PacketManager.Instance.RequestSNSRefresh(ref userIds);
    }
    
    /// <summary>
    /// Clears the notice URL queue on every run. It skips the request for IsPlayGametitle or a
    /// review server. Otherwise, after the response it queues one event page URL built from the
    /// access token and OptionManager.LanguageIndex.
    /// </summary>
    void WebviewNotify()
    {
        // 웹뷰 정보 request
        AccountManager.Instance.QueueWebNoticeURL.Clear();

        if (AccountManager.Instance.IsPlayGametitle || AccountManager.Instance.IsReviewServer)
        {
            DelayCall(m_sInfo.Next, 0f);
        }
        else
        {
            System.Action<BaseNotify> onSuccess = (BaseNotify notify) =>
            {
                string webViewUrl = string.Format("{0}{1}&locale={2}", "https://mobile-events.example/:rio_Event/index?access_token=", AccountManager.Instance.AccessToken, OptionManager.Instance.LanguageIndex.ToString());
                AccountManager.Instance.QueueWebNoticeURL.Enqueue(webViewUrl);

                DelayCall(m_sInfo.Next, 0f);
            };

            PacketManager.Instance.ResponseCallback = onSuccess;
            PacketManager.Instance.RequestWebview();
        }
    }

    /// <summary>
    /// Uses FinalShopPollingDelegate rather than ResponseCallbackDelegate. After polling finishes
    /// it initialises the sport ranking list before advancing; this step has no failure branch.
    /// </summary>
    void BribevelShopPolling()
    {
        System.Action onSuccess = () =>
        {
            SportRankingDataManager.Instance.InitList();
            DelayCall(m_sInfo.Next, 0f);
        };

        SelleDorClientManager.Instance.FinalShopPollingDelegate = onSuccess;
        SelleDorClientManager.Instance.RequestShopPolling();
    }

    #region 페이스북 계정전환 절차

    /// <summary>
    /// The switch continues only when the account change popup closes and its onCloseEvent runs
    /// Step02.
    /// </summary>
    void Step01_AccountLoad()
    {
        UIPopupPanelAccountChange panel = UIPopupPanelManager.PlayPopup<UIPopupPanelAccountChange>();

        panel.onCloseEvent = Step02_AccountSwitch;
    }

    /// <summary>
    /// In the editor no member choice is sent and the switch finishes at once. Step03 also reruns
    /// this step when the publisher reports failure.
    /// </summary>
    void Step02_AccountSwitch()
    {
        if (!UnityEngine.Application.isEditor)
        {
            System.Action<string> onSuccess = Step03_AccountSwitchResponseFromBribevel;

            SelleDorClientManager.Instance.ResponseCallbackDelegate = onSuccess; // 1. 계정 전환
            SelleDorClientManager.Instance.RequestLoginMemberChoice(SelleDorClientManager.Instance.tempMemberIDToSelect);
        }
        else
        {
            Final_FBAccountSwitch();
        }
    }

    void Step03_AccountSwitchResponseFromBribevel(string notify)
    {
        // The game server request is sent only when the publisher member choice succeeded.
        if (SelleDorClientManager.Instance.ResponseCallbackFailed)
        {
            // The retry reruns Step02, which sends the member choice again, rather than rerunning
            // this handler.
            MessageBoxManager.Instance.PlayRetryPopup(Step02_AccountSwitch, SceneManager.Instance.OfflineMode);
            return;
        }
        // The game server account change sends the SNS and guest member ids as strings, together
        // with the account picked in the popup.
        PacketManager.Instance.ResponseCallback = Step04_AccountSwitchResponseFromGameServer; // 3. 성공이면 게임서버 설정 세팅

        PacketManager.Instance.RequestAccountChange(SelleDorClientManager.Instance.tempSNSMemberID.ToString(), SelleDorClientManager.Instance.tempGuestMemberID.ToString(), UIPopupPanelAccountChange.SelectedAccount);

    }

    /// <summary>
    /// On success the stamina data is reset before the switch finishes. On failure the Facebook
    /// session and the stored account are cleared, the loading indicator stops and the game returns
    /// to the title, abandoning the chain.
    /// </summary>
    void Step04_AccountSwitchResponseFromGameServer(GarmeLia.Common.BaseNotify notify)
    {
        if (notify.Result)
        {
            AccountManager.Instance.StaminaData.Reset();
            Final_FBAccountSwitch();
        }
        else
        {
            FacebookManager.Instance.CallFBLogout();
            AccountManager.Instance.Clear();
            AccountManager.Instance.SaveAccountInfo();
            StopNetwokLoading();
            SceneManager.Instance.GoTitle();
        }
    }

    /// <summary>
    /// A guest account becomes an SNS account keyed by the Facebook user id and is saved. Then
    /// m_sInfo.Next resumes the chain after the SNS login step; in LoginFacebook's chain that step
    /// is ServerLogin.
    /// </summary>
    void Final_FBAccountSwitch()
    {
        if (!AccountManager.Instance.IsPlatformSNS)
        {
            AccountManager.Instance.m_PlatformID = FacebookManager.Instance.UserId;
            AccountManager.Instance.AccountPlatform = Olympic.Common.eAccount.SNS;
            AccountManager.Instance.Save();
        }
        
        // 로그인 계정갱신
        DelayCall(m_sInfo.Next, 0f);
    }
    
    #endregion

    /// <summary>
    /// Every step transition runs as a coroutine on this component through IngameUtility.DelayCall.
    /// Per Unity coroutine rules, the chain stops if this GameObject is disabled or destroyed.
    /// </summary>
    void DelayCall(System.Action function, float delayTime)
    {
        StartCoroutine(IngameUtility.DelayCall(function, delayTime));
    }
}
