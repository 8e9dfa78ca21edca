using System;
using UnityEngine;

using LGCoreLite;
using LGCoreLite.Error;

/// <summary>
/// Line manager.
/// </summary>
public class LineManager : MonoBehaviour {
	/// <summary>
	/// The SDK's messages reach this object by name, so Awake and the instance getter both force
	/// this name.
	/// </summary>
	private const string gameObjectName = "LineManager";

	public string appId = "YOUR_LINE_APP_ID";
	public int timeoutInterval = 30;
	public LGCLogLevel logLevel = LGCLogLevel.LOG_LEVEL_DEBUG;
	public LGCPhase phase;

	public Action<ErrorCode, string> onResponseCallback;

	public LGCoreLiteAPI.SendMessageDelegate onSendMessageDelegate;

	/// <summary>
	/// Gets the access token.
	/// </summary>
	/// <value>The access token.</value>
	public string AccessToken { get; private set; }

	/// <summary>
	/// Gets the user identifier.
	/// </summary>
	/// <value>The user identifier.</value>
	public string UserId { get; private set; }

	/// <summary>
	/// Gets the display name.
	/// </summary>
	/// <value>The display name.</value>
	public string DisplayName { get; private set; }

	/// <summary>
	/// Gets the picture URL.
	/// </summary>
	/// <value>The picture URL.</value>
	public string PictureUrl { get; private set; }

	/// <summary>
	/// Gets the status message.
	/// </summary>
	/// <value>The status message.</value>
	public string StatusMessage { get; private set; }

	/// <summary>
	/// Gets a value indicating whether this instance is initialized.
	/// </summary>
	/// <value><c>true</c> if this instance is initialized; otherwise, <c>false</c>.</value>
	public bool IsInitialized { get; private set; }

	/// <summary>
	/// Gets a value indicating whether this instance is logged in.
	/// </summary>
	/// <value><c>true</c> if this instance is logged in; otherwise, <c>false</c>.</value>
	public bool IsLoggedIn { get; private set; }

	void OnEnable()
	{
		LGCoreLiteAPI.OnRetryLogin += OnRetryLogin;
		LGCoreLiteAPI.OnLitmusState += OnLitmusState;
		LGCoreLiteAPI.OnLoginResult += OnLoginResult;
	}

	void OnDisable()
	{
		LGCoreLiteAPI.OnRetryLogin -= OnRetryLogin;
		LGCoreLiteAPI.OnLitmusState -= OnLitmusState;
		LGCoreLiteAPI.OnLoginResult -= OnLoginResult;
	}

	void Awake()
	{
		gameObject.name = gameObjectName;
		
		m_instance = this;
		DontDestroyOnLoad(this);
	}
	
	/// <summary>
	/// Forwards app pause and resume to the SDK; skipped in the editor, where no native SDK runs.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		if (Application.isEditor)
		{
			return;
		}

		using (var apiInstance = LGCoreLiteAPIFactory.getInstance())
		{
			if (apiInstance != null)
			{
				if (pauseStatus)
				{
					apiInstance.pause();
				}
				else
				{
					apiInstance.resume();
				}
			}
		}
	}

	// Use this for initialization
	/// <summary>
	/// Init this instance.
	/// </summary>
	public void Init()
	{
		if (Application.isEditor || IsInitialized)
		{
			IsInitialized = true;
			return;
		}

		using (var apiInstance = LGCoreLiteAPIFactory.createInstance())
		{
			if (apiInstance != null)
			{
				LGCInitState state = apiInstance.init(appId, logLevel, phase, timeoutInterval);
				
				if (state == LGCInitState.LGC_INIT_STATE_SUCCESS)
				{
					IsInitialized = true;
					// Crash reporting is enabled only after a successful init.
					apiInstance.enableCrashReport();
				}
				else
				{
					IsInitialized = false;
				}
			}
			else
			{
				IsInitialized = false;
			}
		}
	}

	/// <summary>
	/// Login this instance.
	/// </summary>
	public void Login()
	{
		if (Application.isEditor || IsLoggedIn)
		{
			OnResponseCallback(ErrorCode.ERR_CODE_SUCCESS, "isEditor");
			return;
		}
		
		using (var apiInstance = LGCoreLiteAPIFactory.getInstance())
		{
			if (apiInstance != null)
			{
				LoginInfo lineLoginInfo = LoginInfo.buildLineLoginInfo();
				apiInstance.login(lineLoginInfo);
			}
			else
			{
				// A missing SDK instance is reported through the same callback, so callers always
				// get a reply.
				OnResponseCallback(ErrorCode.ERR_CODE_CALL_FAIL_API_INSTANCE_EMPTY, "Failed to login: LGCoreLiteAPI instance is null");
			}
		}
	}
	
	/// <summary>
	/// Delteds the auth info.
	/// </summary>
	public void DeleteAuthInfo()
	{
		if (Application.isEditor)
		{
			return;
		}
		
		LGCoreLiteAPI sdk = LGCoreLiteAPIFactory.getInstance();
		if (sdk != null)
		{
			sdk.deleteAuthInfo();
		}
	}

	/// <summary>
	/// Called when [retry login].
	/// </summary>
	void OnRetryLogin()
	{
		IsLoggedIn = false;
	}

	/// <summary>
	/// Called when [litmus state].
	/// </summary>
	/// <param name="litmusState">Litmus state.</param>
	void OnLitmusState(LGCLitmusState litmusState)
	{
		switch(litmusState)
		{
		case LGCLitmusState.LITMUS_STATE_CANCELLED:
		{
			break;
		}
		case LGCLitmusState.LITMUS_STATE_FAIL_CHECK_AUTHENTICATED:
		{
			break;
		}
		case LGCLitmusState.LITMUS_STATE_FAIL_GET_SESSION_INFO:
		{
			break;
		}
		case LGCLitmusState.LITMUS_STATE_FAIL_INIT_SDK:
		{
			break;
		}
		case LGCLitmusState.LITMUS_STATE_FAIL_OPEN_SESSION:
		{
			break;
		}
		case LGCLitmusState.LITMUS_STATE_PROCESS_NOT_FOUND:
		{
			break;
		}			
		}
	}

	/// <summary>
	/// Called when [login result].
	/// </summary>
	/// <param name="loginState">Login state.</param>
	/// <param name="authInfo">Auth info.</param>
	/// <param name="error">Error.</param>
	void OnLoginResult(LGCLoginState loginState, UserAuth authInfo, LGCError error)
	{
		if (loginState == LGCLoginState.LOGIN_STATE_SUCCESS)
		{
			IsLoggedIn = true;

			// Profile fields are kept from the last login when a success comes with no auth info.
			if (authInfo != null)
			{
				AccessToken = authInfo.getAccessToken();
				UserId = authInfo.getUserProfile().getUserId();
				DisplayName = authInfo.getUserProfile().getDisplayName();
				PictureUrl = authInfo.getUserProfile().getPictureUrl();
				StatusMessage = authInfo.getUserProfile().getStatusMessage();
			}

			OnResponseCallback(ErrorCode.ERR_CODE_SUCCESS, string.Empty);
		}
		else
		{
			IsLoggedIn = false;

			// On failure the error object is read without a null check.
			OnResponseCallback(error.getCode(), error.getMessage());
		}
	}

	/// <summary>
	/// Raises the response callback.
	/// </summary>
	/// <param name="code">Code.</param>
	/// <param name="message">Message.</param>
	void OnResponseCallback(ErrorCode code, string message)
	{
		if (onResponseCallback != null)
		{
			onResponseCallback(code, message);
		}
		
		onResponseCallback = null;
	}

	private static LineManager m_instance = null;

	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
	public static LineManager Instance
	{
		get
		{
			if(null == m_instance)
			{
				m_instance = FindObjectOfType(typeof(LineManager)) as LineManager;	
				
				if(null == m_instance)
				{
					GameObject newGameObject = new GameObject();
					m_instance = newGameObject.AddComponent<LineManager>();
					newGameObject.name = gameObjectName;
					
					DontDestroyOnLoad(newGameObject);
				}
			}
			
			return m_instance;
		}
	}
}
