/*
 * Keeps the values a user can change (player name and best scores for three sports) as string
 * key/value pairs in one lazily created instance, saved as a JSON file. The first access to
 * Instance runs the private constructor, which calls Load. If the save file exists, Load copies
 * its JSON object entries into the dictionary. If there is no file, it seeds a default name and a
 * score of "0" for each sport. The typed getters parse the stored text on every read. Changes stay
 * in memory until Save writes the whole dictionary back to disk.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

using Olympic.Common;

/// <summary>
/// ゲームで設定可能な項目のシングルトンデータ管理クラス
/// アプリ利用者によって変更できる値群を集中管理させる
/// </summary>
public class GameSettingManager {

    /// <summary>
    /// These keys are both the dictionary keys and the JSON field names in the save file, so
    /// renaming one orphans any value already saved under the old name.
    /// </summary>
    public const string json_name = "name";
    public const string json_score_skeet = "scoreskeet";
    public const string json_score_soccer = "scoresoccer";
    public const string json_score_tabletennis = "scoretabletennis";



    /// <summary>
    /// Set by the first Instance access; the getter does no locking.
    /// </summary>
    private static GameSettingManager m_instance;

    /// <summary>
    /// Every value is stored as text whatever its meaning, and the getters below convert it when it
    /// is read.
    /// </summary>
    private Dictionary<string, string> m_dictSetting = new Dictionary<string, string>();

    private GameSettingManager()
	{
		Load();
    }

    public static GameSettingManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new GameSettingManager();
            }

            return m_instance;
        }
    }

    public void Init()
    {
    }

    public void SetValue(string key, string isOn)
    {
        if (m_dictSetting.ContainsKey(key))
        {
            m_dictSetting[key] = isOn;
        }
        else
        {
            m_dictSetting.Add(key, isOn);
        }
    }

    public string GetValue(string key)
    {
        if (m_dictSetting.ContainsKey(key))
        {
            return m_dictSetting[key];
        }

        // A missing key yields string.Empty, never null.
        return string.Empty;
    }

    public bool GetBoolean(string key)
    {
        if (m_dictSetting.ContainsKey(key))
        {
            // Convert.ToBoolean accepts "True" or "false" in any letter case, and any other
            // non-empty text throws FormatException.
            return System.Convert.ToBoolean(m_dictSetting[key]);
        }

        return false;
    }

    public float GetFloat(string key)
    {
        if (m_dictSetting.ContainsKey(key))
        {
            if (string.IsNullOrEmpty(m_dictSetting[key]))
            {
                return 0.0f;
            }

            // The text is parsed as a double in the current culture. SetScore writes it with
            // float.ToString in the same culture, so for example 12.5 round-trips.
            return (float)System.Convert.ToDouble(m_dictSetting[key]);
        }

        return 0.0f;
    }

    public int GetInt(string key)
    {
        if (m_dictSetting.ContainsKey(key))
        {
            if (string.IsNullOrEmpty(m_dictSetting[key]))
            {
                return 0;
            }
            // Text holding a fraction, such as "12.5" written by SetScore, throws FormatException
            // here, because ToInt32 on a string accepts only whole numbers.
            return System.Convert.ToInt32(m_dictSetting[key]);
        }

        return 0;
    }



    public void Save()
	{
		string name = GetFilePath();
		byte[] data = MakeJson().ToByteArray();
		// FileMode.Create truncates an existing file, so the file always holds only the current
		// full snapshot of the dictionary.
		FileStream file = new FileStream( name, FileMode.Create );
		if( null != file )
		{
			file.Write( data, 0, data.Length );
			file.Close();
		}
    }

	private void Load()
	{
		string filePath = GetFilePath();
		if( File.Exists(filePath) )
		{
			byte[] data = File.ReadAllBytes( filePath );
			string json = Utility.ToString( data );
			// If the file exists but reads as empty, nothing is loaded and no defaults are seeded,
			// so every getter returns its empty or zero fallback.
			if( !string.IsNullOrEmpty( json ) )
			{
				LoadJson( json );
			}
		}
		else
		{
			// The defaults exist only in memory until Save is called.
			m_dictSetting.Add(json_name, "Player");
			m_dictSetting.Add(json_score_skeet, "0");
			m_dictSetting.Add(json_score_soccer, "0");
			m_dictSetting.Add(json_score_tabletennis, "0");
        }
    }


    /***************************
     * スコア取得
     * スコアセット
     ***************************/
    public void SetScore(eSport _sport, float _score)
    {
        // Any other sport value is ignored and nothing is stored.
        switch (_sport)
        {
            case eSport.Skeet:
                SetValue(json_score_skeet,_score.ToString());
                break;

            case eSport.Football:
                SetValue(json_score_soccer,_score.ToString());
                break;

            case eSport.TableTennis:
                SetValue(json_score_tabletennis,_score.ToString());
                break;
        }
    }

    public float GetScore(eSport _sport)
    {
        switch (_sport)
        {
            case eSport.Skeet:
                return GetFloat(json_score_skeet);

            case eSport.Football:
                return GetFloat(json_score_soccer);

            case eSport.TableTennis:
                return GetFloat(json_score_tabletennis);

            default:
                return 0f;
        }
        
    }

    private void LoadJson( string json )
	{
		Dictionary<string, object> data = MiniJSON.Json.Deserialize( json ) as Dictionary<string, object>;
		if( null == data )
		{
			return;
		}
		foreach( var set in data )
		{
			// This runs only from the constructor, while the dictionary is still empty. Each JSON
			// value, whatever its type, is kept as Convert.ToString text.
			m_dictSetting.Add( set.Key, System.Convert.ToString( set.Value ) );
		}
	}
	private string MakeJson()
	{
		Dictionary<string, string> data = new Dictionary<string, string>();
		foreach( var set in m_dictSetting )
		{
			data.Add( set.Key, set.Value );
		}
		return MiniJSON.Json.Serialize(data);
	}

    private string GetFilePath()
	{
		string name = GetFileName();
        // The file is named "SaveData" and sits in the directory returned by
        // CommonDefine.GetMainStoragePath.
        return Path.Combine( CommonDefine.GetMainStoragePath(), name );
	}

	private string GetFileName()
	{
		return "SaveData";
	}
}
