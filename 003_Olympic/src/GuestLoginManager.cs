/*
 * Limits guest play to guestlogin_play_count games inside a rolling window of oneday_second,
 * measured in Utility.CurrentUtcTime values. The lazily created singleton loads saved timestamps
 * once in its constructor. PlayGame records a new timestamp and saves it, and every count read
 * first drops timestamps that have left the window.
 */
using System.Collections.Generic;
using System.IO;

using Olympic.Common;
using MiniJSON;

public class GuestLoginManager
{
    public const int guestlogin_play_count = 5;
    public const int oneday_second = 86400;    

    private static GuestLoginManager m_instance;

	public string json_time = "time";
	Queue<int> m_qPlayTime = new Queue<int>();
	
	private GuestLoginManager()
    {
        Load();
    }
    public static GuestLoginManager Instance
    {
        get
        {
            if(m_instance == null)
            {
                m_instance = new GuestLoginManager();
            }
            return m_instance;
        }
    }
	/// <summary>
	/// Returns eSport.None when no plays remain; otherwise it records the current time, saves, and
	/// picks a random sport.
	/// </summary>
	public eSport PlayGame()
	{
		if(RemainCount == 0)
		{
			return eSport.None;
		}
		
		int currentTime = Utility.CurrentUtcTime();
		m_qPlayTime.Enqueue(currentTime);
		
		Save();
		
		return MakeNextGame();
	}

	private void Load()
    {
		m_qPlayTime.Clear();

        string filePath = GetGuestLoginFilePath();
        if(File.Exists(filePath))
        {
            byte[] fileData = File.ReadAllBytes(filePath);
		    string jsonString = Utility.ToString(fileData);
            if(!string.IsNullOrEmpty(jsonString))
            {
                LoadJson(jsonString);    
            }
        }
    }

    private void LoadJson(string json)
    {
        var dic = Json.Deserialize(json) as Dictionary<string, object>;
        if(null != dic && dic.ContainsKey(json_time))
		{
			// The file holds an object whose time key maps to a list of integer timestamps, e.g.
			// {"time":[1000,2000]}.
			List<object> list = (List<object>)dic[json_time];
            foreach(object obj in list)
			{
				int time = System.Convert.ToInt32(obj);
				m_qPlayTime.Enqueue(time);
			}
        }

		UpdateTimeQueue();
    }

    private void Save()
    {
		UpdateTimeQueue();

        string filePath = GetGuestLoginFilePath();
        byte[] data = Utility.ToByteArray(MakeJson());
        // FileMode.Create replaces any existing file, so the file holds only the pruned queue.
        var stream = new FileStream(filePath, FileMode.Create);
        if(stream != null)
        {
            stream.Write(data, 0, data.Length);
            stream.Close();
        }
    }

    private string MakeJson()
    {
        var dic = new Dictionary<string, object>();
		
		List<int> playTimeList = new List<int>(m_qPlayTime);
		dic.Add(json_time, playTimeList);
		
        return Json.Serialize(dic);
    }

    private string GetGuestLoginFilePath()
    {
        string fileName = GetGuestLoginFileName();
        return Path.Combine(CommonDefine.GetMainStoragePath(), fileName);
    }
    private string GetGuestLoginFileName()
    {
        return "guest";
    }

	
	private void UpdateTimeQueue()
	{
		int currentTime = Utility.CurrentUtcTime();
		while(true)
		{
			if(m_qPlayTime.Count == 0)
			{
				break;
			}
			
			int time = m_qPlayTime.Peek();
			// Timestamps are enqueued in time order, so only the front needs checking. A timestamp
			// of 1000 expires once the current time reaches 87400.
			if(time + oneday_second > currentTime)
			{
				break;
			}
			
			m_qPlayTime.Dequeue();
		}
	}

	private eSport MakeNextGame()
	{
		eSport[] games = {
			eSport.Skeet,
			eSport.Football,
			eSport.Tennis,
			eSport.Archery,
			eSport.TableTennis,
			eSport.Basketball
		};
		// Random.Range with int bounds excludes the maximum, so each of the six sports has an
		// equal chance.
		return games[UnityEngine.Random.Range(0, games.Length)];
	}
	
	public int CurrentCount 
	{
		get
		{
			UpdateTimeQueue();
			return m_qPlayTime.Count;
		}
	}
	/// <summary>
	/// With three timestamps still in the window, RemainCount is 5 - 3 = 2.
	/// </summary>
	public int RemainCount { get { return guestlogin_play_count - CurrentCount; } }
}
