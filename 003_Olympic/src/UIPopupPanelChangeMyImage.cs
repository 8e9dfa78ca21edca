/*
 * Popup for picking a profile image from a scrolling grid. Init stores the current choice, the
 * image count and the result callback. Each time the panel opens, OnIn rebuilds the grid from a
 * hidden template, one UIImageSelectBundle per four images, and highlights the current choice. A
 * click in any bundle updates the highlight in every bundle, and OK passes the choice to the
 * callback and stops the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPopupPanelChangeMyImage : UIPopupPanel
{
	public GameObject originImageBundle;
	public GameObject btnOk;
	
	public UIScrollView uiScrollView;
	public UIGrid uiGrid;
	
	private System.Action<int> onSelectImageEvent;
	
	private int m_imageMaxCount;
	private int m_selectImage = -1;
	
	private List<UIImageSelectBundle> m_listImageSelectBundle = new List<UIImageSelectBundle>();
	
	void Awake()
	{
		UIEventListener.Get(btnOk).onClick += OnClickFunc;
		
		// The template stays inactive, so only the clones made by MakeImage show. Each clone is
		// switched on right after it is created.
		originImageBundle.SetActive(false);
	}

	protected override void OnIn(bool isFirstCall)
	{
		MakeImage();
		UpdateSelect();
	}
	
	public void Init(int _selectImage, int _imageMaxCount, System.Action<int> _onSelectImageEvent)
	{
		m_selectImage = _selectImage;
		m_imageMaxCount = _imageMaxCount;
		onSelectImageEvent = _onSelectImageEvent;
	}
	
	private void MakeImage()
	{
		AllDelete();
		
		int imageArrayCount = m_imageMaxCount;
		int idx = 0;
		
		int imageIndex1 = -1;
		int imageIndex2 = -1;
		int imageIndex3 = -1;
		int imageIndex4 = -1;
		
		// Example: 10 images make bundles for 0–3, 4–7 and 8, 9, -1, -1, where -1 fills the slots
		// past the last image. A count of 0 makes no bundles.
		for(idx = 0; idx < imageArrayCount; idx += 4)
		{
			imageIndex1 = (idx < imageArrayCount)? idx: -1;
			imageIndex2 = (idx + 1 < imageArrayCount)? (idx + 1): -1;
			imageIndex3 = (idx + 2 < imageArrayCount)? (idx + 2): -1;
			imageIndex4 = (idx + 3 < imageArrayCount)? (idx + 3): -1;
		
			MakeImage(imageIndex1, imageIndex2, imageIndex3, imageIndex4);
		}
		
		Reposition();
	}

	private void MakeImage(int _imageIndex1, int _imageIndex2, int _imageIndex3, int _imageIndex4)
	{
		GameObject go = Utility.CreateObject(originImageBundle, uiGrid.transform);
		go.SetActive(true);
		
		go.name = "imageBundle";
		
		UIImageSelectBundle uiImageSelectBundle = go.GetComponent<UIImageSelectBundle>();
		uiImageSelectBundle.Play(_imageIndex1, _imageIndex2, _imageIndex3, _imageIndex4, OnSelectImage);
		
		m_listImageSelectBundle.Add(uiImageSelectBundle);
	}
	
	private void Reposition()
	{
		uiGrid.Reposition();
		
		uiScrollView.ResetPosition();
	}
	
	private void AllDelete()
	{
		// Old bundles are taken from the end of the list and destroyed at once rather than at the
		// end of the frame. This way, the grid reposition after rebuilding sees only the new
		// children.
		while(m_listImageSelectBundle.Count > 0)
		{
			UIImageSelectBundle uiImageSeletBundle = m_listImageSelectBundle[m_listImageSelectBundle.Count -1];
			
			m_listImageSelectBundle.Remove(uiImageSeletBundle);
			DestroyImmediate(uiImageSeletBundle._gameObject);
		}
		
		m_listImageSelectBundle.Clear();
	}
	
	private void OnSelectImage(int _imageIndex)
	{
		m_selectImage = _imageIndex;
		
		UpdateSelect();
	}
	
	private void UpdateSelect()
	{
		foreach(UIImageSelectBundle uiImageSelectBundle in m_listImageSelectBundle)
		{
			// Destroyed Unity objects compare equal to null, so bundles removed elsewhere are
			// skipped.
			if(null != uiImageSelectBundle)
			{
				uiImageSelectBundle.Refresh(m_selectImage);
			}
		}
	}
	
	private void OnClickFunc(GameObject go)
	{
		if(go == btnOk)
		{
			// The current selection is sent even when nothing was clicked; it then still holds the
			// value from Init.
			if(null != onSelectImageEvent)
				onSelectImageEvent(m_selectImage);
			
			UIPopupPanelManager.Stop(this);
		}
	}
}
