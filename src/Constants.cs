/*
 * Gathers app-wide settings in one static class. Mutable static fields hold runtime switches,
 * intervals and server-supplied paths, while const strings serve as preference keys, scene names,
 * UI tags and message keys. GetS3Path builds an address by appending one type-specific segment to
 * S3_ROOT plus FOLDER_PATH; all of these start empty, so it returns an empty string until they are
 * set. AppUserPlayMode rereads the stored play mode under USER_PLAY_MODE on each access and maps
 * it to an enum. GameModeType wraps the private gamePlayType field with a default. isTestLocal is
 * computed once, when the class is first initialized.
 */
using UnityEngine;
using System;
using GarsaVik;

public class Constants
{
	public static bool ENABLE_CHANGE_INSTANCE = false; //Enable to change the Instance
	
	/// <summary>
	/// Evaluated once by the static initializer: it is true only when the Simulator preference
	/// exists and holds an integer above 0, so a stored 0 or a missing key gives false. Changing
	/// the preference later does not update this field unless something reassigns it. SIMULATORKEY
	/// is a const, so using it here before its declaration is fine.
	/// </summary>
	public static bool isTestLocal = (PlayerPrefs.HasKey(Constants.SIMULATORKEY) && PlayerPrefs.GetInt(Constants.SIMULATORKEY) > 0);

	/// Enables logging in console
	public static bool DEBUG_LOG = false;
	public static int LogPriority = 1000;
    public const string GUEST_USER_EMAIL_DIALOUGE = "Enter your email ID";
    public const string ZENDESK_GUEST_IDENTITY = "_GUEST";
    public const string ZENDESK_GARSAVIK_USER_IDENTITY = "_IPROUSER";
    public static bool IsGuestHaveEmail = false;
    public static bool ANIMATE_COIN = true;

    //Constants exist only for internal reasons should be not be added for business logics
    public const int SOCIAL_BET_INCREMENT_VALUE = 10;
    /// <summary>
    /// Fantasy and real bet steps match the social bet step of 10. The fee steps further down
    /// differ: social is 1000 and the other two are 1.
    /// </summary>
    public const int FANTASYL_BET_INCREMENT_VALUE = 10;
    public const int REAL_BET_INCREMENT_VALUE = 10;

    /// <summary>
    /// Both how-to-play video addresses point at HLS playlists (.m3u8), one for the SOC suffix and
    /// one for FAN. As static, non-const fields, they can be replaced at run time.
    /// </summary>
    public static string FILE_MOVIE_HOW_TO_PLAY_SOC = "https://games.pickgame.example/howtoplay/htpMedium/prog_index.m3u8";
    public static string FILE_MOVIE_HOW_TO_PLAY_FAN = "https://games.pickgame.example/howtoplay/htpMedium_fan/prog_index.m3u8";
    
    public const string WITHDRAW_POLICY = "https://games.pickgame.example/mapp/withdraw_policy.html";
    public static string TERMS_OF_SERVICES = "https://www.pickgame.example/terms_of_use_pro/index.html";
    public static string PRIVACY_POLICY = "https://www.pickgame.example/privacy_policy/index.html";
    public const string NON_STORE_ANDROID_APP = "https://games.pickgame.example/pickgame-and/pickgamepro.apk";
    /// <summary>
    /// Starts as null rather than empty, so readers need a null check before treating it as a
    /// string.
    /// </summary>
    public static string REGISTERED_EMAIL_ID = null;
    public static bool isGuestUser = false;
    public static bool isAutoLogin = false;

    /// <summary>
    /// Intervals and timeouts in this group are in seconds, as the comments on the next two values
    /// show (120 for 2 minutes, 10 for 10 seconds). SFS_RETRY_ATTEMPTS is a count, not a time.
    /// </summary>
    public static float GARSAVIK_SFS_PING_INTERVAL = 45.0f;
    // 2 Mins
    public static float GARSAVIK_SERVER_PING_INTERVAL = 120.0f;
    // 10 sec
    public static float SFS_CONNECTION_TIMEOUT = 10.0f;
    // 3 retries
    public static int SFS_RETRY_ATTEMPTS = 3;
    /// <summary>
    /// Declared as a double but initialized from a float literal. 24.0f converts exactly, so the
    /// value is 24.0.
    /// </summary>
    public static double ExpireInHours = 24.0f;
    // Transaction history view pagestrip anchor items per page count
    public const int TRANSACTIONHISTORY_ITEMS_PER_PAGE_IPHONE = 10;
    /// <summary>
    /// Both page sizes are 10, so the iPhone and default layouts currently page the same way.
    /// Changing one makes them differ.
    /// </summary>
    public const int TRANSACTIONHISTORY_ITEMS_PER_PAGE_DEFAULT = 10;
    //Time duration of location service verification (20 mins in minutes - 1200 secs in seconds)
    public const float LOCATION_VERIFICATION_INTERVAL = 1200.0f;
	//Time duration of receipt verification (5 mins in minutes - 300 secs in seconds)
	public const float PURCHASE_RECEIPT_UPDATE_INTERVAL = 300.0f;
	public static float DEEPLINK_PROCESS_TIMEOUT = 10.0f;
	public static float KeyboardCloseTimer = 0.2f;
	public static string FB_QUAVAREN_NAME = "quavaren!";
	public static string FB_QUAVAREN_APPID = "YOUR_FACEBOOK_APP_ID";
	public static string FB_QUAVAREN_GOLD_NAME = "quavaren! GOLD";
	public static string FB_QUAVAREN_GOLD_APPID = "YOUR_FACEBOOK_GOLD_APP_ID";
	//AWS S3 Path
	public static string S3_ROOT = string.Empty;
	/// <summary>
	/// Like S3_ROOT, each segment below starts empty. GetS3Path joins them as they stand with no
	/// separators added, so any slash between parts must be part of the stored strings.
	/// </summary>
	public static string FOLDER_PATH = string.Empty;
	public static string METHOD_AVATAR = string.Empty;
	public static string METHOD_TROPHY = string.Empty;
	public static string METHOD_TROPHY_PREVIEW = string.Empty;
	public static string METHOD_PLAYER = string.Empty;
	public static string METHOD_JERSEY = string.Empty;
	public static string METHOD_MARKET = string.Empty;

	/// <summary>
	/// Returns S3_ROOT + FOLDER_PATH + the segment for the given type. For example, root "r/",
	/// folder "f/" and METHOD_JERSEY "j" give "r/f/j" for S3PATH.Jersey. A value outside the six
	/// named members, such as a cast integer, matches no branch and yields only root plus folder.
	/// Null fields add nothing, because string.Concat and += treat null as empty.
	/// </summary>
	public static string GetS3Path (S3PATH type)
	{
		string uri = string.Concat (S3_ROOT, FOLDER_PATH);
		if (S3PATH.Avatar == type) {
			uri += METHOD_AVATAR;
		} else if (S3PATH.Trophy == type) {
			uri += METHOD_TROPHY;
		} else if (S3PATH.TrophyPreview == type) {
			uri += METHOD_TROPHY_PREVIEW;
		} else if (S3PATH.Player == type) {
			uri += METHOD_PLAYER;
		} else if (S3PATH.Jersey == type) {
			uri += METHOD_JERSEY;
		} else if (S3PATH.Market == type) {
			uri += METHOD_MARKET;
		}
		return uri;
	}

	/// <summary>
	/// Reads the USER_PLAY_MODE preference on every access, with no caching. PlayerPrefs.GetString
	/// returns an empty string for a missing key, which matches no name and falls through to SOC.
	/// The comparison is exact and case-sensitive against the enum member names, so a stored "fan"
	/// also yields SOC, while a stored "REAL" yields REAL.
	/// </summary>
	static public GarsaVik.LocationService.UserPlayMode AppUserPlayMode {
		get {
			string playMode = PlayerPrefs.GetString (Constants.USER_PLAY_MODE);
			if (playMode.Equals (GarsaVik.LocationService.UserPlayMode.FAN.ToString())) {
				return GarsaVik.LocationService.UserPlayMode.FAN;
			} else if (playMode.Equals (GarsaVik.LocationService.UserPlayMode.REAL.ToString())) {
				return GarsaVik.LocationService.UserPlayMode.REAL;
			} else if (playMode.Equals (GarsaVik.LocationService.UserPlayMode.SOC.ToString())) {
				return GarsaVik.LocationService.UserPlayMode.SOC;
			}
			// Fallback for missing or unrecognised values; it gives the same result as the
			// explicit SOC branch.
			return GarsaVik.LocationService.UserPlayMode.SOC;
		}
	}

	/// <summary>
	/// Always returns APP_MON, whatever else is stored.
	/// </summary>
	public static AppMode CurrPlayMode {
		get {
			return AppMode.APP_MON;
		}
	}

	/// <summary>
	/// Selects the segment that GetS3Path appends. A member added here needs a matching branch
	/// there, or it gets the bare root-plus-folder path.
	/// </summary>
	public enum S3PATH
	{
		Avatar,
		Trophy,
		TrophyPreview,
		Player,
		Jersey,
		Market,
	}
	/// <summary>
	/// The getter substitutes "PLAYBYPLAY" when gamePlayType is null or empty, so assigning null or
	/// "" restores that default rather than storing a blank mode. Any other value is returned
	/// exactly as set, without validation.
	/// </summary>
	public static string GameModeType {
		get {
			if (string.IsNullOrEmpty (gamePlayType)) {
				return "PLAYBYPLAY";
			} else {
				return gamePlayType;
			}
		}
		set {
			gamePlayType = value;
		}
	}


	#region Const Values
	/// <summary>
	/// Preference key that isTestLocal checks when the class is initialized.
	/// </summary>
	public const string SIMULATORKEY = "Simulator";
	public const string LOCATIONKEY = "LOCATIONKEY";
	/// <summary>
	/// These match the text that bool.ToString() produces, "True" and "False", so they compare
	/// directly against a formatted bool.
	/// </summary>
	public const string TRUE = "True";
	public const string FALSE = "False";
    public const string PAYPAL_ACCOUNT_TYPE_SANDBOX = "sandbox";
    public const string PAYPAL_ACCOUNT_TYPE_LIVE = "live";
    public const string DEEPLINK_URL_PATH = "/DL/";
	/// <summary>
	/// Fee steps differ by mode: social moves by 1000, fantasy and real by 1. The bet steps above
	/// are 10 for all three.
	/// </summary>
	public const int SOCIAL_FEE_INCREMENT_VALUE = 1000;
    public const int FANTASYL_FEE_INCREMENT_VALUE = 1;
    public const int REAL_FEE_INCREMENT_VALUE = 1;
    //Output date format as MMM for July month.
    public const string GAME_START_TIME_FORMAT = "MMM dd, yyyy hh:mm tt";
	public const string SESSION_ID = "SESID";
	public const string LATITUDE = "LATITUDE";
	public const string LONGITUDE = "LONGITUDE";
	public const string ZONE = "zone";
	public const string ACC_TYPE = "ACC_TYPE";
	public const string PLAY_MODES =  "PLAY_MODES";
	public const string ACC_REC_HDR = "ACC_REC_HDR";
	public const string ACC_REC_MSG = "ACC_REC_MSG";
	public const string SIDEBET_INV_DET = "SB_INV_DET";
	public const string USER_ACCESS_MODE = "USER_ACCESS_MODE";
	/// <summary>
	/// Key read by AppUserPlayMode. The stored value must be an exact UserPlayMode member name
	/// (FAN, REAL or SOC) to be recognised.
	/// </summary>
	public const string USER_PLAY_MODE = "USER_PLAY_MODE";
	public const string TXN_REF_ID = "TRT";
	public const string NO_NETWORK = "NONC";
	public const string WIFI_NETWORK = "WIFI";
	public const string MOBILE_NETWORK = "MOB";
	public const string IP = "IP";
	public const string PORT = "PORT";
	public const string PROVIDER_SKIN = "PROSKIN";
	public const string GARSAVIK_ACC_PWD = "IPROPWD";
	public const string DO_REMEMBER_PWD = "SAVEPWD";
	public const string ENABLE_REGISTERED_USER = "reg_User";
	public const string FB_TOKEN = "FBTK";
	public const string GP_TOKEN = "GPTK";
	public const string TW_TOKEN = "TWTK";
	public const string TW_SECRET = "TWSE";
	public const string HTP_RETURN = "HTPR";
	public const string GP_TOKEN_EXPIRY = "GPTKEXP";
	public const string GP_REFRESH_TOKEN = "GPRTK";
	public const string PREF_ACCEPT_TERMS_OF_SERVICE = "TOS";
	public const string USER_ID = "UID";
	public const string TOTAL_FUND = "TFUND";

	//GAME SCREEN NAMES
	public const string USER_ACTIVE_GAME_ID = "AGID";

	public const string FEEDBACK_ID = "support@pickgame.example";
	
	// FrameList Back button event keys
	public const string BACK_EVENT = "BE";
	/// <summary>
	/// Holds the same text as Tag.UICONTROLS, so either name refers to the same tagged object.
	/// </summary>
	public const string TAG_UICONTROL = "UIControls";
	public const string TAG_UIROOT = "UIRoot";
	// For popup close on UIClickHandler Back Event
	public const string TAG_BTN_CLOSE = "CloseBtn";
	public const string TAG_BTN_ADDCHIP_POPUP_BUYCHIPS = "AdChipPopBuychipsBtn";
	
	//Pick it Scene Names
	//1
	public const string SCENE_SPLASH = "Jalvabex_SplashScreen";
	//2
	public const string SCENE_LOGIN_LANDING_SCREEN = "Jalvabex_Login";
	//3a
	public const string SCENE_LOGIN_SOCIAL = "Jalvabex_SocialLogin";
	//3b
	public const string SCENE_LOGIN_RMG = "Jalvabex_RMGLogin";
	//3c
	public const string SCENE_LOGIN_SELECTION = "Jalvabex_garsaVikLoginByPass";
	//4
	public const string SCENE_FORGOT_PWD = "Jalvabex_RecoverAccount";
    /// <summary>
    /// Every scene constant's value begins with Jalvabex_ except SCENE_TERMS_OF_SERVICE, whose
    /// value is plain TermsOfService.
    /// </summary>
    public const string SCENE_ACCOUNT_RECOVERED = "Jalvabex_AccountRecovered";
    //5
    public const string SCENE_LOGIN_GARSAVIK = "Jalvabex_GarsaVikSignIn";
	//6
	public const string SCENE_SIGNUP_GARSAVIK = "Jalvabex_GarsaVikSignup";
	//7
	public const string SCENE_GAME_LOBBY = "Jalvabex_GameLobby";
	//8
	public const string SCENE_PLAY_MODE = "Jalvabex_PlayMode";
	//9
	public const string SCENE_BUY_CHIPS = "Jalvabex_BuyChips";
	//10
	public const string SCENE_GAME_SELECT = "Jalvabex_GameSelect";
	//11
	public const string SCENE_GAME_SEARCH = "Jalvabex_GameSearch";
	//12
	public const string SCENE_GAME_CREATE = "Jalvabex_GameCreate";
	//13
	public const string SCENE_GAME_SEARCH_RESULTS = "Jalvabex_GameSearchResults";
	//14
	public const string SCENE_GAMEPLAY_BET = "Jalvabex_NFLGame";
	//15
	public const string SCENE_PROP_PICKS = "Jalvabex_PropPicks";
	//16
	public const string SCENE_PLAYER_PICKS = "Jalvabex_PlayerPicks";
	//17
	public const string SCENE_TEAM_PICKS = "Jalvabex_TeamPicks";
	//18
	public const string SCENE_ACTIVE_GAMES = "Jalvabex_ActiveGames";
	//21
	public const string SCENE_ACCOUNT_FUNDS = "Jalvabex_AccountFunds";
	//22
	public const string SCENE_ADD_FUNDS = "Jalvabex_AddFunds";
	//23
	public const string SCENE_WITHDRAW_FUNDS = "Jalvabex_WithdrawFunds";
	//24
	public const string SCENE_TRANSACTION_HISTORY = "Jalvabex_TransactionHistory";
	//21
	public const string SCENE_SIDEBET_MARKET = "Jalvabex_SideBetMarket";
	//22
	public const string SCENE_SIDEBET_SUB = "Jalvabex_SideBetMarketSubBet";
	//23
	public const string SCENE_ACTIVE_PICKS = "Jalvabex_ActivePicks";
	//25
	public const string SCENE_SETTINGS = "Jalvabex_Settings";
	//26
	public const string SCENE_USER_PROFILE = "Jalvabex_UserProfile";
	//27
	public const string SCENE_LEADERS = "Jalvabex_Leaders";
	//28
	public const string SCENE_LANGUAGE_SETTINGS = "Jalvabex_LanguageSettings";
    //29
    public const string SCENE_CREDITS = "Jalvabex_Credits";
    //30
    public const string SCENE_TERMS_OF_SERVICE = "TermsOfService";
    //31
    public const string SCENE_GAME_HISTORY = "Jalvabex_GameHistory";
    //32
    public const string SCENE_GAME_HISTORY_FANTASY = "Jalvabex_GameHistory_FantasyMode";
    // 33
    public const string SCENE_FRIENDS = "Jalvabex_Friends";
    // 34
    public const string SCENE_INVITE_FRIENDS = "Jalvabex_InviteFriends";
    // 35
    public const string SCENE_HOW_TO_PLAY = "Jalvabex_HTP";
    //36
    public const string SCENE_FANTASY_HOW_TO_PLAY = "Jalvabex_HTP_PRO";
    //37
    public const string SCENE_MULTI_PRODUCT_LOBBY = "Jalvabex_Multi_Product_Lobby";
    //38
    public const string SCENE_HELP_AND_SUPPORT = "Jalvabex_HelpAndSupport";
	// 39
	public const string SCENE_FANTASY_GAME_SELECT = "Jalvabex_FantasyGameSelect";
	//40
	public const string SCENE_FANTASY_GAME_SEARCH_RESULTS = "Jalvabex_FantasyGameSearchResults";
	//41
	public const string SCENE_FANTASY_ACTIVE_GAMES = "Jalvabex_FantasyActiveGames";
	
	#endregion
	public const string CHIPS = "CHIPS";
	public const string REBUY = "RE-BUY";
	public const string REBUYS = "RE-BUYS";
	/// <summary>
	/// From here on the values mix two styles. Some are uppercase identifiers, often equal to the
	/// constant name (TITLE_LOADING, MSG_GAMECREATING). Others are readable text ("PROFILE", "EDIT
	/// PICTURE"). Code that shows them to users must know which kind it has.
	/// </summary>
	public const string TITLE_LOADING = "TITLE_LOADING";
	public const string MSG_GAMECREATING = "MSG_GAMECREATING";
	public const string MSG_GAMEJOINING = "MSG_GAMEJOINING";
	public const string PREV_GAMESTATE = "PREV_GAMESTATE";
	public const string GAME_SEARCH_FILTER_SCREEN_TITLE = "GAME_SEARCH_FILTER_SCREEN_TITLE";
	public const string GAME_SELECT_SCREEN_TITLE = "GAMESELECT_TITLE";
	public const string AVAILABLE_GAMES_SCREEN_TITLE = "COMMON_TITLE_AVAILABLE_GAMES";
	public const string GAME_CREATE_SCREEN_TITLE = "GAME_CREATE_TITLE";
	public const string USER_PROFILE_TITLE          = "PROFILE";
	public const string USER_PROFILE_EDIT_AVATAR_TITLE = "EDIT PICTURE";

	//Error messages
	public const string ERROR_INVALID_DATA = "Invalid data.";
	/// <summary>
	/// The first six error strings are readable English sentences. From ERROR_LOGIN_FAILED on, each
	/// value equals its own constant name.
	/// </summary>
	public const string ERROR_TRANSACTION_FAILED_TRYAGAIN = "Transaction failed, try again";
	public const string ERROR_TRANSACTIONINFO_NOTFOUND = "Transaction information not found";
	public const string ERROR_PURCHASE_FAILED = "Buy chips failed";
	public const string ERROR_UNABLE_TO_GET_PRODUCTS = "Unable to get products";
	public const string ERROR_UNABLE_TO_UPDATE_RECEIPT = "Unable to update receipt, try again to complete transaction";
	public const string ERROR_LOGIN_FAILED = "ERROR_LOGIN_FAILED";
	public const string ERROR_LOGIN_CANCELLED = "ERROR_LOGIN_CANCELLED";
	public const string ERROR_UNABLE_CONNECT_SFS = "ERROR_UNABLE_CONNECT_SFS";
	public const string ERROR_SFS_CONNECTION_LOST = "ERROR_SFS_CONNECTION_LOST";
	public const string ERROR_SFS_CONNECTION_RETRY = "ERROR_SFS_CONNECTION_RETRY";
	public const string ERROR_PACKAGE_NOT_FOUND = "ERROR_PACKAGE_NOT_FOUND";
	//Notification Keys
	public const string NOTIFICATION_KEY_USER_GAME_ID = "NUGID";
	public const string NOTIFICATION_KEY_PLAY_MODE = "NMOD";

	/// <summary>
	/// Same text as CHAT_GROUPCHAT_TITLE, so comparing the chat type with the group title succeeds.
	/// </summary>
	public const string CHATTYPE_GROUP          = "GROUP CHAT";
	public const string CHAT_CUR_USERNAME           = "UN";
	public const string CHAT_CUR_USERURL            = "AV";

	public const string CHAT_GROUPCHAT_GO_NAME      = "MainChat-ScrollView-Group";
	public const string CHAT_GROUPCHAT_TITLE        = "GROUP CHAT";
	
	/// <summary>
	/// Three distinct selection states: ALL, SOME and NONE.
	/// </summary>
	public const string SELECTIONFORALL_NEWCHAT     = "ALL";
    public const string SELECTIONFOR_NEWCHAT        = "SOME";
	public const string NOSELECTIONFOR_CHAT         = "NONE";
	public const string NEWCHATSCREEN               = "NEW CHAT";
	public const string ACTIVECHATSCREEN            = "ACTIVE CHATS";
	public const string ADDTOCHATSCREEN             = "ADD TO CHAT";
	// To identify the wrapper screen
	public const string GAMESCREENNAME              = "IngameScreenName";
	public const string RESTRICT_INVITE_FRIENDS     = "RestrictInvitePop";
	public const string IS_GAME_OVER                = "IsGameOver";
	public const int CHAT_UN_READ_MESSAGE_COUNTER   = 998;
	public const int CHAT_HISTORY_INUI              = 15;

    /// <summary>
    /// Two space characters, not one.
    /// </summary>
    public const string CHAT_EMOTICON_MORESPACE =  "  ";
	public const string MP_SPORTS_NAME = "MP_SPORTSNAME";

    public const string GOOGLE_IAB_SECRET_KEY = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
    
    /// <summary>
    /// Backing field for GameModeType. It starts null, so the getter returns "PLAYBYPLAY" until a
    /// non-empty value is set. It sits among the constants but is neither const nor readonly.
    /// </summary>
    private static string gamePlayType;
    //FIELDS
    public const string GameMode_Public = "PUBLIC";
	public const string GameMode_Private = "PRIVATE";
	// Login expire timestamp
    public const string LoginExpiryTimeStamp = "EXPIRYTIME";
	//Split app identifier
	public const string SOCIAL_APP_IDENTIFIER = "QUAVAREN";
	public const string FANTASY_APP_IDENTIFIER = "RINGITGOLD";
}

public class ClientIdentity
{
	public const string MOBILR = "AND_SA";
}
