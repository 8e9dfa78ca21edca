/*
 * Runs a fixed series of end-of-game steps, one at a time, and then loads the main menu. Start
 * queues the ranking-change popup and then the ad step, and calls NextState to begin. Each step
 * either sets its close callback to NextState or calls NextState at once, so the queue moves on
 * only after the current step ends. When the queue is empty, the main menu scene loads
 * asynchronously.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Olympic.Common;

public class EndGame : MonoBehaviour
{
	Queue<System.Action> m_queuePopupList = new Queue<System.Action>();

	void Start()
	{
		m_queuePopupList.Enqueue(PlayPopupRankingChange);
		m_queuePopupList.Enqueue(PlayMopub);
		NextState();
	}

	public void NextState()
	{
		if (m_queuePopupList.Count > 0)
		{
			System.Action pop = m_queuePopupList.Dequeue();
			if (pop != null)
			{
				pop();
			}
		}
		else
		{
			SceneManager.Instance.ChangeSceneAsync(SceneManager.Scene.MainMenu);
		}
	}

	void PlayPopupRankingChange()
	{
		if(SportRankingDataManager.Instance.isRiseRank)
		{
			UIPopupPanelRankingChange popup = UIPopupPanelManager.PlayPopup<UIPopupPanelRankingChange>(PopupAttribute.Reservation);
			popup.Play(SportRankingDataManager.Instance.GetRankingChangeList());
			popup.onCloseEvent = NextState;
		}
		else
		{
			NextState();
		}
	}

	void PlayMopub()
	{
		if (CommonDefine.GetPlatform () == eStore.Android || CommonDefine.GetPlatform () == eStore.IOS)
		{
			// The ad plays only on every third game. Counts 3 and 6 show it, 4 skips it, and a
			// count of 0 skips it as well.
			if (GameData.Instance.PlayGameCount != 0 && GameData.Instance.PlayGameCount % 3 == 0)
			{
				PluginMopubManager.Instance.onCloseEvent = NextState;
				PluginMopubManager.Instance.Play();
			}
			else
			{
				NextState();
			}
		}
		else
		{
			NextState();
		}
	}
}
