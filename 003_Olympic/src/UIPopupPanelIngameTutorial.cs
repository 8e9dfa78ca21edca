/*
 * Each time the popup is shown, it sets a fixed rule title and a body whose key inserts the
 * current game's enum name into Tutorial_Ingame_{0}_01.
 */
using UnityEngine;

public class UIPopupPanelIngameTutorial : UIPopupPanel 
{
	public UILabel labelTitle;
	public UILabel labelText;

    protected override void OnIn(bool isFirstCall)
    {
        string scriptKey = string.Format("Tutorial_Ingame_{0}_01", GameData.Instance.CurrentGame.ToString());
        labelTitle.text = I2.Loc.LocalizationManager.GetTermTranslation("Tutorial_Ingame_Rule");
        labelText.text = I2.Loc.LocalizationManager.GetTermTranslation(scriptKey);
    }
}
