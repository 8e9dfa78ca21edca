/*
 * Runs a login as an ordered chain of steps held in one StateInformation queue, so that each
 * network call starts only after the previous one has answered. The three public entry points
 * clear the queue and fill it with publisher-policy, publisher-login, game-server-login,
 * push-option, web-notice, shop-polling and, for SNS accounts, refresh steps. They then start the
 * first step and show a loading indicator. Each step finishes by scheduling m_sInfo.Next, or sends
 * the player to a retry popup or the title scene, which leaves the chain stalled there. The steps
 * share the queue, the isShowBribevelPublishPolicy flag and the single response-callback slots of
 * PacketManager and SelleDorClientManager, so they must run one at a time.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LGCoreLite.Error;
using SelleDor.Unity;
using GarmeLia.Common;
using Olympic.Common;

public class LoginManagerLine : MonoBehaviour
{
	/// <summary>
	/// The one step queue shared by every login flow; each entry point clears it first, so starting
	/// a new login throws away whatever remained of the previous one.
	/// </summary>
	private StateInformation m_sInfo = new StateInformation();

	//INSTANCE
	private static LoginManagerLine m_instance = null;
	/// <summary>
	/// Returns an existing component from the scene if one is found; otherwise it creates a
	/// GameObject that persists across scene loads and adds this component to it.
	/// </summary>
	public static LoginManagerLine Instance
	{
		get
		{
			if(null == m_instance)
			{
				m_instance = (LoginManagerLine)FindObjectOfType(typeof(LoginManagerLine));
				if(null == m_instance)
				{
					GameObject mngObj = new GameObject();
					m_instance = mngObj.AddComponent<LoginManagerLine>();
					mngObj.name = "LoginManagerLine";
					DontDestroyOnLoad(mngObj);
				}
			}
			return m_instance;
		}
	}

	/// <summary>
	/// Uses the same key that the entry points pass to NetworkLoading.Play; it is called when the
	/// queue finishes and when LineLogin fails.
	/// </summary>
	private void StopNetwokLoading()
	{
		NetworkLoading.Stop("LoginManagerLine");
	}

	/// <summary>
	/// The caller's response is attached only to the last step added, after shop polling.
	/// </summary>
	public void LoginGuest(Action response)
	{
		m_sInfo.Clear();
		m_sInfo.Add(BribevelPublishPolicy,			null,		"[Guest] BribevelPublishPolicy");
		m_sInfo.Add(BribevelGuestAndSNSLogin,		null,		"[Guest] BribevelLoginGuest");
		m_sInfo.Add(ServerLogin,				null,		"[Guest] ServerLogin");
		m_sInfo.Add(ServerPublishPolicy,		null,		"[Guest] ServerPublishPolicy");
		m_sInfo.Add(WebviewNotify,				null,		"[Guest] WebviewNotify");
		m_sInfo.Add(BribevelShopPolling,			response,	"[Guest] BribevelShopPolling");
		m_sInfo.onFinishState = StopNetwokLoading;
		DelayCall(m_sInfo.Next, 0.0f);
		NetworkLoading.Play("LoginManagerLine", 3600f);
	}

	/// <summary>
	/// The response rides on LineRefresh, which is queued last.
	/// </summary>
	public void LoginLine(Action response)
	{
		m_sInfo.Clear();
		m_sInfo.Add(LineLogin,					null,		"[SNS] LineLogin");
		m_sInfo.Add(BribevelPublishPolicy,			null,		"[SNS] BribevelPublishPolicy");
		m_sInfo.Add(BribevelGuestAndSNSLogin,		null,		"[SNS] BribevelLoginSNS");
		m_sInfo.Add(ServerLogin,				null,		"[SNS] ServerLogin");
		m_sInfo.Add(ServerPublishPolicy,		null,		"[SNS] ServerPublishPolicy");	
		m_sInfo.Add(WebviewNotify,				null,		"[SNS] WebviewNotify");
		m_sInfo.Add(BribevelShopPolling,			null,		"[SNS] BribevelShopPolling");
		m_sInfo.Add(LineRefresh,				response,	"[SNS] FBRefresh");
		m_sInfo.onFinishState = StopNetwokLoading;
		DelayCall(m_sInfo.Next, 0.0f);
		NetworkLoading.Play("LoginManagerLine", 3600f);
	}

	/// <summary>
	/// On an SNS platform, LineLogin is queued only when the account is not logged in yet, and
	/// LineRefresh runs last with the response. On other platforms, the chain ends at shop polling.
	/// </summary>
	public void AutoLoginLine(Action response)
	{
		m_sInfo.Clear();
		if(AccountManager.Instance.IsPlatformSNS)
		{
			if(!AccountManager.Instance.IsLoggedIn)
			{
				m_sInfo.Add(LineLogin,				null,		"[Auto] LineLogin");
			}
			m_sInfo.Add(BribevelPublishPolicy,			null,		"[Auto] BribevelPublishPolicy");
			m_sInfo.Add(BribevelAutoLogin,				null,		"[Auto] BribevelAutoLogin");
			m_sInfo.Add(ServerLogin,				null,		"[Auto] ServerLogin");
			m_sInfo.Add(ServerPublishPolicy,		null,		"[Auto] ServerPublishPolicy");
			m_sInfo.Add(WebviewNotify,				null,		"[Auto] WebviewNotify");
			m_sInfo.Add(BribevelShopPolling,			null,		"[Auto] BribevelShopPolling");		
			m_sInfo.Add(LineRefresh,				response,	"[Auto] FBRefresh");
		}
		else
		{
			m_sInfo.Add(BribevelPublishPolicy,			null,		"[Auto] BribevelPublishPolicy");
			m_sInfo.Add(BribevelAutoLogin,				null,		"[Auto] BribevelAutoLogin");
			m_sInfo.Add(ServerLogin,				null,		"[Auto] ServerLogin");
			m_sInfo.Add(ServerPublishPolicy,		null,		"[Auto] ServerPublishPolicy");	
			m_sInfo.Add(WebviewNotify,				null,		"[Auto] WebviewNotify");
			m_sInfo.Add(BribevelShopPolling,			response,	"[Auto] BribevelShopPolling");
		}
		m_sInfo.onFinishState = StopNetwokLoading;
		DelayCall(m_sInfo.Next, 0.0f);
		NetworkLoading.Play("LoginManagerLine", 3600f);
	}

	/// <summary>
	/// In the editor, this step is skipped and the chain moves straight on.
	/// </summary>
	private void LineLogin()
	{
		if(Application.isEditor)
		{
			DelayCall(m_sInfo.Next, 0.0f);
			return;
		}
		
		Action<ErrorCode, string> response = (ErrorCode code, string messgae) =>
		{
			if(ErrorCode.LINE_ERROR_SUCCESS != code)
			{
				// On an invalid token the player goes to the title without a popup. Other errors
				// show a popup first. Neither path calls Next, so the chain stops here.
				if(ErrorCode.LINE_ERROR_INVALID_TOKEN == code)
				{
					DelayCall(SceneManager.Instance.GoTitle, 0.0f);
				}
				else
				{
					MessageBoxManager.Instance.PlayOkPopupI2("LINE_ERROR_INVALID_TOKEN", SceneManager.Instance.GoTitle);
				}
				StopNetwokLoading();
			}
			else
			{
				// On platforms other than Android, a successful login also sets a login
				// achievement with both achievement managers.
				if(CommonDefine.GetPlatform() != CommonDefine.Platform.ANDROID)
				{
					GooglePlayGameServiceManager.Instance.SetAchievement(CommonDefine.AchievementType.FacebookLogin, 100d);
					iOSGameCenterManager.Instance.SetAchievement(CommonDefine.AchievementType.FacebookLogin, 1);
				}
				DelayCall(m_sInfo.Next, 0.0f);
			}
		};

		// The handler is assigned before Login is called, so the answer goes to this step's
		// lambda.
		LineManager.Instance.onResponseCallback = response;
		LineManager.Instance.Login();
	}	
	
	private void BribevelGuestAndSNSLogin()
	{
		Action<string> responseCallback = (string notify) =>
		{
			// On failure, the result code is read from notify's "value" object. Code 140 switches
			// to BribevelAutoLogin, code 110 retries this login, and any other code offers a retry
			// popup with offline mode as the alternative. Whichever login later succeeds advances
			// the same queue.
			if(SelleDorClientManager.Instance.ResponseCallbackFailed)
			{
				Dictionary<string, object> deserialized = SelleDor.Unity.MiniJSON.Json.Deserialize(notify) as Dictionary<string, object>;
				Dictionary<string, object> value = (Dictionary<string, object>) deserialized["value"];
				int resultCode = Convert.ToInt32(value["result_code"]);
				switch(resultCode)
				{
				case 140:
					DelayCall(BribevelAutoLogin, 0.0f);
					break;
				case 110:
					DelayCall(BribevelGuestAndSNSLogin, 0.0f);
					break;
				default:
					MessageBoxManager.Instance.PlayRetryPopup(BribevelGuestAndSNSLogin, SceneManager.Instance.OfflineMode);
					break;
				}
			}
			else
			{
				DelayCall(m_sInfo.Next, 0.0f);
			}
		};
		
		// On Android, no request is sent; the callback runs at once with an empty string and
		// advances the chain when ResponseCallbackFailed is false.
		if(CommonDefine.GetPlatform() != CommonDefine.Platform.ANDROID)
		{
			if(AccountManager.Instance.IsLoggedIn)
				SelleDorClientManager.Instance.SetProperties(LineManager.Instance.UserId);
			
			SelleDorClientManager.Instance.ResponseCallbackDelegate = responseCallback;
			SelleDorClientManager.Instance.RequestPPLoginGuest();
		}
		else
		{
			responseCallback(string.Empty);
		}
	}
	
	
	private void BribevelAutoLogin()
	{
		// Uses the same result-code routing as BribevelGuestAndSNSLogin, so a failed auto login
		// can fall back to the guest/SNS request, and the other way round.
		Action<string> responseCallback = (string notify) =>
		{
			if(SelleDorClientManager.Instance.ResponseCallbackFailed)
			{
				Dictionary<string, object> deserialized = SelleDor.Unity.MiniJSON.Json.Deserialize(notify) as Dictionary<string, object>;
				Dictionary<string, object> value = (Dictionary<string, object>) deserialized["value"];
				int resultCode = Convert.ToInt32(value["result_code"]);
				switch(resultCode)
				{
				case 140:
					DelayCall(BribevelAutoLogin, 0.0f);
					break;
				case 110:
					DelayCall(BribevelGuestAndSNSLogin, 0.0f);
					break;
				default:
					MessageBoxManager.Instance.PlayRetryPopup(BribevelAutoLogin, SceneManager.Instance.OfflineMode);
					break;
				}
			}
			else
			{
				DelayCall(m_sInfo.Next, 0.0f);
			}
		};
		
		if(CommonDefine.GetPlatform() != CommonDefine.Platform.ANDROID)
		{
			if(AccountManager.Instance.IsLoggedIn)
				SelleDorClientManager.Instance.SetProperties(LineManager.Instance.UserId);
			
			SelleDorClientManager.Instance.ResponseCallbackDelegate = responseCallback;
			SelleDorClientManager.Instance.RequestAutoPPLoginSNS();
		}
		else
		{
			responseCallback(string.Empty);
		}
	}

	public void ServerLogin()
	{
		// In the editor, the access token comes from PlayerPrefs, because the earlier steps skip
		// their platform calls there.
		if(Application.isEditor)
		{
			AccountManager.Instance.AccessToken = PlayerPrefs.GetString("KeyStoredAccessToken");
		}

		Action<BaseNotify> callback = (BaseNotify _notify) =>
		{
			// A failed result offers a retry of this whole step or offline mode; the queue is not
			// advanced.
			if(false == _notify.Result)
			{
				MessageBoxManager.Instance.PlayRetryPopup(ServerLogin, SceneManager.Instance.OfflineMode);
			}
			else
			{
				SynchronizationNotify notify = (SynchronizationNotify)_notify;
				// For a low client version, OK opens the review URL when it is non-empty and
				// returns to the title. Cancel stores the newbie flag and continues the login just
				// like the normal path.
				if(notify.IsLowVersion)
				{
					Action okCallback = () =>
					{
						if(null != notify.ClientReviewUrl && string.Empty != notify.ClientReviewUrl)
						{
							Application.OpenURL(notify.ClientReviewUrl);
						}
						SceneManager.Instance.GoTitle();
					};

					Action cancelCallback = () =>
					{
						AccountManager.Instance.IsNewbie = notify.IsNewbie;
						AccountManager.Instance.SaveAccountInfo();
						DelayCall(m_sInfo.Next, 0.0f);
					};
					MessageBoxManager.Instance.PlayUpdatePopupI2("Msg_ClientVersionLow", okCallback, cancelCallback);
				}
				else
				{	
					AccountManager.Instance.IsNewbie = notify.IsNewbie;
					AccountManager.Instance.SaveAccountInfo();
					DelayCall(m_sInfo.Next, 0.0f);
				}
			}
		};
		
		PacketManager.Instance.ResponseCallback = callback;
		PacketManager.Instance.Login();
	}


	/// <summary>
	/// This is set only when the publisher policy check ran and succeeded during this login.
	/// ServerPublishPolicy reads it, so BribevelPublishPolicy must stay queued before
	/// ServerPublishPolicy.
	/// </summary>
	private bool isShowBribevelPublishPolicy = false;
	private void BribevelPublishPolicy()
	{
		// The flag is reset at the start of each run, so a value left from an earlier login cannot
		// make ServerPublishPolicy send push options.
		isShowBribevelPublishPolicy = false;
		// The step is skipped in the editor or when the account has already checked the policy,
		// and the flag then stays false.
		if(Application.isEditor || AccountManager.Instance.CheckedPublish)
		{
			DelayCall(m_sInfo.Next, 0.0f);
		}
		else
		{
			Action<string> responseCallback = (string notify) =>
			{
				// On failure, the player is logged out of the SNS session and returned to the
				// title, without advancing the queue.
				if(SelleDorClientManager.Instance.ResponseCallbackFailed)
				{
					FacebookManager.Instance.CallFBLogout();
					SceneManager.Instance.GoTitle();
				}
				else
				{
					// The push and night-push consents from the policy answer are saved locally
					// before the server is told about them in ServerPublishPolicy.
					OptionManager.Instance.SetPush(SelleDorClientManager.Instance.IsAdvertiseTerm);
					OptionManager.Instance.SetNightPush(SelleDorClientManager.Instance.IsAdvertiseNightTerm);
					OptionManager.Instance.Save();
					
					AccountManager.Instance.SaveAccountInfo();				
					isShowBribevelPublishPolicy = true;
					DelayCall(m_sInfo.Next, 0.0f);
				}
			};
			
			SelleDorClientManager.Instance.ResponseCallbackDelegate = responseCallback;
			SelleDorClientManager.Instance.RequestCheckPublishPolicy();
		}
	}
	
	private void ServerPublishPolicy()
	{
		if(Application.isEditor || false == isShowBribevelPublishPolicy)
		{
			DelayCall(m_sInfo.Next, 0.0f);
		}
		else
		{
			// The chain advances whatever the result of the push-option request is.
			Action<BaseNotify> callback = (BaseNotify _notify) =>
			{
				DelayCall(m_sInfo.Next, 0.0f);
			};
			
			// The same consent values that BribevelPublishPolicy saved locally are sent to the
			// server.
			bool pushState = SelleDorClientManager.Instance.IsAdvertiseTerm;
			bool nightPushState = SelleDorClientManager.Instance.IsAdvertiseNightTerm;
			
			PacketManager.Instance.ResponseCallback = callback;
			PacketManager.Instance.RequestPushOnOff(pushState, nightPushState);
		}
	}

	private void LineRefresh()
	{
		Action<BaseNotify> callback = (BaseNotify notify) =>
		{
			AccountManager.Instance.SaveAccountInfo();
			DelayCall(m_sInfo.Next, 0.0f);
		};

		// An empty list is passed by reference to the refresh request; the chain advances on any
		// answer.
		List<string> credentials = new List<string>();
		PacketManager.Instance.ResponseCallback = callback;
		PacketManager.Instance.RequestSNSRefresh(ref credentials);
	}
	

	private void WebviewNotify()
	{
		// The queue is cleared first, so notice URLs from an earlier login never remain, even when
		// this step is skipped.
		AccountManager.Instance.QueueWebNoticeURL.Clear();
		if(AccountManager.Instance.IsPlayGametitle || AccountManager.Instance.IsReviewServer)
		{
			DelayCall(m_sInfo.Next, 0.0f);
			return;
		}
		
		// The chain advances on any answer. The URL carries the current access token and the
		// language index as locale, so a LanguageIndex of 2 ends the URL with "&locale=2".
		Action<BaseNotify> responseCallback = (BaseNotify _notify) =>
		{
			string url = "https://events.example/:rio_Event/index?access_token=" + AccountManager.Instance.AccessToken + "&locale=" + OptionManager.Instance.LanguageIndex.ToString();
			AccountManager.Instance.QueueWebNoticeURL.Enqueue(url);
			DelayCall(m_sInfo.Next, 0.0f);
		};
		
		PacketManager.Instance.ResponseCallback = responseCallback;
		PacketManager.Instance.RequestWebview();
	}

	
	private void BribevelShopPolling()
	{
		// The ranking list is initialised before the chain moves on, once the final shop-polling
		// callback fires.
		Action responseCallback = () =>
		{
			SportRankingDataManager.Instance.InitList();
			DelayCall(m_sInfo.Next, 0.0f);
		};
		
		SelleDorClientManager.Instance.FinalShopPollingDelegate = responseCallback;
		SelleDorClientManager.Instance.RequestShopPolling();
	}

	/// <summary>
	/// Every step transition goes through a coroutine on this component, so the chain stops if the
	/// component's GameObject is deactivated or destroyed.
	/// </summary>
	private void DelayCall(Action function, float delayTime)
	{
		StartCoroutine(IngameUtility.DelayCall(function, delayTime));
	}
}
