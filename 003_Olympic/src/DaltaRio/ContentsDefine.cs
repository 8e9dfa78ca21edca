/*
 * Holds fixed game-balance numbers for the server side (ContentsDefineServer) and the client
 * (ContentsDefine). They cover stamina, level caps, gift points, rank and event rewards. Because
 * nearly all are const, each value is copied into the code that uses it at compile time, so
 * changing one needs a rebuild of every user. Several names match SRef_ or OCB keys in PacketKey.
 */
using UnityEngine;

namespace DaltaRio {
	/// <summary>
	/// 서버 전용 컨텐츠 정의.
	/// </summary>
	public class ContentsDefineServer
	{
		/// <summary>
		///	챌린지 만료 시간 (초)		[ 86400 = 24 (hour) * 60 (min) * 60 (sec) ]
		/// </summary>
		public const int		i32ChallengeDeleteTime			= 86400;	// 1일.
		public const int		i32ChallengePlayCount			= 3;

	}

	/// <summary>
	/// 클라이언트 전용 컨텐츠 정의.
	/// </summary>
	public class ContentsDefine
	{
		public const string		WASABII_KEY						= "YOUR_WASABII_KEY";

		// 선물 상자에서 선물을 고를 때
		public const int		GiftBoxChoiceCost				= 100;
		/// <summary>
		/// Declared as byte, so it cannot go beyond 255.
		/// </summary>
		public const byte		DailyLimit_SendGameMessageCount	= 50;

		/// <summary>
		/// 보스트 보낼 때
		/// </summary>
		public const int 		GiftPoint_Boast					= 6;

		/// <summary>
		/// 체력 선물을 보낼 때
		/// </summary>
		public const int 		i32GiftPoint_SendStamina		= 6;

		/// <summary>
		/// 무한경기 한번 이상일 때.
		/// </summary>
		public const int 		i32GiftPoint_EashSportsPlay			= 10;

		/// <summary>
		/// 친구 용병 소환에 필요한 포인트
		/// </summary>
		public const int		i32SummonMercenaryPoint			= 10;

		/// <summary>
		/// 용병 쿨타임 (3시간 = 60 (min) * 60 (sec) * 3 (hour) = 10800)
		/// </summary>
		public const int		i32MercenaryCoolTime			= 10800;
		/// <summary>
		/// Holds the same 10800 seconds as i32MercenaryCoolTime but is a separate constant, so the
		/// two cooldowns can be set independently.
		/// </summary>
		public const int		i32FriendMercenaryCoolTime		= 10800;

		/// <summary>
		/// 스테미나 회복 시간.
		/// 초단위, 10번 회복되면 1턴 경기를 하는 셈.
		/// </summary>
		public const int 		i32StaminaRecoverySec			= 600;
		
		/// <summary>
		/// 체력 선물을 보낼 수 있는 시간 (1일)
		/// </summary>
		public const int		i32SendStaminaDelayTime			= 1;
		/// <summary>
		/// 체력 선물을 보낼 수 있는 횟수
		/// </summary>
		public const int		i32SendStaminaAmount			= 1;
		
		/// <summary>
		/// With i32StaminaRecoverySec at 600, recovering from 0 to the default 5 takes 3000 seconds
		/// (50 minutes), and reaching the cap of 8 takes 4800 seconds.
		/// </summary>
		public const short		DefaultStaminaCount				= 5;
		public const short		MaxStaminaCount					= 8;
		public const int		IncreaseStaminaMaxCashCost		= 100;

// 2012/12/12 워킹
		public const byte		DefaultCharLev					= 1;

// 2013/09/30
		public const byte		CharMaxLev_C_Grade				= 5;
		/// <summary>
		/// Caps by grade: C and B stop at level 5, while A, S and SS stop at 10; all are bytes,
		/// like DefaultCharLev 1.
		/// </summary>
		public const byte		CharMaxLev_B_Grade				= 5;
		public const byte		CharMaxLev_A_Grade				= 10;
		public const byte		CharMaxLev_S_Grade				= 10;
		public const byte		CharMaxLev_SS_Grade				= 10;
		
		
		// 2012/12/21 장비 추가
		public const byte		DefaultEquipLev					= 1;
		public const byte		EquipDurabilityMax				= 20;
		public const int		i32EquipRepairGameMoney			= 2000;

		
		//2012/12/28 오락실 기능으로 변경(체력1회 선물하기)으로 인해 변경
		public const eMailItemID sendGiftItemID					= eMailItemID.GiftPoint;	//선물 수신 아이템 타입.

		//보낼 수 있는 아이템 수 세팅. (동적세팅)
		public const int		i32SendGiftItemCnt_My			= 10;
		/// <summary>
		/// The own, friend and dormant-user send limits are separate constants, all currently 10.
		/// </summary>
		public const int		i32SendGiftItemCnt_Friend		= 10;
		public const int		i32SendGiftItemCnt_DormantUser	= 10;

		/// <summary>
		/// 친구 추천 보상 지급 조건
		/// 친구 추천 보낼 때 주는 기프트 포인트
		/// </summary>
		public const int 		RecommendToFriend_GiveGiftPoint = 6;
		/// <summary>
		/// Together with RecommendToFriend_GiveGiftPoint, a recommendation is defined as 6 gift
		/// points and 1 stamina.
		/// </summary>
		public const int		RecommendToFriend_GiveStamina = 1;   //초대 공유한 보상으로 주는 체력(1개)

        /// <summary>
        /// 친구 추천 20회 보상 (체력 주사위)
        /// </summary>
		public const int		i32RecommendBonusStaminaCnt		= 10;

        /// <summary>
        /// 친구 추천 20회 보상 (우정 포인트)
        /// </summary>
		public const int		i32RecommendBonusFriendCnt		= 10;


		/// <summary>
		/// 우승팀 획득 시 게임머니
		/// 향후 변경될 수도 있음.
		/// </summary>
		public const int		i32FinalMatchItemGameMoney		= 1000;
		/// <summary>
		/// 우승팀 획득 시 캐쉬.(조약돌)
		/// </summary>
		public const int		i32FinalMatchItemCash			= 3;


		// 인트로 페이지에서 입력했을 경우 이 아이디라면 운영자.
		// 아니면 일반 유저.
		public const string		GMUserID						= "text_operator";
		
		// 게임에서 제공하는 유저 최대 레벨
		public const byte		btUserMaxLev					= 99;

		//추천보상을 제외하고는 리뷰 보상을 주면안됨. 되도록 10조약돌로 세팅. 
		public const int		ReviewRewardCash				= 10;

		// 7일 개근 보상
		public const byte		DAILY_ATTEND_REWARD_MAX_COUNT		= 3;			/// 최대 수령 횟수
		public const int		DAILY_ATTEND_REWARD_NEXT_DATETIME	= 180;			/// 다음 보상 시간

		/// <summary>
		/// One amount per step, 500, 3 and 2, matching the three claims allowed by
		/// DAILY_ATTEND_REWARD_MAX_COUNT.
		/// </summary>
		public const int		i32DailyAttendanceReward1_Amount = 500;	// 수령 1단계
		public const int		i32DailyAttendanceReward2_Amount = 3;	// 수령 2단계
		public const int		i32DailyAttendanceReward3_Amount = 2;	// 수령 3단계


		//용병서비스.(하위 유저에게 도움을 주기 위한 특정 조건 정의)
		public const byte		MaxLowLevelUser					 = 5;			// 용병 서비스를 받을 수 있는 하위 유저 레벨.



		/// <summary>
		/// 지난주 랭킹으로 참여보상 지급 타입. 1위.
		/// </summary>
		public const eMailItemID	LastWeeklyRankRewardType_Rank1		= eMailItemID.GameMoney;

		/// <summary>
		/// 지난주 랭킹으로 참여보상 지급 량. 1위~3위
		/// </summary>
		public const int		i32LastWeeklyRankRewardAmount_Rank1	= 35000;

		
		/// <summary>
		/// Ranks 2 and 3 follow the rank-1 pattern: all pay GameMoney, in decreasing amounts 35000,
		/// 25000 and 10000.
		/// </summary>
		public const eMailItemID	LastWeeklyRankRewardType_Rank2		= eMailItemID.GameMoney;
		public const int		i32LastWeeklyRankRewardAmount_Rank2	= 25000;
		
		public const eMailItemID	LastWeeklyRankRewardType_Rank3		= eMailItemID.GameMoney;
		public const int		i32LastWeeklyRankRewardAmount_Rank3	= 10000;



		/// <summary>
		/// The total goal 6000000 is 20 times the per-sport goal 300000.
		/// </summary>
		public const int		i32OCBScoreEvent_GoalScore_Sports		= 300000;
		public const int		i32OCBScoreEvent_GoalScore_TotalSports	= 6000000;

		/// <summary>
		/// Each OCB goal pairs a reward type with an amount: 5 cash for one sport, 30 for the total
		/// and 20 for a renewed total.
		/// </summary>
		public const eMailItemID	OCBScoreEvent_GoalScore_Sports_RewardType			=	eMailItemID.Cash;
		public const int		i32OCBScoreEvent_GoalScore_Sports_RewardAmount			=	5;
		public const eMailItemID	OCBScoreEvent_GoalScore_TotalSports_RewardType		=	eMailItemID.Cash;
		public const int		i32OCBScoreEvent_GoalScore_TotalSports_RewardAmount	=	30;
		public const eMailItemID	OCBScoreEvent_ReNew_TotalSports_RewardType			=	eMailItemID.Cash;
		public const int		i32OCBScoreEvent_ReNew_TotalSports_RewardAmount		=	20;



		public const int	GAME_EVENT_COMPENSATE_FOR_PLAY_GAME_REWARD_GAME_MONEY	= 500;
		public const byte	GAME_EVENT_COMPENSATE_FOR_PLAY_GAME_REWARD_COUNT		= 3;

		/// <summary>
		/// The thresholds appear only in the names (100 to 5000), and the reward kinds vary, so
		/// each constant must be used with its matching item type.
		/// </summary>
		public const int	EVENT_GOLD_MEDAL_REWARD_100_REWARD_MONEY	= 5000;
		public const int	EVENT_GOLD_MEDAL_REWARD_200_REWARD_MONEY	= 10000;
		public const int	EVENT_GOLD_MEDAL_REWARD_500_REWARD_MONEY	= 15000;
		public const int	EVENT_GOLD_MEDAL_REWARD_1000_REWARD_DIAMOND	= 25;
		public const int	EVENT_GOLD_MEDAL_REWARD_2000_REWARD_DIAMOND	= 50;
		public const int	EVENT_GOLD_MEDAL_REWARD_3000_REWARD_GOLD	= 20000;
		public const int	EVENT_GOLD_MEDAL_REWARD_3500_REWARD_EQUIP_FREETICKET	= 1;
		public const int	EVENT_GOLD_MEDAL_REWARD_4000_REWARD_CHAR_FREETICKET	= 1;	
		public const int	EVENT_GOLD_MEDAL_REWARD_5000_REWARD_DIAMOND	= 50;

		/// <summary>
		/// Static but not const, so unlike the rest it can be changed at run time and is read live
		/// rather than compiled into callers.
		/// </summary>
		public static int	i32ChallengeWinRewardGameMoney	= 500;
	}
	
}
