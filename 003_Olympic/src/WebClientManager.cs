/*
 * Wraps the shared web client for the game: a lazily created singleton wired at construction to
 * the game's request and notify handlers, with typed accessors for both. Requests go out through
 * Command, and incoming notifications reach callbacks attached on EventDelegate. The overridden
 * hooks route exceptions, timeouts and protocol traffic to PushLog, and a timeout also records the
 * affected request on NetworkTimeout.
 */
using Olympic.Common;
using GarmeLia.Client;
using GarmeLia.Common;
using System;
using System.Net;
using System.Runtime.CompilerServices;

public class WebClientManager : BaseWebClient
{
    /// <summary>
    /// CheckOnline reads this at call time, so changing it redirects later heartbeat checks.
    /// </summary>
    public string GameServeURL = "http://game.example:38300";
    public const string ReviewServerURL = "http://review.example:80";

    private static WebClientManager m_instance;

    public WebClientManager()
        : base(new Olympic_GameServer_RequestHandler(), new Olympic_GameServer_NotifyHandler())
    {
        base.TimeOutInterval = 30000;
    }

    /// <summary>
    /// Created on first access. Later reads return the same object until ReassignInstance replaces
    /// it.
    /// </summary>
    public static WebClientManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new WebClientManager();
            }
            return m_instance;
        }
    }

    public Olympic_GameServer_RequestHandler Command
    {
        get
        {
            // Cast back to the concrete type the constructor handed to the base class.
            return (Olympic_GameServer_RequestHandler)requestHandler;
        }
    }

    public Olympic_GameServer_NotifyHandler EventDelegate
    {
        get
        {
            return (Olympic_GameServer_NotifyHandler)notifyHandler;
        }
    }

    public void CheckOnline(Action onCallback)
    {
        WWWManager.Instance.LoadWWWAsync(GameServeURL + "/Heartbeat.aspx", true, delegate(WWWManager.WWWObject wwwObject)
        {
            if (WWWManager.IsSuccessWWWObject(wwwObject) == false)
            {
                // This only ever sets offline mode. A later successful heartbeat does not clear it
                // here.
                AccountManager.Instance.IsOfflineMode = true;
            }

            if (onCallback != null)
            {
                onCallback();
                // Cleared after the first call, so this closure never runs the callback twice.
                onCallback = null;
            }
        });
    }

    public static void ReassignInstance()
    {
        // References taken earlier from Instance keep pointing at the old object. Callbacks
        // attached to the old EventDelegate are not carried over to the new notify handler.
        m_instance = new WebClientManager();
    }

    protected override void OnException(Exception ex)
    {
        PushLog(string.Format("WebClient -- Exception !!! {0} : {1}", ex.Message, ex.StackTrace));
    }

    protected override void OnNotFoundCommand(string command)
    {
        PushLog("WebClient -- OnNotFoundCommand : " + command);
    }

    protected override void OnProtocolLog(string format, params object[] args)
    {
        string str = string.Format(format, args);
        PushLog("WebClient -- OnProtocolLog : " + str);
    }

    protected override void OnRequestTimeOut(Exception ex, RequestInfo requestInfo)
    {
        WebException exception = ex as WebException;

        PushLog("WebClient -- OnRequestTimeOut : " + requestInfo.CommandName + " Status : " + exception.Status + " Msg : " + exception.Message);

        // Flags the timeout and stores which request timed out, for code that reads
        // NetworkTimeout.
        NetworkTimeout.IsRequest = true;
        NetworkTimeout.RequestInfo = requestInfo;
    }

    protected override void OnBeforeRequest(string commandName, string jsonData)
    {
        PushLog(string.Format("WebClient -- OnBeforeRequest == {0} : {1}", commandName, jsonData));
    }

    protected override void OnBeforeRespone(string commandName, string jsonData)
    {
        PushLog(string.Format("WebClient -- OnBeforeRespone == {0} : {1}", commandName, jsonData));
    }

    void OnHttpError(string errorMessage)
    {
        PushLog("WebClient -- OnHttpError : " + errorMessage);
    }

    public void SaveLog()
    {
    }

    private void PushLog(string strlog)
    {
    }
}
