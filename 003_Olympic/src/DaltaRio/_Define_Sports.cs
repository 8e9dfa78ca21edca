namespace DaltaRio
{
    ///////////////////////////////
    // 종목 리스트에서 종목에 간판이미지 타입
    ///////////////////////////////
    public enum eSportsBadgeType
    {
        No = 0,
        Recommend = 1,      //추천
        Event = 2,          //이벤트
        ScoreBonus = 3,     //보너스2배
        Popular = 4,        //인기
    }

    ///////////////////////////////
    // 라인 리워드 종목 리스트 순서 아이디
    ///////////////////////////////
    public enum eSportsLineType
    {
        //Line1
        Line1_Left = 1,
        /// <summary>
        /// Line n uses 2n-1 for Left and 2n for Right; for example, Line4 gives 7 and 8.
        /// </summary>
        Line1_Right = 2,
        //Line2
        Line2_Left = 3,
        Line2_Right = 4,
        //Line3
        Line3_Left = 5,
        Line3_Right = 6,
        //Line4
        Line4_Left = 7,
        Line4_Right = 8,
        //Line5
        Line5_Left = 9,
        Line5_Right = 10,
        //Line6
        Line6_Left = 11,
        Line6_Right = 12,
    }

    // 종목서비스 상태
    public enum eSportsServiceType
    {
        /// <summary>
        /// Stored as numbers. Per the comments, Ready shows a no-purchase text and the client
        /// treats 2 and 3 as in service.
        /// </summary>
        NoService = 0, // 서비스 하지 않음
        Ready = 1, // 서비스 준비중 이벤트(이때는 클라이언트에 구매금지 텍스트 출력)
        Service = 2, // 서비스(클라이언트는 2, 3번일때 서비스 처리해야 함)
    }
}
