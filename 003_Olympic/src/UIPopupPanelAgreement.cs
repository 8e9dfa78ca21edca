/*
 * Terms agreement popup: both toggles must be on for the active OK button to show, the detail
 * buttons open a web view popup with the matching terms page, and OK closes this popup and runs
 * the callback given to SetNextState.
 */
using UnityEngine;

public class UIPopupPanelAgreement : UIPopupPanel
{
	public UILabel labelMini1;
	public UILabel labelMini2;

	public UIToggle toggleAgree1;
	public UIToggle toggleAgree2;

	public GameObject btnDetail1;
	public GameObject btnDetail2;

	public GameObject btnOk;
	public GameObject btnOkDisable;

    public UIPopupPanelWebView uiPopupPanelWebView;

	private System.Action onComplete;

	private bool m_isCheckAll;

    private bool firstShow = true;

	void Awake()
	{
		UIEventListener.Get(btnDetail1).onClick += OnClickFunction;
		UIEventListener.Get(btnDetail2).onClick += OnClickFunction;
		UIEventListener.Get(btnOk).onClick += OnClickFunction;
	}

	protected override void OnIn(bool isFirstCall)
	{
		// Both toggles start on, but the OK button is first shown disabled and m_isCheckAll is
		// cleared, so the next OnUpdate sees a change and switches the active OK button in.
		toggleAgree1.value = true;
		toggleAgree2.value = true;

		labelMini1.text = Localization.Get("EULA_1");
		labelMini2.text = Localization.Get("EULA_2");
		UpdateOkButton(false);
		m_isCheckAll = false;
	}

	protected override void OnUpdate()
	{
		bool isCheckAll = toggleAgree1.value && toggleAgree2.value;

		// The buttons are only touched when the combined toggle state changes, not on every
		// update.
		if (m_isCheckAll != isCheckAll)
		{
			UpdateOkButton(isCheckAll);

			m_isCheckAll = isCheckAll;
		}
	}

	void UpdateOkButton(bool isCheckAll)
	{
		btnOk.SetActive(isCheckAll);
		btnOkDisable.SetActive(!isCheckAll);
	}

	public void SetNextState(System.Action nextState)
	{
		onComplete = nextState;
	}

	void OnClickFunction(GameObject go)
	{
		if (btnDetail1 == go)
		{
            uiPopupPanelWebView.SetUrl("http://eula.example/eula/sports_game_eula_band.html");
            UIPopupPanelManager.PlayPopup(uiPopupPanelWebView, PopupAttribute.None);
		}
		else if (btnDetail2 == go)
		{
            uiPopupPanelWebView.SetUrl("http://eula.example/eula/sports_personal_eula_band.html");
            UIPopupPanelManager.PlayPopup(uiPopupPanelWebView, PopupAttribute.None);
		}
		else if (btnOk == go)
		{
			// The popup is stopped before onComplete runs, so the next state starts with it
			// closed.
			UIPopupPanelManager.Stop(this);

			if (onComplete != null)
			{
				onComplete();
			}
		}
	}
}
