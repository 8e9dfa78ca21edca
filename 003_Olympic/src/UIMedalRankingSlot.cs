/*
 * Shows one medal ranking row. Play fills in the rank, flag sprite, name and medal counts, and
 * starts a download of the profile picture from a URL. Refresh and Hide switch the row on or off;
 * Refresh also updates the rank.
 */
using UnityEngine;
using System.Collections;

public class UIMedalRankingSlot : MonoBehaviourObject
{
	public UILabel labelRank;
	public UITexture textureImageURL;
	public UISprite spriteNational;
	public UILabel labelName;
	public UILabel labelGoldCount;
	public UILabel labelSilverCount;
	public UILabel labelBronzeCount;
	
	public void Play(int _rank, string _imageURL, string _national, string _name, int _goldCount, int _silverCount, int _bronzeCount)
	{
		labelRank.text = _rank.ToString();
		spriteNational.spriteName = _national;
		labelName.text = _name;
		labelGoldCount.text = _goldCount.ToString();
		labelSilverCount.text = _silverCount.ToString();
		labelBronzeCount.text = _bronzeCount.ToString();
		
		StartCoroutine(CoLoadProFileImage(_imageURL));
	}
		
	/// <summary>
	/// An empty URL skips the download. On a download error, the texture already shown is kept.
	/// </summary>
	private IEnumerator CoLoadProFileImage(string _imageURL)
	{
		if(string.IsNullOrEmpty(_imageURL))
			yield break;
		
		WWW wwwImage  = new WWW(_imageURL);
		
		yield return wwwImage;
		
		if(null == wwwImage.error)
		{
			textureImageURL.mainTexture = wwwImage.texture;
		}
	}
	
	public void Refresh(int _rank)
	{
		// A row turned off by Hide is turned back on here, so it can be shown again with a new
		// rank.
		if(false == _gameObject.activeSelf)
			 _gameObject.SetActive(true);
		
		labelRank.text = _rank.ToString();
	}
	
	public void Hide()
	{
		if(_gameObject.activeSelf)
			_gameObject.SetActive(false);
		
	}
}
