// Design data on device storage: data files and version lists written by DataPatch and read back
// by a fresh manager on the same folder (001 DesignTool.Client.BaseData through the game's DataManager).

using System;
using System.IO;
using BaseCommon;
using DesignTool.Client.BaseData;
using Xunit;

/// <summary>
/// Each fact writes design data or resource version lists through one manager into its own empty
/// folder, then builds a second manager on that folder so only what reached disk is seen. xUnit
/// makes a new instance per fact, so the constructor and Dispose give every fact a fresh folder and
/// remove it afterwards. The shop and config XML below are the sources the manager patches in. One
/// fact corrupts a stored file to check that loading goes on without it.
/// </summary>
public class DesignDataTests : IDisposable
{
    /// <summary>
    /// Shop rows keyed by ShopID; row 2 carries the product and price of 10 that the first fact
    /// reads back by ID.
    /// </summary>
    private const string ShopXml =
        "<ArrayOfBaseShop>" +
        "<BaseShop ShopID=\"1\" Store=\"2\" ProductID=\"pebble_100\" ItemType=\"2\" ItemKey=\"0\" Amount=\"100\" Price=\"1\" AssetType=\"0\" AssetID=\"icon_pebble\" DisplayOrder=\"1\"/>" +
        "<BaseShop ShopID=\"2\" Store=\"2\" ProductID=\"stamina_5\" ItemType=\"1\" ItemKey=\"0\" Amount=\"5\" Price=\"10\" AssetType=\"0\" AssetID=\"icon_stamina\" DisplayOrder=\"2\"/>" +
        "</ArrayOfBaseShop>";

    /// <summary>
    /// Config rows are looked up by the Main and Sub pair; both facts read one of these two rows.
    /// </summary>
    private const string ConfigXml =
        "<ArrayOfBaseGame_Config>" +
        "<BaseGame_Config Main=\"Stamina\" Sub=\"MaxStamina\" Value=\"5\"/>" +
        "<BaseGame_Config Main=\"Equip\" Sub=\"MaxLevel\" Value=\"5\"/>" +
        "</ArrayOfBaseGame_Config>";

    private readonly string m_folder;

    public DesignDataTests()
    {
        // A new GUID per instance keeps facts from sharing files; the trailing slash lets file
        // paths below be built by plain concatenation.
        m_folder = Path.Combine(Path.GetTempPath(), "OlympicTests", Guid.NewGuid().ToString("N")) + "/";
        Directory.CreateDirectory(m_folder);
    }

    public void Dispose()
    {
        // Recursive, so the files the managers wrote go with the folder.
        Directory.Delete(m_folder, true);
    }

    [Fact]
    public void DataPatch_FilesLoadInFreshManager_WithLastVersion()
    {
        DataManager manager = new DataManager(m_folder);
        manager.DataPatch(new VersionData { Name = "bt_shop", Version = 3 }, ShopXml);
        manager.DataPatch(new VersionData { Name = "bt_game_config", Version = 5 }, ConfigXml);
        manager.DataPatch(new VersionData { Name = "bt_medal_point", Version = 5 }, "<ArrayOfBaseMedal_Point><BaseMedal_Point Type=\"Gold\" Value=\"3\"/></ArrayOfBaseMedal_Point>");

        // A second manager sees only what the first wrote to the folder.
        DataManager reloaded = new DataManager(m_folder);
        reloaded.LoadDatas();

        Assert.True(reloaded.IsLoaded);
        Assert.Equal(2, reloaded.BaseShops.Count);
        Assert.Equal("stamina_5", reloaded.BaseShops_ShopID[2].ProductID);
        Assert.Equal(10f, reloaded.BaseShops_ShopID[2].Price);
        Assert.Equal("5", reloaded.BaseGame_Configs_Main_Sub["Stamina", "MaxStamina"].Value);
        Assert.Equal(3, reloaded.BaseMedal_Points_Type["Gold"].Value);

        // Two lists are at version 5 (game config and medal points) and the shop is at 3, so the
        // last version is 5 with a count of 2.
        LastVersionInfo last = reloaded.GetLastVersion();
        Assert.Equal(5, last.Version);
        Assert.Equal(2, last.Count);
    }

    [Fact]
    public void LoadDatas_SkipsBrokenFile_LoadsTheRest()
    {
        DataManager manager = new DataManager(m_folder);
        manager.DataPatch(new VersionData { Name = "bt_shop", Version = 1 }, ShopXml);
        manager.DataPatch(new VersionData { Name = "bt_game_config", Version = 1 }, ConfigXml);
        // Overwrites the stored shop file with bytes that do not load, while the config file stays
        // intact.
        File.WriteAllBytes(m_folder + "bt_shop.xts", new byte[] { 0x01, 0x02, 0x03, 0x04 });

        DataManager reloaded = new DataManager(m_folder);
        reloaded.LoadDatas();

        Assert.True(reloaded.IsLoaded);
        // The unreadable shop file leaves its table empty, but the manager still reports loaded
        // and the config row is present.
        Assert.Empty(reloaded.BaseShops);
        Assert.Equal("5", reloaded.BaseGame_Configs_Main_Sub["Equip", "MaxLevel"].Value);
    }

    [Fact]
    public void ResourceManager_DataPatch_SurvivesReload_WithNewestTicks()
    {
        // Only the order matters: older is before newer, and the latest time is shared by two
        // resources.
        long older = new DateTime(2016, 7, 1, 0, 0, 0, DateTimeKind.Utc).Ticks;
        long newer = new DateTime(2016, 8, 5, 0, 0, 0, DateTimeKind.Utc).Ticks;

        DesignTool.Client.BaseData.ResourceManager manager = new DesignTool.Client.BaseData.ResourceManager(m_folder);
        manager.DataPatch(new VersionData { Name = "ui.unity3d", Version = 2, Size = 1024, Path = "bundles/ui.unity3d", UpdateDateTicks = older });
        manager.DataPatch(new VersionData { Name = "skeet.unity3d", Version = 1, Size = 2048, Path = "bundles/skeet.unity3d", UpdateDateTicks = newer });
        manager.DataPatch(new VersionData { Name = "tennis.unity3d", Version = 1, Size = 4096, Path = "bundles/tennis.unity3d", UpdateDateTicks = newer });

        DesignTool.Client.BaseData.ResourceManager reloaded = new DesignTool.Client.BaseData.ResourceManager(m_folder);

        Assert.Equal(3, reloaded.VersionDatas.Count);
        VersionData ui = reloaded.VersionDatas.Find(x => x.Name == "ui.unity3d");
        Assert.Equal(2, ui.Version);
        Assert.Equal(1024L, ui.Size);
        Assert.Equal("bundles/ui.unity3d", ui.Path);
        Assert.Equal(older, ui.UpdateDateTicks);

        LastVersionInfo last = reloaded.GetLastVersion();
        Assert.Equal(newer, last.UpdateDateTicks);
        // Skeet and tennis both carry the newer ticks, hence a count of 2.
        Assert.Equal(2, last.Count);

        // A newer patch of a listed resource replaces its entry's size, path and update time.
        long newest = new DateTime(2016, 9, 1, 0, 0, 0, DateTimeKind.Utc).Ticks;
        reloaded.DataPatch(new VersionData { Name = "ui.unity3d", Version = 3, Size = 1536, Path = "bundles/ui_v3.unity3d", UpdateDateTicks = newest });

        // A third manager confirms that the replaced entry was written to disk; ui alone now holds
        // the newest ticks, so the count drops to 1.
        DesignTool.Client.BaseData.ResourceManager patched = new DesignTool.Client.BaseData.ResourceManager(m_folder);
        ui = patched.VersionDatas.Find(x => x.Name == "ui.unity3d");
        Assert.Equal(1536L, ui.Size);
        Assert.Equal("bundles/ui_v3.unity3d", ui.Path);
        last = patched.GetLastVersion();
        Assert.Equal(newest, last.UpdateDateTicks);
        Assert.Equal(1, last.Count);
    }
}
