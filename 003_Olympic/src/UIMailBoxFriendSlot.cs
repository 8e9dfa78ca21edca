/*
 * Fills one friend-mail row from a bundle of up to five mails. It shows one profile picture per
 * mail, a title from the first mail's sender and the number of mails that follow, a send or
 * receive button chosen by the first mail's type, and a remaining-time label from the first mail's
 * expiry. Either button sends one request covering every mail in the bundle and records the bundle
 * with MailBoxManager for removal. The response goes to the refresh callback handed in by the
 * list.
 */
using System;
using System.Collections.Generic;
using GarmeLia.Common;
using UnityEngine;
using I2.Loc;

public class UIMailBoxFriendSlot : MonoBehaviourObject
{
    private const float MINUTE_TO_SECOND = 60.0f;
    private const float HOUR_TO_SECOND = 3600.0f;
    private const float DAY_TO_SECOND = 86400.0f;

    public UITexture[] textureProfiles;

    public UILabel labelTitle;
    public UILabel labelDay;
    public GameObject btnSend;
    public GameObject btnReceive;

    private Action<BaseNotify> onRefresh;
    private Olympic.Common.MailboxMemberData[] m_data;
    private bool m_isAction = false;

    void Awake()
    {
        UIEventListener.Get(btnSend).onClick += OnClickFunction;
        UIEventListener.Get(btnReceive).onClick += OnClickFunction;
    }

    public void Play(Olympic.Common.MailboxMemberData[] _datas, Action<BaseNotify> _onRefresh)
    {
        if (_datas == null)
            return;

        m_data = _datas;
        onRefresh = _onRefresh;

        for (int i = 0; i < textureProfiles.Length; i++)
        {
            // Pictures past the bundle length, or for null trailing entries, are hidden.
            if (i < m_data.Length && m_data[i] != null)
            {
                textureProfiles[i].gameObject.SetActive(true);

                // The stock picture chosen by index is set first, and it is replaced by the
                // downloaded one only when a URL exists.
                textureProfiles[i].mainTexture = AssetBundleManager.Instance.GetProfileImage(m_data[i].FromImageIndex);

                if (string.IsNullOrEmpty(m_data[i].FromProfileImageUrl) == false)
                    ProfileImageManager.Instance.SetImage(ref textureProfiles[i], m_data[i].FromProfileImageUrl, textureProfiles[i].gameObject);
            }
            else
            {
                textureProfiles[i].gameObject.SetActive(false);
            }
        }

        int _mailCount = 0;
        for (int i = 0; i < m_data.Length; i++)
        {
            if (m_data[i] != null)
                _mailCount++;
        }

        // The first entry is never null in bundles built by MailBoxManager. A sender without an
        // image URL is shown by nickname, and other senders by profile name.
        string _name = string.IsNullOrEmpty(m_data[0].FromProfileImageUrl) ? m_data[0].FromNickname : m_data[0].FromProfileName;

        switch (m_data[0].Type)
        {
            case Olympic.Common.eMailType.Demand:
                // The count passed is the number of mails after the first. A bundle of three gives
                // 2 and a plural title, while a single mail gives 0 and the singular title.
                SetTitle(_name, _mailCount - 1, LocalizationManager.GetTermTranslation("Request"));

                btnSend.SetActive(true);
                btnReceive.SetActive(false);
                break;
            case Olympic.Common.eMailType.Gift:
                SetTitle(_name, _mailCount - 1, LocalizationManager.GetTermTranslation("Gift"));

                btnSend.SetActive(false);
                btnReceive.SetActive(true);
                break;
        }

        int _value = 0;
        string _day;

        // Expiry is read as seconds and shown in the largest unit it exceeds, rounded. For
        // example, 100000 s is about 1.16 days and shows as 1 day, while exactly 86400 s falls
        // through to hours and shows 24.
        if (m_data[0].ExpireTimeTS > DAY_TO_SECOND)
        {
            _value = Mathf.RoundToInt(m_data[0].ExpireTimeTS / DAY_TO_SECOND);
            _day = LocalizationManager.GetTermTranslationArgs("Mail_RemainDay", _value);
        }
        else if (m_data[0].ExpireTimeTS > HOUR_TO_SECOND)
        {
            _value = Mathf.RoundToInt(m_data[0].ExpireTimeTS / HOUR_TO_SECOND);
            _day = LocalizationManager.GetTermTranslationArgs("Mail_RemainHour", _value);
        }
        else
        {
            _value = Mathf.RoundToInt(m_data[0].ExpireTimeTS / MINUTE_TO_SECOND);
            _day = LocalizationManager.GetTermTranslationArgs("Mail_RemainMinute", _value);
        }

        labelDay.text = _day;
    }

    private void SetTitle(string _name, int _count, string _verb)
    {
        string _title;
        if (_count > 0)
        {
            _title = LocalizationManager.GetTermTranslationArgs("Mail_Friend_SlotPluralMessage", _name, _count, _verb);
        }
        else
        {
            _title = LocalizationManager.GetTermTranslationArgs("Mail_Friend_SlotSingularMessage", _name, _verb);
        }

        labelTitle.text = _title;
    }

    private void OnClickFunction(GameObject go)
    {
        if (btnSend == go || btnReceive == go)
        {
            // Blocks repeat clicks while a request is out; nothing in this class sets it back to
            // false.
            if (m_isAction == false)
            {
                m_isAction = true;

                List<long> _mailNoList = new List<long>();
                for (int i = 0; i < m_data.Length; i++)
                {
                    if (m_data[i] != null)
                    {
                        _mailNoList.Add(m_data[i].MailNo); 

                        // Only the first mail is registered, because RegisterDeleteMail finds the
                        // whole bundle by its first mail number and records all of it.
                        if (i == 0)
                            MailBoxManager.Instance.RegisterDeleteMail(Olympic.Common.eMailTab.Friend, m_data[i].MailNo);
                    }
                }

                // The callback is set before the request so that the response reaches the list's
                // Refresh.
                PacketManager.Instance.ResponseCallback = onRefresh;
                PacketManager.Instance.RequestMailboxReceive(_mailNoList);
            }
        }
    }
}
