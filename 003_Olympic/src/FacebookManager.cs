/*
 * Wraps the Facebook Unity SDK in one persistent MonoBehaviour that starts the SDK, logs in and
 * out, fetches the player's profile and friend lists, and sends feed posts and app requests. Most
 * requests share ResultCallback, which picks a response handler from m_eCurLoadingState, so each
 * Call method sets that state just before its FB call. Friend lists load as a chain: the
 * invitable-friends response triggers the app-installed request, whose response merges both lists,
 * sorts them and fires friendsComplete once. Outcomes reach callers through public delegate
 * fields, each checked for null before it is invoked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook;

public class FacebookManager : MonoBehaviour 
{
	/// <summary>
	/// Graph API paths and JSON keys used to build requests and read responses; paths with a
	/// version prefix pin the Graph API version, the others carry none.
	/// </summary>
	private struct FaceBookApiDefine
	{
		public const string stMe = "me";
		public const string stFriends = "v2.6/me/friends";
		public const string stAppInstalledFriends = @"me/friends?fields=name,installed,picture,locale";
		public const string stInvitableFriends = "v2.6/me/invitable_friends?limit=5000";
		public const string stLogin = "is_logged_in";
		public const string stCancel = "cancelled";
		public const string stError = "error";
		public const string stErrorCode = "error_code";
		//error Code : 4201 => Cancel.
		
		public const string stID = "id";
		public const string stName = "name";
		public const string stfirst_name = "first_name";
	}

	/// <summary>
	/// Tells ResultDelegate and ResultError which handler a shared ResultCallback result belongs
	/// to; SC_NONE means no routed request has been started yet.
	/// </summary>
	private enum SOCILA_STATE //소셜 기능의 종류.
	{
		SC_NONE = -1,
		SC_LOGIN,
		SC_LOGOUT,
		SC_ME,
		SC_INVITE_FRIEND_LIST,
		SC_FRIEND_LIST,
		SC_INVITE_FRIEND,
		SC_SEND_SOCIAL_POINT,
		SC_BOAST,
		SC_GAMEPLAY_MESSAGE,
	}
	
	private const string FACEBOOK_GRAPH_URL = "https://graph.facebook.com/";
	
	//facebook이 login했는지 callback느낌.
	public delegate void delegateAuthorized(bool authorized);
	public delegate void delegateLoginComplete();								//login 성공했을 때
	public delegate void delegateLoginCancel();									//login 취소했을 때
	public delegate void delegateLoginError(string status, string message);		//login error일때 
	public delegate void delegateLocalUserComplete();							//내 정보 값을 얻을 수 있었을 때
	public delegate void delegateLocalUserError(string status, string message);
	public delegate void delegateFriendsComplete();
	public delegate void delegateFriendsError(string status, string message);
	public delegate void delegateLogoutComplete();
	public delegate void delegateSendSocialPointComplete();
	public delegate void delegateSendSocialPointError(string status, string message);
	public delegate void delegateSendSocialPointCancel();
	public delegate void delegateSendInviteComplete();
	public delegate void delegateSendInviteError(string status, string message);
	public delegate void delegateSendInviteCancel();
	public delegate void delegateSendBoastComplete();
	public delegate void delegateSendBoastCancel();
	public delegate void delegateSendBoastError(string status, string message);
	public delegate void delegateSendFBMessageGamePlaySuccess();
	public delegate void delegateSendFBMessageGamePlayCancel();
	public delegate void delegateSendFBMessageGamePlayError();

	/// <summary>
	/// Recipient IDs taken from the "to" array of the last successful invite response.
	/// </summary>
	public List<string> ListInvitedFBfriends = new List<string>(); //invite된 사람들

	public List<FBFriend> m_listInvitableFriendList = new List<FBFriend>(); // invitable friendList
	public List<FBFriend> m_listTotalFBFriendList = new List<FBFriend>(); // 모든 friendList
	public List<FBFriend> m_listAppInstalledFriendList = new List<FBFriend>();// App을 사용하는 friendList

	/// <summary>
	/// IDs a request is meant to reach; ProcessRequestedFriendList removes each ID the response
	/// confirms, so the IDs left over are the ones the request did not reach.
	/// </summary>
	public List<string> m_listFriendUIDToRequest = new List<string>();
	public List<string> m_listFriendUIDRequestSucceeded = new List<string>();
	public bool	m_bFriendListCompeted = false;
	
	public const string strBoastImageUrl = "";
	
	/// <summary>
	/// Page URLs built from cursor values in the invitable-friends response; both are reset to
	/// empty on each new response.
	/// </summary>
	private string m_strPrePageURL;
	private string m_strNextPageURL;
	private bool m_bIsFirstPage;
	private bool m_bIsLastSPage;

	/// <summary>
	/// Filled by ProcessRequestedFriendList as quoted nicknames followed by spaces, for example
	/// "'A' 'B' ".
	/// </summary>
	public string m_strFBReqFailedNames; // to에 있으나 request에 있는 friend가 없을때 친구 이름들..
	
	private static FacebookManager m_instance = null;

	//callback delegate
	public delegateAuthorized authorized;
	public delegateLoginComplete loginComplete;
	public delegateLoginCancel loginCancel;
	public delegateLoginError loginError;
	public delegateLocalUserComplete localUserComplete;
	public delegateLocalUserError localUserError;
	public delegateFriendsComplete friendsComplete;
	public delegateFriendsError friendsError;
	public delegateLogoutComplete logoutComplete;
	public delegateSendSocialPointComplete sendSocialPointComplete;
	public delegateSendSocialPointError sendSocialPointError;
	public delegateSendSocialPointCancel sendSocialPointCancel;
	public delegateSendInviteComplete sendInviteComplete;
	public delegateSendInviteError sendInviteError;
	public delegateSendInviteCancel sendInviteCancel;
	public delegateSendBoastComplete sendBoastComplete;
	public delegateSendBoastCancel sendBoastCancel;
	public delegateSendBoastError sendBoastError;
	
	public delegateSendFBMessageGamePlaySuccess sendGamePlayMessageSuccess;
	public delegateSendFBMessageGamePlayCancel sendGamePlayMessageCancel;
	public delegateSendFBMessageGamePlayError sendGamePlayMessageError;




	/// <summary>
	/// Read when the shared ResultCallback fires; starting another routed request before the first
	/// one answers overwrites it, and the earlier response then goes to the later request's
	/// handler.
	/// </summary>
	private SOCILA_STATE m_eCurLoadingState = SOCILA_STATE.SC_NONE;

	private bool m_isFacebookInit = false;
	
	private enum RESULT_STATE
	{
		CANCEL = 0,
		SUCCESS,
		ERROR,
	}


	/// <summary>
	/// Finds a FacebookManager already in the scene, or creates a GameObject with one and keeps it
	/// across scene loads; Awake also assigns m_instance, so the new component is the one returned.
	/// </summary>
	public static FacebookManager Instance
	{
		get
		{
			if(null == m_instance)
			{
				m_instance = FindObjectOfType(typeof(FacebookManager)) as FacebookManager;
				if(null == m_instance)
				{
					GameObject obj = new GameObject();
					m_instance = obj.AddComponent<FacebookManager>();
					obj.name = "FacebookManager";
					DontDestroyOnLoad(obj);
				}
				
			}
			
			return m_instance;
		}
	}
	
	/// <summary>
	/// These four read the SDK's live state, while the userId, nickName, FirstName and
	/// profileImageUrl properties below are a cached copy filled by SetMyInfostring.
	/// </summary>
	public bool IsInitialized { get { return FB.IsInitialized; } }
	public bool IsLoggedIn    { get { return FB.IsLoggedIn; } }
	public string UserId      { get { return FB.UserId; } }
	public string AccessToken { get { return FB.AccessToken; } }

	public string userId { get; private set; }
	public string nickName { get; private set; }
	public string FirstName { get; private set; }
	public string profileImageUrl { get; private set; }

	public bool IsFacebookInit { get { return m_isFacebookInit;}}
	
	/// <summary>
	/// Claims the singleton slot and survives scene changes; any FacebookManager that wakes later
	/// replaces m_instance.
	/// </summary>
	private void Awake()
	{
		gameObject.name = "FacebookManager";

		m_instance = this;

		DontDestroyOnLoad(this);
		m_isFacebookInit = false;
	}

	/// <summary>
	/// Does nothing when the SDK is already initialized; unlike CallFBInit it neither sets
	/// m_isFacebookInit nor runs OnInitComplete.
	/// </summary>
	public void OnInit(InitDelegate callback)
	{
		if (FB.IsInitialized)
			return;

		FB.Init(callback, OnHideUnity);
	}

	/// <summary>
	/// When already logged in it returns without invoking callback, so callers must check
	/// IsLoggedIn themselves; it asks for user_location on top of CallFBLogin's permissions.
	/// </summary>
	public void OnLogin(FacebookDelegate callback)
	{
		if (FB.IsLoggedIn)
			return;

		string permission = "public_profile,email,user_friends,user_location";
		FB.Login(permission, callback);
	}

	public void OnLogout()
	{
		FB.Logout();
	}

	/// <summary>
	/// The result goes straight to callback, bypassing ResultCallback, so the cached profile
	/// properties are not updated.
	/// </summary>
	public void OnProfile(FacebookDelegate callback)
	{
		string query = UserId + "?fields=id,name,picture,locale";
		FB.API(query, HttpMethod.GET, callback);
	}

	/// <summary>
	/// isTaggable chooses the taggable_friends edge over friends; both ask for the same subfields
	/// on the current user's node.
	/// </summary>
	public void OnFriends(FacebookDelegate callback, bool isTaggable)
	{
		string query = UserId + (isTaggable
			? "?fields=taggable_friends.fields(id,name,picture,locale)"
			: "?fields=friends.fields(id,name,picture,locale)");

		FB.API(query, HttpMethod.GET, callback);
	}

	/// <summary>
	/// The guard flag turns true only once OnInitComplete runs.
	/// </summary>
	public void CallFBInit()
	{
		if (!m_isFacebookInit) 
		{
			FB.Init( OnInitComplete, OnHideUnity );
		}
	}
	
	/// <summary>
	/// Marks the SDK ready, reports the current login state through authorized, then schedules
	/// ActivateApp one second later through FBPublishInstallAsync.
	/// </summary>
	private void OnInitComplete()
	{
		m_isFacebookInit = true;
		
		if (authorized != null) {
			
			// Give The Authorized Delegate An Initial State.
			authorized(FB.IsLoggedIn);
			
		}

		StartCoroutine(FBPublishInstallAsync());
	}
	
	private void OnHideUnity( bool isGameShown )
	{}

	IEnumerator FBPublishInstallAsync()
	{
		yield return new WaitForSeconds (1.0f);
		CallFBPublishInstall ();
	}

	public void CallFBPublishInstall()
	{
		FB.ActivateApp();
	}
	
	private void PublishComplete( FBResult result )
	{
	}

	public void CallFBLogin()
	{
		FB.Login( "public_profile,email,user_friends", LoginCallback );
	}
	
	/// <summary>
	/// An SDK error string goes to loginError; no error but still logged out counts as a cancel;
	/// otherwise the login succeeded and loginComplete fires.
	/// </summary>
	private void LoginCallback( FBResult result )
	{
		string txt = string.Empty;

		if (result.Error != null)
		{
			txt = "Error Response:\n" + result.Error;
			if (loginError != null) {
				loginError("Error Response",txt);
			}
		}
		else if (!FB.IsLoggedIn)
		{
			if (loginCancel != null) {
				loginCancel();
			}
		}
		else
		{
			txt = "Login was successful!";
			if (loginComplete != null) {
				loginComplete();
			}
		}

	}

	/// <summary>
	/// Returns false without firing any delegate when not logged in; otherwise it clears the cached
	/// user and fires logoutComplete before returning.
	/// </summary>
	public bool CallFBLogout()
	{
		if( !FB.IsLoggedIn )
			return false;

		FB.Logout();
		InitLocalUser();
		if (logoutComplete != null) {
			logoutComplete();
		}
		return true;
	}
	
	/// <summary>
	/// SDK errors go to ResultError and response text to ResultDelegate; text carrying an error in
	/// its body still reaches the handler, which sorts it out through IsSuccess.
	/// </summary>
	private void ResultCallback( FBResult result )
	{
		if ( result.Error != null )
		{
			ResultError(result.Error);
		}
		else
		{
			ResultDelegate(result.Text);
		}
	}
	
	/// <summary>
	/// Opens the feed dialog with no custom properties; the result is routed as a boast through
	/// ResultCallback.
	/// </summary>
	public void SendFBFeed( string FeedToId = "", string FeedLink = "", string FeedLinkName = "", string FeedLinkCaption = "", string FeedLinkDescription = "", string FeedPicture = "" )
	{
		m_eCurLoadingState = SOCILA_STATE.SC_BOAST;
		Dictionary<string, string[]> feedCustomProperties = new Dictionary<string, string []>();
		
		FB.Feed( FeedToId, FeedLink, FeedLinkName, FeedLinkCaption, FeedLinkDescription, FeedPicture
		        ,string.Empty,string.Empty,string.Empty,string.Empty, feedCustomProperties, ResultCallback);
	}
	
	/// <summary>
	/// Maps the IsSuccess verdict to exactly one of the three boast delegates.
	/// </summary>
	private void ResponseBoast ( string strResult )
	{
		RESULT_STATE eRet = IsSuccess( strResult);
		
		if(RESULT_STATE.ERROR == eRet)
		{
			if (sendBoastError != null) {
				sendBoastError("Error Response", "Boast");
			}
			return;
		}
		else if (RESULT_STATE.CANCEL == eRet)
		{
			if (sendBoastCancel != null) {
				sendBoastCancel();
			}
			return;
		}

		if (sendBoastComplete != null) {
			sendBoastComplete();
		}
	

	}

	/// <summary>
	/// Expects the text to parse to a JSON object, since the cast fails otherwise. Example:
	/// {"error_code":4201} gives CANCEL, {"error_code":100} gives ERROR, {"cancelled":true} gives
	/// CANCEL, and {"id":"1"} gives SUCCESS; an "error" key counts as a cancel only when the raw
	/// text holds the 4201 marker.
	/// </summary>
	private RESULT_STATE IsSuccess( string strResult )
	{
		Dictionary<string, object> responseDic = (Dictionary<string, object>)MiniJSON.Json.Deserialize( strResult );
		
		if ( responseDic.ContainsKey(FaceBookApiDefine.stError))
		{
			if(strResult.Contains("facebookErrorCode: 4201,"))
				return RESULT_STATE.CANCEL;
				
			return RESULT_STATE.ERROR;
		}
		else if ( responseDic.ContainsKey(FaceBookApiDefine.stErrorCode))
		{
			string errorcode = responseDic[FaceBookApiDefine.stErrorCode].ToString();
			if(errorcode.Equals("4201"))
				return RESULT_STATE.CANCEL;
				
			return RESULT_STATE.ERROR;
		}
		else if ( responseDic.ContainsKey( FaceBookApiDefine.stCancel )  )
		{
			return RESULT_STATE.CANCEL;
		}
		
		return RESULT_STATE.SUCCESS;
	}
	
	private void InitLocalUser()
	{
		userId = string.Empty;
		nickName = string.Empty;
		profileImageUrl = string.Empty;
	}
	
	/// <summary>
	/// Returns false when logged out; otherwise requests the "me" node, whose response
	/// ResultDelegate sends to ResponseMyInfo.
	/// </summary>
	public bool CallFBlocaluser()
	{
		if(!FB.IsLoggedIn)
			return false;
		
		m_eCurLoadingState = SOCILA_STATE.SC_ME;
		FB.API (FaceBookApiDefine.stMe, Facebook.HttpMethod.GET, ResultCallback);
		
		return true;
	}
	
	/// <summary>
	/// Only ERROR stops here; a CANCEL verdict is handled like success, so the info is still parsed
	/// and localUserComplete fires.
	/// </summary>
	private void ResponseMyInfo( string strResult )
	{
		RESULT_STATE eRet = IsSuccess(strResult);
		if(RESULT_STATE.ERROR == eRet)
		{	
			if (localUserError != null) {
				localUserError("Error Response", "Player Info");
			}
			return;
		}
		
		SetMyInfostring(strResult);

		if (localUserComplete != null) {
			localUserComplete();
		}

	}

	/// <summary>
	/// Keys missing from the response leave earlier values in place.
	/// </summary>
	private void SetMyInfostring( string stMyInfo )
	{
		Dictionary<string, object> dict = (Dictionary<string, object>)MiniJSON.Json.Deserialize( stMyInfo );
		
		if(dict.ContainsKey(FaceBookApiDefine.stID))
		{
			userId = dict[FaceBookApiDefine.stID].ToString();
		}

		if(dict.ContainsKey(FaceBookApiDefine.stName))
		{
			nickName = dict[FaceBookApiDefine.stName].ToString();
		}

		if(dict.ContainsKey(FaceBookApiDefine.stfirst_name))
		{
			FirstName = dict[FaceBookApiDefine.stfirst_name].ToString();
		}

		// Built even when no id was present, in which case it uses whatever userId already holds;
		// userId "123" gives FACEBOOK_GRAPH_URL followed by "123/picture".
		profileImageUrl = FACEBOOK_GRAPH_URL + userId + "/picture";

	}

	/// <summary>
	/// The state is set, but this response goes straight to ResponseGetFBAppFriendList rather than
	/// through ResultDelegate.
	/// </summary>
	public void GetAppFBFriends()
	{
		if(!FB.IsLoggedIn )
			return; 
		
		m_eCurLoadingState = SOCILA_STATE.SC_FRIEND_LIST;
		FB.API( FaceBookApiDefine.stAppInstalledFriends, Facebook.HttpMethod.GET, ResponseGetFBAppFriendList );
	}
	
	
	/// <summary>
	/// Rebuilds the installed-friend list from the "data" array; entries without an id are skipped,
	/// and entries with an id must also carry a name.
	/// </summary>
	private void ResponseGetFBAppFriendList( FBResult result )
	{
		string strResult = result.Text;
		m_listAppInstalledFriendList.Clear();
		
		Dictionary<string, object> responseObject = MiniJSON.Json.Deserialize( strResult ) as Dictionary<string, object>;
		
		if( responseObject != null && responseObject.ContainsKey("data") )
		{
			List<object> objFriends = (List<object>) responseObject["data"];
			foreach( object obj in objFriends )
			{
				Dictionary<string, object> dict = (Dictionary<string, object>) obj;

				if( dict.ContainsKey( FaceBookApiDefine.stID ) )
				{
					string strID = dict[FaceBookApiDefine.stID].ToString();
					string strNickname = dict[FaceBookApiDefine.stName].ToString();

					FBFriend data;
					data = new FBFriend();
					
					if(dict.ContainsKey("picture"))
					{
						Dictionary<string, object> dictPicture = (Dictionary<string, object>) dict["picture"];
						if( dictPicture.ContainsKey("data") )
						{
							Dictionary<string, object> dictPictureData = (Dictionary<string, object>) dictPicture["data"];
							bool isSilhouette = Convert.ToBoolean( dictPictureData["is_silhouette"] );
							
							// Takes picture.data.url when both levels are present; otherwise the
							// friend keeps FBFriend's default URL.
							data.profileImageUrl = dictPictureData["url"].ToString();
						}
					}

					data.nickname = strNickname;
					data.userid = strID;
					data.isAppInstalled = true;

					m_listAppInstalledFriendList.Add(data);
				}
			}
		}
		
		// Runs even when the response has no data array, so friendsComplete still fires, with
		// whatever the invitable list holds.
		ProcessTotalFriendList();		
	}
	
	/// <summary>
	/// First step of the friend-list chain: its response handler calls GetAppFBFriends, and that
	/// response ends in ProcessTotalFriendList.
	/// </summary>
	public void GetInvitableFBFriends()
	{
		if(!FB.IsLoggedIn )
			return;
		
		m_eCurLoadingState = SOCILA_STATE.SC_INVITE_FRIEND;
		FB.API( FaceBookApiDefine.stInvitableFriends, Facebook.HttpMethod.GET, ResponseGetInvitableFriendList );
	}
	
	/// <summary>
	/// Clears the invitable list and both page URLs before parsing; friends added here keep
	/// FBFriend's default isAppInstalled.
	/// </summary>
	private void ResponseGetInvitableFriendList( FBResult result )
	{
		string strResult = result.Text;
		m_listInvitableFriendList.Clear();
		m_strPrePageURL = string.Empty;
		m_strNextPageURL = string.Empty;
		
		Dictionary<string, object> responseObject = MiniJSON.Json.Deserialize( strResult ) as Dictionary<string, object>;
		
		if( responseObject != null && responseObject.ContainsKey("data") )
		{
			List<object> objFriends = (List<object>) responseObject["data"];
			foreach( object obj in objFriends )
			{
				Dictionary<string, object> dict = (Dictionary<string, object>) obj;
				
				if( dict.ContainsKey( FaceBookApiDefine.stID ) )
				{
					string strID = dict[FaceBookApiDefine.stID].ToString();
					string strNickname = dict[FaceBookApiDefine.stName].ToString();

					FBFriend data;
					data = new FBFriend();
					
					if(dict.ContainsKey("picture"))
					{
						Dictionary<string, object> dictPicture = (Dictionary<string, object>) dict["picture"];
						if( dictPicture.ContainsKey("data") )
						{
							Dictionary<string, object> dictPictureData = (Dictionary<string, object>) dictPicture["data"];
							bool isSilhouette = Convert.ToBoolean( dictPictureData["is_silhouette"] );
							
							data.profileImageUrl = dictPictureData["url"].ToString();
						}
					}

					data.nickname = strNickname;
					data.userid = strID;

					m_listInvitableFriendList.Add(data);
				}
				else if(dict.ContainsKey("paging"))
				{
					Dictionary<string, object> dictCursorsBeforeAfter = (Dictionary<string, object>) responseObject["paging"];
					if( dictCursorsBeforeAfter.ContainsKey("cursors") )
					{
						Dictionary<string, object> dictCursors = (Dictionary<string, object>) dictCursorsBeforeAfter["cursors"];
						if( dictCursors.ContainsKey("before") )
						{
							Dictionary<string, object> dictBefore = (Dictionary<string, object>) dictCursors["before"];
							string strPrePageURL = "me/invitable_friends?pretty=0&limit=12&before=";
							strPrePageURL += dictBefore["before"].ToString();
							m_strPrePageURL = strPrePageURL;
						}
						if( dictCursors.ContainsKey("after") )
						{
							Dictionary<string, object> dictAfter = (Dictionary<string, object>) dictCursors["after"];
							string strNExtPageURL = "me/invitable_friends?pretty=0&limit=12&after=";
							strNExtPageURL += dictAfter["after"].ToString();
							m_strNextPageURL = strNExtPageURL;		
						}
					}
				}
			}
		}
		
		// Continues the chain by requesting app-installed friends once the invitable list is
		// ready.
		Instance.GetAppFBFriends();
	}
	
	/// <summary>
	/// Puts the invitable entries first, then the installed ones, and sorts the whole list;
	/// friendsComplete is cleared after one call, so callers must assign it again before each
	/// refresh.
	/// </summary>
	public void ProcessTotalFriendList()
	{
		m_listTotalFBFriendList.Clear();
		
		foreach(var item in m_listInvitableFriendList)
			m_listTotalFBFriendList.Add(item);
		
		foreach(var item in m_listAppInstalledFriendList)
		{
				m_listTotalFBFriendList.Add(item);
		}
		sortList();

		if (friendsComplete != null) {
			// We Will Callback Once Then Set It To Null
			friendsComplete();
			friendsComplete = null;
		}
	}
	
	/// <summary>
	/// Orders by nickname with string.Compare, which places a null nickname before any string.
	/// </summary>
	private void sortList()
	{

		m_listTotalFBFriendList.Sort( 
		             delegate(FBFriend x, FBFriend  y)
		             {
									return string.Compare(x.nickname,y.nickname);
		             }
        );
	}

	/// <summary>
	/// Joins the IDs with commas and splits them back into an array; for example [11, 22] becomes
	/// "11,22" and then {"11","22"}, while an empty list becomes the one-element array {""}. The
	/// app_non_users filter is passed, and the response is routed to ResponseInviteFriend.
	/// </summary>
	public bool CallFBInviteFriend( ref List<long> ListInvite, string title, string msg )
	{
		if( !FB.IsLoggedIn )
			return false;
		
		m_eCurLoadingState = SOCILA_STATE.SC_INVITE_FRIEND;
		List<object> filters = new List<object>();
		filters.Add("app_non_users");

		string FBUIDs = string.Empty;      		// Local variable to hold final FBUID string
		int? maxRecipientsValue = null; 		// value of max_recipients
		
		// Join all FB UIDs with ',' to create the request
		int countFBUIDs = ListInvite.Count;
		if (countFBUIDs > 0)
		{
			FBUIDs = ListInvite[0].ToString();
			for ( int i = 1; i < countFBUIDs; ++i)
			{
				FBUIDs += ",";
				FBUIDs += ListInvite[i].ToString();
				
			}
		}
		
		string[] recipientIDsArray = FBUIDs.Split(',');  // Convert string with FB UIDs to a string array to pass into FB.AppRequest()
		
		
		FB.AppRequest(msg, null, filters, recipientIDsArray, maxRecipientsValue, "{}" , title, ResultCallback);
		
		return true;
	}
	
	public void GetNextPageForInvitableFriends()
	{
	}
	
	public void GetPrevPageForInvitableFriends()
	{
	}
	
	/// <summary>
	/// The cheap substring test skips parsing when the text has no "to" at all. Each element of
	/// "to" must be a string: confirmed IDs move from m_listFriendUIDToRequest into the succeeded
	/// list, and each ID left over is looked up in the total list so its nickname can be added to
	/// m_strFBReqFailedNames.
	/// </summary>
	private void ProcessRequestedFriendList(string strResult)
	{
		m_strFBReqFailedNames = string.Empty;
		if(strResult.Contains("to"))
		{
			Dictionary<string, object> responseObject = (Dictionary<string, object>)MiniJSON.Json.Deserialize( strResult );
			if( responseObject.ContainsKey("to") )
			{
				m_listFriendUIDRequestSucceeded.Clear();
				List<object> objFriends = (List<object>) responseObject["to"];
				foreach( string strItem in objFriends )
				{
					m_listFriendUIDRequestSucceeded.Add(strItem);
					m_listFriendUIDToRequest.Remove(strItem);
				}
				
				if(m_listFriendUIDToRequest.Count > 0)
				{
					foreach(var item in m_listFriendUIDToRequest)
					{
						string st_item = item;
						FBFriend friend = m_listTotalFBFriendList.Find( x=> x.userid == st_item );
						if(friend.nickname != null)
							m_strFBReqFailedNames += "'" + friend.nickname + "' ";
					}
				}
			}
		}
	}
	
	/// <summary>
	/// An ERROR or CANCEL verdict fires only its own delegate; on success the recipients are
	/// recorded and the request lists updated before sendInviteComplete fires.
	/// </summary>
	private void ResponseInviteFriend( string strResult )
	{
		RESULT_STATE eRet = IsSuccess(strResult);
		
		if(RESULT_STATE.ERROR == eRet)
		{	
			if (sendInviteError != null) {
				sendInviteError("Error Response", "Invite Friend");
			}
			return;
		}
		else if (eRet == RESULT_STATE.CANCEL) 
		{
			if (sendInviteCancel != null) {
				sendInviteCancel();
			}

			return;
		}

       
        ListInvitedFBfriends.Clear();
		SetInvitedFriendList(ref ListInvitedFBfriends, ref strResult);
		ProcessRequestedFriendList(strResult);
		
		if (sendInviteComplete != null) {
			sendInviteComplete();
		}

	}
	/// <summary>
	/// Leaves friends empty when the response has no "to" array.
	/// </summary>
	private void SetInvitedFriendList(ref List<string> friends, ref string stFriend)
	{
		friends.Clear();
		Dictionary<string, object> dict = (Dictionary<string, object>)MiniJSON.Json.Deserialize( stFriend );
		if( dict.ContainsKey("to") )
		{
			List<object> objFriends = (List<object>) dict["to"];
			
			foreach( string strItem in objFriends )
			{
				friends.Add(strItem);
			}
		}
		
	}
	
	/// <summary>
	/// FeedToId is a comma-separated ID string, so "11,22" sends to two recipients; it returns
	/// false without sending when logged out.
	/// </summary>
	public bool CallFBSocialPoint(string FeedToId, string strTitle, string strMsg)
	{
		if( !FB.IsLoggedIn )
			return false;
		
		m_eCurLoadingState = SOCILA_STATE.SC_SEND_SOCIAL_POINT;
		FB.AppRequest( strMsg, FeedToId.Split(','), null, null, null, string.Empty, strTitle, ResultCallback );
		
		return true;
	}

	/// <summary>
	/// Same request shape as CallFBSocialPoint, except that the message also goes in the data
	/// argument and the response is routed as a game-play message.
	/// </summary>
	public bool CallGameMessage( string FeedToId, string strTitle, string strMsg)
	{
		if (!FB.IsLoggedIn )
			return false;

		m_eCurLoadingState = SOCILA_STATE.SC_GAMEPLAY_MESSAGE;
		FB.AppRequest( strMsg, FeedToId.Split(','), null, null, null, strMsg, strTitle,  ResultCallback );
		return true;
	}
	
	/// <summary>
	/// On success, updates the request lists before sendSocialPointComplete fires.
	/// </summary>
	private void ResponseSocialPoint ( string strResult )
	{
		RESULT_STATE eRet = IsSuccess( strResult);
		
		if(RESULT_STATE.ERROR == eRet)
		{
			if (sendSocialPointError != null) {
				sendSocialPointError("Error Response", "Social Point");
			}
			return;
		}
		else if (eRet == RESULT_STATE.CANCEL)
		{
			if (sendSocialPointCancel != null) {
				sendSocialPointCancel();
			}
			return;
		}
		
		ProcessRequestedFriendList(strResult);
	
		if (sendSocialPointComplete != null) {
			sendSocialPointComplete();
		}
	}
   
	/// <summary>
	/// Its error and cancel delegates take no arguments, unlike the other response handlers.
	/// </summary>
	private void ResponseGameMessage ( string strResult )
	{
		RESULT_STATE eRet = IsSuccess( strResult);
		
		if(RESULT_STATE.ERROR == eRet)
		{
			if (sendGamePlayMessageError != null) {
				sendGamePlayMessageError();
			}
			
			return;
		}
		else if (eRet == RESULT_STATE.CANCEL) {
			if (sendGamePlayMessageCancel != null) {
				sendGamePlayMessageCancel();
			}
			
			return;
		}
        
		ProcessRequestedFriendList(strResult);
		
		if (sendGamePlayMessageSuccess != null) {
			sendGamePlayMessageSuccess ();
		}
	}
	
	/// <summary>
	/// A state without a case here, SC_NONE among them, drops the response without firing any
	/// delegate.
	/// </summary>
	private void ResultDelegate( string strResult )
	{
		switch(m_eCurLoadingState)
		{
		case SOCILA_STATE.SC_ME:		ResponseMyInfo(strResult);			break;
		case SOCILA_STATE.SC_INVITE_FRIEND:	ResponseInviteFriend(strResult);	break;
		case SOCILA_STATE.SC_SEND_SOCIAL_POINT:	ResponseSocialPoint(strResult);		break;
		case SOCILA_STATE.SC_BOAST:				ResponseBoast(strResult);			break;
		case SOCILA_STATE.SC_GAMEPLAY_MESSAGE:		ResponseGameMessage(strResult);		break;
		}
	}
	
	/// <summary>
	/// Reports the SDK error string under the handler for the current state; states without a case
	/// here drop the error.
	/// </summary>
	private void ResultError( string strResult )
	{
		switch(m_eCurLoadingState)
		{
		case SOCILA_STATE.SC_ME:
			if (localUserError != null) {
				localUserError("Error Result", strResult);
			}
			break; 
		case SOCILA_STATE.SC_INVITE_FRIEND: 
			if (sendInviteError != null) {
				sendInviteError("Error Result", strResult);
			}
			break;	
		case SOCILA_STATE.SC_SEND_SOCIAL_POINT:
			if (sendSocialPointError != null) {
				sendSocialPointError("Error Result", strResult);
			}
			break;
		case SOCILA_STATE.SC_BOAST: 
			if (sendBoastError != null) {
				sendBoastError("Error Result", strResult);
			}
			break;
		}
	}
	
	public void InviteFriend(string strInviteToken) 
	{
		m_eCurLoadingState = SOCILA_STATE.SC_INVITE_FRIEND;
	}
	
	/// <summary>
	/// Posts to the player's own wall, with the localized title used as both link name and caption.
	/// </summary>
	public void PostFaceBook(string description, string pictureUrl)
	{
		m_eCurLoadingState = SOCILA_STATE.SC_BOAST;

		string link =	"http://link.example/rio2016";
		string linkName = I2.Loc.LocalizationManager.GetTermTranslation("Facebook_PostTitle");
		string linkCaption = I2.Loc.LocalizationManager.GetTermTranslation("Facebook_PostTitle");
		
		SendFBFeed( FB.UserId, link, linkName, linkCaption, description, pictureUrl);
	}

	/// <summary>
	/// Passing false does nothing.
	/// </summary>
	public void FBTrackingEnable(bool bActivate)
	{
		if ( bActivate ) 
		{
			FB.ActivateApp ();
			FB.AppEvents.LogEvent (AppEventName.ActivatedApp);
		}
	}

	public void FB_PurchaseEventTracking(){ // log recharge / purchase event
		FB.AppEvents.LogEvent (Facebook.AppEventName.Purchased);
	}
	
	/// <summary>
	/// Waits for the end of the frame so that ReadPixels copies the fully rendered screen, then
	/// uploads the PNG as multipart form data to me/photos.
	/// </summary>
	private IEnumerator TakeScreenshot(FacebookDelegate callback)
	{
		yield return new WaitForEndOfFrame();
		
		var width = Screen.width;
		var height = Screen.height;
		var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels( new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		
		byte[] screenshot = tex.EncodeToPNG();
		
		var wwwForm = new WWWForm();
		wwwForm.AddBinaryData("image", screenshot, "Olympic.png");
		wwwForm.AddField("message", "herp derp.  I did a thing!  Did I do this right?");
		
		FB.API("me/photos", Facebook.HttpMethod.POST, callback, wwwForm);
	}
	
	/// <summary>
	/// Returns an empty string when the key is missing.
	/// </summary>
	public string GetId(ref Dictionary<string,object> dict)
	{
		if (dict.ContainsKey(FaceBookApiDefine.stID))
		{
			return Convert.ToString(dict[FaceBookApiDefine.stID]);
		}
		
		return string.Empty;
	}
	
	public string GetName(ref Dictionary<string,object> dict)
	{
		if (dict.ContainsKey(FaceBookApiDefine.stName))
		{
			return Convert.ToString(dict[FaceBookApiDefine.stName]);
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Returns the part after the underscore, so "en_US" gives "US"; a value with no underscore, or
	/// with more than one, gives an empty string.
	/// </summary>
	public string GetLocale(ref Dictionary<string,object> dict)
	{
		if (dict.ContainsKey("locale"))
		{
			string locale = Convert.ToString(dict["locale"]);
			string[] locales = locale.Split('_');
			return locales.Length == 2 ? locales[1] : string.Empty;
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Walks picture, then data, then url, and returns an empty string when any level is missing.
	/// </summary>
	public string GetProfileUrl(ref Dictionary<string,object> dict)
	{
		if (dict.ContainsKey("picture"))
		{
			Dictionary<string,object> picture = dict["picture"] as Dictionary<string,object>;
			if (picture.ContainsKey("data"))
			{
				Dictionary<string,object> data = picture["data"] as Dictionary<string,object>;
				if (data.ContainsKey("url"))
				{
					return Convert.ToString(data["url"]);
				}
			}
		}
		
		return string.Empty;
	}
}
