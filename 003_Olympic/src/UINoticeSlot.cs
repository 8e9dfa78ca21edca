/*
 * Shows a notice image that the UpdateImgae coroutine downloads from m_imgaeURL, and opens
 * m_openURL in the system browser when the open button is clicked.
 */
using UnityEngine;
using System.Collections;
using GarmeLia.Common;

public class UINoticeSlot : MonoBehaviourObject
{	
	public UITexture	textureImgae;
	public GameObject	btnOpen		= null;

	string				m_imgaeURL		= null;
	string				m_openURL	= null;

	private void Awake()
	{
		UIEventListener.Get( btnOpen ).onClick += OnClickFunc;
	}
	
	IEnumerator UpdateImgae()
	{
		WWW www = new WWW( m_imgaeURL );
		yield return www;
		
		textureImgae.mainTexture = (Texture)www.texture;
	}
	
	private void OnClickFunc( GameObject go )
	{
		if ( go == btnOpen )
		{
			Application.OpenURL( m_openURL );
		}
	}
}
