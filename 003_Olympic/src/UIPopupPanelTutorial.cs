/*
 * Tutorial popup that shows one page of objects at a time. On every page it restarts a timer whose
 * value scales the authored alpha of the sprites under its Animation child. Each guide label gets
 * a localization key built from the object name and the page number. Next buttons advance, and
 * when no page is left, OnFinishTuto runs and the popup closes. Subclasses hook in through OnAwake
 * and through OnCheckButton, which hides the next buttons while a page shows an object it names.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIPopupPanelTutorial : UIPopupPanel
{
	/// <summary>
	/// Static, so it is shared by all instances; it holds the last shown page so PlayNext can
	/// resume after it.
	/// </summary>
	public static int lastIndex = 0;

	public TutorialGuide[] guide;
	public TutorialPageInfo[] pages;

	protected UISprite[] sprites;

	/// <summary>
	/// Authored alpha of each sprite, in the same order as sprites, used as the fade target.
	/// </summary>
	protected List<float> alphas = new List<float>();
	protected IngameUtility.Timer m_timer = new IngameUtility.Timer();

	protected int m_index;

	public System.Action onClickAction;

	void Awake()
	{
		Transform trsfAnim = transform.FindChild("Animation");
		if(null != trsfAnim)
		{
			this.sprites = trsfAnim.GetComponentsInChildren<UISprite>(true);
		}
		for(int i = 0; i < sprites.Length; ++i)
		{
			this.alphas.Add(this.sprites[i].alpha);
		}

		if(null != this.guide)
		{
			for(int i = 0; i < this.guide.Length; ++i)
			{
				if(null != this.guide[i].btnNext)
				{
					UIEventListener.Get(this.guide[i].btnNext).onClick = this.OnEventNext;
				}
				if(null != this.guide[i].btnSkip)
				{
					UIEventListener.Get(this.guide[i].btnSkip).onClick = this.OnEventNext;
				}
			}
		}

		if(null != this.pages)
		{
			for(int i = 0; i < this.pages.Length; ++i)
			{
				for(int j = 0; j < this.pages[i].Infos.Length; ++j)
				{
					if(null == this.pages[i].Infos[j])
					{
						continue;
					}
					this.pages[i].Infos[j].gameObject.SetActive(false);
				}
			}
		}

		this.OnAwake();
	}

	void LateUpdate()
	{
		this.m_timer.Update(Time.deltaTime);

		if(true == this.m_timer.IsPlay)
		{
			if(null != this.sprites)
			{
				for(int i = 0; i < this.sprites.Length; ++i)
				{
					this.sprites[i].alpha = this.m_timer.Value01 * this.alphas[i];
				}
			}
		}
	}

	public void Play(int index, System.Action onAction = null)
	{
		this.m_index = index;
		this.onClickAction = onAction;
		this.NextPage(true);
	}

	public void PlayNext()
	{
		// RemovePage hides the page at m_index, so the index is first set to the last shown page,
		// then moved past it before NextPage(true) shows the following one.
		m_index = lastIndex;
		RemovePage();
		m_index = lastIndex + 1;
		NextPage(true);
	}

	void Skip()
	{
		TutorialManager.Instance.ClaerBlitz();
		this.Out();
	}

	protected void RemovePage()
	{
		if (null == this.pages || 0 >= this.pages.Length || 0 > this.m_index ||  this.m_index >= this.pages.Length)
		{
			return;
		}

		var page = this.pages[this.m_index];
		if (null != page.Infos)
		{
			for (int j = 0; j < page.Infos.Length; ++j)
			{
				if (null == page.Infos[j])
				{
					continue;
				}
				// Only active sound objects had OnClickEvent added by NextPage, and assigning null
				// removes every handler so revisits do not stack them.
				if (page.Infos[j].activeSelf && page.Infos[j].GetComponent<UIPlaySound>())
				{
					UIEventListener.Get(page.Infos[j]).onClick = null;
				}
				page.Infos[j].gameObject.SetActive(false);
			}
		}
	}

	protected bool NextPage(bool isInit)
	{
		if (null == this.pages || 0 == this.pages.Length)
		{
			return false;
		}

		// An initial call shows the page at m_index as is; later calls hide the current page and
		// advance.
		if (false == isInit)
		{
			this.RemovePage();
			++this.m_index;
		}

		bool isNext = false;

		if (this.m_index >= this.pages.Length)
		{
			return false;
		}

		var page = this.pages[this.m_index];
		if (null != page.Infos)
		{
			for (int j = 0; j < page.Infos.Length; ++j)
			{
				if (null == page.Infos[j])
				{
					continue;
				}
				page.Infos[j].SetActive(true);

				if (page.Infos[j].GetComponent<UIPlaySound>())
				{
					UIEventListener.Get(page.Infos[j]).onClick += this.OnClickEvent;
				}

				if (true == this.OnCheckButton(page.Infos[j]))
				{
					isNext = true;
				}
			}
		}

		if (null != this.guide)
		{
			string labelKey = string.Empty;
			for (int i = 0; i < guide.Length; ++i)
			{
				if (null != this.guide[i].label)
				{
					labelKey = this.gameObject.name;
					labelKey = labelKey.Replace("PanelOut", string.Empty);

					// For example, an object named XPanelOut at m_index 2 looks up the key X_03.
					labelKey = string.Format("{0}_{1:00}", labelKey, m_index + 1);

					this.guide[i].label.text = I2.Loc.LocalizationManager.GetTermTranslation(labelKey);
				}
				if (null != this.guide[i].btnNext)
				{
					this.guide[i].btnNext.SetActive(false == isNext);
				}
			}
		}

		this.m_timer.Play(0, 1, 3f, false);

		lastIndex = m_index;

		return true;
	}

	protected virtual void OnAwake()
	{

	}

	protected virtual bool OnCheckButton(GameObject go)
	{
		return false;
	}

	protected virtual void OnFinishTuto()
	{

	}

	void OnClickEvent(GameObject go)
	{
		// Clicks on sound objects finish the tutorial only when Play was given a callback;
		// otherwise nothing happens here.
		if (null != this.onClickAction)
		{
			this.onClickAction();
			this.OnFinishTuto();
			this.Out();
		}
	}

	void OnEventNext(GameObject go)
	{
		if (null == this.guide)
		{
			return;
		}
		for (int i = 0; i < this.guide.Length; ++i)
		{
			if (null == this.guide[i])
			{
				continue;
			}
			if (go == this.guide[i].btnNext)
			{
				if (false == this.NextPage(false))
				{
					this.OnFinishTuto();
					this.Out();
				}
				break;
			}
			else if (go == this.guide[i].btnSkip)
			{
				// Skipping needs confirmation; only OK runs Skip, which calls
				// TutorialManager.ClaerBlitz and closes the popup.
				string message = I2.Loc.LocalizationManager.GetTermTranslation("Label_OutTutorialSkipMessage");
				MessageBoxManager.Instance.PlayOkCancelPopup(message, this.Skip);
			}
		}
	}
}
