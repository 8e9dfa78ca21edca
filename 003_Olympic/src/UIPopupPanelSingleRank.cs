/*
 * Rank popup that hooks its wrap-content list's slot updates; OnIn calls Awake itself if Unity has
 * not run it yet.
 */
using UnityEngine;
using Olympic.Common;

public class UIPopupPanelSingleRank : UIPopupPanel
{
    public UILabel LabelTitle;
    public UILabel LabelFriendTotalScore;
    public UILabel LabelBeatFriendCount;

    public GameObject btnRewardView;
    public UIWrapContentsList uiWrapContentList;

    private bool m_isAwake = false;
    private int m_listCount = 0;

    void Awake()
    {
        m_isAwake = true;
        uiWrapContentList.onUpdateSlot = OnUpdateSlot;
    }


    override protected void OnIn(bool isFirstCall)
    {
        if (m_isAwake == false)
        {
            Awake();
        }
    }

    /// <summary>
    /// A slot that is being built rather than refreshed becomes the player's own entry through
    /// PlayMyInfo, but only while m_listCount is 0.
    /// </summary>
    void OnUpdateSlot(GameObject _objectSlot, int _index, bool isUpdate)
    {
        if (!isUpdate && m_listCount == 0)
        {
            UISingleRankSlot rankSlot = _objectSlot.GetComponent<UISingleRankSlot>();
            rankSlot.PlayMyInfo();
            return;
        }
    }
}
