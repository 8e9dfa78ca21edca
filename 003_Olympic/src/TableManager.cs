/*
 * Gives one access point to the game's data tables. The first read of Instance builds the manager,
 * registers each table type and loads a fixed list of table files into the base DataManager
 * through Galnevex_Xts. Each table wrapper then reads its rows from that shared Data. The table
 * properties look a table up by its class name and create it through AddTable when it is not
 * found.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using DesignTool.Client;
using BraveRix;
using BaseCommon;

public class TableManager : BaseCommon.DataManager {


	#region [ Version Instance ]
	
	private static TableManager m_instance = null;
	public static TableManager Instance
	{
		get
		{
			// m_instance is set before Init runs, so when LoadLocalDatas reaches back through
			// Instance it gets this same object instead of building a second one.
			if(m_instance == null)
			{
				m_instance = new TableManager( );
				m_instance.Init( );	
			}
			
			return m_instance;
		}
	}
	#endregion

	/// <summary>
	/// The main storage path, with a trailing slash added, is passed to the base DataManager.
	/// </summary>
	public TableManager() : base(CommonDefine.GetMainStoragePath() + "/")
	{

	}
	
	/// <summary>
	/// Keyed by the table class name that typeof(T).Name gives.
	/// </summary>
	private Dictionary<string, BaseTable> m_dictTable = new Dictionary<string, BaseTable>();

	public void FakeInitialize()
	{
	}

	
	private void Init()
	{
		AddTable<ShopTable>();
		AddTable<ShopPackageTable>();
        AddTable<ConfigTable>();
		AddTable<CountryTable>();
		AddTable<EquipTable>();
		AddTable<SkeetLevelTable>();
		AddTable<ArcheryLevelTable>();
		AddTable<FootballLevelTable>();
		AddTable<BasketballLevelTable>();
		AddTable<TennisLevelTable>();
		AddTable<TableTennisLevelTable>();

		LoadLocalDatas();
	}

	private T AddTable<T>() where T : BaseTable, new()
	{
		T table = BaseTable.Create<T>( this );
        if(table == null)
            m_dictTable.Add(typeof(T).Name, table);
		return table;
	}

	private T GetTable<T>() where T : BaseTable, new()
	{
		BaseTable baseTable = null;
		// TryGetValue leaves baseTable null when the name is absent, and that null leads to
		// building a new table.
		m_dictTable.TryGetValue( typeof(T).Name, out baseTable);
		if( baseTable == null )
		{
			baseTable = AddTable<T>();
		}
	
		// The as cast gives null if the stored table has a different type.
		return (baseTable != null ? baseTable as T : null);
	}
	
	public void LoadLocalDatas()
	{
		List<string> xts_list = new List<string>();

		xts_list.Add("bt_difficult_level");
		xts_list.Add("bt_game_config");
		xts_list.Add("bt_medal_point");
		xts_list.Add("bt_ranking");
		xts_list.Add("bt_reward_center");
		xts_list.Add("bt_shop");
		xts_list.Add("bt_shop_package");
		xts_list.Add("bt_country_code");
		xts_list.Add("bt_consumableitem");
		xts_list.Add("bt_equip");
		xts_list.Add("bt_skeet");
		xts_list.Add("bt_archery");
		xts_list.Add("bt_football");
		xts_list.Add("bt_basketball");
		xts_list.Add("bt_tennis");
		xts_list.Add("bt_tabletennis");

		foreach(string xts_name in xts_list)
		{
			try
			{
				// Each file is read from "Temp/" plus its name and handed to OnLoadData with a
				// VersionData named after the file.
				using (XmlReader xr = Galnevex_Xts.XtsToXmlReader("Temp/" + xts_name, true))
				{
					DesignTool.Client.BaseData.VersionData data = new DesignTool.Client.BaseData.VersionData();
					data.Name = xts_name;
					
					TableManager.Instance.OnLoadData(data, xr);
				}
				
				// IsLoaded becomes true after the first file that loads without throwing, and an
				// exception from one file is caught so the remaining files are still tried.
				TableManager.Instance.IsLoaded = true;
                
			}
			catch (System.Exception)
			{
			}
		}
	}

	#region [ Table ]
	
	public ShopTable ShopTable
	{
		get
		{
			return GetTable<ShopTable>();
		}
	}

    public ShopPackageTable ShopPackageTable
	{
		get
		{
			return GetTable<ShopPackageTable>();
		}
	}

	public ConfigTable GameConfig
	{
		get
		{
			return GetTable<ConfigTable>();
		}
	}

	public CountryTable Country
	{
		get
		{
			return GetTable<CountryTable>();
		}
	}

	public EquipTable Equip
	{
		get
		{
			return GetTable<EquipTable>();
		}
	}

	public SkeetLevelTable SkeetLevel
	{
		get
		{
			return GetTable<SkeetLevelTable>();
		}
	}

	public ArcheryLevelTable ArcheryLevel
	{
		get
		{
			return GetTable<ArcheryLevelTable>();
		}
	}

	public FootballLevelTable FootballLevel
	{
		get
		{
			return GetTable<FootballLevelTable>();
		}
	}

	public BasketballLevelTable BasketballLevel
	{
		get
		{
			return GetTable<BasketballLevelTable>();
		}
	}

	public TennisLevelTable TennisLevel
	{
		get
		{
			return GetTable<TennisLevelTable>();
		}
	}

	public TableTennisLevelTable TableTennisLevel
	{
		get
		{
			return GetTable<TableTennisLevelTable>();
		}
	}
	#endregion
}
