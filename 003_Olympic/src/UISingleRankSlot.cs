/*
 * Row view for one single-rank entry: labels for rank, title, name, level and score, a profile
 * texture, an own-row marker and two backgrounds.
 */
using UnityEngine;
using Olympic.Common;

public class UISingleRankSlot : MonoBehaviourObject
{
   
    public UILabel labelRank;
    public UILabel labelTitleName;
    public UILabel labelName;
    public UILabel labelLevel;
    public UILabel labelScore;

    public UITexture texProfile;

    public GameObject objMy;
    public GameObject objBack1;
    public GameObject objBack2;

    public void PlayMyInfo()
    {
    }
}
