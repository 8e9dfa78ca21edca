/*
 * Confirms quitting: OK closes the application, Cancel takes the popup out, and the back button
 * acts as Cancel, or as OK if Cancel is hidden.
 */
using UnityEngine;

public class UIPopupPanelMsgBoxQuit : UIPopupPanel {

	public GameObject btnOk;
	public GameObject btnCancel;
	public UILabel labelMsg;

	void Awake()
	{
		// Both buttons share one handler, which tells them apart by the sender.
		UIEventListener.Get (this.btnOk).onClick += OnClickFunction;		
		UIEventListener.Get (this.btnCancel).onClick += OnClickFunction;		
	}

	protected override void OnIn(bool isFirstCall)
	{
		UIPanel panel = GetComponent<UIPanel>();
		if (null != panel) {
			// NGUI draws higher depths on top.
			panel.depth = 100;
		}
	}

	protected override void OnUpdate ()
	{
		if (InputHelper.IsPressedBackButton && UIPopupPanelManager.Instance.isOutPanel(this)) {
			// Cancel wins, so back quits only when Cancel is missing or inactive.
			if (this.btnCancel != null && this.btnCancel.activeSelf) {
				UIPlaySound.TakeOutSound(this.btnCancel);
				OnClickFunction(this.btnCancel);
			} else if(this.btnOk != null && this.btnOk.activeSelf) {
				UIPlaySound.TakeOutSound(this.btnOk);
				OnClickFunction(this.btnOk);
			}
		}
	}

	void OnClickFunction(GameObject go)
	{
		if (go == this.btnOk) {
			Application.Quit();
		} else if (go == this.btnCancel) {
			Out(true);
		}
	}
}
