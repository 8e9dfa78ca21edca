/*
 * Offers one stamina for a cross-promotion download. Clicking receive clears the pending reward
 * flag, runs onRefresh, requests the reward, opens the link and closes.
 */
using UnityEngine;
using System;

public class UIPopupPanelMsgStamina : UIPopupPanel
{
	public GameObject btnReceive;
	public UILabel labelMessage;
	public System.Action onRefresh;

	string m_downloadUrl;

	void Awake()
	{
		UIEventListener.Get(btnReceive).onClick += OnClickFunc;
	}

	public void Play(string _downLoadUrl)
	{
		m_downloadUrl = _downLoadUrl;
		labelMessage.text = I2.Loc.LocalizationManager.GetTermTranslation("Stamina") + " 1";
	}

	private void OnClickFunc(GameObject go)
	{
		if (go == btnReceive)
		{
			PluginAppsflyerManager.Instance.IsReward = false;

			if (onRefresh != null)
				onRefresh();

			PacketManager.Instance.RequestCrossPromotionReward();
			Application.OpenURL(m_downloadUrl);
			Out();
		}
	}
}
