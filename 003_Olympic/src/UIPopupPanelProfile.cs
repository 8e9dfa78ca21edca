/*
 * Shows the player's profile popup: name, member ID, picture, country flag and a best-score row
 * for each of six sports in a fixed order. Play stores a refresh callback and fills the score
 * slots, while OnIn fills the account fields from AccountManager the first time the panel is
 * shown. The edit button opens the profile edit popup and hands it UpdateProfile, so a successful
 * edit there redraws this panel and then fires the callback given to Play. The SNS button starts a
 * Facebook login that returns to the main menu.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Olympic;
using Olympic.Common;
using GarmeLia.Common;
using I2.Loc;

public class UIPopupPanelProfile : UIPopupPanel
{
    public GameObject btnClose = null;
    public GameObject btnProfileEdit = null;
    public GameObject btnSNSConnect = null;

    public UITexture textureProfileImgae = null;
    public UISprite spriteNational = null;
    public UILabel labelPlayerName = null;
    public UILabel labelPlayerGameID = null;

    /// <summary>
    /// Each slot is paired by index with sportOrder, and Play reads sportOrder[i] for every slot,
    /// so there should be no more slots than the six listed sports.
    /// </summary>
    public Slot[] slots;

    /// <summary>
    /// Set by Play and invoked at the end of every UpdateProfile, including the redraws triggered
    /// from the edit popup.
    /// </summary>
    private Action onProfileRefresh = null;

    // score listview
    private eSport[] sportOrder = new eSport[] {
        eSport.Football,
        eSport.Tennis,
        eSport.Archery,
        eSport.Skeet,
        eSport.TableTennis,
        eSport.Basketball
    };

    /// <summary>
    /// All three buttons share one handler, and OnClickFunction tells them apart by comparing the
    /// sender object.
    /// </summary>
    void Awake()
    {
        UIEventListener.Get(btnClose).onClick += OnClickFunction;
        UIEventListener.Get(btnProfileEdit).onClick += OnClickFunction;
        UIEventListener.Get(btnSNSConnect).onClick += OnClickFunction;
    }

    public void Play(List<BestScore> _bestScores, Action _onProfileRefresh)
    {
        onProfileRefresh = _onProfileRefresh;

        BestScore findData = null;

        for(int i = 0; i < slots.Length; ++i)
        {
            // Matches the first best score whose sport equals this slot's sport, whatever position
            // that entry has in the incoming list.
            findData = _bestScores.Find(data => { return data.Sport == sportOrder[i]; });

            if (findData != null)
                slots[i].Settings(findData.Sport, findData.WinScore);
            else
            {
                // A sport with no entry still gets its slot: if the list has no Tennis entry, slot
                // 1 shows Tennis with score 0.
                slots[i].Settings(sportOrder[i], 0);
            }
        }
    }

	protected override void OnIn(bool IsFirstCall)
	{
		// Only the first showing reads account data here, and later changes arrive through
		// UpdateProfile being called back from the edit popup.
		if (IsFirstCall)
		{
			UpdateProfile(null);
		}
	}

    /// <summary>
    /// The notify argument is not read, and the signature matches Action&lt;BaseNotify&gt; so this
    /// method can be passed straight to UIPopupPanelProfileEdit.Play.
    /// </summary>
    void UpdateProfile(GarmeLia.Common.BaseNotify notify)
    {
        // The SNS connect button is shown only to accounts that are not on an SNS platform.
        btnSNSConnect.SetActive(!AccountManager.Instance.IsPlatformSNS);
        btnProfileEdit.SetActive(true);

        labelPlayerName.text = AccountManager.Instance.m_playerName;
        labelPlayerGameID.text = AccountManager.Instance.MemberID.ToString();

        // For SNS accounts a non-empty platform nickname replaces the game player name set just
        // above.
        if (AccountManager.Instance.IsPlatformSNS && string.IsNullOrEmpty(AccountManager.Instance.NickName) == false)
        {
            labelPlayerName.text = AccountManager.Instance.NickName;
        }

        if (AccountManager.Instance.IsPlatformSNS == true)
        {
            // SNS accounts load their picture from a URL, and other accounts use a built-in image
            // chosen by index.
            ProfileImageManager.Instance.SetImage(ref textureProfileImgae, AccountManager.Instance.PlayerImageURL, textureProfileImgae.gameObject);
        }
        else
        {
            textureProfileImgae.mainTexture = AssetBundleManager.Instance.GetProfileImage(AccountManager.Instance.ProfileImage);
        }

        // With an empty country code the flag sprite keeps whatever it showed before.
        if (string.IsNullOrEmpty(AccountManager.Instance.CountryCode) == false)
        {
            spriteNational.spriteName = AccountManager.Instance.CountryCode;
        }


        if (onProfileRefresh != null)
            onProfileRefresh();
    }

    void OnClickFunction(GameObject go)
    {
        if (go == btnClose)
        {
            // 프로필 팝업 닫기
            Out();
        }
        else if(go == btnProfileEdit)
        {
            // 프로필 정보 수정 팝업 열기
            UIPopupPanelProfileEdit panel = UIPopupPanelManager.PlayPopup<UIPopupPanelProfileEdit>();

            // Passing UpdateProfile makes the edit popup refresh this panel after each saved
            // change.
            panel.Play(UpdateProfile);
        }
        else if(go == btnSNSConnect)
        {
            // SNS 연결 하기
            LoginManager.Instance.LoginFacebook(SceneManager.Instance.GoMainMenu);
        }
    }

    [System.Serializable]
    public class Slot
    {
        public UISprite sport;
        public UILabel name;
        public UILabel score;
    }
}

public static class UIPopupPanelProfileUtility
{
    /// <summary>
    /// Extension method that fills one slot, using the enum name as the localization term and
    /// formatting the score with group separators, so 12345 shows as "12,345" in a culture that
    /// uses commas.
    /// </summary>
    public static void Settings(this UIPopupPanelProfile.Slot slot, eSport sport, int score)
    {
        slot.sport.spriteName = CommonSpriteName.GetSportMark(sport);
        slot.name.text = LocalizationManager.GetTermTranslation(sport.ToString());
        slot.score.text = string.Format("{0:n0}", score);
    }
}
