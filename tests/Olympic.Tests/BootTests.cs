/*
 * Drives the boot scenes frame by frame through EngineLoop and checks what can be observed: which
 * Splash logo shows, that Title loads with a new web client, what the title popup offers when no
 * server answers, what a first launch writes for account and language, and how CheckOnline sets
 * offline mode. Each test starts from FirstLaunch, which points EngineLoop at a brand-new temp
 * data folder and registers scenes and prefabs again. Dispose resets the loop and deletes that
 * folder.
 */
using System;
using System.IO;
using System.Reflection;
using Olympic.Host;
using Olympic.Server;
using UnityEngine;
using Xunit;

/// <summary>
/// The start: the boot from Splash on the frame loop with the scenes the Host registers, and the
/// online check the title runs before its steps.
/// </summary>
public class BootTests : IDisposable
{
    /// <summary>
    /// Set only by FirstLaunch; if a test never calls it, this stays null and Dispose skips the
    /// delete.
    /// </summary>
    private string m_dataFolder;

    // A first launch: a fresh data folder, so no PlayerPrefs and no account file yet.
    private void FirstLaunch()
    {
        EngineLoop.Reset();
        // The folder name holds a new GUID, so it never exists yet and no saved prefs or account
        // file can be found in it.
        m_dataFolder = Path.Combine(Path.GetTempPath(), "BootTests-" + Guid.NewGuid().ToString("N"));
        EngineLoop.DataFolder = m_dataFolder;
        SceneRoots.Register();
        Prefabs.Register();
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        EngineLoop.DataFolder = null;
        if (m_dataFolder != null && Directory.Exists(m_dataFolder))
        {
            Directory.Delete(m_dataFolder, true);
        }
    }

    private static bool TitleLoaded()
    {
        return Application.loadedLevelName == "Title" && UnityEngine.Object.FindObjectOfType<Title>() != null;
    }

    [Fact]
    public void SplashShowsBothLogosSetsTheServerUrlAndGoesToTitle()
    {
        FirstLaunch();
        // Kept so the test can show below that the boot replaces WebClientManager.Instance.
        WebClientManager before = WebClientManager.Instance;

        Application.LoadLevel("Splash");
        // After two frames Splash has started, and only the published logo is active.
        EngineLoop.Run(2);
        Splash splash = UnityEngine.Object.FindObjectOfType<Splash>();
        Assert.True(splash.published.activeSelf);
        Assert.False(splash.developed.activeSelf);

        // delayTime is turned into a frame count by multiplying by 60, plus 2 frames of margin;
        // with a delayTime of 1.5 this runs 92 frames, after which the developer logo has replaced
        // the published one.
        EngineLoop.Run((int)(splash.delayTime * 60f) + 2);
        Assert.False(splash.published.activeSelf);
        Assert.True(splash.developed.activeSelf);

        // RunUntil gives false if TitleLoaded is still false once the frame limit is reached, here
        // another delay plus 10 frames.
        Assert.True(EngineLoop.RunUntil(TitleLoaded, (int)(splash.delayTime * 60f) + 10));
        Assert.Equal(global::SceneManager.Scene.Title, global::SceneManager.Instance.CurrentScene);

        // A new web client, sending to the game server named in the code.
        WebClientManager client = WebClientManager.Instance;
        Assert.NotSame(before, client);
        // url is a non-public field of BaseWebClient, read by reflection; it must be the game
        // server address with /HandlingMsg.aspx appended.
        string url = (string)typeof(GarmeLia.Client.BaseWebClient)
            .GetField("url", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(client);
        Assert.Equal(client.GameServeURL + "/HandlingMsg.aspx", url);
    }

    [Fact]
    public void TitleLoadsTablesAndAccountAndChoosesTheLanguageFromTheCountryOnFirstLaunch()
    {
        FirstLaunch();
        Application.LoadLevel("Splash");
        Assert.True(EngineLoop.RunUntil(TitleLoaded, 400));

        // The title popup shows its progress, then (no server here: offline) the guest button alone.
        UIPopupPanelTitle popup = null;
        // The assignment inside the lambda keeps the popup that was found for the checks that
        // follow. A popup whose slider is still hidden keeps the loop running.
        Assert.True(EngineLoop.RunUntil(() => (popup = UnityEngine.Object.FindObjectOfType<UIPopupPanelTitle>()) != null && popup.sliderProgress.gameObject.activeSelf, 200));
        // This allows up to 2000 frames because the guest button appears only once the offline
        // outcome is known.
        Assert.True(EngineLoop.RunUntil(() => popup.BtnGuest.activeSelf, 2000));
        Assert.False(popup.BtnSNS.activeSelf);
        Assert.Equal("Title", Application.loadedLevelName);

        Assert.NotNull(TableManager.Instance.Country.GetCode2("US"));
        Assert.Equal(CommonDefine.GetServer(), AccountManager.Instance.Server);
        Assert.True(File.Exists(Path.Combine(CommonDefine.GetMainStoragePath(), "Account")));

        // If the account's region has no row, GetCode2 gives null and the test falls back to US,
        // so the expected language is the official language of US.
        BaseCommon.BaseCountry_Code country = TableManager.Instance.Country.GetCode2(AccountManager.Instance.GetRegion())
            ?? TableManager.Instance.Country.GetCode2("US");
        Assert.Equal(country.OfficialLanguage, PlayerPrefs.GetInt("Language"));
        Assert.Equal(country.OfficialLanguage, OptionManager.Instance.LanguageIndex);
        Assert.Equal(((CommonDefine.LanguageType)country.OfficialLanguage).ToString(), I2.Loc.LocalizationManager.CurrentLanguage);
    }

    [Fact]
    public void AnAccountFileThatHoldsNoJsonObjectIsResetAtTheStart()
    {
        FirstLaunch();
        Directory.CreateDirectory(CommonDefine.GetMainStoragePath());
        // A JSON array is valid JSON but not an object, so the account loader has to treat this
        // file as unusable.
        File.WriteAllText(Path.Combine(CommonDefine.GetMainStoragePath(), "Account"), "[1, 2]");
        Application.LoadLevel("Splash");
        Assert.True(EngineLoop.RunUntil(TitleLoaded, 400));

        // With ?. a frame where the popup is not there yet yields false instead of throwing.
        Assert.True(EngineLoop.RunUntil(() => UnityEngine.Object.FindObjectOfType<UIPopupPanelTitle>()?.BtnGuest.activeSelf == true, 2000));
        Assert.Equal(CommonDefine.GetServer(), AccountManager.Instance.Server);
    }

    [Fact]
    public void CheckOnlineGoesOfflineWithoutServerAndStaysOnlineWhenTheServerAnswers()
    {
        FirstLaunch();
        WebClientManager.ReassignInstance();
        bool called = false;

        // Nothing listens on this port.
        WebClientManager.Instance.GameServeURL = "http://127.0.0.1:" + GameServer.GetFreePort();
        AccountManager.Instance.IsOfflineMode = false;
        WebClientManager.Instance.CheckOnline(() => called = true);
        Assert.True(EngineLoop.RunUntil(() => called, 600));
        Assert.True(AccountManager.Instance.IsOfflineMode);

        GameServer server = new GameServer(GameServer.GetFreePort());
        server.Start();
        try
        {
            WebClientManager.Instance.GameServeURL = server.Url;
            // Offline mode and called are both cleared before the second check, so a passing
            // result can only come from this run.
            AccountManager.Instance.IsOfflineMode = false;
            called = false;
            WebClientManager.Instance.CheckOnline(() => called = true);
            Assert.True(EngineLoop.RunUntil(() => called, 600));
            Assert.False(AccountManager.Instance.IsOfflineMode);
        }
        finally
        {
            // Runs in finally so the listener stops even when an assertion fails.
            server.Stop();
        }
    }
}
