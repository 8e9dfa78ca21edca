/*
 * Shows tutorial panels one at a time. After the last one, it sends callWhenFinished to
 * eventReceiver through SendMessage. Play starts from the first panel, and each AnimationFinished
 * call closes the current panel and opens the next.
 */
using System;
using UnityEngine;

public class UIGameTutorial : MonoBehaviour 
{
	[Serializable]
	public class TutorialPanel
	{
		public GameObject uiPanelObject;
	}
	
	public TutorialPanel[] tutorialPanels;
	public GameObject eventReceiver;
	public string callWhenFinished;
	
	private int m_iCurrentPanel;
	
	public void Play()
	{
		if(tutorialPanels == null)
		{
			End();
			return;
		}
		
		// Starting at -1 lets NextPanel skip the close step and open panel 0. With an empty array,
		// End runs at once.
		m_iCurrentPanel = -1;
		NextPanel();
	}
	
	void End()
	{
		if(eventReceiver != null && string.IsNullOrEmpty(callWhenFinished) == false )
		{
			eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void NextPanel()
	{
		if(m_iCurrentPanel >= 0)
			ClosePanel(m_iCurrentPanel);
		
		++m_iCurrentPanel;
		if(m_iCurrentPanel >= tutorialPanels.Length )
		{
			End();
		}
		else
		{
			OpenPanel(m_iCurrentPanel);
		}
	}


	void OpenPanel(int idx)
	{
		tutorialPanels[idx].uiPanelObject.SetActive(true);
	}
	

	void ClosePanel(int idx)
	{
		tutorialPanels[idx].uiPanelObject.SetActive(false);
	}
	
	void AnimationFinished()
	{
		NextPanel();
	}
}
