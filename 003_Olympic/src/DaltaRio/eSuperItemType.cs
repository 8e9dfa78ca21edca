namespace DaltaRio
{
    ///////////////////////////////
    // 초특급 아이템 번호
    ///////////////////////////////
    public enum eSuperItemType
    {
        //기본
        Normal_CoinBonus = 1,           // 동전 획득 2배
        Normal_BallonScore = 2,         // 풍선 점수 2배
        Normal_FeverGauge = 3,          // 피버 게이지 쉽게 차오름
        Normal_Exp = 4,                 // 경험치 2배로 획득
        Normal_LastFever = 5,           // 마지막 피버타임 동안 동전 획득 3배
        /// <summary>
        /// Begin and End bound each tier inclusively: Normal is 1 to 5, Upgrade 6 to 11 and Unique
        /// 12 to 18. Loops must use &lt;= End.
        /// </summary>
        Normal_Begin = Normal_CoinBonus,
        Normal_End = Normal_LastFever,

        //업그레이드
        Upgrade_Time = 6,              // 시간 추가
        Upgrade_FeverStart = 7,        // 시작하자 마자 피버타임
        Upgrade_CoinBonus = 8,         // 동전 획득 3배
        Upgrade_BallonScore = 9,       // 풍선 점수 3배
        Upgrade_LastFever = 10,        // 마지막 피버타임 동안 동전 획득 5배
        Upgrade_ComboBonus = 11,
        Upgrade_Begin = Upgrade_Time,
        Upgrade_End = Upgrade_ComboBonus,

        //유니크
        Unique_Time = 12,               // 시간 추가
        Unique_FeverStart = 13,         // 시작하자 마자 피버타임
        Unique_CoinBonus = 14,          // 동전 획득 10배
        Unique_BallonBonus = 15,        // 풍선 점수 10배
        Unique_FeverGauge = 16,         // 피버 게이지 쉽게 차오름
        Unique_Exp = 17,                // 경험치 획득 5배
        Unique_ComboBonus = 18,
        Unique_Begin = Unique_Time,
        Unique_End = Unique_ComboBonus,
    }
}
