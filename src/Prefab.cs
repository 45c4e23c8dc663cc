/*
 * Collects prefab name strings as constants, grouped by screen or feature, so callers can refer to
 * each string from one place. As const fields, their values are compiled into every caller that
 * uses them. Only the string values matter to callers, and several values are spelled differently
 * from their constant names.
 */
using UnityEngine;

public class Prefab {
    /// <summary>
    /// The value's wording differs from the constant's name. Callers receive the string exactly as
    /// written here, not the name.
    /// </summary>
    public const string ACCOUNT_RECOVERED_POPUP = "RecoveriProAccountConfirmation_PopUp";
    public const string APP_MAINTENANCE = "MaintanencePopUp";

    public const string STATUS_DIALOG = "StatusDialog";

    public const string GAME_SEARCH_POPUP = "GameSelect_SearchingPopup";
    public const string FAN_GAME_JOIN_HINT_POPUP = "FantasyMode_JoinBothGames_PopUp";

    public const string PROP_PICKS_LIST_ITEM = "PropPicks_Item";

    public const string NO_MORE_PICKS_ANIMATION = "NoMorePicksAnimation";
    public const string PLAY_IN_PROGRESS = "PlayInProgress";
    public const string HEADER_NOTIFICATION_TOOLTIP = "HeaderNotificationTooltip";

    public const string TEAM_HELMET = "TeamHelmet_TeamName";
    /// <summary>
    /// PLAYER_HELMET and SUBBET_PLAYER_ITEM hold different strings despite their similar names, so
    /// check the value before reusing either one.
    /// </summary>
    public const string PLAYER_HELMET = "SubBetScreenPlayerItems";
    /// <summary>
    /// These three odd-item strings share a prefix and differ only by their suffix, so choosing the
    /// wrong constant still compiles.
    /// </summary>
    public const string SUBBET_ODDITEM = "SBOddItem_Regular_Drive_Kick_Punt";
    public const string SUBBET_ODDITEM_QP = "SBOddItem_QuickPicks";
    public const string SUBBET_ODDITEM_PROP_PICKS = "SBOddItem_PropPicks";
    public const string SUBBET_PLAYER_ITEM    = "SubbetScreen_PlayerItem";

    public const string GAME_START_COUNTER = "GameStartCounter";
    public const string GAME_RESULT_POPUP = "GameResultsPopUp";
    public const string GAME_RESULT_PAYOUT_ITEM = "GameResultsPayouts_Item";
    public const string GAME_RESULT_SCORE_ITEM  = "GameResultsScores_Item";

    public const string USER_GAME_SCORE_TRACK_POPUP = "BetScreenHeader_ScoreTrackPopUp";
    public const string PLAYER_SCORE_TRACK_ITEM  = "PlayerScoreTrack_Item";

    /// <summary>
    /// Unlike its neighbours, this value names an atlas rather than a popup, item or animation.
    /// </summary>
    public const string TEAM_HELMET_ATLAS = "TeamHelmetsAtlas";

    public const string WINNER_ANIMATION = "WinnerAnimation";
    public const string TEAM_AND_PLAYER_PICKS_LOST_ANIMATION = "TeamPicksAndPlayerPicks_LostAnimation";
    public const string LOST_ANIMATION = "BetLostAnimation";
    public const string BET_ANIMATION = "BetAnimation";
    public const string BET_NO_ANIMATION = "BetCoin_NoAnimation";

    /// <summary>
    /// The in-game invite value is not a suffix variant of the other invite value; the two are
    /// unrelated strings.
    /// </summary>
    public const string INVITE_FRIENDS_POPUP = "InviteFriendsPopup";
    public const string INGAME_INVITE_FRIENDS_POPUP  = "Ingame_InviteFriends_PopUp";
    public const string ADD_CHIPS_POPUP = "AddChipsPopUp";
    public const string ADD_CHIPS_PACKAGE = "AddChipPackage";
    public const string OTHER_GAME_POPUP = "FantasyMode_DrivePicks_OtherGame_Notification_PopUp";

    public const string POPUP_PICKS = "Popup_Picks";
    public const string POPUP_PICKS_PLAYER_PICKS_ITEM = "PopupPicks_PlayerPicksItem";
    public const string POPUP_PICKS_PROP_PICKS_ITEM = "PopupPicks_PropPicksItem";

    public const string KICK_OR_PUNT_RETURN_PICKS = "KickOrPuntReturnPicks_Popup";
    public const string KICK_OR_PUNT_RETURN_ACTIVE_PICKS = "KickOrPuntReturnTrack_ActiveBetItem";

    public const string DRIVE_PICKS_HEADER = "DrivePicksHeader";
    public const string DRIVE_PICKS_CLOSE_POPUP = "DrivePicks_Close_PopUp";

    public const string GAME_TYPE_POPUP = "SelectPlayMode_PopUp";
    public const string PAT_POPUP = "PAT_PopUp";

    public const string PLAY_RECAP_SUMMARY_BOARD = "TeamPicks_PlayRecapScoreboard";
    public const string PLAY_RECAP_HISTORY_EXPANDED  = "PlayRecapOrHistory_ExpandedView";
    public const string PLAY_RECAP_HISTORY_ITEM  = "PlayRecapOrHistory_Item";
    /// <summary>
    /// The chat constants drop the underscores used by the other names but are ordinary string
    /// constants like the rest.
    /// </summary>
    public const string CHATMAINPARENT="Chat_Window";
    public const string NEWCHATITEM="NewChat_Item";
    public const string MAINCHATSCROLLVIEW="MainChat_Window";
    public const string USERCHATBUBBLE="User_ChatBubble_Item";
    public const string GUESTCHATBUBBLE="Guest_ChatBubble_Item";
    public const string ACTIVECHATITEM="ActiveChat_Item";

    public const string TRANSACTION_HISTORY_ITEM = "TransactionHistoryItems";

    public const string REGION_CHANGE_POPUP = "RegionChange_PopUp";

    public const string AVAILABLE_SIDEBET_ITEM = "AvailableSideBets_Item";
    public const string SIDEBET_CONFIRM_POPUP = "SideBetConfirmation_PopUp";

    /// <summary>
    /// The value's spelling differs from the constant name, and callers get the value as spelled.
    /// </summary>
    public const string BUYCHIPS_CONFIRMATION_POPUP = "BuyChipsConfimation_PopUp";

    public const string VERIFY_AGE_POPUP = "VerifyAge_PopUp";

    public const string DEPOSIT_SUCCESS_POPUP = "DepositSucessful_PopUp";

    /// <summary>
    /// The constant name runs two words together that the value keeps separate; again, only the
    /// value reaches callers.
    /// </summary>
    public const string PROJECTEDPAYOUT_ITEM  = "ProjectedPayoutsItem";
}
