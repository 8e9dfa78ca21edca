/*
 * Holds the user's audio, push, language and two item settings, plus per-sport tutorial play
 * counts, in one lazily created singleton. These are persisted as JSON in a file named option
 * under the main storage path. The constructor loads that file once. Setters change memory, and
 * the audio and language setters also apply the change at once, while the tutorial methods write
 * the file immediately. Setting changes reach disk only when a caller invokes Save, which rewrites
 * the whole file from the current state through MakeJson.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public class OptionManager
{
    private const string json_bgm = "bgm";
    private const string json_effect = "effect";
    private const string json_push = "push";
    private const string json_night_push = "night_push";
    private const string json_language = "language";
    private const string json_tutorial = "tutorial";
    private const string json_ingamechancestart = "chancestart";
    private const string json_ingamechanceup = "chanceup";


    /// <summary>
    /// In-memory copy of every setting that MakeJson writes, apart from the tutorial counts kept in
    /// their own list.
    /// </summary>
    private struct OptionInformation
    {
        public bool isBgm;
        public bool isEffect;
        public bool isPush;
        public bool isNightPush;
        public int  languageIndex;
        public bool isChanceStart;
        public bool isChanceUp;
    }
    
    private OptionInformation   m_optionInformation;
    /// <summary>
    /// MakeJson does not write this flag. It is true only on a run that finds no option file, and
    /// it stays false after any load of an existing file.
    /// </summary>
    private bool                m_isOutTutorial;
    /// <summary>
    /// Indexed by (int)eSport. After a normal load it holds seven counts, indices 0 to 6. It stays
    /// empty when the option file exists but reads as empty.
    /// </summary>
    private List<int>           m_listTutorialPlayCount = new List<int>();

	private static OptionManager m_instance;

    private OptionManager()
    {
        // Reading the file here means every later getter sees loaded values. Load is not called
        // again for the life of the instance.
        Load();
    }

	// OptionManager 인스턴스 접근
	public static OptionManager Instance
	{
		get
		{
			if (m_instance == null) 
			{
				m_instance = new OptionManager();
			}
			return m_instance;
		}
	}

    public void SetBgm(bool isOn)
    {
        // Applies the change to the audio player first, then records it. Neither this setter nor
        // the other setters call Save.
        AudioManager.Instance.BGAOnOff(isOn);
        m_optionInformation.isBgm = isOn;
    }

    public void SetEffect(bool isOn)
    {
        AudioManager.Instance.EffectOnOff(isOn);
        m_optionInformation.isEffect = isOn;
    }

    public void SetPush(bool isOn)
    {
        m_optionInformation.isPush = isOn;
    }
    public void SetNightPush(bool isOn)
    {
        m_optionInformation.isNightPush = isOn;
    }

    public void SetLanguageIndex(int languageIndex)
    {
        m_optionInformation.languageIndex = languageIndex;

        // Casts the index to CommonDefine.LanguageType without a range check and applies it to
        // labels at once.
        UILabel.SetCurrentLabelLanguage((CommonDefine.LanguageType)languageIndex);        
    }

    public void SetChanceStartItem(bool bUsing)
    {
        m_optionInformation.isChanceStart = bUsing;
    }

    public void SetChanceUpItem(bool bUsing)
    {
        m_optionInformation.isChanceUp = bUsing;
    }

    public void PlayTutorial(Olympic.Common.eSport _game)
    {
        // Ignores eSport.None and any index past the list, so an empty list turns every call into
        // a no-op. A valid call increments the count and saves at once.
        if (_game == Olympic.Common.eSport.None ||
            (int)_game >= m_listTutorialPlayCount.Count)
        {
            return;
        }

        ++m_listTutorialPlayCount[(int)_game];
        Save();
    }

    public int GetPlayTutorialCount(Olympic.Common.eSport _game)
    {
        if (_game == Olympic.Common.eSport.None ||
            (int)_game >= m_listTutorialPlayCount.Count)
        {
            return 0;
        }
        return m_listTutorialPlayCount[(int)_game];
    }

    public bool IsPlayTutorial(Olympic.Common.eSport _game)
    {
        if (_game == Olympic.Common.eSport.None ||
            (int)_game >= m_listTutorialPlayCount.Count)
        {
            return false;
        }

        // True while the sport has been played fewer than CommonDefine.tutorial_play_count times.
        // Out-of-range sports return false.
        return m_listTutorialPlayCount[(int)_game] < CommonDefine.tutorial_play_count;
    }

    public void ClearTutotialAll()
    {
        // Zeroes the counts in place, keeping the list length, then persists.
        for (int i = 0; i < m_listTutorialPlayCount.Count; ++i)
        {
            m_listTutorialPlayCount[i] = 0;
        }
        Save();
    }

    public bool GetIsOutTutorial()
    {
        return m_isOutTutorial;
    }

    public void SetIsOutTutorial()
    {
        // Clears the flag. Saving also makes sure the option file exists, so later launches take
        // the load path, where the flag stays false.
        m_isOutTutorial = false;
        Save();
    }

    private void Load()
    {
        string filePath = GetOptionFilePath();
        if (File.Exists(filePath) == true)
        {
            byte[] bytes = File.ReadAllBytes(filePath);
            string json = Utility.ToString(bytes);
            // An existing but empty file skips LoadJson entirely. That leaves every flag false,
            // the language at 0 and the tutorial list empty.
            if (string.IsNullOrEmpty(json) == false)
            {
                LoadJson(json);
            }
        }
        else
        {

            // Fresh-install defaults: audio and push on, language 0, both item flags off, seven
            // zero tutorial counts. Nothing is saved here, so the file first appears on the first
            // Save.
            m_optionInformation.isBgm = true;
            m_optionInformation.isEffect = true;
            m_optionInformation.isPush = true;
            m_optionInformation.isNightPush = true;
            m_optionInformation.languageIndex = 0;
            m_optionInformation.isChanceUp = false;
            m_optionInformation.isChanceStart = false;

            for (int i = 0; i <= 6; ++i)
            {
                m_listTutorialPlayCount.Add(0);
            }
            
            m_isOutTutorial = true;
        }
    }

    private void LoadJson(string json)
    {
        // A file that holds no JSON object reads as empty. A missing key falls back to the same
        // default as a fresh install.
        Dictionary<string, object> data = MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
        if (null == data)
            data = new Dictionary<string, object>();
        if (data.ContainsKey(json_bgm))
        {
            m_optionInformation.isBgm = Convert.ToBoolean(data[json_bgm]);
        }
        else
        {
            m_optionInformation.isBgm = true;
        }

        if (data.ContainsKey(json_effect))
        {
            m_optionInformation.isEffect = Convert.ToBoolean(data[json_effect]);
        }
        else
        {
            m_optionInformation.isEffect = true;
        }

        if (data.ContainsKey(json_push))
        {
            m_optionInformation.isPush = Convert.ToBoolean(data[json_push]);
        }
        else
        {
            m_optionInformation.isPush = true;
        }

        if (data.ContainsKey(json_night_push))
        {
            m_optionInformation.isNightPush = Convert.ToBoolean(data[json_night_push]);
        }
        else
        {
            m_optionInformation.isNightPush = true;
        }

        if (data.ContainsKey(json_language))
        {
            m_optionInformation.languageIndex = Convert.ToInt32(data[json_language]);
        }
        else
        {
            m_optionInformation.languageIndex = 0;
        }

        if (data.ContainsKey(json_ingamechancestart))
        {
            m_optionInformation.isChanceStart = Convert.ToBoolean(data[json_ingamechancestart]);
        }
        else
        {
            m_optionInformation.isChanceStart = false;
        }

        if (data.ContainsKey(json_ingamechanceup))
        {
            m_optionInformation.isChanceUp = Convert.ToBoolean(data[json_ingamechanceup]);
        }
        else
        {
            m_optionInformation.isChanceUp = false;
        }

        if (data.ContainsKey(json_tutorial))
        {
            // The cast throws if the value is not a JSON array. The loop pads or trims the array
            // to seven counts, so a saved [2, 1] becomes [2, 1, 0, 0, 0, 0, 0] and an eighth entry
            // is dropped.
            List<object> listData = (List<object>)data[json_tutorial];
            int count = listData.Count;

            for (int i = 0; i <= 6; ++i)
            {
                if (i < count)
                    m_listTutorialPlayCount.Add(Convert.ToInt32(listData[i]));
                else
                    m_listTutorialPlayCount.Add(0);
            }
        }
        else
        {
            for (int i = 0; i <= 6; ++i)
            {
                m_listTutorialPlayCount.Add(0);
            }
        }
    }

    public void Save()
    {
        string filePath = GetOptionFilePath();
        byte[] saveData = Utility.ToByteArray(MakeJson());
        // FileMode.Create truncates an existing file, so each Save replaces the whole previous
        // content.
        FileStream fs = new FileStream(
            filePath,
            FileMode.Create );
        if (fs != null)
        {
            fs.Write(saveData, 0, saveData.Length);
            fs.Close();
        }
    }

    private string MakeJson()
    {
        Dictionary<string, object> dictionary = new Dictionary<string, object>();

        dictionary.Add(json_bgm, m_optionInformation.isBgm);
        dictionary.Add(json_effect, m_optionInformation.isEffect);
        dictionary.Add(json_push, m_optionInformation.isPush);
        dictionary.Add(json_night_push, m_optionInformation.isNightPush);
        dictionary.Add(json_language, m_optionInformation.languageIndex);

        // The list serializes as a JSON array, the shape LoadJson reads back as List<object>.
        // m_isOutTutorial is not written.
        dictionary.Add(json_tutorial, m_listTutorialPlayCount);
        
        dictionary.Add(json_ingamechancestart, m_optionInformation.isChanceStart);
        dictionary.Add(json_ingamechanceup, m_optionInformation.isChanceUp);

        return MiniJSON.Json.Serialize(dictionary);
    }

    private string GetOptionFilePath()
    {
        string fileName = GetOptionFileName();
        return Path.Combine(CommonDefine.GetMainStoragePath(), fileName);
    }

    private string GetOptionFileName()
    {
        return "option";
    }

    public bool IsBgm
    {
        get
        {
            return m_optionInformation.isBgm;
        }
    }

    public bool IsEffect
    {
        get
        {
            return m_optionInformation.isEffect;
        }
    }

    public bool IsPush
    {
        get
        {
            return m_optionInformation.isPush;
        }
    }

    public bool IsNightPush
    {
        get
        {
            return m_optionInformation.isNightPush;
        }
    }

    public int LanguageIndex
    {
        get
        {
            return m_optionInformation.languageIndex;
        }
    }

    public bool IsChanceStartUsing
    {
        get
        {
            return m_optionInformation.isChanceStart;
        }
    }
    
    public bool IsChanceUpUsing
    {
        get
        {
            return m_optionInformation.isChanceUp;
        }
    }
}
