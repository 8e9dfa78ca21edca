/*
 * Welcome popup that, on each opening, fills in the player's display name, profile picture and
 * country flag, then plays an online or offline animation. The OK button runs an optional callback
 * and closes the popup.
 */
using UnityEngine;
using System;

public class UIPopupPanelWelcome : UIPopupPanel
{
	public GameObject	BtnOK;
	public Animation	animOnline;
	public SkinnedMeshRenderer	rendererFlag;

	public UITexture	textureProfileImgae;
	public UILabel LabelName;

	public Action OnClickEvent;

	private string[] m_animNames;

	private void Awake()
	{
		UIEventListener.Get(BtnOK).onClick += OnClick;
		
		// Clip names are cached once here; OnIn plays index 0 when online and index 1 when
		// offline, so animOnline needs at least two clips.
		IngameUtility.FindAnimNames(animOnline, ref m_animNames);
	}

	protected override void OnIn(bool isFirstCall)
	{
		LabelName.text = AccountManager.Instance.m_playerName;
		// The SNS nickname replaces the account name only when it is non-empty.
		if(AccountManager.Instance.IsPlatformSNS && !string.IsNullOrEmpty(AccountManager.Instance.NickName))
			LabelName.text = AccountManager.Instance.NickName;
		
		if(AccountManager.Instance.IsPlatformSNS == true)
			ProfileImageManager.Instance.SetImage(ref textureProfileImgae, AccountManager.Instance.PlayerImageURL, textureProfileImgae.gameObject);
		else
		{
			textureProfileImgae.mainTexture = AssetBundleManager.Instance.GetProfileImage(AccountManager.Instance.ProfileImage);
		}
		
		Texture2D texFlag = AssetBundleManager.Instance.GetFlagImage(AccountManager.Instance.CountryCode);
		// A missing flag leaves the material's previous texture in place.
		if(null != texFlag)
			rendererFlag.material.SetTexture("_MainTex", texFlag);
		
		if(false == AccountManager.Instance.IsOfflineMode)
			animOnline.Play(m_animNames[0]);				// 새로운 접속 메시지 출력
		else
			animOnline.Play(m_animNames[1]);				// 대기 메시지 출력
	}
	
	// ================================================================================================= 콜백 함수
	void OnClick(GameObject go)
	{
		if(BtnOK == go)
		{
			// The callback runs before Out() closes the popup.
			if(null != OnClickEvent)
				OnClickEvent();
			
			Out();

			return;
		}
	}	// void OnClick(GameObject go)
}
