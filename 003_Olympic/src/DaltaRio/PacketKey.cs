/*
 * Names the string keys for packet fields, so code that builds and reads payloads shares one
 * spelling per field. Most keys are short codes grouped by prefix: a and b for account and game
 * values, v mostly for Is flags, ev for events, w for SRef_ server values, x for arrays, as for
 * attendance season and popup for popup switches. Newer entries use the readable name itself as
 * the key. Being const strings, the values are inlined into callers, so changing one means
 * matching the server's key and rebuilding.
 */
using UnityEngine;
using DaltaRio;

namespace DaltaRio {
/// <summary>
/// Deriving from BraveRix.BraveRixPacketKey lets callers reach the base class's keys through
/// PacketKey as well.
/// </summary>
public class PacketKey : BraveRix.BraveRixPacketKey
{
	// ---------------------------------------------------------------------------
	// R01. Query.
	// cs.asmx lib.

	/// <summary>
	/// An activation switch activated(IsOn == true) or deactivated(IsOn == false).
	/// </summary>
	public const string IsOn = "IsOn";
	public const string BeginDateTime = "BeginDateTime";		///< Begin date-time 'yyyyMMddhhmmss'.
	public const string EndDateTime = "EndDateTime";			///< End date-time 'yyyyMMddhhmmss'.

	// ---------------------------------------------------------------------------
	// C01. etc.

	public const string PlatformToken = "PlatformToken";

	/// <summary>
	/// CDN URL.
	/// 경로를 찍어줌.
	/// </summary>
	public const string CDNURL = "CDNURL";

	/// <summary>
	/// 상품 목록
	/// </summary>
	public const string StoreInfoList = "StoreInfoList";

	/// <summary>
	/// 친구목록.
	/// </summary>
	public const string Friends = "Friends";

	/// <summary>
	/// 친구 정보.
	/// </summary>
	public const string FriendsInfo = "FriendsInfo";

	/// <summary>
	/// 친구 점수.
	/// </summary>
	public const string FriendsScore = "FriendsScore";

	/// <summary>
	/// This group uses the readable name itself as the key, unlike the coded a and b keys further
	/// down; both styles coexist in one class.
	/// </summary>
	public const string CharTrainingList = "CharTrainingList";
	public const string EquipTrainingList = "EquipTrainingList";
	public const string TrainingNextLevel = "TrainingNextLevel";
	public const string RemainTainingTime = "RemainTainingTime";
	public const string TrainingAction = "TrainingAction";
	public const string PassiveBuffList = "PassiveBuffList";
	public const string PassiveBuffID = "PassiveBuffID";
	public const string PassiveBuffLevel = "PassiveBuffLevel";
	/// <summary>
	/// IsJoinedUser keeps the readable form, while most other Is flags use v codes.
	/// </summary>
	public const string IsJoinedUser = "IsJoinedUser";

	/// <summary>
	/// 언어 코드
	/// </summary>
	public const string LanguageCode = "LanguageCode";


	/// <summary>
	/// Constant names and codes differ: Exp is sent as a04, so searching a payload for the name
	/// finds nothing.
	/// </summary>
	public const string Exp = "a04";
	public const string MaxStamina = "a06";				//최대체력
	public const string Stamina = "a07";				//체력
	public const string RemainStaminaRecoveryTime = "a08";	//다음 체력 회복까지 남은시간
	public const string GameMoney = "a09";				//게임머니
	/// <summary>
	/// Cash (a10) and RemainCash (a75) are distinct keys, as are GameMoney (a09) and
	/// RemainGameMoney (a74); reading one never yields the other.
	/// </summary>
	public const string Cash = "a10";
	public const string PlayCnt = "a11";
	public const string BScore = "a12";
	public const string WBScore = "a13";
	public const string LastWBScore = "a14";
	public const string CurRank = "a15";
	/// <summary>
	/// The two pet slots use neighbouring keys a16 and a17.
	/// </summary>
	public const string UsePetID_1 = "a16";
	public const string UsePetID_2 = "a17";
	/// <summary>
	/// Medal counts occupy a18 to a20 in gold, silver, bronze order.
	/// </summary>
	public const string GoldMedalCnt = "a18";
	public const string SilverMedalCnt = "a19";
	public const string BronzeMedalCnt = "a20";
	public const string DailyRecommendCnt = "a27";
	public const string DailyBoastCnt = "a28";
	public const string DailySendStaminaCnt = "a30";	//금일 체력선물보내기 횟수
	public const string PenaltyType = "a31";				// 서버에서 결정된 랭킹패널티의 종류.
	public const string RemainPenaltyTime = "a32";		// 인트로 씬에 들어갈때의 패널티 남은시간.
	public const string IsViewLastWeekRank = "a33";		// 지난주 랭킹 보기 버튼 활성화를 결정하기 위한 값.
	public const string RemainMercenaryCoolTime = "a35";
	public const string UseCharID = "a37";
	public const string UseEquipID = "a38";
	/// <summary>
	/// SportsType is a readable key placed among coded ones.
	/// </summary>
	public const string SportsType = "SportsType";
	public const string CharID = "a40";
	public const string Grade = "a41";
	public const string EquipType = "a48";
	public const string EquipID = "a49";
	public const string Durability = "a50";
	public const string MailID = "a53";
	public const string FromUID = "a54";
	public const string MailRewardType = "a55";
	public const string ItemID = "a56";
	public const string Amount = "a57";
	public const string DeleteType = "a58";
	public const string RemainDeleteTime = "a59";

	/// <summary>
	/// a65 is a different key from ServerVersion further down, so the two version fields never
	/// overwrite each other.
	/// </summary>
	public const string ResourceServerVersion = "a65";
	public const string WeeklyMyRank = "a67";
	public const string WeeklyRank = "a68";
	public const string ProfileURL = "ProfileURL";
	public const string FirstSuperItemType = "FirstSuperItemType";
	public const string SecondSuperItemType = "SecondSuperItemType";
	public const string SuperItemPurchaseCount = "SuperItemPurchaseCount";
	public const string RemainGameMoney = "a74";
	public const string RemainCash = "a75";
	public const string RemainGiftPoint = "a76";
	public const string StoreIndex = "StoreIndex";
	/// <summary>
	/// CostType is coded a78 while Cost itself is readable.
	/// </summary>
	public const string CostType = "a78";
	public const string Cost = "Cost";
	public const string ScoreBonus = "a80";
	public const string ConditionCheckType = "a81";
	public const string UserLevel = "a85";
	public const string UserExp = "a87";

	/// <summary>
	/// B휘슬 total 포인트.
	/// </summary>
	public const string TotalWBScore = "a91";

	/// <summary>
	/// B휘슬 개별 종목 포인트.
	/// </summary>
	public const string SportsWBScore = "a92";

	public const string LastPlayTime = "a95";
	/// <summary>
	/// Mercenary UID, type and char ID take a97 to a99; the series then continues at b01 with the
	/// mercenary equipment ID.
	/// </summary>
	public const string MercenaryUID = "a97";
	public const string MercenaryType = "a98";
	public const string MercenaryCharID = "a99";

	public const string MercenaryEquipID = "b01";
	/// <summary>
	/// Character and equipment levels (b02, b03) are separate from the mercenary levels b04 and
	/// b05.
	/// </summary>
	public const string CharLevel = "b02";		// 캐릭터 레벨.
	public const string EquipLevel = "b03";		// 장비 레벨.
	public const string MercenaryCharLev = "b04";
	public const string MercenaryEquipLev = "b05";

	/// <summary>
	/// RemainStamina b09 is a different key from Stamina a07 and OffSetStamina b73.
	/// </summary>
	public const string RemainStamina = "b09";
	public const string RemainCnt = "b13";
	public const string OffSetCnt = "b14";
	public const string SendGiftItemID = "b15";		// gift
	public const string InvitedFriendCountToday = "b19";	// 배포 후 사용중지된 항목.
	public const string SentGameMessageCountToday = "b20";
	public const string TodayPlayedCnt = "b21";
	public const string GiftItemID = "b22";
	public const string GiftItemCnt = "b23";
	public const string Rank = "b26";

	/// <summary>
	/// 친구 수.
	/// </summary>
	public const string FriendCnt = "b27";
	public const string GameToken = "b33";

	/// <summary>
	/// 선물 보낼 수 있는 아이템의 수량.
	/// </summary>
	public const string SendGiftItemCnt = "b35";	// 선물 보내는 아이템의 개수 제한 있을 경우.

	/// <summary>
	/// The friend-mercenary UID and cooldown (b36, b37) are separate from MercenaryUID a97 and
	/// RemainMercenaryCoolTime a35.
	/// </summary>
	public const string FriendMercenaryUID = "b36";
	public const string RemainFriendMercenaryCoolTime = "b37";

	public const string DailyAttendanceRewardMaxCnt = "b38";	// 일일 출석 보상 최대 수령 횟수
	public const string DailyAttendanceCnt = "b39";				// 일일 출석 횟수
	public const string DailyAttendanceNextRewardTime = "b40";	// 다음 일일 출석 보상 시간
	public const string DailyAttendanceItemType = "b41";		// 일일 출석 보상 아이템 타입

	public const string ShopType = "b42";						// 캐쉬 습 타입
	public const string ShopIndex = "b43";						// 캐쉬 샵 인덱스

	public const string GiveCnt = "b44";				// 선물한 친구의 수.
	/// <summary>
	/// Draw, win and lose counts and the ladder score use b49 to b52.
	/// </summary>
	public const string DrawCnt = "b49";
	public const string WinCnt = "b50";
	public const string LoseCnt = "b51";
	public const string LadderScore = "b52";

	/// <summary>
	/// TargetUID and ChallengeTargetUID (b63) are distinct keys, as are MyScore and FromScore.
	/// </summary>
	public const string TargetUID = "b53";
	public const string ChallengeState = "b54";
	public const string MyScore = "b55";
	public const string TargetScore = "b56";

	public const string FromScore = "b58";
	public const string FromCharID = "b59";
	public const string FromEquipID = "b60";
	public const string ChallengeType = "b62";
	public const string ChallengeTargetUID = "b63";
	public const string ReceiveChallengeCnt = "b64";
	public const string ChallengeID = "b65";

	public const string GachaType = "b66";	/// gacha의 종류?
	public const string GachaItemID = "b67";
	/// <summary>
	/// OffSet keys come in cash b68, game money b69, stamina b73 and count b14 variants.
	/// </summary>
	public const string OffSetCash = "b68";
	public const string OffSetGameMoney = "b69";
	public const string GainedEventItemCount = "b70";


	public const string PackageItemID = "b72";	/// 패키지 아이템 ID
	public const string OffSetStamina = "b73";
	public const string CharName = "b75";		/// 신규 캐릭터 이름?

	public const string GoalScore = "b76";			// 골 스코어
	public const string RewardType = "b77";			// 보상 타입, 골 스코어.
	public const string RewardAmount = "b78";		// 보상량, 골 스코어.
	public const string MissionState = "b79";		// 지난주 미션 상태 확인.
	public const string RemainEndTime = "b80";		// 지난주 미션 마감 시간 체크.
	public const string BuyCashCnt = "b81";			// 조약돌 구매 횟수.
	public const string TotalPlayedCnt = "b82";

	/// <summary>
	/// These keys share their names with the OCB constants in ContentsDefine, so a server value and
	/// its local default can be matched by name.
	/// </summary>
	public const string OCBScoreEvent_GoalScore_Sports = "b85";
	public const string OCBScoreEvent_GoalScore_TotalSports = "b86";
	public const string OCBScoreEvent_GoalScore_Sports_RewardType = "b87";
	public const string OCBScoreEvent_GoalScore_Sports_RewardAmount = "b88";
	public const string OCBScoreEvent_GoalScore_TotalSports_RewardType = "b89";
	public const string OCBScoreEvent_GoalScore_TotalSports_RewardAmount = "b90";
	public const string OCBScoreEvent_ReNew_TotalSports_RewardType = "b91";
	public const string OCBScoreEvent_ReNew_TotalSports_RewardAmount = "b92";
	public const string BonusScore = "b93";
	/// <summary>
	/// Three separate challenge identifiers exist: ChallengeType b62, ChallengeID b65 and
	/// ChallengeKey b94.
	/// </summary>
	public const string ChallengeKey = "b94";

	/// <summary>
	/// Boolean-style keys mostly use the v prefix; IsFirstTimeBuyer keeps a readable name.
	/// </summary>
	public const string IsReceiveStamina = "v04";
	public const string IsOpenProfile = "v05";
	public const string IsUsedFriendMercenary = "v06";
	public const string Reviewed = "v07";
	public const string IsFirstTimeBuyer = "IsFirstTimeBuyer";
	public const string IsDormantUser = "v14";
	public const string IsReceiveChallenge = "v11";
	public const string IsChallengeWin = "v12";
	public const string IsChallenge = "v15";
	public const string HaveEventBanner = "HaveEventBanner";
	public const string EventBannerURL = "EventBannerURL";
	/// <summary>
	/// InvitedFriendTotalCount uses an a-series code although it sits among the v and ev keys.
	/// </summary>
	public const string InvitedFriendTotalCount = "a26";
	public const string EventSwitch_CompensateForPlayGame = "v17";
	public const string EventReward_CompensateForPlayGame = "v18";
	public const string EventOCBScore = "v15";
	/// <summary>
	/// Event keys use the ev prefix, with numbers chosen per field rather than in sequence.
	/// </summary>
	public const string EventID = "ev49";
	public const string EventRank = "ev52";
	public const string EventGoldMedalOnOff = "ev2";
	public const string EventGoldMedal = "ev50";
	public const string EventGoldMedalQty = "ev51";
	public const string EventGoldMedalTotalQty = "ev52";
	/// <summary>
	/// These two Facebook keys are readable, while the on/off and state keys below use ev54 and
	/// ev55.
	/// </summary>
	public const string EventSwitch_LikeFaceBook = "EventSwitch_LikeFaceBook";
	public const string EventLikeFacebook = "LikeFacebook";
	public const string EventLikeFacebookOnOff = "ev54";
	public const string EventIsLikeFacebook = "ev55";
	public const string EventCouponOnOff = "ev60";
	public const string EventAttendSeasonOnOff = "ev61";
	/// <summary>
	/// Popup-opening flags come in two styles: v09 and v03 here, popup05 to popup08 below.
	/// </summary>
	public const string IsOpenPopUpDailyAttendance = "v09";
	public const string IsOpenPopUpSendGift = "v03";
	public const string OpenPopupGoldMedalReward = "popup05";
	public const string OpenPopupInviteFriendsReward = "popup06";
	public const string OpenPopupWaitAMonth = "popup08";

	/// <summary>
	/// Server reference values use the w prefix; several share a name with a ContentsDefine
	/// constant, such as SRef_StaminaRecoverySec and i32StaminaRecoverySec (600).
	/// </summary>
	public const string SRef_StaminaRecoverySec = "w01";
	public const string SRef_SendStaminaDelayTime = "w02";
	public const string SRef_LimitSalesEquip_EndTime = "w04";
	public const string SRef_WeeklyFriendRank_EndTime = "w06";
	public const string SRef_BuyEquip_DefaultLev = "w07";
	public const string SRef_BuyChar_DefaultLev = "w08";
	public const string SRef_EquipDurabilityMax = "w09";
	public const string SRef_EquipRepairGameMoney = "w10";
	public const string SRef_MaxStaminaCashCost = "w11";
	public const string SRef_GiftPoint_Recommend = "w12";
	public const string SRef_GiftPoint_Boast = "w13";
	public const string SRef_GiftPoint_SendStamina = "w14";
	public const string SRef_GiftPoint_EashSportsPlay = "w15";
	/// <summary>
	/// A w key without the SRef_ prefix; its name matches the ContentsDefine byte constant of 50.
	/// </summary>
	public const string DailyLimit_SendGameMessageCount = "w18";
	public const string SRef_SpendGiftPointForReward = "w20";
	public const string SRef_RecommendDefaultStaminaCnt = "w21";
	public const string SRef_RecommendBonusStaminaCnt = "w22";
	public const string SRef_RecommendBonusFriendCnt = "w23";
	public const string SRef_MercenaryCoolTime = "w31";
	public const string SRef_DefaultStaminaCnt = "w32";
	public const string SRef_MaxStaminaCnt = "w33";
	public const string SRef_FinalMatchItemGameMoney = "w34";
	public const string SRef_FinalMatchItemCash = "w35";
	public const string SRef_FriendMercenaryCoolTime = "w36";
	/// <summary>
	/// These two use lowercase readable keys rather than w codes.
	/// </summary>
	public const string SRef_NoticeURL = "sref_noticeurl";
	public const string SRef_BannerURL = "sref_bannerurl";
	/// <summary>
	/// The key is the digit string 101; it is still matched as text, not as a number.
	/// </summary>
	public const string ReviewRewardCash = "101";
	/// <summary>
	/// The rank reward type and amount keys alternate from w38 to w43, matching the per-rank
	/// ContentsDefine constants by name.
	/// </summary>
	public const string SRef_LastWeeklyRankRewardType_Rank1 = "w38";
	public const string SRef_LastWeeklyRankRewardAmount_Rank1 = "w39";
	public const string SRef_LastWeeklyRankRewardType_Rank2 = "w40";
	public const string SRef_LastWeeklyRankRewardAmount_Rank2 = "w41";
	public const string SRef_LastWeeklyRankRewardType_Rank3 = "w42";
	public const string SRef_LastWeeklyRankRewardAmount_Rank3 = "w43";

	/// <summary>
	/// Array-valued keys use the x prefix.
	/// </summary>
	public const string ArrSports = "x03";
	///	유저 보유 캐릭터 정보 Array<::DaltaRio::User_Character_InfoSet>
	public const string ArrChar = "x04";
	public const string ArrPet = "x05";

	///	유저 보유 장비 정보 Array<::DaltaRio::User_Equip_InfoSet>
	public const string ArrEquip = "x06";

	public const string ArrGift = "x07";
	public const string ArrPurchase = "x13";

	/// 유저 레벨업 보상 Array<::DaltaRio::Log_UserLevUpReward>.
	public const string ArrUserLevUpReward = "x14";

	public const string ArrFriendEventRanker = "x16";
	public const string ArrFriendMercenary = "x18";
	public const string ArrDailyAttendanceReward = "x19";
	public const string ArrCashShopInfo = "x20";
	public const string ArrSendChallengeInfo = "x21";
	public const string ArrReceiveChallengeInfo = "x22";
	public const string ArrPackageItem = "x23";
	public const string ArrOCBScoreEventReward = "x25";

	// ---------------------------------------------------------------------------
	public const string GachaCostInfo = "GachaCostInfo";
	public const string CashShopBonusList = "CashShopBonusList";

	/// <summary>
	/// 무료 사용 여부 (근거리 서비스 매장 무료 체험을 위한 것)
	/// </summary>
	public const string IsUseFree = "IsUseFree";
	public const string FreeList = "FreeList";
	public const string FreeID = "FreeID";
	public const string FreeCount = "FreeCount";

	public const string ReceiveGift = "ReceiveGift";		// 매장 방문 리워드.
	public const string GiftPointRewardID = "GiftPointRewardID";

	public const string SportsView = "SportsView";		// 종목(농구, 축구, 테니스, 골프) 무료 열람.
	public const string SportsLineType = "SportsLineType";	// 에어컨 코드, 팔로우 코드, 에어컨 바코드 팔로우 플레이 용도.
	public const string SportsBadgeType = "SportsBadgeType";
	public const string IsSpecialArea = "IsSpecialArea";	// 번지 지역 존재 여부.
	public const string SportsServiceType = "SportsServiceType";	//종목의 종류.
	public const string ServiceData = "ServiceData";		//종목의 종류세부 데이터.
	public const string ServerVersion = "ServerVersion";		//클라이언트의 현재 리소스버전

	public const string CollectionID = "CollectionID";
	public const string CollectionType = "CollectionType";
	public const string CollectionData = "CollectionData";

	/// <summary>
	/// Attendance-season keys take the as prefix, numbered as01 to as04.
	/// </summary>
	public const string ATTEND_SEASON						= "as01";
	public const string ATTEND_SEASON_ROUND_REWARD_ITEM		= "as02";
	public const string ATTEND_SEASON_ROUND_DATE			= "as03";
	public const string ATTEND_SEASON_ROUND_PLAY_COUNT		= "as04";

	/// 캐릭터 & 장비 added.
	public const string RefCharID = "RefCharID";
	/// <summary>
	/// RefCharID and RefEquipID differ from the coded CharID a40 and EquipID a49.
	/// </summary>
	public const string RefEquipID = "RefEquipID";

	public const string GameMode = "GameMode";
	public const string GameType = "GameType";
	public const string LicenseID = "LicenseID";

	/// <summary>
	/// Team-level keys carry a Team prefix, so TeamHealthPoint and HealthPoint below are separate
	/// entries.
	/// </summary>
	public const string ArrTeamSlot = "ArrTeamSlot";
	public const string TeamSlotIndex = "TeamSlotIndex";
	public const string TeamHealthPoint = "TeamHealthPoint";
	public const string TeamAttackPoint = "TeamAttackPoint";
	
	public const string HealthPoint = "HealthPoint";
	public const string AttackPoint = "AttackPoint";

	/// <summary>
	/// ArrSlot and ArrNPCDropItem are readable array keys, unlike the x-coded arrays.
	/// </summary>
	public const string ArrSlot = "ArrSlot";
	public const string ArrNPCDropItem = "ArrNPCDropItem";
	public const string NPCID = "NPCID";

	public const string ItemType = "ItemType";
	public const string LinkedID = "LinkedID";

	public const string PlayResult = "PlayResult";
	public const string ArrItem = "ArrItem";

	/// <summary>
	/// LastNPCID is its own key, separate from NPCID above.
	/// </summary>
	public const string LastNPCID = "LastNPCID";
}
}
