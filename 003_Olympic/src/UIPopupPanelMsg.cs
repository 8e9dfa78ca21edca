/*
 * Runs one reusable popup in five layouts: plain OK, OK/cancel, set nickname, change nickname and
 * change nation. Each Play method calls SettingUI to show the right buttons and sections, fills
 * the labels and stores the callbacks. A click then runs onCancel or onOk and closes the popup. A
 * nickname typed into the input is kept in a static field, so callers can read it through
 * InputNickname after the popup closes.
 */
using UnityEngine;
using System;

public class UIPopupPanelMsg : UIPopupPanel
{
	private enum MessageType
	{
		None = -1,

		Message_Ok,
		Message_OkCancel,
		SetNickname,
		ChangeNickname,
		ChangeNation,

		Count,
	}

	[SerializeField]
	private UILabel m_labelTitle;
	[SerializeField]
	private GameObject m_btnClose;
	[SerializeField]
	private GameObject m_btnCancel;
	[SerializeField]
	private GameObject m_btnConfirm;
	[SerializeField]
	private GameObject m_btnOK;

	[SerializeField]
	private UILabel m_labelText;

	[SerializeField]
	private GameObject m_objectSetNickname;
	[SerializeField]
	private UIInput m_inputSetNickname;
	[SerializeField]
	private UILabel m_labelSetNickname;

	[SerializeField]
	private GameObject m_objectChange;
	[SerializeField]
	private GameObject m_objectChangeNickname;
	[SerializeField]
	private UILabel m_labelChangeNickname;
	[SerializeField]
	private GameObject m_objectChangeNation;
	[SerializeField]
	private UITexture m_texChangeNation;
	[SerializeField]
	private UILabel m_labelChangeNation;

	[SerializeField]
	private GameObject m_objectPurchase;
	[SerializeField]
	private UILabel m_labelPurchase;
	[SerializeField]
	private GameObject m_objectFree;

	private MessageType m_messageType;
	/// <summary>
	/// Static, so every instance shares one value and it stays after the popup closes.
	/// OnInputSubmit sets it to the typed text, and PlaySetNickname empties it.
	/// </summary>
	private static string m_inputNickname = string.Empty;
	public static string InputNickname
	{ get { return m_inputNickname; } }

	// 받아온 값으로 Invoke
	private Action onOk;
	private Action onCancel;

	void Awake()
	{
		EventDelegate.Add(m_inputSetNickname.onSubmit, OnInputSubmit);
		UIEventListener.Get(m_btnClose).onClick += OnClickFunction;
		UIEventListener.Get(m_btnCancel).onClick += OnClickFunction;
		UIEventListener.Get(m_btnConfirm).onClick += OnClickFunction;
		UIEventListener.Get(m_btnOK).onClick += OnClickFunction;
	}

	/// <summary>
	/// The back button acts like close only while the close button is visible, which SettingUI
	/// allows in the OK/cancel layout and both change layouts.
	/// </summary>
	protected override void OnUpdate()
	{
		if (InputHelper.IsPressedBackButton && m_btnClose.activeSelf)
			OnClickFunction(m_btnClose);
	}

	public void PlayMessageBoxOk(string _title, string _message, Action _onOk)
	{
		SettingUI(MessageType.Message_Ok);
		m_labelTitle.text = _title;
		m_labelText.text = _message;
		onOk = _onOk;
	}

	public void PlayMessageBoxOkCancel(string _title, string _message, Action _onOk, Action _onCancel)
	{
		SettingUI(MessageType.Message_OkCancel);
		m_labelTitle.text = _title;
		m_labelText.text = _message;
		onOk = _onOk;
		onCancel = _onCancel;
	}

	public void PlaySetNickname(string _nickname, Action _onOk)
	{
		SettingUI(MessageType.SetNickname);
		m_labelTitle.text = I2.Loc.LocalizationManager.GetTermTranslation("Msg_SetNickname_Title");
		// Clears both the input field and the static nickname, so a value from an earlier use is
		// not read back.
		m_labelSetNickname.text = _nickname; m_inputSetNickname.value = string.Empty; m_inputNickname = string.Empty;
		onOk = _onOk;
	}

	public void PlayChangeNickname(string _nickname, bool _isFree, Action _onOk, Action _onCancel)
	{
		SettingUI(MessageType.ChangeNickname);
		m_labelTitle.text = I2.Loc.LocalizationManager.GetTermTranslation("Msg_ChangeNickname_Title");
		m_labelChangeNickname.text = _nickname;
		onOk = _onOk;
		onCancel = _onCancel;

		m_objectPurchase.SetActive(!_isFree);
		m_objectFree.SetActive(_isFree);
		// Formats the ticket price with group separators and no decimals; for example, 1500
		// becomes "1,500" under an English culture.
		m_labelPurchase.text = string.Format("{0:n0}", TableManager.Instance.GameConfig.GetNicknameTicketPrice());
	}

	public void PlayChangeNation(string _nation, bool _isFree, Action _onOk, Action _onCancel)
	{
		SettingUI(MessageType.ChangeNation);
		m_labelTitle.text = I2.Loc.LocalizationManager.GetTermTranslation("Msg_ChangeNation_Title");
		m_texChangeNation.mainTexture = AssetBundleManager.Instance.GetFlagImage(_nation);
		m_labelChangeNation.text = _nation;
		onOk = _onOk;
		onCancel = _onCancel;

		m_objectPurchase.SetActive(!_isFree);
		m_objectFree.SetActive(_isFree);
		m_labelPurchase.text = string.Format("{0:n0}", TableManager.Instance.GameConfig.GetCountryTicketPrice());
	}

	/// <summary>
	/// Turns each button and section on or off for the chosen type; the change section also shows
	/// either its nickname part or its nation part.
	/// </summary>
	private void SettingUI(MessageType _messageType)
	{
		m_messageType = _messageType;
		switch (m_messageType)
		{
		case MessageType.Message_Ok:
			m_btnClose.SetActive(false);
			m_btnCancel.SetActive(false);
			m_btnConfirm.SetActive(false);
			m_btnOK.SetActive(true);

			m_labelText.gameObject.SetActive(true);

			m_objectSetNickname.SetActive(false);
			m_objectChange.SetActive(false);
			break;
		case MessageType.Message_OkCancel:
			m_btnClose.SetActive(true);
			m_btnCancel.SetActive(true);
			m_btnConfirm.SetActive(true);
			m_btnOK.SetActive(false);

			m_labelText.gameObject.SetActive(true);

			m_objectSetNickname.SetActive(false);
			m_objectChange.SetActive(false);
			break;
		case MessageType.SetNickname:
			m_btnClose.SetActive(false);
			m_btnCancel.SetActive(false);
			m_btnConfirm.SetActive(false);
			m_btnOK.SetActive(true);

			m_labelText.gameObject.SetActive(false);

			m_objectSetNickname.SetActive(true);
			m_objectChange.SetActive(false);
			break;
		case MessageType.ChangeNickname:
			m_btnClose.SetActive(true);
			m_btnCancel.SetActive(true);
			m_btnConfirm.SetActive(true);
			m_btnOK.SetActive(false);

			m_labelText.gameObject.SetActive(false);

			m_objectSetNickname.SetActive(false);
			m_objectChange.SetActive(true);
			m_objectChangeNickname.SetActive(true);
			m_objectChangeNation.SetActive(false);
			break;
		case MessageType.ChangeNation:
			m_btnClose.SetActive(true);
			m_btnCancel.SetActive(true);
			m_btnConfirm.SetActive(true);
			m_btnOK.SetActive(false);

			m_labelText.gameObject.SetActive(false);

			m_objectSetNickname.SetActive(false);
			m_objectChange.SetActive(true);
			m_objectChangeNickname.SetActive(false);
			m_objectChangeNation.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Runs when the input is submitted, copying the text to the preview label and to the static
	/// nickname.
	/// </summary>
	void OnInputSubmit()
	{
		m_labelSetNickname.text = m_inputSetNickname.value;
		m_inputNickname = m_inputSetNickname.value;
	}

	private void OnClickFunction(GameObject go)
	{
		// Close and cancel both run onCancel, if one is stored, before the popup closes.
		if (go == m_btnClose || go == m_btnCancel)
		{
			if (onCancel != null)
				onCancel();
			
			Out();
		}
		else if (go == m_btnConfirm || m_btnOK == go)
		{
			// In the two nickname layouts the name check runs first; if it fails, a message box
			// appears and the popup stays open without calling onOk.
			switch (m_messageType)
			{
			case MessageType.SetNickname:
			case MessageType.ChangeNickname:
				if (!CheckProhibitedWords())
				{
					MessageBoxManager.Instance.PlayOkPopup(I2.Loc.LocalizationManager.GetTermTranslation("NotUse_Nickname"));
					return;
				}
				break;
			}

			if (onOk != null)
				onOk();

			Out();
		}
	}

	/// <summary>
	/// Rejects only text that contains a space, and reads the set-nickname input field: "ab c"
	/// fails and "abc" passes.
	/// </summary>
	private bool CheckProhibitedWords()
	{
		bool checkNickname = (m_inputSetNickname.value.IndexOf(" ") == -1);

		return checkNickname;
	}
}
