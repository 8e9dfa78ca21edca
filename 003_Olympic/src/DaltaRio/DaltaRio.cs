/*
 * Declares the DaltaRio enums for cost currency, daily attendance reward kind, equipment grade and
 * the eErrorCode result codes. Error codes from Invalid to AlreadyExistsInSlot count up from 0,
 * while each later group restarts at an explicit hundred, giving each feature area its own numeric
 * range.
 */
using Olympic.Common;

namespace DaltaRio
{
public enum eCost
{
    GameMoney,
    Cash,
}

// 일일 출석 보상 데이터타입
public enum eDailyAttendanceReward 
{
    GameMoeny,
    Cash,
    Stamina,
}

/// <summary>
/// Values count up from SS at 0 to C at 4, so a smaller number comes earlier in this list.
/// </summary>
public enum eEquipGrade
{
    SS,
    S,
    A,
    B,
    C,
}

public enum eErrorCode
{
    Invalid,
    Successed,
	Unknow,
    HavePenalty,
    NotExistsUser,
    LowClientVersion,
    LowResourceVersion,
    NotExistsEquip,
    LackGameMoney,
    LackCash,
    LowLev,
    NotExistsChar,
    AlreadyMaxLev,
    LackRecommendCnt,
    NoPermission,
    AlreadyHave,
    LackStamina,
    NotHave_ConditionEquip,
    /// <summary>
    /// The explicit 19 leaves 18 unnamed; the members after it count on, so LackDurability is 20
    /// and Reserve34 lands on 34.
    /// </summary>
    NotExistsRestoreEquip = 19,
    LackDurability,
    MercenaryCoolTimeIng,
    NotExistsTargetUser,
    DeniedReceiveStamina,
    AlreadyMaxStamina,
    NotExistsPurchaseToken,
	AlreadyPaidPurchaseToken,
    VerifyPurchase,
    PassedEvent,
    InvalidToken,
    LackExp,
    GameMessageCountLimit,
    Reviewed,
    Social_WaitAMonth,
	Reserve34,
    CreateAccount,
    Login,
    Leave,
    Server_Examine,
    Illegal,
	eErrorCode_Failed_NotExistsChallenge,
	Challenge_PlayCount_Over,
	Challenge_already_Start,
	Challenge_10Player_Over,
	PenaltyUser,
    NotExistsSlot,
    AlreadyExistsSlot,
    AlreadyExistsInSlot,


    /// <summary>
    /// Each later group starts at its explicit hundred and counts up from there, so
    /// WrongPurchaseType is 101 and Mail_NotExistsConsumeAttribute is 201.
    /// </summary>
    NotExistsProduct = 100,
    WrongPurchaseType,

    Mail_NotExists = 200,
    Mail_NotExistsConsumeAttribute,
    Mail_DeviatePermissibleRange_ReceiveStamina,

    Training_ShouldTrainFirst = 300,
    Training_Training,
    Training_Trained,
    Training_TheSameTypeTrainingCannotHappenAtTheSameTime,
    Training_TheSameTypeUpgradeCannotHappenAtTheSameTime,
    Training_CannotStart,

    LackGiftPoint = 400,
    Reserve401,

    //캐릭터 관련 에러
    Character_CannotChooseDuringTraining = 500,
    Character_MustChoose,	// 캐릭터선택은 필수입니다.
	Character_MountedSlot,	// 장착된 캐릭터입니다.

    Gacha_NotFound = 600,
    Gacha_NotFoundCost,
    Gacha,
    Gacha_NotSupportGachaType,
    Gacha_CharMaximum,
    Gacha_EquipMaximum,

    SpecialMercenary_NotFoundSpecialMercenary = 700,

    FreeList_NotEnough = 800,
    FreeList_NotSupportFreeID,

    Sports_NoService = 900,

    ResellingChar_ShouldHaveAtLeastOneChar = 1000,

    //장비관련 에러
    
    Equip_CannotChooseDuringTraining = 1100,
    Equip_MustChoose,	// 장비선택은 필수입니다.

    // 쿠폰
    Coupon_Not_Exists_CouponCode = 1301,
    /// <summary>
    /// Counting on from 1301, Coupon_Period_Has_Passed is 1304.
    /// </summary>
    Coupon_Already_Used_CouponCode,
    Coupon_Only_Once_Use_Per_Account,
    Coupon_Period_Has_Passed,
};
}
