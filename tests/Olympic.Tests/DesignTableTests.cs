// Design tables shipped with the game: Resources/Temp/bt_*.xml loaded by TableManager.Instance as the
// program loads them (Galnevex_Xts TextAsset -> DataManager.OnLoadData), read through the table views.

using System;
using System.IO;
using BaseCommon;
using Olympic.Common;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test uses the shared TableManager.Instance. Only MissingFile_LeavesTheOtherTablesLoaded
/// changes what it holds, and it reloads the shipped files before it ends.
/// </summary>
public class DesignTableTests
{
    [Fact]
    public void ConfigAndCountries_AnswerForTheirKeys()
    {
        TableManager tables = TableManager.Instance;
        ConfigTable config = tables.GameConfig;

        // Every key ConfigTable serves is present (a missing one throws).
        Assert.Equal(60, config.GetRankingRequestDelay());
        Assert.Equal(5, config.GetMaxEquipLevel());
        Assert.True(config.GetStaminaMax() > 0 && config.GetStaminaRecoveryTime() > 0);
        Assert.True(config.GetGroupSize() > 0 && config.GetGroupNeedMedal() > 0 && config.GetProfileImageIndex() > 0);
        Assert.True(config.GetGameMatchCount() > 0 && config.GetStaminaCooltimeDemand() > 0 && config.GetStaminaCooltimeGift() > 0);
        Assert.True(config.GetCountryTicketPrice() > 0 && config.GetNicknameTicketPrice() > 0);
        Assert.True(config.GetRewardCenterCooltime() > 0 && config.GetMopubCooltime() > 0 && config.GetConsumableItemCoolTime() > 0);
        Assert.NotNull(config.GetBoastImageURL());

        // The lower-case code still finds the USA row, so GetCode2 lookups ignore case.
        Assert.Equal("USA", tables.Country.GetCode2("us").CountryCode3);
        BaseCountry_Code brazil = tables.Country.GetCode3("BRA");
        Assert.Equal("BR", brazil.CountryCode2);
        Assert.Equal((int)CommonDefine.LanguageType.Portuguese, brazil.OfficialLanguage);
        // Brazil must appear in the America list, which ties the country row to its continent.
        Assert.Contains(brazil, tables.Country.GetContinental(CommonDefine.Continental.America));
    }

    [Fact]
    public void EquipmentConsumablesAndShop_AnswerForTheirKeys()
    {
        TableManager tables = TableManager.Instance;

        int maxLevel = tables.GameConfig.GetMaxEquipLevel();
        // Steps the enum from Skeet through Basketball, so those sports must be contiguous values
        // in that order. Each level from 1 up to the max equip level must have a row that reports
        // that same level.
        for (eSport sport = eSport.Skeet; sport <= eSport.Basketball; ++sport)
        {
            for (int level = 1; level <= maxLevel; ++level)
            {
                Assert.Equal(level, tables.Equip.GetEquip(sport, level).Level);
            }
        }

        // The Effect strings must match exactly, because string.Equals compares case-sensitively.
        Assert.NotNull(tables.BaseConsumableitems.Find(x => x.Effect.Equals("Chance Up")));
        Assert.NotNull(tables.BaseConsumableitems.Find(x => x.Effect.Equals("Chance Start")));

        // GetShopID maps a product ID to a shop ID, and GetBaseShop maps that ID back to its row.
        BaseShop pebbles = tables.ShopTable.GetBaseShop(tables.ShopTable.GetShopID("pebble_100"));
        Assert.Equal((int)eStore.Android, pebbles.Store);
        Assert.Equal((int)eItemType.Cash, pebbles.ItemType);

        BaseShop package = tables.ShopTable.GetBaseShop(tables.ShopTable.GetShopID("package_starter"));
        Assert.Equal((int)eItemType.Package, package.ItemType);
        // For a package, ItemKey selects its contents, and that list must not be empty.
        Assert.NotEmpty(tables.ShopPackageTable.GetShopPackageAll(package.ItemKey));
    }

    [Fact]
    public void EachSport_HasItsLevelOneRows()
    {
        TableManager tables = TableManager.Instance;
        // Skeet, tennis and table tennis keep separate rows for the semifinal and the final; the
        // other sports are looked up by level alone.
        CommonDefine.TournamentType semi = CommonDefine.TournamentType.SemiFinal;
        CommonDefine.TournamentType final = CommonDefine.TournamentType.Final;

        Assert.NotNull(tables.SkeetLevel.GetBaseSkeet(1, semi));
        Assert.NotNull(tables.SkeetLevel.GetBaseSkeet(1, final));
        Assert.True(tables.ArcheryLevel.GetTargetDistance(1) > 0);
        Assert.NotNull(tables.FootballLevel.GetBaseFootball(1));
        Assert.True(tables.BasketballLevel.GetMoveSpeed(1) > 0f);
        Assert.NotNull(tables.TennisLevel.GetBaseTennis(1, semi));
        Assert.NotNull(tables.TennisLevel.GetBaseTennis(1, final));
        Assert.NotNull(tables.TableTennisLevel.GetBaseTabletennis(1, semi));
        Assert.NotNull(tables.TableTennisLevel.GetBaseTabletennis(1, final));
    }

    [Fact]
    public void MissingFile_LeavesTheOtherTablesLoaded()
    {
        TableManager tables = TableManager.Instance;
        string shipped = EngineLoop.ResourcesFolder;
        string partial = Path.Combine(Path.GetTempPath(), "DesignTableTests_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(partial, "Temp"));
        // Copies every shipped bt_ file except bt_country_code into a temp Temp folder, so exactly
        // one table is missing.
        foreach (string file in Directory.GetFiles(Path.Combine(shipped, "Temp"), "bt_*"))
        {
            if (Path.GetFileNameWithoutExtension(file) != "bt_country_code")
            {
                File.Copy(file, Path.Combine(Path.Combine(partial, "Temp"), Path.GetFileName(file)));
            }
        }

        try
        {
            EngineLoop.ResourcesFolder = partial;
            // Reloads all tables from the partial folder into the same singleton.
            tables.LoadLocalDatas();

            // The missing table gives null lookups rather than an exception, and the other tables
            // still load.
            Assert.Null(tables.Country.GetCode2("US"));
            Assert.Equal(60, tables.GameConfig.GetRankingRequestDelay());
            Assert.NotNull(tables.Equip.GetEquip(eSport.Archery, 1));
            Assert.NotNull(tables.FootballLevel.GetBaseFootball(1));
            Assert.True(tables.ShopTable.GetShopID("pebble_100") > 0);
        }
        finally
        {
            // Restores the shipped folder and reloads in finally, so tests that share the
            // singleton see the full tables even if an assertion failed.
            EngineLoop.ResourcesFolder = shipped;
            tables.LoadLocalDatas();
            Directory.Delete(partial, true);
        }
    }
}
