namespace BraveRix
{
	/// <summary>
	/// 버전 확인 시에 결과
	/// </summary>
	public enum eVersionCheckErrorCode : int
	{
		/// <summary>
		/// Invalid is 0 here, not -1 as in the other enums, so a default value is Invalid and
		/// success is 1.
		/// </summary>
		eVersionCheckErrorCode_Invalid,								// 알수 없는 결과(입력 패킷 오류 / 이런 경우에는 CR에서 발생 X)

		/// <summary>
		/// Success is 1, so a check for success must compare with this member and not with 0.
		/// </summary>
		eVersionCheckErrorCode_Common_Successed,					// 버전 확인 성공
		eVersionCheckErrorCode_Failed_Unknow,						// 알수없는 이유로 실패

		eVersionCheckErrorCode_Failed_LowClientVersion,				// 클라이언트 버전이 낮음
		eVersionCheckErrorCode_Failed_ClosedServer,					// 서버가 닫혀있음
	}

	/// <summary>
	/// 버전 확인 결과 타입
	/// </summary>
	public enum eVersionCheckType : int
	{
		eVersionCheckType_Invalid = -1,		// 알 수 없는 타입

		// 버전 확인 결과
		eVersionCheckType_LowVersion,		// Client 보다 Server 버전이 큼 → 클라이언트 업데이트 필요!
		eVersionCheckType_NormalVersion,	// 정상적인 버전
		eVersionCheckType_HighVersion,		// Server 보다 Client 버전이 큼(외부 운영시 문제 됨) → 서버 업데이트 필요!

		// 심사
		eVersionCheckType_ReviewVersion,	// 심사 버전

		/// <summary>
		/// Count is 4 because the review result is counted along with the three version results.
		/// </summary>
		eVersionCheckType_Count,			// 버전 확인 결과 타입 개수
	}
}
