/*
 * Popup that asks for a store review, with Later, Never and Go buttons. Opening it stores today's
 * day of the month in AccountManager. Closing it saves that info and resets the count of stages
 * played today.
 */
using UnityEngine;

public class UIPanelPopupReview : UIPopupPanel {


	[SerializeField]
	private GameObject	m_btnLater;

	[SerializeField]
	private GameObject	m_btnNever;

	[SerializeField]
	private GameObject	m_btnGo;

	private void	Awake()
	{
		UIEventListener.Get(m_btnLater).onClick		= OnClickFunc;
		UIEventListener.Get(m_btnNever).onClick	= OnClickFunc;
		UIEventListener.Get(m_btnGo).onClick		= OnClickFunc;
	}

	protected override void	OnIn(bool isFirstCall)
	{
		System.DateTime curDateTime = System.DateTime.Now;
		AccountManager.Instance.m_reviewShowedDate = curDateTime.Day;
	}

	protected override void OnOut ()
	{
		AccountManager.Instance.SaveReviewPopupInfo();
		AccountManager.Instance.m_todayPlayedStageCnt = 0;
	}

	private void	OnClickFunc(GameObject go)
	{
		// Never and Go both overwrite the stored day with 100, while Later keeps today's day. Go
		// also opens StoreURL when it is set, and every button closes the popup.
		if(go == m_btnNever)
		{
			AccountManager.Instance.m_reviewShowedDate = 100;
		}
		else if(go == m_btnGo)
		{
			AccountManager.Instance.m_reviewShowedDate = 100;

            if (!string.IsNullOrEmpty(AccountManager.Instance.StoreURL))
            {
                Application.OpenURL(AccountManager.Instance.StoreURL);
            }
        }
		
		Out();
	}
}
