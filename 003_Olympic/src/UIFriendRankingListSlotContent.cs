/*
 * Shows one row of a friend or medal ranking. The Init and public Play overloads all call one
 * private Play, which sets the portrait, the "me" marker, the flag, the name, the rank, and either
 * a score or three medal counts. Init fills the row from the current account with zeros, Play with
 * RankMedal switches to medal mode, and Play with RankSport shows the win score. Every widget
 * except the portrait texture is null-checked, so a prefab may leave those fields unset.
 */
using UnityEngine;

public class UIFriendRankingListSlotContent : MonoBehaviour
{
	[SerializeField] UITexture		textureProfileImgae			= null;
	[SerializeField] UISprite		spriteNational				= null;
	[SerializeField] UISprite		spriteMe					= null;
	[SerializeField] UILabel		labelPlayerName				= null;
	[SerializeField] UILabel		labelPlayerRank				= null;
	[SerializeField] UILabel		labelPlayerScore			= null;

	// OlympicMyPage 1.2 Added
	[SerializeField] UILabel		labelGoldMedal				= null;
	[SerializeField] UILabel		labelSilverMedal			= null;
	[SerializeField] UILabel		labelBronzMedal			= null;
	[SerializeField] GameObject		objMedalData			= null;

	public void Init(string userName, bool bMedalRank)
	{
		Play(true, userName, AccountManager.Instance.ProfileImage, AccountManager.Instance.m_PlatformID, AccountManager.Instance.PlayerImageURL, AccountManager.Instance.CountryCode, 0, 0, 0, 0, 0, bMedalRank);
	}

	public void Play(string userName, Olympic.Common.RankMedal medalData)
	{
		// The score argument is 0 because medal mode never writes the score label and hides it.
		Play(medalData.IsMyRank, userName, medalData.ImageIndex, medalData.UID.ToString(), medalData.ProfileImageUrl, medalData.CountryCode, medalData.Rank, 0, medalData.Medal.Gold, medalData.Medal.Silver, medalData.Medal.Bronze, true);
	}

	public void Play(string userName, Olympic.Common.RankSport sportData)
	{
		Play(sportData.IsMyRank, userName, sportData.ImageIndex, sportData.UID.ToString(), sportData.ProfileImageUrl, sportData.CountryCode, sportData.Rank, sportData.WinScore, 0, 0, 0);
	}

	void Play(bool isMe, string strName, int imageIndex, string strUid, string strImageURL, string countryCode, int Rank, int Score, int medalGold, int medalSilver, int medalBronze, bool bMedalMode = false)
	{
		// 이미지 캐릭터 리소스 설정
		if(string.IsNullOrEmpty(strImageURL))
		{
			// Without a URL the portrait is the bundled profile image chosen by imageIndex.
			textureProfileImgae.mainTexture = AssetBundleManager.Instance.GetProfileImage(imageIndex);
		}
		else
		{
			ProfileImageManager.Instance.SetImage(ref textureProfileImgae, strImageURL, textureProfileImgae.gameObject);
		}

		if(null != spriteMe)		spriteMe.gameObject.SetActive(isMe);
		if(null != spriteNational
		&& !string.IsNullOrEmpty(countryCode))
		{
			// Two-letter codes are mapped through the country table to the three-letter code used
			// as the sprite name. Codes of any other length are used directly, and an unknown
			// two-letter code leaves the flag unchanged.
			if (countryCode.Length == 2)
			{
				var code = TableManager.Instance.Country.GetCode2(countryCode);
				if (code != null)
					spriteNational.spriteName = code.CountryCode3;
			}
			else 
			{
				spriteNational.spriteName = countryCode;
			}

		}

		if (null != labelPlayerName) 
		{
			labelPlayerName.text = strName;
		}
		
		if(null != labelPlayerScore
			&& !bMedalMode)				{ labelPlayerScore.text = Score.ToString(); }
		
		if(null != labelPlayerRank)		
		{
			// Rank 0, which Init always passes, is shown as a dash.
			if (Rank == 0)
				labelPlayerRank.text = "-";
			else
				labelPlayerRank.text = Rank.ToString();
		}

		// OlympicMyPage 1.2 Add Medal count
		if(bMedalMode)
		{
			if(null != labelPlayerScore)	labelPlayerScore.gameObject.SetActive(false);

			if(null != objMedalData)		objMedalData.SetActive(true);
		}
		else
		{
			if(null != objMedalData)		objMedalData.SetActive(false);
			if(null != labelPlayerScore)	labelPlayerScore.gameObject.SetActive(true);
		}
		
		if(null != labelGoldMedal
		&& bMedalMode)						labelGoldMedal.text = medalGold.ToString();

		if(null != labelSilverMedal
		&& bMedalMode)						labelSilverMedal.text = medalSilver.ToString();

		if(null != labelBronzMedal
		&& bMedalMode)						labelBronzMedal.text = medalBronze.ToString();
	}
}
