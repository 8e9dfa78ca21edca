using UnityEngine;
using Olympic.Common;

public enum ppResponsePacketType
{
	/// <summary>
	/// eType_None is -1, so the real types run from eType_checkPublishPolicy at 0 to
	/// eType_openPromotionBanner at 8.
	/// </summary>
	eType_None                       = -1,	//- Unknown
	eType_checkPublishPolicy,                  //- 외부파트너 게시물 승인 정책 확인
	eType_autoLoginwithSNS,                    //- Auto 로그인 with SNS
	eType_loginByGuest,                        //- 게스트 로그인
	eType_loginBySNSProvider,                  //- SNS Provider 로그인
	eType_loginBySNSToken,                     //- SNS Token으로 로그인
	eType_logoutSNS,                           //- SNS 로그아웃
	eType_loginMemberChoice,                   //- 회원선택 로그인
	eType_purchase,                            //- 유료결제
	eType_openPromotionBanner,                 //- 프로모션 배너 열기
};
