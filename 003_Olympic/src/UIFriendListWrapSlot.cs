/*
 * Fills one row of a wrapped friend list that has N child cells. Row _index shows friends _index×N
 * to _index×N+N−1, so with 3 cells row 2 shows friends 6 to 8. Cells past the list end are hidden,
 * and a cell starts checked under select-all or when its ID is already requested.
 */
using UnityEngine;

public class UIFriendListWrapSlot : MonoBehaviour
{
	public UIFrieldListSlotContent[]		m_arrChildContents		= null;

	public void Play(int _index, bool bSelectedAll, ref System.Collections.Generic.List<FBFriend> friendList)
	{
		int friendIndex = 0;

		for(int i = 0; i < m_arrChildContents.Length; i++)
		{
			friendIndex = _index * m_arrChildContents.Length + i;

			if(friendIndex < friendList.Count)
			{
				string strUId =  friendList[friendIndex].userid;

				bool isSelected = bSelectedAll ||
					(FacebookManager.Instance.m_listFriendUIDToRequest.FindAll(x => x == strUId).Count > 0);
				m_arrChildContents[i].gameObject.SetActive(true);
				m_arrChildContents[i].Play(friendList[friendIndex].profileImageUrl, friendList[friendIndex].nickname, friendList[friendIndex].userid, isSelected);
			}
			else
			{
				m_arrChildContents[i].gameObject.SetActive(false);
			}
		}
	}
}
