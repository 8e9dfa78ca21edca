using UnityEngine;
using System.Collections;

public class UIPanelPopupRewardCenter : UIPopupPanel
{
	private const int HOUR = 3600;
	private const int MINUTE = 60;
	private const int ERROR_REWARD_COOLTIME = 12;

	private enum RewardCenterState
	{
		None = -1,
		CoolTime,
		Wait,
		Opening,
		Receive,
		Count,
	}

	[SerializeField]
	private GameObject m_btnReward;
	[SerializeField]
	private UILabel m_RewardMessage;
	[SerializeField]
	private UILabel m_RemainTime;
	[SerializeField]
	private Animation m_BoxAnimation;
	[SerializeField]
	private UISprite m_RewardIcon;
	[SerializeField]
	private UILabel m_RewardName;

	private RewardCenterState state = RewardCenterState.None;
	private string[] strAnimationName;
	public System.Action<Mainmenu.MenuType> onStartPanel;

	// Use this for initialization
	void Awake ()
	{
		UIEventListener.Get(m_btnReward).onClick += OnClickFunction;
		IngameUtility.FindAnimNames(m_BoxAnimation, ref strAnimationName);
	}

	protected override void OnUpdate ()
	{
		switch (state)
		{
		case RewardCenterState.CoolTime:
			if (!AccountManager.Instance.RewardCenter.IsEndCooltime)
			{
				int hour = (int)AccountManager.Instance.RewardCenter.RemainTime / HOUR;
				int minute = (int)(AccountManager.Instance.RewardCenter.RemainTime % HOUR) / MINUTE;
				int second = (int)(AccountManager.Instance.RewardCenter.RemainTime) % MINUTE;

				m_RemainTime.text = I2.Loc.LocalizationManager.GetTermTranslationArgs("Reward_Time_Message", hour, minute, second);
			}
			else
			{
				ChangeState(RewardCenterState.Wait);
			}
			break;
		case RewardCenterState.Wait:
			break;
		case RewardCenterState.Opening:
			break;
		case RewardCenterState.Receive:
			break;
		}
	}

	public void Play()
	{
		m_BoxAnimation.Play(strAnimationName[0]);

		if (!AccountManager.Instance.RewardCenter.IsEndCooltime)
		{
			ChangeState(RewardCenterState.CoolTime);
		}
		else
		{
			ChangeState(RewardCenterState.Wait);
		}
	}

	private void ChangeState(RewardCenterState _state)
	{
		state = _state;

		switch (state)
		{
		case RewardCenterState.CoolTime:
			m_RemainTime.gameObject.SetActive(true);
			m_btnReward.SetActive(false);
			break;
		case RewardCenterState.Wait:
			m_RemainTime.gameObject.SetActive(false);
#if UNITY_ANDROID || UNITY_IPHONE
			m_btnReward.SetActive(PluginFyberManager.Instance.IsVideoAd);
#else
			m_btnReward.SetActive(true);
#endif
			m_RewardMessage.text = I2.Loc.LocalizationManager.GetTermTranslation("Reward_Button_Action");
			break;
		case RewardCenterState.Opening:
			m_RemainTime.gameObject.SetActive(true);
			m_btnReward.SetActive(false);
			m_RemainTime.text = I2.Loc.LocalizationManager.GetTermTranslation("Reward_OpenBox_Message");
			break;
		case RewardCenterState.Receive:
			m_RemainTime.gameObject.SetActive(false);
			m_btnReward.SetActive(true);
			m_RewardMessage.text = I2.Loc.LocalizationManager.GetTermTranslation("Reward_Button_Receive_Message");
			break;
		}
	}

	private void OnClickFunction(GameObject go)
	{
		if (go == m_btnReward)
		{
			switch (state)
			{
			case RewardCenterState.Wait:
				if (!AccountManager.Instance.RewardCenter.IsEndCooltime)
				{
					MessageBoxManager.Instance.PlayOkPopupI2("RewardCenter_Cooltime_Error");
					return;
				}
#if UNITY_ANDROID || UNITY_IPHONE
				// 구글 및 iOS 리워드 센터 업적 증가
				if (CommonDefine.GetPlatform() != Olympic.Common.eStore.None && PluginFyberManager.Instance.IsVideoAd)
				{
					// 구글 업적
					GooglePlayGameServiceManager.Instance.SetAchievement(CommonDefine.AchievementType.RewardCenterViewer, 1);
					GooglePlayGameServiceManager.Instance.SetAchievement(CommonDefine.AchievementType.RewardCenterEnthusiast_x30, 1f / 30f);
					GooglePlayGameServiceManager.Instance.SetAchievement(CommonDefine.AchievementType.RewardCenterEnthusiast_x100, 1);

					// iOS 업적
					iOSGameCenterManager.Instance.SetAchievement(CommonDefine.AchievementType.RewardCenterViewer, 1);
					iOSGameCenterManager.Instance.SetAchievement(CommonDefine.AchievementType.RewardCenterEnthusiast_x30, 30);
					iOSGameCenterManager.Instance.SetAchievement(CommonDefine.AchievementType.RewardCenterEnthusiast_x100, 100);
				}

				System.Action<bool> action = (bool isSuccess) =>
				{
					if (isSuccess)
					{
						PacketManager.Instance.ResponseCallback = OnRewardCenter;
						PacketManager.Instance.RequestRewardCenter();

						ChangeState(RewardCenterState.Opening);
						NetworkLoading.Play("UIPanelPopupRewardCenter", 0f);
					}
					else
					{
						if (!AccountManager.Instance.RewardCenter.IsEndCooltime)
						{
							ChangeState(RewardCenterState.CoolTime);
						}
						else
						{
							ChangeState(RewardCenterState.Wait);
						}
					}
				};

				PluginFyberManager.Instance.OnResponseCallback = action;
				PluginFyberManager.Instance.ShowVideo();
#else
				PacketManager.Instance.ResponseCallback = OnRewardCenter;
				PacketManager.Instance.RequestRewardCenter();

				ChangeState(RewardCenterState.Opening);
				NetworkLoading.Play("UIPanelPopupRewardCenter", 0f);
#endif
				break;
			case RewardCenterState.Receive:
				if (onStartPanel != null)
				{
					onStartPanel(Mainmenu.MenuType.MailBox);
				}
				break;
			}
		}
	}

	private void OnRewardCenter(GarmeLia.Common.BaseNotify notify)
	{
		NetworkLoading.Stop("UIPanelPopupRewardCenter");

		if (notify.ErrorCode == ERROR_REWARD_COOLTIME)
		{
			ChangeState(RewardCenterState.Wait);
			MessageBoxManager.Instance.PlayOkPopupI2("RewardCenter_Cooltime_Error");
			return;
		}

		Olympic.Common.ItemInfo item = AccountManager.Instance.m_saveItemInformation;
		string strItemName = I2.Loc.LocalizationManager.GetTermTranslation(item.Type.ToString());
		m_RewardIcon.spriteName = CommonSpriteName.GetIconReward((int)item.Type);
		m_RewardName.text = strItemName + " X " + item.Value;
		StartCoroutine(PlayWaitEndTime(strAnimationName[1]));
	}

	private IEnumerator PlayWaitEndTime(string _playName)
	{
		if (!string.IsNullOrEmpty(_playName))
			m_BoxAnimation.Play(_playName);

		yield return null;

		while (m_BoxAnimation.isPlaying)
		{
			yield return null;
		}

		ChangeState(RewardCenterState.Receive);
	}
}
