namespace DaltaRio
{
	///////////////////////////////
	// 유저 설정 키
	///////////////////////////////
	public enum eUserConfigKey
	{
		eUserConfigKey_Invalid = -1,
		eUserConfigKey_BuyCashCnt = 0,        // 유니티 캐쉬 구매횟수 카운트
        eUserConfigKey_ReNew_BScoreCnt,       // 유저 리뉴얼 후속 결제 횟수 카운트

		/// <summary>
		/// Count is 2, the number of keys; Invalid is -1.
		/// </summary>
		eUserConfigKey_Count,
	}
}
