using System.Security.Cryptography;

/// <summary>
/// Selects which leaderboard to show: world, national, friends, or social-network friends.
/// </summary>
public enum eRankViewMode
{
	eWorldRank,//세계
	eNationalRank,		//국가
	eFriendRank,	//친구, 지인
	eFBFriendRank,//페이븍 친구
}
