/*
 * Drives the main menu as a state machine that shows one menu panel at a time, chosen from
 * MenuType. Awake builds a table that gives each menu its parent for the back button and the
 * shared layers it carries: backdrop, top bar and navigation bar. Start hands StartPanel to the
 * top bar and the navigation bar as their callback, then picks the first menu. Every switch goes
 * through StartPanel, which filters and records the target, and then ChangePanel, which stops the
 * old panel, plays the new one through PlayPanel, attaches the layers and commits the state.
 * Update turns the hardware back button into a move to the parent menu, or into a quit prompt on
 * the sport select root.
 */
using System;
using System.Collections.Generic;
using Olympic.Common;
using UnityEngine;

public class Mainmenu : MonoBehaviour
{
    public UIPopupPanelBack uiPopupPanelBack;
    public UIPopupPanelTopBar uiPopupPanelTopBar;
    public UIPopupPanelNavi uiPopupPanelNavi;

    /// <summary>
    /// Menus the main screen can show. None means no target or no parent and has no table entry, so
    /// StartPanel ignores it.
    /// </summary>
    public enum MenuType
    {
        None = 0,
        Welcome,
        BackSky,
        SportSelect,
        MailBox,
        RewardCenter,
        Ranking,
        Shop,
        ItemEquip,
        Count
    }

    public AudioClip audioVoxGametitle;
    public AudioClip changeMenuTypeAudioClip;
    public AudioClip[] changeSportAudioClips;

    public BGAPlayer bgaPlayer;

    /// <summary>
    /// m_curType is the menu on screen. m_nextType and m_isNextMenuBack hold a pending switch
    /// between StartPanel and ChangePanel, and are reset to None and false once it is applied.
    /// </summary>
    MenuType m_curType;
    MenuType m_nextType;
    bool m_isNextMenuBack;
    /// <summary>
    /// Filled once in Awake. StartPanel only accepts menu types that are present here.
    /// </summary>
    Dictionary<MenuType, PanelSet> m_dictPanelSet = new Dictionary<MenuType, PanelSet>();

    /// <summary>
    /// Static, so the panel on screen is shared by every Mainmenu instance and can be read through
    /// CurrentPanel without a reference. It is null until the first ChangePanel.
    /// </summary>
    static UIPopupPanel m_currentPanel = null;

    public static UIPopupPanel CurrentPanel
    {
        get { return m_currentPanel; }
    } // CurrentPanel

    /// <summary>
    /// 계층구조를 관리하는 클래스
    /// </summary>
    private class PanelSet
    {
        /// <summary>
        /// Bit flags: InLoading 1, BackInLoading 2, AttachBack 4, AttachTop 8 and AttachNavi 16, so
        /// AttachAll is 28, and All sets every bit of int.MaxValue.
        /// </summary>
        [Flags]
        public enum Attribute
        {
            None = 0,

            InLoading = (1 << 0),
            BackInLoading = (1 << 1),

            AttachBack = (1 << 2),
            AttachTop = (1 << 3),
            AttachNavi = (1 << 4),
            AttachAll = (AttachBack | AttachTop | AttachNavi),

            All = int.MaxValue,
        }

        public UIPopupPanelBack.BackType backType;
        /// <summary>
        /// Menu that the back button leads to from this one. None makes StartBackPanel do nothing,
        /// because StartPanel rejects it.
        /// </summary>
        public MenuType backMenuType;
        public Attribute attribute;

        public PanelSet(UIPopupPanelBack.BackType _backType, MenuType _backMenuType, Attribute _attribute)
        {
            backType = _backType;
            backMenuType = _backMenuType;
            attribute = _attribute;
        }

        /// <summary>        
        ///     모든 Attribute가 add 된 상태에서 해당 attribute에 포함된 Panel을 가졋냐골~?
        /// </summary>
        /// <param name="_attribute"></param>
        /// <returns></returns>
        public bool IsAttribute(Attribute _attribute)
        {
            // True when any bit of the argument is set, not only when all of them are. For Welcome
            // (AttachBack, 4), IsAttribute(AttachAll, 28) gives 4 & 28 = 4, which is true, while
            // IsAttribute(AttachTop) gives 0, which is false.
            return ((attribute & _attribute) != 0);
        }
    }

    void Awake()
    {
        // Top bar and navigation bar start hidden, and ChangePanel attaches them only to menus
        // whose entry asks for them.
        uiPopupPanelTopBar.gameObject.SetActive(false);
        uiPopupPanelNavi.gameObject.SetActive(false);
        // The table must exist before Start calls Init, because StartPanel drops any type it
        // cannot find.
        InitPanelSet();
    }

    // Use this for initialization
    void Start()
    {
        // Buttons on these bars call back into StartPanel to switch menus.
        uiPopupPanelTopBar.RegisterEvent(StartPanel);
        uiPopupPanelNavi.RegisterEvent(StartPanel);

        Init();
    }

    private void Init()
    {
        bgaPlayer.enabled = false;

        // Picks the first menu. A new account gets Welcome and loses the newbie flag, so Welcome
        // shows once. An entry before the title voice has played goes to sport select. Otherwise
        // equipment is shown when gear levelled up, or when the no-medal count has reached
        // CommonDefine.medalNotAcquiredCountToPopup and neither chance item is in use. In every
        // other case sport select opens, possibly with a review prompt.
        if (AccountManager.Instance.IsNewbie)
        {
            AccountManager.Instance.IsNewbie = false;
            StartPanel(MenuType.Welcome);
        }
        else if(AccountManager.Instance.IsPlayGametitle == false )
        {
            StartPanel(MenuType.SportSelect);
        }
        else if (EquipManager.Instance.IsEquipLeveledUp ||
            (SportRankingDataManager.Instance.m_medalNotAcquredCount >= CommonDefine.medalNotAcquiredCountToPopup && EquipManager.Instance.IsChanceUpItemUsing == false && EquipManager.Instance.IsChanceActivateItemUsing == false))
        {
            StartPanel(MenuType.ItemEquip);
        }
        else
        {
            StartPanel(MenuType.SportSelect);

            if (AccountManager.Instance.CheckReviewPopupIsAble())
            {
                UIPopupPanelManager.PlayPopup<UIPanelPopupReview>();
            }

            // The gold medal flag is cleared only on this plain return path.
            SportRankingDataManager.Instance.m_boolGoldMedalAcquired = false;
        }


        // Read before the flag is set on the next line, so the title voice plays only on an Init
        // where IsPlayGametitle was still false.
        if (!AccountManager.Instance.IsPlayGametitle)
        {
            AudioManager.Instance.PlayAudioClip(audioVoxGametitle);
        }

        AccountManager.Instance.IsPlayGametitle = true;
    }

    /// <summary>
    /// 계층구조를 초기화하는 함수
    /// </summary>
    private void InitPanelSet()
    {
        // Cleared first so that Add, which throws on a duplicate key, cannot fail if this runs
        // again.
        m_dictPanelSet.Clear();

        // Welcome carries only the backdrop, with no top bar or navigation bar. Welcome and the
        // next two root entries have None as parent, so back does nothing from them.
        m_dictPanelSet.Add(MenuType.Welcome, new PanelSet(
            UIPopupPanelBack.BackType.Sky, MenuType.None, PanelSet.Attribute.AttachBack
            ));

        m_dictPanelSet.Add(MenuType.BackSky, new PanelSet(
            UIPopupPanelBack.BackType.Sky, MenuType.None, PanelSet.Attribute.AttachAll
            ));

        m_dictPanelSet.Add(MenuType.SportSelect, new PanelSet(
            UIPopupPanelBack.BackType.Sky, MenuType.None, PanelSet.Attribute.AttachAll
            ));

        // Each of the remaining menus returns to sport select on back and carries all three
        // layers. No entry sets InLoading or BackInLoading, so with this table every switch is
        // applied at once.
        m_dictPanelSet.Add(MenuType.MailBox, new PanelSet(
            UIPopupPanelBack.BackType.Sky, MenuType.SportSelect, PanelSet.Attribute.AttachAll
            ));

        m_dictPanelSet.Add(MenuType.RewardCenter, new PanelSet(
            UIPopupPanelBack.BackType.Sky, MenuType.SportSelect, PanelSet.Attribute.AttachAll
            ));

        m_dictPanelSet.Add(MenuType.Ranking, new PanelSet(
            UIPopupPanelBack.BackType.Sky, MenuType.SportSelect, PanelSet.Attribute.AttachAll
            ));

        m_dictPanelSet.Add(MenuType.Shop, new PanelSet(
            UIPopupPanelBack.BackType.Sky, MenuType.SportSelect, PanelSet.Attribute.AttachAll
            ));

        m_dictPanelSet.Add(MenuType.ItemEquip, new PanelSet(
            UIPopupPanelBack.BackType.Sky, MenuType.SportSelect, PanelSet.Attribute.AttachAll
            ));
    }

    // Update is called once per frame
    void Update()
    {
        // Acts only when the current panel is topmost in the popup manager, so a popup opened over
        // the menu, such as the quit box or the eyecatch, keeps the press.
        if (InputHelper.IsPressedBackButton == true && UIPopupPanelManager.Instance.isTopPanel(m_currentPanel))
        {
            // Sport select is the root, so back from there asks to quit instead of navigating.
            if (m_curType != MenuType.SportSelect)
            {
                StartBackPanel();
            }
            else
            {
                UIPopupPanelManager.PlayPopup<UIPopupPanelMsgBoxQuit>();
            }
        }

        UpdateBgaPlayer();
    }

    private void UpdateBgaPlayer()
    {
        // Init disables bgaPlayer, so it comes on in the first Update, one frame after the first
        // menu starts.
        if (bgaPlayer.enabled == false)
            bgaPlayer.enabled = true;
    }

    private void StartPanel(MenuType type)
    {
        StartPanel(type, false);
    }

    private void StartBackPanel()
    {
        // There is nothing to go back from before the first panel is shown.
        if (null == m_currentPanel)
            return;

        if (!m_dictPanelSet.ContainsKey(m_curType))
            return;

        // Example: from Shop the parent is SportSelect, so this opens sport select with back
        // transitions. From SportSelect the parent is None, which StartPanel rejects.
        StartPanel(m_dictPanelSet[m_curType].backMenuType, true);
    }
    
    public void changeToShop()
    {
        // Public entry for opening the shop from outside this class.
        StartPanel(MenuType.Shop);
    }
    private void StartPanel(MenuType type, bool isBack)
    {
        // Unknown types, including None, are ignored, and so is the menu already on screen, so
        // repeated taps on the same navigation button do nothing.
        if (!m_dictPanelSet.ContainsKey(type))
            return;

        if (m_curType == type)
            return;

        bool isPlayImmediate = true;

        m_nextType = type;
        m_isNextMenuBack = isBack;

        // The very first panel always plays at once. After that, a type flagged InLoading (going
        // forward) or BackInLoading (going back) leaves the switch pending in m_nextType, to be
        // applied later by ChangePanel(true), which OnChangeLoading calls.
        if (null != m_currentPanel)
        {
            if (!isBack && m_dictPanelSet[type].IsAttribute(PanelSet.Attribute.InLoading))
            {
                isPlayImmediate = false;
            }
            else if (isBack && m_dictPanelSet[type].IsAttribute(PanelSet.Attribute.BackInLoading))
            {
                isPlayImmediate = false;
            }
        }

        if (isPlayImmediate)
        {
            // Normal switches run with animated transitions, not immediate ones.
            ChangePanel(false);
        }
    }

    private void ChangePanel(bool _isImmediate)
    {
        // Returns when no switch is pending, for example on a second loading callback after the
        // first one has already applied it.
        if (MenuType.None == m_nextType)
            return;

        if (null != m_currentPanel)
        {
            // Tagging the old panel before Stop lets it play its backward or instant exit.
            if (m_isNextMenuBack)
            {
                UIPopupPanelManager.AddAttribute(m_currentPanel, PopupAttribute.BackOut);
            }

            if (_isImmediate)
            {
                UIPopupPanelManager.AddAttribute(m_currentPanel, PopupAttribute.ImmediateOut);
            }

            UIPopupPanelManager.Stop(m_currentPanel);

            // 효과음 출력
            AudioManager.Instance.PlayAudioClip(changeMenuTypeAudioClip);
        }

        UIPopupPanel panel = PlayPanel(m_nextType, m_isNextMenuBack, _isImmediate);

        if (null != uiPopupPanelBack)
        {
            // The shared backdrop is replayed or stopped on each switch, according to the target's
            // entry.
            if (m_dictPanelSet[m_nextType].IsAttribute(PanelSet.Attribute.AttachBack))
            {
                UIPopupPanelManager.PlayPopup(uiPopupPanelBack, PopupAttribute.Back | PopupAttribute.ImmediateOut);
            }
            else
            {
                UIPopupPanelManager.Stop(uiPopupPanelBack);
            }
        }

        if (m_dictPanelSet[m_nextType].IsAttribute(PanelSet.Attribute.AttachTop))
        {
            // The top bar and navigation bar are attached to the new panel rather than shown on
            // their own.
            UIPopupPanelManager.Attach(panel, uiPopupPanelTopBar);
        }

        if (m_dictPanelSet[m_nextType].IsAttribute(PanelSet.Attribute.AttachNavi))
        {
            UIPopupPanelManager.Attach(panel, uiPopupPanelNavi);
            // Moves the navigation highlight to the icon for the new menu.
            uiPopupPanelNavi.ExceptionBackButton(m_nextType);
        }

        // The commit happens last, so between StartPanel and here m_curType still names the old
        // menu.
        m_currentPanel = panel;
        m_curType = m_nextType;

        // Clearing the pending target makes any stray later call return at the None check.
        m_nextType = MenuType.None;
        m_isNextMenuBack = false;
    }

    /// <summary>
    /// 각 계층에 대한 실제 Panel 출력을 담당
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_isBack"></param>
    /// <param name="_isImmediate"></param>
    /// <returns></returns>
    private UIPopupPanel PlayPanel(MenuType _type, bool _isBack, bool _isImmediate)
    {
        PopupAttribute attribute = PopupAttribute.None;

        if (_isBack)
        {
            attribute |= PopupAttribute.BackIn;
        }

        if (_isImmediate)
        {
            attribute |= PopupAttribute.ImmediateIn;
        }

        // Each case opens its panel type through the popup manager and wires its callbacks. Types
        // without a case return null.
        switch (_type)
        {
            case MenuType.Welcome:
                {
                    UIPopupPanelWelcome panel = UIPopupPanelManager.PlayPopup<UIPopupPanelWelcome>();
                    // Closing the welcome panel leads straight to sport select.
                    panel.onCloseEvent = PlaySelectSport;
                    return panel;
                }

            case MenuType.SportSelect:
                {
                    UIPopupPanelSelectSport panel = UIPopupPanelManager.PlayPopup<UIPopupPanelSelectSport>();
                    // Choosing a sport opens the eyecatch for it. The panel can also switch menus
                    // itself through StartPanel.
                    panel.onClickEvent = OnSportSelect;
                    panel.onStartPanel = StartPanel;
                    return panel;
                }

            case MenuType.MailBox:
                {
                    UIPopupPanelMailBox panel = UIPopupPanelManager.PlayPopup<UIPopupPanelMailBox>();
                    panel.onStartPanel = StartPanel;
                    return panel;
                }

            case MenuType.RewardCenter:
                {
                    UIPanelPopupRewardCenter panel = UIPopupPanelManager.PlayPopup<UIPanelPopupRewardCenter>();
                    panel.onStartPanel = StartPanel;
                    // Reward center is the only panel started with an explicit Play, after its
                    // callback is set.
                    panel.Play();
                    return panel;
                }
            case MenuType.Ranking:
                {
                    UIPopupPanelWorldRanking panel = UIPopupPanelManager.PlayPopup<UIPopupPanelWorldRanking>();
                    panel.onStartPanel = StartPanel;
                    return panel;
                }

            case MenuType.Shop:
                {
                    UIPopupPanelShop panel = UIPopupPanelManager.PlayPopup<UIPopupPanelShop>();
                    panel.onStartPanel = StartPanel;
                    return panel;
                }

            case MenuType.ItemEquip:
                {
                    // Equipment gets no StartPanel callback, so it cannot switch menus by itself.
                    UIPanelPopupEquipItem panel = UIPopupPanelManager.PlayPopup<UIPanelPopupEquipItem>();
                    
                    return panel;
                }
            default:
                {
                    return null;
                }
        }
    }

    private void PlaySelectSport()
    {
        StartPanel(MenuType.SportSelect);
    }

    private bool OnChangeLoading()
    {
        // Applies a deferred switch with immediate transitions and always reports true.
        ChangePanel(true);
        return true;
    }

    private void OnSportSelect(eSport _game)
    {
        // The eyecatch opens as a popup over sport select, which stays the current menu.
        UIPopupPanelEyecatch panel = UIPopupPanelManager.PlayPopup<UIPopupPanelEyecatch>();
        panel.Play(_game);
    }

    private void OnBack()
    {
        StartBackPanel();
    }
}
