namespace DaltaRio
{
	///////////////////////////////
	// Challenge 결과
	///////////////////////////////
	public enum eChallengeResult
	{
		eChallengeResult_Invalid = -1,
		eChallengeResult_Draw = 0,
		eChallengeResult_Win,
		eChallengeResult_Lose,
		/// <summary>
		/// Count is 3: Draw, Win and Lose.
		/// </summary>
		eChallengeResult_Count,
	}

	///////////////////////////////
	// Challenge 진행 현황
	///////////////////////////////
	public enum eChallengeState
	{
		eChallengeState_Invalid = -1,
		eChallengeState_Ing = 0,	// 진행중
		eChallengeState_End,		// 종료됨
		eChallengeState_Count

        , eChallengeState_Idle = 255,
	}

	///////////////////////////////
	// Challenge 도전 타입
	///////////////////////////////
	public enum eChallengeType
	{
		eChallengeType_Invalid = -1,
		eChallengeType_Normal = 0,      // 일반
		eChallengeType_NewChallenge,    // 신규도전하기
		eChallengeType_ReChallenge,     // 재도전하기
		eChallengeType_Accept,          // 수락
		eChallengeType_Mission,          // 미션 (재게임 같이 랭킹은 오르지만, 미션 도전권 치트는 차감되지 않음.)
		/// <summary>
		/// Count is 5, covering Normal through Mission.
		/// </summary>
		eChallengeType_Count,
	}
}
