namespace BraveRix
{
	// Chatting Error Code
	public enum eChattingErrorCode : int
	{
		/// <summary>
		/// Invalid is 0, so success is 1.
		/// </summary>
		Invalid, 
		Common_Successed,    // 채팅 서버 성공!
		Failed_Unknow,   // 알수없는 이유로 에러
		Failed_Invalid_Notify_Secretkey, // 유효하지 않은 secretkeeyDml 공유키
		Failed_FullUser_In_TargetChannel,	// Target Channel에 유저가 사이즈가 꽉참.
		Failed_Invalid_ChattingServerMgr_Secretkey, // 채팅 서버를 요청할 때 SecretKey가 유효하지 않은 경우.
	}

	/// <summary>
	/// Invalid is 0 and Success is 1, so 0 never means success.
	/// </summary>
	public enum ePushErrorCode : int
	{
		ePushErrorCode_Invalid,
		ePushErrorCode_Success,
		ePushErrorCode_MsgIsNull,
		ePushErrorCode_AppIDIsInvalidate,
		ePushErrorCode_PushServiceInfoIsNull,
		ePushErrorCode_ExceptionOccurrence,
		ePushErrorCode_SecretKeyIsInvalidate,
		ePushErrorCode_WebServerNormalOperation,			// 웹서버 공유키에 문제가 생김
		ePushErrorCode_AppIsPushServiceNoRun, //푸시서버를 사용하지 않겠다는 App은 Push 서버에서 실행시키지 않음(즉, 게이블에서 Push서버는 실행되고 있음)
	}
}
