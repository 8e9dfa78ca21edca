// Stand-in for the SelleDor SDK's native side, the Java class com.selledor.unity3d.PPFacade (not the real
// SDK): PPPlugController calls it through AndroidJavaObject, and it answers the way the Java side does,
// with UnitySendMessage("SelleDor", "OnEvent", "<callback key>|<method>|<json>") in a later frame.
// Only the calls the game makes are answered:
// - guest, SNS, auto and member-choice login issue a member id and an access token (generated here and
//   kept, as the SDK keeps its session on the device, in a file under Application.persistentDataPath, so
//   the next launch's auto login goes on with the same member and token); the member the device's
//   Facebook account belongs to is the publisher's record, kept beside the game's data (in
//   EngineLoop.DataFolder), so it outlives a reinstall of the game; logout ends the session;
// - an SNS login by a guest while the SNS account already belongs to another member fails with result code
//   109 and both member ids (the account conflict); member choice then logs in the chosen one;
// - the publisher-policy check passes (the first time, the player agrees to the advertising pushes too);
//   the promotion banner shows nothing and reports its view closed; the customer centre is written to
//   the log;
// - a purchase answers unpaid (the user-cancel code) unless a test's own call set NextPurchasePaid;
//   FinishPurchase closes a paid purchase;
// - the advertising consent reads back what the policy screen or SetAdvertisePolicy stored.
// Other calls return the type's default, as an unanswered bridge call does.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SelleDor.Unity
{
    public static class PPFacadeStandIn
    {
        public const string JavaClassName = "com.selledor.unity3d.PPFacade";

        // The receiver of UnitySendMessage: PPPlugController lives on the object of this name.
        private const string ReceiverObject = "SelleDor";
        private const string ReceiverMethod = "OnEvent";
        private const string MainEventKey = "main";
        private const string RegPathFacebook = "FB";
        private const int AccountConflictResultCode = 109;

        /// <summary>
        /// Set only by a test's own call: the next purchase answers paid, then the switch falls back to
        /// unpaid.
        /// </summary>
        public static bool NextPurchasePaid = false;

        private class Member
        {
            public int id;
            public string regPath;
            public string accessToken;
        }

        private static readonly System.Random m_random = new System.Random();
        private static Member m_guestMember = null;
        private static Member m_snsMember = null;
        private static Member m_current = null;
        private static bool m_adTermAgreed = false;
        private static bool m_adNightTermAgreed = false;
        private static bool m_adTermAnswered = false;
        private static readonly List<string> m_unfinishedPurchases = new List<string>();
        private static string m_loadedFrom = null;

        /// <summary>
        /// Puts the stand-in behind the Java class name. Called from PPEventHandler's static constructor;
        /// calling it again only registers the same handler again.
        /// </summary>
        public static void Register()
        {
            EngineLoop.RegisterJavaClass(JavaClassName, OnCall);
        }

        private static object OnCall(string method, object[] args)
        {
            Load();
            object result = Answer(method, args);
            Save();
            return result;
        }

        private static object Answer(string method, object[] args)
        {
            switch (method)
            {
                case "isAvailableGuestLogin":
                    return true;

                case "loginByGuest":
                    if (null == m_guestMember)
                    {
                        m_guestMember = NewMember(string.Empty);
                    }
                    Login(Arg(args, 0), m_guestMember, true);
                    return null;

                case "loginBySNS":
                    if (null != m_current && m_current == m_guestMember && null != m_snsMember)
                    {
                        // The SNS account is another member's: the guest is not linked, the game chooses.
                        LoginConflict(Arg(args, 0), m_guestMember, m_snsMember);
                        return null;
                    }
                    if (null == m_snsMember)
                    {
                        if (null != m_current && m_current == m_guestMember)
                        {
                            // A guest who signs in with SNS keeps the guest's member id, now linked to the SNS account.
                            m_snsMember = m_guestMember;
                            m_guestMember = null;
                        }
                        else
                        {
                            m_snsMember = NewMember(string.Empty);
                        }
                        m_snsMember.regPath = ("facebook" == Arg(args, 1)) ? RegPathFacebook : Arg(args, 1);
                    }
                    Login(Arg(args, 0), m_snsMember, true);
                    return null;

                case "autologinWithSNS":
                    Member member = m_current ?? m_snsMember ?? m_guestMember;
                    if (null == member)
                    {
                        member = NewMember(RegPathFacebook);
                        m_snsMember = member;
                    }
                    Login(Arg(args, 0), member, null == member.accessToken);
                    return null;

                case "loginByMemberChoice":
                    Member chosen = ChosenMember(Convert.ToInt64(args[1]));
                    if (chosen == m_guestMember && null != m_snsMember)
                    {
                        // The guest chosen in a conflict takes over the SNS link.
                        chosen.regPath = m_snsMember.regPath;
                        m_snsMember = chosen;
                        m_guestMember = null;
                    }
                    Login(Arg(args, 0), chosen, true);
                    return null;

                case "logoutWithSNS":
                    m_current = null;
                    Send(Arg(args, 0), "onLogout", Response((int)Constants.ResponseCode.SUCCESS, null));
                    return null;

                case "checkPublisherPolicy":
                    // The policy screen, the first time: the player agrees to the terms and to the
                    // advertising pushes, by day and by night.
                    if (!m_adTermAnswered)
                    {
                        m_adTermAgreed = m_adNightTermAgreed = m_adTermAnswered = true;
                    }
                    Send(Arg(args, 0), "onCheckPublisherPolicy", Response((int)Constants.ResponseCode.SUCCESS, true));
                    return null;

                case "openPromotionBanner":
                    // No banner is shown; the view reports itself closed at once.
                    Dictionary<string, object> view = new Dictionary<string, object>();
                    view.Add("view_kind", (int)Constants.ViewKind.PROMOTION_BANNER);
                    Send(MainEventKey, "onViewClose", Response((int)Constants.ResponseCode.SUCCESS, view));
                    return true;

                case "openCustomerCenter":
                    // The publisher's support view, shown here as a line in the log.
                    Debug.Log("[SelleDor] customer centre opened");
                    return true;

                case "purchase":
                    Purchase(Arg(args, 0));
                    return true;

                case "finishPurchase":
                    m_unfinishedPurchases.Remove(Arg(args, 0));
                    return null;

                case "setAdvertisePolicy":
                    m_adTermAgreed = Convert.ToBoolean(args[0]);
                    m_adNightTermAgreed = Convert.ToBoolean(args[1]);
                    m_adTermAnswered = true;
                    return null;

                case "isAdvertiseTerm":
                    return m_adTermAgreed;

                case "isAdvertiseNightTerm":
                    return m_adNightTermAgreed;

                default:
                    // initialize, setProperties, openTermsAndPolicy and the rest have nothing to answer.
                    return null;
            }
        }

        // The session the SDK keeps on the device: a line for the guest (id, reg path, token), one for the
        // one logged in, then the consent flags (day, night, answered) and the unfinished purchases. The
        // SNS member is the publisher's record of the device's Facebook account.
        private static string SessionFile
        {
            get { return System.IO.Path.Combine(Application.persistentDataPath, "SelleDorSession.txt"); }
        }

        private static string SnsMemberFile
        {
            get { return System.IO.Path.Combine(EngineLoop.DataFolder, "PublisherSnsMember.txt"); }
        }

        private static void Load()
        {
            string file = SessionFile;
            if (file == m_loadedFrom)
            {
                return;
            }
            m_loadedFrom = file;
            m_guestMember = m_snsMember = m_current = null;
            m_adTermAgreed = m_adNightTermAgreed = m_adTermAnswered = false;
            m_unfinishedPurchases.Clear();
            if (System.IO.File.Exists(SnsMemberFile))
            {
                m_snsMember = ReadMember(System.IO.File.ReadAllText(SnsMemberFile).Trim());
            }
            if (!System.IO.File.Exists(file))
            {
                return;
            }
            string[] lines = System.IO.File.ReadAllLines(file);
            m_guestMember = ReadMember(lines[0]);
            m_current = "guest" == lines[1] ? m_guestMember : ("sns" == lines[1] ? m_snsMember : null);
            m_adTermAgreed = "True" == lines[2];
            m_adNightTermAgreed = "True" == lines[3];
            m_adTermAnswered = "True" == lines[4];
            for (int i = 5; i < lines.Length; i++)
            {
                m_unfinishedPurchases.Add(lines[i]);
            }
        }

        private static void Save()
        {
            List<string> lines = new List<string>();
            lines.Add(WriteMember(m_guestMember));
            lines.Add(null == m_current ? string.Empty : (m_current == m_guestMember ? "guest" : (m_current == m_snsMember ? "sns" : string.Empty)));
            lines.Add(m_adTermAgreed.ToString());
            lines.Add(m_adNightTermAgreed.ToString());
            lines.Add(m_adTermAnswered.ToString());
            lines.AddRange(m_unfinishedPurchases);
            System.IO.File.WriteAllLines(SessionFile, lines.ToArray());
            System.IO.File.WriteAllText(SnsMemberFile, WriteMember(m_snsMember));
        }

        private static Member ReadMember(string line)
        {
            string[] parts = line.Split('|');
            if (parts.Length < 3)
            {
                return null;
            }
            Member member = new Member();
            member.id = int.Parse(parts[0]);
            member.regPath = parts[1];
            member.accessToken = string.IsNullOrEmpty(parts[2]) ? null : parts[2];
            return member;
        }

        private static string WriteMember(Member member)
        {
            return null == member ? string.Empty : member.id + "|" + member.regPath + "|" + member.accessToken;
        }

        private static Member NewMember(string regPath)
        {
            Member member = new Member();
            member.id = m_random.Next(1, int.MaxValue);
            member.regPath = regPath;
            return member;
        }

        private static Member ChosenMember(long memberId)
        {
            if (null != m_guestMember && m_guestMember.id == memberId)
            {
                return m_guestMember;
            }
            if (null != m_snsMember && m_snsMember.id == memberId)
            {
                return m_snsMember;
            }

            Member member = NewMember(string.Empty);
            member.id = (int)memberId;
            return member;
        }

        private static void Login(string callbackKey, Member member, bool issueToken)
        {
            if (issueToken)
            {
                // The game server asks the publisher whose token it is: here the token starts with the
                // member id.
                member.accessToken = member.id + "-" + Guid.NewGuid().ToString("N");
            }
            m_current = member;

            Dictionary<string, object> memberInfo = new Dictionary<string, object>();
            memberInfo.Add("member_id", member.id);
            memberInfo.Add("reg_path", member.regPath);

            Dictionary<string, object> value = new Dictionary<string, object>();
            value.Add("member", memberInfo);
            value.Add("access_token", member.accessToken);

            Send(callbackKey, "onLogin", Response((int)Constants.ResponseCode.SUCCESS, value));
        }

        // The SNS login failure of an account conflict: the game reads result_code and the error params.
        private static void LoginConflict(string callbackKey, Member guest, Member sns)
        {
            Dictionary<string, object> errorParams = new Dictionary<string, object>();
            errorParams.Add("anonymous_member_id", guest.id);
            errorParams.Add("sns_member_id", sns.id);

            Dictionary<string, object> value = new Dictionary<string, object>();
            value.Add("result_code", AccountConflictResultCode);
            value.Add("error_params", errorParams);

            Send(callbackKey, "onLoginFail", Response((int)Constants.ResponseCode.LOGIC_FAIL, value));
        }

        private static void Purchase(string storeProductId)
        {
            bool paid = NextPurchasePaid;
            NextPurchasePaid = false;

            if (!paid)
            {
                Send(MainEventKey, "onPurchaseFail", Response((int)Constants.ResponseCode.USER_CANCEL, null));
                return;
            }

            string transactionId = Guid.NewGuid().ToString("N");
            m_unfinishedPurchases.Add(transactionId);

            Dictionary<string, object> value = new Dictionary<string, object>();
            value.Add("store_product_id", storeProductId);
            value.Add("developer_payload", Guid.NewGuid().ToString("N"));
            value.Add("purchase_token", Guid.NewGuid().ToString("N"));
            value.Add("transaction_id", transactionId);
            value.Add("pay_id", Guid.NewGuid().ToString("N"));

            Send(MainEventKey, "onPurchase", Response((int)Constants.ResponseCode.SUCCESS, value));
        }

        private static string Response(int responseCode, object value)
        {
            Dictionary<string, object> response = new Dictionary<string, object>();
            response.Add("response_code", responseCode);
            if (null != value)
            {
                response.Add("value", value);
            }
            return MiniJSON.Json.Serialize(response);
        }

        // UnitySendMessage: delivered in a later frame to whatever object then carries the receiver's name.
        private static void Send(string callbackKey, string method, string json)
        {
            string message = callbackKey + "|" + method + "|" + json;
            NativeCallbackPump.Post(() =>
            {
                GameObject receiver = GameObject.Find(ReceiverObject);
                if (null != receiver)
                {
                    receiver.SendMessage(ReceiverMethod, message);
                }
            });
        }

        private static string Arg(object[] args, int index)
        {
            return (null != args && index < args.Length && null != args[index]) ? args[index].ToString() : string.Empty;
        }
    }
}
