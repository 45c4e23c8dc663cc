/*
 * Queues the game's HTTP calls and sends them one at a time, then hands each parsed response back
 * to its request's callback. PostRequest and GetRequest build a request's URL, body and headers
 * through GenerateHttpData, then store it in a shared priority queue keyed by the URL's hash.
 * FixedUpdate starts the highest-priority request that has not yet run as the ProcessSeqRequest
 * coroutine. That coroutine waits for the reply or a timeout, records session cookies per server
 * and parses the result with ParseHTTPResponse. FixedUpdate also sends a keep-alive token check
 * when no successful sign-in or keep-alive reply has come in for a set interval. A request
 * rejected with an AUTOLOGIN action is parked as Pending and resent with the stored token once the
 * network is READY again.
 */
namespace GarsaVik.HTTPService
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using UnityEngine;
    using System.Net;
    using System.IO;
    using SimpleJSON;
    using SFSAbstract;
    using System.Text.RegularExpressions;
    using GarsaVik.Notifications;


    /// <summary>
    /// A single instance lives on a GameObject that is kept across scene loads. Its FixedUpdate
    /// drives both the keep-alive timer and the request queue, so queued requests only move while
    /// this component is enabled and updating.
    /// </summary>
    public class HTTPManager : MonoBehaviour
    {
        /// <summary>
        /// Holds the path pieces that GenerateHttpData joins to a server base, plus the timeout and
        /// localization keys. A URL is normally base + path + method name, e.g. the auth base, then
        /// /auth/, then verifylocation.
        /// </summary>
        private class HTTPConstants
        {
            /// <summary>
            /// The two log paths are static fields rather than constants. STATS_LOG_PATH is used
            /// only when PlayerPrefs holds no isLogPath_Stats value, and MSG_LOG_PATH is appended
            /// to a fixed host.
            /// </summary>
            public static string STATS_LOG_PATH = "/clientlog/statslog.php";
            public static string MSG_LOG_PATH = "/clientlog/errorlog.php";



            /// <summary>
            /// Authentication Path
            /// </summary>
            public const string AUTH_PATH = "/auth/";

            /// <summary>
            /// Authentication methods
            /// </summary>
            public const string METHOD_VERIFY_LOCATION = "verifylocation";
            public const string METHOD_VALIDATE_GPS = "validategps";
            public const string METHOD_VERIFY_SOCIAL_TOKEN = "verifysocialtoken";
            public const string METHOD_VERIFY_GARSAVIK_TOKEN = "verifyiprotoken";
            /// <summary>
            /// Unlike the other method names this is a complete URL. GenerateHttpData uses it as
            /// the whole request address, with no server base in front.
            /// </summary>
            public const string METHOD_GET_GOOGLE_PLUS_ACCESS_TOKEN = "https://www.googleapis.com/oauth2/v3/token";
            public const string METHOD_VALIDATE_GARSAVIK_TOKEN = "keepsessionalive";
            public const string METHOD_VALIDATE_VERSION = "app/version";
            public const string METHOD_GUEST_LOGIN = "guestlogin";
            public const string METHOD_GARSAVIK_SIGNUP = "register/iproaccount";
            public const string METHOD_VERIFY_USENAME_EMAIL = "signup/validate";
            public const string METHOD_VERIFY_FREECHIPS_PROMOCODE = "cidverification";
            public const string METHOD_ACCEPT_TERMS_OF_SERVICE = "termsofservice/accept";
            public const string METHOD_GARSAVIK_SIGNIN = "verify/iproaccount";
            public const string METHOD_CHANGE_PLAYMODE = "change/playmode";
            public const string METHOD_FORGET_PASSWORD = "forgotpassword";
            public const string METHOD_CHANGE_PASSWORD = "change/iproaccountpwd";
            public const string METHOD_LOGOUT = "logout";
            public const string METHOD_CONVERT_GUEST_USER_TO_REGISTERED_USER = "convert/user";

            public const string METHOD_GET_REGISTERED_EMAIL_ID = "user/email";
            public const string METHOD_GET_USER_PROFILE = "userprofile/get";
            public const string METHOD_SET_USER_PROFILE = "userprofile/set";
            public const string METHOD_GET_TEAM_LIST = "list/teams";

            public const string METHOD_GET_AVATAR_LIST = "userprofile/avatars";

            /// <summary>
            /// Account_Funds path
            /// </summary>
            public const string ACCOUNT_FUNDS_PATH = "/funds/";

            /// <summary>
            /// Account Funds methods
            /// </summary>
            public const string METHOD_REGISTRATION_COMPLETE = "add/regcomplete";
            public const string METHOD_GET_ACCOUNT_FUNDS_DETAILS = "wallet";
            public const string METHOD_WITHDRAW_INIT = "withdraw/initiate";
            public const string METHOD_WITHDRAW_COMPLETE = "withdraw/complete";
            /// <summary>
            /// This value already includes the funds prefix and ends with a slash. It is joined
            /// straight to the auth base, and the request's jsonData is appended as the last path
            /// segment.
            /// </summary>
            public const string METHOD_GET_STATE_LIST = "/funds/active/state/";
            public const string METHOD_GET_SETTINGS_MENU_LINKS = "settings/get";
            public const string METHOD_GUEST_EMAIL_ID = "guest/storeemail";

            /// <summary>
            /// Chip Purcase paths
            /// </summary>
            public const string CHIP_PURCHASE_PATH = "/purchase/";

            /// <summary>
            /// Chip Purchase methods
            /// </summary>
            public const string METHOD_GET_PRODUCT = "buychips";
            public const string METHOD_PROMOCODE_VALIDATE = "promocode";
            public const string METHOD_INIT_PURCHASE = "initiate";
            public const string METHOD_PURCHASE_COMPLETE = "complete";
            public const string METHOD_PURCHASE_CANCEL = "cancel";
            public const string METHOD_PURCHASE_ACKNOWLEDGEMENT = "ack";

            /// <summary>
            /// Add Fund paths
            /// </summary>
            public const string ADD_FUND_PATH = "/funds/add/";

            /// <summary>
            /// Add Fund methods
            /// </summary>
            public const string METHOD_ADD_FUND_GET_PACKAGES = "initiate";
            public const string METHOD_ADD_FUND_INIT = "initiate/purchaselist";
            public const string METHOD_ADD_FUND_COMPLETE = "complete";
            public const string METHOD_ADD_FUND_CANCEL = "cancel";
            public const string METHOD_ADD_FUND_ACKNOWLEDGEMENT = "ack";

            /// <summary>
            /// Game Play
            /// </summary>
            public const string GAME_PLAY_PATH = "/game/";
            public const string METHOD_GET_PICKS = "picks/get";
            public const string METHOD_GET_ODDS = "picks/odds/get";
            public const string METHOD_ADD_PICKS = "picks/add";
            public const string METHOD_REPEAT_PICKS = "picks/repeat";
            public const string METHOD_ADD_CHIPS = "addchips/add";
            public const string METHOD_GET_CHIPS = "addchips/get";
            public const string METHOD_GET_ACTIVE_PICKS = "activepicks";
            public const string METHOD_GET_LEADERS = "leaderboard";
            public const string METHOD_GAME_PAYOUT = "payout";
            public const string METHOD_GAME_PLAY_HISTORY = "playhistory";
            public const string METHOD_GAME_PLAY_RECAP = "recap";
            public const string METHOD_GET_GAME_INFO = "info";
            public const string METHOD_GAME_PROP_PICK_HISTORY = "playhistory/pp";
            public const string METHOD_GET_POPUP_PICKS = "picks/popup/list";
            public const string METHOD_ADD_POPUP_PICKS = "picks/popup/add";
            public const string METHOD_GET_PENDING_PICKS = "pendingpicks";

            /// <summary>
            /// Brand Ambassador GAME PLAY methods
            /// </summary>
            public const string METHOD_SOCIAL_GAME_LIST = "list";
            public const string METHOD_SOCIAL_GAME_SEARCH = "usergame/search";
            public const string METHOD_SOCIAL_GAME_ACTIVE_LIST = "player/activegames";
            public const string METHOD_GAME_HISTORY_USER_GAMES_SOCIAL = "gamehistory";
            public const string METHOD_GAME_HISTORY_SIDEBET_FEATURED_GAMES_SOCIAL = "sidebets/gamehistory";
            public const string METHOD_GAME_HISTORY_RESOLVED_SIDEBETS = "sidebets/game/pickshistory";
            public const string METHOD_GAME_HISTORY_GAME_RESULT = "gamehistoryresult";

            public const string METHOD_GET_OPPONENTS_SCORE = "opponents/score";
            public const string METHOD_GET_SFS_LOBBY_DATA = "lobbyconnect/get";

            public const string METHOD_GET_TEAMS = "sidebets/team/list";
            public const string METHOD_GET_SIDE_BETS_PICKS = "sidebets/list";
            public const string METHOD_GET_SIDE_BETS = "sidebets/list/sbid";
            public const string METHOD_CREATE_SIDE_BETS = "sidebets/create";
            public const string METHOD_ACCEPT_SIDE_BETS = "sidebets/accept";
            public const string METHOD_INVITED_SIDE_BETS = "sidebets/invite";

            /// <summary>
            /// Purchase_History path
            /// </summary>
            public const string PURCHASE_PATH = "/purchase/";

            /// <summary>
            /// Purchase_History methods
            /// </summary>
            public const string METHOD_GET_TRANSACTIONHISTORY = "txn/history";


            /// <summary>
            /// Outside the splash screen, ProcessSeqRequest gives up after this many milliseconds
            /// (60 seconds). It measures elapsed time from DateTime ticks.
            /// </summary>
            public const int REQUEST_MAX_POST_TIME = 60000; // miliseconds
            /// <summary>
            /// These two values are localization keys passed to Localization.Get, not the text the
            /// user sees.
            /// </summary>
            public const string REQUEST_TIMEOUT = "ERROR_NETWORK_FAILER";
            public const string INVALID_RESPONSE = "ERROR_INVALID_RESPONSE";

            public const string METHOD_GET_GAMELOBBY_LIST = "available/get";


            public const string METHOD_SELECT_SPROT = "sports/select";
            public const string METHOD_GET_APPLINK_URL = "inviteurl";
        }
        ////////////////////////////////////////////////////////////////////////////////////////////
        public static string GARSAVIK_AUTH_SERVER_DEFAULT_URL = "https://games-auth.sportpicks.example";
        public static string GARSAVIK_GAME_SERVER_DEFAULT_URL = "https://games.sportpicks.example";
        public static string GARSAVIK_LOGS_SERVER_DEFAULT_URL = "https://games-logs.sportpicks.example";

        /// <summary>
        /// The working bases add a fixed context path to the default hosts. They are computed once
        /// when the type loads, so changing a DEFAULT field has no effect until ChangeInstance
        /// runs.
        /// </summary>
        public static string GARSAVIK_AUTH_SERVER_URL = GARSAVIK_AUTH_SERVER_DEFAULT_URL + "/ringitgames-auth";
        public static string GARSAVIK_GAME_SERVER_URL = GARSAVIK_GAME_SERVER_DEFAULT_URL + "/ringitgames-sports";
        /// <summary>
        /// Rebuilds both working URLs from the current default hosts. Requests already queued keep
        /// their old addresses, because GenerateHttpData stores the full URL on each request when
        /// it is queued.
        /// </summary>
        public static void ChangeInstance()
        {
            GARSAVIK_AUTH_SERVER_URL = GARSAVIK_AUTH_SERVER_DEFAULT_URL + "/ringitgames-auth";
            GARSAVIK_GAME_SERVER_URL = GARSAVIK_GAME_SERVER_DEFAULT_URL + "/ringitgames-sports";
        }

        /// <summary>
        /// Seconds between keep-alive attempts once the ping interval has passed. FixedUpdate
        /// counts retryKeepAliveCounter down from this value.
        /// </summary>
        private static int RETRY_KEEP_ALIVE_INTERVAL = 20;
        /// <summary>
        /// Http Request queue
        /// </summary>
        private static PriorityQueue mRequestQueue = new PriorityQueue(50);
        /// <summary>
        /// Ticks of the last successful sign-in or keep-alive reply. Starting at zero makes the
        /// elapsed time huge, so the ping interval counts as passed as soon as FixedUpdate's other
        /// conditions hold.
        /// </summary>
        private long lastKeepAliveResTime;
        /// <summary>
        /// Starts at the full retry interval. The first keep-alive therefore waits 20 seconds of
        /// fixed updates, unless a successful sign-in has already set the counter to zero.
        /// </summary>
        private double retryKeepAliveCounter = RETRY_KEEP_ALIVE_INTERVAL;
        /// <summary>
        /// True while a ProcessSeqRequest coroutine owns the queue. FixedUpdate starts nothing new
        /// while it is set, which keeps requests strictly one at a time.
        /// </summary>
        private bool isQueueProcessing;

        /// <summary>
        /// Session headers per server. The key is the hash of the base location (auth host, game
        /// host or log host), and the value maps Cookie and hazelcast.sessionId to what that server
        /// last returned.
        /// </summary>
        private Dictionary<int, Dictionary<string, string>> cookieList = new Dictionary<int, Dictionary<string, string>>();

        /// <summary>
        /// Created lazily by Instance. OnDisable destroys the GameObject that holds it.
        /// </summary>
        private static HTTPManager instance;
        private static object sync = new object();

        #region GarsaVik tocken getter/setter
        /// <summary>
        /// Garsavik token
        /// </summary>
        public static string GarsaVikTocken
        {
            // Returns null rather than an empty string when no SESID key has been saved in
            // PlayerPrefs.
            get
            {
                if (PlayerPrefs.HasKey("SESID"))
                {
                    return PlayerPrefs.GetString("SESID");
                }
                return null;
            }
        }
        #endregion

        #region Class Properties
        /// <summary>
        /// The first access creates a GameObject named HTTPManager carrying this component and
        /// marks it DontDestroyOnLoad, so the queue keeps running across scene changes.
        /// </summary>
        public static HTTPManager Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (sync)
                    {
                        instance = new GameObject("HTTPManager").AddComponent(typeof(HTTPManager)) as HTTPManager;
                        DontDestroyOnLoad(instance.gameObject);
                    }
                }
                return instance;
            }
        }
        #endregion

        #region Request Functions
        /// <summary>
        /// Does nothing when NetworkConnectionManager reports no connection for this request.
        /// Otherwise the request is built, logged and queued. If the same URL is already queued,
        /// DoOverride true replaces the old entry with this one, and false drops this one. Priority
        /// ranks the entry only until ProcessSeqRequest overwrites it with a state value.
        /// </summary>
        public void PostRequest(HTTPRequest request, int Priority = 50, bool DoOverride = true)
        {
            if (NetworkConnectionManager.CheckInternetConnection(request))
            {
                request.requestType = HTTPRequestType.POST;
                // Must come before logging and the duplicate check, because both read
                // request.data.url and request.data.data, and GenerateHttpData fills those in.
                request = GenerateHttpData (request);

				// The log shows the request body, except for sign-in, sign-up, guest conversion and
				// password change requests, and the Cookie and hazelcast.sessionId header values are
				// masked.
				string logBody = IsCredentialRequest(request.requestMethod) ? "***" : Encoding.UTF8.GetString(request.data.data);
				string log = "[REQ | " + request.requestMethod.ToString() + "]: " + request.data.url + "\n" + logBody;
				if (request.data.headers!=null) {
					string reqHeaders = ("[HEADERS] : ");
					foreach(KeyValuePair<string,string> headers in request.data.headers){
						string headerValue = (headers.Key == "Cookie" || headers.Key == "hazelcast.sessionId") ? "***" : headers.Value;
						reqHeaders+="Key : "+headers.Key+" || Value : "+headerValue;
					}
					log+=reqHeaders;
				}
				JalvabexUtils.Log (log, 300);

                // Duplicates are matched by URL only, so two POSTs to the same endpoint with
                // different bodies count as one request. For example, two ADD_PICKS calls in a row
                // with DoOverride true leave only the second one queued.
                if (mRequestQueue.ContainsKey(request.data.url.GetHashCode()))
                {
                    if (DoOverride)
                    {
                        mRequestQueue.Remove(request.data.url.GetHashCode());
                    }
                    else
                    {
                        return;
                    }
                }
                mRequestQueue.Add(request.data.url.GetHashCode(), request, Priority);
                // Runs only for requests that were actually queued. A request dropped as a
                // duplicate has already returned before this point.
                DataCollection.DataCollectionNotifier.LogHTTPRequest(Encoding.UTF8.GetString(request.data.data),request.data.url);
            }
        }

        /// <summary>
        /// Same flow as PostRequest, but the request is marked GET. GenerateHttpData then sets no
        /// body bytes and no Content-Length, and Unity's WWW sends a GET when its data argument is
        /// null. Nothing is logged unless a duplicate is overridden.
        /// </summary>
        public void GetRequest(HTTPRequest request, int Priority = 50, bool DoOverride = true)
        {
            if (NetworkConnectionManager.CheckInternetConnection(request))
            {
                request.requestType = HTTPRequestType.GET;
                request = GenerateHttpData(request);
                
                if (mRequestQueue.ContainsKey(request.data.url.GetHashCode()))
                {
                    if (DoOverride)
                    {
                        JalvabexUtils.Log ("[" + this.ToString () + "] Duplicate Request Overiding" + request.data.url + "|| from :" + request.responseCB.ToString (), 600);
                        mRequestQueue.Remove(request.data.url.GetHashCode());
                    }
                    else
                    {
                        return;
                    }
                }
                mRequestQueue.Add(request.data.url.GetHashCode(), request, Priority);
            }
        }
		#endregion

		#region URL Generation
		/// <summary>
		/// Picks the server base, path and body for the request's method, then builds the headers
		/// and fills request.data with the URL, body bytes, cookie key and headers. The state is
		/// left at ToProcess. The same object is changed and returned.
		/// </summary>
		private HTTPRequest GenerateHttpData(HTTPRequest request)
		{
			string data = string.Empty;
			byte[] info = null;
			string url = string.Empty;
			// apiLocation also serves as the cookie key: its hash decides which stored Cookie and
			// session headers are attached below.
			string apiLocation = string.Empty;
			
			#region API URL_Creation
			// Most cases take the body from a typed request object's ToJSON, while others pass
			// jsonData through unchanged. A method with no case here leaves url and data empty.
			switch (request.requestMethod)
			{
			#region Authenticaion Api's
			case HTTPRequestMethod.VERIFY_LOCATION:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.AUTH_PATH + HTTPConstants.METHOD_VERIFY_LOCATION;
				data += request.authRequest.ToJSON;
				break;

			case HTTPRequestMethod.VALIDATE_GPS:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.AUTH_PATH + HTTPConstants.METHOD_VALIDATE_GPS;
				data += request.authRequest.ToJSON;
				break;

			case HTTPRequestMethod.VERIFY_SOCIAL_TOKEN:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.AUTH_PATH + HTTPConstants.METHOD_VERIFY_SOCIAL_TOKEN;
				data = request.authRequest.ToJSON;
				break;

			case HTTPRequestMethod.VERIFY_GARSAVIK_TOKEN:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.AUTH_PATH + HTTPConstants.METHOD_VERIFY_GARSAVIK_TOKEN;
				data = request.authRequest.ToJSON;
				break;

			case HTTPRequestMethod.VALIDATE_GARSAVIK_TOKEN:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.AUTH_PATH + HTTPConstants.METHOD_VALIDATE_GARSAVIK_TOKEN;
				data = request.authRequest.ToJSON;
				break;
                
            case HTTPRequestMethod.VALIDATE_VERSION:
                apiLocation = GARSAVIK_AUTH_SERVER_URL;
                url = apiLocation + HTTPConstants.AUTH_PATH + HTTPConstants.METHOD_VALIDATE_VERSION;
                data = request.authRequest.ToJSON;
                break;

            case HTTPRequestMethod.GUEST_LOGIN:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.AUTH_PATH + HTTPConstants.METHOD_GUEST_LOGIN;
				data = request.authRequest.ToJSON;
				break;

			case HTTPRequestMethod.GARSAVIK_SIGNUP:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.AUTH_PATH + HTTPConstants.METHOD_GARSAVIK_SIGNUP;
				data = request.authRequest.ToJSON;
				break;

			case HTTPRequestMethod.VERIFY_USERNAME_EMAIL:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.AUTH_PATH + HTTPConstants.METHOD_VERIFY_USENAME_EMAIL;
				data = request.authRequest.ToJSON;
				break;

			case HTTPRequestMethod.VERIFY_FREECHIPS_PROMOCODE:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.AUTH_PATH + HTTPConstants.METHOD_VERIFY_FREECHIPS_PROMOCODE;
				data = request.jsonData;
				break;

			case HTTPRequestMethod.ACCEPT_TERMS_OF_SERVICE:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.AUTH_PATH + HTTPConstants.METHOD_ACCEPT_TERMS_OF_SERVICE;
				data = request.jsonData;
				break;

			case HTTPRequestMethod.GARSAVIK_SIGNIN:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.AUTH_PATH + HTTPConstants.METHOD_GARSAVIK_SIGNIN;
				data = request.authRequest.ToJSON;
				break;

			case HTTPRequestMethod.CONVERT_GUEST_USER_TO_REGISTERED_USER:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.AUTH_PATH + HTTPConstants.METHOD_CONVERT_GUEST_USER_TO_REGISTERED_USER;
				data = request.authRequest.ToJSON;
				break;

			case HTTPRequestMethod.LOGOUT:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.AUTH_PATH + HTTPConstants.METHOD_LOGOUT;
				data = request.jsonData;
				break;

			case HTTPRequestMethod.SELECT_SPROT_MULTILOBBY:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.AUTH_PATH + HTTPConstants.METHOD_SELECT_SPROT;
				data = request.jsonData;
				break;

			case HTTPRequestMethod.CHANGE_PLAYMODE:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.AUTH_PATH + HTTPConstants.METHOD_CHANGE_PLAYMODE;
				data = request.authRequest.ToJSON;
				break;
			
			case HTTPRequestMethod.FORGET_PASSWORD:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.AUTH_PATH + HTTPConstants.METHOD_FORGET_PASSWORD;
				data = request.authRequest.ToJSON;
				break;
			
			case HTTPRequestMethod.CHANGE_PASSWORD:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.AUTH_PATH + HTTPConstants.METHOD_CHANGE_PASSWORD;
				data = request.jsonData;
				break;
			
			case HTTPRequestMethod.GET_REGISTERED_EMAIL_ID:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.AUTH_PATH + HTTPConstants.METHOD_GET_REGISTERED_EMAIL_ID;
				// No body is set, so this POST goes out with zero body bytes and a Content-Length
				// of 0.
				break;
			
			case HTTPRequestMethod.GET_USER_PROFILE:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.AUTH_PATH + HTTPConstants.METHOD_GET_USER_PROFILE;
				data = request.upRequest.ToJSON;
				break;
				
			case HTTPRequestMethod.SET_USER_PROFILE:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.AUTH_PATH + HTTPConstants.METHOD_SET_USER_PROFILE;
				data = request.supRequest.ToJSON;
				break;

			case HTTPRequestMethod.GET_SETTINGS_MENU_LINKS:				
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.AUTH_PATH + HTTPConstants.METHOD_GET_SETTINGS_MENU_LINKS;
				data = request.smlRequest.ToJSON;
				break;

			case HTTPRequestMethod.GET_AVATAR_LIST:				
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.AUTH_PATH + HTTPConstants.METHOD_GET_AVATAR_LIST;
				data = request.arRequest.ToJSON;
				break;

			#endregion

			#region Chip Purchaese Api'
			case HTTPRequestMethod.GET_PRODUCT:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				// Builds /purchase/initiate/buychips by joining two method names with a slash.
				url = apiLocation + HTTPConstants.CHIP_PURCHASE_PATH + HTTPConstants.METHOD_INIT_PURCHASE + "/" + HTTPConstants.METHOD_GET_PRODUCT;
				data = request.purchaseRequest.ToJSON;
				break;
			
			case HTTPRequestMethod.INIT_PURCHASE:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.CHIP_PURCHASE_PATH +HTTPConstants.METHOD_INIT_PURCHASE;
				data = request.purchaseRequest.ToJSON;
				break;
			
			case HTTPRequestMethod.PROMOCODE_VALIDATE:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.CHIP_PURCHASE_PATH + HTTPConstants.METHOD_PROMOCODE_VALIDATE;
				data = request.purchaseRequest.ToJSON;
				break;
			
			case HTTPRequestMethod.PURCHASE_COMPLETE:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.CHIP_PURCHASE_PATH +HTTPConstants.METHOD_PURCHASE_COMPLETE;
				data = request.purchaseRequest.ToJSON;
				break;
			
			case HTTPRequestMethod.PURCHASE_ACKNOELEDGEMENT:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.CHIP_PURCHASE_PATH + HTTPConstants.METHOD_PURCHASE_ACKNOWLEDGEMENT;
				data = request.purchaseRequest.ToJSON;
				break;
				
			case HTTPRequestMethod.PURCHASE_CANCEL:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.CHIP_PURCHASE_PATH +HTTPConstants.METHOD_PURCHASE_CANCEL;
				data = request.purchaseRequest.ToJSON;
				break;

			#endregion Chip Purchaese

			#region Account_Funds Api's
			case HTTPRequestMethod.REGISTRATION_COMPLETE:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.ACCOUNT_FUNDS_PATH + HTTPConstants.METHOD_REGISTRATION_COMPLETE;
				data = request.purchaseRequest.ToJSON;
				break;
			
			case HTTPRequestMethod.GET_ACCOUNT_FUNDS_DETAILS:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.ACCOUNT_FUNDS_PATH + HTTPConstants.METHOD_GET_ACCOUNT_FUNDS_DETAILS;
				data = request.afdRequest.ToJSON;
				break;
			
			case HTTPRequestMethod.WITHDRAW_INIT:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.ACCOUNT_FUNDS_PATH + HTTPConstants.METHOD_WITHDRAW_INIT;
				data = request.afdRequest.ToJSON;
				break;
			
			case HTTPRequestMethod.WITHDRAW_COMPLETE:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.ACCOUNT_FUNDS_PATH + HTTPConstants.METHOD_WITHDRAW_COMPLETE;
				data = request.afdRequest.ToJSON;
				break;
			case HTTPRequestMethod.GET_STATE_LIST:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				// Here jsonData becomes part of the URL instead of the body. No data is set, so
				// the POST sends an empty body.
				url = apiLocation + HTTPConstants.METHOD_GET_STATE_LIST + request.jsonData;
				break;
			#endregion Account_Funds Api's

			#region Add_Fund Api's
			case HTTPRequestMethod.ADD_FUND_PACKAGES:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.ADD_FUND_PATH + HTTPConstants.METHOD_ADD_FUND_GET_PACKAGES;
				data = request.purchaseRequest.ToJSON;
				break;
			
			case HTTPRequestMethod.ADD_FUND_INIT:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.ADD_FUND_PATH + HTTPConstants.METHOD_ADD_FUND_INIT;
				data = request.purchaseRequest.ToJSON;
				break;
			
			case HTTPRequestMethod.ADD_FUND_COMPLETE:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.ADD_FUND_PATH + HTTPConstants.METHOD_ADD_FUND_COMPLETE;
				data = request.purchaseRequest.ToJSON;
				break;
			
			case HTTPRequestMethod.ADD_FUND_ACKNOELEDGEMENT:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.ADD_FUND_PATH + HTTPConstants.METHOD_ADD_FUND_ACKNOWLEDGEMENT;
				data = request.purchaseRequest.ToJSON;
				break;
				
			case HTTPRequestMethod.ADD_FUND_CANCEL:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.ADD_FUND_PATH + HTTPConstants.METHOD_ADD_FUND_CANCEL;
				data = request.purchaseRequest.ToJSON;
				break;
			#endregion Add_Fund Api's

			#region Access Token Required
			case HTTPRequestMethod.GET_GOOGLE_PLUS_ACCESSTOKEN:
				// The token request goes to an external address with jsonData as its body. The
				// Content-Type branch below sends it form-encoded instead of as JSON.
				url = HTTPConstants.METHOD_GET_GOOGLE_PLUS_ACCESS_TOKEN;
				data = request.jsonData;
				break;
			#endregion Access Token Required
			#region Purchase History
			case HTTPRequestMethod.GET_TRANSACTION_HISTORY:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.PURCHASE_PATH + HTTPConstants.METHOD_GET_TRANSACTIONHISTORY;
				data = request.txnHistoryRequest.ToJSON;
				break;
			#endregion Purchase History

			#region Statistics Log
			case HTTPRequestMethod.STATS_LOG :
				// A non-empty path saved under isLogPath_Stats is used in place of STATS_LOG_PATH.
				if(PlayerPrefs.GetString("isLogPath_Stats") != string.Empty){
					apiLocation = PlayerPrefs.GetString("isLogPath_Stats");
				}else{
					apiLocation = HTTPConstants.STATS_LOG_PATH;
				}
				data = request.jsonData;
				break;
			#endregion

			#region Msg Log
			case HTTPRequestMethod.MSG_LOG:
				// The message log always goes to a fixed host rather than to the auth or game
				// base, so its cookie entry is separate from theirs.
				apiLocation = "https://www.sportpicks.example";
				url = apiLocation + HTTPConstants.MSG_LOG_PATH;
				data = request.jsonData;
				break;
			#endregion

			#region Game Play
			case HTTPRequestMethod.GET_TEAM_LIST:
				apiLocation = GARSAVIK_GAME_SERVER_URL;
				url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_GET_TEAM_LIST;
				data = request.upRequest.ToJSON;
				break;
			case HTTPRequestMethod.GET_GAMELOBBY_LIST:
				apiLocation = GARSAVIK_GAME_SERVER_URL;
				url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_GET_GAMELOBBY_LIST;
				data += request.jsonData;
				break;
			case HTTPRequestMethod.GET_PICKS:
				apiLocation = GARSAVIK_GAME_SERVER_URL;
				url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_GET_PICKS;
				data = request.pfRequest.ToJSON;
				break;

			case HTTPRequestMethod.GET_ODDS:
				apiLocation = GARSAVIK_GAME_SERVER_URL;
				url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_GET_ODDS;
				data = request.pfRequest.ToJSON;
				break;
			
			
			case HTTPRequestMethod.GET_POPUP_PICKS:
				apiLocation = GARSAVIK_GAME_SERVER_URL;
				url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_GET_POPUP_PICKS;
				data = request.pfRequest.ToJSON;
				break;
			
			case HTTPRequestMethod.GET_PENDING_PICKS:
				apiLocation = GARSAVIK_GAME_SERVER_URL;
				url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_GET_PENDING_PICKS;
				data = request.pfRequest.ToJSON;
				break;
			
			case HTTPRequestMethod.GET_GAME_INFO:
				apiLocation = GARSAVIK_GAME_SERVER_URL;
				url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_GET_GAME_INFO;
				data = request.pfRequest.ToJSON;
				break;
			
			case HTTPRequestMethod.ADD_PICKS:
				apiLocation = GARSAVIK_GAME_SERVER_URL;
				url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_ADD_PICKS;
				data = request.pfRequest.ToJSON;
				break;
			
			case HTTPRequestMethod.ADD_POPUP_PICKS:
				apiLocation = GARSAVIK_GAME_SERVER_URL;
				url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_ADD_POPUP_PICKS;
				data = request.pfRequest.ToJSON;
				break;
			
			case HTTPRequestMethod.REPEAT_PICKS:
				apiLocation = GARSAVIK_GAME_SERVER_URL;
				url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_REPEAT_PICKS;
				data = request.pfRequest.ToJSON;
				break;
			
			case HTTPRequestMethod.ADD_CHIPS:
				apiLocation = GARSAVIK_GAME_SERVER_URL;
				url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_ADD_CHIPS;
				data = request.acRequest.ToJSON;
				break;
			case HTTPRequestMethod.GET_CHIPS:
				apiLocation = GARSAVIK_GAME_SERVER_URL;
				url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_GET_CHIPS;
				data = request.acRequest.ToJSON;
				break;
			
			case HTTPRequestMethod.GET_TEAMS:
				apiLocation = GARSAVIK_GAME_SERVER_URL;
				url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_GET_TEAMS;
				data = request.jsonData;
				break;
			case HTTPRequestMethod.GET_SIDE_BETS_PICKS:
				apiLocation = GARSAVIK_GAME_SERVER_URL;
				url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_GET_SIDE_BETS_PICKS;
				data = request.jsonData;
				break;
			case HTTPRequestMethod.GET_SIDE_BETS:
				apiLocation = GARSAVIK_GAME_SERVER_URL;
				url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_GET_SIDE_BETS;
				data = request.jsonData;
				break;
			
			case HTTPRequestMethod.GET_INVITED_SIDE_BETS:
				apiLocation = GARSAVIK_GAME_SERVER_URL;
				url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_INVITED_SIDE_BETS;
				data = request.jsonData;
				break;
			
			case HTTPRequestMethod.ACCEPT_SIDE_BET:
				apiLocation = GARSAVIK_GAME_SERVER_URL;
				url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_ACCEPT_SIDE_BETS;
				data = request.jsonData;
				break;
			
			case HTTPRequestMethod.CREATE_SIDE_BET:
				apiLocation = GARSAVIK_GAME_SERVER_URL;
				url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_CREATE_SIDE_BETS;
				data = request.jsonData;
				break;
			
			case HTTPRequestMethod.GET_LEADERS:
				apiLocation = GARSAVIK_GAME_SERVER_URL;
				url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_GET_LEADERS;
				data = request.lbRequest.ToJSON;
				break;
			
			case HTTPRequestMethod.GET_ACTIVE_PICKS:
				apiLocation = GARSAVIK_GAME_SERVER_URL;
				url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_GET_ACTIVE_PICKS;
				data = request.jsonData;
				break;

			case HTTPRequestMethod.GAME_PAYOUT:
				apiLocation = GARSAVIK_GAME_SERVER_URL;
				url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_GAME_PAYOUT;
				data = request.jsonData;
				break;
			
			case HTTPRequestMethod.GET_APPLINK_URL:
				apiLocation = GARSAVIK_GAME_SERVER_URL;
				url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_GET_APPLINK_URL;
				data = request.jsonData;
				break;

			// Although it sits among the game calls, this lobby-connect request goes to the auth
			// server under /auth/. IsAuthRequest treats it as part of sign-in.
			case HTTPRequestMethod.GET_SFS_LOBBY_DATA:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.AUTH_PATH + HTTPConstants.METHOD_GET_SFS_LOBBY_DATA;
				data = request.jsonData;
				break;
			

			case HTTPRequestMethod.GET_OPPONENTS_SCORE:
				apiLocation = GARSAVIK_GAME_SERVER_URL;
				url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_GET_OPPONENTS_SCORE;
				data = request.jsonData;
				break;

			//BrandAmbassador
			case HTTPRequestMethod.SOCIAL_GAME_LIST:
				apiLocation = GARSAVIK_GAME_SERVER_URL;
				url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_SOCIAL_GAME_LIST;
				data = request.jsonData;
				break;
			case HTTPRequestMethod.SOCIAL_GAME_SEARCH:
				apiLocation = GARSAVIK_GAME_SERVER_URL;
				url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_SOCIAL_GAME_SEARCH;
				data = request.jsonData;
				break;
			case HTTPRequestMethod.SOCIAL_ACTIVE_GAMES:
				apiLocation = GARSAVIK_GAME_SERVER_URL;
				url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_SOCIAL_GAME_ACTIVE_LIST;
				data = request.jsonData;
				break;
            case HTTPRequestMethod.GAME_HISTORY_USER_GAMES_SOCIAL:
                apiLocation = GARSAVIK_GAME_SERVER_URL;
                url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_GAME_HISTORY_USER_GAMES_SOCIAL;
                data = request.jsonData;
                break;
            case HTTPRequestMethod.GAME_HISTORY_RESOLVED_SIDEBETS:
                apiLocation = GARSAVIK_GAME_SERVER_URL;
                url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_GAME_HISTORY_RESOLVED_SIDEBETS;
                data = request.jsonData;
                break;
			case HTTPRequestMethod.GET_GAME_PICK_HISTORY:
				apiLocation = GARSAVIK_GAME_SERVER_URL;
				url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_GAME_PLAY_HISTORY;
				data = request.phRequest.ToJSON;
				break;
			
			case HTTPRequestMethod.GET_GAME_PROP_PICK_HISTORY:
				apiLocation = GARSAVIK_GAME_SERVER_URL;
				url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_GAME_PROP_PICK_HISTORY;
				data = request.jsonData;
				break;

			case HTTPRequestMethod.GET_GAME_PLAY_RECAP:
				apiLocation = GARSAVIK_GAME_SERVER_URL;
				url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_GAME_PLAY_RECAP;
				data = request.phRequest.ToJSON;
				break;

			case HTTPRequestMethod.GAME_HISTORY_SIDEBET_FEATURED_GAMES_SOCIAL:
				apiLocation = GARSAVIK_GAME_SERVER_URL;
				url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_GAME_HISTORY_SIDEBET_FEATURED_GAMES_SOCIAL;
				data = request.jsonData;
				break;

			case HTTPRequestMethod.GAME_HISTORY_GAME_RESULT:
				apiLocation = GARSAVIK_GAME_SERVER_URL;
				url = apiLocation + HTTPConstants.GAME_PLAY_PATH + HTTPConstants.METHOD_GAME_HISTORY_GAME_RESULT;
				data = request.jsonData;
				break;

			// Like the lobby call, this request goes to the auth server under /auth/, even though
			// its method name sits with the funds constants.
			case HTTPRequestMethod.GUEST_EMAIL_ID:
				apiLocation = GARSAVIK_AUTH_SERVER_URL;
				url = apiLocation + HTTPConstants.AUTH_PATH + HTTPConstants.METHOD_GUEST_EMAIL_ID;
				data = request.jsonData;
				break;

			#endregion
			}
			#endregion

			// A fresh header map is built on every call, so headers from earlier builds of this
			// request never carry over.
			Dictionary<string, string> headers = new Dictionary<string, string>();

			if (!request.requestMethod.Equals(HTTPRequestMethod.GET_GOOGLE_PLUS_ACCESSTOKEN))
			{
				headers.Add("Content-Type", "application/json");
			}
			else
			{
				headers.Add("Content-Type", "application/x-www-form-urlencoded");
			}
            // Every call to the game server hashes the same base string, so all of them share one
            // cookie entry, while auth calls share another.
            int hc = apiLocation.GetHashCode();
            // Nothing is attached until a reply from that server has supplied both session
            // headers. When this server has no entry, no cookie headers are added.
            if (cookieList.Count > 0)
            {
                Dictionary<string, string> headerV = new Dictionary<string, string>();
               
                if (cookieList.TryGetValue(hc, out headerV))
                { 
                    foreach (KeyValuePair<string, string> headerItem in headerV)
                    {
                        headers.Add(headerItem.Key, headerItem.Value);
                    }
                }
            }
            // Only POST requests get body bytes and a Content-Length. For GET, info stays null, so
            // request.data.data is set to null.
            if (request.requestType.Equals(HTTPRequestType.POST))
			{
				// The length is the count of UTF-8 encoded bytes sent as the body.
				info = Encoding.UTF8.GetBytes(data);
				headers.Add("Content-Length", info.Length.ToString());
			}
			
			// ToProcess marks the request as not yet started, which FixedUpdate's state check
			// looks for before dispatching it.
			request.data.data = info;
			request.data.url = url;
            request.data.hc = hc;
            request.data.headers = headers;
			request.data.state = HTTPRequestState.ToProcess;
			return request;
		}
		#endregion
		
		#region Request Process
		/// <summary>
		/// Runs one queued request to the end. It sets the network state, resends pending bodies
		/// with the current token, and waits for the WWW with a timeout. Then it stores session
		/// cookies, parses the reply, and either calls the callback, parks the request as Pending,
		/// or drops it. isQueueProcessing stays set for the whole run.
		/// </summary>
		private IEnumerator ProcessSeqRequest(HTTPRequest request)
		{
			#region VALIDATION BYPASS
			isQueueProcessing = true;

			// Sign-in calls set the network to AUTHENTICATING. Keep-alive and GPS validation leave
			// the state as it is, and every other call sets PROCESSING. FixedUpdate runs
			// keep-alive only while the state is READY.
			if (IsAuthRequest(request.requestMethod))
			{
				NetworkConnectionManager.pNetworkState = NetworkState.AUTHENTICATING;
			}
			else if (!IsValidationRequest(request.requestMethod))
			{
				NetworkConnectionManager.pNetworkState = NetworkState.PROCESSING;
			}
			#endregion

			#region Empty garsaVikTocken in Json bypass
			
			// Only a POST that was parked as Pending after an AUTOLOGIN reply reaches this block.
			// Its old body still holds the token it was first sent with.
			if (request.data.state == HTTPRequestState.Pending && request.requestType == HTTPRequestType.POST)
			{
				string jsonData = Encoding.UTF8.GetString(request.data.data);
				JSONNode json = JSONNode.Parse(jsonData);

				// The token is replaced only when the body already has a non-empty garsaVikToken
				// field. Bodies without that field are resent unchanged.
				if ((json["garsaVikToken"] != null) && (json["garsaVikToken"].Value.Length > 0))
				{
					// In SimpleJSON, Add with an existing key replaces that key's value, so the
					// field now holds the token currently saved under SESID.
					json.Add("garsaVikToken", HTTPManager.GarsaVikTocken);

					JalvabexUtils.Log("IPROTOCKEN RESET", 300);
					request.data.data = Encoding.UTF8.GetBytes(json.ToString());

	                // This looks up cookies by the hash of the base server location, the same key
	                // GenerateHttpData stores them under.
	                int hc = request.data.hc;
	                if (cookieList.Count > 0)
	                {
	                    Dictionary<string, string> headerV = new Dictionary<string, string>();

	                    if (cookieList.TryGetValue(hc, out headerV))
	                    {
	                        foreach (KeyValuePair<string, string> headerItem in headerV)
	                        {
	                            // Indexer assignment overwrites the Cookie and session headers
	                            // built when the request was first queued, because the sign-in in
	                            // between may have stored new ones.
	                            request.data.headers[headerItem.Key] = headerItem.Value;
	                        }
	                    }
	                }

					JalvabexUtils.Log("[PENDING REQ | " + request.requestMethod.ToString() + "]: " + request.data.url + "\n" + Encoding.UTF8.GetString(request.data.data), 300);
					
					// Yielding a plain bool makes Unity resume the coroutine on the next frame.
					// The value itself is not waited on.
					yield return SFSManager.IsSfsLoggedIn;
				}
			}
			#endregion
			#region Processing HTTP

			HTTPResponse httpResponse = null;
			string responseData = string.Empty;
			// Start time in ticks. One tick is 100 ns, so dividing a tick difference by 10,000
			// below gives milliseconds.
			long reqStartTime = DateTime.Now.Ticks;
			
			// request.data.data is null for GET and a byte array for POST, and that is what makes
			// WWW choose the HTTP verb.
			WWW http = new WWW(request.data.url, request.data.data, request.data.headers);
				
			http.threadPriority = ThreadPriority.High;
			// Records whether this run is a resend. Later it stops a second AUTOLOGIN reply from
			// parking the same request again.
			bool isResend = (request.data.state == HTTPRequestState.Pending);
			// A resend moves to ProcessSent and a first attempt moves to Process. The queue
			// priority is then set to the numeric value of Process, which replaces the caller's
			// priority. FixedUpdate's state check keeps the request from being started twice.
			request.data.state = (request.data.state == HTTPRequestState.Pending)?(HTTPRequestState.ProcessSent):(HTTPRequestState.Process);
			mRequestQueue.UpdatePriority((int)HTTPRequestState.Process, request.data.url.GetHashCode());
			// Log requests are only started. The WWW is not awaited and the entry is removed right
			// away, so no callback runs for them.
			if(request.requestMethod != HTTPRequestMethod.STATS_LOG && request.requestMethod != HTTPRequestMethod.MSG_LOG)
			{
				long totalTime = 0;
				// On the Jalvabex_SplashScreen scene the limit is 10,000 ms; everywhere else it is
				// 60,000 ms.
				long maxTime = ((Application.loadedLevelName.Equals("Jalvabex_SplashScreen")) ? (10000) : HTTPConstants.REQUEST_MAX_POST_TIME);
				
				while (!http.isDone)
				{
					// For example, 600,000,000 ticks after the start gives 60,000 ms, which still
					// passes the <= test. The loop breaks on the first frame after that.
					totalTime = ((DateTime.Now.Ticks - reqStartTime) / 10000);
					if (totalTime <= maxTime)
					{
						yield return null;
					}
					else
					{
						break;
					}
				}
				// isDone is false here only when the loop broke on the timeout. That case is
				// handled by the else branch with a 408 reply.
				if (http.isDone)
				{
					try
					{
						string JSID = string.Empty;
						string HazlecastID = string.Empty;
						// Cookies are stored only when the reply carries both a SET-COOKIE header
						// and a HAZELCAST.SESSIONID header. A reply with just one of them leaves
						// this server's stored pair unchanged.
						if (http.responseHeaders != null && http.responseHeaders.Count > 0 && http.responseHeaders.ContainsKey("SET-COOKIE") && http.responseHeaders.TryGetValue("SET-COOKIE" , out JSID) && http.responseHeaders.TryGetValue("HAZELCAST.SESSIONID", out HazlecastID))
						{
							// Only the part before the first semicolon is kept: 'name=value;
							// Path=/' becomes 'name=value', so attributes such as Path are not
							// sent back.
							string[] cookies = JSID.Split(';');
							JSID = cookies[0];

                            // The entry is replaced, not merged, under the base-location hash set
                            // by GenerateHttpData. Every later request to this server then carries
                            // the new pair.
                            if (cookieList.Count > 0 && cookieList.ContainsKey(request.data.hc))
                            {
                                cookieList.Remove(request.data.hc);
                            }
                            Dictionary<string, string> headers = new Dictionary<string, string>();
                            headers.Add("Cookie", JSID);
							headers.Add("hazelcast.sessionId", HazlecastID);
                            
                            cookieList.Add(request.data.hc, headers);

						}

						// Only whether each cookie value was present reaches the log; the values
						// themselves appear as ***.
						httpResponse = ParseHTTPResponse (http, request.requestMethod.ToString (), "JSID : " + (string.IsNullOrEmpty(JSID) ? string.Empty : "***") + " || HazlecastID : " + (string.IsNullOrEmpty(HazlecastID) ? string.Empty : "***"));

						if (httpResponse != null)
						{
							// The response is tied to the request only when WWW reports the same
							// URL. The state then becomes Successful, the queue priority is set
							// from that state, and the method is copied onto the response.
							if (http.url == request.data.url)
							{
								httpResponse.requestUrl = request.data.url;
								request.data.state = (request.data.state == HTTPRequestState.Pending) ? (HTTPRequestState.ProcessSent) : (HTTPRequestState.Successful);
								mRequestQueue.UpdatePriority((int)HTTPRequestState.Successful, request.data.url.GetHashCode());
								httpResponse.method = request.requestMethod;
							}
						}
                        // A successful sign-in, sign-up, guest login or token verification also
                        // counts as a keep-alive reply. It restarts the idle timer and zeroes the
                        // retry counter, so the next keep-alive fires as soon as the ping interval
                        // passes.
                        if (httpResponse.method.Equals(HTTPRequestMethod.VERIFY_GARSAVIK_TOKEN) || httpResponse.method.Equals(HTTPRequestMethod.VERIFY_SOCIAL_TOKEN) ||
						    httpResponse.method.Equals(HTTPRequestMethod.GUEST_LOGIN) || httpResponse.method.Equals(HTTPRequestMethod.GARSAVIK_SIGNIN) ||
						    httpResponse.method.Equals(HTTPRequestMethod.GARSAVIK_SIGNUP))
                        {
							if (httpResponse.isSuccess)
							{
								lastKeepAliveResTime = System.DateTime.Now.Ticks;
								retryKeepAliveCounter = 0;
							}
                        }

						// NetworkErrorHandler decides from the status whether this reply is an
						// error it handles, and sets responseData to the text to log. When it
						// returns true, the request's callback is not called.
						if (NetworkConnectionManager.NetworkErrorHandler(httpResponse.responseStatus, out responseData, httpResponse.responseData))
						{
							// The AUTOLOGIN check applies only to ordinary calls. Sign-in, token
							// and location checks, lobby data, logout and both logs are excluded,
							// as is any request that is already a resend or has an empty reply
							// body.
							if (request.requestMethod != HTTPRequestMethod.VERIFY_GARSAVIK_TOKEN && request.requestMethod != HTTPRequestMethod.VERIFY_SOCIAL_TOKEN &&
							    request.requestMethod != HTTPRequestMethod.VERIFY_LOCATION && request.requestMethod != HTTPRequestMethod.VALIDATE_GPS &&
							    request.requestMethod != HTTPRequestMethod.VALIDATE_GARSAVIK_TOKEN && request.requestMethod != HTTPRequestMethod.GET_SFS_LOBBY_DATA &&
							    request.requestMethod != HTTPRequestMethod.GUEST_LOGIN && request.requestMethod != HTTPRequestMethod.GARSAVIK_SIGNIN && 
							    request.requestMethod != HTTPRequestMethod.GARSAVIK_SIGNUP && request.requestMethod != HTTPRequestMethod.LOGOUT &&
							    request.requestMethod != HTTPRequestMethod.MSG_LOG && request.requestMethod != HTTPRequestMethod.STATS_LOG && 
							    !isResend && httpResponse.responseData != null && httpResponse.responseData.Length > 0)
							{
								AlertDialogInfo info =  AlertDialog.GetAlertDialogInfoFromJson(httpResponse.responseData);
								
								responseData = info.message.value;
								info.actionCB = (AlertResponseDelegate)NetworkConnectionManager.AlertDialogActionListener;
								
								// When the server's first action is AUTOLOGIN, the request stays
								// in the queue as Pending instead of being removed, so it can be
								// resent with a fresh token after the sign-in.
								if (info.message != null && info.message.actions != null && info.message.actions.Count > 0 && info.message.actions[0].command == "AUTOLOGIN")
								{
									request.data.state = HTTPRequestState.Pending;
									JalvabexUtils.Log("[REQ | PENDING] : " + request.data.url + "\n" + responseData, 600);
									// It keeps the Successful priority, behind the sign-in and any
									// new request. The early yield break skips the READY state
									// reset at the end of the method.
									isQueueProcessing = false;
									yield break;
								}
							}
							// Any other handled error ends the request: it is logged and removed
							// from the queue, and its callback never runs.
							JalvabexUtils.Log("[REQ | FAIL] : " + request.data.url + "\n" + responseData, 600);
							mRequestQueue.Remove(httpResponse.requestUrl.GetHashCode());
						}
						else
						{
							// Replies that NetworkErrorHandler does not treat as errors go to the
							// request's callback, whatever their parsed status, and the entry then
							// leaves the queue.
							request.responseCB(httpResponse);
							mRequestQueue.Remove(httpResponse.requestUrl.GetHashCode());
						}
					}
					catch (Exception e)
					{
						JalvabexUtils.Log(e.ToString(), 300);
						httpResponse = new HTTPResponse();
						httpResponse.httpErrorText = Localization.Get(HTTPConstants.INVALID_RESPONSE);
						httpResponse.responseStatus = ResponseStatus.Fail;
						httpResponse.alertinfo = AlertDialog.GetSimpleAlertDialog(httpResponse.httpErrorText);
						request.responseCB(httpResponse);
						NetworkConnectionManager.NetworkErrorHandler(httpResponse.responseStatus, out responseData, null);
						JalvabexUtils.Log("[" + this.ToString() + "] Request Failed Set to Removed || URL:" + request.data.url + "|| from :" + request.responseCB.ToString(), 600);
						mRequestQueue.Remove(request.data.url.GetHashCode());
					}
					finally
					{
						http.Dispose();
					}
				}
				else
				{
					// Timeout path: the callback gets a ServerError response with status 408 and
					// the localized network-failure text, and the request is removed.
					httpResponse = new HTTPResponse();
					httpResponse.httpErrorText = Localization.Get(HTTPConstants.REQUEST_TIMEOUT);
					httpResponse.responseStatus = ResponseStatus.ServerError;
					httpResponse.httpStatusCode = 408;
					httpResponse.alertinfo = AlertDialog.GetSimpleAlertDialog(httpResponse.httpErrorText);
					request.responseCB(httpResponse);

					JalvabexUtils.Log("[REQ | FAIL] [" + this.ToString() + "] Completed Request Removing || URL:" + request.data.url + "|| from :" + request.responseCB.ToString(), 600);
					mRequestQueue.Remove(request.data.url.GetHashCode());
				}
			}
			else
			{
				// no need to parse response for GA.STATS_LOG or GA.MSG_LOG
				mRequestQueue.Remove(request.data.url.GetHashCode());
			}

			// Sign-in and validation calls are not reset to READY here. After a sign-in the state
			// stays AUTHENTICATING, and keep-alive and Pending resends wait until it becomes
			// READY.
			if (!IsAuthRequest(request.requestMethod) && !IsValidationRequest(request.requestMethod))
			{
				NetworkConnectionManager.pNetworkState = NetworkState.READY;
			}
			isQueueProcessing = false;
			#endregion
		}
		#endregion

		#region keep Alive Validation
		/// <summary>
		/// Builds a keep-alive request carrying the token saved under SESID and queues it with
		/// priority 50 and override on. A keep-alive still waiting in the queue is therefore
		/// replaced rather than doubled. The coroutine does no waiting beyond its final zero-second
		/// yield.
		/// </summary>
		private IEnumerator ValidateGarsaVikToken()
		{
			HTTPRequest httpRequest = new HTTPRequest();
			httpRequest.authRequest = new Auth.Request.AuthRequest(false);
			httpRequest.authRequest.garsaVikToken = PlayerPrefs.GetString("SESID");
			httpRequest.requestMethod = HTTPRequestMethod.VALIDATE_GARSAVIK_TOKEN;
			httpRequest.responseCB = this.ValidateGarsaVikTokenListener;

			if (NetworkConnectionManager.CheckInternetConnection(httpRequest))
			{
				PostRequest(httpRequest, 50, true);
			}
			yield return new WaitForSeconds(0f);
		}

		/// <summary>
		/// Success restarts the idle timer and zeroes the retry counter. Failures are only logged,
		/// so the next attempt comes when FixedUpdate's 20-second countdown runs out again.
		/// </summary>
		private void ValidateGarsaVikTokenListener(HTTPResponse response)
		{
			switch (response.responseStatus)
			{
			case ResponseStatus.Success:
				
				lastKeepAliveResTime = System.DateTime.Now.Ticks;
				retryKeepAliveCounter = 0;
				break;

			case ResponseStatus.Fail:
			case ResponseStatus.ServerError:
				if (response.httpErrorText!=null)
				{
					JalvabexUtils.Log(response.httpErrorText, 300);
				}
				break;
			}
		}
		#endregion keep Alive Validation

		#region HTTP Request logics
		/// <summary>
		/// Does two jobs on each fixed step: it runs the keep-alive timer, and when no request is
		/// running it starts the next one from the queue.
		/// </summary>
		private void FixedUpdate()
		{
			// Keep-alive runs only with a saved session token, an active SFS login and a READY
			// network. A request that has set PROCESSING or AUTHENTICATING pauses it.
			if (PlayerPrefs.HasKey("SESID") && SFSManager.IsSfsLoggedIn && NetworkConnectionManager.pNetworkState == NetworkState.READY)
			{
				// Milliseconds since the last successful reply. For example, 300,000,000 ticks is
				// 30,000 ms, which passes the check below whenever the ping interval is shorter
				// than 30 seconds.
				long elapsed = ((System.DateTime.Now.Ticks - lastKeepAliveResTime) / 10000);
				
				// Keep-alive starts only after GARSAVIK_SERVER_PING_INTERVAL seconds with no
				// successful response. After that, a retry counts down RETRY_KEEP_ALIVE_INTERVAL,
				// which is 20 seconds, between attempts.
				if (elapsed > Constants.GARSAVIK_SERVER_PING_INTERVAL * 1000)
				{
					if (retryKeepAliveCounter > 0)
					{
						// Inside FixedUpdate, Time.deltaTime returns the fixed step. With a 0.02 s
						// step, the counter takes 1,000 steps to fall from 20 to 0.
						retryKeepAliveCounter -= Time.deltaTime;
					}
					
					// A counter already at zero, as a successful reply leaves it, sends a
					// keep-alive on the first step past the interval. The counter is reset to 20
					// before the coroutine starts.
					if (retryKeepAliveCounter <= 0)
					{
						retryKeepAliveCounter = RETRY_KEEP_ALIVE_INTERVAL;
						StartCoroutine(ValidateGarsaVikToken());
					}
				}
			}
			// The dispatcher stops early on an empty queue; the keep-alive check above has already
			// run by then.
			if (mRequestQueue == null || mRequestQueue.Count == 0)
			{
				return;
			}
			
			HTTPRequest item;
			
			if (!isQueueProcessing)
			{
				item = mRequestQueue.GetHighPriorityItem() as HTTPRequest;
				
				// Only states below 100 are started. The queue ranks requests by priorities that
				// UpdatePriority sets from HTTPRequestState values, so a request already marked
				// Process or Successful is not started a second time. A Pending request waits
				// until the sign-in has made the network READY again.
				if ((item != null) && ((int)item.data.state < 100) && (item.data.state != HTTPRequestState.Pending || NetworkConnectionManager.pNetworkState == NetworkState.READY))
				{
					StartCoroutine(ProcessSeqRequest(item));
				}
			}
		}
		#endregion HTTP Request logics

		/// <summary>
		/// Stops every coroutine, including a request in flight, without calling its callback, and
		/// clears isQueueProcessing.
		/// </summary>
		public void ClearHttp()
		{
			// Stored cookies are kept here; ClearHTTPCookie removes them separately.
			StopAllCoroutines();
			isQueueProcessing = false;
			for (int i = 0; i < mRequestQueue.Count; i++)
			{
				mRequestQueue.Remove(i);
			}
			// Replacing the static queue discards every waiting request, Pending ones included,
			// and none of their callbacks run.
			mRequestQueue = new PriorityQueue(50);
			JalvabexUtils.Log("HTTP CLEARED", 400);
		}
        /// <summary>
        /// Forgets the session headers of every server. Following requests go out without Cookie or
        /// hazelcast.sessionId until a reply supplies both again.
        /// </summary>
        public void ClearHTTPCookie()
        {
            cookieList.Clear();
        }

        /// <summary>
        /// Counts requests that are waiting, running or Pending, because entries stay in the queue
        /// until they finish or are dropped.
        /// </summary>
        public bool IsQueueEmpty()
        {
            return mRequestQueue.Count == 0;
        }

		#region HTTP Response Creator and Utility
		/// <summary>
		/// Turns a finished WWW into an HTTPResponse. With no transport error, it keeps the body,
		/// sets status code 200 and lets the body's alert info decide the status. With an error, it
		/// takes a leading status code from the error text and attaches a server-unreachable alert.
		/// The cookie argument is used only for logging.
		/// </summary>
		private static HTTPResponse ParseHTTPResponse(WWW www, string requestMethod, string cookie)
		{
			HTTPResponse httpResponse = new HTTPResponse();

			if (www.error == null)
			{
				httpResponse.responseData = www.text;
				httpResponse.httpStatusCode = 200;

				// An empty body leaves isSuccess and responseStatus at their defaults and attaches
				// no alert.
				if ((www.text != null) && (www.text.Length > 0))
				{
                    Notifications.AlertDialogInfo info = Notifications.AlertDialog.GetAlertDialogInfo(httpResponse, null);
					// No alert, or an alert of any type other than 'error', counts as success, and
					// the alert info is kept on the response.
					if (info == null || info.type == null || (info.type != null && !info.type.Equals("error")))
					{
						httpResponse.isSuccess = true;
						httpResponse.responseStatus = ResponseStatus.Success;
						httpResponse.alertinfo = info;
					}
                    else if (info != null)
                    {
						// Error replies are sorted by the first action's command: AUTOLOGIN gives
						// SessionError, CLOSE or LOGIN gives RedirectionError, and anything else
						// gives Fail. For the first two, the command is also copied onto
						// info.command.
						if (info.message.actions[0].command.Equals("AUTOLOGIN"))
						{
							httpResponse.responseStatus = ResponseStatus.SessionError;
							info.command = "AUTOLOGIN";
							httpResponse.alertinfo = info;
						}
						else if (info.message.actions[0].command.Equals("CLOSE") || info.message.actions[0].command.Equals("LOGIN"))
						{
							httpResponse.responseStatus = ResponseStatus.RedirectionError;
							info.command = info.message.actions[0].command;
							httpResponse.alertinfo = info;
						}
						else
						{
							httpResponse.responseStatus = ResponseStatus.Fail;
							httpResponse.alertinfo = info; 
						}
                    }
                    else
                    {
                        httpResponse.responseStatus = ResponseStatus.Fail;
                    }

                    JalvabexUtils.Log("[RES | " + requestMethod.ToString() + "]\n" + www.text + "\n[COOKIE] : " + cookie, 300);
				}
			}
			else
			{
				JalvabexUtils.Log("[RES | " + requestMethod.ToString() + "]\n" + www.error + "\n[COOKIE] : " + cookie, 300);
				httpResponse.httpErrorText = Localization.Get("ERR_HTTP_SERVER_UNABLE_TO_REACH");

				// The optional group matches three leading digits. An error text starting with
				// '404 ' yields 404, while text that starts with a letter leaves the group empty
				// and httpStatusCode unchanged.
				Match match = Regex.Match(www.error, @"^(\d{3})?");
				if (match.Groups.Count > 0)
				{
					string code = match.Groups[match.Groups.Count - 1].Value;
					
					if (code.Length > 0)
					{
						httpResponse.httpStatusCode = int.Parse(code);
					}
				}

				AlertDialogInfo httpErrorDialogInfo = AlertDialog.GetAlertDialogInfo(httpResponse, null);
				if (httpErrorDialogInfo != null)
				{

					// The message is replaced with the localized unreachable text whatever the
					// alert held, and the status becomes ServerError. If no alert info is built,
					// responseStatus keeps its default.
					httpErrorDialogInfo.message.value = Localization.Get("ERR_HTTP_SERVER_UNABLE_TO_REACH");
					httpResponse.responseStatus = ResponseStatus.ServerError;
					httpResponse.alertinfo = httpErrorDialogInfo;
				}
			}

			return httpResponse;
		}

        /// <summary>
        /// Unity passes true when the app gains focus. The value is inverted, so
        /// NetworkConnectionManager.OnApplicationPause receives true when focus is lost.
        /// </summary>
        private void OnApplicationFocus(bool pauseStatus)
        {
            NetworkConnectionManager.OnApplicationPause(!pauseStatus);
        }

        /// <summary>
        /// Disabling the component stops any request in flight without a callback and destroys its
        /// GameObject. The destroyed instance then compares equal to null, so the next Instance
        /// access creates a new manager.
        /// </summary>
        private void OnDisable()
		{
            StopAllCoroutines();
            Destroy(gameObject);
		}

		/// <summary>
		/// Sign-in calls plus the lobby-data call. ProcessSeqRequest sets AUTHENTICATING for these
		/// and does not reset them to READY.
		/// </summary>
		private bool IsAuthRequest(HTTPRequestMethod method)
		{
			if (method == HTTPRequestMethod.VERIFY_GARSAVIK_TOKEN || method == HTTPRequestMethod.VERIFY_SOCIAL_TOKEN
			    || method == HTTPRequestMethod.GUEST_LOGIN   || method == HTTPRequestMethod.GARSAVIK_SIGNIN
			    || method == HTTPRequestMethod.GARSAVIK_SIGNUP   || method == HTTPRequestMethod.GET_SFS_LOBBY_DATA)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Keep-alive and GPS checks. ProcessSeqRequest leaves the network state untouched for
		/// these, so a keep-alive does not end the READY state that triggered it.
		/// </summary>
		private bool IsValidationRequest(HTTPRequestMethod method)
		{
			if (method == HTTPRequestMethod.VALIDATE_GARSAVIK_TOKEN || method == HTTPRequestMethod.VALIDATE_GPS)
			{
				return true;
			}
			return false;
		}

		private bool IsCredentialRequest(HTTPRequestMethod method)
		{
			return method == HTTPRequestMethod.GARSAVIK_SIGNIN || method == HTTPRequestMethod.GARSAVIK_SIGNUP
			    || method == HTTPRequestMethod.CHANGE_PASSWORD || method == HTTPRequestMethod.CONVERT_GUEST_USER_TO_REGISTERED_USER;
		}
		#endregion
	}
}
