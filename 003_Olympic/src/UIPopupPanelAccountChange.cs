/*
 * Popup comparing a guest account with an SNS account and letting the player pick one. Each time
 * it opens, OnIn selects the guest and loads the guest account from the server, and once that
 * response arrives it loads the SNS account, filling each side's stamina, pebble, medal and
 * per-sport score labels. The two requests are chained because both go through the single
 * PacketManager.ResponseCallback slot. Clicking a panel records the choice in the static
 * SelectedAccount and in tempMemberIDToSelect on SelleDorClientManager, and OK closes the popup.
 */
using System;
using System.Collections.Generic;
using Olympic.Common;
using GarmeLia.Common;
using DesignTool.Client;
using UnityEngine;

public class UIPopupPanelAccountChange : UIPopupPanel
{
    [SerializeField] private GameObject m_BtnOk;
    [SerializeField] private GameObject m_SelectGuest;
    [SerializeField] private GameObject m_SelectSNS;
    [SerializeField] private GameObject m_objGuestAccount;
    [SerializeField] private GameObject m_objSNSAccount;
    [SerializeField] private UILabel m_labelStaminaGuest;
    [SerializeField] private UILabel m_labelStaminaAddtiveGuest;
    [SerializeField] private UILabel m_labelPebbleGuest;
    [SerializeField] private UILabel m_labelMedalGoldGuest;
    [SerializeField] private UILabel m_labelMedalSilverGuest;
    [SerializeField] private UILabel m_labelMedalBronzeGuest;
    [SerializeField] private UILabel m_labelSkeetGuest;
    [SerializeField] private UILabel m_labelFootBallGuest;
    [SerializeField] private UILabel m_labelArcheryGuest;
    [SerializeField] private UILabel m_labelTableTennisGuest;
    [SerializeField] private UILabel m_labelBasketBallGuest;
    [SerializeField] private UILabel m_labelTennisGuest;
    [SerializeField] private UILabel m_labelStaminaSNS;
    [SerializeField] private UILabel m_labelStaminaAddtiveSNS;
    [SerializeField] private UILabel m_labelPebbleSNS;
    [SerializeField] private UILabel m_labelMedalGoldSNS;
    [SerializeField] private UILabel m_labelMedalSilverSNS;
    [SerializeField] private UILabel m_labelMedalBronzeSNS;
    [SerializeField] private UILabel m_labelSkeetSNS;
    [SerializeField] private UILabel m_labelFootBallSNS;
    [SerializeField] private UILabel m_labelArcherySNS;
    [SerializeField] private UILabel m_labelTableTennisSNS;
    [SerializeField] private UILabel m_labelBasketBallSNS;
    [SerializeField] private UILabel m_labelTennisSNS;

    /// <summary>
    /// Static, so the choice is shared by every instance and stays readable after the popup closes;
    /// OnIn resets it to Guest.
    /// </summary>
    public static eAccount SelectedAccount = eAccount.Guest;

    private void Awake()
    {
        UIEventListener.Get(m_BtnOk).onClick += OnClickFunction;
        UIEventListener.Get(m_objGuestAccount).onClick += OnClickFunction;
        UIEventListener.Get(m_objSNSAccount).onClick += OnClickFunction;

        // Labels show zero until the account load responses arrive.
        m_labelMedalGoldGuest.text = "0";
        m_labelMedalSilverGuest.text = "0";
        m_labelMedalBronzeGuest.text = "0";

        m_labelMedalGoldSNS.text = "0";
        m_labelMedalSilverSNS.text = "0";
        m_labelMedalBronzeSNS.text = "0";


        // A null list makes SetScore write 0 for each sport.
        SetScore(ref m_labelArcheryGuest, null, eSport.Archery);
        SetScore(ref m_labelBasketBallGuest, null, eSport.Basketball);
        SetScore(ref m_labelFootBallGuest, null, eSport.Football);
        SetScore(ref m_labelSkeetGuest, null, eSport.Skeet);
        SetScore(ref m_labelTableTennisGuest, null, eSport.TableTennis);
        SetScore(ref m_labelTennisGuest, null, eSport.Tennis);

        SetScore(ref m_labelArcherySNS, null, eSport.Archery);
        SetScore(ref m_labelBasketBallSNS, null, eSport.Basketball);
        SetScore(ref m_labelFootBallSNS, null, eSport.Football);
        SetScore(ref m_labelSkeetSNS, null, eSport.Skeet);
        SetScore(ref m_labelTableTennisSNS, null, eSport.TableTennis);
        SetScore(ref m_labelTennisSNS, null, eSport.Tennis);
    }

    protected override void OnIn(bool isFirstCall)
    {
        // Guest is the default on every open, so the stored member ID, the static choice and the
        // highlight are reset to it before loading.
        SelleDorClientManager.Instance.tempMemberIDToSelect = SelleDorClientManager.Instance.tempGuestMemberID;
        SelectedAccount = eAccount.Guest;
        
		m_SelectGuest.SetActive(true);
		m_SelectSNS.SetActive(false);

        LoadAccount_Guest();
    }

    /// <summary>
    /// 손님 계정 부터 로드
    /// </summary>
    void LoadAccount_Guest()
    {
        // 로드 완료 처리.
        Action<BaseNotify> successCallback = delegate(BaseNotify _notify)
        {
            // On a failed result the labels fall back to zeros instead of keeping values from an
            // earlier open.
            if (_notify.Result)
            {
                // The cast relies on the response to an account load being an AccountLoadLNotify.
                AccountLoadLNotify accountNotify = (AccountLoadLNotify)_notify;
				SetStamina(ref m_labelStaminaGuest, ref m_labelStaminaAddtiveGuest, accountNotify.Stamina);
                m_labelPebbleGuest.text = string.Format("{0:n0}", accountNotify.Pebble);
                m_labelMedalGoldGuest.text = string.Format("{0:n0}", accountNotify.Medal.Gold);
                m_labelMedalSilverGuest.text = string.Format("{0:n0}", accountNotify.Medal.Silver);
                m_labelMedalBronzeGuest.text = string.Format("{0:n0}", accountNotify.Medal.Bronze);

                SetScore(ref m_labelArcheryGuest, accountNotify.Scores, eSport.Archery);
                SetScore(ref m_labelBasketBallGuest, accountNotify.Scores, eSport.Basketball);
                SetScore(ref m_labelFootBallGuest, accountNotify.Scores, eSport.Football);
                SetScore(ref m_labelSkeetGuest, accountNotify.Scores, eSport.Skeet);
                SetScore(ref m_labelTableTennisGuest, accountNotify.Scores, eSport.TableTennis);
                SetScore(ref m_labelTennisGuest, accountNotify.Scores, eSport.Tennis);
            }
            else
            {
				SetStamina(ref m_labelStaminaGuest, ref m_labelStaminaAddtiveGuest, 0);
                m_labelPebbleGuest.text = "0";
                m_labelMedalGoldGuest.text = "0";
                m_labelMedalSilverGuest.text = "0";
                m_labelMedalBronzeGuest.text = "0";

                SetScore(ref m_labelArcheryGuest, null, eSport.Archery);
                SetScore(ref m_labelBasketBallGuest, null, eSport.Basketball);
                SetScore(ref m_labelFootBallGuest, null, eSport.Football);
                SetScore(ref m_labelSkeetGuest, null, eSport.Skeet);
                SetScore(ref m_labelTableTennisGuest, null, eSport.TableTennis);
                SetScore(ref m_labelTennisGuest, null, eSport.Tennis);
            }

            // The SNS load starts only after the guest response, on success and on failure alike,
            // because it replaces ResponseCallback; it is deferred through a coroutine rather than
            // run from inside this callback.
            StartCoroutine(IngameUtility.DelayCall(LoadAccount_SNSMember, 0));
            return;

        };

        string memberId = SelleDorClientManager.Instance.tempGuestMemberID.ToString();

        // The callback has to be assigned before the request is sent, and any later assignment
        // replaces it.
        PacketManager.Instance.ResponseCallback = successCallback;
        PacketManager.Instance.RequestAccountLoad(memberId);
        // This loading indicator covers both requests: only the SNS callback stops it, under the
        // same key.
        NetworkLoading.Play("RequestAccountLoad", 0f);
    }

    void LoadAccount_SNSMember()
    {
        // 로드 완료 처리.
        Action<BaseNotify> successCallback = delegate(BaseNotify _notify)
        {
            if (_notify.Result)
            {
                AccountLoadLNotify accountNotify = (AccountLoadLNotify)_notify;
				SetStamina(ref m_labelStaminaSNS, ref m_labelStaminaAddtiveSNS, accountNotify.Stamina);
                m_labelPebbleSNS.text = string.Format("{0:n0}", accountNotify.Pebble);
                m_labelMedalGoldSNS.text = string.Format("{0:n0}", accountNotify.Medal.Gold);
                m_labelMedalSilverSNS.text = string.Format("{0:n0}", accountNotify.Medal.Silver);
                m_labelMedalBronzeSNS.text = string.Format("{0:n0}", accountNotify.Medal.Bronze);

                SetScore(ref m_labelArcherySNS, accountNotify.Scores, eSport.Archery);
                SetScore(ref m_labelBasketBallSNS, accountNotify.Scores, eSport.Basketball);
                SetScore(ref m_labelFootBallSNS, accountNotify.Scores, eSport.Football);
                SetScore(ref m_labelSkeetSNS, accountNotify.Scores, eSport.Skeet);
                SetScore(ref m_labelTableTennisSNS, accountNotify.Scores, eSport.TableTennis);
                SetScore(ref m_labelTennisSNS, accountNotify.Scores, eSport.Tennis);
            }
            else
            {
				SetStamina(ref m_labelStaminaSNS, ref m_labelStaminaAddtiveSNS, 0);
				m_labelPebbleSNS.text = "0";
                m_labelMedalGoldSNS.text = "0";
                m_labelMedalSilverSNS.text = "0";
                m_labelMedalBronzeSNS.text = "0";

                SetScore(ref m_labelArcherySNS, null, eSport.Archery);
                SetScore(ref m_labelBasketBallSNS, null, eSport.Basketball);
                SetScore(ref m_labelFootBallSNS, null, eSport.Football);
                SetScore(ref m_labelSkeetSNS, null, eSport.Skeet);
                SetScore(ref m_labelTableTennisSNS, null, eSport.TableTennis);
                SetScore(ref m_labelTennisSNS, null, eSport.Tennis);
            }

            // Ends the indicator started in LoadAccount_Guest.
            NetworkLoading.Stop("RequestAccountLoad");
            return;

        };

        // Uses the SNS member ID, where the guest request used tempGuestMemberID.
        string memberId = SelleDorClientManager.Instance.tempSNSMemberID.ToString();

        PacketManager.Instance.ResponseCallback = successCallback;
        PacketManager.Instance.RequestAccountLoad(memberId);
    }

	void SetStamina(ref UILabel label, ref UILabel labelAdd, int stamina)
	{
		int maxStamina = TableManager.Instance.GameConfig.GetStaminaMax ();
            // The main label is capped at the table maximum and the extra label shows any excess:
            // with a maximum of 5, stamina 7 gives 5 and +2, stamina 3 gives 3 and +0, and stamina
            // 5 gives 5 and the translated Max term.
            label.text = Mathf.Min(stamina, maxStamina).ToString();
            if (stamina > maxStamina)
            {
                labelAdd.text = string.Format("+{0}", stamina - maxStamina);
            }
			else if( stamina < maxStamina )
			{
				labelAdd.text = "+0";
			}
            else
            {
                labelAdd.text = I2.Loc.LocalizationManager.GetTermTranslation("Max");
            }
	}

    void SetScore(ref UILabel label, List<SportData> scores, eSport sport)
    {
        // The first entry whose Sport matches is used, and a null list or a missing sport shows 0;
        // n0 adds group separators and no decimals, e.g. 12345 becomes 12,345 in an English
        // culture.
        if (scores != null && scores.Find(x => x.Sport == sport) != null)
        {
            label.text = string.Format("{0:n0}", scores.Find(x => x.Sport == sport).WinScore);
        }
        else
        {
            label.text = "0";
        }
    }

    void OnClickFunction(GameObject go)
    {
        if (go == m_BtnOk)
        {
            // OK only closes the popup, since the panel clicks have already stored the choice.
            Out();
        }
        else if (go == m_objGuestAccount)
        {
            this.m_SelectGuest.SetActive(true);
			this.m_SelectSNS.SetActive(false);
            SelectedAccount = eAccount.Guest;
            // Guest and SNS clicks update the highlight, the static choice and the member ID
            // together, so all three stay in step.
            SelleDorClientManager.Instance.tempMemberIDToSelect = SelleDorClientManager.Instance.tempGuestMemberID;
        }
		else if( go == m_objSNSAccount)
		{
			this.m_SelectGuest.SetActive(false);
            this.m_SelectSNS.SetActive(true);
            SelectedAccount = eAccount.SNS;
            SelleDorClientManager.Instance.tempMemberIDToSelect = SelleDorClientManager.Instance.tempSNSMemberID;
		}
    }
}
