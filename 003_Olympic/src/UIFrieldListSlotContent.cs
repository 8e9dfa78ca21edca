/*
 * One friend cell that, when clicked, toggles a check mark and adds or removes the friend's user
 * ID in the shared FacebookManager request list. Each direction plays its own clip. Play sets the
 * portrait, name and starting selection, so it must run before the first click.
 */
using UnityEngine;

public class UIFrieldListSlotContent : MonoBehaviour
{
	[SerializeField] private UITexture	m_texPortrait	= null;
	[SerializeField] private UILabel	m_labelName		= null;
	[SerializeField] private UISprite	m_spriteCheck	= null;

	[SerializeField] private AudioClip	m_audioActive		= null;
	[SerializeField] private AudioClip	m_audioDeactivation	= null;

	private bool	m_isSelected	= false;

	private string 	m_strUserID;
	private string	m_strImgURL;

	void Awake()
	{
		UIEventListener.Get(gameObject).onClick += OnClickFunction;
	}

	public void Play(string strImageURL, string strName, string strUID, bool bSelected = false)
	{
		m_strUserID = strUID;
		m_strImgURL = strImageURL;

		if(!string.IsNullOrEmpty(m_strImgURL))
		{
			// The portrait is requested only when a URL is given; with an empty URL the texture
			// keeps what it showed before.
			ProfileImageManager.Instance.SetImage(ref m_texPortrait, m_strImgURL, m_texPortrait.gameObject);
		}
		
		m_labelName.text	= strName;
		m_isSelected		= bSelected;
		m_spriteCheck.gameObject.SetActive(bSelected);
	}

	public void Stop()
	{
		gameObject.SetActive(false);
	}

	private void OnClickFunction(GameObject go)
	{
		if(go == gameObject)
		{
			// Local selection starts from the state that Play set, so one click toggles the cell.
			m_isSelected = !m_isSelected;

			m_spriteCheck.gameObject.SetActive(m_isSelected);

			if( m_isSelected )
			{
				AudioManager.Instance.PlayAudioClip(m_audioActive);

				// The ID is added only when absent, so repeated selects leave one entry.
				if( FacebookManager.Instance.m_listFriendUIDToRequest.Find(x=>x == m_strUserID) == null )
				{
					FacebookManager.Instance.m_listFriendUIDToRequest.Add(m_strUserID);
				}
			}
			else
			{
				AudioManager.Instance.PlayAudioClip(m_audioDeactivation);

				FacebookManager.Instance.m_listFriendUIDToRequest.Remove(m_strUserID);
			}
		}
	}
}
