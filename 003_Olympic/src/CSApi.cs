/*
 * Sends requests to the server one at a time and hands each reply back through a ResponseCallback.
 * Request copies the parameters into a RequestInfo and queues it. NextRequest starts the head of
 * the queue only while m_currentRequestInfo is null. RequestNow then either replays that API's
 * cached reply or posts the JSON body through WWWManager. CallbackLoadComplete turns the download
 * into a call to Response, which runs the callback, caches a successful reply in the type's
 * ApiInfo, clears m_currentRequestInfo and starts the next request.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using MiniJSON;
using DaltaRio;

/// <summary>
/// 치타 서버 http api
/// </summary>
public class CSApi
{
	/// <summary>
	/// Web 호출 콜백
	/// </summary>
	public delegate void ResponseCallback(bool isSuccess, int errorCode, string responseData);

	/// <summary>
	/// Relative path; MakeURLFromBaseURL puts m_baseUrl in front of it unless it already carries a
	/// protocol.
	/// </summary>
	private const string url_VLogin = "Login.aspx";

	private string m_baseUrl;

	private static CSApi m_instance;

	private enum ApiType
	{
		VLoing,
	}

	/// <summary>
	/// Per-API settings plus a one-entry reply cache: a reply is reused for later requests of the
	/// same type until lastResponseEndTime passes.
	/// </summary>
	private class ApiInfo
	{
		// http://server:port 를 제외한 주소
		// CallCSWeb.asmx/RequestLogin 같은 형태
		public string requestURL;			/// 요청 URL

		// 지연되는 요청 시간.
		public float delayTime;				/// 지연 시간

		// 지연시간 내의 재호출에 대한 응답
		public string lastResponse;
		public float lastResponseEndTime;


		public ApiInfo(string _requestURL, float _delayTime)
		{
			this.requestURL = _requestURL;
			this.delayTime = _delayTime;
		}

		/// <summary>
		/// Only a new or changed reply restarts the window; an identical reply inside it keeps the
		/// old end time. With delayTime 5, a reply at 100 s sets the end to 105 s, and the same
		/// reply at 103 s still leaves it at 105 s.
		/// </summary>
		public void Response(string response)
		{
			// 마지막 응답이 없거나 응답이 다르다면...
			// 새로 응답이 왔다면
			if (! IsValidLastResponse() || lastResponse != response)
			{
				lastResponse = response;
				lastResponseEndTime = TimeHelper.realtimeSinceStartup + delayTime;
			}
		}

		public void ResetLastResponseTime()
		{
			this.lastResponseEndTime = 0f;
		}

		public bool IsValidLastResponse()
		{
			// With delayTime 0, as VLoing is registered, the end time equals the moment of the
			// response, so this is false afterwards and every call goes to the network.
			return TimeHelper.realtimeSinceStartup < lastResponseEndTime ? true : false;
		}
	}

	private Dictionary<ApiType, ApiInfo> m_dictApiInfos = new Dictionary<ApiType, ApiInfo>();

	private string GetUrl(ApiType type)
	{
		// 일단 base url로 처리
		// url이 전체 경로인 경우 base url을 사용하지 않음.
		return MakeURLFromBaseURL(m_dictApiInfos[type].requestURL);
	}

	/// <summary>
	/// A URL with a protocol is used as is; otherwise exactly one slash joins the parts, so a base
	/// ".../api/" with "/Login.aspx" gives ".../api/Login.aspx".
	/// </summary>
	private string MakeURLFromBaseURL(string url)
	{
		// url이 전체 경로라면...
		if (WWWManager.IsProtocolPath(url) == true)
		{
			return url;
		}

		// 아니라면 베이스 url을 붙여서 반환.
		return m_baseUrl.TrimEnd('/') + '/' + url.TrimStart('/');
	}

	/// <summary>
	/// Instance.
	/// </summary>
	public static CSApi Instance
	{
		get
		{
			if( m_instance == null )
			{
				m_instance = new CSApi();
			}
			return m_instance;
		}
	}
	
	public CSApi()
	{
		// 서버 설정
		InitBaseUrl();
		
		// api 등록
		RegisterApis();
	}
	
	/// <summary>
	/// 진행중인 서버 통신 모두 중단 
	/// </summary>
	public void StopAll()
	{
		// 현재 요청 중단.
		m_currentRequestInfo = null;		// 아직 요청을 보내지 않은 상태.
		
		// 큐잉된 요청 초기화.
		m_qRequestInfos.Clear();			// 요청 대기 목록 비우기.
	}
	
	private void RegisterApis()
	{
		RegisterApi(ApiType.VLoing, url_VLogin, 0f);
	}
	
	/// <summary>
	/// Registering a type again only updates delayTime; the URL and any cached reply stay.
	/// </summary>
	private void RegisterApi(ApiType type, string url, float delayTime)
	{
		if (m_dictApiInfos.ContainsKey(type) == false)
		{
			m_dictApiInfos.Add(type, new ApiInfo(url, delayTime));
		}
		else
		{
			m_dictApiInfos[type].delayTime = delayTime;
		}
	}
	
	/// <summary>
	/// 현재 요청을 처리하고, 다음 요청을 처리하게 한다.
	/// </summary>
	private void NextRequest()
	{
		// 이미 요청 중인 query 가 있다면...
		if (m_currentRequestInfo != null)
			return;
		
		// 큐잉된 요청이 없다면...
		if (m_qRequestInfos.Count == 0)
		{
			// 요청 로딩 제거
			NetworkLoading.Stop("CSApi");
			return;
		}
		
		// 시작!! 요청을 보낸다.
		m_currentRequestInfo = m_qRequestInfos.Dequeue();

		// On a cache hit RequestNow calls Response synchronously, which re-enters NextRequest, so
		// several cached requests can drain within this one call.
		RequestNow();			// 시작.
	}
	
	private void Request(ApiType type, Dictionary<string, object> dictParam, ResponseCallback responseCallback)
	{
		// 요청 큐에 요청 정보를 추가.
		RequestInfo requestInfo = new RequestInfo(type, dictParam, responseCallback);
		m_qRequestInfos.Enqueue(requestInfo);
		
		// 현재 처리중인 요청이 없다면...
		// 요청을 처리한다.
		if (m_currentRequestInfo == null)
		{
			// When another request is in flight this one only waits in the queue; that request's
			// Response dequeues it later.
			NextRequest();
		}
	}
	
	/// <summary>
	/// 바로 반영될 수도 있은 지연 처리된다.
	/// </summary>
	private void RequestNow()
	{
		if (m_currentRequestInfo == null)
			return;
		
		// 마지막 응답이 유효하다면... 즉 지연시간내의 요청이라면
		if( m_dictApiInfos[m_currentRequestInfo.type].IsValidLastResponse() == true )
		{
			// A cache hit is reported as success without touching the network, and passing the
			// same text back to ApiInfo.Response leaves the window's end time unchanged.
			Response(true, m_dictApiInfos [m_currentRequestInfo.type].lastResponse);
		}
		else
		{
			// 보낼 정보를 만든다.
			string strRequest = Json.Serialize ( m_currentRequestInfo.dictParam );

			// http 세팅
			WWWManager.Instance.WWWRequest.AddPostData(Encoding.UTF8.GetBytes (strRequest));
			// The body is attached to WWWManager's shared request before LoadWWWAsync starts it;
			// the reply arrives in CallbackLoadComplete.
			WWWManager.Instance.LoadWWWAsync (GetUrl (m_currentRequestInfo.type)
			                                  , true
			                                  , CallbackLoadComplete);

			NetworkLoading.Play ("CSApi", 0f);
		}
		
	}
	
	/// <summary>
	/// 요청에 대한 응답
	/// </summary>
	private void Response(bool isWWWSuccess, string responseData)
	{
		if (m_currentRequestInfo != null)
		{
			RequestInfo requestInfo = m_currentRequestInfo;

			bool isSuccess = isWWWSuccess;
			int errorCodeValue = 0;

			if (requestInfo.responseCallback != null)
			{
				// The callback runs while m_currentRequestInfo is still set, so a Request made
				// from inside it is only queued and starts after this one finishes.
				requestInfo.responseCallback(isSuccess, errorCodeValue, responseData);
			}

			// 성공했다면 마지막 응답 갱신.
			if (isSuccess == true)
			{
				m_dictApiInfos[requestInfo.type].Response(responseData);
			}
		}

		// 다음 처리.
		m_currentRequestInfo = null;
		// Cleared and advanced even when no request was current: after StopAll a late reply skips
		// the callback but still starts anything queued since.
		NextRequest();		
	}

	/// <summary>
	/// base url 세팅
	/// </summary>
	public void SetBaseUrl(string url)
	{
		this.m_baseUrl = url;
	}

	/// <summary>
	/// 서버 선택
	/// </summary>
	public void InitBaseUrl()
	{
		SetBaseUrl( string.Empty );
	}
	
	private void GoTitle()
	{
		SceneManager.Instance.ChangeSceneAsync(SceneManager.Scene.Title);
	}
	
	private void OnExitGame()
	{
		Application.Quit();
	}


	// ----------------------------------------------------------------------
	private Queue<RequestInfo> m_qRequestInfos = new Queue<RequestInfo>();
	
	/// <summary>
	/// 현재 요청 정보.
	/// 요청을 보내지 않았다면 null 이다.
	/// </summary>
	private RequestInfo m_currentRequestInfo;

	private void CallbackLoadComplete(WWWManager.WWWObject wwwObject)
	{
		bool isSuccess = false;
		string responseData = null;

		if (WWWManager.IsSuccessWWWObject(wwwObject) == true)
		{
			isSuccess = true;
			responseData = Encoding.UTF8.GetString(wwwObject.www.bytes);
		}

		Response(isSuccess, responseData);
	}
	
	/// <summary>
	/// 요청 정보
	/// </summary>
	private class RequestInfo
	{
		public ApiType type;			/// 요청 종류
		public Dictionary<string, object> dictParam;
		public ResponseCallback responseCallback;	/// 응답 콜백
		
		public RequestInfo(ApiType _type, Dictionary<string, object> _dictParam, ResponseCallback _responseCallback)
		{
			this.type = _type;
			// The dictionary is copied, so changes the caller makes after queuing do not alter the
			// body; a null dictionary makes this constructor throw.
			this.dictParam = new Dictionary<string, object>(_dictParam);
			this.responseCallback = _responseCallback;
		}
	}
}
