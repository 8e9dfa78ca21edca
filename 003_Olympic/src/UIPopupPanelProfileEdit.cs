/*
 * Edits the player's picture, nickname and nationality in one of two modes. In newbie mode every
 * choice is only staged, and one combined RequestProfileChange is sent when confirm or close is
 * pressed. Otherwise each change is sent on its own right away, through either a paid button or a
 * free ticket button. The m_current fields are working copies taken from AccountManager in OnIn:
 * selection popups change them, server success writes them back to AccountManager, and failure
 * restores them from it. UpdateEditProfile redraws from these copies, and on any call after the
 * first it replays the in-animation and invokes the callback given to Play.
 */
using UnityEngine;
using GarmeLia.Common;
using System;
using System.Text.RegularExpressions;		// 정규식
using I2.Loc;
using Olympic;

public class UIPopupPanelProfileEdit : UIPopupPanel
{
    public GameObject btnConfirm = null;
    public GameObject btnClose = null;

    public GameObject btnPortrait = null;
    public GameObject btnNick = null;
    public GameObject btnFreeNick = null;
    public GameObject btnNationality = null;
    public GameObject btnFreeNationality = null;

    public UITexture textureProfileImgae = null;
    public UITexture texNational = null;

    public UILabel labelPlayerName = null;
    public UILabel labelNationalityName = null;
    public UILabel labelNickPrice = null;
    public UILabel labelNationalityPrice = null;

    /// <summary>
    /// Filled in Awake from animationObject; index 0 is used for SNS accounts and index 1 for
    /// guests, so at least two names must be found.
    /// </summary>
    private string[] m_animNames = null;

    private string m_currentNickname = null;
    private string m_currentNationality = null;
    /// <summary>
    /// Stays -1 until OnIn copies the account's image index.
    /// </summary>
    private int m_currentImage = -1;

    /// <summary>
    /// Set by Play; it makes both free buttons visible and switches from one request per change to
    /// a single combined request on confirm or close.
    /// </summary>
    private bool IsNewbie = false;
    /// <summary>
    /// Invoked with null after every redraw except the one made while the popup first opens.
    /// </summary>
    private Action<BaseNotify> onProfileRefresh = null;

    void Awake()
    {
        UIEventListener.Get(btnConfirm).onClick += OnClickFunction;
        UIEventListener.Get(btnClose).onClick += OnClickFunction;
        UIEventListener.Get(btnPortrait).onClick += OnClickFunction;
        UIEventListener.Get(btnNick).onClick += OnClickFunction;
        UIEventListener.Get(btnFreeNick).onClick += OnClickFunction;
        UIEventListener.Get(btnNationality).onClick += OnClickFunction;
        UIEventListener.Get(btnFreeNationality).onClick += OnClickFunction;

        IngameUtility.FindAnimNames(animationObject, ref m_animNames);
    }

    public void Play(Action<BaseNotify> _onProfileRefresh, bool isNewbie = false)
    {
        onProfileRefresh = _onProfileRefresh;
        IsNewbie = isNewbie;

        // Chooses the in-animation before the popup plays in, so Play must be called after Awake
        // has filled m_animNames.
        if (AccountManager.Instance.IsPlatformSNS)
        {
            //Guest가 아닌 경우 
            inAnimationName = m_animNames[0];
        }
        else
        {
            //Guest인 경우 
            inAnimationName = m_animNames[1];
        }
    }

    /// <summary>
    /// Every showing resets the working copies from the account, so any edits left unsent from an
    /// earlier showing are dropped.
    /// </summary>
    protected override void OnIn(bool IsFirstCall)
    {
        m_currentImage = AccountManager.Instance.ProfileImage;
        m_currentNickname = AccountManager.Instance.m_playerName;
        m_currentNationality = AccountManager.Instance.CountryCode;
        UpdateEditProfile(IsFirstCall);
    }

    void UpdateEditProfile(bool isFirstCall = false)
    {
        // The same country code is used as the localization term for the name and as the key for
        // the flag texture.
        labelNationalityName.text = LocalizationManager.GetTermTranslation(m_currentNationality);
        texNational.mainTexture = AssetBundleManager.Instance.GetFlagImage(m_currentNationality);

        labelPlayerName.text = m_currentNickname;

        // Newbies always get the free buttons; others get a free button only while they own the
        // matching ticket.
        if (IsNewbie)
        {
            btnFreeNick.SetActive(true);
            btnFreeNationality.SetActive(true);
        }
        else
        {
            btnFreeNick.SetActive(AccountManager.Instance.HasNicknameTicket);
            btnFreeNationality.SetActive(AccountManager.Instance.HasCountryTicket);
        }

        // Each field shows either its paid button or its free button, never both, until the SNS
        // branch below hides the nickname pair.
        btnNick.SetActive(!btnFreeNick.activeSelf);
        btnNationality.SetActive(!btnFreeNationality.activeSelf);

        labelNickPrice.text = string.Format("{0:n0}", TableManager.Instance.GameConfig.GetNicknameTicketPrice());
        labelNationalityPrice.text = string.Format("{0:n0}", TableManager.Instance.GameConfig.GetCountryTicketPrice());

        // SNS accounts cannot change their picture or nickname here, so only nationality stays
        // editable, and the picture comes from the platform URL.
        if (AccountManager.Instance.IsPlatformSNS)
        {
            inAnimationName = m_animNames[0];               //Guest가 아닌 경우 

            if (string.IsNullOrEmpty(AccountManager.Instance.NickName) == false)
            {
                labelPlayerName.text = AccountManager.Instance.NickName;
            }

            ProfileImageManager.Instance.SetImage(ref textureProfileImgae, AccountManager.Instance.PlayerImageURL, textureProfileImgae.gameObject);

            btnPortrait.SetActive(false);
            btnNick.SetActive(false);
            btnFreeNick.SetActive(false);
        }
        else
        {
            inAnimationName = m_animNames[1];               //Guest인 경우

            // If no asset is found for the index, the previously shown texture is kept.
            Texture2D profileImage = AssetBundleManager.Instance.GetProfileImage(m_currentImage);
            if(profileImage != null)
                textureProfileImgae.mainTexture = profileImage;
        }

        // The first call comes from OnIn while the popup is already playing in, so the animation
        // replay and the refresh callback are skipped.
        if (isFirstCall == false)
        {
            if (null != animationObject && string.IsNullOrEmpty(inAnimationName) == false)
                animationObject.Play(inAnimationName);

            if (onProfileRefresh != null)
                onProfileRefresh(null);
        }
    }

    #region 팝업 호출 콜백
    /// <summary>
    /// Picking the same image again does nothing, and newbies only see the redraw. Otherwise a
    /// request is sent, and ResponseImageSelect later stops the loading indicator under the same
    /// name key.
    /// </summary>
    void ChangedImageSelect(int selectImage)
    {
        if (m_currentImage.Equals(selectImage))
            return;

        m_currentImage = selectImage;

        if (IsNewbie)
        {
            UpdateEditProfile();
        }
        else
        {
            // The response handler is set before the request goes out so that the reply is routed
            // to ResponseImageSelect.
            PacketManager.Instance.ResponseCallback = ResponseImageSelect;
            PacketManager.Instance.RequestProfileChangeImage(m_currentImage);

            NetworkLoading.Play(nameof(ChangedImageSelect));
        }
    }

    void ChangedNickname()
    {
        string nickName = UIPopupPanelMsg.InputNickname;

        // An empty entry, or one equal to the name on screen, only shows a message and leaves the
        // working nickname unchanged.
        if (string.IsNullOrEmpty(nickName) || nickName.Equals(labelPlayerName.text))
        {
            var Msg = LocalizationManager.GetTermTranslation("Msg_SetNickname_MyMessage");            //# 보유하신 닉네임과 입력하신 닉네임이 같습니다.\n\n닉네임을 변경하지 않고 게임을 시작할까요?
            MessageBoxManager.Instance.PlayOkPopup(Msg);
            return;
        }

        m_currentNickname = nickName;

        Action ok = () =>
        {
            PacketManager.Instance.ResponseCallback = ResponseNickname;
            PacketManager.Instance.RequestProfileChangeNickname(m_currentNickname);

            NetworkLoading.Play(nameof(ChangedNickname));
        };

        // Newbies just see the new name staged. The paid path opens a confirmation that also
        // receives the free-ticket state, and the free path asks ok or cancel. Only ok sends the
        // request.
        if (IsNewbie)
        {
            UpdateEditProfile();
        }
        else if (btnNick.activeSelf)
        {
            UIPopupPanelMsg uiPopupPanelMsg = UIPopupPanelManager.PlayPopup<UIPopupPanelMsg>();
            
            uiPopupPanelMsg.PlayChangeNickname(m_currentNickname, btnFreeNick.activeSelf, ok, null);
        }
        else
        {
            var message = LocalizationManager.GetTermTranslation("Msg_Free_Message");
            MessageBoxManager.Instance.PlayOkCancelPopup(message, ok, null);
        }
    }

    void ChangedNation(string selectNation)
    {
        // The choice is compared with the working nationality, which may already differ from the
        // account value.
        if(string.IsNullOrEmpty(selectNation) || m_currentNationality.Equals(selectNation))
        {
            var Msg = LocalizationManager.GetTermTranslation("Msg_SetNation_MyMessage");              //# 보유하신 국가와 입력하신 국가가 같습니다.\n\n국적을 변경하지 않고 게임을 시작할까요?
            MessageBoxManager.Instance.PlayOkPopup(Msg);
            return;
        }

        m_currentNationality = selectNation;

        Action ok = () =>
        {
            // The table row looked up from the working code supplies the CountryCode2 value that
            // the server receives.
            BaseCommon.BaseCountry_Code data = TableManager.Instance.Country.GetCode3(m_currentNationality);

            PacketManager.Instance.ResponseCallback += ResponseNation;
            PacketManager.Instance.RequestProfileChangeCountry(data.CountryCode2);

            NetworkLoading.Play(nameof(ChangedNation));
        };

        if (IsNewbie)
        {
            UpdateEditProfile();
        }
        else if (btnNationality.activeSelf)
        {
            var popup = UIPopupPanelManager.PlayPopup<UIPopupPanelMsg>();

            popup.PlayChangeNation(m_currentNationality, btnFreeNationality.activeSelf, ok, null);
        }
        else
        {
            var message = LocalizationManager.GetTermTranslation("Msg_Free_Message");
            MessageBoxManager.Instance.PlayOkCancelPopup(message, ok, null);
        }
    }

    #endregion

    #region 회신패킷 콜백

    /// <summary>
    /// Each response handler stops the loading indicator under the key its request used. On success
    /// it writes the working value to AccountManager; on failure it takes the account value back.
    /// </summary>
    void ResponseImageSelect(BaseNotify notify)
    {
        NetworkLoading.Stop(nameof(ChangedImageSelect));

        if (notify.Result)
        {
            AccountManager.Instance.ProfileImage = m_currentImage;
            AccountManager.Instance.Save();

            UpdateEditProfile();
        }
        else
        {
            m_currentImage = AccountManager.Instance.ProfileImage;          //변경에 실패한 경우 이전값으로 되돌림
        }
    }

    void ResponseNickname(BaseNotify notify)
    {
        NetworkLoading.Stop(nameof(ChangedNickname));

        // A nickname the server rejects gets its own message, and Result then decides between
        // committing and reverting.
        if (notify.ErrorCode == (int)Olympic.Common.eError.NotUse_Nickname)
        {
            MessageBoxManager.Instance.PlayOkPopupI2("NotUse_Nickname");
        }

        if (notify.Result)
        {
            AccountManager.Instance.m_playerName = m_currentNickname;

            UpdateEditProfile();
        }
        else
        {
            m_currentNickname = AccountManager.Instance.m_playerName;            //변경에 실패한 경우 이전값으로 되돌림
        }
    }

    void ResponseNation(BaseNotify notify)
    {
        NetworkLoading.Stop(nameof(ChangedNation));

        if (notify.Result)
        {
            // Cached national ranking data is cleared because it depends on the player's country,
            // which is about to change.
            SportRankingDataManager.Instance.ClearNationalList();
            AccountManager.Instance.CountryCode = m_currentNationality;
            AccountManager.Instance.Save();

            UpdateEditProfile();
        }
        else
        {
            m_currentNationality = AccountManager.Instance.CountryCode;            //변경에 실패한 경우 이전값으로 되돌림
        }
    }

    /// <summary>
    /// Handles the combined newbie request. A rejected nickname resets only the nickname and keeps
    /// the popup open for another try. Any other error resets all three values and redraws, and
    /// success commits and saves all three, then closes.
    /// </summary>
    void ReponseProfileChange(BaseNotify notify)
    {
        NetworkLoading.Stop("RequestProfileChange");

        if (notify.ErrorCode != 0)
        {
            if (notify.ErrorCode == (int)Olympic.Common.eError.NotUse_Nickname)                      //중복된 닉네임인 경우
            {
                MessageBoxManager.Instance.PlayOkPopupI2("NotUse_Nickname");
                m_currentNickname = AccountManager.Instance.m_playerName;            //중복된 닉네임이면 초기값으로...
                labelPlayerName.text = AccountManager.Instance.m_playerName;
                return;
            }

            m_currentImage = AccountManager.Instance.ProfileImage;              //변경에 실패 한 경우 변경기 이전값으로 초기화
            m_currentNationality = AccountManager.Instance.CountryCode;
            m_currentNickname = AccountManager.Instance.m_playerName;

            UpdateEditProfile();
        }
        else
        {
            AccountManager.Instance.ProfileImage = m_currentImage;
            AccountManager.Instance.m_playerName = m_currentNickname;
            AccountManager.Instance.CountryCode = m_currentNationality;
            AccountManager.Instance.Save();

            Out();
        }
    }
    #endregion

    void OnClickFunction(GameObject go)
    {
        // 확인 버튼 ( 프로필 셋팅 )
        if (go == btnConfirm || go == btnClose)
        {
            // Outside newbie mode every change was already sent on its own, so confirm and close
            // both just close the popup.
            if (IsNewbie == false)
            {
                Out();
                return;
            }

            // Close in newbie mode throws away the staged edits, but it still sends the combined
            // request using the account's current values.
            if (go == btnClose)
            {
                m_currentImage = AccountManager.Instance.ProfileImage;
                m_currentNationality = AccountManager.Instance.CountryCode;
                m_currentNickname = AccountManager.Instance.m_playerName;
            }

            BaseCommon.BaseCountry_Code data = TableManager.Instance.Country.GetCode3(m_currentNationality);

            PacketManager.Instance.ResponseCallback = ReponseProfileChange;
            // When the table has no row for the working code, the code itself is sent in place of
            // a CountryCode2.
            PacketManager.Instance.RequestProfileChange(m_currentNickname, data != null ? data.CountryCode2 : m_currentNationality, m_currentImage);

            NetworkLoading.Play("RequestProfileChange");
        }

        // 프로필 이미지 선택
        else if (go == btnPortrait)
        {
            UIPanelPopupProfileImgSelect popup = UIPopupPanelManager.PlayPopup<UIPanelPopupProfileImgSelect>();
            popup.Play(ChangedImageSelect, m_currentImage);
        }

        // 닉네임 설정
        else if (go == btnNick || go == btnFreeNick)
        {
            // Only the paid button checks the balance. With a price of 100 and 80 pebbles it shows
            // "Fail", while the free button skips the check.
            if (AccountManager.Instance.m_Pebble < TableManager.Instance.GameConfig.GetNicknameTicketPrice() && go == btnNick)
            {
                MessageBoxManager.Instance.PlayOkPopup(LocalizationManager.GetTermTranslation("Fail"));
                return;
            }

            UIPopupPanelMsg popup = UIPopupPanelManager.PlayPopup<UIPopupPanelMsg>();

            // ChangedNickname takes no argument and reads the entered text from
            // UIPopupPanelMsg.InputNickname.
            popup.PlaySetNickname(labelPlayerName.text, ChangedNickname);
        }

        // 국가 선택
        else if (go == btnNationality || go == btnFreeNationality)
        {
            if (AccountManager.Instance.m_Pebble < TableManager.Instance.GameConfig.GetCountryTicketPrice() && go == btnNationality)
            {
                MessageBoxManager.Instance.PlayOkPopup(LocalizationManager.GetTermTranslation("Fail"));
                return;
            }

            UIPopupPanelNationSelect popup = UIPopupPanelManager.PlayPopup<UIPopupPanelNationSelect>();

            // The nation picker opens on the working nationality, which may be a staged choice
            // that has not been sent yet.
            popup.Play(ChangedNation, m_currentNationality);
        }        
    }
}
