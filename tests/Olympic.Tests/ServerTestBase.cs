// The set-up the login, menu, shop and sports tests share: a fresh engine and data folder, the scenes and
// prefabs the Host registers, the game server stand-in on a free loopback port with the web client pointed
// at it (as Splash does), the player's commands as the Host takes them, and the frame loop driven while the
// code waits for the server.

using System;
using System.IO;
using System.Threading;
using GarmeLia.Common;
using Olympic.Host;
using Olympic.Server;
using UnityEngine;
using Xunit;

public abstract class ServerTestBase : IDisposable
{
    protected readonly GameServer m_server;
    private readonly string m_dataFolder;
    private readonly StringWriter m_output = new StringWriter();
    private readonly Commands m_player;

    protected ServerTestBase()
    {
        EngineLoop.Reset();
        m_dataFolder = Path.Combine(Path.Combine(Path.GetTempPath(), "OlympicTests"), Guid.NewGuid().ToString("N"));
        // The device's data folder; beside it, what the machine's other devices share (their
        // Facebook users).
        EngineLoop.DataFolder = Path.Combine(m_dataFolder, "Device");
        NetworkTimeout.IsRequest = false;
        SceneRoots.Register();
        Prefabs.Register();
        LocalPushStandIn.Register();
        m_player = new Commands(m_output);

        m_server = new GameServer(GameServer.GetFreePort());
        m_server.Start();
        PointClientAt(m_server.Url);
    }

    public virtual void Dispose()
    {
        m_server.Stop();
        EngineLoop.Reset();
        if (Directory.Exists(m_dataFolder))
        {
            Directory.Delete(m_dataFolder, true);
        }
    }

    /// <summary>
    /// What Splash does at start: a new web client (a new session) on the server's URL.
    /// </summary>
    protected static void PointClientAt(string url)
    {
        WebClientManager.ReassignInstance();
        WebClientManager.Instance.GameServeURL = url;
        WebClientManager.Instance.SetUrl(WebClientManager.Instance.GameServeURL + "/HandlingMsg.aspx");
    }

    /// <summary>
    /// The player's commands, as the Host takes them from standard input (tap, type, drag, back, wait,
    /// screen): each runs, then the frames go on while it is not done.
    /// </summary>
    protected void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            m_player.Execute(line);
            while (m_player.IsBusy)
            {
                m_player.BeforeFrame(1f / 60f);
                EngineLoop.Frame(1f / 60f);
                Thread.Sleep(1);
            }
            EngineLoop.Frame(1f / 60f);
        }
    }

    /// <summary>What the screen command prints now.</summary>
    protected static string Screen()
    {
        return Commands.Screen();
    }

    /// <summary>What the commands printed (their complaints: nothing to tap, ...).</summary>
    protected string Output
    {
        get { return m_output.ToString(); }
    }

    /// <summary>The open popup of that type, if one is open.</summary>
    protected static T Open<T>() where T : UIPopupPanel
    {
        foreach (UIPopupPanel panel in Commands.OpenPopups())
        {
            if (panel is T)
            {
                return (T)panel;
            }
        }
        return null;
    }

    /// <summary>
    /// Runs frames until the condition holds, for at most the given time; the server answers in real
    /// time, so the frames are paced.
    /// </summary>
    protected static bool RunUntil(Func<bool> condition, int milliseconds = 15000)
    {
        DateTime end = DateTime.UtcNow.AddMilliseconds(milliseconds);
        while (DateTime.UtcNow < end)
        {
            if (EngineLoop.RunUntil(condition, 10))
            {
                return true;
            }
            Thread.Sleep(5);
        }
        return condition();
    }

    /// <summary>
    /// As a screen does: sets PacketManager's one-shot ResponseCallback, sends, and waits for the reply.
    /// </summary>
    protected static T Request<T>(Action send, Action<BaseNotify> onReply = null) where T : BaseNotify
    {
        BaseNotify reply = null;
        PacketManager.Instance.ResponseCallback = notify =>
        {
            reply = notify;
            if (null != onReply)
            {
                onReply(notify);
            }
        };
        send();
        Assert.True(RunUntil(() => null != reply), "no reply reached the ResponseCallback");
        Assert.IsAssignableFrom<T>(reply);
        return (T)reply;
    }

    protected static BaseNotify Request(Action send)
    {
        return Request<BaseNotify>(send);
    }

    /// <summary>
    /// The guest login; returns the player's account on the server.
    /// </summary>
    protected GameAccount LoginGuest()
    {
        bool done = false;
        LoginManager.Instance.LoginGuest(() => done = true);
        Assert.True(RunUntil(() => done));
        return ServerAccount();
    }

    /// <summary>
    /// The Facebook login; returns the player's account on the server.
    /// </summary>
    protected GameAccount LoginFacebook()
    {
        // A publisher session left by another login is closed first, as the SNS button follows a logout.
        SelleDorClientManager.Instance.RequestLogoutSNS();
        EngineLoop.Run(100);
        FacebookManager.Instance.CallFBInit();
        bool done = false;
        LoginManager.Instance.LoginFacebook(() => done = true);
        Assert.True(RunUntil(() => done));
        return ServerAccount();
    }

    protected GameAccount ServerAccount()
    {
        return m_server.Commands.FindAccount(AccountManager.Instance.AccessToken);
    }
}
