/*
 * Fills up to four image slots with profile textures and reports which image index is clicked.
 * Awake hooks every slot's click, Play loads the images and stores the callback, and Refresh
 * highlights the slot that holds the selected index.
 */
using System;
using UnityEngine;

public class UIImageSelectBundle : MonoBehaviourObject
{
    [Serializable]
	public class ImageSlot
	{
		public GameObject objSlot;
		public GameObject objSelect;
		public UITexture texImage;
        [NonSerialized]
		public int imageIndex;
	}
	
	public ImageSlot[] arrImageSlot;
	
	private System.Action<int> onSelectImageEvent;
	
	void Awake()
	{
		for(int i = 0; i < arrImageSlot.Length; ++i)
		{
			UIEventListener.Get(arrImageSlot[i].objSlot).onClick += OnClickFunc;
		}
	}
	
	/// <summary>
	/// arrImageSlot needs at least four entries, because slots 0 to 3 are written by position.
	/// </summary>
	public void Play(int _imageIndex1, int _imageIndex2, int _imageIndex3, int _imageIndex4, System.Action<int> _onSelectImageEvent)
	{
		UpdateImageInfo(0, _imageIndex1);
		UpdateImageInfo(1, _imageIndex2);
		UpdateImageInfo(2, _imageIndex3);
		UpdateImageInfo(3, _imageIndex4);
		
		onSelectImageEvent = _onSelectImageEvent;
	}
	
	public void Refresh(int _selectImage)
	{
		for(int i = 0; i < arrImageSlot.Length; ++i)
		{
			arrImageSlot[i].objSelect.SetActive(arrImageSlot[i].imageIndex == _selectImage);
		}
	}
	
	private void UpdateImageInfo(int _slotIndex, int _imageIndex)
	{
		Texture2D sourceImage = AssetBundleManager.Instance.GetProfileImage(_imageIndex);
		
		arrImageSlot[_slotIndex].imageIndex = _imageIndex;
		arrImageSlot[_slotIndex].texImage.mainTexture = sourceImage;
		arrImageSlot[_slotIndex].objSelect.SetActive(false);
		
		// A slot is hidden when GetProfileImage returns null, but its imageIndex is still stored.
		arrImageSlot[_slotIndex].objSlot.SetActive(null != sourceImage);
	}
	
	private void OnClickFunc(GameObject go)
	{
		for(int i = 0; i < arrImageSlot.Length; ++i)
		{
			if(go == arrImageSlot[i].objSlot)
			{
				if(null != onSelectImageEvent)
					onSelectImageEvent(arrImageSlot[i].imageIndex);
			}
		}
	}
}
