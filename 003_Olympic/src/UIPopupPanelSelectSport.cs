/*
 * Runs the sport-selection menu. Awake wires every button to OnClick, and each OnIn shows the
 * player's medal totals and rank. When online, OnIn also queues three startup steps: notices, the
 * last ranking result and per-sport levels. Each step hands control back by scheduling NextState,
 * either directly or from a popup-close or network callback, so the next step starts only after
 * the current one finishes. Network requests share PacketManager.Instance.ResponseCallback, so
 * each sender assigns its handler just before sending.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using Olympic.Common;
using GarmeLia.Common;


public class UIPopupPanelSelectSport : UIPopupPanel
{
    public GameObject BtnMedalRanking;
    public GameObject BtnWorldRanking;
    public GameObject BtnCrossPromotion;
    public GameObject BtnOption;
    public GameObject BtnWebEvents;
    public GameObject BtnAchievement;
    public GameObject BtnAchievementIos;

    public GameObject BtnSkeet;
    public GameObject BtnSoccer;
    public GameObject BtnTableTennis;
    public GameObject BtnBasketball;
    public GameObject BtnTennis;
    public GameObject BtnArchery;

    public UILabel labelSkeet;
    public UILabel labelSoccer;
    public UILabel labelTableTennis;
    public UILabel labelBasketball;
    public UILabel labelTennis;
    public UILabel labelArchery;

    public GameObject objbadgeCrossPromotion;

    public GameObject objPlayerRank;

    public UILabel labelMedalGold;
    public UILabel labelMedalSilver;
    public UILabel labelMedalBronze;
    public UILabel labelRank;
    public UILabel labelSelestSPort;

    /// <summary>
    /// Raised with the chosen sport once play may begin: at once when offline, or after a
    /// successful game-start response when online.
    /// </summary>
    public Action<eSport> onClickEvent;
    /// <summary>
    /// Asks the host menu to switch panels; this class only ever requests the Ranking menu.
    /// </summary>
    public Action<Mainmenu.MenuType> onStartPanel;

    /// <summary>
    /// Keeps the chosen sport between SelectGame and the asynchronous OnGameStart callback.
    /// </summary>
    eSport m_selectSport;

    /// <summary>
    /// Pending startup steps, filled in OnIn and drained one at a time by NextState.
    /// </summary>
    Queue<Action> m_queuePopupList = new Queue<Action>();

    /// <summary>
    /// Every button shares one OnClick handler, which tells the buttons apart by comparing object
    /// references.
    /// </summary>
    void Awake()
    {
        UIEventListener.Get(BtnMedalRanking).onClick += OnClick;
        UIEventListener.Get(BtnWorldRanking).onClick += OnClick;
        UIEventListener.Get(BtnCrossPromotion).onClick += OnClick;
        UIEventListener.Get(BtnOption).onClick += OnClick;
        UIEventListener.Get(BtnWebEvents).onClick += OnClick;
        UIEventListener.Get(BtnAchievement).onClick += OnClick;
        UIEventListener.Get(BtnAchievementIos).onClick += OnClick;

        UIEventListener.Get(BtnSkeet).onClick += OnClick;
        UIEventListener.Get(BtnSoccer).onClick += OnClick;
        UIEventListener.Get(BtnTableTennis).onClick += OnClick;
        UIEventListener.Get(BtnBasketball).onClick += OnClick;
        UIEventListener.Get(BtnTennis).onClick += OnClick;
        UIEventListener.Get(BtnArchery).onClick += OnClick;

        // On Android only the Android achievement button shows, and on iOS only the iOS one; on
        // any other store both stay hidden.
        BtnAchievement.SetActive(CommonDefine.GetPlatform() == eStore.Android);
        BtnAchievementIos.SetActive(CommonDefine.GetPlatform() == eStore.IOS);

        m_queuePopupList.Clear();
    }

    /// <summary>
    /// isFirstCall is not used, so the three steps are queued on every OnIn. A repeat call before
    /// the queue empties adds them behind the steps still waiting.
    /// </summary>
    protected override void OnIn(bool isFirstCall)
    {
        SetMyMedalData();

        // 이벤트웹, 크로스 프로모션 버튼 조건 
        BtnWebEvents.SetActive(!AccountManager.Instance.IsReviewServer);
        BtnCrossPromotion.SetActive(!AccountManager.Instance.IsReviewServer);

        if (!AccountManager.Instance.IsOfflineMode)
        {
            //Step 01 공지사항
            //Step 02 랭킹 결과 출력
            //Step 03 게임별 레벨
            m_queuePopupList.Enqueue(Step01_ShowNoticeList);
            m_queuePopupList.Enqueue(Step02_RequestRankResult);
            m_queuePopupList.Enqueue(Step03_SportGameLevel);

            // The first step starts through the DelayCall coroutine rather than inside OnIn.
            DelayCall(NextState);
        }

        // The badge mirrors the pending-reward flag that ShowCrossPromotion clears.
        objbadgeCrossPromotion.SetActive(PluginAppsflyerManager.Instance.IsReward);
    }

    /// <summary>
    /// Runs exactly one queued step. With an empty queue it does nothing, which ends the chain
    /// after Step03.
    /// </summary>
    public void NextState()
    {
        if (m_queuePopupList.Count > 0)
        {
            Action action = m_queuePopupList.Dequeue();
            if (action != null)
            {
                action();
            }
        }
    }

    /// <summary>
    /// Shows one notice per popup and re-enters itself when that popup closes. With three queued
    /// URLs, three web views open in turn, and the fourth call finds the queue empty and moves on.
    /// </summary>
    void Step01_ShowNoticeList()
    {
        if (AccountManager.Instance.QueueWebNoticeURL.Count > 0)
        {
            string url = AccountManager.Instance.QueueWebNoticeURL.Dequeue();

            var panel = UIPopupPanelManager.PlayPopup<UIPopupPanelWebView>();
            panel.onCloseEvent = Step01_ShowNoticeList;
            panel.SetUrl(url);

            return;
        }
        else
        {
            DelayCall(NextState);
        }
    }

    /// <summary>
    /// Only fetches when the ranking-result flag is set. The flag is cleared before sending, so the
    /// result is requested once per time the flag is set.
    /// </summary>
    void Step02_RequestRankResult()
    {
        if (AccountManager.Instance.m_isRankingResult)
        {
            Action<BaseNotify> rankResultResponse = (BaseNotify notify) =>
            {
                NetworkLoading.Stop("RequestRankResult");

                // The popup appears only on success, but NextState is scheduled either way, so a
                // failed request does not stall the queue.
                if (notify.Result)
                {
                    // 랭크 결과 띄우기
                    UIPopupPanelManager.PlayPopup<UIPopupPanelLastRanking>(PopupAttribute.BackOut);
                }
                DelayCall(NextState);
            };

            AccountManager.Instance.m_isRankingResult = false;
            PacketManager.Instance.ResponseCallback = rankResultResponse;
            PacketManager.Instance.RequestRankResult();
            NetworkLoading.Play("RequestRankResult");
            return;
        }
        else
        {
            DelayCall(NextState);
        }
    }


    void Step03_SportGameLevel()
    {
        // If no level data has arrived yet, the labels keep whatever text they had.
        if (GameData.Instance.GameLevel.Count > 0)
        {
            labelSkeet.text = GameData.Instance.GetGameLevel(eSport.Skeet).ToString();
            labelSoccer.text = GameData.Instance.GetGameLevel(eSport.Football).ToString();
            labelTableTennis.text = GameData.Instance.GetGameLevel(eSport.TableTennis).ToString();
            labelBasketball.text = GameData.Instance.GetGameLevel(eSport.Basketball).ToString();
            labelTennis.text = GameData.Instance.GetGameLevel(eSport.Tennis).ToString();
            labelArchery.text = GameData.Instance.GetGameLevel(eSport.Archery).ToString();
        }
        DelayCall(NextState);
    }
    void OnClick(GameObject go)
    {
        if (BtnSkeet == go)
        {
            SelectGame(eSport.Skeet);
        }
        else if (BtnSoccer == go)
        {
            SelectGame(eSport.Football);
        }
        else if (BtnTableTennis == go)
        {
            SelectGame(eSport.TableTennis);
        }
        else if (BtnBasketball == go)
        {
            SelectGame(eSport.Basketball);
        }
        else if (BtnTennis == go)
        {
            SelectGame(eSport.Tennis);
        }
        else if (BtnArchery == go)
        {
            SelectGame(eSport.Archery);
        }
        else if (BtnWorldRanking == go)
        {
            // Ranking, cross-promotion, web-event and achievement buttons do nothing in offline
            // mode.
            if (AccountManager.Instance.IsOfflineMode)
            {
                return;
            }

            // The world and medal ranking buttons both only ask the host to open the Ranking menu,
            // passing null because no response is involved.
            OnRankingWorldResponse(null);
        }
        else if (BtnMedalRanking == go)
        {
            if (AccountManager.Instance.IsOfflineMode)
            {
                return;
            }

            OnRankingWorldResponse(null);
        }
        else if (BtnOption == go)
        {
            UIPopupPanelManager.PlayPopup<UIPopupPanelOption>();
        }
        else if (BtnCrossPromotion == go)
        {
            if (AccountManager.Instance.IsOfflineMode)
            {
                return;
            }
            // The callback must be assigned before the request, because the shared slot may still
            // hold another handler.
            PacketManager.Instance.ResponseCallback = OnResponseCrossPromotion;
            PacketManager.Instance.RequestCrossPromotion();
        }
        else if (BtnWebEvents == go)
        {
            if (AccountManager.Instance.IsOfflineMode)
            {
                return;
            }
            // When the server answers, the result is not checked; a web view opens with the access
            // token and language index placed in the query string.
            Action<BaseNotify> _OnShowWebEvent = (_notify) =>
            {
                var url = string.Format("{0}{1}&locale={2}", "https://events.example/:rio_Event/index?access_token=",
                    AccountManager.Instance.AccessToken, OptionManager.Instance.LanguageIndex);

                UIPopupPanelWebView webView = UIPopupPanelManager.PlayPopup<UIPopupPanelWebView>();
                webView.SetUrl(url);
            };

            PacketManager.Instance.ResponseCallback = _OnShowWebEvent;
            PacketManager.Instance.RequestWebview();
        }
        else if (BtnAchievement == go || BtnAchievementIos == go)
        {
            if (AccountManager.Instance.IsOfflineMode)
            {
                return;
            }
            if (CommonDefine.GetPlatform() == eStore.Android || CommonDefine.GetPlatform() == eStore.IOS)
            {
                GooglePlayGameServiceManager.Instance.ShowAchievement();
                iOSGameCenterManager.Instance.ShowAchievement();
            }
        }
    }

    /// <summary>
    /// Offline play skips both the stamina check and the server; online play needs local stamina
    /// and then waits for the game-start response.
    /// </summary>
    private void SelectGame(eSport selectSport)
    {
        m_selectSport = selectSport;
        if (AccountManager.Instance.IsOfflineMode)
        {
            if (onClickEvent != null) onClickEvent(m_selectSport);
        }
        else
        {
            if (!AccountManager.Instance.StaminaData.IsStamina)
            {
                // Choosing OK leads to the stamina shop through OnOKStaminaInsufficientMsg.
                MessageBoxManager.Instance.PlayOkCancelPopupI2("SelectSport_LackStamina", OnOKStaminaInsufficientMsg, null);
                return;
            }

            PacketManager.Instance.ResponseCallback = OnGameStart;
            PacketManager.Instance.GameStart(selectSport);
            NetworkLoading.Play("GameStart");
        }
    }

    private void OnGameStart(BaseNotify _notify)
    {
        // Any non-zero error code aborts the start. Only a stamina shortage shows a message; other
        // errors return silently.
        if (_notify.ErrorCode != 0)
        {
            NetworkLoading.Stop("GameStart");

            if (_notify.ErrorCode == (int)eError.Lack_Stamina) // STAMINA_INSUFFICIENT
            {
                MessageBoxManager.Instance.PlayOkCancelPopupI2("SelectSport_LackStamina", OnOKStaminaInsufficientMsg, null);
            }
            return;
        }
        // This cast assumes a successful response always carries GameStartNotify fields.
        GameStartNotify notify = _notify as GameStartNotify;
        int maxStamina = AccountManager.Instance.StaminaData.MaxStamina;
        // If local data says stamina is full but the server reports less, the local data is reset
        // before the new value is applied. For example, with a maximum of 5, a local full state
        // and a server value of 4, Reset runs and then 4 is stored and passed to Calc.
        if (notify.Stamina < maxStamina && AccountManager.Instance.StaminaData.IsMaxStamina)
            AccountManager.Instance.StaminaData.Reset();

        AccountManager.Instance.StaminaData.CurrentStamina = notify.Stamina;
        AccountManager.Instance.StaminaData.Calc(notify.Stamina);

        GameData.Instance.SetRankUserData(notify.Matches);
        GameData.Instance.AICapacity = notify.AiPoint;

        // usedItems내에있는 item을 제외하고 전부 deactive
        EquipManager.Instance.CheckItemActive(notify.UsedItems);

        if (onClickEvent != null) onClickEvent(m_selectSport);
    }

    private void OnRankingWorldResponse(BaseNotify notify)
    {
        if (onStartPanel != null) onStartPanel(Mainmenu.MenuType.Ranking);
    }

    /// <summary>
    /// Shows exactly one of the rank group and the select-sport label. If the threshold is 10 and
    /// the medals are 3+4+2=9, the label shows and the rank group is hidden.
    /// </summary>
    void SetMyMedalData()
    {
        labelMedalGold.text = GetNumberToString(SportRankingDataManager.Instance.GetMyMedalDataCurrent().Medal.Gold);
        labelMedalBronze.text = GetNumberToString(SportRankingDataManager.Instance.GetMyMedalDataCurrent().Medal.Bronze);
        labelMedalSilver.text = GetNumberToString(SportRankingDataManager.Instance.GetMyMedalDataCurrent().Medal.Silver);

        // 순위도 표시해줌.
        labelRank.text = GetRankPrefixCharacter(SportRankingDataManager.Instance.GetMyMedalDataCurrent().Rank);

        // 순위 그룹으로 활성화 조건 검사.
        int medalCount = SportRankingDataManager.Instance.GetMyMedalDataCurrent().Medal.Gold + SportRankingDataManager.Instance.GetMyMedalDataCurrent().Medal.Silver+ SportRankingDataManager.Instance.GetMyMedalDataCurrent().Medal.Bronze;
        objPlayerRank.SetActive(medalCount >= TableManager.Instance.GameConfig.GetGroupNeedMedal());
        labelSelestSPort.gameObject.SetActive(medalCount < TableManager.Instance.GameConfig.GetGroupNeedMedal());
    }

    /// <summary>
    /// The "#,###" format turns zero into an empty string, so zero is returned as "0" explicitly;
    /// 1234567 becomes "1,234,567".
    /// </summary>
    string GetNumberToString(int _count)
    {
        if (_count == 0)
            return "0";

        return _count.ToString("#,###");
    }

    /// <summary>
    /// Only 1, 2 and 3 get special suffixes, so 11 gives "11th", 21 gives "21th" and 22 gives
    /// "22th".
    /// </summary>
    string GetRankPrefixCharacter(int rank)
    {
        if (rank == 1)
        {
            return rank.ToString() + "st";
        }
        else if (rank == 2)
        {
            return rank.ToString() + "nd";
        }
        else if (rank == 3)
        {
            return rank.ToString() + "rd";
        }

        return rank.ToString() + "th";
    }

    /// <summary>
    /// A failed response shows nothing. On success, the panel's refresh callback clears the reward
    /// badge.
    /// </summary>
    private void OnResponseCrossPromotion(BaseNotify notify)
    {
        if (notify.Result == true)
        {
            UIPopupPanelCrossPromotion panel = UIPopupPanelManager.PlayPopup<UIPopupPanelCrossPromotion>();
            panel.Settings(PluginAppsflyerManager.Instance.ImageUrl, PluginAppsflyerManager.Instance.DownloadUrl);
            panel.onRefresh = ShowCrossPromotion;
        }
    }


    private void ShowCrossPromotion()
    {
        PluginAppsflyerManager.Instance.IsReward = false;
        objbadgeCrossPromotion.SetActive(false);
    }

    /// <summary>
    /// Switches the main menu to the shop and opens its stamina tab, but only if the new current
    /// panel really is the shop. Without a Mainmenu in the scene nothing happens.
    /// </summary>
    void OnOKStaminaInsufficientMsg()
    {
        Mainmenu menu = FindObjectOfType<Mainmenu>();
        if (menu != null)
        {
            menu.changeToShop();

            UIPopupPanelShop panel = Mainmenu.CurrentPanel as UIPopupPanelShop;
            if (panel != null)
            {
                panel.Play(UIPopupPanelShop.ShopType.Stamina);
            }
        }
    }

    /// <summary>
    /// Runs function through a coroutine started on this component after delayTime seconds, which
    /// defaults to zero. All queue advances go through this helper.
    /// </summary>
    private void DelayCall(Action function, float delayTime = 0f)
    {
        this.StartCoroutine(IngameUtility.DelayCall(function, delayTime));
    }
}
