/*
 * Tracks which one-shot tutorials still need to be shown, and opens the matching tutorial popup
 * the first time each one is asked for. The tutorial state is a map from key to bool, saved as
 * JSON in a file under the main storage path. The lazily created singleton seeds every json_keys
 * entry as true, then Load overlays the saved values, or writes a fresh file when none exists.
 * IsTuto is the gate: it returns true once per key until Delete resets it, saving false
 * immediately. The Blitz tutorial runs separately through TutoBlitzState and three callbacks that
 * PlayTutoBlitz hands to the Blitz popup.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

[System.Serializable]
public class TutorialPageInfo
{
    public GameObject[] Infos;
}

[System.Serializable]
public class TutorialGuide
{
    public GameObject btnSkip;
    public GameObject btnNext;
    public UISprite sprite;
    public UILabel label;
}


public class TutorialManager
{
	/// <summary>
	/// Only the first four members map to json_keys entries, by numeric value; IsTuto returns false
	/// for every later member, so PlayTuto never opens a popup for them.
	/// </summary>
	public enum TutoType
	{
		Tutorial = 0,
		BlitzRule,
		MultiRule,
		ChallengeRule,

		AchieveDailyQuestDone,
		AchieveDailyQuestIng,
		AchieveDone,
		AchieveIng,
		Achievement,
		AchieveNickNameList,
		CharEquipManaging,
		CharSelectTap,
		EquipManaging,
		EquipSelectTap,
		FriendInvite,
		FriendList,
		FriendMessenger,
		MailFriend,
		MailGM,
		Option,
		ShopDai,
		ShopGacha,
		ShopGold,
		ShopSpecial,
		ShopStamina,
	
		Count,
	}

	public enum StateTuto
	{
		None,
		Blitz,
	}

	/// <summary>
	/// Each entry is both the saved JSON key and the popup name passed to PlayPopup, and its order
	/// must match TutoType, e.g. BlitzRule (1) selects PanelOutTutorialBlitzRule.
	/// </summary>
	private readonly string[] json_keys = new string[]
	{
		"tutorial",
		"PanelOutTutorialBlitzRule",
		"PanelOutTutorialMultiRule" ,
		"PanelOutTutorialChallenge" ,
	};

	public System.Action onSelectBlitz;
	public System.Action onBlitzItemSelect;
	public System.Action onBlitzStart;

    public int tempID = 0;

    private static TutorialManager m_instance;
    private Dictionary<string, bool> m_dictTuto = new Dictionary<string, bool>();

    public StateTuto TutoBlitzState
    {
        get;
        set;
    }

    public bool IsPlayTutoBlitz
    {
        get
        {
            return TutoBlitzState != StateTuto.None;
        }
    }

	/// <summary>
	/// Seeding must come before Load, because LoadJson only overwrites keys that are already
	/// present; a missing or unreadable file therefore leaves every tutorial marked as not yet
	/// shown.
	/// </summary>
	public TutorialManager()
    {
		for( int i = 0; i < json_keys.Length; ++i )
		{
			if( !m_dictTuto.ContainsKey( json_keys[i] ) )
			{
				m_dictTuto.Add( json_keys[i], true ); 
			}
		}

		Load(); 
	}

    public static TutorialManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new TutorialManager();
            }

            return m_instance;
        }
    }

    /// <summary>
    /// On the first run IsTuto consumes the Tutorial flag and arms the Blitz tutorial; on later
    /// runs TutoBlitzState keeps its default of None.
    /// </summary>
    public void Init()
    {
        if(IsTuto(TutoType.Tutorial))
        {      
            TutoBlitzState = StateTuto.Blitz;
        }    
    }

	/// <summary>
	/// Returns null when the tutorial was already shown or the type has no key; otherwise the flag
	/// is saved as false before the popup opens.
	/// </summary>
	public UIPopupPanelTutorial PlayTuto( TutoType tutoType, System.Action onAction = null )
    {
		if(IsTuto( tutoType ) )
        {
			UIPopupPanelTutorial tuto = UIPopupPanelManager.PlayPopup(json_keys[( int )tutoType], PopupAttribute.None) as UIPopupPanelTutorial;
			tuto.Play(0, onAction);
			return tuto;
        }

		return null;
    }

    public void ClearBlitzAction()
    {
        onSelectBlitz = null;
        onBlitzItemSelect = null;
        onBlitzStart = null;
    }

    public void NextPlayTutoBlitz()
    {
        PlayTutoBlitz(true, true);
    }

    /// <summary>
    /// Does nothing while TutoBlitzState is None. isCollider true uses PopupAttribute.None and
    /// false uses Black. The three callbacks are assigned as they stand at call time, so set them
    /// first. isNext chooses PlayNext over Play(0).
    /// </summary>
    public void PlayTutoBlitz(bool isNext = false, bool isCollider = true)
    {
        PopupAttribute attribute = (isCollider) ? (PopupAttribute.None) : (PopupAttribute.Black);
        UIPopupPanelTutorial _tutorial = null;

        if (TutoBlitzState != StateTuto.None)
        {
            UIPopupPanelTutorialBlitz tuto = UIPopupPanelManager.PlayPopup<UIPopupPanelTutorialBlitz>(attribute);
            tuto.onSelectBlitz = onSelectBlitz;
            tuto.onBlitzItemSelect = onBlitzItemSelect;
            tuto.onBlitzStart = onBlitzStart;
            
            _tutorial = tuto;

            if (isNext == false)
            {
                _tutorial.Play(0, null);
            }
            else
            {
                _tutorial.PlayNext();
            }
        }            
    }

    /// <summary>
    /// Afterwards PlayTutoBlitz does nothing until TutoBlitzState is set again.
    /// </summary>
    public void ClaerBlitz()
    {
        TutoBlitzState = StateTuto.None;
        ClearBlitzAction();
    }

    /// <summary>
    /// An existing but empty file keeps the seeded defaults in memory without rewriting the file.
    /// </summary>
    public void Load()
    {
        string path = GetTutoFilePath();
        
        if (File.Exists(path))
        {
            byte[] bytes = File.ReadAllBytes(path);
            string json = Utility.ToString(bytes);

            if (string.IsNullOrEmpty(json) == false)
            {
                LoadJson(json);
            }
        }
        else
        {
            Save();
        }
    }

    /// <summary>
    /// FileMode.Create truncates any existing file, so each save rewrites the whole map.
    /// </summary>
    public void Save()
    {
        string path = GetTutoFilePath();
        byte[] bytes = Utility.ToByteArray(MakeJson());

        FileStream file = new FileStream(path, FileMode.Create);
        if (file != null)
        {
            file.Write(bytes, 0, bytes.Length);
            file.Close();
        }
    }

    /// <summary>
    /// After removing the file, this resets every key to true and calls Load, which finds no file
    /// and saves the defaults.
    /// </summary>
    public void Delete()
    {
        string path = GetTutoFilePath();
        
        if (File.Exists(path) == true)
        {
            File.Delete(path);
        }

        if (0 < m_dictTuto.Count)
        {
            m_dictTuto.Clear();

			for( int i = 0; i < json_keys.Length; ++i )
			{
				if( !m_dictTuto.ContainsKey( json_keys[i] ) )
				{
					m_dictTuto.Add( json_keys[i], true ); 
				}
			}

			Load();
        }
    }

    private void LoadJson(string json)
    {
        // Other content than a JSON object at the top level is read as no keys.
        Dictionary<string, object> dic = MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
        if (null == dic)
            return;

		// Only keys listed in json_keys are read; any other keys in the file are ignored.
		for( int i = 0; i < json_keys.Length; ++i )
		{
			if( dic.ContainsKey( json_keys[i] ) == true )
			{
				m_dictTuto[json_keys[i]] = System.Convert.ToBoolean(dic[json_keys[i]]);
			}
		}
    }

    /// <summary>
    /// Serializes every map entry, which after construction is exactly the json_keys set.
    /// </summary>
    private string MakeJson()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();

        foreach (KeyValuePair<string, bool> pair in m_dictTuto)
        {
            dic.Add(pair.Key, pair.Value);
        }

        return MiniJSON.Json.Serialize(dic);
    }

    private string GetTutoFilePath()
    {
        string fileName = GetTutoFileName();
        return Path.Combine(CommonDefine.GetMainStoragePath(), fileName);
    }

    private string GetTutoFileName()
    {
		return "tutorial";
    }

	public bool IsTuto( TutoType tutoType )
	{
		if( ( int )tutoType >= json_keys.Length )
		{
			return false;
		}

		return IsTuto( json_keys[( int )tutoType]);
	}

    /// <summary>
    /// Unknown keys return false without saving. A true flag returns true and is saved as false at
    /// once, so a second call for the same key returns false.
    /// </summary>
    public bool IsTuto(string key)
    {
        if (m_dictTuto.ContainsKey(key))
        {
			if( m_dictTuto[key] == false ) 
			{
				return false;
			}

			//한번 실행 시키고 다시 갱신.
			m_dictTuto[key] = false; 
			Save();

			return true;
        }

        return false;
    }
}
