/*
 * Declares shared enums, delegates, interfaces and serializable structs, grouped by namespace:
 * screen and view ids, HTTP request ids and states, payment statuses and callbacks, SFS response
 * types and chat data, Facebook result interfaces, and Zendesk and tween settings. None of the
 * types holds state or contains method bodies. They fix the numeric values and callback signatures
 * that other code shares. Where a value is written out, changing it changes what any stored or
 * compared int means. Where values are implicit, inserting or reordering a member renumbers every
 * later one.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/*****
 * **** GameState ***/

/// <summary>
/// Game State
/// </summary>
public enum GameState
{
    /// <summary>
    /// No member equals 0, so default(GameState), an unset field or a cast of 0 gives an unnamed
    /// value rather than None, and Enum.IsDefined(typeof(GameState), 0) is false.
    /// </summary>
    None                = -1,
    FlashScreen         = 1,
    HtpScreen           = 2,
    LoginScreen         = 3,
    MultiProductLobby   = 4,
    GameLobby           = 5,
    GameSelect          = 6,
    ActiveGames         = 7,
    FantasyActiveGames  = 8,
    FantasyGameSelect   = 9,
    SideBetsMarket      = 10,
    UserProfile         = 11,
    TransactionHistory  = 12,
    SETTINGS            = 13,
    CREDITS             = 14,
    ACCOUNTFUNDS        = 15,
    WITHDRAW_FUNDS      = 16,
    ADD_FUNDS           = 17,
    NFLGamePlay         = 18,
    ActivePicks         = 19,
    GameHistory         = 20,
    BuyChips            = 21,
    /// <summary>
    /// Values run from 1 to 22 without gaps, so a new state would take 23 and leave the existing
    /// ones in place.
    /// </summary>
    HelpAndSupport    = 22,

}


/// <summary>
/// Both delegates pass the new value before the old one. OnViewUpdate carries view ids as plain
/// ints with their names, so a value from any view enum below has to be cast to int before it is
/// passed.
/// </summary>
public delegate void OnSceneLoadedListner(GameState currentScene, GameState previousScene);
public delegate void OnViewUpdate(GameState currentState, int currentView, int previousView, string currViewName, string prevViewName);

/// <summary>
/// Game play view contract
/// </summary>
public interface IAbstractGamePlay
{
    /// <summary>
    /// An implementer must supply all thirteen members. The interface holds no state, so any
    /// balance, countdown or accumulation passed in is kept by the implementing class.
    /// </summary>
    void ShowNoMorePicks();
    void DestroyNoMorePicks();
    void UpdateChipBalance(double chipBal);
    void ShowGameLobby();
    void OnClickHomeButton();
    /// <summary>
    /// The parameter type is written with its full namespace because this part of the file is in
    /// the global namespace, and no using directive brings GarsaVik.GamePlay into scope.
    /// </summary>
    void StartGameStartCountDown(GarsaVik.GamePlay.GameEventCountDown gameEvtCountDown);
    void StopGameStartCountDown();
    void StartDrivePicks();
    void ClearDrivePicksCoins();
    void CloseDrivePicks();
    void SetCoinAnimation(string key, bool isTag, double pickValue, string pickType, bool isAnimationSet);
    void SetNoCoinAnimation(bool isTagged, string userPickType, Dictionary<string, double> betAccumulation);
    void RemoveAllCoinAnimation();
}

/// <summary>
/// Log levels
/// </summary>
public enum GARSAVIKLogLevel
{
    /// <summary>
    /// Values descend from ALL (1000) to APPDATA (300) in steps of 200, except the last step, which
    /// is 100. A level placed between two existing ones can take an unused number such as 700
    /// without renumbering the rest.
    /// </summary>
    ALL         = 1000,
    DEBUG       = 800,
    WARNINGS    = 600,
    ERRORS      = 400,
    APPDATA     = 300
}

/// <summary>
/// login screens views
/// </summary>
public enum LoginState
{
    /// <summary>
    /// The values are sparse (3 to 6, then 11 and 68) and include no 0. Apart from NONE, they do
    /// not overlap the values of the other screen view enums in this file. All of those enums share
    /// NONE as -1.
    /// </summary>
    NONE                        = -1,
    GUESTLOGIN                  =  3,
    SOCIAL_IPROSIGNIN           =  4,
    IPROSIGNUP                  =  5,
    IPROFORGOTPASSWORD          =  6,
    SOCIAL_TOS                  = 11,
    AGE_VERIFICATION_FORM       = 68
}
/// <summary>
/// MultiProduct Lobby View Enums
/// </summary>
public enum MultiProductLobbyStates
{
    NONE                        = -1,
    /// <summary>
    /// These two views use 7 and 8, which lie between the LoginState numbers without colliding with
    /// them.
    /// </summary>
    MULTIPRODUCTLOBBY           =  7,
    MPLOBBYSETTINGS             =  8

}
/// <summary>
/// Settings Views
/// </summary>
[System.Serializable]
public enum SettingView
{
    /// <summary>
    /// Because the enum is serializable, Unity stores a chosen SettingView as its int. The explicit
    /// values 40 to 50 keep saved fields valid if members are reordered, but changing a number
    /// changes what every saved reference points to.
    /// </summary>
    NONE = -1,
    SETTINGS =  40,
    LANGUAGE = 41,
    PLAYMODE = 42,
    PASSWORDMANAGEMENT = 43,
    HOWTOPLAY =  44,
    ABOUT =  45,
    HELPANDSUPPORT =  46,
    FEEDBACK =  47,
    LOGOUT =  48,
    PRIVACYPOLICY =  49,
    TERMSOFSERVICE =  50
}

/// <summary>
/// Game lobby states
/// </summary>
public enum MenuItems
{
    /// <summary>
    /// Values start at 2 and run without gaps to 15, with no NONE or 0 member, so an unset
    /// MenuItems field holds 0 and matches no item. These numbers overlap GameState and HTPState,
    /// so an int alone does not tell which enum it came from.
    /// </summary>
    GAME_SELECT         = 2,
    SIDE_BETS_MARKET    = 3,
    ACTIVE_GAMES        = 4,
    LEAGUE_PLAY         = 5,
    BUY_CHIPS           = 6,
    ACTIVE_PICKS        = 7,
    PROFILE             = 8,
    LEADERS             = 9,
    FRIENDS             = 10,
    HOW_TO_PLAY         = 11,
    SETTINGS            = 12,
    HELP_AND_SUPPORT = 13,
    HELP_AND_SUPPORT_EMAIL = 14,
    GAME_RULES          = 15
}

/// <summary>
/// Sidebet market states
/// </summary>
public enum SidebetMarketState
{
    NONE            = -1,
    /// <summary>
    /// Together with ProfileState (25, 26) and TransactionHistoryState (27), this enum covers 21 to
    /// 27 without gaps or overlaps.
    /// </summary>
    SIDEBET_MARKET  = 21,
    ACTIVE_SIDEBETS = 22,
    CREATE_SIDEBET  = 23,  
    INVITE_FRIENDS  = 24  
}

/// <summary>
/// Profile page states
/// </summary>
public enum ProfileState
{
    NONE            = -1,    
    USER_PROFILE    = 25,
    SET_PROFILE_PIC = 26
}

/// <summary>
/// Transaction history states
/// </summary>
public enum TransactionHistoryState
{
    NONE                    = -1,    
    TRANSACTION_HISTORY     = 27
}

/// <summary>
/// Side bet pick type constants
/// </summary>
[System.Serializable]
public enum SideBetMarket_PickType
{    
	/// <summary>
	/// Each value is a char literal converted to its int: 'A' is 65, 'T' is 84 and 'P' is 80. So
	/// (char)SideBetMarket_PickType.Team gives 'T'. Enum.Parse("T") fails because it looks up the
	/// names Any, Team and Player, not the letters.
	/// </summary>
	Any     = 'A',    
    Team    = 'T',    
    Player  = 'P'
}

/// <summary>
/// Variant components
/// </summary>
public enum VariantComponentType
{
    /// <summary>
    /// Quick_Picks is 0 and is therefore the value of any unassigned field of this type.
    /// </summary>
    Quick_Picks     = 0,
    Active_Games    = 1,
    Game_Select     = 2
}

/// <summary>
/// Variant keys
/// </summary>
public enum VariantKeys
{
    /// <summary>
    /// QP1, QP2, QP3 and SQP1 are aliases of A to D and not new values. A test against QP1 also
    /// matches A. A switch cannot list both A and QP1, because that is a duplicate case. ToString
    /// on 1 may return either name.
    /// </summary>
    NONE    = 0,
    A       = 1,
    B       = 2,
    C       = 3,
    D       = 4,
    QP1 = A, QP2 = B, QP3 = C, SQP1 = D
}

/*****
 * **** HowToPlaye ***/

public enum HTPState
{
    /// <summary>
    /// SCENE1 (2) is the only named value besides NONE, so default(HTPState), which is 0, matches
    /// neither.
    /// </summary>
    NONE                        = -1,    
    SCENE1                      =  2
}

/*****
 * **** HelpAndSupport ***/

public enum HelpAndSupportView {
    /// <summary>
    /// Declaration order differs from value order. Enum.GetValues sorts by unsigned value, so it
    /// returns HELPCENTER (61) first, then DEFAULT_HELP_AND_SUPPORT (67), and NONE (-1, read as
    /// unsigned) last.
    /// </summary>
    NONE = -1,
    DEFAULT_HELP_AND_SUPPORT = 67,
    HELPCENTER = 61,
    REQUESTTICKET = 62,
    REQUESTLIST = 63,
    RATEMYAPP = 64
}

/*****
 * **** Withdraw Funds ***/

public enum WithdrawFundsView
{
    /// <summary>
    /// The two values 56 and 66 are not adjacent. Neither overlaps another view enum's range.
    /// </summary>
    NONE                        = -1,    
    WITHDRAW_FUNDS              = 56,
    WITHDRAW_POLICY             = 66
}


/*****
 * **** Enums ***/
/// <summary>
/// Response Status:
/// </summary>
public enum ResponseStatus
{
    /// <summary>
    /// No member equals 0, so an unassigned ResponseStatus is neither Success nor Fail and falls
    /// through every named case.
    /// </summary>
    Success         =1,
    Fail            = 2,
    ServerError     = 3,
    SessionError    = 4,
    RedirectionError = 5,
    SFSBusy         = 6,
    InvalidCredentials = 7,
    ErrorMessage = 8,
    Reconnected = 9,
    LoginFailed = 10
}

/// <summary>
/// Asynchronous task states
/// </summary>
public enum ProccessState_Async
{
    /// <summary>
    /// INACTIVE is 0, so a newly declared field of this type starts as INACTIVE without being set.
    /// </summary>
    INACTIVE    = 0,
    PROCESSING  = 1,
    PAUSED      = 2,
    COMPLETED   = 3,
    FAILED      = 4
}

/// <summary>
///     Network state constants, indicates I/O state
///     INACTIVE: No Network calls are active
///     AUTHENTICATING: Socket connecting to server
///     RE_AUTHENTICATING: Socket Reconnecting to server
/// </summary>
public enum NetworkState
{    
    /// <summary>
    /// Only INACTIVE is given a value, and the rest count up from it: AUTHENTICATING 2,
    /// RE_AUTHENTICATING 3, GET_SFS_LOBBY 4, READY 5, PROCESSING 6, FAILED 7, SFS_RERTY_INT 8,
    /// VALIDATE 9. Inserting a member shifts every later value, and 0 is unnamed.
    /// </summary>
    INACTIVE = 1,
    AUTHENTICATING,
    RE_AUTHENTICATING,
    GET_SFS_LOBBY,
    READY,
    PROCESSING,
    FAILED,
    SFS_RERTY_INT,
    VALIDATE
}

/// <summary>
/// Icon sets
/// </summary>
[System.Serializable]
public enum IconSet
{
    /// <summary>
    /// Values are implicit, from Set1 at 0 to LogoGarsavikFitness at 3, and the enum is
    /// serializable. Inserting a member before the end therefore makes existing saved selections
    /// resolve to a different set.
    /// </summary>
    Set1,
    Set2,
    Set3,
    LogoGarsavikFitness
}

/// <summary>
/// NONE is 0 and is the default. The load stages use 1 to 3, while ON_SUCCESS and ON_ERROR stand
/// apart at 200 and 800.
/// </summary>
public enum WebViewResponseType
{
    NONE = 0,
    START_LOAD = 1,
    FINISG_LOAD = 2,
    FAIL_LOAD = 3,
    ON_SUCCESS = 200,
    ON_ERROR = 800
}
/// <summary>
/// All three callbacks take the same (WebViewContent, string error) pair. An implementer tells the
/// stages apart only by which method is called, not by the arguments.
/// </summary>
public interface WebViewDelegate
{
    void WebViewStartLoad(WebViewContent result,string error);
    void WebViewFinishLoad(WebViewContent result, string error);
    void WebViewFailLoad(WebViewContent result, string error);
}

/// <summary>
/// API endpoint
/// </summary>
namespace GarsaVik.HTTPService
{
    /// <summary>
    /// HTTP response state
    /// </summary>
    public enum HTTPRequestState
    {
        /// <summary>
        /// Values ascend in this order: Pending 10, ToProcess 50, Processing 200, ProcessSent 250,
        /// Processed 300, Failed 400. ProcessSent therefore sits numerically between Processing and
        /// Processed.
        /// </summary>
        Pending                 = 10,
        ToProcess               = 50,
        Processing              = 200,
        Processed               = 300,
        /// <summary>
        /// Process and Successful are aliases equal to 200 and 300. So state == Successful is the
        /// same test as state == Processed, and a switch may use only one name of each pair.
        /// </summary>
        Process = Processing, ProcessSent = 250, Successful = Processed,
        Failed                  = 400
    }

    /// <summary>
    /// HTTP Request types
    /// </summary>
    public enum HTTPRequestType
    {
        /// <summary>
        /// There is no 0 member. These values do not line up with Facebook.Unity.HttpMethod, where
        /// GET is 0, so the ints are not interchangeable.
        /// </summary>
        GET = 1,
        POST = 2
    }

    /// <summary>
    /// List of all HTTP requests
    /// </summary>
    public enum HTTPRequestMethod
    {
        /// <summary>
        /// Values are contiguous from 0 to 85, one per request, so a new request would take 86.
        /// Renumbering an entry changes the meaning of any int already stored or sent for it.
        /// </summary>
        VERIFY_LOCATION                     = 0 ,
        VERIFY_SOCIAL_TOKEN                 = 1 ,
        VERIFY_GARSAVIK_TOKEN                   = 2 ,
        VALIDATE_GARSAVIK_TOKEN                 = 3 ,
        VALIDATE_VERSION                    = 4 ,
        GUEST_LOGIN                         = 5 ,
        GARSAVIK_SIGNUP                         = 6 ,
        GARSAVIK_SIGNIN                         = 7 ,
        VERIFY_USERNAME_EMAIL               = 8 ,
        VERIFY_FREECHIPS_PROMOCODE          = 9 ,
        ACCEPT_TERMS_OF_SERVICE             = 10,
        CONVERT_GUEST_USER_TO_REGISTERED_USER = 11,
        GET_REGISTERED_EMAIL_ID             = 12,
        GET_GOOGLE_PLUS_ACCESSTOKEN         = 13,
        LOGOUT                              = 14,
        GET_PRODUCT                         = 15,
        PROMOCODE_VALIDATE                  = 16,
        INIT_PURCHASE                       = 17,
        PURCHASE_COMPLETE                   = 18,
        PURCHASE_ACKNOELEDGEMENT            = 19,
        PURCHASE_CANCEL                     = 20,
        REGISTRATION_COMPLETE               = 21,
        STATS_LOG                           = 22,
        MSG_LOG                             = 23,
        VALIDATE_GPS                        = 24,
        GET_PICKS                           = 25,
        GET_ODDS                            = 26,
        ADD_PICKS                           = 27,
        ADD_POPUP_PICKS                     = 28,
        ADD_CHIPS                           = 29,
        REPEAT_PICKS                        = 30,
        GET_CHIPS                           = 31,
        CHANGE_PLAYMODE                     = 32,
        GET_TRANSACTION_HISTORY             = 33,
        GET_SIDE_BETS_PICKS                 = 34,
        GET_SIDE_BETS                       = 35,
        ACCEPT_SIDE_BET                     = 36,
        CREATE_SIDE_BET                     = 37,
        GET_TEAMS                           = 38,
        GET_LEADERS                         = 39,
        GET_ACTIVE_PICKS                    = 40,
        GET_USER_PROFILE                    = 41,
        SET_USER_PROFILE                    = 42,
        GET_TEAM_LIST                       = 43,
        GET_SETTINGS_MENU_LINKS             = 44,
        SOCIAL_GAME_LIST                    = 45,
        GET_GAME_SELECT_LIST_FM             = 46,
        SEARCH_USER_GAME_FM                 = 47,
        SOCIAL_GAME_SEARCH                  = 48,
        SOCIAL_ACTIVE_GAMES                 = 49,
        GAME_PAYOUT                         = 50,
        GET_OPPONENTS_SCORE                 = 51,
        GET_FANTASY_ACTIVE_GAMES            = 52,
        GET_FANTASY_GAME_SELECT_LIST        = 53,
        GET_FANTASY_SEARCH_USER_GAME        = 54,
        GET_GAME_PICK_HISTORY               = 55,
        GET_GAME_PLAY_RECAP                 = 56,
        GET_SIDEBET_GAME_HISTORY            = 57,
        GET_POPUP_PICKS                     = 58,
        GET_PENDING_PICKS                   = 59,
        ADD_FUND_PACKAGES                   = 60,
        ADD_FUND_INIT                       = 61,
        ADD_FUND_COMPLETE                   = 62,
        ADD_FUND_ACKNOELEDGEMENT            = 63,
        ADD_FUND_CANCEL                     = 64,
        FORGET_PASSWORD                     = 65,
        CHANGE_PASSWORD                     = 66,
        GET_ACCOUNT_FUNDS_DETAILS           = 67,
        WITHDRAW_INIT                       = 68,
        WITHDRAW_COMPLETE                   = 69,
        GET_STATE_LIST                      = 70,
        GET_INVITED_SIDE_BETS               = 71,
        GET_AVATAR_LIST                     = 72,
        GET_USER_GAME_EVENTS                = 73,
        GET_SIDEBET_GAME_EVENTS             = 74,
        GET_GAME_PROP_PICK_HISTORY          = 75,
        GET_GAMELOBBY_LIST                  = 76,
        SELECT_SPROT_MULTILOBBY             = 77,
        GET_APPLINK_URL                     = 78,
        GAME_HISTORY_USER_GAMES_SOCIAL      = 79,
        GAME_HISTORY_SIDEBET_FEATURED_GAMES_SOCIAL = 80,
        GAME_HISTORY_RESOLVED_SIDEBETS = 81,
        GAME_HISTORY_GAME_RESULT = 82,
        GET_SFS_LOBBY_DATA = 83,
        GET_GAME_INFO = 84,
        GUEST_EMAIL_ID = 85
	}

    /*****
     * **** GARSAVIK Libraries ***/
    public delegate void HTTPResponseDelegate(HTTPResponse response);	
}

namespace GarsaVik.Asset
{   
    /// <summary>
    /// Values are implicit from 0 to 5, so GameType is the default and reordering members renumbers
    /// the rest.
    /// </summary>
    public enum UIToggleItemType
    {
        GameType               , // used to store gameType, stakePerpick, winningposiblities of one button
        NoOfPlayers            ,
        PicsCount              ,
        RebuyCount             ,
        PayoutType             ,
        EntryFeeBtn        
    }

    /// <summary>
    /// The values 0 to 5 are explicit, so the serialized ints stay stable if members are reordered.
    /// </summary>
    [System.Serializable]
    public enum DateTimeFormat
    {
        Game_Start = 0,
        DateOnly = 1,    //dd-mm-yy
        TimeOnly = 2,    //    00:00
        DayMonth = 3,    //09-15-2014
        RF1123StandardUTC = 4,
        Custom            = 5 
    }
}

namespace GarsaVik.LocationService
{
    /// <summary>
    /// SOC is 0, REAL 1 and FAN 2, so an unset play mode reads as SOC.
    /// </summary>
    public enum UserPlayMode
    {
        SOC,   // social
        REAL,
        FAN    // fantasy
    }
}

namespace GarsaVik.Notifications
{
    /// <summary>
    /// OK is 0 and is the default button layout.
    /// </summary>
    public enum AlertDialogButtonType
    {
        OK,
        CANCEL_OK
    }

    /// <summary>
    /// The callback receives the same AlertDialogInfo instance type that describes the dialog, so
    /// the handler can read the dialog's settings from it.
    /// </summary>
    public delegate void AlertResponseDelegate(AlertDialogInfo alertInfo);

    public delegate void DeInitResponseDelegate();

    //Toast Message Duration
    public enum ToastDuration
    {
        /// <summary>
        /// The values ascend 2, 3, 5, and none is 0, so default(ToastDuration) matches no named
        /// duration.
        /// </summary>
        SHORT = 2,
        MEDIUM = 3,
        LONG = 5
    }
}

namespace GarsaVik.Payment
{
    //Payment initialisation status
	//Init financial Transaction of either type: 1)Buy chips 2)Add cash
	public delegate void PaymentInit(int statusCode,string result);

    //Received on initialisation of any type of transaction failed
    public delegate void PaymentInitFailed(int statusCode, Notifications.AlertDialogInfo aInfo);

    //Received on Payment cancelled by the user
    public delegate void PaymentCancled(string result);

    //Received when financial Transaction of either type: 1)Buy chips 2)Add cash is completed
    public delegate void PaymentCompleted(int statusCode,string result);

    //Received when financial transaction of either type: 1)Buy chips 2)Add cash failed
    public delegate void PaymentFailed(int statusCode, Notifications.AlertDialogInfo aInfo);

    //Received only when initialising a new transaction
    public delegate void PaymentPendingTransactionInit();

    //Received only when finalising a new transaction
    public delegate void PaymentPendingTransactionCompleted();

    //Receoved when finalising of either type: 1)Buy chips 2)Add cash failed
    public delegate void PaymentPendingTransactionFailed();
    
    //Transaction type
    public enum TransactionType
    {
        /// <summary>
        /// NONE is 0 and is the default. The trailing comma after ADD_FUND is allowed and adds no
        /// member.
        /// </summary>
        NONE,
        BUY_CHIP,
        ADD_FUND,
    }

    //payment status enum
	public enum TransactionStatus
	{
		/// <summary>
		/// Values are implicit: NONE 0, INITIATE 1 to 3, GET_PRODUCTS 4 to 6, PAYMENT 7 to 9,
		/// PAYMENT_CANCEL 10 and 11, and the pending-receipt steps 12 to 16. Inserting a member
		/// mid-list shifts every later number.
		/// </summary>
		NONE,
		INITIATE_INPROGRESS,
		INITIATE_SUCCESS,
		INITIATE_FAILED,
        GET_PRODUCTS_INPROGRESS,
        GET_PRODUCTS_SUCCESS,
        GET_PRODUCTS_FAILED,
        PAYMENT_INPROGRESS,
        PAYMENT_SUCCESS,   
        PAYMENT_FAILED, 
        PAYMENT_CANCEL_INPROGRESS,
        PAYMENT_CANCEL_COMPLETED,
        CHECK_PENDING_RECEIPT_INITIATE_INPROGRESS,
        CHECK_PENDING_RECEIPT_INITIATE_COMPLETE,
        CHECK_PENDING_RECEIPT_INPROGRESS,
        CHECK_PENDING_RECEIPT_COMPLETE,
        CHECK_PENDING_RECEIPT_FAILED
	};	
}

namespace SFSAbstract
{
    /// <summary>
    /// SFS Response type
    /// </summary>
    public enum SFSResponseType
    {
        /// <summary>
        /// Values run implicitly from Connect 0 to Disconnect 19. Misspelled names such as
        /// PublicMessgeResponse and ConnectionFaileure must be used exactly as spelled.
        /// </summary>
        Connect,
        Login,
        ExtensionRequest,
        ExtensionResponse,
        PublicMessageRequest,
        PublicMessgeResponse,
        PrivateMessgeResponse,
        PrivateMessageRequest,
        OnJoinRoomResponse,
        OnUserEnterRoomResponse,
        OnUserCountChanges,
        OnUserExitRoomResponse,
        OnJoinRoomRequest,
        OnUserEnterRoomRequest,
        UserVariableUpdateRequest,
        UserVariableUpdateResponse,
        ConnectionLost,
        ConnectionFaileure,
        Logout,
        Disconnect
    }

    /// <summary>
    /// SFS Responce call back delegate
    /// </summary>
    public delegate void SfsServerCallBack(bool succuss, SFSResponseType type, Sfs2X.Core.BaseEvent evt = null, string errorMsg = "Null");
    public enum ChatType
    {
        Public,
        Private
    }

    /// <summary>
    /// Chat message data
    /// </summary>
    public struct ChatData
    {
        /// <summary>
        /// ChatData is a struct, so assigning or passing it copies the fields, and changing a
        /// copy's Message leaves the original unchanged. Data, User and Room hold references that
        /// all copies share. In a default ChatData, Type is Public because Public is 0.
        /// </summary>
        public ChatType Type;
        public string Sender;
        public string Message;
        public int chatUserID;
        public string chatUserName;
        public int chatRoomID;
        public string chatRoomName;
        public object Data;
        public string chatAvatarURL;
        public string scrollviewName;
        public Sfs2X.Entities.User User;
        public Sfs2X.Entities.Room Room;
    }

    /// <summary>
    /// SFS response listener
    /// </summary>
    public interface ISFSResponseListner
    {
        /// <summary>
        /// An omitted cmd or errorMsg arrives as the four-letter string "Null", not a null
        /// reference, so errorMsg == null is false for a defaulted call. SfsServerCallBack uses the
        /// same default for errorMsg and null for evt.
        /// </summary>
        void SFSResponse(ResponseStatus status, SFSResponseType type, string cmd = "Null", object data = null, string errorMsg = "Null");
    }
}

namespace GarsaVik.Asset
{
    /// <summary>
    /// Pairs a play mode with the GameObject for it. Being serializable, the struct appears as a
    /// field group in the Unity inspector, and Mode reads as SOC until it is set.
    /// </summary>
    [System.Serializable]
    public struct UserPlayModeSprite
    {
        public GarsaVik.LocationService.UserPlayMode Mode;
        public GameObject UISpriteGO;
    }

    /// <summary>
    /// Groups the widget references of one popup so that they can be assigned together in the
    /// inspector. Fields left unassigned stay null.
    /// </summary>
    [System.Serializable]
    public struct AchivementsPopup
    {
        public UILabel Heading;
        public UILabel SubHeading;
        public UI2DSprite AchivementSprite;
        public LazyLoader ImageLazyLoader;
        public UIButton ImageButton;
        public UIButton CloseButton;
    }

    [System.Serializable]
    public struct AddChipsPackage
    {
        public UILabel Rebuycount;
        public UILabel RebuyText;
        public UI2DSprite Coinsprite;
        public UILabel ChipsCost;
        public ButtonLabel Uibutton;
    }

    [System.Serializable]
    public struct MarketingPopup
    {
        public UILabel Heading;
        public UILabel Description;
        public UI2DSprite MarketingSprite;
        public LazyLoader ImageLazyLoader;
        public UIButton ImageButton;
        public UIButton CloseButton;
    }

    [System.Serializable]
    public struct PurchasePackage
    {
        public UILabel PackageName;
        public UILabel PackagePrice;
        public UI2DSprite PackageImage;
        public UIButton Button;
        public LazyLoader ImageLazyLoader;
    }

    /// <summary>
    /// Holds a background object for each pick style, plus the grid and the item prefab used to
    /// fill it. The prefab's own fields match ScoreBoardItem below.
    /// </summary>
    [System.Serializable]
    public struct ScoreBoard
    {
        public GameObject BackGroundPlayerPick;
        public GameObject BackGroundPropPick;
        public GameObject BackGroundTeamPick;
        public GameObject BackGroundQuickPick;
        public GameObject BackGroundShortQuickPick;
        public UIGrid Grid;
        public GameObject ScoreItemPrefab;
        public UIButton InviteFriendsBtn;
        public UIButton CloseBtn;
    }

    [System.Serializable]
    public struct ScoreBoardItem
    {
        public UILabel Rank;
        public UILabel Name;
        public UILabel Score;
        public UILabel Accuracy;
        public UILabel Level;
        public UISprite BackgroundHighLight;
        public LazyLoader Avathar;
    }

    /// <summary>
    /// The fields begin with underscores, unlike the other structs here. They must keep these exact
    /// names, or values already assigned in the inspector are lost.
    /// </summary>
    [System.Serializable]
    public struct StateCountryItem
    {
        public UISprite _countryBG;
        public UILabel _Name;
        public UIButton _OnClick;
    }

    [System.Serializable]
    public struct ThanksPopup
    {
        public UILabel Title;
        public UILabel Description;
        public UI2DSprite Image;
        public UIButton Button;
    }

    /// <summary>
    /// Next to the text labels, _ChipsType and _CurrencyType are whole GameObjects rather than
    /// labels.
    /// </summary>
    [System.Serializable]
    public struct TransactionHistoryItem
    {
        public UILabel _RefId;
        public UILabel _Date;
        public UILabel _Time;
        public UILabel _TransactionType;
        public UILabel _BonusAmount;
        public UILabel _ChipBalance;
        public UILabel _CurrencyBalance;
        public UILabel _CurrencySymbol;
        public GameObject _ChipsType;
        public GameObject _CurrencyType;
    }
}

namespace GarsaVik.SceneManager.New
{
    /// <summary>
    /// The handler receives the GameObject of the scene manager that raised the back click.
    /// </summary>
    public delegate void OnClickBackReciver(GameObject scenemanagerGO);
}

namespace GarsaVik.GamePlay
{
    /// <summary>
    /// ODSTR is 0 and is the default. The short codes are the member names, so ToString returns
    /// them unchanged.
    /// </summary>
    public enum OnDeckEventType
    {
        ODSTR,   // pick event on pick added.
        ODKRP,   // multi pick event when pick updated
        ODPRP,   // multi pick event when pick updated.
        OND      // onDeck
    }

    /// <summary>
    /// The closed popup's GameNotifications object is passed to the handler.
    /// </summary>
    public delegate void GameNotificationsPopupClosed(GameNotifications gn);
}

namespace GarsaVik.GameData
{
    /// <summary>
    /// NEW is 0, so an unset status reads as NEW. The trailing comma adds no member.
    /// </summary>
    public enum UserGameStatus
    {
        NEW,                              
        ACTIVE,         
        COMPLETE,
    }
}

namespace DataCollection
{
    /// <summary>
    /// ClickLog is 0 and is the default type.
    /// </summary>
    public enum DataCollectionType
    {
        ClickLog,
        DataCollectionLog,
        DeviceInfo
    }
    
}
namespace Facebook.Unity
{
    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void InitDelegate();

    /// <summary>
    /// The constraint limits T to IResult or an interface that extends it, such as ILoginResult or
    /// IShareResult.
    /// </summary>
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
    public enum ShareDialogMode
    {
        AUTOMATIC,
        NATIVE,
        WEB,
        FEED,
    }

    /// <summary>
    /// GET is 0 here but 1 in GarsaVik.HTTPService.HTTPRequestType, so casting one enum's int to
    /// the other mismatches.
    /// </summary>
    public enum HttpMethod
    {
        GET,
        POST,
        DELETE,
    }

    public enum OGActionType
    {
        SEND,
        ASKFOR,
        TURN,
    }
    public enum FacebookUnityPlatform
    {
        Unknown,
        Android,
        IOS,
        WebGL,
        WebPlayer,
    }
}

namespace Facebook.Unity
{
    /// <summary>
    /// Every result interface in this block extends IResult, so Error, RawResult, ResultDictionary
    /// and Cancelled are available on each.
    /// </summary>
    public interface IAppLinkResult : IResult
	{
        string Url { get; }

        string TargetUrl { get; }

        string Ref { get; }

        IDictionary<string, object> Extras { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IGraphResult : IResult
    {
        IList<object> ResultList { get; }

        Texture2D Texture { get; }
    }

    public interface IGroupCreateResult : IResult
    {
        string GroupId { get; }
    }

   

    public interface IResult
    {
        string Error { get; }

        IDictionary<string, object> ResultDictionary { get; }

        string RawResult { get; }

        bool Cancelled { get; }
    }
    public interface IShareResult : IResult
    {
        string PostId { get; }
    }
    /// <summary>
    /// Because it is internal, this interface can be used only inside the same assembly.
    /// </summary>
    internal interface IInternalResult : IResult
    {
        string CallbackId { get; }
    }
    public interface IAppRequestResult : IResult
    {
        string RequestID { get; }

        IEnumerable<string> To { get; }
    }
    public interface IAccessTokenRefreshResult : IResult
    {
        AccessToken AccessToken { get; }
    }
}

namespace Facebook.Unity.Mobile
{
    /// <summary>
    /// Each callback receives the raw message string, leaving parsing to the implementer.
    /// </summary>
    internal interface IMobileFacebookCallbackHandler : IFacebookCallbackHandler
    {
        void OnFetchDeferredAppLinkComplete(string message);

        void OnRefreshCurrentAccessTokenComplete(string message);

        void OnAppInviteComplete(string message);
    }
}

namespace Facebook.Unity.Mobile.Android
{
    /// <summary>
    /// The generic overload returns a value of type T. The void overload takes any number of
    /// arguments through params.
    /// </summary>
    internal interface IAndroidJavaClass
    {
        T CallStatic<T>(string methodName);

        void CallStatic(string methodName, params object[] args);
    }
}

namespace ZendeskSDK
{
    public enum UIBARSTYLE
    {
        UIBARSTYLEDEFAULT = 0,
        UIBARSTYLEBLACK = 1
    }

    public enum UIACTIONSHEETSTYLE
    {
        /// <summary>
        /// AUTOMATIC is -1, one below the default value 0.
        /// </summary>
        UIACTIONSHEETSTYLEAUTOMATIC = -1,
        UIACTIONSHEETSTYLEDEFAULT = 0,
        UIACTIONSHEETSTYLEBLACKTRANSLUCENT = 1,
        UIACTIONSHEETSTYLEBLACKOPAQUE = 2
    }

    public enum UIACTIVITYINDICATORVIEWSTYLE
    {
        UIACTIVITYINDICATORVIEWSTYLEWHITELARGE = 0,
        UIACTIVITYINDICATORVIEWSTYLEWHITE = 1,
        UIACTIVITYINDICATORVIEWSTYLEGRAY = 2
    }

    public enum ZDKRMAAction
    {
        /// <summary>
        /// Values run 1 to 4 with no 0, so default(ZDKRMAAction) is unnamed.
        /// </summary>
        ZDKRMARateApp = 1, ZDKRMASendFeedback = 2, ZDKRMADontAskAgain = 3, ZDKRMAUndisplayed = 4
    }

    public enum LogLevel
    {
        /// <summary>
        /// Values ascend from Error 0 to Verbose 4. This is the opposite direction to
        /// GARSAVIKLogLevel, where ALL has the highest number.
        /// </summary>
        Error = 0,
        Warn = 1,
        Info = 2,
        Debug = 3,
        Verbose = 4
    }

    public enum SortOrder
    {
        /// <summary>
        /// Ascending is 0, and Position is 0 in SortBy, so each is the default of its enum.
        /// </summary>
        Ascending, Descending
    }

    public enum SortBy
    {
        Position, Title, CreatedAt, UpdatedAt
    }
}
namespace AnimationOrTween
{
    /// <summary>
    /// Direction to play the animation animation.
    /// </summary>

    public enum Direction
    {
        /// <summary>
        /// Reverse and Forward are -1 and 1, so (int)Reverse == -(int)Forward. Toggle is 0 and is
        /// the default.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    /// <summary>
    /// What to do when the object gets enabled while its animation is still not disabled.
    /// </summary>

    public enum EnableCondition
    {
        /// <summary>
        /// DoNothing is 0 and is what an unset field holds.
        /// </summary>
        DoNothing = 0,
        EnableThenPlay = 1,
        IgnoreDisabledState = 2,
    }

    /// <summary>
    /// What to do after the animation has finished.
    /// </summary>

    public enum DisableCondition
    {
        /// <summary>
        /// The values -1 and 1 equal the ints of Direction.Reverse and Direction.Forward, so
        /// (int)DisableAfterReverse == (int)Direction.Reverse.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }
}
