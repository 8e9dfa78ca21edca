/*
 * Tracks per-friend cooldowns for stamina sends, invites, gifts, challenges and revenges, each
 * stored as a UTC end time in seconds. It also tracks a 24-hour window that caps invites at 30,
 * all in a lazily created singleton. Each send method stamps now plus that kind's delay, then
 * saves the whole state at once as JSON to a file named friend_ under the main storage path.
 * Getters return 0 when there is no cooldown and prune expired entries as they read. Loading skips
 * expired entries, so the stored times are normally in the future.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public class RequestFriendTime
{
    private const string json_staminalist = "staminalist";
    private const string json_invitelist = "invitelist";
    private const string json_sendgift = "sendgift";
    private const string json_challenge = "challenge";
    private const string json_revenge = "revenge";
    private const string json_uid = "uid";
    private const string json_time = "time";
    private const string json_firstinviteendtime = "firstinviteendtime";

    /// <summary>
    /// Delays are in seconds: 2,678,400 (31 days) between invites to one friend, 86,400 for gifts
    /// and challenges, 7,200 for revenges, and 86,400 for the invite window. Stamina uses an inline
    /// 10,800 (3 hours).
    /// </summary>
    private const int send_invite_delay_time = 60 * 60 * 24 * 31;
    private const int send_sendgift_delay_time = 60 * 60 * 24;
    private const int accept_challenge_delay_time = 60 * 60 * 24;
    private const int accept_revenge_delay_time = 60 * 60 * 2;
    private const int send_invite_first_delay_time = 60 * 60 * 24;
    private const int max_day_invite_count = 30;
    
    //key : uid of uuid  
    private Dictionary<long, Int32 > m_dictNextStaminaSendUtcTime = new Dictionary<long, Int32 >();
    /// <summary>
    /// Each table maps a uid to the UTC second when its cooldown ends. An entry whose time is
    /// before now counts as no cooldown.
    /// </summary>
    private Dictionary<long, Int32 > m_dictNextInviteUtcTime = new Dictionary<long, Int32 >();
    private Dictionary<long, Int32 > m_dictNextSendGiftTime = new Dictionary<long, Int32 >();
    private Dictionary<long, Int32 > m_dictAcceptChallengeUtcTime = new Dictionary<long, Int32 >();
    private Dictionary<long, Int32 > m_dictAcceptRevengeUtcTime = new Dictionary<long, Int32 >();

    /// <summary>
    /// End of the current invite window, or 0 when no window is open. A nonzero value marks a
    /// window that started 86,400 seconds earlier.
    /// </summary>
    private Int32 m_firstInviteEndUtcTime;

    private static RequestFriendTime m_instance;

    /// <summary>
    /// Load runs once here, so the tables reflect the file as of first access and then live in
    /// memory. Every change is written back by the send methods.
    /// </summary>
    private RequestFriendTime()
    {
        Load();
    }

    // RequestFriendTime 인스턴스 접근
    public static RequestFriendTime Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new RequestFriendTime();
            }
            return m_instance;
        }
    }

    public void StaminaSent(long uid)
    {
        // Sending again before the cooldown ends simply restarts it: at now 1,000 the next send is
        // set to 11,800.
        int nowUtcTime = Utility.CurrentUtcTime();

        int nextSendUtcTime = nowUtcTime + 60 * 60 * 3;
        if (m_dictNextStaminaSendUtcTime.ContainsKey(uid))
        {
            m_dictNextStaminaSendUtcTime[uid] = nextSendUtcTime;
        }
        else
        {
            m_dictNextStaminaSendUtcTime.Add(uid, nextSendUtcTime);
        }
        Save();
    }

    public void InviteSent(long uid)
    {
        int nowUtcTime = Utility.CurrentUtcTime();

        int nextSendUtcTime = nowUtcTime + send_invite_delay_time;
        if (m_dictNextInviteUtcTime.ContainsKey(uid))
        {
            m_dictNextInviteUtcTime[uid] = nextSendUtcTime;
        }
        else
        {
            m_dictNextInviteUtcTime.Add(uid, nextSendUtcTime);
        }

        // Opens a new window only after the previous one has ended. A first invite at T sets the
        // end to T+86,400, and invites until then leave it unchanged.
        if (m_firstInviteEndUtcTime < nowUtcTime)
        {
            m_firstInviteEndUtcTime = nowUtcTime + send_invite_first_delay_time;
        }

        Save();
    }

    /// <summary>
    /// Gift sends follow the stamina pattern with an 86,400-second delay. A gift sent at 5,000
    /// makes GetNextSendGiftTime return 91,400 until that time passes.
    /// </summary>
    public void SendGift(long uid)
    {
        int nowUtcTime = Utility.CurrentUtcTime();

        int nextSendUtcTime = nowUtcTime + send_sendgift_delay_time;
        if (m_dictNextSendGiftTime.ContainsKey(uid))
        {
            m_dictNextSendGiftTime[uid] = nextSendUtcTime;
        }
        else
        {
            m_dictNextSendGiftTime.Add(uid, nextSendUtcTime);
        }

        Save();
    }

    public void ChallengeSent(long uid)
    {
        // Same stamp-and-save pattern, with the 86,400-second challenge delay.
        int nextSendUtcTime = Utility.CurrentUtcTime() + accept_challenge_delay_time;
        if (m_dictAcceptChallengeUtcTime.ContainsKey(uid))
        {
            m_dictAcceptChallengeUtcTime[uid] = nextSendUtcTime;
        }
        else
        {
            m_dictAcceptChallengeUtcTime.Add(uid, nextSendUtcTime);
        }

        Save();
    }

    /// <summary>
    /// Revenge uses the shortest delay, 7,200 seconds, so a revenge at 1,000 blocks until 8,200.
    /// </summary>
    public void RevengeSent(long uid)
    {
        int nextSendUtcTime = Utility.CurrentUtcTime() + accept_revenge_delay_time;
        if (m_dictAcceptRevengeUtcTime.ContainsKey(uid))
        {
            m_dictAcceptRevengeUtcTime[uid] = nextSendUtcTime;
        }
        else
        {
            m_dictAcceptRevengeUtcTime.Add(uid, nextSendUtcTime);
        }

        Save();
    }

    public Int32 GetNextStaminaSendTime(long uid)
    {
        // Returns 0 for no entry, or for an entry that ended before now, and removes that stale
        // entry from memory only. A time equal to now is still returned.
        if (!m_dictNextStaminaSendUtcTime.ContainsKey(uid))
            return 0;

        if (m_dictNextStaminaSendUtcTime[uid] < Utility.CurrentUtcTime())
        {
            m_dictNextStaminaSendUtcTime.Remove(uid);
            return 0;
        }
        return m_dictNextStaminaSendUtcTime[uid];
    }

    /// <summary>
    /// Same lookup as GetNextStaminaSendTime, over the invite table. The three getters below repeat
    /// it for gifts, challenges and revenges.
    /// </summary>
    public Int32 GetNextInviteTime(long uid)
    {
        if (!m_dictNextInviteUtcTime.ContainsKey(uid))
            return 0;

        if (m_dictNextInviteUtcTime[uid] < Utility.CurrentUtcTime())
        {
            m_dictNextInviteUtcTime.Remove(uid);
            return 0;
        }
        return m_dictNextInviteUtcTime[uid];
    }

    public Int32 GetNextSendGiftTime(long uid)
    {
        if (!m_dictNextSendGiftTime.ContainsKey(uid))
            return 0;

        if (m_dictNextSendGiftTime[uid] < Utility.CurrentUtcTime())
        {
            m_dictNextSendGiftTime.Remove(uid);
            return 0;
        }
        return m_dictNextSendGiftTime[uid];
    }

    public Int32 GetAcceptChallengeTime(long uid)
    {
        if (!m_dictAcceptChallengeUtcTime.ContainsKey(uid))
            return 0;

        if (m_dictAcceptChallengeUtcTime[uid] < Utility.CurrentUtcTime())
        {
            m_dictAcceptChallengeUtcTime.Remove(uid);
            return 0;
        }
        return m_dictAcceptChallengeUtcTime[uid];
    }

    public Int32 GetAcceptRevengeTime(long uid)
    {
        if (!m_dictAcceptRevengeUtcTime.ContainsKey(uid))
            return 0;

        if (m_dictAcceptRevengeUtcTime[uid] < Utility.CurrentUtcTime())
        {
            m_dictAcceptRevengeUtcTime.Remove(uid);
            return 0;
        }
        return m_dictAcceptRevengeUtcTime[uid];
    }

    /// <summary>
    /// These five wrappers each prune one table through UpdateTime. Load calls all five, and
    /// MakeJson calls the first four.
    /// </summary>
    void UpdateStaminaTime()
    {
        UpdateTime(m_dictNextStaminaSendUtcTime);
    }

    void UpdateInviteTime()
    {
        UpdateTime(m_dictNextInviteUtcTime);
    }

    void UpdateSendGiftTime()
    {
        UpdateTime(m_dictNextSendGiftTime);
    }

    void UpdateChallengeTime()
    {
        UpdateTime(m_dictAcceptChallengeUtcTime);
    }

    void UpdateRevengeTime()
    {
        UpdateTime(m_dictAcceptRevengeUtcTime);
    }
    
    void UpdateTime(Dictionary<long, Int32 > dict)
    {
        int nowUtcTime = Utility.CurrentUtcTime();

        // Keys are collected first because removing from a Dictionary while enumerating it with
        // foreach throws InvalidOperationException. Only times strictly before now are removed.
        List<long> removeList = new List<long>();
        foreach (KeyValuePair<long, Int32 > pair in dict)
        {
            if (pair.Value < nowUtcTime)
            {
                removeList.Add(pair.Key);
            }
        }
        foreach (long key in removeList)
        {
            dict.Remove(key);
        }
    }

    private void Load()
    {
        // Clearing first keeps LoadJson's Add calls from colliding with keys already present.
        m_dictNextStaminaSendUtcTime.Clear();
        m_dictNextInviteUtcTime.Clear();
        m_dictNextSendGiftTime.Clear();
        m_dictAcceptChallengeUtcTime.Clear();
        m_dictAcceptRevengeUtcTime.Clear();

        string filePath = GetTimeFilePath();
        if (File.Exists(filePath) == true)
        {
            byte[] bytes = File.ReadAllBytes(filePath);
            string json = Utility.ToString(bytes);
            if (string.IsNullOrEmpty(json) == false)
            {
                LoadJson(json);
            }
        }

        UpdateStaminaTime();
        UpdateInviteTime();
        UpdateSendGiftTime();
        UpdateChallengeTime();
        UpdateRevengeTime();
    }

    private void LoadJson(string json)
    {
        // One timestamp is taken for the whole load, so every table is filtered against the same
        // instant.
        int nowUtcTime = Utility.CurrentUtcTime();
        Dictionary<string, object> data = MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
        if (null == data)
            data = new Dictionary<string, object>();

        if (data.ContainsKey(json_firstinviteendtime))
        {
            m_firstInviteEndUtcTime = System.Convert.ToInt32(data[json_firstinviteendtime]);
        }
        else
        {
            m_firstInviteEndUtcTime = 0;
        }

        // An ended window resets to 0, so GetTodayInviteCount sees no window after a restart past
        // its end.
        if (m_firstInviteEndUtcTime < nowUtcTime)
        {
            m_firstInviteEndUtcTime = 0;
        }
        
        if (data.ContainsKey(json_staminalist))
        {
            // Each element must be an object with uid and time, or the casts and lookups throw.
            // Entries ending at or before now are skipped. A uid repeated within one list makes
            // Add throw ArgumentException when both entries are still live.
            List<object> listDatas = (List<object>)data[json_staminalist];
            
            foreach (object item in listDatas)
            {
                Dictionary<string, object> member = (Dictionary<string, object>)item;
                long uid = Convert.ToInt64(member[json_uid]);
                int time = Convert.ToInt32(member[json_time]);
                if (time > nowUtcTime)
                {
                    m_dictNextStaminaSendUtcTime.Add(uid, time);
                }
            }
        }


        // The invite table feeds GetTodayInviteCount. Skipping ended entries here cannot shrink an
        // open window's count, because an ended invite was sent more than 31 days ago.
        if (data.ContainsKey(json_invitelist))
        {
            List<object> listDatas = (List<object>)data[json_invitelist];

            foreach (object item in listDatas)
            {
                Dictionary<string, object> member = (Dictionary<string, object>)item;
                long uid = Convert.ToInt64(member[json_uid]);
                int time = Convert.ToInt32(member[json_time]);
                if (time > nowUtcTime)
                {
                    m_dictNextInviteUtcTime.Add(uid, time);
                }
            }
        }

        if (data.ContainsKey(json_sendgift))
        {
            List<object> listDatas = (List<object>)data[json_sendgift];

            foreach (object item in listDatas)
            {
                Dictionary<string, object> member = (Dictionary<string, object>)item;
                long uid = Convert.ToInt64(member[json_uid]);
                int time = Convert.ToInt32(member[json_time]);
                if (time > nowUtcTime)
                {
                    m_dictNextSendGiftTime.Add(uid, time);
                }
            }
        }

        if (data.ContainsKey(json_challenge))
        {
            List<object> listDatas = (List<object>)data[json_challenge];

            foreach (object item in listDatas)
            {
                Dictionary<string, object> member = (Dictionary<string, object>)item;
                long uid = Convert.ToInt64(member[json_uid]);
                int time = Convert.ToInt32(member[json_time]);
                if (time > nowUtcTime)
                {
                    m_dictAcceptChallengeUtcTime.Add(uid, time);
                }
            }
        }

        if (data.ContainsKey(json_revenge))
        {
            List<object> listDatas = (List<object>)data[json_revenge];

            foreach (object item in listDatas)
            {
                Dictionary<string, object> member = (Dictionary<string, object>)item;
                long uid = Convert.ToInt64(member[json_uid]);
                int time = Convert.ToInt32(member[json_time]);
                if (time > nowUtcTime)
                {
                    m_dictAcceptRevengeUtcTime.Add(uid, time);
                }
            }
        }
    }

    /// <summary>
    /// Called by each send method right after its table changes. FileMode.Create truncates the old
    /// file, so every call rewrites the full state.
    /// </summary>
    private void Save()
    {
        string filePath = GetTimeFilePath();
        byte[] saveData = Utility.ToByteArray(MakeJson());
        FileStream fs = new FileStream(
            filePath,
            FileMode.Create );
        if (fs != null)
        {
            fs.Write(saveData, 0, saveData.Length);
            fs.Close();
        }
    }

    private string MakeJson()
    {
        // Drops expired stamina, invite, gift and challenge entries before they are written.
        UpdateStaminaTime();
        UpdateInviteTime();
        UpdateSendGiftTime();
        UpdateChallengeTime();

        Dictionary<string, object> dictionary = new Dictionary<string, object>();

        // Each table becomes a JSON array of {uid, time} objects, the shape LoadJson reads back.
        List<Dictionary<string, object>> staminalist = new List<Dictionary<string, object>>();
        foreach (KeyValuePair<long, Int32 > pair in m_dictNextStaminaSendUtcTime)
        {
            Dictionary<string, object> sendData = new Dictionary<string, object>();
            sendData.Add(json_uid, pair.Key);
            sendData.Add(json_time, pair.Value);

            staminalist.Add(sendData);
        }

        List<Dictionary<string, object>> invitelist = new List<Dictionary<string, object>>();
        foreach (KeyValuePair<long, Int32 > pair in m_dictNextInviteUtcTime)
        {
            Dictionary<string, object> sendData = new Dictionary<string, object>();
            sendData.Add(json_uid, pair.Key);
            sendData.Add(json_time, pair.Value);

            invitelist.Add(sendData);
        }

        List<Dictionary<string, object>> sendgift = new List<Dictionary<string, object>>();
        foreach (KeyValuePair<long, Int32 > pair in m_dictNextSendGiftTime)
        {
            Dictionary<string, object> sendData = new Dictionary<string, object>();
            sendData.Add(json_uid, pair.Key);
            sendData.Add(json_time, pair.Value);

            sendgift.Add(sendData);
        }
        
        List<Dictionary<string, object>> challenge = new List<Dictionary<string, object>>();
        foreach (KeyValuePair<long, Int32 > pair in m_dictAcceptChallengeUtcTime)
        {
            Dictionary<string, object> sendData = new Dictionary<string, object>();
            sendData.Add(json_uid, pair.Key);
            sendData.Add(json_time, pair.Value);

            challenge.Add(sendData);
        }

        List<Dictionary<string, object>> revenge = new List<Dictionary<string, object>>();
        foreach (KeyValuePair<long, Int32 > pair in m_dictAcceptRevengeUtcTime)
        {
            Dictionary<string, object> sendData = new Dictionary<string, object>();
            sendData.Add(json_uid, pair.Key);
            sendData.Add(json_time, pair.Value);

            revenge.Add(sendData);
        }

        // The window end is written as is, including 0 when no window is open.
        dictionary.Add(json_firstinviteendtime, m_firstInviteEndUtcTime);
        
        dictionary.Add(json_staminalist, staminalist);
        dictionary.Add(json_invitelist, invitelist);
        dictionary.Add(json_sendgift, sendgift);
        
        dictionary.Add(json_challenge, challenge);
        dictionary.Add(json_revenge, revenge);
        
        return MiniJSON.Json.Serialize(dictionary);
    }

    /// <summary>
    /// The file is named friend_ and sits in the same CommonDefine.GetMainStoragePath() folder as
    /// the option file.
    /// </summary>
    private string GetTimeFilePath()
    {
        string fileName = GetTimeFileName();
        return Path.Combine(CommonDefine.GetMainStoragePath(), fileName);
    }

    private string GetTimeFileName()
    {
        return "friend_";
    }

    /// <summary>
    /// Counts invites whose cooldown ends at or after the current window start plus the invite
    /// delay. For a window opened at T (ending T+86,400), an invite sent at T ends at T+2,678,400,
    /// so it counts, while invites sent before T do not. With the window ended or at 0, the count is 0.
    /// </summary>
    int GetTodayInviteCount()
    {
        int todayInviteCount = 0;
        // A window ending exactly now still counts as open.
        if (m_firstInviteEndUtcTime < Utility.CurrentUtcTime())
        {
            return todayInviteCount;
        }
        int windowInviteEndTime = m_firstInviteEndUtcTime - send_invite_first_delay_time + send_invite_delay_time;
        // Invites sent inside the window cannot have expired yet, because their 31-day cooldown
        // outlasts the 24-hour window. Counting the remaining entries therefore finds them all.
        foreach (Int32 inviteEndTime in m_dictNextInviteUtcTime.Values)
        {
            if (inviteEndTime >= windowInviteEndTime)
            {
                todayInviteCount++;
            }
        }

        return todayInviteCount;
    }

    public bool IsInvitePossible
    {
        get
        {
            // With 29 invites in the window this is true, and with 30 it is false. With no open
            // window the count is 0, so this is true.
            return TodayInviteCount < DayMaxInviteCount;
        }
    }

    public int TodayInviteCount
    {
        get
        {
            // Recounted on every read, since both the window and the invite table change with time
            // and with sends.
            return GetTodayInviteCount();
        }
    }

    public int DayMaxInviteCount
    {
        get
        {
            // Fixed at 30 by max_day_invite_count. IsInvitePossible compares against it.
            return max_day_invite_count;
        }
    }
}
