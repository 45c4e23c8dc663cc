/// Tag Class
/**
 * Encapsulates tags used in the UI
 * and accessed in C# classes
 */ 
public class Tag {
	// TRANSACTION HISTORY DATA KEYS - Server data
	public const string TRANSACTION_REFERENCE_ID = "TxnRefId";
	/// <summary>
	/// Like every member of Tag, these are const, so their text is copied into each use at compile
	/// time; an assembly built separately keeps the old text until it is rebuilt. The six
	/// transaction keys share the Txn prefix and differ only in the suffix.
	/// </summary>
	public const string TRANSACTION_DATE = "TxnDate";
	public const string TRANSACTION_TYPE = "TxnType";
	public const string TRANSACTION_AMOUNT = "TxnAmount";
	public const string TRANSACTION_TIME = "TxnTime";
	public const string TRANSACTION_TRANSFERED_ACCOUNT = "TxnTransAccount";
	//UI TAGS
	//GAME SCENE    
	//SIDE BET ODD ITEM
	public const string GAMESCENE_SIDE_BET_ODD_ITEM_NO_CIRCLE_SPRITE	= "SBOddItemNoCircleSprt";
	public const string GAMESCENE_SCORE_BOARD_GRID						= "ScoreBoardGrid";
	public const string GAMESCENE_PLAY_IN_PROGRESS						= "PlayInProgress";
	public const string GAMESCENE_NO_MORE_PICKS_ANIMATION				= "NoMorePicksAnimation";
	/// <summary>
	/// The value uses the short CP form rather than echoing the constant name. The header avatar
	/// tags further down use the same CP form.
	/// </summary>
	public const string GAMESCENE_HEADER_USER_SCORE_TEXT                = "HeaderCPScoreTxt";
	public const string GAME_HEADER_TOOLTIP								= "GameHeaderTooltip";
	public const string GAME_NOTIFICATION_POPUP							= "GameNotificationPopup";
	public const string GAME_PROMOTION_POPUP							= "PromotionPopup";
	public const string GETPICKS_STATUS_POPUP                           = "GetPicksProgressStatus";
	//Leaders
	public const string LEADERS_GRID                                    = "LBGrid";
	/// <summary>
	/// The seven leader-row tags share the Plyr prefix. PLAYER_NAME here (PlyrName) is a different
	/// value from PLAYER_NAME_TXT further down (PlayerNameTxt).
	/// </summary>
	public const string PLAYER_AVATAR                                   = "PlyrAvatar";
	public const string PLAYER_RANK                                     = "PlyrRank";
	public const string PLAYER_NAME                                     = "PlyrName";
	public const string PLAYER_LEVEL                                    = "PlyrLevel";
	public const string PLAYER_SCORE                                    = "PlyrScore";
	public const string PLAYER_ACCURACY                                 = "PlyrAccuracy";
	public const string PLAYER_RECORD                                   = "PlyrRecord";
	/// <summary>
	/// Three fixed item names, Item0 to Item2, cover indices 0 through 2 only; a fourth item would
	/// need a new tag.
	/// </summary>
	public const string LIST_ITEM0										= "Item0";
	public const string LIST_ITEM1										= "Item1";
	public const string LIST_ITEM2										= "Item2";
	public const string BUTTON_FUND_LIST								= "FundBtn";
	public const string BUTTON_EMAIL									= "EmailBtn";
	public const string BUTTON_SMS										= "SMSBtn";
	public const string LABEL_CHIPS                                     = "ChipsLbl";
	public const string SCORE_HIGHLIGHT                                 = "HighlightScoreSprite";
	/// <summary>
	/// Same value as SB_MINUS_PICK_AMT_BTN below, and ADD_PICK_VALUE_BUTTON likewise matches
	/// SB_ADD_PICK_AMT_BTN, so each pair refers to one object. Editing one value on its own splits
	/// the pair.
	/// </summary>
	public const string MIN_PICK_VALUE_BUTTON                           = "SBMinusPickAmtBtn";
	public const string ADD_PICK_VALUE_BUTTON                           = "SBAddPickAmtBtn";
	public const string PROP_PICK_DESC                                  = "PropPickDesc";
	public const string PROP_PICK_VAL                                   = "PropPickVal";
	// Register Error Fields
	public const string FIELD_ERR_USER_NAME								= "FieldErrUserName";
	/// <summary>
	/// The value ends in UserEmail even though the constant is FIELD_ERR_EMAIL.
	/// </summary>
	public const string FIELD_ERR_EMAIL									= "FieldErrUserEmail";
	public const string FIELD_ERR_USER_PWD								= "FieldErrUserPwd";
	public const string FIELD_ERR_CONFIRM_PWD							= "FieldErrConfirmPwd";
	//Popup TXT
	public const string POPUP_TITLE										= "PopupTitle";
	public const string POPUP_BODY										= "PopupBody";
    /// <summary>
    /// Same text as Constants.TAG_BTN_CLOSE, and UICONTROLS below equals Constants.TAG_UICONTROL,
    /// so the two classes name the same objects. A change must be made in both places to keep them
    /// aligned.
    /// </summary>
    public const string CLOSE_BUTTON                                    = "CloseBtn";

	//FLAT UI ELEMENT CONSTANTS
	public const string UICONTROLS										= "UIControls";
	/// <summary>
	/// These two tags use their own constant names as values, unlike most tags in this class.
	/// </summary>
	public const string NFLScoreBoardGo									= "NFLScoreBoardGo";
	public const string PropPicksRingGo									= "PropPicksRingGo";
	public const string NFL_GAME_SCREEN_COMMON_ELEMENTS					= "NFLGameCommonElements";
	public const string LABEL_GAME_TYPE									= "GameTypeTxt";
	public const string LABEL_GAME_TYPE_DESCRIPTION						= "GameTypeDescTxt";
	public const string LABEL_USER_GAME_DETAIL							= "UserGameDet";
	public const string LABEL_USER_GAME_NAME							= "UserGameName";
	public const string LABEL_USER_GAME_SEATS							= "UserGameSC";
	public const string LABEL_USER_GAME_ENTRY_FEE						= "UserGameEF";
	/// <summary>
	/// Payout value and payout caption are separate tags: UserGamePP for the value and
	/// UserGamePPLblTxt for its label.
	/// </summary>
	public const string LABEL_USER_GAME_PAYOUT_VALUE					= "UserGamePP";
	public const string LABEL_USER_GAME_PAYOUT							= "UserGamePPLblTxt";
	public const string BUTTON_GAME_PAYOUT								= "GamePayout";
	public const string LABEL_HOME_TEAM									= "HomeTeam";
	public const string LABEL_AWAY_TEAM									= "AwayTeam";
	/// <summary>
	/// Team tags come in two pairs: HomeTeam/AwayTeam, and the separate HomeTeamName/AwayTeamName.
	/// </summary>
	public const string LABEL_HOME_TEAM_NAME							= "HomeTeamName";
	public const string LABEL_AWAY_TEAM_NAME							= "AwayTeamName";
	public const string LABEL_GAME_BEGIN_TIME							= "GameBeginTime";
	public const string LABEL_BUTTON_VALUE								= "ButtonText";
	public const string GRID_FEATURED_GAME_LIST							= "FeaturedGL";
	/// <summary>
	/// The two header avatar values differ only in CP versus OP.
	/// </summary>
	public const string GAME_PLAYER_AVATAR_IMAGE						= "HeaderCPProfilePic";
	public const string GAME_OTHERPLAYER_AVATAR_IMAGE					= "HeaderOPProfilePic";
	public const string GAME_RESULT_PAYOUT_LIST							= "GRPayoutList";
	public const string GAME_RESULT_SCORE_LIST							= "GRScoreList";
	public const string OTHER_GAME_NOTIFICATION_POPUP					= "OtherGameNotifPopup";
	public const string PANEL_DISABLED_WINDOW							= "DisableWindow";
	public const string POPUP_SIDEBET_HISTORY                           = "SBHistoryPopup";
	public const string SUBBET_PLAYERS_GRID                             = "SBPlayersDetGrid";
	public const string TEAM_JERSEY_SPRITE                              = "TeamJerseySprt";
	public const string SUBBET_PLAYER_PROFILE_SPRITE                    = "SBPlayerProfileSprt";
	public const string SUBBET_PLAYER_ROLE_TXT                          = "SBPlayerRoleTxt";
	public const string PLAYER_NUMBER_TXT                               = "PlayerNumberTxt";
	public const string PLAYER_NAME_TXT                                 = "PlayerNameTxt";
	/// <summary>
	/// Side-bet tags use the SB prefix in both names and values. SB_ADD_PICK_AMT_BTN and
	/// SB_MINUS_PICK_AMT_BTN repeat the values of ADD_PICK_VALUE_BUTTON and MIN_PICK_VALUE_BUTTON
	/// above.
	/// </summary>
	public const string SB_ODDITEMS_TEAM_OR_PLAYER_GRID					= "SBOddItems";
	public const string SB_ODDITEMS_PROPPICKS_GRID						= "SBOddItemsPropPicksGrid";
	public const string SB_ODDITEM_SPRITE								= "SBOddItemSprt";
	public const string SB_ODDITEM_TXT									= "SBOddItemTxt";
	public const string SB_ODDITEM_VAL_TXT                              = "SBOddItemVal";
	public const string SB_PICK_TYPE_TXT								= "SBPickTypeTxt";
	public const string SB_PICK_TYPE_EXT_TXT							= "SBPickTypeExtTxt";
	public const string SB_ODDITEM_DESC									= "SBPPOddItemDesc";
	public const string SB_PICKAMT_VAL									= "SBPickAmtVal";
	public const string SB_POTENTIAL_SCORE                              = "SBPotentialScoreVal";
	public const string SB_ADD_PICK_AMT_BTN								= "SBAddPickAmtBtn";
	public const string SB_MINUS_PICK_AMT_BTN							= "SBMinusPickAmtBtn";
	/// <summary>
	/// Buttons and labels come in numbered pairs, 1 and 2, with BTN or LBL in the value telling
	/// them apart.
	/// </summary>
	public const string SB_BTN_IV1                                      = "SBBTNIV1";
	public const string SB_BTN_IV2                                      = "SBBTNIV2";
	public const string SB_LBL_IV1                                      = "SBLBLIV1";
	public const string SB_LBL_IV2                                      = "SBLBLIV2";
    public const string SB_TOTAL_PICK_AMOUNT_TXT                        = "SBTotalBetAmtVal";
    /// <summary>
    /// The value, ClearOrCancelTxt, has no SB prefix, unlike the constants around it.
    /// </summary>
    public const string SB_REGULAR_KICK_PUNT_POPUP_BUTTON_TXT = "ClearOrCancelTxt";
	public const string SB_SUBMIT_BTN                                   = "SBSubmitBetBtn";
    public const string SB_CANCEL_BTN                                   = "SBCancelBetBtn";
    
	//Get Picks
	public const string InfinitePicksSprt                               = "InfinitePicksSprt";
	/// <summary>
	/// The value Pagination_sprite uses an underscore and a lowercase word, unlike its neighbour
	/// InfinitePicksSprt.
	/// </summary>
	public const string PaginationSprt                                  = "Pagination_sprite";
	
	//Active Picks
	public const string ACTIVE_PICKS_GO                                 = "ActivePicksGo";
	public const string ACTIVE_PICKS_PROP_PICKS_SIDEBET_ITEM			= "ActivePicksSideBetItem";
	public const string ACTIVE_PICKS_PROP_PICKS_ITEM					= "ActivePropPicksListItem";


	//Side Bet Market
	public const string SIDEBET_MARKET_ITEM								= "SideBetMarket_BettingItem";
	public const string SIDEBET_MARKET_GRID								= "SideBetsPicksGrid";
	/// <summary>
	/// SideBetsGrid and SideBetsPicksGrid are distinct values that differ by one word.
	/// </summary>
	public const string ACTIVE_SIDEBET_GRID								= "SideBetsGrid";
	public const string SIDEBET_EXPIRED_TIME_COUNTER					= "SideBetExpiredTimeCounter";

	//Popup Picks
	public const string POPUP_PICKS_POPUP								= "PopupPicksPopup";
	/// <summary>
	/// All popup-picks tags share the PopupPicks prefix, with the popup, grid, title, brief and
	/// close button as separate objects.
	/// </summary>
	public const string POPUP_PICKS_GRID								= "PopupPicksGrid";
	public const string POPUP_PICKS_TITLE								= "PopupPicksTitle";
	public const string POPUP_PICKS_BRIEF								= "PopupPicksBrief";
	public const string POPUP_PICKS_CLOSE_BTN							= "PopupPicksCloseBtn";
	//Temporary Tags
	public const string KICK_OR_PUNT_RETURN_PICKS_POPUP					= "KickOrPuntReturnPicksPopup";
	/// <summary>
	/// The kick-or-punt return tags share the KickOrPuntReturn prefix; the popup and its background
	/// are separate tags.
	/// </summary>
	public const string KICK_OR_PUNT_RETURN_PICKS_POPUP_BG              = "KickOrPuntReturnPicksPopupBG";
	public const string KICK_OR_PUNT_RETURN_GRID                        = "KickOrPuntReturnPicksGrid";
	public const string KICK_OR_PUNT_RETURN_TRACK_GRID                  = "KickOrPuntReturnTrackGrid";
	public const string KICK_OR_PUNT_RETURN_POT_SCORE                   = "KickOrPuntReturnTrackingPotScore";
	public const string KICK_OR_PUNT_RETURN_TRACK_FOOT                  = "KickOrPuntReturnTrackingFooter";	
	public const string KICK_OR_PUNT_RETURN_SPRT                        = "KickOrPuntReturnSprt";
	public const string KICK_OR_PUNT_RETURN_PICK_SCORE                  = "KickOrPuntReturnPickScoreTxt";

	//Popup
	public const string ADD_CHIPS_POPUP                                 = "AddChipsPopUp";
	public const string PROGRESS_STATUS_POPUP                           = "ProgressStatus";
	// Drive Pick Popup
	public const string DRIVE_PICKS_CLOSE_POPUP                         = "DrivePicksClosePopup";
	/// <summary>
	/// The picks counter and its status text are separate tags.
	/// </summary>
	public const string PICKS_COUNTER                                   = "RegularPicksCounter";
	public const string PICKS_COUNTER_STATUS_TXT                        = "PickCounterStatusTxt";

	//PAT
	public const string PAT_POPUP                                       = "PATPopup";

	//Game Recap or History Item
	public const string GAME_RECAP_EXPAND_VIEW_POPUP                    = "PlayRecapOrHistoryExpandView";
	public const string PLAY_RECAP_HISTORY_BTN							= "PlayRecapOrHistoryBtn";
	public const string PLAY_RECAP_HISTORY_BTN_TXT						= "PlayRecapOrHistoryBtnTxt";
	/// <summary>
	/// Page navigation tags cover previous, next, list, title and page number, each with its own
	/// value.
	/// </summary>
	public const string PREV_PAGE_BTN									= "PrevPageBtn";
	public const string NEXT_PAGE_BTN									= "NextPageBtn";
	public const string PAGE_LIST_BTN									= "PageListBtn";
	public const string PAGE_TITLE_TXT									= "PageTitleTxt";
	public const string PAGE_NO_TXT										= "PageNoTxt";
	//Play and Recap
	public const string PLAY_RECAP_HISTORY_EXPANDED_VIEW			    = "PlayRecapOrHistoryExpandView";

	//Button
	public const string MAKE_PICKS_BTN                                  = "MakePicksBtn";
}
