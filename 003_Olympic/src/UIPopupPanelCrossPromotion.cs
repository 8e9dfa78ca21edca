/*
 * Shows a promotion image loaded from a URL and opens a download link when the image or the button
 * is clicked. Settings must be called before the panel opens, because OnIn reads the image URL.
 */
using UnityEngine;
using System;

public class UIPopupPanelCrossPromotion : UIPopupPanel
{
	public GameObject btnClose;
	public GameObject btnImage;
	public GameObject btnDownload;
	public UITexture texImage;

	public Action onRefresh;

	string m_imageUrl;
	string m_downloadUrl;

	void Awake()
	{
		UIEventListener.Get(btnClose).onClick += OnEventClicked;
		UIEventListener.Get(btnImage).onClick += OnEventClicked;
		UIEventListener.Get(btnDownload).onClick += OnEventClicked;
	}

	protected override void OnIn(bool isFirstCall)
	{
		if (!string.IsNullOrEmpty(m_imageUrl))
		{
			WWWManager.Instance.LoadWWWAsync(m_imageUrl, OnProfileLoadComplete);
			NetworkLoading.Play("UIPopupPanelCrossPromotion", 0.0f);
		}
	}

	public void Settings(string imageUrl, string downloadUrl)
	{
		m_imageUrl = imageUrl;
		m_downloadUrl = downloadUrl;
	}

	void OnProfileLoadComplete(WWWManager.WWWObject wwwObject)
	{
		NetworkLoading.Stop("UIPopupPanelCrossPromotion");

		// The loading indicator is stopped before this check, so a null or failed load leaves the
		// texture unchanged and the spinner stopped.
		if (wwwObject == null || !WWWManager.IsSuccessWWWObject(wwwObject))
		{
			return;
		}

		texImage.mainTexture = wwwObject.Texture;
	}

	private void OnEventClicked(GameObject go)
	{
		if (go == btnClose)
		{
			Out();
		}
		else if (go == btnDownload || go == btnImage)
		{
			if (string.IsNullOrEmpty(m_downloadUrl))
				return;

			// When a reward is pending, the stamina popup takes over opening the link and calling
			// onRefresh. In both cases tracking runs and this panel closes.
			if (PluginAppsflyerManager.Instance.IsReward)
			{
				UIPopupPanelMsgStamina popup = UIPopupPanelManager.PlayPopup<UIPopupPanelMsgStamina>(PopupAttribute.None);
				popup.Play(m_downloadUrl);
				popup.onRefresh = onRefresh;
			}
			else
			{
				if (onRefresh != null)
					onRefresh();

				Application.OpenURL(m_downloadUrl);
			}

			PluginAppsflyerManager.Instance.AppsFlyerTrack();
			Out();
		}
	}
}
