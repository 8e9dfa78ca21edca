/*
 * A rank-up popup. Play fills the localized rank-up text, starts rankUpInfo and restarts the win
 * particle. The OK button closes it and the boast button opens the screen-share popup. The back
 * button closes it only after rankUpInfo reports IsFinish.
 */
using UnityEngine;

public class UIPopupPanelRankUp : UIPopupPanel
{
	public GameObject RankingUp;
	public GameObject RankingDwon;
	public GameObject ptcWin;
	public GameObject btnOk;
	public GameObject btnBoast;

	public UILabel labelRankUp;

	public UIRankUpInfo rankUpInfo;

	/// <summary>
	/// Awake can be reached both from Unity and from OnIn. This flag makes sure the click handlers
	/// are added once, not twice.
	/// </summary>
	bool m_isAwake = false;

	void Awake()
	{
		if (m_isAwake)
			return;
		UIEventListener.Get (btnOk).onClick += OnEventClick;
		UIEventListener.Get (btnBoast).onClick += OnEventClick;
		m_isAwake = true;
	}

	protected override void OnIn(bool isFirstCall)
	{
		if(m_isAwake == false)
		{
			Awake();
		}

		// 자랑하기 버튼 감추기
		btnBoast.SetActive(AccountManager.Instance.IsPlatformSNS);
	}
	
	protected override void OnUpdate()
	{
		if(InputHelper.IsPressedBackButton && UIPopupPanelManager.Instance.isOutPanel(this) && rankUpInfo.IsFinish)
		{
			UIPlaySound.TakeOutSound(btnOk);
			OnEventClick(btnOk);
		}
	}

	public void Play( ModeRankingUP modeRankingUP )
	{
		// A null argument leaves the label and the animation untouched.
		if (modeRankingUP == null)
			return;
		
		labelRankUp.text = I2.Loc.LocalizationManager.GetTermTranslationArgs("RankingUp_RankIncreasing", modeRankingUP.upCount);
		rankUpInfo.Play( modeRankingUP );
		ptcWin.SetActive(false);
		ptcWin.SetActive(true);
	}

	void OnEventClick( GameObject go )
	{
		if (go == btnOk)
		{
			Out();
		}
		else if (go == btnBoast)
		{
			UIPopupPanelManager.PlayPopup<UIPopupPanelShareScreenCapture>(PopupAttribute.None);
		}
	}
}
