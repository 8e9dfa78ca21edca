/*
 * Popup showing the player's results from last week: overall rank, gold, silver and bronze medal
 * counts, and a rank and score for each sport. All of it is read from SportRankingDataManager the
 * first time the panel opens. Close and confirm both close the panel. The boast button, shown only
 * on SNS platforms, posts a localized rank message with a configured image through
 * FacebookManager, and closes the panel only when the post completes. SetValue formats every
 * number with digit grouping and shows zero as "0" or "-".
 */
using UnityEngine;
using Olympic.Common;

public class UIPopupPanelLastRanking : UIPopupPanel
{
    [SerializeField]
    private GameObject m_btnClose;
    [SerializeField]
    private GameObject m_btnBoast;
    [SerializeField]
    private GameObject m_btnConfirm;

    [SerializeField]
    private UILabel m_labelMainRank;
    [SerializeField]
    private UILabel m_labelGoldMedal;
    [SerializeField]
    private UILabel m_labelSilverMedal;
    [SerializeField]
    private UILabel m_labelBronzeMedal;
    [SerializeField]
    private SportInformation[] m_sportInformation;

    [System.Serializable]
    private struct SportInformation
    {
        public UILabel labelRank;
        public UILabel labelScore;
    }


    private string m_myRank = "0";

    /// <summary>
    /// The three buttons share one handler, which tells them apart by the GameObject it receives.
    /// </summary>
    void Awake()
    {
        UIEventListener.Get(m_btnClose).onClick += OnClickFunction;
        UIEventListener.Get(m_btnConfirm).onClick += OnClickFunction;
        UIEventListener.Get(m_btnBoast).onClick += OnClickFunction;
    }

    /// <summary>
    /// Data is filled only on the first call, so reopening the panel keeps the values read the
    /// first time.
    /// </summary>
    override protected void OnIn(bool IsFirstCall)
    {
        if (IsFirstCall == true)
        {
            SetMyMedalData();
            SetMySportScoreData();
        }
    }

    private void SetMyMedalData()
    {
        Olympic.Common.SimpleMedal simpleMedal = SportRankingDataManager.Instance.GetRankMedalLastWeek();

        if (simpleMedal != null)
        {
            m_myRank = simpleMedal.Rank.ToString();
            // Rank uses type 1 so a zero rank reads "-", while the medal counts use type 0 and
            // read "0".
            SetValue(ref m_labelMainRank, simpleMedal.Rank, 1);
            SetValue(ref m_labelGoldMedal, simpleMedal.Medal.Gold);
            SetValue(ref m_labelSilverMedal, simpleMedal.Medal.Silver);
            SetValue(ref m_labelBronzeMedal, simpleMedal.Medal.Bronze);
        }
        else
        {
            // With no medal data the rank label uses type 0, so it shows "0" rather than the "-"
            // that a zero rank shows when data exists.
            SetValue(ref m_labelMainRank, 0, 0);
            SetValue(ref m_labelGoldMedal, 0, 0);
            SetValue(ref m_labelSilverMedal, 0, 0);
            SetValue(ref m_labelBronzeMedal, 0, 0);
        }

        //자랑하기 SNS모드에서만 뜸
        m_btnBoast.SetActive(AccountManager.Instance.IsPlatformSNS);

        // With the boast button hidden, the confirm button is placed at x = 0.
        if (!AccountManager.Instance.IsPlatformSNS)
            IngameUtility.SetPosAxis(m_btnConfirm.transform, 0, IngameUtility.Axis.X);
    }

    private void SetMySportScoreData()
    {
        Olympic.Common.SimpleSport simpleSport = null;
        for (int i = 0; i < m_sportInformation.Length; i++)
        {
            // Slot i reads the sport whose eSport value is i + 1, so slot 0 is value 1, slot 1 is
            // value 2, and the array order must follow eSport.
            simpleSport = SportRankingDataManager.Instance.GetMySportScoreLastWeek((eSport)(i + 1));

            if (simpleSport != null)
            {
                SetValue(ref m_sportInformation[i].labelRank, simpleSport.Rank, 1);
                SetValue(ref m_sportInformation[i].labelScore, simpleSport.WinScore);
            }
            else
            {
                // Missing sport data shows "-" for rank and "0" for score, the same as zero values
                // from real data.
                SetValue(ref m_sportInformation[i].labelRank, 0, 1);
                SetValue(ref m_sportInformation[i].labelScore, 0);
            }
        }
    }

    private void OnClickFunction(GameObject go)
    {
        if (go == m_btnClose || go == m_btnConfirm)
        {
            Out();
        }
        else if (go == m_btnBoast)
        {
            PostFacebook();
        }
    }

    private void PostLineTimeline()
    {
        System.Action<GarmeLia.Common.BaseNotify> action = (notify) =>
        {
            NetworkLoading.Stop("RequestLINETimeline");
            Out();
        };

        PacketManager.Instance.ResponseCallback = action;
        PacketManager.Instance.RequestLINETimeline(5, m_myRank);
        NetworkLoading.Play("RequestLINETimeline");
    }

    /// <summary>
    /// Both FacebookManager callbacks are set before posting; when there is no medal record, rank 0
    /// is passed into the Share_RankingResultMsg term.
    /// </summary>
    private void PostFacebook()
    {
        Olympic.Common.SimpleMedal simpleMedal = SportRankingDataManager.Instance.GetRankMedalLastWeek();
        string boastImageUrl = TableManager.Instance.GameConfig.GetBoastImageURL();
        int rank = (simpleMedal != null) ? simpleMedal.Rank : 0;
        string txt = I2.Loc.LocalizationManager.GetTermTranslationArgs("Share_RankingResultMsg", rank);
        FacebookManager.Instance.sendBoastComplete = CallbackPostFB;
        FacebookManager.Instance.sendBoastCancel = CallbackPostCancel;
        FacebookManager.Instance.PostFaceBook(txt, boastImageUrl);
    }

    /// <summary>
    /// Clears both callbacks so a later post does not call back into this panel, then closes it.
    /// </summary>
    private void CallbackPostFB()
    {
        FacebookManager.Instance.sendBoastComplete = null;
        FacebookManager.Instance.sendBoastCancel = null;
        Out();
    }

    /// <summary>
    /// Cancel clears the callbacks but leaves the panel open.
    /// </summary>
    private void CallbackPostCancel()
    {
        FacebookManager.Instance.sendBoastComplete = null;
        FacebookManager.Instance.sendBoastCancel = null;
    }

    /// <summary>
    /// Nonzero values use the n0 format, e.g. 12345 becomes "12,345" under comma grouping; any type
    /// other than 0 makes zero read "-".
    /// </summary>
    private void SetValue(ref UILabel label, int value, int type = 0)
    {
        //0일경우 0, -
        string zeroString = (type == 0) ? "0" : "-";
        label.text = (value == 0) ? zeroString : string.Format("{0:n0}", value);
    }
}
