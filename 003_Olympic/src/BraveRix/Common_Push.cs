namespace BraveRix
{
	#region enum

	/// <summary>
	/// 푸시 메시지 타입 ID
	/// </summary>
	public enum ePushTextID : int
	{
		//==========================================
		// Value
		//==========================================
		ePushTextID_Invalid = -1,

		/// <summary>
		/// This is the only message type, so it is 0 and ePushTextID_Count is 1.
		/// </summary>
		ePushTextID_ChangeRanking,	// 랭킹 변경 시

		//==========================================
		// Count
		//==========================================
		ePushTextID_Count,	// 푸시 메시지 타입 ID 개수
	}

	/// <summary>
	/// 푸시 받을지에 대한 On/Off 옵션
	/// </summary>
	public enum ePushOnOff : int
	{
		/// <summary>
		/// OFF is 0 and ON is 1, so an int from a setting can be cast directly, and a default value
		/// means off.
		/// </summary>
		ePushOnOff_OFF, //On인지 Off 인지
		ePushOnOff_ON   //Off인지 On 인지
	}

	/// <summary>
	/// 푸시 타켓 OS 타입
	/// </summary>
	public enum ePushOSType : int
	{
		//==========================================
		// Value
		//==========================================
		ePushOSType_Invalid = -1,	// 없는 타입

		/// <summary>
		/// Invalid is -1, so IOS is 0, Android is 1 and Both is 2.
		/// </summary>
		ePushOSType_IOS,			// iOS만 서비스 (Apple)
		ePushOSType_Android,		// 안드로이드만 서비스 (Google)
		/// <summary>
		/// Both is its own value and not a bit flag, so IOS and Android cannot be combined with |.
		/// </summary>
		ePushOSType_Both,			// iOS + 안드로이드 둘다 서비스

		//==========================================
		// Count
		//==========================================
		ePushOSType_Count,			// 타겟 OS 타입 개수
	}

	#endregion

}
