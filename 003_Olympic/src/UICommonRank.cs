/*
 * Shows a rank either as a medal sprite, when CommonSpriteName supplies an icon for it, or as a
 * number in the label that matches its digit count.
 */
using UnityEngine;

public class UICommonRank : MonoBehaviourObject
{
	public UISprite spriteRank;
	public UILabel[] arrLabelRank;

	public void Play(int _rank)
	{
		UpdateRank(_rank);
	}

	private void UpdateRank(int _rank)
	{
		if(null == spriteRank || null == arrLabelRank)
			return;

		string iconName = CommonSpriteName.GetRankMedalIcon(_rank);

		bool isDisplaySprite = !iconName.Equals(string.Empty);

		spriteRank.gameObject.SetActive(isDisplaySprite);

		spriteRank.spriteName = iconName;


		int rankMinNumber = 0;
		int rankMaxNumber = 10;
		// Label i covers ranks above 10^i and up to 10^(i+1). Rank 7 uses label 0, rank 57 label 1
		// and rank 250 label 2; all other labels are hidden, and every label is hidden when the
		// sprite shows.
		for(int nIndex = 0; nIndex < arrLabelRank.Length; ++nIndex)
		{
            arrLabelRank[nIndex].gameObject.SetActive(false == isDisplaySprite && (_rank <= rankMaxNumber && _rank > rankMinNumber));

			if(arrLabelRank[nIndex].gameObject.activeSelf)
				arrLabelRank[nIndex].text = _rank.ToString();

			rankMinNumber = rankMaxNumber;
			rankMaxNumber *= 10;
		}
	}

}
