/*
 * Share popup that shows a message and gift-point text for a target user and rank, and handles two
 * server responses. SetInfo and SetSportInfo store the same target, message, image and rank fields
 * and then fill the labels. CheckReceiveStaminaOnOffCallback reads a JSON reply and either goes on
 * to posting or shows an error box. BoastToFriendCallback marks the share as finished and stops
 * the panel. OnIn clears the finished flag, and IsShareEnd exposes it so the caller can tell
 * whether the share completed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

using Olympic.Common;

public class UIPopupPanelShareOne : UIPopupPanel
{
    public UILabel labelMessage;

    public ShareOneFriendOne shareOneFriendOne;

    public UILabel labelGiftPoint;
    public UILabel labelGiftPointNotice;

    public GameObject btnSend;

    public GameObject addPresentMessage;

    private long m_targetUID;
    private string m_message;
    private string m_imageUrl;

    private int m_nextRank;
    private int m_myRank;

    private bool m_isShareEnd = false;

    void Awake()
    {
        UIEventListener.Get(btnSend).onClick += OnClickFunction;
    }

    protected override void OnIn(bool isFirstCall)
    {
        m_isShareEnd = false;
    }

    public void SetInfo(long targetUID, string strMsg, string strImageUrl, int currentRank, int targetRank)
    {
        m_targetUID = targetUID;
        m_message = strMsg;
        m_imageUrl = strImageUrl;
        m_myRank = currentRank;
        m_nextRank = targetRank;

        labelMessage.text = m_message;
        SetGiftPointInfo();
    }

	public void SetSportInfo(Olympic.Common.eSport game, long targetUID, string strMsg, string strImageUrl, int currentRank, int targetRank)
    {
        m_targetUID = targetUID;
        m_message = strMsg;
        m_imageUrl = strImageUrl;
        m_myRank = currentRank;
        m_nextRank = targetRank;

        labelMessage.text = m_message;
        SetGiftPointInfo();
    }

    void SetGiftPointInfo()
    {
        // The numbers 6 and 300 are fixed format arguments for the localized strings; they are not
        // derived from the stored ranks.
        labelGiftPoint.text = Localization.Get("Share_GiftPoint", new System.Object[] { 6 });
        labelGiftPointNotice.text = Localization.Get("Share_GiftPoint_Notice", new System.Object[] { 300 });
    }

    void OnClickFunction(GameObject go)
    {
        if (go == btnSend)
        {
        }
    }

    public void CheckReceiveStaminaOnOffCallback(bool isSuccess, int errorCode, string responseData)
    {
        // A failed request returns silently and leaves the popup open and unchanged.
        if (isSuccess == false)
            return;

        var dataDic = Json.Deserialize(responseData) as System.Collections.Generic.Dictionary<string, System.Object>;

        // Assumes the reply parses to a JSON object that contains this key. Otherwise dataDic is
        // null or the dictionary indexer throws.
        bool isSuccessStamina = Convert.ToBoolean(dataDic[DaltaRio.PacketKey.IsReceiveStamina]);

        if (isSuccessStamina)
        {
            FacebookRankPosting();
        }
        else
        {
            MessageBoxManager.Instance.PlayOkPopup(Localization.Get("MessageBox_Error_DeniedReceiveStamina"));
        }
    }

    private void FacebookRankPosting()
    {
    }

    void BoastToFriendCallback(bool isSuccess, int errorCode, string responseData)
    {
        if (isSuccess == false)
            return;

        Dictionary<string, object> dataDic = Json.Deserialize(responseData) as Dictionary<string, object>;

        // The flag is set before the panel stops, so anything that reads IsShareEnd once the panel
        // has closed sees true.
        m_isShareEnd = true;

        UIPopupPanelManager.Stop(this);
    }

    #region 프로퍼티
    public bool IsShareEnd
    {
        get
        {
            return m_isShareEnd;
        }

        set
        {
            m_isShareEnd = value;
        }
    }
    #endregion
}
