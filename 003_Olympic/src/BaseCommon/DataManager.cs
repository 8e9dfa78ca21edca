/*
 * Loads design tables from XML into public lists, and for most tables also into a keyed lookup,
 * for code such as the table wrappers to read directly. OnLoadData receives a table's version
 * entry and an XmlReader. It picks a case from the lower-cased table name, walks the reader to its
 * end, and turns each element named after the row type into a row object by copying its
 * attributes. Each case replaces its own collections before reading, so loading one table leaves
 * the other tables untouched. In tables that have an index, each row goes into the list first and
 * the index second, so both hold the same row objects.
 */
using UnityEngine;
using DesignTool.Client.BaseData;
using Module;

using System;
using System.Collections.Generic;
using System.Globalization;

namespace BaseCommon
{
public class DataManager : BaseDataManager
{
    /// <summary>
    /// Rows of bt_game_config in file order. OnLoadData assigns a new list on each load, so a
    /// reference taken before a reload keeps the old rows.
    /// </summary>
    public List<BaseGame_Config> BaseGame_Configs = new List<BaseGame_Config>(); 
    /// <summary>
    /// The same rows looked up by the pair of their Main and Sub attribute strings. It is filled in
    /// step with BaseGame_Configs.
    /// </summary>
    public MultiKeyDictionary<string, string, BaseGame_Config> BaseGame_Configs_Main_Sub = new MultiKeyDictionary<string, string, BaseGame_Config>();
    /// <summary>
    /// Ranking rows are kept only as a list, so any lookup has to scan it.
    /// </summary>
    public List<BaseRanking> BaseRankings = new List<BaseRanking>(); 
    /// <summary>
    /// Difficulty level rows, list only. Finding a level means scanning for a matching Level value.
    /// </summary>
    public List<BaseDifficult_Level> BaseDifficult_Levels = new List<BaseDifficult_Level>(); 
    public List<BaseMedal_Point> BaseMedal_Points = new List<BaseMedal_Point>();
    /// <summary>
    /// Medal points keyed by their Type string. Dictionary.Add throws ArgumentException if two rows
    /// share a Type.
    /// </summary>
    public Dictionary<string, BaseMedal_Point> BaseMedal_Points_Type = new Dictionary<string, BaseMedal_Point>();
    public List<BaseMedal_Skill_Point> BaseMedal_Skill_Points = new List<BaseMedal_Skill_Point>();
    /// <summary>
    /// Skill-medal points keyed by Type. This is separate from BaseMedal_Points_Type and built from
    /// its own table.
    /// </summary>
    public Dictionary<string, BaseMedal_Skill_Point> BaseMedal_Skill_Points_Type = new Dictionary<string, BaseMedal_Skill_Point>();
    public List<BaseShop> BaseShops = new List<BaseShop>();
    /// <summary>
    /// Shop rows keyed by ShopID. ShopID must be unique within bt_shop, or Dictionary.Add throws
    /// while loading.
    /// </summary>
    public Dictionary<int, BaseShop> BaseShops_ShopID = new Dictionary<int, BaseShop>();
    /// <summary>
    /// Shop package rows, list only. Several rows may share a PackageID and all of them are kept.
    /// </summary>
    public List<BaseShop_Package> BaseShop_Packages = new List<BaseShop_Package>(); 
    public List<BaseReward_Center> BaseReward_Centers = new List<BaseReward_Center>(); 
    public List<BaseCountry_Code> BaseCountry_Codes = new List<BaseCountry_Code>(); 
    public List<BaseConsumableitem> BaseConsumableitems = new List<BaseConsumableitem>();
    /// <summary>
    /// Consumable items keyed by ItemKey, which must be unique within bt_consumableitem.
    /// </summary>
    public Dictionary<int, BaseConsumableitem> BaseConsumableitems_ItemKey = new Dictionary<int, BaseConsumableitem>();
    public List<BaseEquip> BaseEquips = new List<BaseEquip>();
    /// <summary>
    /// Equipment rows looked up by the pair (SportKey, Level), so each sport can have one row per
    /// level.
    /// </summary>
    public MultiKeyDictionary<int, int, BaseEquip> BaseEquips_SportKey_Level = new MultiKeyDictionary<int, int, BaseEquip>();
    public List<BaseOpponent> BaseOpponents = new List<BaseOpponent>();
    /// <summary>
    /// Opponent rows keyed by ProfileIndex.
    /// </summary>
    public Dictionary<int, BaseOpponent> BaseOpponents_ProfileIndex = new Dictionary<int, BaseOpponent>();
    public List<BaseSkeet> BaseSkeets = new List<BaseSkeet>();
    /// <summary>
    /// Skeet rows looked up by (Difficulty, IsFinal). IsFinal is an int, so one difficulty can have
    /// a separate row for each IsFinal value.
    /// </summary>
    public MultiKeyDictionary<int, int, BaseSkeet> BaseSkeets_Difficulty_IsFinal = new MultiKeyDictionary<int, int, BaseSkeet>();
    public List<BaseArchery> BaseArcherys = new List<BaseArchery>(); 
    /// <summary>
    /// Archery rows keyed by Difficulty alone, one row per difficulty.
    /// </summary>
    public Dictionary<int, BaseArchery> BaseArcherys_Difficulty = new Dictionary<int, BaseArchery>();
    public List<BaseFootball> BaseFootballs = new List<BaseFootball>(); 
    /// <summary>
    /// Football rows keyed by Difficulty alone.
    /// </summary>
    public Dictionary<int, BaseFootball> BaseFootballs_Difficulty = new Dictionary<int, BaseFootball>();
    public List<BaseBasketball> BaseBasketballs = new List<BaseBasketball>(); 
    /// <summary>
    /// Basketball rows keyed by Difficulty. BasketballLevelTable scans the list rather than using
    /// this dictionary.
    /// </summary>
    public Dictionary<int, BaseBasketball> BaseBasketballs_Difficulty = new Dictionary<int, BaseBasketball>();
    public List<BaseTennis> BaseTenniss = new List<BaseTennis>();
    /// <summary>
    /// Tennis rows looked up by (Difficulty, IsFinal), in the same way as skeet.
    /// </summary>
    public MultiKeyDictionary<int, int, BaseTennis> BaseTenniss_Difficulty_IsFinal = new MultiKeyDictionary<int, int, BaseTennis>(); 
    public List<BaseTabletennis> BaseTabletenniss = new List<BaseTabletennis>();
    /// <summary>
    /// Table tennis rows looked up by (Difficulty, IsFinal).
    /// </summary>
    public MultiKeyDictionary<int, int, BaseTabletennis> BaseTabletenniss_Difficulty_IsFinal = new MultiKeyDictionary<int, int, BaseTabletennis>();

    /// <summary>
    /// Passes the path straight to BaseDataManager. Nothing else is set up here, because every
    /// field already starts as an empty collection.
    /// </summary>
    public DataManager(string path) : base(path) { }

    /// <summary>
    /// Fills one table from the reader. While a case runs, Read is called until it returns false,
    /// so the reader is at its end afterwards. An attribute that is present but not a valid number
    /// makes Convert throw, and the exception leaves out the remaining rows of that table.
    /// </summary>
    public override void OnLoadData(VersionData versionData, System.Xml.XmlReader reader)
    {
        // Lower-casing lets "BT_SHOP" and "bt_shop" reach the same case. A name that matches no
        // case falls out of the switch without reading anything.
        switch(versionData.Name.ToLower())
        {
            case "bt_game_config":
            {
                // Both collections are rebuilt before reading, so rows from an earlier load of
                // this table are dropped instead of mixed in.
                BaseGame_Configs = new List<BaseGame_Config>(); 
                BaseGame_Configs_Main_Sub = new MultiKeyDictionary<string, string, BaseGame_Config>();
                // Read visits every node: elements, text, whitespace and end tags alike.
                while(reader.Read())
                {
                    // Only element nodes carry attributes. Element covers both start tags and
                    // self-closing tags, so either form of row is read.
                    if(reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        // The name check is exact and case-sensitive. The root element and any
                        // element with another name are skipped, though the scan still walks
                        // through their children.
                        if(reader.Name == "BaseGame_Config")
                        {
                            BaseGame_Config g = new BaseGame_Config();
                            // MoveToAttribute returns false and leaves the reader in place when
                            // the attribute is missing, so the field keeps its default. When it
                            // returns true the reader sits on that attribute. GetAttribute by name
                            // still searches the owning element, so the following attributes can
                            // be checked in any order.
                            if(reader.MoveToAttribute("Main"))
                            {
                                g.Main = reader.GetAttribute("Main");
                            }
                            if(reader.MoveToAttribute("Sub"))
                            {
                                g.Sub = reader.GetAttribute("Sub");
                            }
                            if(reader.MoveToAttribute("Value"))
                            {
                                g.Value = reader.GetAttribute("Value");
                            }
                            // The row is added to the list before the index. If the index Add
                            // throws, this row is in the list but not in the index, and the loop
                            // stops.
                            BaseGame_Configs.Add(g);
                            BaseGame_Configs_Main_Sub.Add(g.Main, g.Sub, g);
                        }
                    }
                }
                break;
            }
            // Ranking rows get no index. BaseDate is stored as the raw string without any date
            // parsing.
            case "bt_ranking":
            {
                BaseRankings = new List<BaseRanking>(); 
                while(reader.Read())
                {
                    if(reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if(reader.Name == "BaseRanking")
                        {
                            BaseRanking g = new BaseRanking();
                            if(reader.MoveToAttribute("BaseDate"))
                            {
                                g.BaseDate = reader.GetAttribute("BaseDate");
                            }
                            if(reader.MoveToAttribute("NextType"))
                            {
                                g.NextType = reader.GetAttribute("NextType");
                            }
                            if(reader.MoveToAttribute("NextValue"))
                            {
                                // Convert.ToInt32 parses with the current culture. For example,
                                // "12" gives 12, but "12.5" or an empty string throws
                                // FormatException and stops the load.
                                g.NextValue = Convert.ToInt32(reader.GetAttribute("NextValue"));
                            }
                            BaseRankings.Add(g);
                        }
                    }
                }
                break;
            }
            // Level, Start and End are all read as ints. Nothing here checks that Start is at most
            // End.
            case "bt_difficult_level":
            {
                BaseDifficult_Levels = new List<BaseDifficult_Level>(); 
                while(reader.Read())
                {
                    if(reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if(reader.Name == "BaseDifficult_Level")
                        {
                            BaseDifficult_Level g = new BaseDifficult_Level();
                            if(reader.MoveToAttribute("Level"))
                            {
                                g.Level = Convert.ToInt32(reader.GetAttribute("Level"));
                            }
                            if(reader.MoveToAttribute("Start"))
                            {
                                g.Start = Convert.ToInt32(reader.GetAttribute("Start"));
                            }
                            if(reader.MoveToAttribute("End"))
                            {
                                g.End = Convert.ToInt32(reader.GetAttribute("End"));
                            }
                            BaseDifficult_Levels.Add(g);
                        }
                    }
                }
                break;
            }
            // Medal point rows are indexed by their Type string.
            case "bt_medal_point":
            {
                BaseMedal_Points = new List<BaseMedal_Point>();
                BaseMedal_Points_Type = new Dictionary<string, BaseMedal_Point>();
                while(reader.Read())
                {
                    if(reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if(reader.Name == "BaseMedal_Point")
                        {
                            BaseMedal_Point g = new BaseMedal_Point();
                            if(reader.MoveToAttribute("Type"))
                            {
                                g.Type = reader.GetAttribute("Type");
                            }
                            if(reader.MoveToAttribute("Value"))
                            {
                                g.Value = Convert.ToInt32(reader.GetAttribute("Value"));
                            }
                            BaseMedal_Points.Add(g);
                            // Dictionary.Add rejects a repeated Type with ArgumentException. The
                            // first row with that Type stays in both collections, and the load
                            // stops there.
                            BaseMedal_Points_Type.Add(g.Type, g);
                        }
                    }
                }
                break;
            }
            // Same pattern as bt_medal_point, but it writes only to the skill-point collections.
            case "bt_medal_skill_point":
            {
                BaseMedal_Skill_Points = new List<BaseMedal_Skill_Point>();
                BaseMedal_Skill_Points_Type = new Dictionary<string, BaseMedal_Skill_Point>();
                while(reader.Read())
                {
                    if(reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if(reader.Name == "BaseMedal_Skill_Point")
                        {
                            BaseMedal_Skill_Point g = new BaseMedal_Skill_Point();
                            if(reader.MoveToAttribute("Type"))
                            {
                                g.Type = reader.GetAttribute("Type");
                            }
                            if(reader.MoveToAttribute("Value"))
                            {
                                g.Value = Convert.ToInt32(reader.GetAttribute("Value"));
                            }
                            BaseMedal_Skill_Points.Add(g);
                            BaseMedal_Skill_Points_Type.Add(g.Type, g);
                        }
                    }
                }
                break;
            }
            // Shop rows mix ints, strings and one float, Price. They are indexed by ShopID.
            case "bt_shop":
            {
                BaseShops = new List<BaseShop>();
                BaseShops_ShopID = new Dictionary<int, BaseShop>();
                while(reader.Read())
                {
                    if(reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if(reader.Name == "BaseShop")
                        {
                            BaseShop g = new BaseShop();
                            if(reader.MoveToAttribute("ShopID"))
                            {
                                g.ShopID = Convert.ToInt32(reader.GetAttribute("ShopID"));
                            }
                            if(reader.MoveToAttribute("Store"))
                            {
                                g.Store = Convert.ToInt32(reader.GetAttribute("Store"));
                            }
                            if(reader.MoveToAttribute("ProductID"))
                            {
                                // ProductID and AssetID stay strings exactly as written in the
                                // XML.
                                g.ProductID = reader.GetAttribute("ProductID");
                            }
                            if(reader.MoveToAttribute("ItemType"))
                            {
                                g.ItemType = Convert.ToInt32(reader.GetAttribute("ItemType"));
                            }
                            if(reader.MoveToAttribute("ItemKey"))
                            {
                                g.ItemKey = Convert.ToInt32(reader.GetAttribute("ItemKey"));
                            }
                            if(reader.MoveToAttribute("Amount"))
                            {
                                g.Amount = Convert.ToInt32(reader.GetAttribute("Amount"));
                            }
                            if(reader.MoveToAttribute("Price"))
                            {
                                // Floats are parsed as double with InvariantCulture, so "0.99"
                                // reads as 0.99 whatever the device's decimal separator is. The
                                // cast then rounds it to the nearest float, 0.99f.
                                g.Price = (float)Convert.ToDouble(reader.GetAttribute("Price"), CultureInfo.InvariantCulture);
                            }
                            if(reader.MoveToAttribute("AssetType"))
                            {
                                g.AssetType = Convert.ToInt32(reader.GetAttribute("AssetType"));
                            }
                            if(reader.MoveToAttribute("AssetID"))
                            {
                                g.AssetID = reader.GetAttribute("AssetID");
                            }
                            if(reader.MoveToAttribute("DisplayOrder"))
                            {
                                g.DisplayOrder = Convert.ToInt32(reader.GetAttribute("DisplayOrder"));
                            }
                            BaseShops.Add(g);
                            // The shop is keyed by the ShopID just parsed. A repeated ShopID
                            // throws here, after the row has already been added to BaseShops.
                            BaseShops_ShopID.Add(g.ShopID, g);
                        }
                    }
                }
                break;
            }
            // Package rows have no index and no uniqueness rule, so repeated PackageIDs all
            // survive.
            case "bt_shop_package":
            {
                BaseShop_Packages = new List<BaseShop_Package>(); 
                while(reader.Read())
                {
                    if(reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if(reader.Name == "BaseShop_Package")
                        {
                            BaseShop_Package g = new BaseShop_Package();
                            if(reader.MoveToAttribute("PackageID"))
                            {
                                g.PackageID = Convert.ToInt32(reader.GetAttribute("PackageID"));
                            }
                            if(reader.MoveToAttribute("ItemType"))
                            {
                                g.ItemType = Convert.ToInt32(reader.GetAttribute("ItemType"));
                            }
                            if(reader.MoveToAttribute("Amount"))
                            {
                                g.Amount = Convert.ToInt32(reader.GetAttribute("Amount"));
                            }
                            BaseShop_Packages.Add(g);
                        }
                    }
                }
                break;
            }
            // Reward center rows are all-int and kept only as a list.
            case "bt_reward_center":
            {
                BaseReward_Centers = new List<BaseReward_Center>(); 
                while(reader.Read())
                {
                    if(reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if(reader.Name == "BaseReward_Center")
                        {
                            BaseReward_Center g = new BaseReward_Center();
                            if(reader.MoveToAttribute("FreeSet"))
                            {
                                g.FreeSet = Convert.ToInt32(reader.GetAttribute("FreeSet"));
                            }
                            if(reader.MoveToAttribute("ItemType"))
                            {
                                g.ItemType = Convert.ToInt32(reader.GetAttribute("ItemType"));
                            }
                            if(reader.MoveToAttribute("ItemKey"))
                            {
                                g.ItemKey = Convert.ToInt32(reader.GetAttribute("ItemKey"));
                            }
                            if(reader.MoveToAttribute("Amount"))
                            {
                                g.Amount = Convert.ToInt32(reader.GetAttribute("Amount"));
                            }
                            if(reader.MoveToAttribute("Distribution"))
                            {
                                g.Distribution = Convert.ToInt32(reader.GetAttribute("Distribution"));
                            }
                            BaseReward_Centers.Add(g);
                        }
                    }
                }
                break;
            }
            // Country rows are strings except OfficialLanguage. They are kept as a list, so
            // finding a country by code means scanning it.
            case "bt_country_code":
            {
                BaseCountry_Codes = new List<BaseCountry_Code>(); 
                while(reader.Read())
                {
                    if(reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if(reader.Name == "BaseCountry_Code")
                        {
                            BaseCountry_Code g = new BaseCountry_Code();
                            if(reader.MoveToAttribute("Continental"))
                            {
                                g.Continental = reader.GetAttribute("Continental");
                            }
                            if(reader.MoveToAttribute("CountryCode3"))
                            {
                                g.CountryCode3 = reader.GetAttribute("CountryCode3");
                            }
                            if(reader.MoveToAttribute("CountryCode2"))
                            {
                                g.CountryCode2 = reader.GetAttribute("CountryCode2");
                            }
                            if(reader.MoveToAttribute("OfficialLanguage"))
                            {
                                g.OfficialLanguage = Convert.ToInt32(reader.GetAttribute("OfficialLanguage"));
                            }
                            if(reader.MoveToAttribute("Anthem"))
                            {
                                g.Anthem = reader.GetAttribute("Anthem");
                            }
                            if(reader.MoveToAttribute("CountryNameKR"))
                            {
                                g.CountryNameKR = reader.GetAttribute("CountryNameKR");
                            }
                            if(reader.MoveToAttribute("CountryNameEN"))
                            {
                                g.CountryNameEN = reader.GetAttribute("CountryNameEN");
                            }
                            BaseCountry_Codes.Add(g);
                        }
                    }
                }
                break;
            }
            // Consumable items are indexed by ItemKey.
            case "bt_consumableitem":
            {
                BaseConsumableitems = new List<BaseConsumableitem>(); 
                BaseConsumableitems_ItemKey = new Dictionary<int, BaseConsumableitem>();
                while(reader.Read())
                {
                    if(reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if(reader.Name == "BaseConsumableitem")
                        {
                            BaseConsumableitem g = new BaseConsumableitem();
                            if(reader.MoveToAttribute("ItemKey"))
                            {
                                g.ItemKey = Convert.ToInt32(reader.GetAttribute("ItemKey"));
                            }
                            if(reader.MoveToAttribute("Effect"))
                            {
                                g.Effect = reader.GetAttribute("Effect");
                            }
                            if(reader.MoveToAttribute("EffectValue"))
                            {
                                g.EffectValue = Convert.ToInt32(reader.GetAttribute("EffectValue"));
                            }
                            if(reader.MoveToAttribute("BuyCost"))
                            {
                                g.BuyCost = Convert.ToInt32(reader.GetAttribute("BuyCost"));
                            }
                            if(reader.MoveToAttribute("AssetID"))
                            {
                                g.AssetID = reader.GetAttribute("AssetID");
                            }
                            BaseConsumableitems.Add(g);
                            // A repeated ItemKey throws ArgumentException here and leaves the
                            // later rows unread.
                            BaseConsumableitems_ItemKey.Add(g.ItemKey, g);
                        }
                    }
                }
                break;
            }
            // Equipment is indexed by the two ints SportKey and Level.
            case "bt_equip":
            {
                BaseEquips = new List<BaseEquip>(); 
                BaseEquips_SportKey_Level = new MultiKeyDictionary<int, int, BaseEquip>();
                while(reader.Read())
                {
                    if(reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if(reader.Name == "BaseEquip")
                        {
                            BaseEquip g = new BaseEquip();
                            if(reader.MoveToAttribute("SportKey"))
                            {
                                g.SportKey = Convert.ToInt32(reader.GetAttribute("SportKey"));
                            }
                            if(reader.MoveToAttribute("Level"))
                            {
                                g.Level = Convert.ToInt32(reader.GetAttribute("Level"));
                            }
                            if(reader.MoveToAttribute("LevelUpPoint"))
                            {
                                g.LevelUpPoint = Convert.ToInt32(reader.GetAttribute("LevelUpPoint"));
                            }
                            if(reader.MoveToAttribute("LevelUpCost"))
                            {
                                g.LevelUpCost = Convert.ToInt32(reader.GetAttribute("LevelUpCost"));
                            }
                            if(reader.MoveToAttribute("EffectValue"))
                            {
                                g.EffectValue = Convert.ToInt32(reader.GetAttribute("EffectValue"));
                            }
                            if(reader.MoveToAttribute("AssetID"))
                            {
                                g.AssetID = reader.GetAttribute("AssetID");
                            }
                            BaseEquips.Add(g);
                            // For example, a row with SportKey 3 and Level 2 is stored under the
                            // pair (3, 2).
                            BaseEquips_SportKey_Level.Add(g.SportKey, g.Level, g);
                        }
                    }
                }
                break;
            }
            // Opponents are indexed by ProfileIndex. The per-sport character names are kept as
            // plain strings.
            case "bt_opponent":
            {
                BaseOpponents = new List<BaseOpponent>(); 
                BaseOpponents_ProfileIndex = new Dictionary<int, BaseOpponent>();
                while(reader.Read())
                {
                    if(reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if(reader.Name == "BaseOpponent")
                        {
                            BaseOpponent g = new BaseOpponent();
                            if(reader.MoveToAttribute("ProfileIndex"))
                            {
                                g.ProfileIndex = Convert.ToInt32(reader.GetAttribute("ProfileIndex"));
                            }
                            if(reader.MoveToAttribute("ProfileName"))
                            {
                                g.ProfileName = reader.GetAttribute("ProfileName");
                            }
                            if(reader.MoveToAttribute("TennisCharName"))
                            {
                                g.TennisCharName = reader.GetAttribute("TennisCharName");
                            }
                            if(reader.MoveToAttribute("TableTennisCharName"))
                            {
                                g.TableTennisCharName = reader.GetAttribute("TableTennisCharName");
                            }
                            if(reader.MoveToAttribute("FootballCharName"))
                            {
                                g.FootballCharName = reader.GetAttribute("FootballCharName");
                            }
                            BaseOpponents.Add(g);
                            // ProfileIndex must be unique, or Dictionary.Add throws for the second
                            // row.
                            BaseOpponents_ProfileIndex.Add(g.ProfileIndex, g);
                        }
                    }
                }
                break;
            }
            // Skeet rows carry two ints used as a key pair and five floats.
            case "bt_skeet":
            {
                BaseSkeets = new List<BaseSkeet>();
                BaseSkeets_Difficulty_IsFinal = new MultiKeyDictionary<int, int, BaseSkeet>();
                while(reader.Read())
                {
                    if(reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if(reader.Name == "BaseSkeet")
                        {
                            BaseSkeet g = new BaseSkeet();
                            if(reader.MoveToAttribute("Difficulty"))
                            {
                                g.Difficulty = Convert.ToInt32(reader.GetAttribute("Difficulty"));
                            }
                            if(reader.MoveToAttribute("IsFinal"))
                            {
                                g.IsFinal = Convert.ToInt32(reader.GetAttribute("IsFinal"));
                            }
                            if(reader.MoveToAttribute("TaegetCount"))
                            {
                                g.TaegetCount = Convert.ToInt32(reader.GetAttribute("TaegetCount"));
                            }
                            if(reader.MoveToAttribute("MinSpeed"))
                            {
                                // The speed and delay floats all use the invariant-culture parse,
                                // so "1.5" reads as 1.5f on any locale.
                                g.MinSpeed = (float)Convert.ToDouble(reader.GetAttribute("MinSpeed"), CultureInfo.InvariantCulture);
                            }
                            if(reader.MoveToAttribute("MaxSpeed"))
                            {
                                g.MaxSpeed = (float)Convert.ToDouble(reader.GetAttribute("MaxSpeed"), CultureInfo.InvariantCulture);
                            }
                            if(reader.MoveToAttribute("NextSpeed"))
                            {
                                g.NextSpeed = (float)Convert.ToDouble(reader.GetAttribute("NextSpeed"), CultureInfo.InvariantCulture);
                            }
                            if(reader.MoveToAttribute("DelayTimeMin"))
                            {
                                g.DelayTimeMin = (float)Convert.ToDouble(reader.GetAttribute("DelayTimeMin"), CultureInfo.InvariantCulture);
                            }
                            if(reader.MoveToAttribute("DelayTimeMax"))
                            {
                                g.DelayTimeMax = (float)Convert.ToDouble(reader.GetAttribute("DelayTimeMax"), CultureInfo.InvariantCulture);
                            }
                            BaseSkeets.Add(g);
                            // For example, a row with Difficulty 2 and IsFinal 1 is stored under
                            // (2, 1).
                            BaseSkeets_Difficulty_IsFinal.Add(g.Difficulty, g.IsFinal, g);
                        }
                    }
                }
                break;
            }
            // Archery rows have one int key, four floats and an int TargetDistance.
            case "bt_archery":
            {
                BaseArcherys = new List<BaseArchery>();
                BaseArcherys_Difficulty = new Dictionary<int, BaseArchery>();
                while(reader.Read())
                {
                    if(reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if(reader.Name == "BaseArchery")
                        {
                            BaseArchery g = new BaseArchery();
                            if(reader.MoveToAttribute("Difficulty"))
                            {
                                g.Difficulty = Convert.ToInt32(reader.GetAttribute("Difficulty"));
                            }
                            if(reader.MoveToAttribute("WindMin"))
                            {
                                g.WindMin = (float)Convert.ToDouble(reader.GetAttribute("WindMin"), CultureInfo.InvariantCulture);
                            }
                            if(reader.MoveToAttribute("WinMinIncresement"))
                            {
                                g.WinMinIncresement = (float)Convert.ToDouble(reader.GetAttribute("WinMinIncresement"), CultureInfo.InvariantCulture);
                            }
                            if(reader.MoveToAttribute("WindMax"))
                            {
                                g.WindMax = (float)Convert.ToDouble(reader.GetAttribute("WindMax"), CultureInfo.InvariantCulture);
                            }
                            if(reader.MoveToAttribute("WinMaxIncresement"))
                            {
                                g.WinMaxIncresement = (float)Convert.ToDouble(reader.GetAttribute("WinMaxIncresement"), CultureInfo.InvariantCulture);
                            }
                            if(reader.MoveToAttribute("TargetDistance"))
                            {
                                g.TargetDistance = Convert.ToInt32(reader.GetAttribute("TargetDistance"));
                            }
                            BaseArcherys.Add(g);
                            // Each Difficulty may appear only once, because Dictionary.Add throws
                            // on a repeat.
                            BaseArcherys_Difficulty.Add(g.Difficulty, g);
                        }
                    }
                }
                break;
            }
            // Football rows mix int counts and float keeper values, keyed by Difficulty.
            case "bt_football":
            {
                BaseFootballs = new List<BaseFootball>(); 
                BaseFootballs_Difficulty = new Dictionary<int, BaseFootball>();
                while(reader.Read())
                {
                    if(reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if(reader.Name == "BaseFootball")
                        {
                            BaseFootball g = new BaseFootball();
                            if(reader.MoveToAttribute("Difficulty"))
                            {
                                g.Difficulty = Convert.ToInt32(reader.GetAttribute("Difficulty"));
                            }
                            if(reader.MoveToAttribute("DefenderOne"))
                            {
                                g.DefenderOne = Convert.ToInt32(reader.GetAttribute("DefenderOne"));
                            }
                            if(reader.MoveToAttribute("DefenDerTwo"))
                            {
                                g.DefenDerTwo = Convert.ToInt32(reader.GetAttribute("DefenDerTwo"));
                            }
                            if(reader.MoveToAttribute("KeeperMistake"))
                            {
                                g.KeeperMistake = (float)Convert.ToDouble(reader.GetAttribute("KeeperMistake"), CultureInfo.InvariantCulture);
                            }
                            if(reader.MoveToAttribute("KeeperSpeed"))
                            {
                                g.KeeperSpeed = (float)Convert.ToDouble(reader.GetAttribute("KeeperSpeed"), CultureInfo.InvariantCulture);
                            }
                            if(reader.MoveToAttribute("ShootPosition"))
                            {
                                g.ShootPosition = Convert.ToInt32(reader.GetAttribute("ShootPosition"));
                            }
                            BaseFootballs.Add(g);
                            // Indexed by Difficulty alone, so one row exists per difficulty.
                            BaseFootballs_Difficulty.Add(g.Difficulty, g);
                        }
                    }
                }
                break;
            }
            // Basketball rows hold MoveStartQuarter as an int and MoveSpeed as a float.
            case "bt_basketball":
            {
                BaseBasketballs = new List<BaseBasketball>(); 
                BaseBasketballs_Difficulty = new Dictionary<int, BaseBasketball>();
                while(reader.Read())
                {
                    if(reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if(reader.Name == "BaseBasketball")
                        {
                            BaseBasketball g = new BaseBasketball();
                            if(reader.MoveToAttribute("Difficulty"))
                            {
                                g.Difficulty = Convert.ToInt32(reader.GetAttribute("Difficulty"));
                            }
                            if(reader.MoveToAttribute("MoveStartQuarter"))
                            {
                                g.MoveStartQuarter = Convert.ToInt32(reader.GetAttribute("MoveStartQuarter"));
                            }
                            if(reader.MoveToAttribute("MoveSpeed"))
                            {
                                g.MoveSpeed = (float)Convert.ToDouble(reader.GetAttribute("MoveSpeed"), CultureInfo.InvariantCulture);
                            }
                            BaseBasketballs.Add(g);
                            // BasketballLevelTable reads BaseBasketballs rather than this index.
                            // Because the list is filled first, a duplicate Difficulty that throws
                            // here still leaves its row in the list.
                            BaseBasketballs_Difficulty.Add(g.Difficulty, g);
                        }
                    }
                }
                break;
            }
            // Tennis rows are keyed by (Difficulty, IsFinal). All values except TargetPresetIndex
            // are floats.
            case "bt_tennis":
            {
                BaseTenniss = new List<BaseTennis>(); 
                BaseTenniss_Difficulty_IsFinal = new MultiKeyDictionary<int, int, BaseTennis>();
                while(reader.Read())
                {
                    if(reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if(reader.Name == "BaseTennis")
                        {
                            BaseTennis g = new BaseTennis();
                            if(reader.MoveToAttribute("Difficulty"))
                            {
                                g.Difficulty = Convert.ToInt32(reader.GetAttribute("Difficulty"));
                            }
                            if(reader.MoveToAttribute("IsFinal"))
                            {
                                g.IsFinal = Convert.ToInt32(reader.GetAttribute("IsFinal"));
                            }
                            if(reader.MoveToAttribute("SuddenSmash"))
                            {
                                g.SuddenSmash = (float)Convert.ToDouble(reader.GetAttribute("SuddenSmash"), CultureInfo.InvariantCulture);
                            }
                            if(reader.MoveToAttribute("MinBallSpeed"))
                            {
                                g.MinBallSpeed = (float)Convert.ToDouble(reader.GetAttribute("MinBallSpeed"), CultureInfo.InvariantCulture);
                            }
                            if(reader.MoveToAttribute("MaxBallSpeed"))
                            {
                                g.MaxBallSpeed = (float)Convert.ToDouble(reader.GetAttribute("MaxBallSpeed"), CultureInfo.InvariantCulture);
                            }
                            if(reader.MoveToAttribute("ReceiveAreaDistribution"))
                            {
                                // Floats here follow the same invariant-culture parse as the other
                                // float fields.
                                g.ReceiveAreaDistribution = (float)Convert.ToDouble(reader.GetAttribute("ReceiveAreaDistribution"), CultureInfo.InvariantCulture);
                            }
                            if(reader.MoveToAttribute("SubBallSpeedMin"))
                            {
                                g.SubBallSpeedMin = (float)Convert.ToDouble(reader.GetAttribute("SubBallSpeedMin"), CultureInfo.InvariantCulture);
                            }
                            if(reader.MoveToAttribute("SubBallSpeedMax"))
                            {
                                g.SubBallSpeedMax = (float)Convert.ToDouble(reader.GetAttribute("SubBallSpeedMax"), CultureInfo.InvariantCulture);
                            }
                            if(reader.MoveToAttribute("TargetPresetIndex"))
                            {
                                g.TargetPresetIndex = Convert.ToInt32(reader.GetAttribute("TargetPresetIndex"));
                            }
                            BaseTenniss.Add(g);
                            // The pair (Difficulty, IsFinal) picks the row. Keeping IsFinal as an
                            // int lets 0 and 1 sit side by side for the same difficulty.
                            BaseTenniss_Difficulty_IsFinal.Add(g.Difficulty, g.IsFinal, g);
                        }
                    }
                }
                break;
            }
            // Table tennis rows are keyed by (Difficulty, IsFinal) with five float settings.
            case "bt_tabletennis":
            {
                BaseTabletenniss = new List<BaseTabletennis>(); 
                BaseTabletenniss_Difficulty_IsFinal = new MultiKeyDictionary<int, int, BaseTabletennis>();
                while(reader.Read())
                {
                    if(reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if(reader.Name == "BaseTabletennis")
                        {
                            BaseTabletennis g = new BaseTabletennis();
                            if(reader.MoveToAttribute("Difficulty"))
                            {
                                g.Difficulty = Convert.ToInt32(reader.GetAttribute("Difficulty"));
                            }
                            if(reader.MoveToAttribute("IsFinal"))
                            {
                                g.IsFinal = Convert.ToInt32(reader.GetAttribute("IsFinal"));
                            }
                            if(reader.MoveToAttribute("MissRate"))
                            {
                                g.MissRate = (float)Convert.ToDouble(reader.GetAttribute("MissRate"), CultureInfo.InvariantCulture);
                            }
                            if(reader.MoveToAttribute("SuddenSmash"))
                            {
                                g.SuddenSmash = (float)Convert.ToDouble(reader.GetAttribute("SuddenSmash"), CultureInfo.InvariantCulture);
                            }
                            if(reader.MoveToAttribute("BallSpeed"))
                            {
                                g.BallSpeed = (float)Convert.ToDouble(reader.GetAttribute("BallSpeed"), CultureInfo.InvariantCulture);
                            }
                            if(reader.MoveToAttribute("SpeedIncrementMin"))
                            {
                                g.SpeedIncrementMin = (float)Convert.ToDouble(reader.GetAttribute("SpeedIncrementMin"), CultureInfo.InvariantCulture);
                            }
                            if(reader.MoveToAttribute("SpeedIncrementMax"))
                            {
                                g.SpeedIncrementMax = (float)Convert.ToDouble(reader.GetAttribute("SpeedIncrementMax"), CultureInfo.InvariantCulture);
                            }
                            BaseTabletenniss.Add(g);
                            // Same two-key indexing as tennis and skeet, and the row is added to
                            // the list first.
                            BaseTabletenniss_Difficulty_IsFinal.Add(g.Difficulty, g.IsFinal, g);
                        }
                    }
                }
                break;
            }
        }
    }
}
}
