namespace BraveRix
{
	#region enum

	/// <summary>
	/// OS 타입
	/// </summary>
	public enum eOSType : int
	{
		//==========================================
		// Value
		//==========================================
		eOSType_Invalid = -1,

		// Common
		eOSType_Android,	// 안드로이드
		/// <summary>
		/// Android is 0 and IOS is 1, the reverse of the order in eOS and eStore, so values must
		/// not be cast between these enums.
		/// </summary>
		eOSType_IOS,		// IOS

		//==========================================
		// Count
		//==========================================
		eOSType_Count,	// OSType 개수
	}

	/// <summary>
	/// App ID
	/// </summary>
	public enum eAppID : int
	{
		//==========================================
		// Value
		//==========================================
		eAppID_Invalid = -1,

		// Gun
		eAppID_DaltaRio,		// 치어스포츠
		/// <summary>
		/// Each App ID is its position from 0, so a new app goes just above eAppID_Count and no
		/// existing entry may be removed or reordered.
		/// </summary>
		eAppID_HellGate,			// 헬게이트
		eAppID_HalloWeen,			// 할로윈
		eAppID_GunZombie2forGlu,	// 건좀비2 글루 버전
		eAppID_ZZBforKakao,			// 좀좀비버블 카카오 버전
		eAppID_ZZBforFaceBook,		// 좀좀비버블 페이스북 버전
		eAppID_Muhansangsa,			// 무한상사
		eAppID_WinterSports,		// 윈터스포츠
		eAppID_BowlingKing,			// 볼링킹
		eAppID_DaltaRioForBand,	// 치어스포츠 Band 버전
		eAppID_DaltaRioTaiwan,	// 치어스포츠 대만 버전
		eAppID_PuzzleForKakao,		// 핀글리스 for kakao
		eAppID_CheeryBubbleForKakao,	// 치어버블 for kakao
		eAppID_MuhanForUSA,			// 무한회사 for USA
		eAppID_MuhanForJapan,		// 무한회사 for Japan
		eAppID_GunZombie2Renew,		// 건좀비 100층 renew
		eAppID_BowlingKingForKakao,	// 볼링킹 for kakao

		//==========================================
		// Count
		//==========================================
		eAppID_Count,	// AppID 개수
	}

	/// <summary>
	/// 서버 타입
	/// </summary>
	public enum eServerType : byte
	{
		/// <summary>
		/// The underlying type is byte, so every value, Count included, must stay within 0 to 255.
		/// </summary>
		eServerType_Dev,		// 개발서버
		eServerType_Real,		// 실서버
		eServerType_Review,		// 리뷰서버

		// Default
		eServerType_Count,		// 최대 개수
	}

	/// <summary>
	/// 서버 상태
	/// </summary>
	public enum eServerState: byte
	{
		/// <summary>
		/// Closed is 0, so a default-initialized state reads as closed.
		/// </summary>
		Closed,		// 종료 된 상태
		Running,	// 실행 중인 상태

		// Default
		Count,	// 상태 개수
	}

	/// <summary>
	/// 스토어 타입
	/// </summary>
	public enum eStoreType : int
	{
		//==========================================
		// Value
		//==========================================
		eStoreType_Invalid = -1,

		// Common
		eStoreType_Android,         // 안드로이드(구글플레이)
        /// <summary>
        /// Android is 0 and IOS is 1, the reverse of eStore, which also starts with None at 0, so
        /// these two enums are not interchangeable.
        /// </summary>
        eStoreType_IOS,             // IOS
		eStoreType_Tstore,			// 안드로이드(SK Tstore)
        eStoreType_NaverApp,        // Naver App
        eStoreType_Facebook,        // Facebook App
		eStoreType_Amazon,			// Amazon 스토어
		/// <summary>
		/// The last real store is 6, so eStoreType_Count is 7; a new store goes above Count.
		/// </summary>
		eStoreType_Wasabii,         // Wasabii 테스트 AB TEST

        //==========================================
        // Count
        //==========================================
        eStoreType_Count,           // 스토어 개수
	}

    #region CrossPromotion

    /// <summary>
    /// The static class only groups the nested enums; code refers to them as
    /// CrossPromotion.eInAppActionState and so on.
    /// </summary>
    public static class CrossPromotion
    {
        /// <summary>
        /// 인어플레이션 CP 유저 상태
        /// </summary>
        public enum eInAppActionState : int
        {
            /// <summary>
            /// The states run in order from 0, so a later state has a higher number.
            /// </summary>
            RegistrationPromotionUser = 0,  // 프로모션 가입
            CompletePromotionUser,          // 프로모션을 완료한 상태
            CompletePaymentUser,            // 크로스플레이션 결제를 완료한 상태
        }

        /// <summary>
        /// 인어플레이션 CP 행위 타입
        /// </summary>
        public enum eInAppAction : int
        {
            Login = 0,          // 로그인
            PlayAllContents,    // 게임 컨텐츠 오픈(모든 stage or 맵오픈, 100층 등을 경험하면 플레이 타입을 완료한 상태로 구분한다)

            /// <summary>
            /// Count is 2 here, the number of actions before it.
            /// </summary>
            Count               // App 수
        }

        /// <summary>
        /// 크로스플레이션 파트너에게 결제를 제공하는 App ID
        /// </summary>
        public enum ePaymentAppID : int
        {
            /// <summary>
            /// Only one payment app is listed, and its value is 0.
            /// </summary>
            DaltaRio = 0,       // 치어스포츠
        }

        /// <summary>
        /// 크로스프로모션 파트너에게 설치를 제공하는 App ID
        /// </summary>
        public enum ePromotionAppID : int
        {
            /// <summary>
            /// Only one promotion app is listed, and its value is 0.
            /// </summary>
            WinterSports = 0,       // 윈터스포츠
        }
    }

    #endregion

    #endregion

}
