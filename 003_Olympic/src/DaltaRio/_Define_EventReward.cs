namespace DaltaRio
{
    ///////////////////////////////
    // 이벤트 보상 ID
    ///////////////////////////////
    public enum eEventReward
    {
        None,

        InvitedFriends10 = 101,
        InvitedFriends20 = 101,
        InvitedFriends30 = 101,
        InvitedFriends40 = 101,

        /// <summary>
        /// Reward IDs 201 to 209 follow the medal thresholds, 100 up to 5000 gold medals.
        /// </summary>
        MedalAcquire100 = 201,      // 금메달 100개
        MedalAcquire200 = 202,      // 금메달 200개
        MedalAcquire500 = 203,      // 금메달 500개
        MedalAcquire1000 = 204,     // 금메달 1000개
        MedalAcquire2000 = 205,     // 금메달 2000개
        MedalAcquire3000 = 206,     // 금메달 3000개
        MedalAcquire3500 = 207,     // 금메달 3500개
        MedalAcquire4000 = 208,     // 금메달 4000개
        MedalAcquire5000 = 209,     // 금메달 5000개
    };

    ///////////////////////////////
    // eEvent 이벤트 타입
    ///////////////////////////////

    public enum eEvent
    {
        /// <summary>
        /// Unnumbered, so NONE is 0 and ATTEND_SEASON is 9.
        /// </summary>
        NONE,

        // Reward 대상 이벤트
        WEEKLY_FREINDS_RANK,    // 주간 친구 순위
        COMPENSATE_PLAY_GAME,   // 게임 플레이 보상

        OVER_BEST_SCORE,        // 최대 점수 보상
        SEND_STAMINA,           // 스태미나 보내기
        INVITE_FRIENDS,         // 친구 초대하기
        LIKE_FACEBOOK,          // 페이스북 좋아요
        GOLD_MEDAL,             // 금메달 지급
        COUPON,                 // 쿠폰

        ATTEND_SEASON,          // 요일 이벤트
    };
}
