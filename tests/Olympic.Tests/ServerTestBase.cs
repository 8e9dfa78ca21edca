// The set-up the login, menu, shop and sports tests share: a fresh engine and data folder, the scenes and
// prefabs the Host registers, the game server stand-in on a free loopback port with the web client pointed
// at it (as Splash does), the player's commands as the Host takes them (a tap waits until the screen shows
// what it names), what the open popups show, the program's log, and the frame loop driven while the code
// waits for the server.

using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using GarmeLia.Common;
using Olympic.Host;
using Olympic.Server;
using UnityEngine;
using Xunit;

public abstract class ServerTestBase : IDisposable
{
    protected GameServer m_server;
    private readonly string m_dataFolder;
    private readonly StringWriter m_output = new StringWriter();
    private readonly Commands m_player;
    private readonly StringWriter m_log = new StringWriter();
    private readonly TextWriter m_console = Console.Out;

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
        // A new run's mailbox opens on the system tab (a plain singleton that outlives EngineLoop.Reset).
        MailBoxManager.Instance.LastView = Olympic.Common.eMailTab.System;
        // The game clock's pause bookkeeping is static too, and counts on the engine's clock, which
        // EngineLoop.Reset starts again from zero: a new run has paused nothing yet.
        typeof(TimeHelper).GetField("m_isPause", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        typeof(TimeHelper).GetField("m_pausedTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
        TimeHelper.Reset();
        m_player = new Commands(m_output);
        Console.SetOut(m_log);

        m_server = new GameServer(GameServer.GetFreePort());
        m_server.Start();
        PointClientAt(m_server.Url);
    }

    public virtual void Dispose()
    {
        Console.SetOut(m_console);
        m_server.Stop();
        EngineLoop.Reset();
        if (Directory.Exists(m_dataFolder))
        {
            Directory.Delete(m_dataFolder, true);
        }
    }

    /// <summary>
    /// The game server restarted on its port: its sessions and accounts are gone.
    /// </summary>
    protected void RestartServer()
    {
        m_server.Stop();
        m_server = new GameServer(m_server.Port);
        m_server.Start();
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

    /// <summary>
    /// Taps NAME as soon as the screen shows it and takes touches, the frames going on meanwhile.
    /// </summary>
    protected void Tap(string name)
    {
        StringBuilder output = m_output.GetStringBuilder();
        int length = output.Length;
        bool tapped = RunUntil(() =>
        {
            output.Length = length;
            m_player.Execute("tap " + name);
            return output.Length == length;
        });
        Assert.True(tapped, output.ToString(length, output.Length - length) + Screen());
        EngineLoop.Frame(1f / 60f);
    }

    /// <summary>
    /// The title scene, as Splash loads it once it has pointed the web client at the server, run until
    /// its steps show the login buttons. From Splash itself (for what its scene holds), the client is
    /// pointed at the server again as the title loads, before the title's steps start.
    /// </summary>
    protected void StartAtTitle(bool fromSplash = false)
    {
        if (fromSplash)
        {
            Application.LoadLevel("Splash");
            Assert.True(RunUntil(() => "Title" == Application.loadedLevelName));
            PointClientAt(m_server.Url);
        }
        else
        {
            Application.LoadLevel("Title");
        }
        Assert.True(RunUntil(() => null != Open<UIPopupPanelTitle>() && Open<UIPopupPanelTitle>().BtnGuest.activeInHierarchy), Screen());
    }

    /// <summary>
    /// The back key, pressed again half a second later while the condition does not hold (a screen
    /// takes the key only while it is on top, not behind a loading popup).
    /// </summary>
    protected void Back(Func<bool> until)
    {
        Assert.True(RunUntil(() =>
        {
            Do("back", "wait 0.5");
            return until();
        }), Screen());
    }

    /// <summary>
    /// The notice web view that opens on the home after a login, closed with the back key; then the
    /// sport-select home shows.
    /// </summary>
    protected void CloseNotice()
    {
        Opened<UIPopupPanelWebView>();
        Back(() => null == Open<UIPopupPanelWebView>() && null != Open<UIPopupPanelSelectSport>());
    }

    /// <summary>
    /// The program started again on this device: the engine anew and a new web client session; a
    /// reinstall first loses the game's own data (its preferences and persistent folder), while the
    /// publisher's and Facebook's records on the device stay.
    /// </summary>
    protected void Relaunch(bool reinstall = false)
    {
        EngineLoop.Reset();
        Prefabs.Register();
        if (reinstall)
        {
            PlayerPrefs.DeleteAll();
            Directory.Delete(Application.persistentDataPath, true);
        }
        PointClientAt(m_server.Url);
    }

    /// <summary>
    /// The program on another device of this machine (its own data folder beside this one's), or on
    /// this device again ("Device").
    /// </summary>
    protected void UseDevice(string name)
    {
        EngineLoop.DataFolder = Path.Combine(m_dataFolder, name);
        Relaunch();
    }

    /// <summary>
    /// A first launch from the title to the sport-select home as a guest: the profile confirmed as
    /// offered, the welcome closed, the notice web view closed with the back key.
    /// </summary>
    protected GameAccount GuestAtHome(bool fromSplash = false)
    {
        StartAtTitle(fromSplash);
        Tap("BtnGuest");
        Tap("btnConfirm");
        Tap("BtnOK");
        CloseNotice();
        return ServerAccount();
    }

    /// <summary>What the screen command prints now.</summary>
    protected static string Screen()
    {
        return Commands.Screen();
    }

    /// <summary>Runs frames until a popup of that type is open; returns it.</summary>
    protected static T Opened<T>() where T : UIPopupPanel
    {
        Assert.True(RunUntil(() => null != Open<T>()), typeof(T).Name + " is not open:\n" + Screen());
        return Open<T>();
    }

    /// <summary>
    /// The active object NAME (or path end, a/b) in the open popups, top first; null if none shows.
    /// </summary>
    protected static GameObject Shown(string name)
    {
        string[] path = name.Split('/');
        foreach (UIPopupPanel panel in Commands.OpenPopups())
        {
            foreach (Transform found in panel.GetComponentsInChildren<Transform>())
            {
                Transform t = found;
                int i = path.Length - 1;
                while (i >= 0 && t != null && t.name.Replace("(Clone)", string.Empty) == path[i])
                {
                    t = t.parent;
                    i--;
                }
                if (i < 0 && found.gameObject.activeInHierarchy)
                {
                    return found.gameObject;
                }
            }
        }
        return null;
    }

    /// <summary>The text of the label Shown(name); null if none shows.</summary>
    protected static string Label(string name)
    {
        GameObject shown = Shown(name);
        UILabel label = null != shown ? shown.GetComponent<UILabel>() : null;
        return null != label ? label.text : null;
    }

    /// <summary>What the program logged (the console) since the test began.</summary>
    protected string Log
    {
        get { return m_log.ToString(); }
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

    /// <summary>
    /// From the home, the options' Facebook button: the account becomes SNS and the menu starts again.
    /// </summary>
    protected GameAccount LinkFacebook()
    {
        Tap("BtnOption");
        Tap("btnFacebookLogin");
        Assert.True(RunUntil(() => null == Open<UIPopupPanelOption>() && null != Open<UIPopupPanelSelectSport>()), Screen());
        return ServerAccount();
    }

    protected GameAccount ServerAccount()
    {
        return m_server.Commands.FindAccount(AccountManager.Instance.AccessToken);
    }
}
