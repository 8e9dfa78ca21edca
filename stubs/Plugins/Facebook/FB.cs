// Stand-in for the Facebook Unity SDK (not the real SDK): FB, FBResult and the Facebook namespace's
// delegates and constants, written from their callers (FacebookManager, UIPopupPanelWorldRanking), called
// members only. Nothing leaves this machine: Init and Login succeed, Login issues a generated user id and
// access token, and the Graph calls are answered with small JSON built from this stand-in's own state
// (the logged-in user's id and name, empty picture URLs). The Facebook users who logged in through this
// stand-in beside the same data folders (another data folder is another device) are all friends, with the
// game installed; nobody is left to invite. Dialogs (AppRequest, Feed) answer as sent to the recipients
// given; a feed post is written to the log. Every callback arrives in a later frame, as the SDK's do.
using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook;

namespace Facebook
{
    public delegate void FacebookDelegate(FBResult result);
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);

    public enum HttpMethod
    {
        GET,
        POST,
    }

    public static class AppEventName
    {
        public const string ActivatedApp = "ActivatedApp";
        public const string Purchased = "Purchased";
    }
}

public class FBResult
{
    public FBResult(string text, string error = null)
    {
        Text = text;
        Error = error;
    }

    public string Text { get; private set; }
    public string Error { get; private set; }
}

public static class FB
{
    private static readonly System.Random m_random = new System.Random();

    public static bool IsInitialized { get; private set; }
    public static bool IsLoggedIn { get; private set; }
    public static string UserId { get; private set; } = string.Empty;
    public static string AccessToken { get; private set; } = string.Empty;

    // The stand-in user's names, built from the user id.
    private const string FirstName = "User";
    private static string UserName { get { return FirstName + " " + UserId; } }

    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
    {
        Answer(() =>
        {
            IsInitialized = true;
            if (null != onInitComplete)
            {
                onInitComplete();
            }
        });
    }

    /// <summary>
    /// The permission scope is granted as asked. The device keeps one Facebook user (the Facebook app's
    /// account, in a file beside the game's data, so it outlives a reinstall of the game); each login
    /// issues a new access token.
    /// </summary>
    public static void Login(string scope = "", FacebookDelegate callback = null)
    {
        Answer(() =>
        {
            string file = System.IO.Path.Combine(EngineLoop.DataFolder, "FacebookApp.txt");
            if (!System.IO.File.Exists(file))
            {
                System.IO.File.WriteAllText(file, (100000000000000L + m_random.Next(1, int.MaxValue)).ToString());
            }
            UserId = System.IO.File.ReadAllText(file).Trim();
            if (!Users().Contains(UserId))
            {
                System.IO.File.AppendAllText(WorldFile, UserId + System.Environment.NewLine);
            }
            AccessToken = Guid.NewGuid().ToString("N");
            IsLoggedIn = true;

            Dictionary<string, object> result = new Dictionary<string, object>();
            result.Add("is_logged_in", true);
            result.Add("user_id", UserId);
            result.Add("access_token", AccessToken);
            Reply(callback, result);
        });
    }

    public static void Logout()
    {
        IsLoggedIn = false;
        UserId = string.Empty;
        AccessToken = string.Empty;
    }

    public static void API(string query, HttpMethod method, FacebookDelegate callback = null)
    {
        Answer(() => Reply(callback, Graph(query, method)));
    }

    public static void API(string query, HttpMethod method, FacebookDelegate callback, WWWForm formData)
    {
        API(query, method, callback);
    }

    public static void AppRequest(string message, string[] to = null, List<object> filters = null, string[] excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
    {
        Answer(() =>
        {
            // With no recipients named, the friend picker has nobody to offer (the friend lists are empty).
            List<object> recipients = new List<object>();
            if (null != to)
            {
                recipients.AddRange(to);
            }

            Dictionary<string, object> result = new Dictionary<string, object>();
            result.Add("request", NewObjectId());
            result.Add("to", recipients);
            Reply(callback, result);
        });
    }

    public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null, FacebookDelegate callback = null)
    {
        Answer(() =>
        {
            Debug.Log("[FB] feed post: " + linkName + " / " + linkCaption + " / " + linkDescription);
            Dictionary<string, object> result = new Dictionary<string, object>();
            result.Add("id", UserId + "_" + NewObjectId());
            Reply(callback, result);
        });
    }

    public static void ActivateApp()
    {
    }

    public static class AppEvents
    {
        public static void LogEvent(string logEvent)
        {
            Debug.Log("[FB] app event " + logEvent);
        }
    }

    /// <summary>
    /// Graph API: the user node (me or the user id) with the fields asked for, the friend edges as empty
    /// lists; a POST gives the new object's id.
    /// </summary>
    private static Dictionary<string, object> Graph(string query, HttpMethod method)
    {
        Dictionary<string, object> node = new Dictionary<string, object>();
        if (HttpMethod.POST == method)
        {
            node.Add("id", NewObjectId());
            return node;
        }

        string path = query;
        string fields = string.Empty;
        int question = query.IndexOf('?');
        if (question >= 0)
        {
            path = query.Substring(0, question);
            fields = query.Substring(question + 1);
        }

        string[] segments = path.Trim('/').Split('/');
        int first = (segments.Length > 1 && segments[0].StartsWith("v")) ? 1 : 0;   // "v2.6/me/..." names an API version
        if (segments.Length > first + 1)
        {
            // me/friends: the other users; me/invitable_friends and the rest: nobody.
            node.Add("data", "friends" == segments[first + 1] ? Friends() : new List<object>());
            return node;
        }

        node.Add("id", UserId);
        node.Add("name", UserName);
        node.Add("first_name", FirstName);
        if (fields.Contains("picture"))
        {
            Dictionary<string, object> pictureData = new Dictionary<string, object>();
            pictureData.Add("is_silhouette", true);
            pictureData.Add("url", string.Empty);
            Dictionary<string, object> picture = new Dictionary<string, object>();
            picture.Add("data", pictureData);
            node.Add("picture", picture);
        }
        if (fields.Contains("friends"))
        {
            Dictionary<string, object> friends = new Dictionary<string, object>();
            friends.Add("data", fields.Contains("taggable_friends") ? new List<object>() : Friends());
            node.Add(fields.Contains("taggable_friends") ? "taggable_friends" : "friends", friends);
        }
        return node;
    }

    // The Facebook users of this machine's devices: a line each, beside the data folders.
    private static string WorldFile
    {
        get { return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(EngineLoop.DataFolder.TrimEnd('/', '\\')), "FacebookUsers.txt"); }
    }

    private static List<string> Users()
    {
        return System.IO.File.Exists(WorldFile) ? new List<string>(System.IO.File.ReadAllLines(WorldFile)) : new List<string>();
    }

    private static List<object> Friends()
    {
        List<object> friends = new List<object>();
        foreach (string id in Users())
        {
            if (id.Length == 0 || id == UserId)
            {
                continue;
            }
            Dictionary<string, object> pictureData = new Dictionary<string, object>();
            pictureData.Add("is_silhouette", true);
            pictureData.Add("url", string.Empty);
            Dictionary<string, object> picture = new Dictionary<string, object>();
            picture.Add("data", pictureData);
            Dictionary<string, object> friend = new Dictionary<string, object>();
            friend.Add("id", id);
            friend.Add("name", FirstName + " " + id);
            friend.Add("installed", true);
            friend.Add("picture", picture);
            friends.Add(friend);
        }
        return friends;
    }

    private static string NewObjectId()
    {
        return m_random.Next(1, int.MaxValue).ToString();
    }

    private static void Reply(FacebookDelegate callback, Dictionary<string, object> result)
    {
        if (null != callback)
        {
            callback(new FBResult(MiniJSON.Json.Serialize(result)));
        }
    }

    private static void Answer(Action answer)
    {
        NativeCallbackPump.Post(answer);
    }
}
