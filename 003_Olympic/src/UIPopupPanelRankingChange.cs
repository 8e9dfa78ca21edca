/*
 * Shows the ranking change after a game. Play fills up to one row per slot from the rank list and
 * builds a localized message naming the second entry. On the first entry the panel plays a sound
 * and its animation. The boast button posts that message to Facebook, logging in first when
 * needed, and the confirm button closes the panel.
 */
using UnityEngine;
using Olympic.Common;

public class UIPopupPanelRankingChange : UIPopupPanel
{
	public UIRankingChangeSlot[] rankSlot;
	public UILabel labelMessage;
	public GameObject btnBoast;
	public GameObject btnConfirm;
	public AudioClip audioRankUp;

	string m_fromName;

	void Awake()
	{
		UIEventListener.Get(btnBoast).onClick += OnClickFunction;
		UIEventListener.Get(btnConfirm).onClick += OnClickFunction;
	}

	protected override void OnIn(bool isFirstCall)
	{
		if(isFirstCall)
		{
			// This guard keeps a panel that is already playing its animation from replaying the
			// sound or restarting.
			if(animationObject.isPlaying == false)
			{
				AudioManager.Instance.PlayAudioClip(audioRankUp);
				animationObject.Play();
			}
		}
	}

	public void Play(System.Collections.Generic.List<RankSport> rankList)
	{
		// Index 0 gives the rank and index 1 gives the name, so fewer than two entries would fail.
		// The panel closes instead.
		if (rankList == null || rankList.Count < 2)
		{
			// 리스트가 비어있을 경우 종료
			Out();
			return;
		}

		// Reads rankList[i] for each slot that has a matching entry in the list.
		for(int i = 0; i < rankSlot.Length && i < rankList.Count; i++)
		{
			// 1~3등까지만 보여준다
			rankSlot[i].Setting(rankList[i]);
		}

		int rank = rankList[0].Rank;
		// The profile name is used when present, otherwise the nickname.
		m_fromName = string.IsNullOrEmpty(rankList[1].ProfileName) ? rankList[1].Nickname : rankList[1].ProfileName;
		labelMessage.text = I2.Loc.LocalizationManager.GetTermTranslationArgs("RankingChange_Message", m_fromName , rank);
		// The label is hidden, but PostFacebook still reads its text as the post body.
		labelMessage.enabled = false;
	}

	void OnClickFunction(GameObject go)
	{
		if(go == btnBoast)
		{
			//FB 접속중인경우
			if (AccountManager.Instance.IsPlatformSNS)
			{
				//바로 포스트
				PostFacebook();
			}
			else
			{
				//FB 접속중이 아닌경우
				LoginManager.Instance.LoginFacebook(PostFacebook);
			}
		}
		else if(go == btnConfirm)
		{
			Out();
		}
	}

	void PostLineTimeline()
	{
		// The callback is registered before the request is sent. It stops the same named loading
		// indicator and closes the panel.
		System.Action<GarmeLia.Common.BaseNotify > requestEvent = (GarmeLia.Common.BaseNotify notify ) => {
			NetworkLoading.Stop("RequestLINETimeline");
			Out();
			return;
		};
		PacketManager.Instance.ResponseCallback = requestEvent;
		PacketManager.Instance.RequestLINETimeline(4, m_fromName);
		NetworkLoading.Play("RequestLINETimeline", 0f);
	}

	void PostFacebook()
	{
		// Both callbacks are set before posting. On completion they are cleared and the panel
		// closes. On cancel they are cleared and the panel stays open.
		FacebookManager.Instance.sendBoastComplete = CallbackPostFB;
		FacebookManager.Instance.sendBoastCancel = CallbackPostCancel;
		string url = TableManager.Instance.GameConfig.GetBoastImageURL();
		FacebookManager.Instance.PostFaceBook(labelMessage.text, url);
	}
	void CallbackPostFB ()
	{
		FacebookManager.Instance.sendBoastComplete = null;
		FacebookManager.Instance.sendBoastCancel = null;
		Out();
	}
	void CallbackPostCancel ()
	{
		FacebookManager.Instance.sendBoastComplete = null;
		FacebookManager.Instance.sendBoastCancel = null;
	}
}
