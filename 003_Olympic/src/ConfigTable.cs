/*
 * Reads single game settings from the config table in Data, each found by a section name and an
 * entry name such as "Stamina" and "MaxStamina". Every getter looks the row up again on each call
 * and keeps no copy. All getters except the share image one turn the stored text into a number
 * with Convert.ToInt32, which gives 0 for a null value and throws FormatException for text that is
 * not a whole number, such as "1.5". Other classes reach this table through
 * TableManager.Instance.GameConfig.
 */
using UnityEngine;
using System;

public class ConfigTable : BaseTable {
	public ConfigTable() {

	}

    public int GetGroupSize()
    {
        var config = Data.BaseGame_Configs_Main_Sub["Group", "Size"];
        return Convert.ToInt32(config.Value);
    }

    public int GetGroupNeedMedal()
    {
        var config = Data.BaseGame_Configs_Main_Sub["Group", "NeedMedal"];
        return Convert.ToInt32(config.Value);
    }

    public int GetProfileImageIndex()
    {
        var config = Data.BaseGame_Configs_Main_Sub["Profile", "ImageIndex"];
        return Convert.ToInt32(config.Value);
    }

	public int GetGameMatchCount()
	{
		var config = Data.BaseGame_Configs_Main_Sub["Game", "MatchCount"];
		return Convert.ToInt32( config.Value );	
	}

	public int GetStaminaMax()
	{
		// StaminaData uses this value as the upper limit for the stamina that recovers over time.
		var config = Data.BaseGame_Configs_Main_Sub["Stamina", "MaxStamina"];
		return Convert.ToInt32( config.Value );	
	}

	public int GetStaminaRecoveryTime()
	{
		// StaminaData treats this value as seconds per stamina point, and its CurrentStamina
		// getter adds no recovered points when the value is 0.
		var config = Data.BaseGame_Configs_Main_Sub["Stamina", "RecoveryTime"];
		return Convert.ToInt32( config.Value );	
	}

	public int GetStaminaCooltimeDemand()
	{
		var config = Data.BaseGame_Configs_Main_Sub["Stamina", "CooltimeDemand"];
		return Convert.ToInt32( config.Value );	
	}

	public int GetStaminaCooltimeGift()
	{
		var config = Data.BaseGame_Configs_Main_Sub["Stamina", "CooltimeGift"];
		return Convert.ToInt32( config.Value );	
	}

    public int GetCountryTicketPrice()
    {
        var config = Data.BaseGame_Configs_Main_Sub["CountryTicket", "Price"];
        return Convert.ToInt32(config.Value);
    }

    public int GetNicknameTicketPrice()
    {
        var config = Data.BaseGame_Configs_Main_Sub["NicknameTicket", "Price"];
        return Convert.ToInt32(config.Value);
    }

    public int GetRewardCenterCooltime()
    {
        var config = Data.BaseGame_Configs_Main_Sub["RewardCenter", "Cooltime"];
        return Convert.ToInt32(config.Value);
    }

    public int GetMopubCooltime()
    {
        var config = Data.BaseGame_Configs_Main_Sub["Mopub", "MopubCooltime"];
        return Convert.ToInt32(config.Value);
    }

    public int GetMaxEquipLevel()
    {
        var config = Data.BaseGame_Configs_Main_Sub["Equip", "MaxLevel"];
        return Convert.ToInt32(config.Value);
    }

    public int GetConsumableItemCoolTime()
    {
        var config = Data.BaseGame_Configs_Main_Sub["ConsumableItem", "Cooltime"];
        return Convert.ToInt32(config.Value);
    }

    public string GetBoastImageURL()
    {
        var config = Data.BaseGame_Configs_Main_Sub["Share", "ShareImageURL"];
        // The URL is returned exactly as stored, without the integer conversion the other getters
        // apply.
        return config.Value;
    }

    public int GetRankingRequestDelay()
    {
        var config = Data.BaseGame_Configs_Main_Sub["Ranking", "RequestDelay"];
        return Convert.ToInt32(config.Value);
    }
}
