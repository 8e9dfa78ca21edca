/*
 * Wraps Google Play Games sign-in and achievements in a single MonoBehaviour. Instance finds or
 * creates the object, and OnEnable and OnDisable attach and detach handlers on the GPGManager
 * events. Login starts authentication and stores a callback that the success or failure handler
 * fires once. On success the handler also sets m_isLogin and fetches achievement metadata, which
 * SetAchievement searches to choose between unlocking and incrementing.
 */
using System;
using System.Collections.Generic;
using System.Text;

using UnityEngine;

using Prime31;

using Olympic.Common;

/// <summary>
/// Google play game service manager.
/// </summary>
public class GooglePlayGameServiceManager : MonoBehaviour
{
	public static GooglePlayGameServiceManager Instance
	{
		get
		{
			if(null == m_instance)
			{
				// Prefers an existing component in the scene; only a newly created object is
				// marked DontDestroyOnLoad.
				m_instance = FindObjectOfType(typeof(GooglePlayGameServiceManager)) as GooglePlayGameServiceManager;
				
				if(null == m_instance)
				{
					GameObject obj = new GameObject("GooglePlayGameServiceManager");
					m_instance = obj.AddComponent<GooglePlayGameServiceManager>();
					
					DontDestroyOnLoad(obj);
				}
				
				return m_instance;
			}
			else
			{
				return m_instance;
			}
		}
	}

	private static GooglePlayGameServiceManager m_instance;
	
	
	/// <summary>
	/// Handlers are attached while the component is enabled and removed in OnDisable, so a disabled
	/// manager receives no events.
	/// </summary>
	void OnEnable()
	{
		// Listen to all impoirtant events

		GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent += authenticationFailedEvent;
		GPGManager.unlockAchievementFailedEvent += unlockAchievementFailedEvent;
		GPGManager.unlockAchievementSucceededEvent += unlockAchievementSucceededEvent;
		GPGManager.incrementAchievementFailedEvent += incrementAchievementFailedEvent;
		GPGManager.incrementAchievementSucceededEvent += incrementAchievementSucceededEvent;
	}

	void OnDisable()
	{
	
		GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
		GPGManager.unlockAchievementFailedEvent -= unlockAchievementFailedEvent;
		GPGManager.unlockAchievementSucceededEvent -= unlockAchievementSucceededEvent;
		GPGManager.incrementAchievementFailedEvent -= incrementAchievementFailedEvent;
		GPGManager.incrementAchievementSucceededEvent -= incrementAchievementSucceededEvent;
	}

	void Awake()
	{
		// Awake overwrites the static reference, so the most recently awakened component becomes
		// Instance.
		m_instance = this;
	}

	// Use this for initialization
	void Start()
	{
		PlayGameServices.enableDebugLog(false);
	}
	
	#region Init and Set
	
	//https://play.google.com/apps/publish/Home?hl=ko 에서 앱 아이디 등록해주어야 한다.
	private readonly string[] m_achievementId = 
	{
		// Common achievements
		"ACHIEVEMENT_ID_01",
		"ACHIEVEMENT_ID_02",
		"ACHIEVEMENT_ID_03",
		"ACHIEVEMENT_ID_04",
		"ACHIEVEMENT_ID_05",
		"ACHIEVEMENT_ID_06",
		"ACHIEVEMENT_ID_07",
		"ACHIEVEMENT_ID_08",
		"ACHIEVEMENT_ID_09",
		"ACHIEVEMENT_ID_10",
		"ACHIEVEMENT_ID_11",
		"ACHIEVEMENT_ID_12",
		"ACHIEVEMENT_ID_13",
		"ACHIEVEMENT_ID_14",
		"ACHIEVEMENT_ID_15",
		"ACHIEVEMENT_ID_16",
		"ACHIEVEMENT_ID_17",
		"ACHIEVEMENT_ID_18",
		"ACHIEVEMENT_ID_19",
		"ACHIEVEMENT_ID_20",
		"ACHIEVEMENT_ID_21",
		"ACHIEVEMENT_ID_22",
		"ACHIEVEMENT_ID_23",
		"ACHIEVEMENT_ID_24",
		"ACHIEVEMENT_ID_25",
		"ACHIEVEMENT_ID_26",
		"ACHIEVEMENT_ID_27",
		"ACHIEVEMENT_ID_28",
		"ACHIEVEMENT_ID_29",
		"ACHIEVEMENT_ID_30",
		"ACHIEVEMENT_ID_31",
	};
	
	#endregion
	
	#region Private
	
	private bool m_isLogin 									= false;
	
	private Queue<CommonDefine.AchievementType> m_queueAchievement 	= new Queue<CommonDefine.AchievementType>();
	
	/// <summary>
	/// GetAllAchievementMetadata fills this after sign-in, and SetAchievement searches it by
	/// achievement ID.
	/// </summary>
	private List<GPGAchievementMetadata> m_achievementMetadata;
	
	#endregion
	
	/// <summary>
	/// Login the specified loginCallback.
	/// </summary>
	/// <param name="loginCallback">Login callback.</param>
	public void Login(Action<string> loginCallback)
	{
		// The callback is stored before authenticating because the result arrives later through
		// the event handlers.
		onResponseLoginCallback = loginCallback;
		
		if(!m_isLogin)
		{
			PlayGameServices.authenticate();	
		}else
		{
			// When already signed in, this reports success at once with an empty error string.
			onResponseLoginCallback(string.Empty);
		}
		
	}
	
	public void ShowAchievement()
	{
		if(m_isLogin)
		{
			PlayGameServices.showAchievements();	
		}
		else
		{
			// Without a session, this starts authentication instead of showing the achievement
			// screen.
			PlayGameServices.authenticate();	
		}
	}
	
	
	public void SetAchievement(CommonDefine.AchievementType type, double point)
	{
		// Achievements are skipped when not signed in or when the account is in offline mode.
		if(!m_isLogin || AccountManager.Instance.IsOfflineMode)
		{
			return;
		}
		
		Action action = () =>
			{
				// The enum's integer value indexes m_achievementId, so each AchievementType value
				// must lie within 0 to 30 for the 31 IDs.
				string identifier = m_achievementId[(int)type];
				
				GPGAchievementMetadata data = m_achievementMetadata.Find((GPGAchievementMetadata mdata) =>
				{
					return (identifier == mdata.achievementId);
				});
				
				if(null != data)
				{
					// Metadata type 0 is treated as a one-step unlock. Any other type, or an ID
					// missing from the metadata, is incremented by 1.
					if(0 == data.type)
					{
						PlayGameServices.unlockAchievement(identifier, true);
					}
					else
					{
						PlayGameServices.incrementAchievement(identifier, 1);
					}
				}
				else
				{
					PlayGameServices.incrementAchievement(identifier, 1);
				}	
			};
		
		// The work runs through a coroutine with zero delay rather than inline.
		StartCoroutine(IngameUtility.DelayCall(action, 0.0f));
	}
	
	void authenticationSucceededEvent( string param )
	{
		m_isLogin = true;
		
		ResponseLoginCallback(string.Empty);
		
		GetAllAchievementMetadata();
	}
	
	void unlockAchievementSucceededEvent( string achievementId, bool newlyUnlocked)
	{
		
		
		GetAllAchievementMetadata();
	}
	
	void incrementAchievementSucceededEvent(string achievementId, bool newlyUnlocked)
	{
		
		GetAllAchievementMetadata();
	}
	
	void authenticationFailedEvent( string error )
	{
		m_isLogin = false;
		
		ResponseLoginCallback(error);
	}
	
	void unlockAchievementFailedEvent(string achievementId ,string error)
	{
	}
	
	
	void incrementAchievementFailedEvent(string achievementId, string error)
	{
	}
	
	void GetAllAchievementMetadata()
	{
		// Fetches only while the cached list is null or empty, so success events after the first
		// non-empty fetch reuse the cache.
		if (null == m_achievementMetadata || 0 == m_achievementMetadata.Count)
		{
			StringBuilder logBuilder = new StringBuilder();
			m_achievementMetadata = PlayGameServices.getAllAchievementMetadata();
		}
	}
	
	
	
	Action<string> onResponseLoginCallback;
	private void ResponseLoginCallback(string error)
	{
		if(null != onResponseLoginCallback)
		{
			onResponseLoginCallback(error);
		}
		
		// Cleared after firing, so each stored callback runs at most once per authentication
		// result.
		onResponseLoginCallback = null;
	}
}
