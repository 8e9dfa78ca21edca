/*
 * Request modes and friend list views; eFBFriend is 0 and eAppFriend is 1.
 */
using UnityEngine;

public enum eRequestMode
{
    eSendStamina,
    eSendRequest,
};

///////////////////////////////
// 친구리스트 보기
///////////////////////////////
public enum eViewMode_FriendList
{
	eFBFriend,					// 1. 페이스북친구
	eAppFriend,					// 2. 앱친구
};
