using System;
using DaltaRio;

// Server / Balance
namespace Olympic.Common
{

///////////////////////////////
// Account Type
///////////////////////////////
public enum eAccount
{
    /// <summary>
    /// Numbered from 1, so 0 is not a valid account type.
    /// </summary>
    Guest = 1,
    SNS = 2,
}

///////////////////////////////
// Requset Area Type
///////////////////////////////
public enum eArea
{
    Main = 1,
    Line = 2,
    Other = 3,
}

///////////////////////////////
// Charge Type And Store
///////////////////////////////
public enum eCharge
{
    Free = 1,
    Paid = 2,
}

///////////////////////////////
// Consumable Item
///////////////////////////////
public enum eConsumableItem
{
    /// <summary>
    /// None is 0, so a default-initialized field reads as no item.
    /// </summary>
    None = 0,           //- 아이템 없음
    ChanceUp = 1,       //- 확률업 아이템
    ChanceStart = 2,    //- 확률시작 아이템
}

///////////////////////////////
// Server - Client 에러 젠더러
///////////////////////////////
public enum eError
{
    /// <summary>
    /// Negative codes are general failures, 0 is success and positive codes are specific errors.
    /// Per the comment, -3 through -11 are kept for the client.
    /// </summary>
    Failed_ErrorTypeParse = -3,     // 실패 - 다음 -11 까지는 클라 예예약
    Error_Invalid_Param = -2,       // 유효하지 않은 파라미터
    Error_Server_Internal = -1,     // 서버 내부 오류.
    Successed = 0,                  // 성공
    Failed_Register = 1,
    Failed_SwitchAccount = 2,
    Invalid_Seed = 3,
    NotFound_DBIndex = 4,
    NotUse_Nickname = 5,
    Need_Force_Update = 6,
    Block_User = 7,                 // 블록 된 유저 ( 유예 처벌 포함 )
    NotFound_User = 8,              // 유저 정보가 없을 경우
    Unknown_Country = 9,
    Lack_Stamina = 10,
    NotFound_MemberInfo = 11,
	Left_RewardCenter_Cooltime = 12,
    NotAssign_Group = 13,
    NotFound_ShopInfo = 14,
    NotExists_Receipt = 15,
    Failed_Receipt_Verify = 16,
    Failed_Purchase = 17,
    Invalid_ImageIndex = 18,
    Invalid_StoreType = 19,
    Unknown_Type = 20,
    NotFound_ConsumableItem = 21,
    NotFound_Equip = 22,
    MaxLevel_Equip = 23,
    NotFound_Friend = 24,
    Active_ReviewServer = 25,
    LINE_ERROR_EXPIRED_TOKEN = 26,
	LINE_ERROR_INVALID_TOKEN = 27,
	LINE_ERROR_GET_PROFILE = 28,
	LINE_ERROR_POST_ON_TIMELINE = 29,
	Failed_Deserialize_StartInfo = 30, // 유저타입 아이템 리스트 데이터 이상함.
	Login_Error_Google_Validate = 31,
	Error_ExpiredSession = 32,
	Error_ExpiredGoogle = 33,
	Error_ExpiredTransID = 34,

	// 서버 DB (1차 예비 만 10000)
    DB_None = 10000,                //- 정보 없음
    DB_Exception = 10001,           //- 처리중 예외 발생
    DB_Failed = 10002,              //- 처리 실패
    DB_Lack_Pebble = 10003,         //- DB 자갈 부족
    DB_Lack_Ticket = 10004,         //- DB 티켓 부족
    DB_NotFound_User = 10005,       //- 유저 정보 없음
    DB_Exists_Purchase = 10006,     //- 구매 정보가 이미 있음
    DB_GameStartInfo_Select_Failed = 10007, // 유저 게임 스타트 가져오기 실패
    DB_GameStartInfo_Update_Failed = 10008, // 쥬너 게임 스타트 갱신 실패
    DB_Member_Block = 10009, // 블럭 된 멤버
    DB_Over_Friend_Gift = 10010, // 친구 선물에 대한 일일한도 초과
    DB_Lack_ConsumableItem = 10011, // 소비 아이템 부족
    DB_Notfound_Member = 10012, // 멤버 찾을 수 없음
    DB_Disable_Member = 10013, // 활성화 되지 않음
}

/// <summary>
/// Game is 0, so a default value means a game friend.
/// </summary>
public enum eFriend
{
    Game = 0,
    Facebook,
}

/// <summary>
/// Unnumbered, so ChanceUp is 6 and ChanceStart is 7 here, unlike eConsumableItem, where they are 1
/// and 2. Convert by name, not by casting.
/// </summary>
public enum eItemType
{
    None,
    Stamina,                // 스테미나 아이템
    Cash,                   // 캐시 아이템
    Package,                // 패키지 아이템
    CountryTicket,          // 국가 변경 티켓
    NicknameTicket,         // 닉네임 변경 티켓
    ChanceUp,               // 확률 업 아이템
    ChanceStart,            // 초급 아이템
}

public enum eMailTab
{
    Friend = 0,
    System,
}

public enum eMailType
{
    None,
    Gift,
    Demand,
    Shop,
    Ad,
    GM,
}

public enum eMedal
{
    None,
    Gold,
    Silver,
    Bronze,
}

public enum eNextType
{
    Month,
    Day,
    Hour,
    Min,
}
}
