/*
 * Holds the mailbox contents in one shared instance. Init sorts a flat mail list into system mails
 * and friend mails, and packs friend mails into bundles of up to five, with demands before gifts.
 * A removal runs in order: RegisterDeleteMail records the tab and the mails, Delete removes the
 * entry that matches the first recorded mail, and DeleteClear empties the record for the next
 * removal.
 */
using System.Collections.Generic;
using Olympic.Common;

public class MailBoxManager
{
    /// <summary>
    /// Size of a friend bundle and the length of every FriendMailList array, so a short bundle ends
    /// in nulls.
    /// </summary>
    private const int MAIL_MAX_BUNDLE_COUNT = 5;

    private List<MailboxMemberData> m_systemMailList = new List<MailboxMemberData>();
    private List<MailboxMemberData[]> m_friendMailList = new List<MailboxMemberData[]>();
    private List<MailboxMemberData> m_deleteMailList = new List<MailboxMemberData>();
    private int m_friendMailCount = 0;
    private Olympic.Common.eMailTab m_lastView = Olympic.Common.eMailTab.System;

    /// <summary>
    /// Tab set by the latest RegisterDeleteMail; Delete reads it to pick the list to search.
    /// </summary>
    private Olympic.Common.eMailTab m_deleteMailbox = Olympic.Common.eMailTab.System;

    private static MailBoxManager m_instance;
    public static MailBoxManager Instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new MailBoxManager();
            return m_instance;
        }
    }

    public List<MailboxMemberData> SystemMailList
    {
        get { return m_systemMailList; }
    }

    public List<MailboxMemberData[]> FriendMailList
    {
        get { return m_friendMailList; }
    }

    public List<MailboxMemberData> DeleteMailList
    {
        get { return m_deleteMailList; }
    }

    public int SystemMailCount
    {
        get { return m_systemMailList.Count; }
    }

    public int FriendMailCount
    {
        get { return m_friendMailList.Count; }
    }

    public int DeleteMailCount
    {
        get { return m_deleteMailList.Count; }
    }

    /// <summary>
    /// Friend mails are counted per bundle here, so seven friend mails and three system mails give
    /// 2 + 3 = 5.
    /// </summary>
    public int TotalMailCount
    {
        get { return SystemMailCount + FriendMailCount; }
    }

    public Olympic.Common.eMailTab LastView
    {
        set { m_lastView = value; }
        get { return m_lastView; }
    }

    /// <summary>
    /// Clears the system and friend lists but leaves DeleteMailList as it is. Mails in any other
    /// category are dropped, and so are friend mails that are neither Demand nor Gift.
    /// </summary>
    public void Init(List<MailboxMemberData> _mailList)
    {
        m_systemMailList.Clear();
        m_friendMailList.Clear();
        m_friendMailCount = 0;

        List<MailboxMemberData> _friendDemandList = new List<MailboxMemberData>();
        List<MailboxMemberData> _friendGiftList = new List<MailboxMemberData>();

        for (int i = 0; i < _mailList.Count; i++)
        {
            switch (_mailList[i].Category)
            {
                case Olympic.Common.eMailTab.System:
                    m_systemMailList.Add(_mailList[i]);
                    break;
                case Olympic.Common.eMailTab.Friend:
                    if (_mailList[i].Type == Olympic.Common.eMailType.Demand)
                        _friendDemandList.Add(_mailList[i]);
                    else if (_mailList[i].Type == Olympic.Common.eMailType.Gift)
                        _friendGiftList.Add(_mailList[i]);
                    break;
            }
        }

        // Demands are bundled first, so every demand bundle comes before any gift bundle and no
        // bundle mixes the two types.
        AddFriendMailList(_friendDemandList);
        AddFriendMailList(_friendGiftList);
    }

    /// <summary>
    /// Appends to DeleteMailList rather than replacing it. A friend bundle is matched by its first
    /// mail number, and all of its non-null mails are recorded. A number that matches nothing
    /// records nothing but still sets the tab.
    /// </summary>
    public void RegisterDeleteMail(Olympic.Common.eMailTab _mailBox, long _mailNo)
    {
        m_deleteMailbox = _mailBox;
        switch (m_deleteMailbox)
        {
            case Olympic.Common.eMailTab.System:
                for (int i = 0; i < m_systemMailList.Count; i++)
                {
                    if (m_systemMailList[i].MailNo == _mailNo)
                    {
                        m_deleteMailList.Add(m_systemMailList[i]);
                        break;
                    }
                }
                break;
            case Olympic.Common.eMailTab.Friend:
                for (int i = 0; i < m_friendMailList.Count; i++)
                {
                    if (m_friendMailList[i][0].MailNo == _mailNo)
                    {
                        for (int j = 0; j < m_friendMailList[i].Length; j++)
                        {
                            if (m_friendMailList[i][j] != null)
                                m_deleteMailList.Add(m_friendMailList[i][j]);
                        }
                        break;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Uses only the first recorded mail number and removes either the system mail with that number
    /// or the friend bundle that starts with it. The record stays until DeleteClear runs.
    /// </summary>
    public void Delete()
    {
        if (m_deleteMailList.Count == 0)
            return;

        long _deleteMailNo = m_deleteMailList[0].MailNo;
        switch (m_deleteMailbox)
        {
            case Olympic.Common.eMailTab.System:
                for (int i = 0; i < m_systemMailList.Count; i++)
                {
                    if (m_systemMailList[i].MailNo == _deleteMailNo)
                        m_systemMailList.Remove(m_systemMailList[i]);
                }
                break;
            case Olympic.Common.eMailTab.Friend:
                for (int i = 0; i < m_friendMailList.Count; i++)
                {
                    if (m_friendMailList[i][0].MailNo == _deleteMailNo)
                        m_friendMailList.Remove(m_friendMailList[i]);
                }
                break;
        }
    }

    public void DeleteClear()
    {
        m_deleteMailList.Clear();
    }

    /// <summary>
    /// Chunks by position: i % 5 picks the slot, and a new array starts at slot 0. An array is
    /// added when its fifth slot fills or the input ends. With seven mails, the second array holds
    /// mails 5 and 6 and then three nulls. An empty list adds nothing.
    /// </summary>
    private void AddFriendMailList(List<MailboxMemberData> _mailList)
    {
        MailboxMemberData[] _mails = null;
        int _remain;
        for (int i = 0; i < _mailList.Count; i++)
        {
            _remain = i % MAIL_MAX_BUNDLE_COUNT;
            if (_mails == null || _remain == 0)
                _mails = new MailboxMemberData[MAIL_MAX_BUNDLE_COUNT];

            _mails[_remain] = _mailList[i];

            if (_remain + 1 == MAIL_MAX_BUNDLE_COUNT || (i + 1) == _mailList.Count)
                m_friendMailList.Add(_mails);
        }
    }
}
