/*
 * Character-select tutorial variant that only adds inspector references for display widgets and
 * keeps the base behaviour, with an empty OnAwake.
 */
using UnityEngine;

public class UIPopupPanelTutorialCharSelectTap : UIPopupPanelTutorial
{
	public UITexture TextureCharacter;
	public UILabel LabelCharacterName;
	public UILabel LabelLevelNumber;
	public UILabel LabelSkillName;
	public UILabel LabelSkillNumber;
	public UILabel LabelUpPoint;
	public UILabel LabelUpPointMax;
	public UILabel LabelStaminaNumber;
	public UILabel LabelScoreNumber;
	public UILabel LabelGoldNumber;
	public UILabel LabelBuyGold;
	public UILabel LabelBuyCash;
	public UILabel LabelLevelExpNumber;
	public UISlider SliderLevel;

	public GameObject[] goStars;

	protected override void OnAwake()
	{
	}
}
