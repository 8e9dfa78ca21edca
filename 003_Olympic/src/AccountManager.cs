/*
 * Keeps the player's account state in one persistent MonoBehaviour reached through Instance,
 * alongside small containers for items, gacha results, mail and unlocks. On Awake it reads a JSON
 * account file under the main storage path. When that file is missing, incomplete, or written for
 * another server, target server or login type, it falls back to defaults and rewrites the file;
 * Save writes the same keys back. Smaller flags live in PlayerPrefs, several values are read
 * straight from FacebookManager, and Update counts down a few timers every frame. Android-only
 * actions go through the current Unity activity and are skipped in the editor.
 */
using System.IO;
using System.Collections.Generic;
using Olympic.Common;
using GarmeLia;
using UnityEngine;

using MiniJSON;

public class AccountManager : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs key names. If one of these values changes, anything already stored under the old
    /// name is no longer read, and the related field keeps its in-memory default.
    /// </summary>
    private const string KEY_STORED_PLATFORM_ID = "KeyStoredPlatformID";
    private const string KEY_STORED_DEVICE_ID = "KeyStoredDeviceID";
    private const string KEY_STORED_PLATFORM = "KeyStoredAccountPlatform";
    private const string KEY_STORED_STORE = "KeyStoredStoreType";
    private const string KEY_STORED_LANGUAGE = "KeyStoredLanguage";
    private const string KEY_STORED_COUNTRY = "KeyStoredCountry";
    private const string KEY_STORED_PLAYERNAME = "KeyStoredPlayerName";
    private const string KEY_STORED_PROFILE_IMG = "KeyStoredImgIndex";
    private const string KEY_STORED_NATIONALITY_CHANGED = "KeyStoredNationalityChanged";
    private const string KEY_STORED_NICKNAME_CHANGED = "KeyStoredNicknameChanged";
    private const string KEY_STORED_ACCESS_TOKEN = "KeyStoredAccessToken";
    private const string KEY_STORED_PUBCHECK_SENT = "KeyStoredPubCheck";
    private const string KEY_STORED_REVIEW_SHOWED_DATE = "KeyStoredReviewShowedDate";
    private const string KEY_STORED_CROSS_PROMOTION_DATE = "KeyStoredCrossPromotion";
    private const string KEY_STORED_REWARD_CENTER_DATE = "KeyStoredRewadCenter";
    private const string KEY_STORED_CHANCE_UP_ITEM_DATE = "KeyStoredChanceUpItem";
    private const string KEY_STORED_FACBOOK_LOGIN = "KeyStoredFacebookLogin";

    /// <summary>
    /// The account file name under CommonDefine.GetMainStoragePath(), then the JSON keys that Save
    /// writes and Load reads. Both sides use these constants, so changing one leaves older files
    /// without that key; they then fail Load's completeness check and are reset to defaults.
    /// </summary>
    private const string filename = "Account";
    private const string json_server = "server";
    private const string json_targetserver = "targetserver";
    private const string json_accesstoken = "accesstoken";
    private const string json_checkedpublish = "checkedpublish";
    private const string json_countrycode = "countrycode";
    private const string json_profileimage = "profileimage";
    private const string json_languagecode = "lauguagecode";
    private const string json_platform = "platform";
    private const string json_logintype = "logintype";

    /// <summary>
    /// Cached singleton, filled lazily by Instance.
    /// </summary>
    static AccountManager m_instance = null;

    public StaminaData StaminaData { get { return m_staminaData; } }
    private StaminaData m_staminaData = new StaminaData();

    public PlayerPrefsCooltime CrossPromotion { get { return m_crossPromotion; } }
    /// <summary>
    /// Cooldown trackers built on the PlayerPrefs keys above, each given its own key constant.
    /// </summary>
    private PlayerPrefsCooltimeSet m_rewardCenter = new PlayerPrefsCooltimeSet(KEY_STORED_REWARD_CENTER_DATE);
    public PlayerPrefsCooltimeSet RewardCenter { get { return m_rewardCenter; } }

    private PlayerPrefsCooltimeSet m_chanceUpItem = new PlayerPrefsCooltimeSet(KEY_STORED_CHANCE_UP_ITEM_DATE);
    public PlayerPrefsCooltimeSet ChanceUpItem { get { return m_chanceUpItem; } }

    private PlayerPrefsCooltime m_crossPromotion = new PlayerPrefsCooltime(KEY_STORED_CROSS_PROMOTION_DATE);
    public List<long> m_listFriendList = new List<long>();
    public Queue<string> QueueWebNoticeURL = new Queue<string>();

    /// <summary>
    /// One-shot handler run by OnResponseCallback, which clears it after the call.
    /// </summary>
    public System.Action<string> onResponseCallback = null;
    
    public List<int> BuyOneTimeItemList { get; set; }

    public string PlatformTOKEN { get; set; }

    //뉴비 가이드 강제 무시
    public bool IsNewbie { get; set; }

    public string CountryByIP { get; set; }
    public string StoreURL { get; set; }

    //프로필 사진 및 닉네임 같은 경우는 로그인 처리 외에 진행해야한다.
    public string PlayerImageURL
    {
        get
        {
            // Only an SNS account has a profile URL; any other account gets string.Empty rather
            // than null.
            if (IsPlatformSNS)
            {
                return FacebookManager.Instance.profileImageUrl;
            }
            return string.Empty;
        }
    }
    
    public string UserId { get { return FacebookManager.Instance.UserId; } }
    public string NickName { get { return FacebookManager.Instance.nickName; } }
    
    public bool IsMonthlyReward { get; set; }
    public bool IsJoinReward { get; set; }
    public bool IsReceiveMail { get; set; }

    //게임 타이틀 시 설정창 이동 막기
    public bool IsPlayGametitle { get; set; }
    //인터넷 오프라인 모드
    public bool IsOfflineMode { get; set; }

    //MailCount를 가지고 메일이 도착하면 보유 중인 메일 카운트만 변경시켜 주고
    //MailInfo에서 보유 메일을 체크하여 받지 않은 메일이 존재할경우 빨간느낌표 이미지 활성화 시킴
    public MailInfo MailInfor = new MailInfo();

    #region Purchase Flag
    //닉네임 변경권 보유 여부
    public bool HasNicknameTicket { get; set; }

    //국가 변경권 보유 여부
    public bool HasCountryTicket { get; set; }
    #endregion

    #region Event Flag
    //더블 이벤트 활성화 여부
    public bool IsDoubleEvent { get; set; }
    #endregion

    /// <summary>
    /// Exact comparison of the IP country with "KOR". CountryByIP must be set first, because Equals
    /// is called on it and a null value throws.
    /// </summary>
    public bool ThisIsKoreaaaaa { get { return CountryByIP.Equals("KOR"); } }
    //pmOS 심사 서버구분
    public bool IsReviewServer { get; set; }
    /// <summary>
    /// True once AccessToken is non-empty; Load empties the token whenever it falls back to
    /// defaults.
    /// </summary>
    public bool HasAccessToken { get { return !string.IsNullOrEmpty(AccessToken); } }

    //플랫폼 SNS 여부
    public bool IsPlatformSNS
    {
        get
        {
            // In the editor the saved AccountPlatform is ignored and the live Facebook login state
            // decides the result.
            if (Application.isEditor)
            {
                return FacebookManager.Instance.IsLoggedIn;
            }
            return AccountPlatform == eAccount.SNS;
        }
    }
    public bool IsInitialized { get { return FacebookManager.Instance.IsInitialized; } }
    public bool IsLoggedIn { get { return FacebookManager.Instance.IsLoggedIn; } }

    //추천 카운트
    public int RecommendCount { get; set; }

    //구매 횟수
    public int BuyCashCount { get; set; }
    
    //VIP 등급
    public int VIPGrade { get; set; }

    //VIP 포인트
    public int VIPPoint { get; set; }
    //메일 카운트
    public int MailCount { get; set; }

    //MemberID
    private int m_memberID;
    public int MemberID
    {
        get { return m_memberID; }
        set
        {
            m_memberID = value;
            // Zero means no member, which is what InitAccountInfo assigns, so only a non-zero ID
            // is passed on, as text, to PluginXigncodeManager.
            if (0 != m_memberID)
            {
                PluginXigncodeManager.Instance.SetUserInfo(m_memberID.ToString());
            }
        }
    }

    //제한 종료 시간
    public int MonthlyItemLimitDate
    {
        get
        {
            // The setter takes minutes but the getter reports whole days, truncated toward zero.
            // Example: setting 2880 puts the limit two days ahead, and a read moments later gives
            // 1 because the span is just under 2 days.
            System.TimeSpan diff = m_monthlyItemLimitData - System.DateTime.Now;

            // Once the limit has passed, reading the value also turns IsMonthlyReward off. Setting
            // 0, as Clear does, makes the next read slightly negative, so the flag drops and the
            // cast returns 0.
            if (0 > diff.TotalDays)
            {
                IsMonthlyReward = false;
            }
            return (int)diff.TotalDays;
        }
        set
        {
            m_monthlyItemLimitData = System.DateTime.Now.AddMinutes(value);
        }
    }
    /// <summary>
    /// Absolute expiry moment for the monthly item, in local time.
    /// </summary>
    private System.DateTime m_monthlyItemLimitData = System.DateTime.Now;

    public bool m_isRankingResult = false;
    public bool m_isMail = false;

    /// <summary>
    /// Countdowns in the units of TimeHelper.updateDeltaTime, reduced in Update and held at zero.
    /// </summary>
    public float m_RemainTimeToChangeUpItem;
    public float m_RemainTimeToChanceStartItem;

    //실버 포인트(펫블)
    public int m_Pebble = 0;

    //아이템 정보
    public ItemInfo m_saveItemInformation;

    public bool IsFacebookLogin
    {
        get
        {
            return m_isFacebookLogin;
        }
    }
    //Store Type
    public eStore m_deviceStoreType = eStore.None;

    //단말기
    public string m_DeviceID = string.Empty;
    public string m_PlatformID = string.Empty;
    //유저 닉네임
    public string m_playerName = "You";

    //Nation
    public bool m_nationChanged = false;

    //계정 플랫폼
    public eAccount AccountPlatform { get; set; }

    //서버
    public string Server { get; set; }
    public string TargetServer { get; set; }
    public string AccessToken { get; set; }

    //Language
    public string LanguageCode { get; set; }

    //Country Code
    public string CountryCode { get; set; }

    //로그인 방식
    public string LoginType { get; set; }
    public bool CheckedPublish { get; set; }

    //프로필 아이콘
    public int ProfileImage { get; set; }

    public int m_todayPlayedStageCnt = 0; // 유저가 오늘 플레이한 스테이지 갯수. IPN 리뷰 팝업용
    public int m_reviewShowedDate = 0; // 쇼트팩 IPN 리뷰 팝업을 보여준 날짜(0~31). 다음 달에도 의미 있는 숫자를 가짐

    /// <summary>
    /// Ranking request delay taken from GameConfig in Awake, counted down to 0 in Update.
    /// </summary>
    public float m_RequestDuration = 0.0f;

    /// <summary>
    /// Ranking countdown that drops by one per accumulated second of update time, and only while it
    /// is positive.
    /// </summary>
    public float m_RankingRemainTimeTS;
    /// <summary>
    /// Accumulates update time toward the next one-second step of m_RankingRemainTimeTS.
    /// </summary>
    float m_Timer = 0;
	void Awake()
	{
        // Instance creates the manager through AddComponent on an active new GameObject, which
        // runs Awake at once. A freshly created manager has therefore already loaded or rebuilt
        // the account file when Instance returns.
        m_RequestDuration = TableManager.Instance.GameConfig.GetRankingRequestDelay();

        m_RankingRemainTimeTS = 0;
        Load();
    }
    
    public static AccountManager Instance
    {
        get
        {
            if (null == m_instance)
            {
                // Looks for an existing component first. Only a manager created here gets
                // DontDestroyOnLoad, so one placed in a scene keeps the lifetime that scene gives
                // it.
                m_instance = (AccountManager)FindObjectOfType(typeof(AccountManager));
                if (null == m_instance)
                {
                    GameObject gameObject = new GameObject();
                    m_instance = gameObject.AddComponent<AccountManager>();

                    gameObject.name = "AccountManager";
                    DontDestroyOnLoad(gameObject);
                }
            }
            return m_instance;
        }
    }
    public void Clear()
    {
        // Resets counters plus the device and player fields. The file-backed properties (server,
        // token, country, language and the rest) and the PlayerPrefs values stay as they are.
        // Assigning 0 here moves the monthly limit to the current time.
        MonthlyItemLimitDate = 0;
        RecommendCount = 0;
        BuyCashCount = 0;
        VIPGrade = 0;
        VIPPoint = 0;

        InitAccountInfo();
    }
	void Update () 
    {
        // Each countdown decrements while positive. A frame can overshoot below zero, and the next
        // frame clamps it to 0. Example: 0.01 left with a 0.016 step gives -0.006, then 0.
        if (m_RemainTimeToChangeUpItem > 0)
            m_RemainTimeToChangeUpItem -= TimeHelper.updateDeltaTime;
        else if (m_RemainTimeToChangeUpItem < 0)
        {
            m_RemainTimeToChangeUpItem = 0;
        }

        // Same pattern, except the else branch also rewrites an exact zero with zero.
        if (m_RemainTimeToChanceStartItem > 0)
            m_RemainTimeToChanceStartItem -= TimeHelper.updateDeltaTime;
        else
            m_RemainTimeToChanceStartItem = 0;

        if (m_RequestDuration > 0f)
        {
            m_RequestDuration -= TimeHelper.updateDeltaTime;
        }
        else if (m_RequestDuration < 0f)
        {
            m_RequestDuration = 0;
        }

        // Update time collects in m_Timer. Each time it reaches 1, the countdown drops by one and
        // m_Timer restarts at 0, discarding any excess over 1.
        if (0 < m_RankingRemainTimeTS)
        {
            if (1f <= m_Timer)
            {
                if(0 < m_RankingRemainTimeTS)
                {
                    m_RankingRemainTimeTS--;
                }
                else
                {
                    m_RankingRemainTimeTS = 604800;
                }
                m_Timer = 0;
            }
            else
            {
                m_Timer += TimeHelper.updateDeltaTime;
            }
        }
	}

    public void InitAccountInfo()
    {
        // Returns the device, platform and player fields to their empty state.
        m_listFriendList.Clear();

        m_DeviceID = string.Empty;             //단말기에서 가져온 값
        m_PlatformID = string.Empty;      //단말기에서 가져온 값
        m_deviceStoreType = eStore.None;

        m_playerName = "You";    //닉네임
        m_nationChanged = false; //국가 변경 여부
        // Assigning 0 through the property skips the PluginXigncodeManager call.
        MemberID = 0;
    }

    public void SaveAccountInfo()
    {
        // Only the review-popup day is stored here; the account file is written separately by
        // Save.
        SaveReviewPopupInfo();
    }

    public void LoadAccountInfo()
    {
        LoadReviewPopupInfo();
    }
    public void SaveReviewPopupInfo()
    {
        PlayerPrefs.SetInt(KEY_STORED_REVIEW_SHOWED_DATE, m_reviewShowedDate);
    }
    public void LoadReviewPopupInfo()
    {
        // Without a stored key, the current in-memory value is kept.
        if (PlayerPrefs.HasKey(KEY_STORED_REVIEW_SHOWED_DATE))
        {
            m_reviewShowedDate = PlayerPrefs.GetInt(KEY_STORED_REVIEW_SHOWED_DATE);
        }
    }
    public bool m_isFacebookLogin = false;
    public void SaveFacebookLogin()
    {
        // This method only ever records true; bool.ToString writes "True", the exact text
        // LoadFacebookLogin looks for.
        m_isFacebookLogin = true;

        //PlayerPrefs에 저장 된 값 True or False
        PlayerPrefs.SetString(KEY_STORED_FACBOOK_LOGIN, m_isFacebookLogin.ToString());
    }

    public void LoadFacebookLogin()
    {
        // A missing key keeps the current flag, and any stored text other than "True" reads as
        // false.
        if(PlayerPrefs.HasKey(KEY_STORED_FACBOOK_LOGIN))
        {
            m_isFacebookLogin = (PlayerPrefs.GetString(KEY_STORED_FACBOOK_LOGIN).Equals("True") ? true : false);
        }
    }
    #region Callback
    public void OnResponseCallback(string error)
    {
        if (onResponseCallback != null)
        {
            // Runs the pending handler with the error text, then clears it, so each assignment
            // runs at most once. A handler that assigns a new one during the call has it cleared
            // by the following line.
            onResponseCallback(error);
        }
        onResponseCallback = null;
    }
    #endregion

    public bool CheckReviewPopupIsAble()
    {
        bool returnValue = false;

        int playedStageCntToday = m_todayPlayedStageCnt;
        // Only the day of the month is compared. Example: shown on the 14th, the check fails on
        // any later 14th even with enough stages, and passes on the 15th.
        int day = System.DateTime.Now.Day;

        // Days run from 1 to 31, so 100 can never equal today; it is therefore tested first as its
        // own case.
        if (m_reviewShowedDate == 100) // m_reviewShowedDate가 100이면, 유저는 이미 기프티콘을 받은 상황
        {
            returnValue = false;
        }
        else
        {
            // All three must hold: today's stage count reaches
            // CommonDefine.StagePlayCountToReview, the popup was not shown on today's day number,
            // and the gold-medal flag is set.
            returnValue =
                (playedStageCntToday >= CommonDefine.StagePlayCountToReview)
                && (day != m_reviewShowedDate)
                && SportRankingDataManager.Instance.m_boolGoldMedalAcquired
                ;
        }

        return returnValue;
    }
	
	public void GoToSettings()
    {
        // The editor does nothing; on a device the GoToSettings method of the current Android
        // activity is called.
        if (Application.isEditor)
            return;
        
        AndroidJavaObject currentActivity;
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            // The UnityPlayer class handle is disposed once currentActivity is fetched; the
            // activity object is kept for the call below.
            currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }
        currentActivity.Call("GoToSettings", new object[] { } );
    }

    public string GetRegion()
    {
        // The editor always gets "US"; on a device the activity's GetRegion result is returned
        // unchanged.
        string countryCode = "US";

        if (Application.isEditor)
            return countryCode;
        
        AndroidJavaObject currentActivity;
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }
        countryCode = currentActivity.Call<string>( "GetRegion" );
        
        return countryCode;
    }

    public bool OnCheckedPermissions()
    {
        // The editor reports permissions as granted; on a device the activity's boolean is
        // returned.
        if (Application.isEditor)
            return true;
        
        AndroidJavaObject currentActivity;
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }
        return currentActivity.Call<bool>("OnCheckedPermissions");
    }

    public void OnRequestPermissions()
    {
        if (Application.isEditor)
            return;
        
        AndroidJavaObject currentActivity;
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }
        // Starts the activity's permission request and returns at once without a result.
        currentActivity.Call("OnRequestPermissions");
    }

    /// Account 파일을 읽어서 변수에 담음
    private void Load()
    {
        // Load and Save build the same path, so the account is read from and written to one
        // location.
        string path = System.IO.Path.Combine(CommonDefine.GetMainStoragePath(), filename);
        if(File.Exists(path))
        {
            // checkValue turns false when any expected key is missing or the text is not a JSON
            // object. Any false result forces the default reset below.
            bool checkValue = true;
            byte[] getByte = File.ReadAllBytes(path);
            string receiveMsg = Utility.ToString(getByte);
            if (!string.IsNullOrEmpty(receiveMsg))
            {
                // Deserialize can return null for text that is not a JSON object; that case is
                // treated as an empty object and forces a reset.
                Dictionary<string, object> dic = Json.Deserialize(receiveMsg) as Dictionary<string, object>;
                if (null == dic)
                {
                    checkValue = false;
                    dic = new Dictionary<string, object>();
                }

                if(dic.ContainsKey(json_server))
                {
                    Server = System.Convert.ToString(dic[json_server]);
                }
                else
                {
                    checkValue = false;
                }
                if(dic.ContainsKey(json_targetserver))
                {
                    TargetServer = System.Convert.ToString(dic[json_targetserver]);
                }
                else
                {
                    checkValue = false;
                }
                if(dic.ContainsKey(json_accesstoken))
                {
                    AccessToken = System.Convert.ToString(dic[json_accesstoken]);
                }
                else
                {
                    checkValue = false;
                }
                if(dic.ContainsKey(json_checkedpublish))
                {
                    CheckedPublish = System.Convert.ToBoolean(dic[json_checkedpublish]);
                }
                else
                {
                    checkValue = false;   
                }
                if(dic.ContainsKey(json_countrycode))
                {
                    CountryCode = System.Convert.ToString(dic[json_countrycode]);
                }
                else
                {
                    checkValue = false;   
                }
                if(dic.ContainsKey(json_languagecode))
                {
                    LanguageCode = System.Convert.ToString(dic[json_languagecode]);
                }
                else
                {
                    checkValue = false;   
                }
                if(dic.ContainsKey(json_profileimage))
                {
                    // Convert.ToInt32 narrows whatever numeric type the JSON parser produced, both
                    // here and for the eAccount value below.
                    ProfileImage = System.Convert.ToInt32(dic[json_profileimage]);
                }
                else
                {
                    checkValue = false;   
                }
                if(dic.ContainsKey(json_platform))
                {
                    AccountPlatform = (eAccount)System.Convert.ToInt32(dic[json_platform]);
                }
                else
                {
                    checkValue = false;   
                }
                if(dic.ContainsKey(json_logintype))
                {
                    LoginType = System.Convert.ToString(dic[json_logintype]);
                }
                else
                {
                    checkValue = false;
                }
            }

            // The loaded values are kept only if the file names the current server and target
            // server, uses login type "FB" and had every key. If any test fails, every value read
            // above is overwritten with the defaults.
            bool bServer = string.Equals(Server, CommonDefine.GetServer());
            bool bTargetServer = string.Equals(TargetServer, SelleDor.Unity.SelleDorSettings.TargetServer.ToString());
            bool bLoginType = string.Equals(LoginType, "FB");
            if(bServer && bTargetServer && bLoginType && checkValue)
            {
                return;
            }
        }
        // Defaults used when the file is missing or rejected. They clear the access token and mark
        // the account as Guest; Save then writes them, so the next Load finds a complete, matching
        // file.
        Server = CommonDefine.GetServer();
        TargetServer = SelleDor.Unity.SelleDorSettings.TargetServer.ToString();
        AccountPlatform = eAccount.Guest;
        AccessToken = string.Empty;
        LoginType = "FB";
        CheckedPublish = false;
        CountryCode = "BRA";
        LanguageCode = "ENG";
        ProfileImage = 0;

        Save();
    }

    /// 변수에 예약된 값들을 Account 파일로 저장함
    public void Save()
    {
        string path = System.IO.Path.Combine(CommonDefine.GetMainStoragePath(), filename);

        Dictionary<string, object> dics = new Dictionary<string, object>();
        // Writes every key that Load checks; dropping one here would make every later Load reset
        // the account.
        dics.Add(json_server, Server);
        dics.Add(json_targetserver, TargetServer);
        dics.Add(json_accesstoken, AccessToken);
        dics.Add(json_checkedpublish, CheckedPublish);
        dics.Add(json_countrycode, CountryCode);
        dics.Add(json_languagecode, LanguageCode);
        dics.Add(json_profileimage, ProfileImage);
        // The platform is stored as its integer value, which Load casts back to eAccount.
        dics.Add(json_platform, (int)AccountPlatform);
        dics.Add(json_logintype, LoginType);

        string encodingValue = Json.Serialize(dics);
        byte[] byteArray = Utility.ToByteArray(encodingValue);

        // FileMode.Create replaces any existing file, so its old contents are fully overwritten.
        FileStream file = new FileStream(path, FileMode.Create);
        if(null != file)
        {
            file.Write(byteArray, 0, byteArray.Length);
            file.Close();
        }
    }
}

//유저가 소비 하는 아이템 저장 정보
public class SuperItemInfo
{
    public List<int> UseItemKeys;   //사용 key
    public int RepurchaseCount;     //재구매 유도
}
//유저가 구매한 아이템 저장 정보
public class ConsumableItemInfo
{
    public void Clear()
    {
        m_dictItemInfoCount.Clear();
        m_listUsedItem.Clear();
    }
    /// <summary>
    /// Maps an item key to its owned count; a key is removed once its count falls to 0.
    /// </summary>
    private Dictionary<int, int> m_dictItemInfoCount = new Dictionary<int, int>();
    /// <summary>
    /// Every use recorded by UpdateItemCount, in order, duplicates included.
    /// </summary>
    private List<int> m_listUsedItem = new List<int>();

    //getter/setter
    public int UsedItemCount { get { return m_listUsedItem.Count; } }

    /// <summary>
    /// 새로운 아이템 추가
    /// </summary>
    public void AddItem(int itemKey, int count, bool isAdd = true)
    {
        // A new key always starts at count, whatever isAdd is. For an existing key, isAdd true
        // adds and false replaces: with 3 owned, AddItem(k, 2) gives 5, or 2 with isAdd false.
        if (!m_dictItemInfoCount.ContainsKey(itemKey))
        {
            m_dictItemInfoCount.Add(itemKey, count);
        }
        else
        {
            if (isAdd)
                m_dictItemInfoCount[itemKey] += count;
            else
                m_dictItemInfoCount[itemKey] = count;
        }
    }

    /// <summary>
    /// 사용했던 아이템을 리스트에 push
    /// </summary>
    public void UpdateItemCount(List<int> itemKeys)
    {
        // A null list is ignored; each key goes through the single-key overload below.
        if(itemKeys == null)
        {
            return;
        }
        for(int index = 0; index < itemKeys.Count; ++index)
        {
            UpdateItemCount(itemKeys[index]);
        }
    }
    public void UpdateItemCount(int itemKey)
    {
        // The owned count drops by one, and the key is removed at 0 or below. Example: count 1
        // becomes 0 and the entry disappears, so GetItemCount then returns 0.
        if (m_dictItemInfoCount.ContainsKey(itemKey))
        {
            m_dictItemInfoCount[itemKey] -= 1;

            if (m_dictItemInfoCount[itemKey] <= 0)
            {
                m_dictItemInfoCount.Remove(itemKey);
            }
        }
        // The use is recorded even when the key was not owned.
        m_listUsedItem.Add(itemKey);
    }

    /// <summary>
    /// 사용했던 아이템 한개씩 가져옴
    /// </summary>
    public int GetUsedItemKey(int index)
    {
        // An index at or past the end returns 0; a negative index is clamped to 0.
        if (index < m_listUsedItem.Count)
            return m_listUsedItem[Mathf.Max(0, index)];
        else
            return 0;
    }

    /// <summary>
    /// 유저가 보유한 아이템 카운터 정보
    /// </summary>
    public int GetItemCount(int key)
    {
        // Keys never added, or already used up, report 0.
        if (m_dictItemInfoCount.ContainsKey(key))
        {
            return m_dictItemInfoCount[key];
        }
        return 0;
    }
}
public class DailyRewardItemInfo
{
}
public class DailyRewardInfo
{
}

public class GachaInfo
{
    public struct Info
    {
        public int curFreeCount;
        public int maxFreeCount;
        public float remainCoolTime;
    }
    public struct PossessionInformation
    {
        public int characterID;
        public bool isPossession;
        public int point;
        public int rewardValue;
        public eItemType rewardType;
    }
    /// <summary>
    /// Results of one draw, walked through in order by m_currentIndex.
    /// </summary>
    List<PossessionInformation> m_possessionInformation = new List<PossessionInformation>();
    
    private int m_currentIndex = 0;

    public void Clear()
    {
        m_currentIndex = 0;
        m_possessionInformation.Clear();
    }
    public void AddPossession(PossessionInformation _possessionInformation)
    {
        m_possessionInformation.Add(_possessionInformation);
    }
    public List<PossessionInformation> PossInfor
    {
        get{return m_possessionInformation;}
    }
    public PossessionInformation GetCurrentPossession()
    {
        return m_possessionInformation[m_currentIndex];
    }
    public PossessionInformation GetNextCurrentPossession()
    {
        // Returns the entry at the cursor and then advances it. After the last entry the cursor
        // equals Count, which IsLastIndex reports.
        PossessionInformation _possessionInformation = m_possessionInformation[m_currentIndex];
        if(m_currentIndex < m_possessionInformation.Count)
            ++m_currentIndex;
        return _possessionInformation;
    }

    public bool IsLastIndex()
    {
        return m_currentIndex >= m_possessionInformation.Count;
    }
    public bool IsTenGacha()
    {
        // A result with 10 or more entries counts as the multi-draw case.
        return m_possessionInformation.Count >= 10;
    }
    public void ClearPossession()
    {
        // Same effect as Clear.
        m_currentIndex = 0;
        m_possessionInformation.Clear();
    }
}

public class MailInfo
{
    /// <summary>
    /// Total supplied by each update, kept apart from the list of mail numbers.
    /// </summary>
    int m_totalCount = 0;
    List<long> m_listMailNo = new List<long>();

    public void Clear()
    {
        m_listMailNo.Clear();
    }
    public void UpdateMailCount(long _receiveMailNo, int _TotalCount)
    {
        // Each mail number is listed once. The total is replaced with the caller's value rather
        // than counted from the list.
        if(!isMailNo(_receiveMailNo))
        {
            m_listMailNo.Add(_receiveMailNo);
        }
        m_totalCount = _TotalCount;
    }
    public int GetMailCount()
    {
        return m_totalCount;
    }
    public bool isMailNo(long _mailNo)
    {
        return _mailNo == m_listMailNo.Find( (long _number) => _number.Equals(_mailNo) );
    }
    public int GetAllMailCount()
    {
        return m_totalCount;
    }
    //받지 않은 메일 존재 여부
    public bool IsMail
    {
        get
        {
            // Based on the list of mail numbers seen, not on m_totalCount.
            return m_listMailNo.Count > 0;
        }
    }
}

//스포츠 미션
public class SportMissionInfo
{

}

//마이페이지 미션
public class MissionInfo
{
}

//마이페이지 기록
public class StatisticInfo
{

}

#region unlockInfo
public class UnlockInfo
{
    public void Clear()
    {
        m_listUnlockInfo.Clear();
    }
    List<int> m_listUnlockInfo = new List<int>();
    public void UpdateUnlockInfo(int _unlockKey)
    {
        // Keeps each unlock key only once.
        if(!m_listUnlockInfo.Contains(_unlockKey))
        {
            m_listUnlockInfo.Add(_unlockKey);
        }
    }
}
#endregion
