/*
 * Sends the game's server requests through one Unity singleton and applies the server's replies to
 * the local managers. Most Request methods first check connectivity, bind the matching handler
 * into WebClientManager's EventDelegate, fill a request object and hand it to WebClientManager's
 * Command. The bound handler later copies the reply into AccountManager, SportRankingDataManager,
 * EquipManager, MailBoxManager and others, and runs LogErrorCode to stop the loading timeout and
 * show error popups. Most handlers then call OnResponseCallback, which fires the caller's
 * ResponseCallback once and clears it. Update drives WebClientManager each frame unless the
 * account is in offline mode.
 */
using Olympic.Common;
using GarmeLia.Common;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// PacketManager : 패킷 Controller
/// </summary>
public class PacketManager : MonoBehaviour
{
	/// <summary>
	/// Local error code for a lost connection. LogErrorCode casts it to eError, and a reply
	/// carrying it shows the disconnect message and returns to the title scene.
	/// </summary>
	public const int eError_Nerwork_Disconnected = -100;

	/// <summary>
	/// One-shot listener for the next reply. OnResponseCallback invokes it with the notify and then
	/// sets it to null, so a caller must assign it again before each request. There is only one
	/// slot, so when two requests are in flight the first reply that reaches OnResponseCallback
	/// consumes it.
	/// </summary>
	public System.Action<BaseNotify> ResponseCallback;

	/// <summary>
	/// Cached singleton reference, filled lazily by Instance.
	/// </summary>
	private static PacketManager	m_instance	= null;
	/// <summary>
	/// Lazy singleton accessor. The first read looks for an existing PacketManager in the loaded
	/// scenes. Only if none is found does it create a GameObject named PacketManager, add the
	/// component and mark it DontDestroyOnLoad. An instance found in a scene is cached but is not
	/// marked DontDestroyOnLoad by this getter.
	/// </summary>
	public static PacketManager Instance
	{
		get
		{
			if( null == m_instance )
			{
                // FindObjectOfType returns null when no active PacketManager exists, which leads
                // into the creation branch below.
                m_instance = FindObjectOfType(typeof(PacketManager)) as PacketManager;
                if (null == m_instance)
				{ 
                    GameObject _goInstance = new GameObject();
                    m_instance = _goInstance.AddComponent<PacketManager>();
                    _goInstance.name = "PacketManager";
                    // Keeps the created manager alive across scene loads, so later requests and
                    // their bound handlers reach the same instance.
                    DontDestroyOnLoad(_goInstance);
                }
			}
			return m_instance;
		}
	}

	/// <summary>
	/// The body is empty. A call through Instance still runs the getter, which finds or creates the
	/// manager.
	/// </summary>
	public void FakeInitialize()
	{
	}

	// Update : MonoBehaviour
	private void Update()
    {
	    // WebClientManager is advanced once per frame from here. In offline mode it is not updated
	    // at all.
	    if( !AccountManager.Instance.IsOfflineMode )
	    {
	        WebClientManager.Instance.Update();
	    }
	}

    /// <summary>
    /// 로그인
    /// </summary>
    public void Login()
    {
        // Request methods open with this check. When it fails, a disconnect popup is shown,
        // nothing is sent and ResponseCallback stays assigned.
        if (false == IsNetworkConnection())
            return;

        // The reply handler is bound before the request is built. The assignment replaces whatever
        // handler held that slot before.
        WebClientManager.Instance.EventDelegate.OnSynchronization = OnLogin;

        SynchronizationRequest sReq = new SynchronizationRequest();
        // A stored guest device ID is reused. Otherwise a fresh GUID string is sent for this
        // request only, because nothing here writes it back to AccountManager.
        if (!string.IsNullOrEmpty(AccountManager.Instance.m_DeviceID))
        {
            sReq.DeviceID = AccountManager.Instance.m_DeviceID;   // 게스트 계정ID
        }
        else
        {
            sReq.DeviceID = System.Guid.NewGuid().ToString();
        }

        // Without an access token the login is abandoned. A localized popup is shown whose
        // confirmation calls SceneManager.GoTitle, and no request is sent; the handler bound above
        // stays bound.
        if (string.IsNullOrEmpty(AccountManager.Instance.AccessToken))
        {
            string strMessage= I2.Loc.LocalizationManager.GetTermTranslation("LoginManager_NoneAccessToken");
            MessageBoxManager.Instance.PlayOkPopup(strMessage, SceneManager.Instance.GoTitle);
            return;
        }

        // Default store. The platform switch below overwrites it for Apple and Android runtimes
        // only.
        sReq.Store = eStore.None;
        sReq.LanguageCode = AccountManager.Instance.CountryCode;

        // A null or empty user ID is normalised to an empty string.
        sReq.SNSID = string.IsNullOrEmpty(AccountManager.Instance.UserId) ? string.Empty : AccountManager.Instance.UserId;
        sReq.Version = StoreInformation.Instance.ClientVersion;
        sReq.AccessToken = AccountManager.Instance.AccessToken;
        // IsPlatformSNS selects the Facebook friend mode; otherwise the in-game friend mode is
        // sent. GameStart and RequestRankResult make the same choice.
        sReq.Friend = AccountManager.Instance.IsPlatformSNS ? eFriend.Facebook : eFriend.Game;
        // Maps the Unity runtime platform to the OS type and store sent to the server. For
        // example, an Android device sends Android for both, while a Windows editor hits the
        // default and sends Windows with Store left at None.
        switch (Application.platform)
        {
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.OSXWebPlayer:
            case RuntimePlatform.OSXDashboardPlayer:
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.tvOS:
                {
                    sReq.OSType = eOS.IOS;
                    sReq.Store = eStore.IOS;
                    break;
                }
                
            case RuntimePlatform.Android:
                {
                    sReq.OSType = eOS.Android;
                    sReq.Store = eStore.Android;
                    break;
                }
                
            default:
                sReq.OSType = eOS.Windows;
                break;
        }

        // The profile image is reset to 0 and the account is saved before the request goes out. On
        // success OnLogin overwrites the image with the server's ImageIndex.
        AccountManager.Instance.ProfileImage = 0;
        AccountManager.Instance.SaveAccountInfo();
        AccountManager.Instance.Save();
    
        WebClientManager.Instance.Command.Synchronization(sReq);
    }

    /// <summary>
    /// 각 게임 시작
    /// </summary>
    /// <param name="sport"></param>
    public void GameStart(eSport sport)
    {
        if (false == IsNetworkConnection())
            return;

        // OnGameStart only logs errors and forwards the notify to ResponseCallback; it changes no
        // local state.
        WebClientManager.Instance.EventDelegate.OnGameStart = OnGameStart;

        GameStartRequest gSReq = new GameStartRequest();
        gSReq.Sport = sport;
        // Sends the keys of the items that EquipManager reports as active.
        gSReq.Items = EquipManager.Instance.GetActiveItemKeyList();
        gSReq.Friend = AccountManager.Instance.IsPlatformSNS ? eFriend.Facebook : eFriend.Game;

        WebClientManager.Instance.Command.GameStart(gSReq);
    }

    /// <summary>
    /// 각 게임 종료
    /// </summary>
    /// <param name="medal"></param>
    /// <param name="capacity"></param>
    public void GameFinish(eMedal medal,float capacity)
    {
        if (false == IsNetworkConnection())
            return;

        WebClientManager.Instance.EventDelegate.OnGameFinish = OnGameFinish;

        GameFinishRequest gameFinishReq = new GameFinishRequest();
        gameFinishReq.Medal = medal;
        // The capacity argument travels to the server as AiPoint.
        gameFinishReq.AiPoint = capacity;
        WebClientManager.Instance.Command.GameFinish(gameFinishReq);

        // These local counters change right after the request is handed off, without waiting for
        // the reply, so they change even if the server later reports failure. Gold sets the gold
        // flag and adds one to today's played-stage count. None adds one to the no-medal count.
        // Any other medal changes nothing here.
        switch (medal)
        {
            case eMedal.Gold:
                SportRankingDataManager.Instance.m_boolGoldMedalAcquired = true;
                AccountManager.Instance.m_todayPlayedStageCnt++;
                break;

            case eMedal.None:
                SportRankingDataManager.Instance.m_medalNotAcquredCount++;
                break;
            default:
                break;
        }
    }

	/// <summary>
	/// SNSRefresh Request
	/// </summary>
	public void RequestSNSRefresh( ref List<string> friendList )
	{
	    if( false == IsNetworkConnection() ) return;
	
	    WebClientManager.Instance.EventDelegate.OnFacebookRefresh = OnFacebookRefreshNotify;

        FacebookRefreshRequest snsRefreshReq = new FacebookRefreshRequest();
        // The caller's list object itself is placed in the request. The ref parameter is not
        // reassigned here.
        snsRefreshReq.FriendIDs = friendList;
		// Image URL and name are read from FacebookManager at the moment of the call.
		snsRefreshReq.ImageUrl	= FacebookManager.Instance.profileImageUrl;
		snsRefreshReq.Name		= FacebookManager.Instance.nickName;

	    WebClientManager.Instance.Command.FacebookRefresh(snsRefreshReq);
	}

    /// <summary>
    /// 계정 변경 서버에 변경을 보냅니다
    /// </summary>
    /// <param name="strSnsID"></param>
    /// <param name="strGuestDeviceID"></param>
    /// <param name="eSelectedPlatform"></param>
    public void RequestAccountChange(string strSnsID, string strGuestDeviceID, eAccount eSelectedPlatform)
    {
        if (false == IsNetworkConnection()) return;

        // OnAccountSwitchNotifyHandler only logs errors and forwards the reply; no local account
        // state is changed here.
        WebClientManager.Instance.EventDelegate.OnAccountSwitch = OnAccountSwitchNotifyHandler;

        AccountSwitchRequest accountSwitchRequest = new AccountSwitchRequest();
        accountSwitchRequest.Selected = eSelectedPlatform;
        accountSwitchRequest.SNSID = strSnsID;
        accountSwitchRequest.GuestID = strGuestDeviceID;

        WebClientManager.Instance.Command.AccountSwitch(accountSwitchRequest);
    }
    
    /// <summary>
    /// 광고 푸시 수신 설정
    /// </summary>
    public void RequestPushOnOff(bool isAdOn, bool isNightAdOn)
    {
        if (false == IsNetworkConnection()) return;

        WebClientManager.Instance.EventDelegate.OnPushOnOff = OnPushOnOff;

        PushOnOffRequest pushOnOffRequest = new PushOnOffRequest();
        pushOnOffRequest.IsOnOffAd = isAdOn;
        pushOnOffRequest.IsOnOffNightAd = isNightAdOn;
        // The timestamp is local device time from DateTime.Now, not UTC.
        pushOnOffRequest.UpdateDate = System.DateTime.Now;

        WebClientManager.Instance.Command.PushOnOff(pushOnOffRequest);
    }

    /// <summary>
    /// 프로필 변경
    /// </summary>
    public void RequestProfileChangeNickname(string strNickToChange)
    {
        if (false == IsNetworkConnection()) return;

        // On success the handler refreshes the nickname and country ticket flags and the pebble
        // count from the reply.
        WebClientManager.Instance.EventDelegate.OnProfileChange = OnProfileChangeNotifyHandler;

        ProfileChangeRequest profileChangeRequest = new ProfileChangeRequest();
        // Each single-field change sends a Datas list with one entry, typed by eProfile.
        profileChangeRequest.Datas = new List<ProfileData>();
        profileChangeRequest.Datas.Add(new ProfileData() { Type = eProfile.Nickname, Value = strNickToChange});

        WebClientManager.Instance.Command.ProfileChange(profileChangeRequest);
    }

    /// <summary>
    /// 프로필 변경
    /// </summary>
    public void RequestProfileChangeCountry(string strCountryToChange)
    {
        if (false == IsNetworkConnection()) return;

        WebClientManager.Instance.EventDelegate.OnProfileChange = OnProfileChangeNotifyHandler;

        ProfileChangeRequest profileChangeRequest = new ProfileChangeRequest();
        profileChangeRequest.Datas = new List<ProfileData>();
        profileChangeRequest.Datas.Add(new ProfileData() { Type = eProfile.Country, Value = strCountryToChange });

        WebClientManager.Instance.Command.ProfileChange(profileChangeRequest);
    }
    
    /// <summary>
    /// 프로필 변경
    /// </summary>
    public void RequestProfileChangeImage(int imageIndexToChange)
    {
        if (false == IsNetworkConnection()) return;

        WebClientManager.Instance.EventDelegate.OnProfileChange = OnProfileChangeNotifyHandler;

        ProfileChangeRequest profileChangeRequest = new ProfileChangeRequest();
        profileChangeRequest.Datas = new List<ProfileData>();
        // The image index is sent as its decimal string; for example 7 becomes "7".
        profileChangeRequest.Datas.Add(new ProfileData() { Type = eProfile.Image, Value = imageIndexToChange.ToString() });
        
        WebClientManager.Instance.Command.ProfileChange(profileChangeRequest);
    }
    
    /// <summary>
    /// 프로필 변경
    /// </summary>
    public void RequestProfileChange(string nickName, string country, int imageIndex)
    {
        if (false == IsNetworkConnection()) return;

        WebClientManager.Instance.EventDelegate.OnProfileChange = OnProfileChangeNotifyHandler;

        ProfileChangeRequest profileChangeRequest = new ProfileChangeRequest();
        profileChangeRequest.Datas = new List<ProfileData>();
        // All three fields go in one request, in the order nickname, country, image.
        profileChangeRequest.Datas.Add(new ProfileData() { Type = eProfile.Nickname, Value = nickName });
        profileChangeRequest.Datas.Add(new ProfileData() { Type = eProfile.Country, Value = country });
        profileChangeRequest.Datas.Add(new ProfileData() { Type = eProfile.Image, Value = imageIndex.ToString() });

        WebClientManager.Instance.Command.ProfileChange(profileChangeRequest);
    }
    
	/// <summary>
	/// 프로필 불러오기
	/// </summary>
	public void RequestProfileLoad()
	{
		if( false == IsNetworkConnection() ) return;

		WebClientManager.Instance.EventDelegate.OnProfileLoad = OnProfileLoadNotifyHandler;

		// The load request carries no fields. The reply's ticket flags are copied into
		// AccountManager only when Result is true.
		ProfileLoadRequest profileLoadRequest = new ProfileLoadRequest();

		WebClientManager.Instance.Command.ProfileLoad( profileLoadRequest );
	}

	/// <summary>
	/// Medal Ranking Country
	/// </summary>
	public void RequestMedalRankingCountry()
	{
	    if( false == IsNetworkConnection() ) return;

        // The reply is stored under the national tab, keyed by
        // SportRankingDataManager.selectedSportType rather than by anything in this request.
        WebClientManager.Instance.EventDelegate.OnRankMedalCountry = OnResponseMedalRankingCountry;

		RankMedalCountryRequest	rankMedalCountryReq	= new RankMedalCountryRequest();
        WebClientManager.Instance.Command.RankMedalCountry( rankMedalCountryReq );
	}

	/// <summary>
	/// Medal Ranking World
	/// </summary>
	public void RequestMedalRankingWorld()
	{
	    if( false == IsNetworkConnection() ) return;

        // The world reply is stored the same way, under the world tab.
        WebClientManager.Instance.EventDelegate.OnRankMedalWorld = OnResponseMedalRankingWorld;

		RankWorldRequest rankMedalWorldReq = new RankWorldRequest();
        WebClientManager.Instance.Command.RankMedalWorld( rankMedalWorldReq );
	}

	/// <summary>
	/// 국가 스포츠 
	/// </summary>
	/// <param name="sportType"></param>
	public void RequestSportRankingCountry( eSport sportType )
	{
	    if( false == IsNetworkConnection() ) return;

        // The handler stores the reply under SportRankingDataManager.selectedSportType rather than
        // sportType. That field has to name the same sport for the data to land in the right slot.
        WebClientManager.Instance.EventDelegate.OnRankSportCountry = OnResponseSportRankCountry;

		RankSportCountryRequest	sportRankCountryReq	= new RankSportCountryRequest();
		sportRankCountryReq.Sport = sportType;

        WebClientManager.Instance.Command.RankSportCountry( sportRankCountryReq );
	}

	/// <summary>
	/// 전세계 스포츠 
	/// </summary>
	/// <param name="sportType"></param>
	public void RequestSportRankingWorld( eSport sportType )
	{
	    if( false == IsNetworkConnection() ) return;

        // As with the country request, the reply is keyed by selectedSportType, not by sportType.
        WebClientManager.Instance.EventDelegate.OnRankSportWorld = OnResponseSportRankWorld;

		RankSportWorldRequest sportRankWorldReq	= new RankSportWorldRequest();
		sportRankWorldReq.Sport = sportType;

        WebClientManager.Instance.Command.RankSportWorld( sportRankWorldReq );
	}
    
	/// <summary>
	/// 게임 친구 랭킹
	/// </summary>
	public void RequestRankMedalGameFriend()
	{
	    if( false == IsNetworkConnection() ) return;

        // Replies are stored in the game-friend tab as medal rankings.
        WebClientManager.Instance.EventDelegate.OnRankMedalFriend = OnResponseMedalRankingFriend;

		RankMedalFriendRequest	rankMedalFriendReq	= new RankMedalFriendRequest();
        WebClientManager.Instance.Command.RankMedalFriend( rankMedalFriendReq );

	}
    
    public void RequestRankSportGameFriend(eSport sportType)
    {
        if( false == IsNetworkConnection() ) return;
	
	    // Replies are stored in the game-friend tab as sport rankings, keyed by selectedSportType.
	    WebClientManager.Instance.EventDelegate.OnRankSportFriend = OnResponseRankSportFriend;
	
	    RankSportFriendRequest rankSportFriendReq	= new RankSportFriendRequest();
	    rankSportFriendReq.Sport = sportType;
	    WebClientManager.Instance.Command.RankSportFriend(rankSportFriendReq);
    }

    /// <summary>
    /// 페이스북 친구 메달 랭킹
    /// </summary>
    public void RequestRankMedalFBFriend()
    {
		if( false == IsNetworkConnection() ) return;

		// Replies are stored in the Facebook-friend tab. First place also reports the FriendRank
		// achievement.
		WebClientManager.Instance.EventDelegate.OnRankMedalFacebook = OnResponseMedalRankingFBFriend;

		RankMedalFacebookRequest rankMedalFacebookReq = new RankMedalFacebookRequest();
		WebClientManager.Instance.Command.RankMedalFacebook( rankMedalFacebookReq );
    }
    
    /// <summary>
    /// 페이스북 친구 스포츠 랭킹
    /// </summary>
    public void RequestRankSportFBFriend(eSport sportType)
    {
        if( false == IsNetworkConnection() ) return;
		
        // Replies are stored in the Facebook-friend tab as sport rankings, keyed by
        // selectedSportType.
        WebClientManager.Instance.EventDelegate.OnRankSportFacebook = OnResponseRankSportFBFriend;
		
        RankSportFacebookRequest rankSportFacebookReq	= new RankSportFacebookRequest();
        rankSportFacebookReq.Sport = sportType;

        WebClientManager.Instance.Command.RankSportFacebook(rankSportFacebookReq);
    }
    
    /// <summary>
    /// 저번 주 랭킹 메달 레퍼런스 가져 오기
    /// </summary>
    public void RequestRankResult()
    {
        if( false == IsNetworkConnection() ) return;

        // OnRankResult stores last week's medal and sport results, but only when both lists are
        // present in the reply.
        WebClientManager.Instance.EventDelegate.OnRankResult = OnRankResult;

        RankResultRequest rankResultRequest = new RankResultRequest();
		rankResultRequest.Friend = AccountManager.Instance.IsPlatformSNS ? eFriend.Facebook : eFriend.Game;	// FB/LINE/Google-> eFriend.Social
        WebClientManager.Instance.Command.RankResult(rankResultRequest);
    }
    
    /// <summary>
    /// 인앱 구매 시작
    /// </summary>
    public void RequestShopPurchaseStart(int _shopID)
    {
        if( false == IsNetworkConnection() ) return;

        // If the server rejects the start, OnShopPurchaseStart shows a localized failure popup and
        // clears PurchaseManager's pending purchase state.
        WebClientManager.Instance.EventDelegate.OnShopPurchaseStart = OnShopPurchaseStart;

        ShopPurchaseStartRequest shopPurchaseStartRequest = new ShopPurchaseStartRequest();
        shopPurchaseStartRequest.ShopID = _shopID;

        WebClientManager.Instance.Command.ShopPurchaseStart(shopPurchaseStartRequest);
    }

    /// <summary>
    /// 인앱 구매 완료
    /// </summary>
    public void RequestShopPurchaseEnd(string _payLoad, string _token, int _shopID)
    {
        if( false == IsNetworkConnection() ) return;
	
	    WebClientManager.Instance.EventDelegate.OnShopPurchaseEnd = OnShopPurchaseEnd;
    
        ShopPurchaseEndRequest shopPurchaseEndRequest = new ShopPurchaseEndRequest();
        PurchaseData _purchaseData = new PurchaseData();
        _purchaseData.DeveloperPayload = _payLoad;
        _purchaseData.PurchaseToken = _token;

		// The receipt travels as PurchaseData holding the payload and the token, together with the
		// account's access token.
		shopPurchaseEndRequest.AccessToken = AccountManager.Instance.AccessToken;
		shopPurchaseEndRequest.PurchaseInfo = _purchaseData;
        shopPurchaseEndRequest.ShopID = _shopID;
        // IsLine is true only when LoginType equals the exact string LINE. The comparison is
        // case-sensitive.
        shopPurchaseEndRequest.IsLine = AccountManager.Instance.LoginType.Equals("LINE");
        shopPurchaseEndRequest.Region = AccountManager.Instance.GetRegion();
        WebClientManager.Instance.Command.ShopPurchaseEnd(shopPurchaseEndRequest);

    }
    
    /// <summary>
    /// 펫블 구매
    /// </summary>
    public void RequestShopPurchase(int _shopID)
    {
        if( false == IsNetworkConnection() ) return;

        // The shop ID is kept in PurchaseManager because OnShopPurchase reads it back to look up
        // the price. OnShopPurchase clears it after the callback runs.
        PurchaseManager.Instance.ShopID = _shopID;

        WebClientManager.Instance.EventDelegate.OnShopPurchase = OnShopPurchase;

        ShopPurchaseRequest shopPurchaseReq = new ShopPurchaseRequest();
        shopPurchaseReq.ShopID = _shopID;

        WebClientManager.Instance.Command.ShopPurchase(shopPurchaseReq);
    }

    /// <summary>
    /// 우편함 불러오기
    /// </summary>
    public void RequestMailboxLoad()
    {
        if( false == IsNetworkConnection() ) return;

        // Starts a loading indicator keyed MailBoxLoad. OnMailboxLoad stops it with the same key,
        // so both strings must stay equal.
        NetworkLoading.Play( "MailBoxLoad", 0.0f );

        WebClientManager.Instance.EventDelegate.OnMailboxLoad = OnMailboxLoad;

        MailboxLoadRequest mailboxLoadReq = new MailboxLoadRequest();
        WebClientManager.Instance.Command.MailboxLoad( mailboxLoadReq );
    }
    
    /// <summary>
    /// 메일 일괄 수령
    /// </summary>
    public void RequestMailboxReceive( List<long> mailList )
    {
        if( false == IsNetworkConnection() ) return;

        WebClientManager.Instance.EventDelegate.OnMailboxReceive = OnMailboxReceive;

        MailboxReceiveRequest mailboxReceiveReq = new MailboxReceiveRequest();
        // The handler does not read this list back. It grants rewards from
        // MailBoxManager.DeleteMailList, so that list has to hold the same mails for the local
        // totals to match.
        mailboxReceiveReq.MailList = mailList;

        WebClientManager.Instance.Command.MailboxReceive( mailboxReceiveReq );
    }

    /// <summary>
    /// 응모하기
    /// </summary>
    public void RequestRewardCenter()
    {
        if( false == IsNetworkConnection() ) return;

        // On success with a received item, the handler stores the item, restarts the reward-center
        // cooldown and raises the mail flag.
        WebClientManager.Instance.EventDelegate.OnRewardCenter = OnRewardCenter;

        RewardCenterRequest rewardCenterReq = new RewardCenterRequest();
        WebClientManager.Instance.Command.RewardCenter( rewardCenterReq );
    }
    
    /// <summary>
    /// FB 스테미나 보내기
    /// </summary>
    public void RequestFBStaminaSend(ref List<string> _sendingList)
    {
        if ( false == IsNetworkConnection() )
            return;
        
        WebClientManager.Instance.EventDelegate.OnStaminaGift = OnSendStamina;

        StaminaGiftRequest staminaGiftReq = new StaminaGiftRequest();
		// String IDs become longs and zero IDs are dropped; for example ["123", "0", "45"] sends
		// [123, 45]. long.Parse throws on a null or non-numeric entry, which ends the method
		// before anything is sent.
		staminaGiftReq.Friends = new List<long>();
        for (int i = 0; i < _sendingList.Count; i++)
        {
		    long id = long.Parse(_sendingList[i]);
		    if( id != 0 )
            	staminaGiftReq.Friends.Add( id );
        }
        
        WebClientManager.Instance.Command.StaminaGift(staminaGiftReq);
    }

    /// <summary>
    /// FB 스테미나 요청
    /// </summary>
    public void RequestFBStaminaRequest(ref List<string> _requestingList)
    {
        if ( false == IsNetworkConnection() ) return;
        
        // The StaminaDemand reply is dispatched to OnStaminaDemand.
        WebClientManager.Instance.EventDelegate.OnStaminaDemand = OnRequestingStamina;

        StaminaDemandRequest staminaDemandReq = new StaminaDemandRequest();
		staminaDemandReq.Friends = new List<long>();
        // Same conversion as in RequestFBStaminaSend: zero IDs are skipped, and a non-numeric
        // entry throws before the request is sent.
        for (int i = 0; i < _requestingList.Count; i++)
        {
		    long id = long.Parse(_requestingList[i]);
		    if( id != 0 )
				staminaDemandReq.Friends.Add( id );
        }

        WebClientManager.Instance.Command.StaminaDemand(staminaDemandReq);
    }

    /// <summary>
    /// 크로스프로모션
    /// </summary>
    public void RequestCrossPromotion()
    {
        if ( false == IsNetworkConnection() )
            return;

        // The reply handler only logs errors and forwards the notify.
        WebClientManager.Instance.EventDelegate.OnCrossPromotion = OnCrossPromotion;

        CrossPromotionRequest crossPromotionReq = new CrossPromotionRequest();
        WebClientManager.Instance.Command.CrossPromotion( crossPromotionReq );
    }
    
    /// <summary>
    /// 계정 정보
    /// </summary>
    public void RequestAccountLoad(string strMemberID)
    {
        if( false == IsNetworkConnection() )
            return;

        // The member ID is passed through as given. The reply is only logged and forwarded.
        WebClientManager.Instance.EventDelegate.OnAccountLoad = OnAccountLoad;

        AccountLoadRequest req = new AccountLoadRequest();
        req.MemberID = strMemberID;
        WebClientManager.Instance.Command.AccountLoad( req );
    }
    
    /// <summary>
    /// 소모 아이템 구매
    /// </summary>
    public void RequestConsumableItemPurchase(eConsumableItem eItemType)
    {
        if( false == IsNetworkConnection() )
            return;

		// On success the handler swaps in the server's item entry and deducts the table's BuyCost
		// from the local pebble count.
		WebClientManager.Instance.EventDelegate.OnConsumableItemPurchase = OnConsumableItemPurchase;

        ConsumableItemPurchaseRequest req = new ConsumableItemPurchaseRequest();
        req.ItemKey = eItemType;
        WebClientManager.Instance.Command.ConsumableItemPurchase( req );
    }
    
    
    /// <summary>
    /// 장비 레벨업
    /// </summary>
    public void RequestEquipLevelUp(eSport sportType)
    {
        if( false == IsNetworkConnection() )
            return;

	    // On success the handler replaces the matching equipment entry with the server's data and
	    // marks it as levelled up.
	    WebClientManager.Instance.EventDelegate.OnEquipLevelUp = OnEquipLevelUp;

        EquipLevelUpRequest req = new EquipLevelUpRequest();
        req.SportKey = sportType;
        WebClientManager.Instance.Command.EquipLevelUp( req );

    }
    
    /// <summary>
    /// 웹뷰
    /// </summary>
    public void RequestWebview()
    {
        if( false == IsNetworkConnection() )
            return;

        // The webview reply is only logged and forwarded.
        WebClientManager.Instance.EventDelegate.OnWebView = OnOpenWebview;
        WebViewRequest req = new WebViewRequest();
        WebClientManager.Instance.Command.WebView( req );
    }
    

    /// <summary>
    /// LINE 타임라인 요청
    /// </summary>
    public void RequestLINETimeline( int _feedNo, string _objectText )
    {
        if( false == IsNetworkConnection() )
            return;

        // The reply is only logged and forwarded; a failed post gets its own popup in
        // LogErrorCode.
        WebClientManager.Instance.EventDelegate.OnLINETimeline = OnLINETimeline;

        LINETimelineRequest lineTimelineRequest = new LINETimelineRequest();
        lineTimelineRequest.AccessToken = string.Empty;   // no LINE token: the LINE login (LineManager.cs) is left out of the build
        lineTimelineRequest.Device      = string.Empty;
        lineTimelineRequest.FeedNo      = _feedNo;
        lineTimelineRequest.ObjectText  = _objectText;
        // Region comes from AccountManager.GetRegion, as in RequestShopPurchaseEnd.
        lineTimelineRequest.Region      = AccountManager.Instance.GetRegion();
        WebClientManager.Instance.Command.LINETimeline( lineTimelineRequest );
    }
    
    /// <summary>
    /// 크로스프로모션 보상
    /// </summary>
    public void RequestCrossPromotionReward()
    {
        // Its reply handler only runs LogErrorCode.
        WebClientManager.Instance.EventDelegate.OnCrossPromotionReward = OnCrossPromotionReward;

        CrossPromotionRewardRequest req = new CrossPromotionRewardRequest();
        WebClientManager.Instance.Command.CrossPromotionReward( req );

    }
    
    #region Response Callback Function
    /// <summary>
    /// Applies the login reply to local state. On success it refreshes account, stamina, currency,
    /// flags, promotion data, medals, equipment and items from the reply. OnResponseCallback runs
    /// at the end whether or not Result is true.
    /// </summary>
    private void OnLogin(SynchronizationNotify notify)
    {
        LogErrorCode(notify);
        string strMessage;
        // Block_User is checked before Result. The early return shows a popup that quits the
        // application when confirmed, and it skips OnResponseCallback, so the caller's callback
        // does not run.
        switch ((eError)notify.ErrorCode)
        {
            case eError.Block_User:
                strMessage = I2.Loc.LocalizationManager.GetTermTranslation("Error_BlockUser");
                MessageBoxManager.Instance.PlayOkPopup(strMessage, Application.Quit);
                return;
        }
    
        if (notify.Result)
        {
            // The server sends a two-letter country code, which is converted to three letters
            // through the country table and saved. An unknown code yields null and leaves the
            // stored code unchanged.
            if (notify.CountryCode != null)
            {
                BaseCommon.BaseCountry_Code countryCode = TableManager.Instance.Country.GetCode2(notify.CountryCode);
                if (countryCode != null)
                {
                    AccountManager.Instance.CountryCode = countryCode.CountryCode3;
					AccountManager.Instance.Save();
                }
            }
    
			// An empty nickname keeps the locally stored player name.
			if (!string.IsNullOrEmpty(notify.Nickname))
			{
				AccountManager.Instance.m_playerName = notify.Nickname;
			}
    
            AccountManager.Instance.ProfileImage                = notify.ImageIndex;
            // CurrentStamina is set first, then Calc and SetRemainTime are given the same stamina
            // and the server's remaining-time stamp.
            AccountManager.Instance.StaminaData.CurrentStamina = notify.Stamina;
            AccountManager.Instance.StaminaData.Calc(notify.Stamina);
            AccountManager.Instance.StaminaData.SetRemainTime( notify.RemainStaminaTimeTS );
    
            AccountManager.Instance.m_Pebble         = notify.Pebble;
            AccountManager.Instance.m_isRankingResult    = notify.IsResult;
            AccountManager.Instance.m_isMail             = notify.IsMail;
            // m_nationChanged is the inverse of IsNewbie, so a newbie gets false.
            AccountManager.Instance.m_nationChanged  = !notify.IsNewbie;
            AccountManager.Instance.IsDoubleEvent        = notify.IsDoubleEvent;
            AccountManager.Instance.CountryByIP = TableManager.Instance.Country.GetCode2(notify.CountryByIP).CountryCode3;
            AccountManager.Instance.RewardCenter.Settings(notify.RemainRewardCenterTimeTS);
            AccountManager.Instance.IsReviewServer = notify.IsReviewServer; 
            AccountManager.Instance.StoreURL       = notify.ClientReviewUrl;
            GameData.Instance.GameLevel                    = notify.GameLevels;
            // 광고 관련
            PluginAppsflyerManager.Instance.ImageUrl       = notify.PromotionImageUrl;
            PluginAppsflyerManager.Instance.DownloadUrl    = notify.PromotionDownloadUrl;
            PluginAppsflyerManager.Instance.IsReward       = notify.IsPromotionReward;
			if( notify.Medal != null )
			{
				SportRankingDataManager.Instance.AssignMyTotalMedalCurrent( ref notify.Medal );
			}
    
            if (notify.Equips != null)
            {
                // The equipment list is rebuilt from scratch. Each entry starts with bLevelUp
                // false, unlike the entries that OnEquipLevelUp creates.
                EquipManager.Instance.m_listPlayerEqups.Clear();
                for (int i = 0; i < notify.Equips.Count; i++)
                {
                    EquipDataAddLevelUp equipdata = new EquipDataAddLevelUp();
                    equipdata.bLevelUp = false;
                    equipdata.Level = notify.Equips[i].Level;
                    equipdata.Point = notify.Equips[i].Point;
                    equipdata.SportKey = notify.Equips[i].SportKey;
                    EquipManager.Instance.m_listPlayerEqups.Add(equipdata);
                }
            }
    
            if (notify.Items != null)
            {
                // The old list is cleared, and the field then points at the reply's own list
                // object, not a copy. The loop copies the remaining times of the ChanceUp and
                // ChanceStart items into AccountManager; other item keys are ignored.
                EquipManager.Instance.m_listPlayerItems.Clear();
                EquipManager.Instance.m_listPlayerItems = notify.Items;
                for (int i = 0; i < notify.Items.Count; i++)
                {
                    switch (notify.Items[i].ItemKey)
                    {
                        case eConsumableItem.ChanceUp:
                            AccountManager.Instance.m_RemainTimeToChangeUpItem = notify.Items[i].RemainTimeTS;
                            break;
                        case eConsumableItem.ChanceStart:
                            AccountManager.Instance.m_RemainTimeToChanceStartItem = notify.Items[i].RemainTimeTS;
                            break;
                    }
                }
            }
    
            // Whether each chance item is in use comes from the local options, not from the reply.
            EquipManager.Instance.IsChanceActivateItemUsing = OptionManager.Instance.IsChanceStartUsing;
            EquipManager.Instance.IsChanceUpItemUsing = OptionManager.Instance.IsChanceUpUsing;
        }
        OnResponseCallback(notify);
    }
    
    private void OnGameStart(GameStartNotify notify)
    {
        LogErrorCode(notify);
        OnResponseCallback(notify);
    }
    
    private void OnGameFinish(GameFinishNotify notify)
    {
        LogErrorCode(notify);
    
        if (notify.Result)
        { 
            SportRankingDataManager.Instance.isRiseRank = notify.IsRiseRank;
    
            // When the player rose in rank, a two-entry list is built: first the player's own row
            // filled from local profile data, then the row just below. Null or empty name and URL
            // values become empty strings.
            if (SportRankingDataManager.Instance.isRiseRank)
            {
                List<RankSport> listRank = new List<RankSport>();
    
                // MyRank is modified in place inside the reply before it is stored.
                notify.MyRank.CountryCode       = AccountManager.Instance.CountryCode;
                notify.MyRank.ImageIndex        = AccountManager.Instance.ProfileImage;
                notify.MyRank.Nickname          = string.IsNullOrEmpty( AccountManager.Instance.m_playerName) ? string.Empty : AccountManager.Instance.m_playerName;
                notify.MyRank.ProfileImageUrl   = string.IsNullOrEmpty( AccountManager.Instance.PlayerImageURL) ? string.Empty : AccountManager.Instance.PlayerImageURL;
                notify.MyRank.ProfileName       = string.IsNullOrEmpty( FacebookManager.Instance.nickName) ? string.Empty : FacebookManager.Instance.nickName;
    
                listRank.Add(notify.MyRank);
    
                // 국적코드 3자리 변환
                BaseCommon.BaseCountry_Code _bcc;
                // BelowRank arrives with a two-letter code and is changed to three letters here.
                // An unknown code makes _bcc null and leaves the code as it is.
                _bcc = TableManager.Instance.Country.GetCode2(notify.BelowRank.CountryCode);
                if (_bcc != null) notify.BelowRank.CountryCode = _bcc.CountryCode3;
                listRank.Add(notify.BelowRank);
    
                SportRankingDataManager.Instance.AssignRankingChangeData(ref listRank);
            }
    
			if( notify.Medal != null )
			{
				// The stored medal list is cleared first, then the reply's medal totals are
				// assigned.
				SportRankingDataManager.Instance.ClearList();
				SportRankingDataManager.Instance.AssignAllMyData( ref notify.Medal );
			}
    
            // Equipment is updated on every successful reply, and IsEquipLevelUp tells
            // EquipManager whether a level-up happened.
            EquipManager.Instance.UpdateEquipInfo(notify.Equip, notify.IsEquipLevelUp);
        }
    
        OnResponseCallback(notify);
    }
    
    
    private void OnFacebookRefreshNotify(FacebookRefreshNotify notify)
    {
        LogErrorCode(notify);
        OnResponseCallback(notify);
    }
    
    private void OnLineRefreshNofity(LINERefreshNotify notify)
    {
        LogErrorCode(notify);
        OnResponseCallback(notify);
    }
    
    private void OnPushOnOff(PushOnOffNotify notify)
    {
        LogErrorCode(notify);
        OnResponseCallback(notify);
    }

    private void OnAccountSwitchNotifyHandler(AccountSwitchNotify notify)
    {
        LogErrorCode(notify);
        OnResponseCallback(notify);
    }

    private void OnProfileChangeNotifyHandler(ProfileChangeNotify notify)
    {
        LogErrorCode(notify);
        if (notify.Result)
        {
            AccountManager.Instance.HasNicknameTicket = notify.HasNicknameTicket;
            AccountManager.Instance.HasCountryTicket = notify.HasCountryTicket;
            AccountManager.Instance.m_Pebble = notify.Pebble;
        }
        OnResponseCallback(notify);
    }
    private void OnProfileLoadNotifyHandler(ProfileLoadNotify notify)
    {
        if (notify.Result)
        {
            AccountManager.Instance.HasNicknameTicket = notify.HasNicknameTicket;
            AccountManager.Instance.HasCountryTicket = notify.HasCountryTicket;
        }
        LogErrorCode(notify);
        OnResponseCallback(notify);
    }
    private void OnResponseMedalRankingCountry(RankMedalCountryNotify notify)
    {
        if (notify.Result)
        {
            // An EndTimeTS of zero leaves the previous ranking remaining time in place. The same
            // rule holds in every ranking handler below.
            if (notify.EndTimeTS != 0)
            {
                AccountManager.Instance.m_RankingRemainTimeTS = notify.EndTimeTS;
            }
    
            if (notify.Ranks != null)
            {
                SportRankingDataManager.Instance.SetRankData<RankMedal>(ERankType.eNational, SportRankingDataManager.Instance.selectedSportType, notify.Ranks);
            }
    
            if (notify.MyRank != null)
            {
                SportRankingDataManager.Instance.SetMyRankData<RankMedal>(ERankType.eNational, SportRankingDataManager.Instance.selectedSportType, ref notify.MyRank);
                // First place in the national ranking reports the NationRank achievement when the
                // store platform is Android or iOS. Both Google Play Games and Game Center
                // managers are called on either platform.
                if (notify.MyRank.Rank == 1)
                {
                    if (CommonDefine.GetPlatform() == eStore.Android || CommonDefine.GetPlatform() == eStore.IOS)
                    {
                        GooglePlayGameServiceManager.Instance.SetAchievement(CommonDefine.AchievementType.NationRank, 100);
                        iOSGameCenterManager.Instance.SetAchievement(CommonDefine.AchievementType.NationRank, 1);
                    }
                }
            }
        }
    
        // In the ranking handlers LogErrorCode runs after the data is stored, so the loading
        // timeout stops only once the local state has been updated.
        LogErrorCode(notify);
        OnResponseCallback(notify);
    }
    
    private void OnResponseMedalRankingWorld(RankWorldNotify notify)
    {
        if (notify.Result)
        {
            if (notify.EndTimeTS != 0)
            {
                AccountManager.Instance.m_RankingRemainTimeTS = notify.EndTimeTS;
            }
    
            if (notify.Ranks != null)
            {
                SportRankingDataManager.Instance.SetRankData<RankMedal>(ERankType.eWorld, SportRankingDataManager.Instance.selectedSportType, notify.Ranks);
            }
            if (notify.MyRank != null)
            {
                SportRankingDataManager.Instance.SetMyRankData<RankMedal>(ERankType.eWorld, SportRankingDataManager.Instance.selectedSportType, ref notify.MyRank);
                // First place in the world ranking reports WorldRank in the same way.
                if (notify.MyRank.Rank == 1)
                {
                    if (CommonDefine.GetPlatform() == eStore.Android || CommonDefine.GetPlatform() == eStore.IOS)
                    {
                        GooglePlayGameServiceManager.Instance.SetAchievement(CommonDefine.AchievementType.WorldRank, 100);
                        iOSGameCenterManager.Instance.SetAchievement(CommonDefine.AchievementType.WorldRank, 1);
                    }
                }
            }
        }
    
        LogErrorCode(notify);
        OnResponseCallback(notify);
    
    }
    
    private void OnResponseMedalRankingFriend(RankMedalFriendNotify notify)
    {
        if (notify.Result)
        {
            if (notify.EndTimeTS != 0)
            {
                AccountManager.Instance.m_RankingRemainTimeTS = notify.EndTimeTS;
            }
    
            if (notify.Ranks != null)
            {
                SportRankingDataManager.Instance.SetRankData<RankMedal>(ERankType.eGameFriend, SportRankingDataManager.Instance.selectedSportType,notify.Ranks);
            }
    
            if (notify.MyRank != null)
            {
                SportRankingDataManager.Instance.SetMyRankData<RankMedal>(ERankType.eGameFriend, SportRankingDataManager.Instance.selectedSportType, ref notify.MyRank);       
            }
        }
    
        LogErrorCode(notify);
        OnResponseCallback(notify);
    
    }
    
    private void OnResponseRankSportFriend(RankSportFriendNotify notify)
    {
        if (notify.Result)
        {
            if (notify.EndTimeTS != 0)
            {
                AccountManager.Instance.m_RankingRemainTimeTS = notify.EndTimeTS;
            }
    
            if (notify.Ranks != null)
            {
                SportRankingDataManager.Instance.SetRankData<RankSport>(ERankType.eGameFriend, SportRankingDataManager.Instance.selectedSportType, notify.Ranks);
            }
    
            if (notify.MyRank != null)
            {
                SportRankingDataManager.Instance.SetMyRankData<RankSport>(ERankType.eGameFriend, SportRankingDataManager.Instance.selectedSportType, ref notify.MyRank);
            }
        }
        LogErrorCode(notify);
        OnResponseCallback(notify);
    }
    
    private void OnResponseMedalRankingFBFriend(RankMedalFacebookNofity notify)
    {
        if (notify.Result)
        {
            if (notify.EndTimeTS != 0)
            {
                AccountManager.Instance.m_RankingRemainTimeTS = notify.EndTimeTS;
            }
    
            if (notify.Ranks != null)
            {
                SportRankingDataManager.Instance.SetRankData<RankMedal>(ERankType.eFBFriend, SportRankingDataManager.Instance.selectedSportType,notify.Ranks);
            }
    
            if (notify.MyRank != null)
            {
                SportRankingDataManager.Instance.SetMyRankData<RankMedal>(ERankType.eFBFriend, SportRankingDataManager.Instance.selectedSportType, ref notify.MyRank);
				// Here the rank itself, which is 1 at this point, is passed as the achievement
				// value.
				if( notify.MyRank.Rank == 1 )
				{
					if( CommonDefine.GetPlatform() == eStore.Android || CommonDefine.GetPlatform() == eStore.IOS )
					{
						GooglePlayGameServiceManager.Instance.SetAchievement( CommonDefine.AchievementType.FriendRank, notify.MyRank.Rank );
                        iOSGameCenterManager.Instance.SetAchievement(CommonDefine.AchievementType.FriendRank, notify.MyRank.Rank);
					}
				}
            }
        }
    
        LogErrorCode(notify);
        OnResponseCallback(notify);
    
    }
    
    private void OnResponseRankSportFBFriend(RankSportFacebookNotify notify)
    {
        if (notify.Result)
        {
            if (notify.EndTimeTS != 0)
            {
                AccountManager.Instance.m_RankingRemainTimeTS = notify.EndTimeTS;
            }
    
            if (notify.Ranks != null)
            {
                SportRankingDataManager.Instance.SetRankData<RankSport>(ERankType.eFBFriend, SportRankingDataManager.Instance.selectedSportType,notify.Ranks);
            }
    
            if (notify.MyRank != null)
            {
                SportRankingDataManager.Instance.SetMyRankData<RankSport>(ERankType.eFBFriend, SportRankingDataManager.Instance.selectedSportType, ref notify.MyRank);
            }
        }
    
        LogErrorCode(notify);
        OnResponseCallback(notify);
    }
    
    private void OnResponseSportRankWorld(RankSportWorldNotify notify)
    {
        if (notify.Result)
        {
            if (notify.EndTimeTS != 0)
            {
                AccountManager.Instance.m_RankingRemainTimeTS = notify.EndTimeTS;
            }
    
            if (notify.Ranks != null)
            {
                SportRankingDataManager.Instance.SetRankData<RankSport>(ERankType.eWorld, SportRankingDataManager.Instance.selectedSportType,notify.Ranks);
            }
    
            if (notify.MyRank != null)
            {
                SportRankingDataManager.Instance.SetMyRankData<RankSport>(ERankType.eWorld, SportRankingDataManager.Instance.selectedSportType, ref notify.MyRank);
            }
        }
    
        LogErrorCode(notify);
        OnResponseCallback(notify);
    }
    
    private void OnResponseSportRankCountry(RankSportCountryNotify notify)
    {
        if (notify.Result)
        {
            if (notify.EndTimeTS != 0)
            {
                AccountManager.Instance.m_RankingRemainTimeTS = notify.EndTimeTS;
            }
    
            if (notify.Ranks != null)
            {
                SportRankingDataManager.Instance.SetRankData<RankSport>(ERankType.eNational, SportRankingDataManager.Instance.selectedSportType,notify.Ranks);
            }
    
            if (notify.MyRank != null)
            {
                SportRankingDataManager.Instance.SetMyRankData<RankSport>(ERankType.eNational, SportRankingDataManager.Instance.selectedSportType, ref notify.MyRank);
            }
        }
        LogErrorCode(notify);
        OnResponseCallback(notify);
    }
    
    private void OnRankResult(RankResultNotify notify)
    {
        if (notify.Result)
        {
            // Last week's data is stored only if both the medal and the sport results are present;
            // if either one is missing, both are skipped.
            if (notify.RankResult.Medal != null && notify.RankResult.Sports != null)
            {
                SportRankingDataManager.Instance.AssignMyLastWeekMedalData(ref notify.RankResult.Medal);
                SportRankingDataManager.Instance.AssignMyLastWeekScoreData(ref notify.RankResult.Sports);
            }
        }
        LogErrorCode(notify);
        OnResponseCallback(notify);
    
    }
    
    private void OnShopPurchaseStart(ShopPurchaseStartNotify notify)
    {
        // Only failure is handled locally; a successful start changes no state here.
        if ( !notify.Result )
        {
            MessageBoxManager.Instance.PlayOkPopup(I2.Loc.LocalizationManager.GetTermTranslation( "Fail" ));
            PurchaseManager.Instance.Clear();
        }
    
        LogErrorCode( notify );
        OnResponseCallback( notify );
    }
    
    private void OnShopPurchaseEnd(ShopPurchaseEndNotify notify)
    {
        // A completed purchase raises the mail flag. A failure shows the popup and clears the
        // pending purchase.
        if (notify.Result)
        {
            AccountManager.Instance.m_isMail = true;
        }
        else
        {
            MessageBoxManager.Instance.PlayOkPopup(I2.Loc.LocalizationManager.GetTermTranslation("Fail"));
            PurchaseManager.Instance.Clear();
        }
    
        LogErrorCode( notify );
        OnResponseCallback( notify );
    
    }
    
    private void OnShopPurchase( ShopPurchaseNotify notify )
    {
        if (notify.Result)
        {
            AccountManager.Instance.m_isMail = true;
            // The price is looked up from the shop ID saved by RequestShopPurchase and subtracted
            // locally after a cast to int; for example, 1000 pebbles and a price of 300 leave 700.
            BaseCommon.BaseShop bShop = TableManager.Instance.ShopTable.GetBaseShop( PurchaseManager.Instance.ShopID );
            AccountManager.Instance.m_Pebble -= (int)bShop.Price;
        }
        LogErrorCode( notify );
        OnResponseCallback( notify );
        // Cleared after the callback, so the callback can still read PurchaseManager.ShopID.
        PurchaseManager.Instance.Clear();
    }
    
    private void OnMailboxLoad( MailboxLoadNotify notify )
    {
        // The indicator stops before anything else, whether the load succeeded or not.
        NetworkLoading.Stop( "MailBoxLoad" );
    
        if( notify.Result )
        {
            MailBoxManager.Instance.Init( notify.MailList );
        }
    
        LogErrorCode( notify );
        OnResponseCallback( notify );
    }
    
    private void OnMailboxReceive( MailboxReceiveNotify notify )
    {
        if( notify.Result )
        {
            // Rewards are taken from DeleteMailList, not from the reply. Demand-type mails grant
            // nothing; every other mail passes its item type, key and amount to GiveItem.
            List<MailboxMemberData> _DeleteList = MailBoxManager.Instance.DeleteMailList;
    
            for( int i = 0; i < _DeleteList.Count; ++i )
            {
                if( _DeleteList[ i ].Type != eMailType.Demand )
                {
                    GiveItem( _DeleteList[ i ].ItemType, _DeleteList[ i ].ItemKey, _DeleteList[ i ].Amount );
                }
            }
    
            MailBoxManager.Instance.Delete();
        }
    
        LogErrorCode( notify );
        OnResponseCallback( notify );
        // DeleteClear runs after the callback, whether or not Result was true.
        MailBoxManager.Instance.DeleteClear();
    
        // The mail flag is recomputed from the mails that remain; for example, 0 mails gives false
        // and 3 gives true.
        AccountManager.Instance.m_isMail = 0 < MailBoxManager.Instance.TotalMailCount;
    }
    
    private void OnRewardCenter( RewardCenterNotify notify )
    {
        if( notify.Result )
        {
            if( notify.ReceivedItem != null )
            {
                AccountManager.Instance.m_saveItemInformation = notify.ReceivedItem;
                // The cooldown restarts from the configured GameConfig value rather than from a
                // time in the reply.
                AccountManager.Instance.RewardCenter.Settings( TableManager.Instance.GameConfig.GetRewardCenterCooltime() );
                AccountManager.Instance.m_isMail = true;
            }
        }
    
        LogErrorCode( notify );
        OnResponseCallback( notify );
    }
    
    private void OnSendStamina( StaminaGiftNotify notify )
    {
        LogErrorCode( notify );
        OnResponseCallback( notify );
    }

    private void OnRequestingStamina( StaminaDemandNotify notify )
    {
        LogErrorCode( notify );
        OnResponseCallback( notify );
    }
    
    private void OnCrossPromotion( CrossPromotionNotify notify )
    {
        LogErrorCode( notify );
        if( notify.Result )
        {
        }
        OnResponseCallback( notify );
    }
    
    private void OnAccountLoad( AccountLoadLNotify notify )
    {
        LogErrorCode( notify );
        OnResponseCallback( notify );
    }
    
    private void OnConsumableItemPurchase( ConsumableItemPurchaseNotify notify )
    {
        if( notify.Result )
        {
            if( notify.Item != null )
            {
                // The purchased item replaces the existing entry with the same key, so the updated
                // entry moves to the end of the list. If no entry with that key exists, nothing is
                // added and no pebbles are deducted.
                ConsumableItemData _data = EquipManager.Instance.m_listPlayerItems.Find( x => x.ItemKey.Equals( notify.Item.ItemKey ) );
    
                if( _data != null )
                {
                    EquipManager.Instance.m_listPlayerItems.Remove( _data );
                    EquipManager.Instance.m_listPlayerItems.Add( notify.Item );
    
                    // The cost is read from the consumable table by the item key as an int and
                    // subtracted locally. A missing table row leaves the pebble count unchanged.
                    BaseCommon.BaseConsumableitem _bci = TableManager.Instance.BaseConsumableitems.Find( x => x.ItemKey.Equals( ( int )_data.ItemKey ) );
                    if( _bci != null )
                    {
                        int _addPebble = _bci.BuyCost;
                        AccountManager.Instance.m_Pebble -= _addPebble;
                    }
                }
            }
        }
        LogErrorCode( notify );
        OnResponseCallback( notify );
    }
    
    private void OnEquipLevelUp( EquipLevelUpNotify notify )
    {
        if( notify.Result )
        {
            if( notify.Equip != null )
            {
                // The entry for the same sport is removed and a fresh one with bLevelUp true is
                // appended. With no matching entry, nothing changes.
                EquipDataAddLevelUp _data = EquipManager.Instance.m_listPlayerEqups.Find( x => x.SportKey.Equals( notify.Equip.SportKey ) );
    
                if( _data != null )
                {
                    EquipManager.Instance.m_listPlayerEqups.Remove( _data );
                    EquipDataAddLevelUp _equipdata = new EquipDataAddLevelUp();
                    _equipdata.Level = notify.Equip.Level;
                    _equipdata.Point = notify.Equip.Point;
                    _equipdata.SportKey = notify.Equip.SportKey;
                    _equipdata.bLevelUp = true;
                    EquipManager.Instance.m_listPlayerEqups.Add( _equipdata );
                }
            }
        }
        LogErrorCode( notify );
        OnResponseCallback( notify );
    }
    
    private void OnOpenWebview( WebViewNotify notify )
    {
        LogErrorCode( notify );
        OnResponseCallback( notify );
    }
    
    private void OnLINETimeline( LINETimelineNotify notify )
    {
        LogErrorCode( notify );
        OnResponseCallback( notify );
    }

/// <summary>
/// Only LogErrorCode runs here, which stops the loading timeout and shows any error popup.
/// </summary>
private void OnCrossPromotionReward( CrossPromotionRewardNotify notify )
{
    LogErrorCode( notify );
}
    #endregion

    #region Util Function
	/// <summary>
	/// Each reply handler in this class calls this. It stops the network loading timeout first,
	/// even for a successful reply, and then returns on ErrorCode 0. The non-zero codes listed
	/// below show a localized popup; codes that are not listed show nothing.
	/// </summary>
	private void LogErrorCode( BaseNotify notify )
	{
		NetworkLoading.StopTimeout();

		if( 0 == notify.ErrorCode )
		{
			return;
		}

		switch( (eError)notify.ErrorCode )
		{
			// Casting the -100 constant to eError lets the local disconnect code share this switch
			// with the server's error codes.
			case (eError)eError_Nerwork_Disconnected:
			{
				MessageBoxManager.Instance.PlayOkPopupI2( "Msg_Network_Disconnected", SceneManager.Instance.GoTitle );
				break;
			}
            
            // LINE
            case eError.LINE_ERROR_EXPIRED_TOKEN:
                MessageBoxManager.Instance.PlayOkPopupI2( "LINE_ERROR_EXPIRED_TOKEN", SceneManager.Instance.GoTitle );
                break;
            case eError.LINE_ERROR_INVALID_TOKEN:
                MessageBoxManager.Instance.PlayOkPopupI2( "LINE_ERROR_INVALID_TOKEN", SceneManager.Instance.GoTitle );
                break;
            case eError.LINE_ERROR_GET_PROFILE:
                MessageBoxManager.Instance.PlayOkPopupI2( "LINE_ERROR_GET_PROFILE", SceneManager.Instance.GoTitle );
                break;
            case eError.LINE_ERROR_POST_ON_TIMELINE:
                // A failed timeline post only shows a message; the popup has no follow-up action,
                // so the player stays in the current scene.
                MessageBoxManager.Instance.PlayOkPopupI2( "LINE_ERROR_POST_ON_TIMELINE", null );
                break;

            // 계정
            case eError.DB_Notfound_Member:
                // Account errors send the player back to the title scene once the popup is
                // confirmed.
                MessageBoxManager.Instance.PlayOkPopupI2( "DB_Notfound_Member", SceneManager.Instance.GoTitle );
                break;
            case eError.DB_Disable_Member:
                MessageBoxManager.Instance.PlayOkPopupI2( "DB_Disable_Member", SceneManager.Instance.GoTitle );
                break;
            case eError.Login_Error_Google_Validate:
                MessageBoxManager.Instance.PlayOkPopupI2( "NotFound_MemberInfo", SceneManager.Instance.GoTitle );
                break;
			// These expiry codes are matched but show nothing here.
			case eError.Error_ExpiredSession:
			case eError.Error_ExpiredGoogle:
			case eError.Error_ExpiredTransID:
				break;
		}
	}

	/// <summary>
	/// On a lost connection the player sees the disconnect popup, whose confirmation returns to the
	/// title, and the calling request method returns without sending.
	/// </summary>
	private bool IsNetworkConnection()
	{
		// 연결 끊김
		if( !NetworkTimeout.IsNetworkConnection() )
		{
			MessageBoxManager.Instance.PlayOkPopupI2( "Msg_Network_Disconnected", SceneManager.Instance.GoTitle );
			return false;
		}
		return true;
	}
    
    /// <summary>
    /// Invokes the one-shot callback and then clears it. The clear comes after the call, so a
    /// ResponseCallback assigned inside the callback itself is wiped; a follow-up callback has to
    /// be assigned after this returns.
    /// </summary>
    private void OnResponseCallback(BaseNotify notify)
    {
        if (ResponseCallback != null)
        {
            ResponseCallback(notify);
        }
        ResponseCallback = null;
    }

	/// <summary>
	/// Applies one granted reward to local state. Stamina and Cash add the amount directly.
	/// ChanceUp and ChanceStart add it to every list entry with that key, so with no such entry
	/// nothing is granted.
	/// </summary>
	private void GiveItem( eItemType itemType, int itemKey, int addCount )
	{
		switch( itemType )
		{
			case eItemType.Stamina :
            {
                // No upper limit is applied here; for example, 5 stamina plus a gift of 3 gives 8.
                AccountManager.Instance.StaminaData.CurrentStamina = AccountManager.Instance.StaminaData.CurrentStamina + addCount;
                break;
            }

			case eItemType.Cash :
			{
				AccountManager.Instance.m_Pebble += addCount;
				break;
			}
            
            // 패키지 보상(단일 패키지에 복수개의 아이템이 들어 있는 패키지)
			case eItemType.Package :
			{
				// A package lists several rewards. Each row is granted by calling GiveItem again
				// with its own item type, its PackageID as the key and its Amount, and a row typed
				// Package recurses once more. The package popup opens only when at least one row
				// exists.
				BaseCommon.BaseShop_Package[] _arrBsp = TableManager.Instance.ShopPackageTable.GetShopPackageAll( itemKey );
				if( _arrBsp.Length > 0 )
				{
					for( int i = 0; i < _arrBsp.Length; ++i )
					{
						GiveItem( (eItemType)_arrBsp[ i ].ItemType, _arrBsp[ i ].PackageID, _arrBsp[ i ].Amount );
					}

					UIPopupPanelManager.PlayPopup<UIPopupPanelPackagePopup>( PopupAttribute.None ).Play( _arrBsp );
				}
				break;
			}
            
			case eItemType.ChanceUp:
			{
                for( int i = 0; i < EquipManager.Instance.m_listPlayerItems.Count; ++i )
                {
                    if( EquipManager.Instance.m_listPlayerItems[ i ].ItemKey == eConsumableItem.ChanceUp )
                        EquipManager.Instance.m_listPlayerItems[ i ].Amount += addCount;
                }
				break;
			}
            
			case eItemType.ChanceStart:
			{

                for( int i = 0; i < EquipManager.Instance.m_listPlayerItems.Count; ++i )
                {
                    if( EquipManager.Instance.m_listPlayerItems[ i ].ItemKey == eConsumableItem.ChanceStart )
                        EquipManager.Instance.m_listPlayerItems[ i ].Amount += addCount;
                }
				break;
			}
		}
	}
    #endregion
}
