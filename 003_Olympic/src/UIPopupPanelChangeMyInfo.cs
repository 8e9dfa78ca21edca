/*
 * Popup for changing the player's nickname and profile image. Each time it opens, it counts the
 * assets under a Resources folder, picks a random image index below that count and shows that
 * image as a preview. Clicking the image slot opens UIPopupPanelChangeMyImage, and the chosen
 * index comes back through OnChangeImage.
 */
using UnityEngine;

public class UIPopupPanelChangeMyInfo : UIPopupPanel
{
	public UIInput uiInput;
	
	public UITexture texImage;
	public GameObject objImageEmpty;
	public GameObject objImageSlot;
	
	public GameObject btnOk;
	
	private System.Action onChangeEvent;
	
	private int 	m_imageMaxCount;
	private string m_changeNickName = string.Empty;
	private int	m_changeImageIndex = -1;
		
	void Awake()
	{
		EventDelegate.Add(uiInput.onSubmit, OnInputSubmit);
		
		UIEventListener.Get(objImageSlot).onClick += OnClickFunc;
		UIEventListener.Get(btnOk).onClick += OnClickFunc;
	}

	protected override void OnIn (bool isFirstCall)
	{
		m_imageMaxCount = Resources.LoadAll("UI/Textures/Temp_Profile/").Length;
		// Random.Range with int arguments excludes the upper bound, so the index is in 0..count-1.
		// With zero assets it returns 0.
		m_changeImageIndex = Random.Range(0, m_imageMaxCount);
		
		// The nickname from the last submit is put back into the input each time the popup opens;
		// typing that wasn't submitted isn't kept.
		uiInput.value = m_changeNickName;
		UpdateImage();
	}
	
	public void RegisterEvent(System.Action _onChangeEvent)
	{
		onChangeEvent = _onChangeEvent;
	}
	
	private void OnInputSubmit()
	{
		m_changeNickName = uiInput.value;		
	}
	
	private void OnChangeImage(int _imageIndex)
	{
		m_changeImageIndex = _imageIndex;
		
		UpdateImage();
	}
	
	private void UpdateImage()
	{
		Texture2D sourceImage = AssetBundleManager.Instance.GetProfileImage(m_changeImageIndex);
		
		// Exactly one of the empty placeholder and the texture is shown, depending on whether an
		// image was found.
		objImageEmpty.SetActive(null == sourceImage);
		texImage.gameObject.SetActive(null != sourceImage);
		
		texImage.mainTexture = sourceImage;
	}
	
	private void ImageChange()
	{
		UIPopupPanelChangeMyImage uiPopupPanelChageMyImage = UIPopupPanelManager.PlayPopup<UIPopupPanelChangeMyImage>(PopupAttribute.None);
		uiPopupPanelChageMyImage.Init(m_changeImageIndex, m_imageMaxCount, OnChangeImage);
	}
	
	private void NickChange()
	{
	}
	
	private void OnClickFunc(GameObject go)
	{
		if(go == objImageSlot)
		{
			ImageChange();
		}
		else if(go == btnOk)
		{
			NickChange();
		}
	}
}
