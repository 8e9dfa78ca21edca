namespace DaltaRio
{
    ///////////////////////////////
    // goodsinfo event type
    // admin배치에서 쓰는 정보
    ///////////////////////////////
    public enum eOCBScoreEvent
	{
        eOCBScoreEvent_Invaild = 0,

		eOCBScoreEvent_GoalScore_Sports,
        eOCBScoreEvent_GoalScore_TotalSports,   // 토탈 점수 획득 이벤트
        eOCBScoreEvent_ReNew_TotalSports,       // 토탈 점수 / 대전수 갱신 이벤트

        /// <summary>
        /// Count is 4: the invalid 0 plus three events.
        /// </summary>
        eOCBScoreEvent_Count,
	}
}
