using System;

namespace DaltaRio
{
    ///////////////////////////////
    // 메일 삭제 타입 (0:False, 1:True)
    ///////////////////////////////
    public enum eMailDeleteType
    {
        /// <summary>
        /// False is 0 and True is 1, matching the header comment.
        /// </summary>
        False,
        True,
    }

    //////////////////////////////
    // 메일 아이템 ID
    //////////////////////////////
    public enum eMailItemID
    {
        /// <summary>
        /// Unnumbered, so None is 0 and EquipPakage is 9.
        /// </summary>
        None,
        Stamina,
        GameMoney,
        Cash,
        GiftPoint,
        Char,
        Equip,
        GiftCash,
        CharacterPakage,
        EquipPakage,
    }
    ///////////////////////////////
    // 메일 보상 타입 (0:보낸사람이에게, 1:받는사람에게, 2:친구초대보상, 3:운영자보상, 4:서버 점검)
    ///////////////////////////////
    public enum eMailReward
    {
        /// <summary>
        /// NONE is -1 so that 0 can stay SendStamina.
        /// </summary>
        NONE = -1,                   // 수신처 : 없음
        SendStamina = 0,             // 수신처 : 보낸사람
        GiftBoxReward = 1,           // 수신처 : 받는 사람
        InviteFriendReward = 2,      // 수신처 : 친구 초대
        OperaterReward = 3,          // 수신처 : 관리자
        ServerCheckReward = 4,       // 수신처 : 서버점검

        WeeklyRank1stReward = 5,          // 수신처 : 주간 랭킹 1위
        WeeklyRank2ndReward = 6,          // 수신처 : 주간 랭킹 2위
        WeeklyRank3rdReward = 7,          // 수신처 : 주간 랭킹 3위

        /// <summary>
        /// Numbering jumps from 7 to 11, so 8 to 10 carry no name.
        /// </summary>
        ATTEND_DAILY_REWARD_1ST = 11,      // 수신처 : 일일 출석 보상( 1일이 지난 경우 )
        ATTEND_DAILY_REWARD_2ND = 12,      // 수신처 : 일일 출석 보상( 2일이 지난 경우 )
        ATTEND_DAILY_REWARD_3RD = 13,      // 수신처 : 일일 출석 보상( 3일이 지난 경우 )

        UserLevelUpReward = 14,          // 수신처 : 유저 레벨 업에 대한 보상
        CouponReward = 15,               // 수신처 : 쿠폰을 통한 보상 지급

        /// <summary>
        /// GoldMedal100 to GoldMedal5000 take 16 to 24, one per threshold, in the same order as
        /// eEventReward's MedalAcquire members.
        /// </summary>
        GoldMedal100 = 16,                // 우승 매달 획득에 따른 보상( 100개 획득시)
        GoldMedal200 = 17,                // 우승 매달 획득에 따른 보상( 200개 획득시)
        GoldMedal500 = 18,                // 우승 매달 획득에 따른 보상( 500개 획득시)
        GoldMedal1000 = 19,               // 우승 매달 획득에 따른 보상( 1000개 획득시)
        GoldMedal2000 = 20,               // 우승 매달 획득에 따른 보상( 2000개 획득시)
        GoldMedal3000 = 21,               // 우승 매달 획득에 따른 보상( 3000개 획득시)
        GoldMedal3500 = 22,               // 우승 매달 획득에 따른 보상( 3500개 획득시)
        GoldMedal4000 = 23,               // 우승 매달 획득에 따른 보상( 4000개 획득시)
        GoldMedal5000 = 24,               // 우승 매달 획득에 따른 보상( 5000개 획득시)
        
        /// <summary>
        /// Jumps from 24 to 29, so 25 to 28 carry no name.
        /// </summary>
        HotDealPackageItem = 29,          // 핫딜 패키지 아이템

        GiftCash = 30,                // 수신처 : 친구가 보낸 선물 캐쉬
        FriendMercenary = 31,               // 수신처 : 친구 용병
        CashShopBonus = 32,                 // 수신처 : 보너스 캐시
        SendStaminaEventReward = 33,        // 수신처 : 스태미나 보내기 이벤트
        BestScoreReward = 34,               // 수신처 : 최고점수
        BestScoreEventReward = 35,          // 수신처 : 최고점수 이벤트
        GamePlayReward = 36,                // 수신처 : 5게임마다 보상
        LikeFaceBookReward = 37,            // 수신처 : 페이스북 좋아요 이벤트
        InviteFriends1stReward = 38,        // 수신처 : 친구초대 1단계
        InviteFriends2ndReward = 39,        // 수신처 : 친구초대 2단계
        InviteFriends3rdReward = 40,        // 수신처 : 친구초대 3단계
        InviteFriends4thReward = 41,        // 수신처 : 친구초대 4단계

        EventItemReward = 42,               // 수신처 : 이벤트 아이템 

        // 이벤트(요일) 보상
        ATTEND_SEASON_REWARD = 43,              // 수신처 : 요일이벤트

        // 레볼루션 웹상점
        WEB_SHOP_REWARD = 45,               // 수신처 : 웹상점

        STAGE_PLAY_REWARD = 46,             // 수신처 : 스테이지 플레이 보상
    };
}
