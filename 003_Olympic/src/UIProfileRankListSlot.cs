/*
 * Fills one profile ranking row with a sport's mark sprite, its enum name in capitals and its
 * score.
 */
using Olympic.Common;
using UnityEngine;

public class UIProfileRankListSlot : MonoBehaviour
{
    [SerializeField]
    UISprite spriteSport;
    [SerializeField]
    UILabel labelName;
    [SerializeField]
    UILabel labelScore;

    public void Settings(eSport sport, int score)
    {
        spriteSport.spriteName      = CommonSpriteName.GetSportMark(sport);
        labelName.text              = sport.ToString().ToUpper();
        // "n0" adds group separators for the current culture and no decimals, for example 1234567
        // becomes "1,234,567" in en-US.
        labelScore.text             = string.Format("{0:n0}", score);
    }
}
