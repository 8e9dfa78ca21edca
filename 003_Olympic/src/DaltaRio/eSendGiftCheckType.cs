namespace DaltaRio
{
    public enum eSendGiftCheckType
    {
        eSendGiftCheckType_Exceed_WBScore,               // 전주 리그우승자 승급
        eSendGiftCheckType_Exceed_SpecificScore,     // 리그우승자 다음주 용병 출연
        /// <summary>
        /// NoCheck is 2, after the two check types at 0 and 1.
        /// </summary>
        eSendGiftCheckType_NoCheck,                  // 체크하지 않음.
    };
}
