/// <summary>
/// Holds only string constants, most of them upper-case, underscore-separated identifiers grouped
/// by a leading prefix such as COMMON_LABEL_, GAMEPLAY_LABEL_, ERROR_ or VALIDATE_. There are no
/// methods and no instance state. Every member is a public const except one static field, so
/// callers reach each one through the class name without creating an object. A constant's C# name
/// and its string value often match but need not, and only the value is seen when the string is
/// compared or used as a key. Because const values are copied into each compiled caller, a changed
/// value reaches another assembly only after that assembly is rebuilt.
/// </summary>
public class LocaleKeys {

	/// <summary>
	/// The five abbreviation constants use their own names as values, so constant and string are
	/// identical here; renaming one side alone would make them differ, and only the string is what
	/// any comparison sees.
	/// </summary>
	public const string ABBREVIATION_FIRST = "ABBREVIATION_FIRST";
	public const string ABBREVIATION_SECOND = "ABBREVIATION_SECOND";
	public const string ABBREVIATION_THIRD = "ABBREVIATION_THIRD";
	public const string ABBREVIATION_FOURTH = "ABBREVIATION_FOURTH";
	public const string ABBREVIATION_QUARTER = "ABBREVIATION_QUARTER";
	
	/// <summary>
	/// From here on most constant names drop part of their value: KICKOFF holds
	/// COMMON_LABEL_KICKOFF. When searching translation data for one of these entries, search by
	/// the value shown on the right, not by the constant name.
	/// </summary>
	public const string KICKOFF = "COMMON_LABEL_KICKOFF";
	public const string UNLIMITED = "COMMON_LABEL_UNLIMITED";
	/// <summary>
	/// Button values carry the COMMON_BUTTON_ segment while neighbouring label values carry
	/// COMMON_LABEL_, so two constants with similar names can point at entries of different kinds.
	/// </summary>
	public const string CREATE = "COMMON_BUTTON_CREATE";
	public const string JOIN = "COMMON_BUTTON_JOIN";
	public const string VIEW = "COMMON_BUTTON_VIEW";
	public const string REJOIN = "COMMON_BUTTON_REJOIN";
	public const string SEARCH = "COMMON_BUTTON_SEARCH";
	public const string PEOPLE = "COMMON_BUTTON_PEOPLE";
	public const string REBUYS = "COMMON_BUTTON_REBUYS";
	/// <summary>
	/// REBUY and REBUYS are distinct keys differing only by a trailing S. Passing one where the
	/// other was meant still compiles but selects a different entry.
	/// </summary>
	public const string REBUY = "COMMON_BUTTON_REBUY";
	public const string PICKS = "COMMON_BUTTON_PICKS";
	public const string PAYS = "COMMON_LABEL_PAYS";
	public const string ODDS = "COMMON_LABEL_ODDS";
	public const string LEVEL = "COMMON_LABEL_LEVEL";
	/// <summary>
	/// PRIZES, PAYOUTS and PAYOUT are three separate keys. Singular and plural forms come from
	/// separate stored strings, not from code that adds or removes a suffix.
	/// </summary>
	public const string PRIZES = "COMMON_LABEL_PRIZES"; 
	public const string PAYOUTS = "COMMON_LABEL_PAYOUTS";  
	public const string PRIVATE = "COMMON_LABEL_PRIVATE"; 
	public const string PUBLIC  = "COMMON_LABEL_PUBLIC"; 
	public const string PASSWORD = "COMMON_LABEL_PASSWORD"; 
	public const string CHIPS = "COMMON_LABEL_CHIPS"; 
	public const string CASH = "COMMON_LABEL_CASH"; 
	/// <summary>
	/// The _CAPS keys are entries of their own rather than an upper-cased form of another key. Any
	/// capitalisation comes from the text stored under them, not from string handling in code.
	/// </summary>
	public const string CANCEL_CAPS = "COMMON_BUTTON_CANCEL_CAPS"; 
	public const string CLEAR_CAPS = "COMMON_BUTTON_CLEAR_CAPS";
	public const string SUCCESS = "COMMON_TITLE_SUCCESS";
	/// <summary>
	/// FREE holds a value with the ACTIVE_GAMES_ prefix instead of COMMON_, even though it sits
	/// among the common labels. Its position in this class has no effect on which entry it names.
	/// </summary>
	public const string FREE = "ACTIVE_GAMES_FANTANSY_POPUP_FREE"; 
	public const string PICK_AMOUNT = "COMMON_LABEL_PICK_AMOUNT";
	
	public const string PAYOUT = "COMMON_LABEL_PAYOUT";
	/// <summary>
	/// These two constants repeat their full value as the name, unlike the shortened names above,
	/// so both naming styles exist side by side for COMMON_BUTTON_ keys.
	/// </summary>
	public const string COMMON_BUTTON_LOBBY = "COMMON_BUTTON_LOBBY";
	public const string COMMON_BUTTON_BACK = "COMMON_BUTTON_BACK";
	
	/// <summary>
	/// The colon variants are keys separate from CHIPS and CASH. The colon form is therefore its
	/// own stored entry rather than something produced by appending to the plain label.
	/// </summary>
	public const string CHIPS_COLON = "COMMON_LABEL_CHIPS_COLON"; 
	public const string CASH_COLON =  "COMMON_LABEL_CASH_COLON"; 
	
	/// <summary>
	/// Gameplay labels: every value in this run begins with GAMEPLAY_LABEL_, and the constant name
	/// keeps only the part after it, sometimes shortened further.
	/// </summary>
	public const string PAT = "GAMEPLAY_LABEL_PAT"; 
	public const string INTERCEPTION = "GAMEPLAY_LABEL_INTERCEPTION"; 
	public const string PASS = "GAMEPLAY_LABEL_PASS"; 
	/// <summary>
	/// PASS_COMPLETED and PASS_ATTEMPTED hold GAMEPLAY_LABEL_COMPLETED and
	/// GAMEPLAY_LABEL_ATTEMPTED. The word PASS appears only in the constant names, so searching key
	/// data for PASS will not turn up these two.
	/// </summary>
	public const string PASS_COMPLETED = "GAMEPLAY_LABEL_COMPLETED";  
	public const string PASS_ATTEMPTED = "GAMEPLAY_LABEL_ATTEMPTED";  
	public const string CATCH = "GAMEPLAY_LABEL_CATCH"; 
	public const string RUN = "GAMEPLAY_LABEL_RUN"; 
	public const string TD = "GAMEPLAY_LABEL_TD"; 
	public const string FUMBLE = "GAMEPLAY_LABEL_FUMBLE"; 
	public const string SACK = "GAMEPLAY_LABEL_SACK"; 
	public const string TACKLE = "GAMEPLAY_LABEL_TACKLE"; 
	public const string TURNOVER = "GAMEPLAY_LABEL_TURNOVER";  
	public const string TDDEFENSE = "GAMEPLAY_LABEL_TDDEFENSE";
	public const string TDOFFENSE = "GAMEPLAY_LABEL_TDOFFENSE";
	public const string FDGAINED  = "GAMEPLAY_LABEL_FDGAINED";
	/// <summary>
	/// FD holds GAMEPLAY_LABEL_FIRST_DOWN, while FDGAINED and NFDGAINED keep the short form in
	/// their values as well. All three are distinct keys.
	/// </summary>
	public const string FD = "GAMEPLAY_LABEL_FIRST_DOWN"; 
	public const string NFDGAINED = "GAMEPLAY_LABEL_NFDGAINED";
	/// <summary>
	/// FGGOOD and NFGGOOD are keys separate from the plain GOOD and NOGOOD below. Choosing the
	/// wrong pair compiles and still selects a valid but different entry.
	/// </summary>
	public const string FGGOOD = "GAMEPLAY_LABEL_FGGOOD"; 
	public const string NFGGOOD =  "GAMEPLAY_LABEL_NFGGOOD"; 
	public const string GOOD = "GAMEPLAY_LABEL_GOOD"; 
	public const string NOGOOD ="GAMEPLAY_LABEL_NOGOOD"; 
	public const string SAFETYDEFENCE =  "GAMEPLAY_LABEL_SAFETYDEFENCE";
	/// <summary>
	/// The name TODEFENSE is shorter than its value, which spells out TURNOVERDEFENSE. TURNOVER
	/// above is an unrelated separate key.
	/// </summary>
	public const string TODEFENSE = "GAMEPLAY_LABEL_TURNOVERDEFENSE"; 
	/// <summary>
	/// Only these four yardage values have keys. A distance not listed here has no constant in this
	/// class.
	/// </summary>
	public const string THREE_YARDS = "GAMEPLAY_LABEL_THREE_YARDS"; 
	public const string EIGHT_YARDS = "GAMEPLAY_LABEL_EIGHT_YARDS"; 
	public const string THIRTYFIVE_YARDS = "GAMEPLAY_LABEL_THIRTYFIVE_YARDS";  
	public const string HUNDRED_YARDS = "GAMEPLAY_LABEL_HUNDRED_YARDS";  
	/// <summary>
	/// Three hash-position keys; each is independent, and no key covers a position outside the
	/// three.
	/// </summary>
	public const string LEFTHASH = "GAMEPLAY_LABEL_LEFTHASH"; 
	public const string RIGHTHASH = "GAMEPLAY_LABEL_RIGHTHASH"; 
	public const string MIDDLEHASH = "GAMEPLAY_LABEL_MIDDLEHASH"; 
	/// <summary>
	/// FAIR_CATCH and TOUCH_BACK have an underscore in the constant name, but their values are
	/// written FAIRCATCH and TOUCHBACK as single words. Use the value when matching stored text.
	/// </summary>
	public const string FAIR_CATCH = "GAMEPLAY_LABEL_FAIRCATCH";  
	public const string RETURN =  "GAMEPLAY_LABEL_RETURN"; 
	public const string BLOCKED =  "GAMEPLAY_LABEL_BLOCKED"; 
	public const string TOUCH_BACK = "GAMEPLAY_LABEL_TOUCHBACK"; 
	/// <summary>
	/// ENTER_PASSWORD sits among gameplay labels but carries the COMMON_LABEL_ALERT_TITLE_ prefix.
	/// Where a constant appears in this file has no bearing on the entry it names.
	/// </summary>
	public const string ENTER_PASSWORD = "COMMON_LABEL_ALERT_TITLE_ENTER_PASSWORD";
	/// <summary>
	/// BLOCKEDPUNT and BLOCKED are distinct keys; the punt form has its own entry.
	/// </summary>
	public const string BLOCKEDPUNT = "GAMEPLAY_LABEL_BLOCKED_PUNT";
	public const string GAME_NAME_MIN_MAX = "GAME_NAME_MIN_MAX";
	public const string GAME_CREAE_TITLE = "GAME_CREATE_TITLE";
	
	/// <summary>
	/// GAME_SELECT_TITLE holds GAMESELECT_TITLE with no underscore in that segment.
	/// GAME_SEARCH_TITLE holds a value in button form, GAMESELECT_BUTTON_GAME_SEARCH.
	/// </summary>
	public const string GAME_SELECT_TITLE = "GAMESELECT_TITLE";
	public const string GAME_SEARCH_TITLE = "GAMESELECT_BUTTON_GAME_SEARCH";
	
	public const string AVAILABLE_GAMES_TITLE = "AVAILABLE_GAMES_TITLE";
	public const string PENDING_PICKS = "GAMEPLAY_LABEL_PENDINGPICKS";
	
	/// <summary>
	/// This loading title is a separate key from TITLE_LOADING further down. The two may carry
	/// different text even though both name a loading title.
	/// </summary>
	public const string STATUS_DIALOG_TITLE_LOADING = "STATUS_DIALOG_TITLE_LOADING";
	
	public const string COMMON_MESSAGE_PLEASE_WAIT = "COMMON_MESSAGE_PLEASE_WAIT";
	
	/// <summary>
	/// Error keys here mix prefixes: two values start with COMMON_ERROR_ while ERROR_NOT_SUPPORTED
	/// has no COMMON_ segment. Each string must be used exactly as written.
	/// </summary>
	public const string SERVER_MAINTENANCE = "COMMON_LABEL_SERVER_MAINTENANCE";
	public const string ERROR_INVALID_EMAIL = "COMMON_ERROR_INVALID_EMAIL"; 
	public const string ERROR_NO_ACTIVE_GAMES = "COMMON_ERROR_NO_ACTIVE_GAMES";
	public const string ERROR_NOT_SUPPORTED = "ERROR_NOT_SUPPORTED";
	
	public const string MESSAGE_ENTER_EMAIL = "COMMON_MESSAGE_ENTER_EMAIL";
	public const string MESSAGE_GAME_STARTED = "COMMON_MESSAGE_GAME_STARTED";
	 
	public const string MESSAGE_RECAP_NOT_AVAILABLE = "COMMON_MESSAGE_RECAP_NOT_AVAILABLE";
	public const string INFO_MATCH_NOT_FOUND = "COMMON_INFO_MATCH_NOT_FOUND";
	/// <summary>
	/// The password alert message for joining a game and the one for accepting a side bet are
	/// separate keys. Both share the COMMON_LABEL_ALERT_ prefix with the header key.
	/// </summary>
	public const string ALERT_PWD_HEADER = "COMMON_LABEL_ALERT_HEADER_GAMEJOIN_PWD";  
	public const string ALERT_PWD_MSG = "COMMON_LABEL_ALERT_MSG_GAMEJOIN_PWD";  
	public const string ALERT_ACCEPT_SIDEBET_PWD_MSG = "COMMON_LABEL_ALERT_MSG_ACCEPT_SIDEBET_PWD"; 
	/// <summary>
	/// Name and value are identical for these three settings keys, so renaming the constant without
	/// the value, or the value without the constant, breaks that match.
	/// </summary>
	public const string NFL_JALVABEX_SETTINGS_ALERT_INFO_PASSWORD_CHANGE = "NFL_JALVABEX_SETTINGS_ALERT_INFO_PASSWORD_CHANGE"; 
	public const string NFL_JALVABEX_SETTINGS_ALERT_INFO_SUCCESSFULL = "NFL_JALVABEX_SETTINGS_ALERT_INFO_SUCCESSFULL";
	public const string NFL_JALVABEX_SETTINGS_ALERT_INFO_PASSWORD_CHANGE_SUCCESS = "NFL_JALVABEX_SETTINGS_ALERT_INFO_PASSWORD_CHANGE_SUCCESS";
	
	public const string PLEASE_TURN_ON_LOCATION = "PLEASE_TURN_ON_LOCATION";
	/// <summary>
	/// Declared static rather than const. The value is read at run time instead of being copied
	/// into callers, the field can be reassigned, and it cannot serve as a switch case label or an
	/// attribute argument the way the const members can.
	/// </summary>
	public static string ERROR_LOGIN_AS_GARSAVIK_TO_ACCEPT_INVITATION = "ERROR_LOGIN_AS_GARSAVIK_TO_ACCEPT_INVITATION";
	/// <summary>
	/// These two constants share no words with their values, which are NFL_SIGNUP_HINT1 and the
	/// same key with a PRO suffix. Searching by constant name will not find the stored entries.
	/// </summary>
	public const string CREATE_RINGIT_ACCOUNT = "NFL_SIGNUP_HINT1";
	public const string CREATE_RINGIT_PRO_ACCOUNT = "NFL_SIGNUP_HINT1PRO";
	//validation
	public const string VALIDATE_GAME_NAME = "COMMON_LABEL_VALIDATE_GAME_NAME";
	/// <summary>
	/// IN_VALIDATE_SIDE_BET_NAME lacks the COMMON_LABEL_ prefix used by VALIDATE_SIDE_BET_NAME, so
	/// the two are unrelated keys despite their close names.
	/// </summary>
	public const string VALIDATE_SIDE_BET_NAME = "COMMON_LABEL_VALIDATE_SIDE_BET_NAME";
	public const string IN_VALIDATE_SIDE_BET_NAME = "IN_VALIDATE_SIDE_BET_NAME";
	/// <summary>
	/// VALIDATE_GAME_PWD holds COMMON_LABEL_VALIDATE_PWD, with no GAME segment. The value alone
	/// does not tie it to games, and the mismatch key below follows the same pattern.
	/// </summary>
	public const string VALIDATE_GAME_PWD = "COMMON_LABEL_VALIDATE_PWD";	
	public const string VALIDATE_CURRENT_PWD = "COMMON_LABEL_VALIDATE_CURRENT_PWD";
	public const string VALIDATE_NEW_PWD = "COMMON_LABEL_VALIDATE_NEW_PWD";
	public const string VALIDATE_CONFIRM_PWD = "COMMON_LABEL_VALIDATE_CONFIRM_PWD";
	
	public const string VALIDATE_GAME_PWD_MISMATCH = "COMMON_LABEL_VALIDATE_PWD_MISMATCHED";
	
	/// <summary>
	/// This is the first of two withdrawal validation sets. These values use
	/// WITHDRAW_FUNDS_VALIDATE_, and the set further down uses COMMON_LABEL_VALIDATE_WITHDRAW_.
	/// Using a constant from one set instead of the other selects a different entry.
	/// </summary>
	public const string VALIDATE_WITHDRAW_AMOUNT = "COMMON_VALIDATE_WITHDRAW_AMOUNT";
	public const string VALIDATE_FULLNAME = "WITHDRAW_FUNDS_VALIDATE_FULLNAME";
	public const string VALIDATE_ADDRESS = "WITHDRAW_FUNDS_VALIDATE_ADDRESS";
	public const string VALIDATE_CITY = "WITHDRAW_FUNDS_VALIDATE_CITY";
	public const string VALIDATE_POSTAL = "WITHDRAW_FUNDS_VALIDATE_POSTAL";
	public const string VALIDATE_PHONE_NO = "WITHDRAW_FUNDS_VALIDATE_PHONE_NO";

	/// <summary>
	/// Username and email validation keys; VALIDATE_EMAIL_OR_USERNAME and INVALID_EMAIL_USERNAME
	/// are separate entries.
	/// </summary>
	public const string VALIDATE_USERNAME_CHAR = "COMMON_LABEL_VALIDATE_USERNAME_CHAR";
	public const string VALIDATE_USERNAME_ISNULL = "COMMON_LABEL_VALIDATE_USERNAME_ISNULL";
	public const string VALIDATE_FIRST_CHAR_NO = "COMMON_LABEL_VALIDATE_FIRST_CHAR_OR_NO";
	public const string VALIDATE_LAST_CHAR_NO = "COMMON_LABEL_VALIDATE_LAST_CHAR_OR_NO";
	public const string VALIDATE_EMAIL_OR_USERNAME = "COMMON_LABEL_VALIDATE_EMAIL_USERNAME";
	public const string INVALID_EMAIL_USERNAME = "COMMON_LABEL_INVALID_EMAIL_USERNAME";
	public const string VALIDATE_STRING_LENGTH = "COMMON_LABEL_VALIDATE_INPUT_FIELD_6T16";
	public const string VALIDATE_STATE_NAME = "COMMON_LABEL_VALIDATE_STATE";
	public const string VALIDATE_COUNTRY_NAME = "COMMON_LABEL_VALIDATE_COUNTRY";

	/// <summary>
	/// INVALID_ keys mix forms: some values carry COMMON_LABEL_, while the two ATLEAST keys repeat
	/// their own name as the value.
	/// </summary>
	public const string INVALID_USERNAME = "COMMON_LABEL_INVALID_USERNAME";
	public const string INVALID_PASSWORD = "COMMON_LABEL_INVALID_PASSWORD";
	public const string INVALID_AMOUNT = "COMMON_LABEL_INVALID_AMOUNT";
	public const string INVALID_PASSWORD_ATLEAST_ONE_CHAR = "INVALID_PASSWORD_ATLEAST_ONE_CHAR";
	public const string INVALID_PASSWORD_ATLEAST_ONE_NUM = "INVALID_PASSWORD_ATLEAST_ONE_NUM";
	public const string VALIDATE_FREECHIPS_PROMOCODE = "NFL_JALVABEX_SIGNUP__FREECHIPS_PROMO_CODE_VALIDATE";
	public const string INVALID_FREECHIPS_PROMOCODE = "NFL_JALVABEX_SIGNUP__FREECHIPS_PROMO_CODE_INVALID";
	public const string INVALID_AGE = "NFL_JALVABEX_AGE_VERFICATION_INVALID_AGE";
	public const string INVALID_DATE = "NFL_JALVABEX_AGE_VERFICATION_INVALID_DATE";
	public const string ACCEPT_TERMS = "NFL_JALVABEX_AGE_VERFICATION_ACCEPT_TERMS";
	/// <summary>
	/// This is the second withdrawal validation set. VALIDATE_WITHDRAW_AMT is distinct from
	/// VALIDATE_WITHDRAW_AMOUNT in the earlier set, even though both names refer to an amount.
	/// </summary>
	public const string VALIDATE_WITHDRAW_AMT = "COMMON_LABEL_VALIDATE_WITHDRAW_AMT";
	public const string VALIDATE_WITHDRAW_FULLNAME = "COMMON_LABEL_VALIDATE_WITHDRAW_FULLNAME";
	public const string VALIDATE_WITHDRAW_STREET_ADDRESS = "COMMON_LABEL_VALIDATE_WITHDRAW_STREET_ADDRESS";
	public const string VALIDATE_WITHDRAW_CITY = "COMMON_LABEL_VALIDATE_WITHDRAW_CITY";
	public const string VALIDATE_WITHDRAW_ZIP = "COMMON_LABEL_VALIDATE_WITHDRAW_ZIP";
	/// <summary>
	/// The phone number has two keys: one for its content and one for its length. They are separate
	/// entries.
	/// </summary>
	public const string VALIDATE_WITHDRAW_PHONNO = "COMMON_LABEL_VALIDATE_VALIDATE_WITHDRAW_PHONNO";
	public const string VALIDATE_WITHDRAW_PHONENO_LENGTH = "COMMON_LABEL_VALIDATE_WITHDRAW_PHONENO_LENGTH";
	public const string VALIDATE_WITHDRAW_EXIT_AMOUNT = "COMMON_LABEL_VALIDATE_WITHDRAW_EXIT_AMOUNT";
	// validation end
	
	public const string HEADER_TITLE_CREATE_OPTIONS = "HEADER_TITLE_CREATE_OPTIONS";
	/// <summary>
	/// SUBMIT_SEARCH holds a GAMESELECT_BUTTON_ value, while SUBMIT holds a COMMON_LABEL_ value.
	/// The two do not share an entry.
	/// </summary>
	public const string SUBMIT_SEARCH = "GAMESELECT_BUTTON_SUBMIT_SEARCH";
	public const string SUBMIT = "COMMON_LABEL_SUBMIT";

	public const string NO_PICKS_LEFT_CANT_ADD_CHIPS = "NO_PICKS_LEFT_CANT_ADD_CHIPS";
	
	// GamePlay
	public const string GAMEPLAY_MENU_ITEM_ACTIVE_GAMES  = "GAMEPLAY_MENU_ITEM_ACTIVE_GAMES";
	/// <summary>
	/// The GAMEPLAY_MENU_ITEM_ keys are separate from the MENU_ITEM_ keys further down. For
	/// example, GAMEPLAY_MENU_ITEM_ACTIVE_GAMES and MENU_ITEM_ACTIVE_GAMES name different entries.
	/// </summary>
	public const string GAMEPLAY_MENU_ITEM_HOME_LOBBY  = "GAMEPLAY_MENU_ITEM_HOME_LOBBY";
	/// <summary>
	/// The GAME_HEADER_ constant names hold values prefixed GAMEPLAY_HEADER_.
	/// GAME_HEADER_HINT_PICKS_OPEN instead holds a value in the same family as the two locked-picks
	/// keys above it.
	/// </summary>
	public const string GAME_HEADER_PLAY_IN_PROGRESS = "GAMEPLAY_HEADER_PLAY_IN_PROGRESS";
	public const string GAME_HEADER_MAKE_YOUR_PICKS = "GAMEPLAY_HEADER_MAKE_YOUR_PICKS";
	public const string GAME_HEADER_HINT_CANT_PICK = "GAMEPLAY_HEADER_HINT_CANT_PICK";
	public const string NFL_GAME_PLAY_HEADER_TITLE_PICKS_LOCKED = "NFL_GAME_PLAY_HEADER_TITLE_PICKS_LOCKED";
	public const string NFL_GAME_PLAY_HEADER_HINT_PICKS_LOCKED = "NFL_GAME_PLAY_HEADER_HINT_PICKS_LOCKED";
	public const string GAME_HEADER_HINT_PICKS_OPEN  = "NFL_GAME_PLAY_PICK_OPEN";
	
	/// <summary>
	/// Balance and bet-amount alerts come in plain and FANTASY pairs. ALERT_MSG_NO_GAME_BALANCE_FAN
	/// holds a value ending in _FANTASY, so the shortened suffix exists only in the constant name.
	/// </summary>
	public const string ALERT_MSG_REACHED_MAX_PICKS  = "GAMEPLAY_ALERT_MSG_REACHED_MAX_PICKS";
	public const string ALERT_MSG_NO_GAME_BALANCE  = "GAMEPLAY_ALERT_NO_GAME_BALANCE";
	public const string ALERT_MSG_NO_GAME_BALANCE_FAN  = "GAMEPLAY_ALERT_NO_GAME_BALANCE_FANTASY";
	public const string ALERT_MSG_ADD_PICK_AMOUNT_TO_SUBMIT  = "GAMEPLAY_ALERT_MSG_ADD_PICK_AMOUNT_TO_SUBMIT";
	public const string ALERT_MSG_NO_PREVIOUS_PICKS  = "GAMEPLAY_ALERT_MSG_NO_PREVIOUS_PICKS";
	public const string ALERT_MSG_BET_AMOUNT_GREATER  = "GAMEPLAY_ALERT_MSG_BET_AMOUNT_GREATER";
	public const string ALERT_MSG_FANTASY_BET_AMOUNT_GREATER = "GAMEPLAY_ALERT_MSG_FANTASY_BET_AMOUNT_GREATER";
	/// <summary>
	/// A failed pick submission and a failed repeat-pick submission have separate messages.
	/// </summary>
	public const string ALERT_MSG_FAIL_TO_SUBMIT_PICK  = "GAMEPLAY_ALERT_MSG_FAIL_TO_SUBMIT_PICK";
	public const string ALERT_MSG_FAIL_TO_SUBMIT_REPEAT_PICK  = "GAMEPLAY_ALERT_MSG_FAIL_TO_SUBMIT_REPEAT_PICK";
	
	/// <summary>
	/// The COMMONE_ constant names hold values that begin with COMMON_. The extra E exists only in
	/// the C# identifiers, so search stored text by value.
	/// </summary>
	public const string COMMONE_LABEL_WIN = "COMMON_LABEL_WIN";
	/// <summary>
	/// WIN and WIN_EXCLAMATION are separate keys. Punctuation comes from the stored text, not from
	/// code.
	/// </summary>
	public const string COMMON_LABEL_WIN_EXCLAMATION = "COMMON_LABEL_WIN_EXCLAMATION";
	public const string COMMONE_LABEL_WON = "COMMON_LABEL_WON";
	public const string COMMONE_LABEL_LOSE = "COMMON_LABEL_LOSE";
	public const string COMMONE_LABEL_CANCELLED = "COMMON_LABEL_CANCELLED";
	/// <summary>
	/// The CAPS game-mode keys are distinct from the PRIVATE and PUBLIC labels near the top of the
	/// class.
	/// </summary>
	public const string COMMONE_GAMEMODE_PRIVATE_CAPS = "COMMON_LABEL_GAME_MODE_PRIVATE_CAPS";
	public const string COMMONE_GAMEMODE_PUBLIC_CAPS = "COMMON_LABEL_GAME_MODE_PUBLIC_CAPS";
	public const string COMMON_LABEL_ST = "COMMON_LABEL_ST";
	public const string ALERT_MSG_ENTER_BET_AMOUNT  = "COMMON_ALERT_MSG_ENTER_BET_AMOUNT";
	
	/// <summary>
	/// Two key sets share the PLAYER, TEAM and PROP suffixes: the GAMEPLAY_SUBBET_HEADER_ values
	/// here and the NFL_GAME_PLAY_ values below. Each set names its own entries.
	/// </summary>
	public const string GAMEPLAY_SUBBET_HEADER_PLAYER_PICKS = "GAMEPLAY_SUBBET_HEADER_PLAYER_PICKS";
	public const string GAMEPLAY_SUBBET_HEADER_TEAM_PICKS = "GAMEPLAY_SUBBET_HEADER_TEAM_PICKS";
	public const string GAMEPLAY_SUBBET_HEADER_PROP_PICKS = "GAMEPLAY_SUBBET_HEADER_PROP_PICKS";
	public const string GAMEPLAY_ALERT_MSG_NO_PICK = "GAMEPLAY_ALERT_MSG_NO_PICK";
	public const string GAMEPLAY_ALERT_HEADER_NO_PICK = "GAMEPLAY_ALERT_HEADER_NO_PICK";
	
	public const string NFL_GAME_PLAY_TEAM_PICKS  = "NFL_GAME_PLAY_TEAM_PICKS";
	public const string NFL_GAME_PLAY_PLAYER_PICKS  = "NFL_GAME_PLAY_PLAYER_PICKS";
	public const string NFL_GAME_PLAY_PROP_PICKS  = "NFL_GAME_PLAY_PROP_PICKS";
	
	public const string GAMEPLAY_REJOIN_MSG = "GAMEPLAY_REJOIN_MSG";
	
	/// <summary>
	/// The game-join invitation set has a subject, a mail body, an SMS body and _DEF variants of
	/// both bodies.
	/// </summary>
	public const string GAMEJOIN_MAIL_SUBJECT = "GAMEJOIN_MAIL_SUBJECT";
	public const string GAMEJOIN_MAIL_BODY = "GAMEJOIN_MAIL_BODY";
	public const string GAMEJOIN_SMS_BODY = "GAMEJOIN_SMS_BODY";
	public const string GAMEJOIN_MAIL_BODY_DEF =  "GAMEJOIN_MAIL_BODY_DEF";
    public const string GAMEJOIN_SMS_BODY_DEF =  "GAMEJOIN_SMS_BODY_DEF";
	
	/// <summary>
	/// The side-bet set mirrors the game-join set key for key. It has no suffixed variants like the
	/// three that follow.
	/// </summary>
	public const string SIDEBET_MAIL_SUBJECT = "SIDEBET_MAIL_SUBJECT";
	public const string SIDEBET_MAIL_BODY = "SIDEBET_MAIL_BODY";
	public const string SIDEBET_SMS_BODY = "SIDEBET_SMS_BODY";
	public const string SIDEBET_MAIL_BODY_DEF =  "SIDEBET_MAIL_BODY_DEF";
    public const string SIDEBET_SMS_BODY_DEF =  "SIDEBET_SMS_BODY_DEF";
    
	/// <summary>
	/// Suffixed game-join keys exist for the subject, mail body and SMS body only. There are no
	/// suffixed _DEF bodies.
	/// </summary>
	public const string GAMEJOIN_MAIL_SUBJECT_RINGITGOLD = "GAMEJOIN_MAIL_SUBJECT_RINGITGOLD";
	public const string GAMEJOIN_MAIL_BODY_RINGITGOLD = "GAMEJOIN_MAIL_BODY_RINGITGOLD";
	public const string GAMEJOIN_SMS_BODY_RINGITGOLD = "GAMEJOIN_SMS_BODY_RINGITGOLD";

	/// <summary>
	/// App-install invitations have three plain keys and three suffixed counterparts, one for each
	/// of subject, mail body and SMS body.
	/// </summary>
	public const string APP_INSTALL_MAIL_SUBJECT = "APP_INSTALL_MAIL_SUBJECT";
	public const string APP_INSTALL_MAIL_BODY = "APP_INSTALL_MAIL_BODY";	
	public const string APP_INSTALL_SMS_BODY = "APP_INSTALL_SMS_BODY";
	public const string APP_INSTALL_MAIL_SUBJECT_RINGITGOLD = "APP_INSTALL_MAIL_SUBJECT_RINGITGOLD";
	public const string APP_INSTALL_MAIL_BODY_RINGITGOLD = "APP_INSTALL_MAIL_BODY_RINGITGOLD";
	public const string APP_INSTALL_SMS_BODY_RINGITGOLD = "APP_INSTALL_SMS_BODY_RINGITGOLD";
	
	/// <summary>
	/// Recap and history keys; the _COLON title is a separate entry from the plain recap title.
	/// </summary>
	public const string GAMEPLAY_RECAP_BUTTON_LABEL_RECAP = "GAMEPLAY_RECAP_BUTTON_LABEL_RECAP";
	public const string GAMEPLAY_RECAP_BUTTON_LABEL_HISTORY = "GAMEPLAY_RECAP_BUTTON_LABEL_HISTORY";
	public const string GAMEPLAY_RECAP_TITLE_PLAY_RECAP = "GAMEPLAY_RECAP_TITLE_PLAY_RECAP";
	public const string GAMEPLAY_RECAP_TITLE_PLAY_RECAP_COLON = "GAMEPLAY_RECAP_TITLE_PLAY_RECAP_COLON";
	public const string GAMEPLAY_RECAP_TITLE_PICK_HISTORY = "GAMEPLAY_RECAP_TITLE_PICK_HISTORY";
	public const string GAMEPLAY_RECAP_ALERT_MSG_NO_RECAP = "GAMEPLAY_RECAP_ALERT_MSG_NO_RECAP";
	public const string GAMEPLAY_RECAP_ALERT_MSG_NO_HISTORY = "GAMEPLAY_RECAP_ALERT_MSG_NO_HISTORY";
	
	/// <summary>
	/// The GAMEHISTORY_ prefix appears only in the constant names. The values start directly with
	/// SIDE_BET_ and PROP_PICK_.
	/// </summary>
	public const string GAMEHISTORY_SIDE_BET_HISTORY_PANEL_TITLE = "SIDE_BET_HISTORY_PANEL_TITLE";
	public const string GAMEHISTORY_PROP_PICK_HISTORY_PANEL_TITLE = "PROP_PICK_HISTORY_PANEL_TITLE";
	
	/// <summary>
	/// Three pick-counter status keys. Any status other than these has no key here.
	/// </summary>
	public const string GAMEPLAY_PICK_COUNTER_STATUS_SAFE = "GAMEPLAY_PICK_COUNTER_STATUS_SAFE";
	public const string GAMEPLAY_PICK_COUNTER_STATUS_RISKY = "GAMEPLAY_PICK_COUNTER_STATUS_RISKY";
	public const string GAMEPLAY_PICK_COUNTER_STATUS_DANGER = "GAMEPLAY_PICK_COUNTER_STATUS_DANGER";
	public const string GAMEPLAY_DRIVE_PICKS_HEADER_BRIEF = "GAMEPLAY_DRIVE_PICKS_HEADER_BRIEF";
	
	public const string NFL_GAME_SWITCH_POPUP_HAS_END = "NFL_GAME_SWITCH_POPUP_HAS_END";
	public const string NFL_GAME_SWITCH_POPUP_HAS_STARTED = "NFL_GAME_SWITCH_POPUP_HAS_STARTED";
	public const string NFL_GAME_SWITCH_TITLE = "NFL_GAME_SWITCH_TITLE";
	/// <summary>
	/// One shared promotional header, followed by ribbon-and-body pairs for prop picks, the
	/// side-bet market and the recap.
	/// </summary>
	public const string PROMOTIONAL_HEADER = "PROMOTIONAL_HEADER";
	
	public const string PROMOTIONAL_PROPPICKS_RIBBON_TXT = "PROMOTIONAL_PROPPICKS_RIBBON_TXT";
	public const string PROMOTIONAL_PROPPICKS_BODY_MSG = "PROMOTIONAL_PROPPICKS_BODY_MSG";
	
	public const string PROMOTIONAL_SIDEBET_MARKET_RIBBON_TXT = "PROMOTIONAL_SIDEBET_MARKET_RIBBON_TXT";
	public const string PROMOTIONAL_SIDEBET_MARKET_BODY_MSG = "PROMOTIONAL_SIDEBET_MARKET_BODY_MSG";
	
	public const string PROMOTIONAL_RECAP_RIBBON_TXT = "PROMOTIONAL_RECAP_RIBBON_TXT";
	public const string PROMOTIONAL_RECAP_MARKET_BODY_MSG = "PROMOTIONAL_RECAP_MARKET_BODY_MSG";
	
	/// <summary>
	/// HTTP and connection error keys. SFS_CONNECTION_AND_LOGIN_FAILED holds a value with an ERR_
	/// prefix and an extra trailing segment that the constant name does not show.
	/// </summary>
	public const string ERR_HTTP_SERVER_INTERNAL = "ERR_HTTP_SERVER_INTERNAL";
	public const string ERR_HTTP_SERVER_UNABLE_TO_REACH = "ERR_HTTP_SERVER_UNABLE_TO_REACH";
	public const string ERR_HTTP_SERVER_LOGIN = "ERR_HTTP_SERVER_LOGIN";
	public const string SFS_CONNECTION_AND_LOGIN_FAILED = "ERR_SFS_CONNECTION_AND_LOGIN_FAILED_RINGITGOLD";
	public const string ERROR_SFS_UNABLE_TO_JOIN_GAME = "ERROR_SFS_UNABLE_TO_JOIN_GAME";
	
	/// <summary>
	/// Side-bet dialog keys: a general confirm title, create and accept confirm titles, confirm
	/// messages, plain messages and result titles. ACTIVE_SIDEBETS_TITLE further down holds
	/// COMMON_LABEL_SIDEBET.
	/// </summary>
	public const string SIDEBET_CONFIRM_POPUP_TITLE = "SIDEBET_CONFIRM_POPUP_TITLE";
	public const string SIDEBET_CREATE_CONFIRM_POPUP_TITLE = "SIDEBET_CREATE_CONFIRM_POPUP_TITLE";
	public const string SIDEBET_ACCEPT_CONFIRM_POPUP_TITLE = "SIDEBET_ACCEPT_CONFIRM_POPUP_TITLE";
	public const string SIDEBET_CONFIRM_POPUP_MSG_CREATE = "SIDEBET_CONFIRM_POPUP_MSG_CREATE";
	public const string SIDEBET_CONFIRM_POPUP_MSG_ACCEPT = "SIDEBET_CONFIRM_POPUP_MSG_ACCEPT";
	public const string SIDEBET_CREATE_MSG = "SIDEBET_CREATE_MSG";
	public const string SIDEBET_ACCEPT_MSG = "SIDEBET_ACCEPT_MSG";
	public const string SIDEBET_CREATED_POPUP_TITLE = "SIDEBET_CREATED_POPUP_TITLE";
	public const string SIDEBET_ACCEPT_POPUP_TITLE = "SIDEBET_ACCEPT_POPUP_TITLE";
	public const string SIDEBET_MARKET_TITLE = "SIDEBET_MARKET_TITLE";
	public const string ACTIVE_SIDEBETS_TITLE = "COMMON_LABEL_SIDEBET";
	public const string SIDEBET_CREATE_TITLE = "SIDEBET_CREATE_TITLE";
	public const string SIDEBET_BUTTON_ACCEPT = "SIDEBET_BUTTON_ACCEPT";
	
	
	/// <summary>
	/// Three modes, each with a name, description and note key, after one title. The first mode's
	/// name key says BETTING while its description and note keys say REALMONEY.
	/// </summary>
	public const string PLAYMODE_TITLE = "PLAYMODE_TITLE";
	public const string PLAYMODE_BETTING = "PLAYMODE_BETTING";
	public const string PLAYMODE_REALMONEY_DESC = "PLAYMODE_REALMONEY_DESC";
	public const string PLAYMODE_REALMONEY_NOTE = "PLAYMODE_REALMONEY_NOTE";
	public const string PLAYMODE_FANTASY = "PLAYMODE_FANTASY";
	public const string PLAYMODE_FANTASY_DESC = "PLAYMODE_FANTASY_DESC";
	public const string PLAYMODE_FANTASY_NOTE = "PLAYMODE_FANTASY_NOTE";
	public const string PLAYMODE_SOCIAL = "PLAYMODE_SOCIAL";
	public const string PLAYMODE_SOCIAL_DESC = "PLAYMODE_SOCIAL_DESC";
	public const string PLAYMODE_SOCIAL_NOTE = "PLAYMODE_SOCIAL_NOTE";
	
	
	/// <summary>
	/// Main menu item keys; all values use the MENU_ITEM_ prefix, and the menu set continues after
	/// a blank line.
	/// </summary>
	public const string MENU_ITEM_ACTIVE_GAMES = "MENU_ITEM_ACTIVE_GAMES";
	public const string MENU_ITEM_ACTIVE_PICKS = "MENU_ITEM_ACTIVE PICKS";
	public const string MENU_ITEM_BUY_CHIPS = "MENU_ITEM_BUY_CHIPS";
	public const string MENU_ITEM_FRIENDS = "MENU_ITEM_FRIENDS";
	public const string MENU_ITEM_GAME_SELECT = "MENU_ITEM_GAME_SELECT";
	public const string MENU_ITEM_HOW_TO_PLAY = "MENU_ITEM_HOW_TO_PLAY";
	
	public const string MENU_ITEM_LEADERS = "MENU_ITEM_LEADERS";
	public const string MENU_ITEM_LEAGUE_PLAY = "MENU_ITEM_LEAGUE_PLAY";
	public const string MENU_ITEM_PROFILE = "MENU_ITEM_PROFILE";
	public const string MENU_ITEM_SETTINGS = "MENU_ITEM_SETTINGS";
	public const string MENU_ITEM_SIDE_BETS_MARKET = "MENU_ITEM_SIDE_BETS_MARKET";
	public const string MENU_ITEM_HELP_AND_SUPPORT = "MENU_ITEM_HELP_AND_SUPPORT";
	public const string MENU_ITEM_GAME_RULES = "MENU_ITEM_GAME_RULES";
	/// <summary>
	/// Profile keys repeat their name as their value, so a rename must change both sides together
	/// to keep them matching.
	/// </summary>
	public const string PROFILE_FAVORITE_TEAM = "PROFILE_FAVORITE_TEAM";
	public const string PROFILE_EDIT = "PROFILE_EDIT";
	public const string PROFILE_ACCOUNT_CHIPS = "PROFILE_ACCOUNT_CHIPS";
	public const string PROFILE_CHOOSE_FROM_DEFAULT = "PROFILE_CHOOSE_FROM_DEFAULT";
	public const string PROFILE_PHOTO_LIBRARY = "PROFILE_PHOTO_LIBRARY";
	public const string PROFILE_IMPORT_FROM = "PROFILE_IMPORT_FROM";
	public const string PROFILE_TAKE_PHOTO = "PROFILE_TAKE_PHOTO";
	
	public const string PROFILE_VIEW_ALL = "PROFILE_VIEW_ALL";
	public const string PROFILE_FUNDS = "PROFILE_FUNDS";
	public const string PROFILE_CHIP_BALANCE = "PROFILE_CHIP_BALANCE";
	public const string PROFILE_RECENT_TROPHIES = "PROFILE_RECENT_TROPHIES";
	public const string PROFILE_SELECT = "PROFILE_SELECT";
	/// <summary>
	/// Transaction history title and balance labels; these are separate from the profile balance
	/// label above.
	/// </summary>
	public const string TRANSACTION_HISTORY_TITLE = "TRANSACTION_HISTORY_TITLE";
	public const string TRANSACTION_HISTORY_BALANCE = "TRANSACTION_HISTORY_BALANCE";
	
	/// <summary>
	/// Add-funds, add-chips and buy-chips each have their own thanks-popup PURCHASED key. They do
	/// not share one entry.
	/// </summary>
	public const string ADDFUNDS_THANKSMESSAGE = "ADDFUNDS_THANKS_POPUP_LABEL_PURCHASED";
	
	public const string ACTIVE_PICKS_WINDOW_TITLE = "ACTIVE_PICKS_WINDOW_TITLE";
	public const string ACTIVE_PICKS_WINDOW_TITLE_SIDEBET = "ACTIVE_PICKS_WINDOW_TITLE_SIDEBET";
	
	/// <summary>
	/// REBUY, FULLREBUY and FULL are three separate add-chips popup labels.
	/// </summary>
	public const string ADDCHIPS_CHIP_BALANCE = "ADDCHIPS_POPUP_LABEL_CHIP_BALANCE";
	public const string ADDCHIPS_REBUY = "ADDCHIPS_POPUP_LABEL_REBUY";
	public const string ADDCHIPS_FULLREBUY = "ADDCHIPS_POPUP_LABEL_FULLREBUY";
	public const string ADDCHIPS_THANKSMESSAGE = "ADDCHIPS_THANKS_POPUP_LABEL_PURCHASED";
	public const string ADDCHIPS_POPUP_LABEL_FULL = "ADDCHIPS_POPUP_LABEL_FULL";
	
	public const string BUYCHIPS_THANKSMESSAGE = "BUYCHIPS_THANKS_POPUP_LABEL_PURCHASED";
	/// <summary>
	/// These BUYCHIPS_ constant names hold values that begin with ERROR_, so the name prefix does
	/// not appear in the stored key.
	/// </summary>
	public const string BUYCHIPS_PACKAGES_NOT_AVAILABLE = "ERROR_PACKAGES_NOT_AVAILABLE";
	public const string BUYCHIPS_ERROR_PURCHASE_IS_PROGRESS = "ERROR_PURCHASE_IS_PROGRESS";
	public const string BUYCHIPS_ERROR_PURCHASE_IS_PENDING = "ERROR_PURCHASE_IS_PENDING";
	public const string BUYCHIPS_THANKS_ALERT_TITLE = "BUYCHIPS_THANKS_ALERT_TITLE";
	public const string BUYCHIPS_THANKS_ALERT_DESCRIPTION = "BUYCHIPS_THANKS_ALERT_DESCRIPTION";
	public const string BUYCHIPS_NO_GOOGLE_ACCOUNT_FOUND = "BUYCHIPS_NO_GOOGLE_ACCOUNT_FOUND";
	public const string PAYMENT_PROVIDER_NOT_SUPPORTED = "PAYMENT_PROVIDER_NOT_SUPPORTED";
	public const string ERROR_PURCHASE_REQUEST_FAIL ="ERROR_PURCHASE_REQUEST_FAIL";
	
	public const string INFO_TXN_CANCEL_BY_USER ="INFO_TXN_CANCEL_BY_USER";
	
	public const string INFO_TXT_GAME_SET_TO_SOCIAL_MODE = "INFO_TXT_GAME_SET_TO_SOCIAL_MODE";
	public const string BETSCREEN_STATUS_UPDATING_PLAY_FIELD = "BETSCREEN_STATUS_UPDATING_PLAY_FIELD";
	
	/// <summary>
	/// Transaction error names differ from their values: for example, ERROR_TRANSACTION_FAILED
	/// holds ERROR_TXN_FAIL. Match stored text by value.
	/// </summary>
	public const string ERROR_TRANSACTION_FAILED = "ERROR_TXN_FAIL";
	public const string ERROR_PAYMENT_IN_PROGRESS = "ERROR_PAYMENT_PROGRESS";
	/// <summary>
	/// The add-funds cancel message is a separate key from the general payment-cancel message.
	/// </summary>
	public const string ERROR_PAYMENT_CANCELED_CONTINUE = "ERROR_PAYMENT_CANCELE_CONTINUE";
	public const string ERROR_ADD_FUNDS_PAYMENT_CANCELED_CONTINUE = "ERROR_ADD_FUNDS_PAYMENT_CANCELED_CONTINUE";
	public const string ERROR_PRODUCT_NOT_AVAILABLE = "ERROR_PRODUCTS_NOT_AVAILABLE";
	/// <summary>
	/// The receipt update has an in-progress key and a completed key, a pair of separate entries.
	/// </summary>
	public const string INFO_TXN_RECIPT_UPDATE_INPROGRESS = "INFO_TXN_RECIPT_UPDATE";
	public const string INFO_TXN_RECIPT_UPDATE_COMPLETED = "INFO_TXN_RECIPT_UPDATE_COMPLETE";
	public const string ERROR_TXN_INVALID_PACKAGE = "ERROR_TXN_INVALID_PACKAGE";
	public const string ERROR_UNABLE_TO_PROCESS = "ERROR_UNABLE_TO_PROCESS";
	public const string ERROR_INVALID_PAYMENT = "ERROR_INVALID_PAYMENT";
	/// <summary>
	/// The platform-specific payment-not-allowed key and the general one below are distinct
	/// entries.
	/// </summary>
	public const string ERROR_APPLE_PAYMENT_NOT_ALLOWED = "ERROR_APPLE_PAYMENT_NOT_ALLOWED";
	
	public const string ERROR_PAYMENT_NOT_ALLOWED = "ERROR_PAYMENT_NOT_ALLOWED";
	
	public const string ERROR_PLAY_MODE_NOT_SUPPORTED = "ERROR_PLAY_MODE_NOT_SUPPORTED";

	/// <summary>
	/// Accepting an invitation and accepting a notification each have their own login-required
	/// message.
	/// </summary>
	public const string ERROR_LOGIN_TO_ACCEPT_INVITATION = "ERROR_LOGIN_TO_ACCEPT_INVITATION";
	public const string ERROR_LOGIN_TO_ACCEPT_NOTIFICATION = "ERROR_LOGIN_TO_ACCEPT_NOTIFICATION";
	public const string ERROR_BET_NOT_VALID = "ERROR_BET_NOT_VALID";
	public const string ERROR_ACTIVE_GAMES_NOT_AVAILABLE  = "ERROR_ACTIVE_GAMES_NOT_AVAILABLE";		
	
	/// <summary>
	/// Unlike most entries, this value is words separated by spaces rather than underscores. It
	/// must be matched exactly as written.
	/// </summary>
	public const string ERROR_LOG_PAYMENT_IN_PROGRESS = "ERROR PAYMENT IN PROGRESS";		
	public const string ERROR_DECLINE_TERMS_OF_SERVICE = "ERROR_DECLINE_TERMS_OF_SERVICE";		
	/// <summary>
	/// This value is a readable sentence with a trailing period rather than an upper-case
	/// identifier. Unlike the keys around it, it is ordinary text.
	/// </summary>
	public const string ERROR_LOG_UNABLE_TO_GET_PRODUCTS_PROVIDER = "Unable to get products from provider.";
	public const string ERROR_NETWORK_OFFLINE = "ERROR_NETWORK_OFFLINE";
	public const string ERROR_LOG_GETTING_GAMESLIST = "ERROR_LOG_GETTING_GAMESLIST";	
	public const string ERROR_LOG_SELECTING_SPORT = "ERROR_LOG_SELECTING_SPORT";
	/// <summary>
	/// Chat error and information keys. ERROR_All_USERS_Left_FORCHAT uses mixed case in both name
	/// and value; C# identifiers and default string equality are case-sensitive, so the exact
	/// casing must be kept.
	/// </summary>
	public const string ERROR_NO_USERS_FORCHAT = "ERROR_NO_USERS_FORCHAT";
	public const string ERROR_NO_ACTIVE_USERS_FORCHAT = "ERROR_NO_ACTIVE_USERS_FORCHAT";
	public const string ERROR_All_USERS_Left_FORCHAT = "ERROR_All_USERS_Left_FORCHAT";
	public const string ERROR_SFS_RELOGIN_FORCHAT = "ERROR_SFS_RELOGIN_FORCHAT";
	public const string INFORMATION_FOR_GROUP_CHAT_SELECTION = "INFORMATION_FOR_GROUP_CHAT_SELECTION";
	public const string INFORMATION_FOR_SINGLE_CHAT_SELECTION = "INFORMATION_FOR_SINGLE_CHAT_SELECTION";
	public const string INFORMATION_FOR_EMPTY_MESSAGE = "INFORMATION_FOR_EMPTY_MESSAGE";
	public const string INFORMATION_FOR_NO_SELECTION_USER  = "INFORMATION_FOR_NO_SELECTION_USER";
	public const string ERROR_CHANGE_MODE_TO_ACCEPT_INVITE = "ERROR_CHANGE_MODE_TO_ACCEPT_INVITE";
	
	/// <summary>
	/// Settings constant names end in _TITLE, but most values do not. The password entry holds
	/// PASSWORD_MANAGEMENT_TITLE instead of a SETTINGS_ value.
	/// </summary>
	public const string SETTINGS_MAIN_TITLE="SETTINGS_TITLE";
	public const string SETTINGS_LANGUAGE_TITLE="SETTINGS_LANGUAGE";
	public const string SETTINGS_PLAYMODE_TITLE="SETTINGS_PLAYMODE";
	public const string SETTINGS_FEEDBACK_TITLE="SETTINGS_FEEDBACK";
	public const string SETTINGS_ABOUT_TITLE="SETTINGS_ABOUT";
	public const string SETTINGS_PASSWORD_TITLE="PASSWORD_MANAGEMENT_TITLE";
	public const string QUIT_THE_GARSAVIK = "QUIT_THE_GARSAVIK_RINGIT";
	public const string LOGOUT_THE_APP = "LOGOUT_THE_APP";
	
	public const string ERROR_CANNOT_CREATE_PUBLIC_GAME = "ERROR_CANNOT_CREATE_PUBLIC_GAME";
	/// <summary>
	/// The two store review keys are separate entries; only one carries a trailing suffix segment
	/// in its value.
	/// </summary>
	public const string REVIEW_FOR_ITUNES = "REVIEW_FOR_ITUNES_RINGITGOLD";
	public const string REVIEW_FOR_PLAYSTORE = "REVIEW_FOR_PLAYSTORE";
		
	public const string RINGIT_FB_SHARE_MSG = "RINGIT_FB_SHARE_MSG";
	public const string DO_YOU_WANT_TOSHARE_ONFB = "DO_YOU_WANT_TOSHARE_ONFB";
	public const string FB_SHARE_TITLE = "FB_SHARE_TITLE";
	/// <summary>
	/// Two play-mode keys, one for drive picks only and one for play by play.
	/// </summary>
	public const string PLAY_MODE_DRIVE_PICKS_ONLY = "PLAY_MODE_DRIVE_PICKS_ONLY";
	public const string PLAY_MODE_PLAY_BY_PLAY = "PLAY_MODE_PLAY_BY_PLAY";
	
	/// <summary>
	/// Entering a value and entering a valid value are separate prompts.
	/// </summary>
	public const string PIN_ZIP_ENTER_VALUE = "PIN_ZIP_ENTER_VALUE";
	public const string PIN_ZIP_ENTER_VALID_VALUE  = "PIN_ZIP_ENTER_VALID_VALUE";
	public const string TEAM_HEADER_LABEL_WEEK  = "TEAM_HEADER_LABEL_WEEK";
	public const string APP_NAME_RINGIT = "APP_NAME_RINGIT";
	public const string APP_NAME_RINGIT_GOLD = "APP_NAME_RINGIT_GOLD";
	public const string LOCKED_TROPHY = "LOCKED_TROPHY";
	/// <summary>
	/// The reconnecting warning has a title key and a message key.
	/// </summary>
	public const string WARNING_RECONNECTING = "WARNING_RECONNECTING";
	public const string WARNING_RECONNECTING_MSG = "WARNING_RECONNECTING_MSG";
	public const string TITLE_LOADING = "TITLE_LOADING";
	
	/// <summary>
	/// The searching popup has a title key and a description key.
	/// </summary>
	public const string GAMESELECT_SEARCHING_POPUP_TITLE = "GAMESELECT_SEARCHING_POPUP_TITLE";
	public const string GAMESELECT_SEARCHING_POPUP_LABEL_DESCRIPTION = "GAMESELECT_SEARCHING_POPUP_LABEL_DESCRIPTION";

	public const string COMMON_LABEL_LOWERCASE_VS = "COMMON_LABEL_LOWERCASE_VS";
	public const string BUTTON_LABEL_CLOSE = "COMMON_BUTTON_CLOSE";

	/// <summary>
	/// Switch-mode title and fantasy description keys.
	/// </summary>
	public const string SWITCHMODE_TITLE = "SWITCHMODE_TITLE";
	public const string SWITCHMODE_FANTASY_DESC = "SWITCHMODE_FANTASY_DESC";
	
	public const string WITHDRAW_MINIMUM_AMOUNT = "WITHDRAW_MINIMUM_AMOUNT";
	public const string GETFANTASY_APPSTORE = "GETFANTASY_APPSTORE";
	
	/// <summary>
	/// These address and name field constants hold COMMON_BUTTON_ values, so the stored entries sit
	/// with the button keys.
	/// </summary>
	public const string FIRST_NAME = "COMMON_BUTTON_FIRST_NAME";
	public const string LAST_NAME = "COMMON_BUTTON_LAST_NAME";
	public const string ADDRESS_LINE_ONE = "COMMON_BUTTON_ADDRESS_ONE";
	public const string ADDRESS_LINE_TWO = "COMMON_BUTTON_ADDRESS_TWO";
	/// <summary>
	/// WITHDRAW_CITY and WITHDRAW_POSTAL hold WITHDRAW_FUNDS_ values. These are distinct from the
	/// WITHDRAW_FUNDS_VALIDATE_ keys for the same fields.
	/// </summary>
	public const string WITHDRAW_CITY = "WITHDRAW_FUNDS_CITY";
	public const string WITHDRAW_POSTAL = "WITHDRAW_FUNDS_POSTAL";
	public const string NFL_GAME_SWITCH_TOLOBBY_TITLE = "NFL_GAME_SWITCH_TOLOBBY_TITLE";
	public const string ERROR_NOT_IN_LEGAL_JURISDICTION = "ERROR_NOT_IN_LEGAL_JURISDICTION";
	/// <summary>
	/// The last two keys share one prefix and differ only in their final segment, GUEST versus
	/// IPROUSER. Each names its own entry.
	/// </summary>
	public const string ZENDESK_AUTHENTICATION_IDENTIFY_GUEST = "ZENDESK_AUTHENTICATION_IDENTIFY_GUEST";
	public const string ZENDESK_AUTHENTICATION_IDENTIFY_IPROUSER = "ZENDESK_AUTHENTICATION_IDENTIFY_IPROUSER";
}
