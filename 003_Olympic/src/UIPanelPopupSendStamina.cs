/*
 * Shows the player's Facebook friends in a wrap list of three friends per row, tracks which friend
 * IDs are picked, and sends those friends a stamina gift or request. The selection lives in
 * FacebookManager.Instance.m_listFriendUIDToRequest, which this panel clears on open, on close, on
 * a tab change and on a failed or cancelled call. Play sets the request mode and the title.
 * Confirm joins the picked IDs into one string for the Facebook social call. Its success callback
 * keeps only the IDs of friends who have the app, then sends the matching stamina packet to the
 * server, whose reply shows a message box.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIPanelPopupSendStamina : UIPopupPanel
{
	[SerializeField]
	private UIWrapContentsList uiWrapContentList;
	[SerializeField]
	private UIScrollView uiScrollView;
	[SerializeField]
	private UIToggle m_toggleFBFriend;
	[SerializeField]
	private UIToggle m_toggleAppFriend;
	[SerializeField]
	private GameObject m_btnAllSelectCheck;
	[SerializeField]
	private GameObject m_objAllSelectedIndicator;
	[SerializeField]
	private GameObject m_objNotSelectedIndicator;
	[SerializeField]
	private GameObject m_btnConfirm;
	[SerializeField]
	private UILabel m_Title;


	[SerializeField]
	private AudioClip m_audioActive;
	[SerializeField]
	private AudioClip m_audioDeactivation;

	/// <summary>
	/// Chooses which FacebookManager friend list the row count and the slots read: all Facebook
	/// friends, or only those with the app installed.
	/// </summary>
	public eViewMode_FriendList m_currentViewMode;
	/// <summary>
	/// Set by Play; socialPointSuccess reads it to choose between the stamina request packet and
	/// the stamina send packet.
	/// </summary>
	public eRequestMode m_currentRequestMode;

	/// <summary>
	/// Passed to every slot as it is filled, so a select-all toggle shows on each row as it is
	/// redrawn.
	/// </summary>
	private bool m_isAllSelected;
	// 하트 보내기 대상. FB UID만 알면 됨.
	private string m_strTargetFBUID;

	/// <summary>
	/// All four controls share OnClickFunction, which tells them apart by comparing the clicked
	/// object.
	/// </summary>
	void Awake()
	{
		uiWrapContentList.onUpdateSlot = OnUpdateSlot;
		UIEventListener.Get(m_toggleFBFriend.gameObject).onClick += OnClickFunction;
		UIEventListener.Get(m_toggleAppFriend.gameObject).onClick += OnClickFunction;
		UIEventListener.Get(m_btnAllSelectCheck.gameObject).onClick += OnClickFunction;
		UIEventListener.Get(m_btnConfirm).onClick += OnClickFunction;
	}

	/// <summary>
	/// Each opening starts on the Facebook-friend tab with nothing selected, dropping any IDs left
	/// from an earlier use.
	/// </summary>
	protected override void OnIn(bool IsFirstCall)
	{
		m_currentViewMode = eViewMode_FriendList.eFBFriend;
		// 팝업 열릴 때 리퀘스트 됬던거 삭제
		FacebookManager.Instance.m_listFriendUIDToRequest.Clear();
		DeactivateAllSelect();
		PlayFriendList(FacebookManager.Instance.m_listTotalFBFriendList);

		m_toggleFBFriend.startsActive = true;
		m_toggleAppFriend.startsActive = false;
	}

	/// <summary>
	/// Clearing on close keeps a half-made selection from carrying into the next opening.
	/// </summary>
	protected override void OnOut()
	{
		FacebookManager.Instance.m_listFriendUIDToRequest.Clear();
	}

	/// <summary>
	/// The wrap list calls this for each slot. A slot holds one row of three friends, and it is
	/// filled only while its index is below the row count.
	/// </summary>
	void OnUpdateSlot(GameObject _objectSlot, int _index, bool isUpdate)
	{
		UIFriendListWrapSlot friendListSlot = _objectSlot.GetComponent<UIFriendListWrapSlot>();
		if (friendListSlot != null)
		{
			List<FBFriend> friendList = null;
			if (m_currentViewMode == eViewMode_FriendList.eFBFriend)
			{
				friendList = FacebookManager.Instance.m_listTotalFBFriendList;
			}
			else
			{
				friendList = FacebookManager.Instance.m_listAppInstalledFriendList;
			}

			// The row count is the friend count divided by three, rounded up, with at least one
			// row: 0 or 2 friends give 1 row, 6 give 2 and 7 give 3.
			int slotCount = 0;
			// 배열에 떨어지는 수
			if (friendList.Count < 3)
				slotCount = 1;
			else if (friendList.Count % 3 > 0) // 떨어지지 않는 수
				slotCount = (friendList.Count / 3) + 1;
			else // 떨어지는 수
				slotCount = friendList.Count / 3;

			if (_index < slotCount)
				friendListSlot.Play(_index, m_isAllSelected, ref friendList);
		}
	}

	/// <summary>
	/// Must be called to set the title and the mode; a mode other than the two listed leaves the
	/// title unchanged.
	/// </summary>
	public void Play(eRequestMode requestMode)
	{
		m_currentRequestMode = requestMode;
		switch (m_currentRequestMode)
		{
		case eRequestMode.eSendStamina:
			m_Title.text = I2.Loc.LocalizationManager.GetTermTranslation("SendStamina_Stamina_Title");
			break;
		case eRequestMode.eSendRequest:
			m_Title.text = I2.Loc.LocalizationManager.GetTermTranslation("SendStamina_Request_Title");
			break;
		}
	}

	/// <summary>
	/// Resets the wrap list to zero rows, then plays it with the row count worked out the same way
	/// as in OnUpdateSlot.
	/// </summary>
	private void PlayFriendList(List<FBFriend> _friendList)
	{
		int slotCount = 0;
		uiWrapContentList.Play(0);
		// 배열에 떨어지는 수
		if (_friendList.Count < 3)
			slotCount = 1;
		else if (_friendList.Count % 3 > 0) // 떨어지지 않는 수
			slotCount = (_friendList.Count / 3) + 1;
		else // 떨어지는 수
			slotCount = _friendList.Count / 3;

		uiWrapContentList.Play(slotCount);
	}

	/// <summary>
	/// Each click flips the select-all flag and rebuilds the selection from empty. When selecting,
	/// it adds friend IDs from the current tab in order and stops at 50, so a tab with 120 friends
	/// selects the first 50.
	/// </summary>
	private void PlaySelectAll()
	{
		m_isAllSelected = !m_isAllSelected;
		m_objAllSelectedIndicator.SetActive(m_isAllSelected);
		m_objNotSelectedIndicator.SetActive(!m_isAllSelected);
		FacebookManager.Instance.m_listFriendUIDToRequest.Clear();

		List<FBFriend> friendList = null;
		if (m_currentViewMode == eViewMode_FriendList.eAppFriend)
			friendList = FacebookManager.Instance.m_listAppInstalledFriendList;
		else
			friendList = FacebookManager.Instance.m_listTotalFBFriendList;

		if (m_isAllSelected)
		{
			AudioManager.Instance.PlayAudioClip(m_audioActive);
			foreach (var obj in friendList)
			{
				FacebookManager.Instance.m_listFriendUIDToRequest.Add(obj.userid);
				if (FacebookManager.Instance.m_listFriendUIDToRequest.Count >= 50)
					break;
			}
		}
		else
			AudioManager.Instance.PlayAudioClip(m_audioDeactivation);
		
		// Replays the list so every slot is refilled with the new flag.
		PlayFriendList(friendList);
	}

	private void OnClickFunction(GameObject go)
	{
		if (go == m_toggleFBFriend.gameObject)
		{
			// A click on the tab already shown returns here, so the current selection is kept.
			if (m_currentViewMode == eViewMode_FriendList.eFBFriend)
				return;

			m_currentViewMode = eViewMode_FriendList.eFBFriend;
			DeactivateAllSelect();
			FacebookManager.Instance.m_listFriendUIDToRequest.Clear();
			PlayFriendList(FacebookManager.Instance.m_listTotalFBFriendList);
		}
		else if (go == m_toggleAppFriend.gameObject)
		{
			if (m_currentViewMode == eViewMode_FriendList.eAppFriend)
				return;

			m_currentViewMode = eViewMode_FriendList.eAppFriend;
			DeactivateAllSelect();
			FacebookManager.Instance.m_listFriendUIDToRequest.Clear();
			PlayFriendList(FacebookManager.Instance.m_listAppInstalledFriendList);
		}
		else if (go == m_btnAllSelectCheck)
		{
			PlaySelectAll();
		}
		else if (go == m_btnConfirm)
		{
			ProcessFacebookRequest();
		}
	}

	private void DeactivateAllSelect()
	{
		m_isAllSelected = false;
		m_objAllSelectedIndicator.SetActive(false);
		m_objNotSelectedIndicator.SetActive(true);
	}

	/// <summary>
	/// With nothing selected, confirm only closes the panel and makes no Facebook call.
	/// </summary>
	private void ProcessFacebookRequest()
	{
		if (FacebookManager.Instance.m_listFriendUIDToRequest.Count > 0)
			SendCommonRequest();
		else
			Out();
	}

	#region FB 소셜 포인트 리퀘스트 콜백

	void SendFBSocialPointPresent()
	{
		m_strTargetFBUID = string.Empty;
		foreach (var str in FacebookManager.Instance.m_listFriendUIDToRequest)
		{
			m_strTargetFBUID += str;
			m_strTargetFBUID += ",";
		}
		FacebookManager.Instance.sendSocialPointComplete = new FacebookManager.delegateSendSocialPointComplete(socialPointSuccess);
		FacebookManager.Instance.sendSocialPointError = new FacebookManager.delegateSendSocialPointError(socialPointError);
		FacebookManager.Instance.sendSocialPointCancel = new FacebookManager.delegateSendSocialPointCancel(socialPointCancel);
		FacebookManager.Instance.CallFBSocialPoint(m_strTargetFBUID, "Facebook", "Stamina Gift Received");
	}

	void SendFBSocialPointRequest()
	{
		m_strTargetFBUID = string.Empty;
		foreach (var str in FacebookManager.Instance.m_listFriendUIDToRequest)
		{
			m_strTargetFBUID += str;
			m_strTargetFBUID += ",";
		}
		FacebookManager.Instance.sendSocialPointComplete = new FacebookManager.delegateSendSocialPointComplete(socialPointSuccess);
		FacebookManager.Instance.sendSocialPointError = new FacebookManager.delegateSendSocialPointError(socialPointError);
		FacebookManager.Instance.sendSocialPointCancel = new FacebookManager.delegateSendSocialPointCancel(socialPointCancel);
		FacebookManager.Instance.CallFBSocialPoint(m_strTargetFBUID, "Facebook", "Stamina Request Received");
	}

	/// <summary>
	/// Puts a comma after each selected ID, so "a" and "b" give "a,b,". It then hooks the three
	/// result callbacks and starts the Facebook social call with this text.
	/// </summary>
	void SendCommonRequest()
	{
		m_strTargetFBUID = string.Empty;
		foreach (var str in FacebookManager.Instance.m_listFriendUIDToRequest)
		{
			m_strTargetFBUID += str;
			m_strTargetFBUID += ",";
		}
		FacebookManager.Instance.sendSocialPointComplete = new FacebookManager.delegateSendSocialPointComplete(socialPointSuccess);
		FacebookManager.Instance.sendSocialPointError = new FacebookManager.delegateSendSocialPointError(socialPointError);
		FacebookManager.Instance.sendSocialPointCancel = new FacebookManager.delegateSendSocialPointCancel(socialPointCancel);
		FacebookManager.Instance.CallFBSocialPoint(m_strTargetFBUID, "Facebook", "A request has arrived.");
	}

	#region Callback

	/// <summary>
	/// All three callbacks are unhooked first, as each outcome callback does, so a later Facebook
	/// result does not reach this panel.
	/// </summary>
	void socialPointSuccess()
	{
		FacebookManager.Instance.sendSocialPointComplete = null;
		FacebookManager.Instance.sendSocialPointError = null;
		FacebookManager.Instance.sendSocialPointCancel = null;

		// 혹시모를 Response에 있지않는 경우. FB UID임. 절대 DB에 있는 UID가 아님.
		List<string> tempFBUID = new List<string>();
		// Keeps only the IDs the Facebook call reported as succeeded that also match a friend with
		// the app installed. The result replaces the selection list, and a packet is sent only if
		// that list is not empty.
		foreach (var str in FacebookManager.Instance.m_listFriendUIDRequestSucceeded)
		{
			string currentFBUID = str;
			if (FacebookManager.Instance.m_listAppInstalledFriendList.FindAll(x => x.userid == currentFBUID).Count > 0)
				tempFBUID.Add(currentFBUID);
		}
		FacebookManager.Instance.m_listFriendUIDToRequest = tempFBUID;

		if (FacebookManager.Instance.m_listFriendUIDToRequest.Count > 0)
		{
			// The reply handler is set before the request, so the server's answer goes to the
			// method that matches the mode.
			if (m_currentRequestMode == eRequestMode.eSendRequest)
			{
				PacketManager.Instance.ResponseCallback = OnStaminaRequest;
				PacketManager.Instance.RequestFBStaminaRequest(ref FacebookManager.Instance.m_listFriendUIDToRequest);
			}
			else
			{
				PacketManager.Instance.ResponseCallback = OnStaminaSend;
				PacketManager.Instance.RequestFBStaminaSend(ref FacebookManager.Instance.m_listFriendUIDToRequest);
			}
		}

		// Both lists are emptied after the request call, whether or not a packet was sent.
		FacebookManager.Instance.m_listFriendUIDToRequest.Clear();
		FacebookManager.Instance.m_listFriendUIDRequestSucceeded.Clear();
	}

	/// <summary>
	/// On error or cancel the selection is dropped, so the player must pick friends again.
	/// </summary>
	void socialPointError(string status, string message)
	{
		FacebookManager.Instance.sendSocialPointComplete = null;
		FacebookManager.Instance.sendSocialPointError = null;
		FacebookManager.Instance.sendSocialPointCancel = null;
		FacebookManager.Instance.m_listFriendUIDToRequest.Clear();
	}

	void socialPointCancel()
	{
		FacebookManager.Instance.sendSocialPointComplete = null;
		FacebookManager.Instance.sendSocialPointError = null;
		FacebookManager.Instance.sendSocialPointCancel = null;
		FacebookManager.Instance.m_listFriendUIDToRequest.Clear();
	}
	#endregion

	#endregion

	/// <summary>
	/// Both reply handlers show the same localized term, whatever the notify holds.
	/// </summary>
	private void OnStaminaSend(GarmeLia.Common.BaseNotify notify)
	{
		// 스태미나 보내기 완료
		string msg = I2.Loc.LocalizationManager.GetTermTranslation("Option_FB_Status_SignedIn");
		MessageBoxManager.Instance.PlayOkPopup(msg);
	}

	private void OnStaminaRequest(GarmeLia.Common.BaseNotify notify)
	{
		string msg = I2.Loc.LocalizationManager.GetTermTranslation("Option_FB_Status_SignedIn");
		MessageBoxManager.Instance.PlayOkPopup(msg);
	}
}
