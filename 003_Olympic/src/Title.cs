/*
 * Drives the title scene: it sets up localization and the managers, then runs a queue of startup
 * steps that ends in login and a switch to the main menu scene. Awake fills in placeholder packet
 * and table data, clears the friend list and picks the language. Start opens the title popup, and
 * when that popup completes, InitStateFunction fills m_qStates and starts the chain with NextState
 * once CheckOnline answers. Each step does its work and then moves on by calling NextState through
 * DelayCall. The last queued step leaves the flow to the popup's buttons, the login callbacks and
 * the profile edit popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class Title : MonoBehaviourObject
{
    public BGAPlayer bgaPlayer;
    private UIPopupPanelTitle m_uiPopupPanel;
    private StateInfo m_currentStateInfo;
    /// <summary>
    /// Steps run in the order they are enqueued, because NextState always dequeues the front.
    /// </summary>
    private Queue<StateInfo> m_qStates = new Queue<StateInfo>();

    void Awake()
    {
        UILabel._isRuntime = true;

        // In the editor only, the Localization prefab is loaded from Resources and parented under
        // _parent when the scene has no LanguageSource.
        if (Application.isEditor)
        {
            var localization = FindObjectOfType<I2.Loc.LanguageSource>();

            if (null == localization)
            {
                var perfab = Resources.Load("Language/Prefabs/Localization") as GameObject;
                var go = Utility.CreateObject(perfab, null);
                go.name = perfab.name;
                go.transform.parent = _parent;
            }
        }

        TimeHelper.Reset();

        // 패킷 && Table 가짜 초기화
        PacketManager.Instance.FakeInitialize();
        TableManager.Instance.FakeInitialize();
        NetworkTimeout.Instance.FakeInitialize();

        // FriendList 모두 제거
        FriendManager.Instance.ClearAll();

        // On first launch the language comes from the country row for the account region, or from
        // the "US" row when the region has none. Writing the "Language" key means later launches
        // take the else branch and use the saved OptionManager index.
        if (false == PlayerPrefs.HasKey("Language"))
        {
            string region = AccountManager.Instance.GetRegion();
            BaseCommon.BaseCountry_Code databaseCountry = TableManager.Instance.Country.GetCode2(region);
            if (databaseCountry == null)
            {
                databaseCountry = TableManager.Instance.Country.GetCode2("US");
            }
            OptionManager.Instance.SetLanguageIndex(databaseCountry.OfficialLanguage);
            OptionManager.Instance.Save();

            // The language index is cast to LanguageType, and the enum member name is used as the
            // I2 language name.
            I2.Loc.LocalizationManager.CurrentLanguage = ((CommonDefine.LanguageType)databaseCountry.OfficialLanguage).ToString();
            PlayerPrefs.SetInt("Language", databaseCountry.OfficialLanguage);
        }
        else
        {
            I2.Loc.LocalizationManager.CurrentLanguage = ((CommonDefine.LanguageType)OptionManager.Instance.LanguageIndex).ToString();
        }
    }

    void Start()
    {
        TestAccount.Instance.Init();

        // The state chain starts only from onCompleteEvent, so no step runs before the title popup
        // finishes.
        m_uiPopupPanel = UIPopupPanelManager.PlayPopup<UIPopupPanelTitle>(PopupAttribute.None);
        m_uiPopupPanel.onCompleteEvent = InitStateFunction;

        bgaPlayer.enabled = true;
    }

    void Update()
    {
        // Both null checks are needed: there is no state before the chain starts or after the
        // queue drains, and every queued step passes a null update function.
        if (null != m_currentStateInfo && null != m_currentStateInfo.updateFunction)
        {
            m_currentStateInfo.updateFunction();
        }
    }

    private delegate void StateFunction();
    /// <summary>
    /// startFunction runs once when the state is dequeued, and updateFunction runs each frame while
    /// it is current. stateText is only stored.
    /// </summary>
    private class StateInfo
    {
        public StateFunction startFunction;
        public StateFunction updateFunction;
        public string stateText;

        public StateInfo(StateFunction _startFunction, StateFunction _updateFunction, string _stateText)
        {
            startFunction = _startFunction;
            updateFunction = _updateFunction;
            stateText = _stateText;
        }
    }

    private void InitStateFunction()
    {
        // Clearing stops the steps from piling up if this runs again.
        m_qStates.Clear();

        m_qStates.Enqueue(new StateInfo(Step00_InitData, null, "Step00_InitData"));
        // In offline mode the queue holds only Step00 and Step06, 2 steps. Online it holds 6.
        if (false == AccountManager.Instance.IsOfflineMode)
        {
            m_qStates.Enqueue(new StateInfo(Step02_LoginInit, null, "Step02_LoginInit"));
            m_qStates.Enqueue(new StateInfo(Step03_PlatformLogin, null, "Step03_PlatformLogin"));
            m_qStates.Enqueue(new StateInfo(Step04_BribevelInit, null, "Step04_BribevelInit"));
            m_qStates.Enqueue(new StateInfo(Step05_BribevelPromotionBanner, null, "Step05_BribevelPromotionBanner"));
        }

        m_qStates.Enqueue(new StateInfo(Step06_LoginGuest_Facebook, null, "Step06_LoginGuest_Facebook"));

        // The total is the queue length. NextState reports what remains after each dequeue, so
        // online play shows 5, 4, and so on down to 0.
        m_uiPopupPanel.SetProgress(m_qStates.Count);

        WebClientManager.Instance.CheckOnline(NextState);
    }

    private void NextState()
    {
        // An empty queue clears the current state so Update stops. Step06 never calls NextState,
        // so the flow goes on through the button callbacks instead.
        if (0 == m_qStates.Count)
        {
            m_currentStateInfo = null;
            return;
        }

        m_currentStateInfo = m_qStates.Dequeue();
        m_uiPopupPanel.SetProgressValue(m_qStates.Count);

        // Each start function must reach NextState in the end, or the chain stalls on that step.
        m_currentStateInfo.startFunction();
    }

    private void Step00_InitData()
    {
        AccountManager.Instance.Clear();
        AccountManager.Instance.LoadAccountInfo();

        DelayCall(NextState);
    }

    private void Step01_CheckedPermissions()
    {
        // When permissions are missing it requests them. The callback opens the settings prompt if
        // there is an error string, and advances otherwise.
        if (AccountManager.Instance.OnCheckedPermissions() == false)
        {
            System.Action<string> callback = (error) =>
            {
                if (string.IsNullOrEmpty(error) == false)
                {
                    DelayCall(GotoSettings);
                }
                else
                {
                    DelayCall(NextState);
                }
            };
            // The callback is set on AccountManager before the request so the response can reach
            // it.
            AccountManager.Instance.onResponseCallback = callback;
            AccountManager.Instance.OnRequestPermissions();
        }
        else
        {
            DelayCall(NextState);
        }
    }

    private void Step02_LoginInit()
    {
        FacebookManager.Instance.CallFBInit();

        // This waits a fixed 1 second after the Facebook init instead of waiting for a completion
        // callback.
        DelayCall(NextState, 1f);
    }

    private void Step03_PlatformLogin()
    {
        // The error is ignored, so a failed or a successful platform login both advance. Platforms
        // with no login manager call the callback at once.
        System.Action<string> callback = (error) =>
        {
            DelayCall(NextState);
        };

        switch (CommonDefine.GetPlatform())
        {
            case Olympic.Common.eStore.Android: GooglePlayGameServiceManager.Instance.Login(callback); break;
            case Olympic.Common.eStore.IOS: iOSGameCenterManager.Instance.Login(callback); break;
            default: callback(string.Empty); break;
        }
    }

    private void Step04_BribevelInit()
    {
        // The GooglePlay store skips SelleDor here and in the banner step.
        if (CommonDefine.GetPlatform() != Olympic.Common.eStore.GooglePlay)
        {
            SelleDorClientManager.Instance.Init();
        }

        // The 1 second delay applies on every platform, including GooglePlay.
        DelayCall(NextState, 1f);
    }

    private void Step05_BribevelPromotionBanner()
    {
        if (CommonDefine.GetPlatform() != Olympic.Common.eStore.GooglePlay)
        {
            System.Action<string> callback = (notify) =>
            {
                // When response_code is 0 and value.view_kind is 2, the app quits after 1 second
                // and never advances. Any other code or kind moves on.
                var message = MiniJSON.Json.Deserialize(notify) as Dictionary<string, object>;
                int response_code = System.Convert.ToInt32(message["response_code"]);

                if (response_code == 0)
                {
                    var value = (Dictionary<string, object>)message["value"];
                    int view_kind = System.Convert.ToInt32(value["view_kind"]);

                    if (view_kind == 2)
                    {
                        // 강제
                        DelayCall(Application.Quit, 1f);
                        return;
                    }
                }

                DelayCall(NextState);
            };
            SelleDorClientManager.Instance.ResponseCallbackDelegate = callback;
            SelleDorClientManager.Instance.RequestPromotionBanner();
        }
        else
        {
            DelayCall(NextState);
        }
    }

    private void Step06_LoginGuest_Facebook()
    {
        // This is the last queued step. It only shows the buttons and wires their handlers, so
        // progress waits for the user to press one.
        m_uiPopupPanel.ShowButton(true);

        // Offline, both buttons go straight to the main menu and skip login.
        if (AccountManager.Instance.IsOfflineMode)
        {
            m_uiPopupPanel.onGuestLogin = Final_MainMenu;
            m_uiPopupPanel.onSNSLogin = Final_MainMenu;
        }
        else
        {
            m_uiPopupPanel.onGuestLogin = Step05_LoginGuest;
            m_uiPopupPanel.onSNSLogin = Step05_LoginSNS;

            // With a saved access token, the guest button does an automatic SNS login instead.
            if (AccountManager.Instance.HasAccessToken)
            {
                m_uiPopupPanel.onGuestLogin = Step05_AutoLoginSNS;
            }
        }
    }

    private void Step06_LoginGuest_LINE()
    {
        // When the platform is SNS, the buttons are hidden and closing the popup starts the auto
        // login. Offline, closing it opens the main menu.
        m_uiPopupPanel.ShowButton(AccountManager.Instance.IsPlatformSNS == false);

        if (AccountManager.Instance.IsOfflineMode)
        {
            m_uiPopupPanel.onCloseEvent = Final_MainMenu;
            m_uiPopupPanel.Out();
        }
        else
        {
            if (AccountManager.Instance.IsPlatformSNS)
            {
                m_uiPopupPanel.onCloseEvent = Step05_AutoLoginSNS;
                m_uiPopupPanel.Out();
            }
            else
            {
                m_uiPopupPanel.onGuestLogin = Step05_LoginGuest;
                m_uiPopupPanel.onSNSLogin = Step05_LoginSNS;

                if (AccountManager.Instance.HasAccessToken)
                {
                    m_uiPopupPanel.onGuestLogin = Step05_AutoLoginSNS;
                }
            }
        }
    }

    /// <summary>
    /// Each login variant passes Step06_ProfileEdit as its completion callback.
    /// </summary>
    private void Step05_LoginGuest()
    {
        LoginManager.Instance.LoginGuest(Step06_ProfileEdit);
    }

    private void Step05_LoginSNS()
    {
        LoginManager.Instance.LoginFacebook(Step06_ProfileEdit);
    }

    private void Step05_AutoLoginSNS()
    {
        LoginManager.Instance.AutoLoginFacebook(Step06_ProfileEdit);
    }

    private void Step06_ProfileEdit()
    {
        // A newbie gets the profile edit popup, and closing it opens the main menu. Everyone else
        // goes to the main menu after 0.25 seconds.
        if (AccountManager.Instance.IsNewbie)
        {
            var popup = UIPopupPanelManager.PlayPopup<UIPopupPanelProfileEdit>(PopupAttribute.None);
            popup.onCloseEvent = Final_MainMenu;
            popup.Play(null, AccountManager.Instance.IsNewbie);
        }
        else
        {
            DelayCall(Final_MainMenu, 0.25f);
        }
    }

    private void Final_MainMenu()
    {
        SceneManager.Instance.ChangeSceneAsync(SceneManager.Scene.MainMenu);
    }

    private void GotoSettings()
    {
        // Both branches advance to the next step.
        System.Action<string> callback = (error) =>
        {
            if (string.IsNullOrEmpty(error))
            {
                DelayCall(NextState);
            }
            else
            {
                // error
                DelayCall(NextState);
            }
        };
        AccountManager.Instance.onResponseCallback = callback;
        // The popup is given AccountManager.GoToSettings and NextState as its two actions.
        MessageBoxManager.Instance.PlaySettingsPopupI2("Warning_Permissions_FB", AccountManager.Instance.GoToSettings, NextState);
    }

    private void DelayCall(System.Action function, float delayTime = 0f)
    {
        // A null function is ignored. Otherwise the call runs as a coroutine on this component, so
        // it stops if the component is destroyed.
        if (null != function)
        {
            StartCoroutine(IngameUtility.DelayCall(function, delayTime));
        }
    }

    public static bool isShowAgreement = false;
}
