/*
 * Fills one ranking row from a RankSport entry: profile image, name, rank, country flag sprite and
 * win score.
 */
using UnityEngine;
using Olympic.Common;

public class UIRankingChangeSlot : MonoBehaviourObject
{
	public UILabel labelRank;
	public UITexture textureProfile;
	public UISprite spriteFlag;
	public UILabel labelName;
	public UILabel labelScore;
	
	public void Setting(RankSport _rankSport)
	{
		// 캐릭터 이미지
		
		textureProfile.mainTexture = AssetBundleManager.Instance.GetProfileImage(_rankSport.ImageIndex);
		if(string.IsNullOrEmpty(_rankSport.ProfileName))
		{
			labelName.text = _rankSport.Nickname;
		}
		else
		{
			// The bundled image has already been assigned above. When there is a profile name,
			// SetImage also gets the profile URL for the same texture.
			ProfileImageManager.Instance.SetImage(ref textureProfile, _rankSport.ProfileImageUrl, textureProfile.gameObject);
			labelName.text = _rankSport.ProfileName;
		}
		labelRank.text = _rankSport.Rank.ToString();
		spriteFlag.spriteName = _rankSport.CountryCode;
		labelScore.text = _rankSport.WinScore.ToString();

	}
}
