namespace DaltaRio
{
    ///////////////////////////////
    // 유효성판단타입 (0:무관 1:점수포함 2:골드포함 3:경험치포함)
    ///////////////////////////////
    public enum eValidate
    {
        /// <summary>
        /// Values 0 to 3 match the header comment's numbering.
        /// </summary>
        None,       //- 비활성화
        Score,      //- 점수
        Gold,       //- 골드
        Exp,        //- 경험치
    };
}
