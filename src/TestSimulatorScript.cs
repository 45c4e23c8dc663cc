/*
 * Stands in for the game's HTTP and SmartFoxServer traffic by answering requests from canned text
 * files under localtestscripts/ and by replaying scripted game events on a timer. Most request
 * methods read a file through JalvabexUtils.ReadFile, wrap the text in an HTTPResponse with
 * success status and code 200, and pass it to the caller's callback, or pass null when the read
 * returns null. The pick, odds and event paths share pref, chipBal, userGameId and ballPossession,
 * and SetPrefAndBalance writes these into each response so the client sees matching values across
 * calls. Events go to sfsListenerCB, which AddTestSFSEventListener sets. The first GetPicks call
 * starts the StartGameEvents coroutine, which keeps sending events until the active scene is no
 * longer Jalvabex_NFLGame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GarsaVik.GamePlay;
using SimpleJSON;
using System;
using GarsaVik.GameData;
using GarsaVik.HTTPService;
using SFSAbstract;
using Sfs2X.Entities.Data;
using GarsaVik.Notifications;


/// <summary>
/// A MonoBehaviour so it can run StartGameEvents with StartCoroutine. Callers get it through the
/// static Instance property, which creates it on its own GameObject and keeps that object across
/// scene loads, so the fields below keep their state between scenes.
/// </summary>
public class TestSimulatorScript : MonoBehaviour
{
    //Response file names
    private sealed class Response
    {
        /// <summary>
        /// GET_ODDS is only a prefix. GetOdds appends "tkr", "tpr", "tpa", "team", "players" or
        /// "prop" to it, so "oddsres_team" is the shared team template.
        /// </summary>
        public const string GET_ODDS = "oddsres_";
        public const string ADD_PICKS = "submitbetres";
        public const string SIDEBET_PICKS = "sidebetpicksres";
        public const string AVAILABLE_SIDEBET = "sidebetbets";
        public const string ACTIVE_PICKS = "activepicksres";
        public const string POPUP_PICKS = "popup_picks";
        public const string PLAYER_PICKS = "teamslist";
        public const string GAME_HISTORY_USER_GAMES_SOCIAL = "gamehistory_usergames_social";
        public const string GAME_HISTORY_SIDEBET_FEATURED_GAMES_SOCIAL = "gamehistory_sidebet_featuredgames_social";
        public const string GAME_HISTORY_USER_GAMES_FANTASY = "gamehistory_usergames_fantasy";
        public const string GAME_HISTORY_SIDEBET_FEATURED_GAMES_FANTASY = "gamehistory_sidebet_featuredgames_fantasy";
        public const string GAME_HISTORY_RESOLVED_SIDEBET_SOCIAL = "gamehistory_resolved_sidebets";
        public const string GAME_HISTORY_GAME_RESULT = "gamehistory_usergame_result_social";
        public const string GAME_HISTORY_GAME_RESULT_FANTASY = "gamehistory_usergame_result_fantasy";
        public const string GAME_HISTORY_RESOLVED_PROP_PICKS = "gamehistory_resolved_proppicks";
        public const string ACTIVE_GAMES = "active_games";
    }

    /// <summary>
    /// Prefix for every canned file name. Every file name used in this class is relative to this
    /// folder.
    /// </summary>
    private const string PATH = "localtestscripts/";

    //Response tags
    string quickPicks = "quickpicks";
    /// <summary>
    /// The private tags are file names chosen by GetPicks from the request's pc code. Each one is
    /// read as PATH plus the tag.
    /// </summary>
    string shortQuickPicks = "shortquickpicks";
    string teamPicks = "teampicks";
    /// <summary>
    /// This is the only tag that changes at run time. StartGameEvents sets it to
    /// "playerpicks_positions_change" when possession moves to "A" and back to "playerpicks" when
    /// it returns to "H", so GetPicks with pc "P" reads a different file on each side.
    /// </summary>
    string playerPicks = "playerpicks";
    string playerPicks_offense = "playerpicks_offense";
    string playerPicks_defense = "playerpicks_defense";
    string propPicks = "proppicks";
    string oddsRes = "oddsres_";
    string betRes = "submitbetres";
    /// <summary>
    /// The public tags can be set from outside the class, for example in the Unity inspector, to
    /// point a command at a different file without changing code.
    /// </summary>
    public string sbRes = "sidebetpicksres";
    public string availableSideBetd = "sidebetbets";
    public string apRes = "activepicksres";
    public string ppRes = "popup_picks";
    public string teamListRes = "teamslist";
    public string pPicksRes = "pending_picks";
    public string availableGamesRes = "availableGamesRes";
    public string gameListRes = "SFSGameData";
    public string payourScheduleRes = "PayoutRes";
    public string addPicks_fail = "addpicks_fail";
    public string FantasyGameselectRes = "FantasyGameSelect";
    public string FantasyGameCreateRes = "FantasyGameCreate";
    public string FantasyGameSearchRes = "FantasyGameSearch";

    /// <summary>
    /// File names of scripted game events. StartGameEvents plays only the names listed in
    /// gameEvents, and a few of these names choose a special branch there: ODRE, REAL, KICK_RETURN,
    /// PUNT_RETURN, JOIN_SOC and JOIN_FAN.
    /// </summary>
    private sealed class GameEvents
    {
        public const string KR_PICKS = "gameevent_krp";
        public const string KICK_RETURN = "gameevent_kr";
        public const string PUNT_RETURN = "gameevent_pr";
        public const string PR_PICKS = "gameevent_prp";
        public const string TWO_MIN_WARN = "gameevent_twomin";
        public const string TIME_OUT = "gameevent_tout";
        public const string RUSH = "gameevent";
        public const string PICK_RESULT = "pickresultres";
        public const string RESULT_SOCIAL = "gameevent_result_social";
        public const string RESULT_FANTASY = "gameevent_result_fantasy";
        public const string FREEZE = "gameevent_frz";
        public const string REFUND = "gameevent_refund";
        public const string GAME_INFO = "gameevent_gameinfo";
        public const string POPUP_PICKS = "gameevent_popup_picks";
        /// <summary>
        /// For this event, StartGameEvents replaces the "odre" and "chipsbal" placeholders in the
        /// text instead of running SetPrefAndBalance.
        /// </summary>
        public const string ODRE = "ondeck_resolution";
        public const string PERIOD_END = "gameevent_pe";
        public const string STOP = "gameevent_stop";
        /// <summary>
        /// This file holds a JSON array of events rather than one object. Each element can carry an
        /// "ed" delay in milliseconds and its own pref, userGameId and chipsbal values.
        /// </summary>
        public const string REAL = "gameplay_events";
        public const string ONDECK = "gameevent_ondeck";
        public const string GSTR = "gameevent_gstr";
        public const string PPUN = "gameevent_ppun";
        public const string PAT = "gameevent_pat";
        public const string PATRES = "gameevent_patr";
        public const string OND = "gameevent_ond";
        public const string CND = "gameevent_cnd";
        public const string CPD = "gameevent_cpd";
        /// <summary>
        /// AddTestSFSEventListener reads this file in social mode. If it is listed in gameEvents,
        /// StartGameEvents sends it with cmd "GameJoin".
        /// </summary>
        public const string JOIN_SOC
             = "gamejoin_res";
        public const string JOIN_FAN
            = "fangamejoin_res";
        public const string OTHER_GAME_DRIVE_OPEN = "gameevent_ogd";
        public const string OTHER_GAME_OVER = "gameevent_ogo";
        public const string OTHER_GAME_SCORE = "gameevent_ogs";
    }

    private const string gameEvent = "gameevent1";
    /// <summary>
    /// Playback order for StartGameEvents, which cycles through it. With these two entries the
    /// sequence is RUSH, PICK_RESULT, RUSH, and so on, with timer seconds between sends.
    /// </summary>
    string[] gameEvents = new string[] { GameEvents.RUSH, GameEvents.PICK_RESULT };
    /// <summary>
    /// Either "H" or "A". It flips on every kick or punt return event, and SetPrefAndBalance writes
    /// it into event.pos of any response that has an "event" object.
    /// </summary>
    string ballPossession = "H";

    #region TEST_COMMANDS

    //sidebet market list test command
    public void SideBetMarketList(GarsaVik.HTTPService.HTTPResponseDelegate responseCB)
    {
        // The file text is passed through unchanged, with no pref or balance stamped in. Only null
        // counts as a failure here, so an empty file still comes back as a success with empty
        // data.
        string responseFile = string.Empty;
        responseFile = PATH + sbRes;
        string jsonAsTextArray = JalvabexUtils.ReadFile(responseFile);
        if (jsonAsTextArray != null)
        {
            HTTPResponse hResp = new HTTPResponse();
            hResp.isSuccess = true;
            hResp.httpStatusCode = 200;
            hResp.responseStatus = ResponseStatus.Success;
            hResp.responseData = jsonAsTextArray;
            responseCB(hResp);
        }
        else
        {
            responseCB(null);
        }
    }

    //available sidebet market list test command
    public void AvailableSideBets(GarsaVik.HTTPService.HTTPResponseDelegate responseCB)
    {
        // Same pattern as SideBetMarketList, but reads the file named by availableSideBetd.
        string responseFile = string.Empty;
        responseFile = PATH + availableSideBetd;
        string jsonAsTextArray = JalvabexUtils.ReadFile(responseFile);
        if (jsonAsTextArray != null)
        {
            HTTPResponse hResp = new HTTPResponse();
            hResp.isSuccess = true;
            hResp.httpStatusCode = 200;
            hResp.responseStatus = ResponseStatus.Success;
            hResp.responseData = jsonAsTextArray;
            responseCB(hResp);
        }
        else
        {
            responseCB(null);
        }
    }

    //game info test command
    public void GetGameInfo(GarsaVik.HTTPService.HTTPResponseDelegate responseCB)
    {
        string responseFile = string.Empty;
        // This literal is the same path as PATH plus GameEvents.GAME_INFO, so this request and
        // that event read the same file.
        responseFile = "localtestscripts/gameevent_gameinfo";
        string jsonAsTextArray = JalvabexUtils.ReadFile(responseFile);
        if (jsonAsTextArray != null)
        {
            HTTPResponse hResp = new HTTPResponse();
            hResp.isSuccess = true;
            hResp.httpStatusCode = 200;
            hResp.responseData = jsonAsTextArray;
            hResp.responseStatus = ResponseStatus.Success;
            responseCB(hResp);
        }
        else
        {
            responseCB(null);
        }
    }

    //team players list test command
    public void GetTeams(GarsaVik.HTTPService.HTTPResponseDelegate responseCB)
    {
        string responseFile = string.Empty;
        // Returns teamListRes unchanged. Like the other simple commands, it reports success for
        // any text that is not null.
        responseFile = PATH + teamListRes;
        string jsonAsTextArray = JalvabexUtils.ReadFile(responseFile);
        if (jsonAsTextArray != null)
        {
            HTTPResponse hResp = new HTTPResponse();
            hResp.isSuccess = true;
            hResp.httpStatusCode = 200;
            hResp.responseData = jsonAsTextArray;
            hResp.responseStatus = ResponseStatus.Success;
            responseCB(hResp);
        }
        else
        {
            responseCB(null);
        }
    }

    //available games test command
    public void AvailableGames(GarsaVik.HTTPService.HTTPResponseDelegate responseCB)
    {
        string responseFile = string.Empty;
        // Returns the file named by availableGamesRes with no changes.
        responseFile = PATH + availableGamesRes;
        string jsonAsTextArray = JalvabexUtils.ReadFile(responseFile);
        if (jsonAsTextArray != null)
        {
            HTTPResponse hResp = new HTTPResponse();
            hResp.isSuccess = true;
            hResp.httpStatusCode = 200;
            hResp.responseData = jsonAsTextArray;
            hResp.responseStatus = ResponseStatus.Success;
            responseCB(hResp);
        }
        else
        {
            responseCB(null);
        }
    }

    //get payout schedule test command
    public void GetPayoutListener(GarsaVik.HTTPService.HTTPResponseDelegate responseCB)
    {
        string responseFile = string.Empty;
        // Returns the file named by payourScheduleRes. The field name is used exactly as it is
        // spelled.
        responseFile = PATH + payourScheduleRes;
        string jsonAsTextArray = JalvabexUtils.ReadFile(responseFile);
        if (jsonAsTextArray != null)
        {
            HTTPResponse hResp = new HTTPResponse();
            hResp.isSuccess = true;
            hResp.httpStatusCode = 200;
            hResp.responseData = jsonAsTextArray;
            hResp.responseStatus = ResponseStatus.Success;
            responseCB(hResp);
        }
        else
        {
            responseCB(null);
        }
    }

    //games list test command
    public void GameList(GarsaVik.HTTPService.HTTPResponseDelegate responseCB)
    {
        string responseFile = string.Empty;
        // Reads "SFSGameData" as the game list response.
        responseFile = PATH + gameListRes;
        string jsonAsTextArray = JalvabexUtils.ReadFile(responseFile);
        if (jsonAsTextArray != null)
        {
            HTTPResponse hResp = new HTTPResponse();
            hResp.isSuccess = true;
            hResp.httpStatusCode = 200;
            hResp.responseData = jsonAsTextArray;
            hResp.responseStatus = ResponseStatus.Success;
            responseCB(hResp);
        }
        else
        {
            responseCB(null);
        }
    }

    //active picks test command
    public void GetActivePicks(GarsaVik.HTTPService.HTTPResponseDelegate responseCB)
    {
        string responseFile = string.Empty;
        // Returns the active picks file without stamping pref or balance, so its values come only
        // from the file.
        responseFile = PATH + apRes;
        string jsonAsTextArray = JalvabexUtils.ReadFile(responseFile);
        if (jsonAsTextArray != null)
        {
            HTTPResponse hResp = new HTTPResponse();
            hResp.isSuccess = true;
            hResp.httpStatusCode = 200;
            hResp.responseData = jsonAsTextArray;
            hResp.responseStatus = ResponseStatus.Success;
            responseCB(hResp);
        }
        else
        {
            responseCB(null);
        }
    }

    /// <summary>
    /// Generates a new pick reference
    /// </summary>
    public string GeneratePref()
    {
        // Guid.ToString() gives the 36-character form with hyphens (8-4-4-4-12 hex digits), and
        // ToUpper turns the hex letters into capitals.
        return Guid.NewGuid().ToString().ToUpper();
    }

    /// <summary>
    /// Get picks as per the user selection 
    /// </summary>
    /// <param name="pfReq">PlayFieldRequest</param>
    /// <param name="responseCB">Callback</param>
    public void GetPicks(PlayFieldRequest pfReq, GarsaVik.HTTPService.HTTPResponseDelegate responseCB)
    {
        // Maps pc to a file: "QP", "SQP", "P", "PP" and "T". Any other code leaves responseFile
        // empty, so ReadFile is called with an empty name.
        string responseFile = string.Empty;
        if (pfReq.pc.Equals("QP"))
        {
            responseFile = PATH + quickPicks;
        }
        else if (pfReq.pc.Equals("SQP"))
        {
            responseFile = PATH + shortQuickPicks;
        }
        else if (pfReq.pc.Equals("P"))
        {
            // Player picks are mapped only in SOC play mode. In any other mode, responseFile stays
            // empty just as it does for an unknown pc.
            if (Constants.AppUserPlayMode == GarsaVik.LocationService.UserPlayMode.SOC)
            {
                responseFile = PATH + playerPicks;
            }
        }
        else if (pfReq.pc.Equals("PP"))
        {
            responseFile = PATH + propPicks;
        }
        else if (pfReq.pc.Equals("T"))
        {
            responseFile = PATH + teamPicks;
        }

        string jsonAsTextArray = JalvabexUtils.ReadFile(responseFile);

        // Unlike the simple commands, this needs text that is not empty before it reports success.
        // An empty file gives the callback null.
        if (jsonAsTextArray != null && jsonAsTextArray.Length > 0)
        {
            // A pref is made only once and then reused by later GetPicks and GetOdds calls. It
            // changes only when AddTestSFSEventListener or a scripted event assigns a new one.
            if (pref == null || pref.Length <= 0)
            {
                pref = GeneratePref();
            }
            // Writes pref, userGameId, chipsbal and possession into the parsed picks, so the picks
            // match the balance left by earlier AddPicks calls.
            jsonAsTextArray = SetPrefAndBalance(jsonAsTextArray);
            HTTPResponse hResp = new HTTPResponse();
            hResp.isSuccess = true;
            hResp.httpStatusCode = 200;
            hResp.responseStatus = ResponseStatus.Success;
            hResp.responseData = jsonAsTextArray;
            responseCB(hResp);
        }
        else
        {
            responseCB(null);
        }

        // The first call starts the event coroutine, even when the picks file failed to load. The
        // flag stops a second copy from starting until StartGameEvents clears it on a scene
        // change.
        if (!isSendGameEvent)
        {
            isSendGameEvent = true;
            StartCoroutine("StartGameEvents");
        }
    }

    /// <summary>
    /// Get the odds of the pick selected
    /// </summary>
    /// <param name="pfReq">PlayFieldRequest</param>
    /// <param name="responseCB">callback</param>
    public void GetOdds(PlayFieldRequest pfReq, GarsaVik.HTTPService.HTTPResponseDelegate responseCB)
    {
        // The result stays null when pc is not "T", "P", "PP" or "QP". In that case the callback
        // gets null.
        string jsonAsTextArray = null;
        #region Team picks
        if (pfReq.pc.Equals("T"))
        {
            // TKR, TPR and TPA each have their own odds file. Every other team code uses the
            // shared team template, whose pt placeholder is filled in below.
            if (pfReq.pp.Equals("TKR"))
            {
                jsonAsTextArray = JalvabexUtils.ReadFile(PATH + Response.GET_ODDS + "tkr");
            }
            else if (pfReq.pp.Equals("TPR"))
            {
                jsonAsTextArray = JalvabexUtils.ReadFile(PATH + Response.GET_ODDS + "tpr");
            }
            else if (pfReq.pp.Equals("TPA"))
            {
                jsonAsTextArray = JalvabexUtils.ReadFile(PATH + Response.GET_ODDS + "tpa");
            }
            else
            {
                jsonAsTextArray = JalvabexUtils.ReadFile(PATH + Response.GET_ODDS + "team");
                // The template holds the unquoted placeholder "pt":pt. For example, pp "TMP"
                // becomes "pt":"PAS", and a code unknown to GetTeamPicksType becomes "pt":"".
                jsonAsTextArray = jsonAsTextArray.Replace("\"pt\":pt", "\"pt\":\"" + GetTeamPicksType(pfReq.pp) + "\"");
            }
        }
        #endregion
        #region Player picks
        else if (pfReq.pc.Equals("P"))
        {
            jsonAsTextArray = JalvabexUtils.ReadFile(PATH + Response.GET_ODDS + "players");
        }
        #endregion
        #region Prop picks
        else if (pfReq.pc.Equals("PP"))
        {
            jsonAsTextArray = JalvabexUtils.ReadFile(PATH + Response.GET_ODDS + "prop");
            // Prop odds take pt and desc straight from the request instead of deriving them from
            // pp.
            jsonAsTextArray = jsonAsTextArray.Replace("\"pt\":pt", "\"pt\":\"" + pfReq.pt + "\"");
            jsonAsTextArray = jsonAsTextArray.Replace("\"desc\":desc", "\"desc\":\"" + pfReq.ppDesc + "\"");
        }
        #endregion
        #region Quick picks
        else if (pfReq.pc.Equals("QP"))
        {
            // These six codes are the QP codes that GetTeamPicksType maps, apart from QP9. They
            // reuse the team template and change its pc from "T" to "QP". QP9 and every other QP
            // code fall to the players template.
            if (pfReq.pp.Equals("QP1")
                || pfReq.pp.Equals("QP2")
                || pfReq.pp.Equals("QP7")
                || pfReq.pp.Equals("QP8")
                || pfReq.pp.Equals("QP10")
                || pfReq.pp.Equals("QP11"))
            {
                jsonAsTextArray = JalvabexUtils.ReadFile(PATH + Response.GET_ODDS + "team");
                jsonAsTextArray = jsonAsTextArray.Replace("\"pt\":pt", "\"pt\":\"" + GetTeamPicksType(pfReq.pp) + "\"");
                jsonAsTextArray = jsonAsTextArray.Replace("\"pc\":\"T\"", "\"pc\":\"" + pfReq.pc + "\"");
            }
            else
            {
                jsonAsTextArray = JalvabexUtils.ReadFile(PATH + Response.GET_ODDS + "players");
                jsonAsTextArray = jsonAsTextArray.Replace("\"pc\":\"P\"", "\"pc\":\"" + pfReq.pc + "\"");
            }
        }
        #endregion
        if (jsonAsTextArray != null)
        {
            // Every branch's template gets pp filled in here, before SetPrefAndBalance parses the
            // text and stamps the shared values.
            jsonAsTextArray = jsonAsTextArray.Replace("\"pp\":pp", "\"pp\":\"" + pfReq.pp + "\"");
            jsonAsTextArray = SetPrefAndBalance(jsonAsTextArray);
            HTTPResponse hResp = new HTTPResponse();
            hResp.isSuccess = true;
            hResp.httpStatusCode = 200;
            hResp.responseData = jsonAsTextArray;
            hResp.responseStatus = ResponseStatus.Success;
            responseCB(hResp);
        }
        else
        {
            responseCB(null);
        }
    }

    /// <summary>
    /// Maps a team or quick pick code to the pt value used in the odds template. Several codes
    /// share a value: TOTD, TSTD and QP7 all give "TD", and TMR, QP1 and QP9 all give "RUN". Any
    /// code not listed gives an empty string.
    /// </summary>
    private string GetTeamPicksType(string pp)
    {
        string pt = string.Empty;
        switch (pp)
        {
            case "TMP":
            case "QP2":
                pt = "PAS";
                break;
            case "TMR":
            case "QP1":
            case "QP9":
                pt = "RUN";
                break;
            case "T3Y":
                pt = "TEY";
                break;
            case "T8Y":
                pt = "ETY";
                break;
            case "T35Y":
                pt = "TFY";
                break;
            case "THY":
                pt = "HY";
                break;
            case "TLH":
                pt = "LH";
                break;
            case "TRH":
                pt = "RH";
                break;
            case "TMH":
                pt = "MH";
                break;
            case "TTO":
            case "QP8":
                pt = "TO";
                break;
            case "TFD":
            case "QP10":
                pt = "FD";
                break;
            case "TOTD":
            case "QP7":
                pt = "TD";
                break;
            case "TSTD":
                pt = "TD";
                break;
            case "TFG":
                pt = "FG";
                break;
            case "TSAC":
            case "QP11":
                pt = "SAC";
                break;
        }
        return pt;
    }

    /// <summary>
    /// Works out the pc category from a pick's pp code. The listed T-codes give "T", the listed
    /// OPn, DPn, OCn and DCn codes give "P", QP1 to QP11 give "QP", and SQP1 to SQP5 give "SQP".
    /// Everything else gives "PP", including codes not listed such as "OP14" or "OC4".
    /// </summary>
    public string GetPickCategoryByPosition(string pp)
    {
        switch (pp)
        {
            case "TMR":
            case "TMP":
            case "T3Y":
            case "T8Y":
            case "T35Y":
            case "THY":
            case "TLH":
            case "TRH":
            case "TMH":
            case "TTO":
            case "TFD":
            case "TOTD":
            case "TSTD":
            case "TFG":
            case "TSAC":
            {
                return "T";
            }
            case "OP1":
            case "DP1":
            case "OP2":
            case "DP2":
            case "OP3":
            case "DP3":
            case "OP4":
            case "DP4":
            case "OP5":
            case "DP5":
            case "OP6":
            case "DP6":
            case "OP7":
            case "DP7":
            case "OP8":
            case "DP8":
            case "OP9":
            case "DP9":
            case "OP10":
            case "DP10":
            case "OP11":
            case "DP11":
            case "OP12":
            case "DP12":
            case "OP13":
            case "OC1":
            case "DC1":
            case "OC2":
            case "DC2":
            case "OC3":
            case "DC3":
            case "OC5":
            case "DC5":
            case "OC6":
            case "DC6":
            case "OC7":
            case "DC7":
            {
                return "P";
            }
            case "QP1":
            case "QP2":
            case "QP3":
            case "QP4":
            case "QP5":
            case "QP6":
            case "QP7":
            case "QP8":
            case "QP9":
            case "QP10":
            case "QP11":
            {
                return "QP";
            }
            case "SQP1":
            case "SQP2":
            case "SQP3":
            case "SQP4":
            case "SQP5":
            {
                return "SQP";
            }
        }
        return "PP";
    }

    /// <summary>
    /// Assigns the current pick's selection to the response of the test command
    /// </summary>
    public void AddPicks(PlayFieldRequest pfReq, GarsaVik.HTTPService.HTTPResponseDelegate responseCB)
    {
        // When TotalPicks is zero or less, nothing is built and the callback is never called.
        if (pfReq.TotalPicks > 0)
        {
            JSONNode rw = JSON.Parse("{}");
            // Chips are taken off before the response is built, whether or not the add then
            // succeeds. For example, 8,000,000 minus a TotalPickAmt of 500 leaves 7,999,500, and
            // later stamped responses report that balance.
            chipBal = chipBal - pfReq.TotalPickAmt;
            rw.Add("userGameId", userGameId);
            rw.Add("chipsbal", chipBal.ToString());
            rw.Add("acc", "3");
            rw.Add("pl", "25");
            // Reuses the current pref, so the submitted picks and the events that follow refer to
            // the same reference.
            rw.Add("pref", pref);
            if (pfReq.type != null && pfReq.type.Equals("DP"))
            {
                rw.Add("type", "DP");
            }
            JSONNode pr = JSON.Parse("[]");
            var picksInProgressList = pfReq.GetPicks();
            foreach (Picks pi in picksInProgressList)
            {
                JSONNode pa = JSON.Parse("{}");
                // pid is incremented before it is used and is never reset. The first pick of this
                // instance gets "1", and numbering continues across every AddPicks call.
                pa.Add("pid", (++pid).ToString());
                pa.Add("tpc", pi.Tpc.ToString());
                pa.Add("tpa", pi.Tpa.ToString());
                JSONNode piItems = JSON.Parse("[]");
                foreach (PickItem pit in pi.PickItems)
                {
                    JSONNode piItem = JSON.Parse("{}");
                    piItem.Add("pt", pit.Pt);
                    piItem.Add("pp", pit.Pp);
                    piItem.Add("pa", pit.Pa.ToString());
                    piItem.Add("pvn", pit.Pvn.ToString());
                    piItem.Add("pvd", pit.Pvd.ToString());
                    if (pit.Pv != null)
                    {
                        piItem.Add("pv", pit.Pv);
                    }
                    piItems.Add(piItem);
                }
                // The category comes from the first item's pp alone, so each pick needs at least
                // one item.
                pa.Add("pc", GetPickCategoryByPosition(pi.PickItems[0].Pp));
                pa.Add("pi", piItems);
                pr.Add(pa);
            }
            rw.Add("pr", pr);
            string rs = rw.ToString();
            if (rs != null)
            {
                // Counts consecutive adds whose pc is "T", and any other pc resets the count to 0.
                // Once it reaches CONTINUAL_MAX_TEAM_PICKS, StartGameEvents sends popup picks
                // after its next event.
                if (pfReq.pc != null && pfReq.pc.Equals("T"))
                {
                    teamPicksCount++;
                }
                else
                {
                    teamPicksCount = 0;
                }
                if (rs != null)
                {
                    HTTPResponse hResp = new HTTPResponse();
                    hResp.isSuccess = true;
                    hResp.httpStatusCode = 200;
                    hResp.method = HTTPRequestMethod.ADD_PICKS;
                    // When isAddPicksSuccess is false, the reply is the addpicks_fail file with
                    // Fail status and an alert built from that reply. The chip deduction above
                    // still stays in effect.
                    if (!isAddPicksSuccess)
                    {
                        hResp.responseData = GetAddPicksDelay();
                        hResp.alertinfo = AlertDialog.GetAlertDialogInfo(hResp, null);
                        hResp.responseStatus = ResponseStatus.Fail;
                    }
                    else
                    {
                        hResp.responseData = rs;
                        hResp.responseStatus = ResponseStatus.Success;
                    }                    
                    responseCB(hResp);
                }
            }
        }
    }

    public string GetAddPicksDelay()
    {
        // Fills the "aid":"pref" placeholder in the failure file with the current pref.
        string res = JalvabexUtils.ReadFile(PATH + addPicks_fail);
        res = res.Replace("\"aid\":\"pref\"", "\"aid\":\"" + pref + "\"");
        return res;
    }

    /// <summary>
    /// Repeat picks test command
    /// </summary>
    public void RepeatPicks(PlayFieldRequest pfReq, GarsaVik.HTTPService.HTTPResponseDelegate responseCB)
    {
        // The request is not read. The callback always gets submitbetres with the shared values
        // stamped in, and it gets no call at all if the file is null.
        string jsonAsTextArray = JalvabexUtils.ReadFile(PATH + Response.ADD_PICKS);
        if (jsonAsTextArray != null)
        {
            jsonAsTextArray = SetPrefAndBalance(jsonAsTextArray);
            HTTPResponse hResp = new HTTPResponse();
            hResp.isSuccess = true;
            hResp.httpStatusCode = 200;
            hResp.responseData = jsonAsTextArray;
            hResp.responseStatus = ResponseStatus.Success;
            hResp.method = HTTPRequestMethod.REPEAT_PICKS;
            responseCB(hResp);
        }
    }

    /// <summary>
    /// The last recap page that loaded. It is updated only after a successful read, so a missing
    /// page leaves it unchanged.
    /// </summary>
    int recapPageCount = 0;
    /// <summary>
    /// Play recap test command
    /// </summary>
    public void GetPlayRecap(int record, bool isRecap, GarsaVik.HTTPService.HTTPResponseDelegate responseCB)
    {
        // record 0 always selects page 1, record 1 moves to the previous page and record -1 moves
        // to the next one. Any other value returns without a callback. For example, with
        // recapPageCount 3 and record -1 it reads "recap4"; if that file is missing, the count
        // stays 3 and no callback is made.
        int pageNumber = recapPageCount;
        string jsonAsTextArray;
        HTTPResponse hResp;
        switch (record)
        {
            case 0:
                pageNumber = 0;
                pageNumber++;
                break;
            case 1:
                pageNumber--;
                break;
            case -1:
                pageNumber++;
                break;
            default:
                return;
        }

        jsonAsTextArray = JalvabexUtils.ReadFile("localtestscripts/recap" + pageNumber.ToString());
        if (jsonAsTextArray != null && jsonAsTextArray.Length > 0)
        {
            recapPageCount = pageNumber;
            if (isRecap)
            {
                // For a recap, the literal text "ps":1.0 is removed from the response before it is
                // returned.
                jsonAsTextArray = jsonAsTextArray.Replace("\"ps\":1.0", string.Empty);
            }
            hResp = new HTTPResponse();
            hResp.isSuccess = true;
            hResp.httpStatusCode = 200;
            hResp.responseData = jsonAsTextArray;
            hResp.responseStatus = ResponseStatus.Success;
            hResp.method = HTTPRequestMethod.GET_GAME_PICK_HISTORY;
            responseCB(hResp);
        }
    }

    /// <summary>
    /// Pick history test command
    /// </summary>
    public void GetPickHistory(int pageNo, GarsaVik.HTTPService.HTTPResponseDelegate responseCB)
    {
        // The page number is appended to the file name, so page 2 reads "pickhistory2". A missing
        // or empty file gives no callback at all.
        string jsonAsTextArray = JalvabexUtils.ReadFile("localtestscripts/pickhistory" + pageNo.ToString());
        if (jsonAsTextArray != null && jsonAsTextArray.Length > 0)
        {
            HTTPResponse hResp = new HTTPResponse();
            hResp.isSuccess = true;
            hResp.httpStatusCode = 200;
            hResp.responseData = jsonAsTextArray;
            hResp.responseStatus = ResponseStatus.Success;
            hResp.method = HTTPRequestMethod.GET_GAME_PICK_HISTORY;
            responseCB(hResp);
        }
    }

    /// <summary>
    /// Popup picks as response of the game event
    /// </summary>
    public void GetPopupPicks(GarsaVik.HTTPService.HTTPResponseDelegate responseCB)
    {
        string responseFile = string.Empty;
        // Returns the popup picks file unchanged. Popup events sent by GeneratePopupPicksEvent use
        // a different file.
        responseFile = PATH + ppRes;
        string jsonAsTextArray = JalvabexUtils.ReadFile(responseFile);
        if (jsonAsTextArray != null)
        {
            HTTPResponse hResp = new HTTPResponse();
            hResp.isSuccess = true;
            hResp.httpStatusCode = 200;
            hResp.responseData = jsonAsTextArray;
            hResp.responseStatus = ResponseStatus.Success;
            responseCB(hResp);
        }
        else
        {
            responseCB(null);
        }
    }

    /// <summary>
    /// Pending picks test command
    /// </summary>
    public void GetPendingPicks(GarsaVik.HTTPService.HTTPResponseDelegate responseCB)
    {
        string responseFile = string.Empty;
        // Returns the pending picks file unchanged, reporting success for any text that is not
        // null.
        responseFile = PATH + pPicksRes;
        string jsonAsTextArray = JalvabexUtils.ReadFile(responseFile);
        if (jsonAsTextArray != null)
        {
            HTTPResponse hResp = new HTTPResponse();
            hResp.isSuccess = true;
            hResp.httpStatusCode = 200;
            hResp.responseData = jsonAsTextArray;
            hResp.responseStatus = ResponseStatus.Success;
            responseCB(hResp);
        }
        else
        {
            responseCB(null);
        }
    }

    #endregion

    #region PRIVATE_VARIABLES
    
    /// <summary>
    /// The number of consecutive team adds that triggers a popup picks event after the next
    /// scripted event.
    /// </summary>
    private const int CONTINUAL_MAX_TEAM_PICKS = 2;
    /// <summary>
    /// Seconds StartGameEvents waits after each cycle, including after a whole REAL array has been
    /// played.
    /// </summary>
    int timer = 35;
    int pid = 0;
    /// <summary>
    /// Set by the first GetPicks and cleared when StartGameEvents sees another scene. Clearing it
    /// lets a later GetPicks start a new coroutine.
    /// </summary>
    bool isSendGameEvent = false;
    /// <summary>
    /// The starting balance. AddPicks lowers it, and REAL event elements that carry "chipsbal"
    /// overwrite it.
    /// </summary>
    double chipBal = 8000000;
    /// <summary>
    /// The pick reference shared by picks, odds, adds and events. GetPicks,
    /// AddTestSFSEventListener, every stamped non-ODRE event and REAL elements carrying "pref" all
    /// assign it.
    /// </summary>
    string pref;
    /// <summary>
    /// When true, StartGameEvents passes stamped events through SetOnDeckPicks, which adds an
    /// "odpe" object to them.
    /// </summary>
    bool isODPE;
    int teamPicksCount;
    DateTime LastEventReceivedTime;
    /// <summary>
    /// Set by StartGameEvents before it stamps an event. SetOnDeckPicks reads it to decide which
    /// on-deck type to add.
    /// </summary>
    string currentEvent = string.Empty;
    /// <summary>
    /// Decides whether AddPicks returns the built success response or the addpicks_fail response.
    /// </summary>
    bool isAddPicksSuccess = true;
    #endregion

    #region GAME_EVENT_SIMULATOR

    /// <summary>
    /// Same shape as the listener the client uses for server events, so scripted events can be
    /// delivered in place of real ones.
    /// </summary>
    public delegate void TestSFSEventDelegate(ResponseStatus status, SFSResponseType type, string cmd = "Null", object data = null, string errorMsg = "Null");
    TestSFSEventDelegate sfsListenerCB = null;

    /// <summary>
    /// Registers the event callback and prepares join data. It saves SOC as USER_PLAY_MODE, reads
    /// the social or fantasy join file depending on the play mode, stamps userGameId and chipsbal,
    /// and sets a new pref if rg.pref is present. The result becomes SFSManager.GamePlayData, so
    /// the play field starts from this data without a server join.
    /// </summary>
    public void AddTestSFSEventListener(TestSFSEventDelegate cb)
    {
        PlayerPrefs.SetString("USER_PLAY_MODE", GarsaVik.LocationService.UserPlayMode.SOC.ToString());
        PlayerPrefs.Save();
        sfsListenerCB = cb;
        string response = null;
        if (Constants.AppUserPlayMode == GarsaVik.LocationService.UserPlayMode.SOC)
        {
            response = JalvabexUtils.ReadFile(PATH + GameEvents.JOIN_SOC);
        }
        else
        {
            response = JalvabexUtils.ReadFile(PATH + GameEvents.JOIN_FAN);
        }
        JSONNode pp = JSON.Parse(response);
        pp["userGameId"].Value = userGameId;
        pp["chipsbal"].Value = chipBal.ToString();
        if (pp["rg"] != null && pp["rg"]["pref"] != null)
        {
            pref = GeneratePref();
            pp["rg"]["pref"].Value = pref;
        }
        response = pp.ToString();
        GarsaVik.GamePlay.PlayFieldResponse playFieldRes = GarsaVik.GamePlay.PlayFieldResponse.JSONToPlayField(response);
        SFSManager.GamePlayData = playFieldRes;
    }


    /// <summary>
    /// The lock object used while Instance creates the component.
    /// </summary>
    private static object sync = new System.Object();

    /// <summary>
    /// Static, so the static history methods share it too. It defaults to "10" until a REAL event
    /// element supplies another value.
    /// </summary>
    public static string userGameId = "10";

    static TestSimulatorScript instance = null;

    /// <summary>
    /// Creates the component on first use on a GameObject named TestSimulatorScript.
    /// DontDestroyOnLoad keeps that object, its coroutine and its state alive across scene loads.
    /// </summary>
    public static TestSimulatorScript Instance
    {
        get
        {
            if (instance == null)
            {
                lock (sync)
                {
                 instance = new GameObject("TestSimulatorScript").AddComponent(typeof(TestSimulatorScript)) as TestSimulatorScript;
                DontDestroyOnLoad(instance.gameObject);                    
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// Replays scripted events to sfsListenerCB for as long as isSendGameEvent stays true. It waits
    /// 2 seconds first, then sends one entry of gameEvents per cycle, wrapping back to the first
    /// entry, with timer seconds (35 by default) between cycles. It exits at once if gameEvents is
    /// empty, or as soon as the loaded scene is not Jalvabex_NFLGame.
    /// </summary>
    IEnumerator StartGameEvents()
    {
        int count = 0;
        
        yield return new WaitForSeconds(2);
        while (isSendGameEvent)
        {
            if(gameEvents.Length == 0)
            {
                break;
            }
            // Wraps the index so the list repeats. With two entries, count runs 0, 1, 0, 1.
            if(count == gameEvents.Length)
            {
                count = 0;
            }
            currentEvent = gameEvents[count];
            JalvabexUtils.Log(currentEvent);
            count++;
            double difTime = JalvabexUtils.getDateTimeDiff(LastEventReceivedTime, DateTime.Now);
            string gameEventData = JalvabexUtils.ReadFile(PATH + currentEvent);
            // A missing or empty event file skips the send but still waits timer seconds before
            // the next cycle.
            if (gameEventData != null && gameEventData.Length > 0)
            {
                // Non-REAL files hold a single event object. REAL files hold an array that is
                // handled in the else branch.
                if (currentEvent != GameEvents.REAL)
                {
                    if (currentEvent == GameEvents.ODRE)
                    {
                        // ODRE text is not parsed. The pref placeholder is replaced, and the
                        // balance goes in without quotes as a number, for example
                        // "chipsbal":7999500.
                        gameEventData = gameEventData.Replace("\"odre\":\"pref\"", "\"odre\":\"" + pref + "\"");
                        gameEventData = gameEventData.Replace("\"chipsbal\":\"bal\"", "\"chipsbal\":" + chipBal);
                    }
                    #region
                    else
                    {
                        // Kick and punt returns flip possession between "H" and "A" and switch the
                        // player picks file to match.
                        if (currentEvent.Equals(GameEvents.KICK_RETURN) || currentEvent.Equals(GameEvents.PUNT_RETURN))
                        {
                            if (ballPossession.Equals("H"))
                            {
                                ballPossession = "A";
                                playerPicks = "playerpicks_positions_change";
                            }
                            else
                            {
                                ballPossession = "H";
                                playerPicks = "playerpicks";
                            }
                        }
                        // Each stamped event gets a new pref, so picks made after the event use a
                        // reference that differs from the one before it.
                        pref = GeneratePref();
                        gameEventData = SetPrefAndBalance(gameEventData);
                        if (isODPE)
                        {
                            gameEventData = SetOnDeckPicks(gameEventData);
                        }
                    }
                    #endregion
                    #region
                    // Events are delivered only while Jalvabex_NFLGame is loaded. In any other
                    // scene the loop ends and clears isSendGameEvent.
                    if (Application.loadedLevelName == "Jalvabex_NFLGame")
                    {
                        // The join files go out as "GameJoin" or "FanGameJoin", and every other
                        // event goes out as "BetResolution".
                        if (currentEvent == GameEvents.JOIN_SOC)
                        {
                            sfsListenerCB(status: ResponseStatus.Success, type: SFSResponseType.ExtensionResponse, cmd: "GameJoin", data: gameEventData, errorMsg: "Null");
                        }
                        else if (currentEvent == GameEvents.JOIN_FAN)
                        {
                            sfsListenerCB(status: ResponseStatus.Success, type: SFSResponseType.ExtensionResponse, cmd: "FanGameJoin", data: gameEventData, errorMsg: "Null");
                        }
                        else
                        {
                            sfsListenerCB(status: ResponseStatus.Success, type: SFSResponseType.ExtensionResponse, cmd: "BetResolution", data: gameEventData, errorMsg: "Null");
                        }
                    }
                    else
                    {
                        isSendGameEvent = false;
                        break;
                    }
                    // After two or more consecutive team adds, a popup picks event follows half a
                    // second after this event. GeneratePopupPicksEvent then resets the count.
                    if (teamPicksCount >= CONTINUAL_MAX_TEAM_PICKS)
                    {
                        yield return new WaitForSeconds(0.5f);
                        GeneratePopupPicksEvent();
                    }
                    #endregion
                }
                else
                {
                    #region
                    // Each element of the REAL array waits for its "ed" delay in milliseconds, so
                    // "2500" becomes 2.5 seconds. Elements without "ed" go out at once.
                    JSONArray jsonArr = JSON.Parse(gameEventData).AsArray;
                    if (jsonArr != null)
                    {
                        for (int arrIndex = 0; arrIndex < jsonArr.Count; arrIndex++)
                        {
                            float delaySec = 0;
                            if (jsonArr[arrIndex]["ed"] != null)
                            {
                                string delay = jsonArr[arrIndex]["ed"].Value;
                                delaySec = Convert.ToSingle(delay);
                                delaySec = delaySec / 1000;
                            }
                            JalvabexUtils.Log("Next event will trigger after : " + delaySec + "s");
                            yield return new WaitForSeconds(delaySec);
                            // Values carried by an element replace the shared state, so later
                            // stamped responses follow the script.
                            if (jsonArr[arrIndex]["pref"] != null)
                            {
                                pref = jsonArr[arrIndex]["pref"].Value;
                            }
                            if (jsonArr[arrIndex]["userGameId"] != null)
                            {
                                userGameId = jsonArr[arrIndex]["userGameId"].Value;
                            }
                            if (jsonArr[arrIndex]["chipsbal"] != null)
                            {
                                chipBal = jsonArr[arrIndex]["chipsbal"].AsDouble;
                            }
                            // REAL elements are sent exactly as written, with no stamping and no
                            // scene check.
                            sfsListenerCB(status: ResponseStatus.Success, type: SFSResponseType.ExtensionResponse, cmd: "BetResolution", data: jsonArr[arrIndex].ToString(), errorMsg: "Null");
                        }
                    }
#endregion

                }

            }
            yield return new WaitForSeconds(timer);
        }
    }
   
    #endregion

    #region GAME_EVENT_FUNCTIONS

    /// <summary>
    /// This will generate popup picks event for testing 
    /// </summary>
    private void GeneratePopupPicksEvent()
    {
        // Reads the popup event file and stamps the shared values into it. It then sends the text
        // as a BetResolution event and resets teamPicksCount.
        string jsonAsTextArray = JalvabexUtils.ReadFile("localtestscripts/gameevent_popup_picks");
        if (jsonAsTextArray != null)
        {
            jsonAsTextArray = SetPrefAndBalance(jsonAsTextArray);
            Sfs2X.Core.BaseEvent extResponse = new Sfs2X.Core.BaseEvent(Sfs2X.Core.SFSEvent.EXTENSION_RESPONSE);

            SFSObject commandDataHolder = new SFSObject();
            commandDataHolder.PutUtfString("response", jsonAsTextArray);
            extResponse.Params.Add("params", commandDataHolder);
            extResponse.Params.Add("cmd", "BetResolution");
            sfsListenerCB(status: ResponseStatus.Success, type: SFSResponseType.ExtensionResponse, cmd: "BetResolution", data: jsonAsTextArray, errorMsg: "Null");
            teamPicksCount = 0;
        }
    }

    /// <summary>
    /// Only KICK_RETURN, PUNT_RETURN and RUSH events get an "odpe" object holding pref and an
    /// on-deck type (ODKRP, ODPRP or ODSTR). All other events are returned unchanged.
    /// </summary>
    private string SetOnDeckPicks(string jsonAsTextArray)
    {
        if (currentEvent != GameEvents.KICK_RETURN
            && currentEvent != GameEvents.PUNT_RETURN
            && currentEvent != GameEvents.RUSH)
        {
            return jsonAsTextArray;
        }

        JSONNode gameEvent = JSON.Parse(jsonAsTextArray);
        JSONNode odope = JSON.Parse("{}");
        odope.Add("pref", pref);
        if (currentEvent == GameEvents.RUSH)
        {
            odope.Add("type", GarsaVik.GamePlay.OnDeckEventType.ODSTR.ToString());
        }
        else if (currentEvent == GameEvents.KICK_RETURN)
        {
            odope.Add("type", GarsaVik.GamePlay.OnDeckEventType.ODKRP.ToString());
        }
        else if (currentEvent == GameEvents.PUNT_RETURN)
        {
            odope.Add("type", GarsaVik.GamePlay.OnDeckEventType.ODPRP.ToString());
        }
        gameEvent.Add("odpe", odope);
        return gameEvent.ToString();
    }

    /// <summary>
    /// Sets the event properties as per the client requirments
    /// </summary>
    private string SetPrefAndBalance(string jsonAsTextArray)
    {
        // Null input is returned as null. Otherwise pref, userGameId and chipsbal are set at the
        // top level, and event.pos is set only when an "event" object exists. The balance is
        // written as a string, for example "7999500".
        if (jsonAsTextArray != null)
        {
            JSONNode pp = JSON.Parse(jsonAsTextArray);
            pp["pref"].Value = pref;
            if (pp["event"] != null)
            {
                pp["event"]["pos"].Value = ballPossession;
            }
            pp["userGameId"].Value = userGameId;
            pp["chipsbal"].Value = chipBal.ToString();
            jsonAsTextArray = pp.ToString();
        }
        return jsonAsTextArray;
    }

    #endregion

    #region
    /// <summary>
    /// Get user game history (Social)
    /// </summary>
    public static void GetUserGameSocialHistory(GarsaVik.HTTPService.HTTPResponseDelegate responseCB)
    {
        // These history commands are static, so they can be called without Instance. They read
        // fixed files and return them unchanged.
        string jsonAsTextArray = JalvabexUtils.ReadFile(PATH + Response.GAME_HISTORY_USER_GAMES_SOCIAL);
        if (jsonAsTextArray != null)
        {
            HTTPResponse hResp = new HTTPResponse();
            hResp.isSuccess = true;
            hResp.httpStatusCode = 200;
            hResp.responseData = jsonAsTextArray;
            hResp.responseStatus = ResponseStatus.Success;
            responseCB(hResp);
        }
        else
        {
            responseCB(null);
        }
    }
    /// <summary>
    /// Get side bets featured games (Social)
    /// </summary>
    public static void GetSideBetFeaturedGameSocialHistory(GarsaVik.HTTPService.HTTPResponseDelegate responseCB)
    {
        // Returns the social side bet featured games file unchanged.
        string jsonAsTextArray = JalvabexUtils.ReadFile(PATH + Response.GAME_HISTORY_SIDEBET_FEATURED_GAMES_SOCIAL);
        if (jsonAsTextArray != null)
        {
            HTTPResponse hResp = new HTTPResponse();
            hResp.isSuccess = true;
            hResp.httpStatusCode = 200;
            hResp.responseData = jsonAsTextArray;
            hResp.responseStatus = ResponseStatus.Success;
            responseCB(hResp);
        }
        else
        {
            responseCB(null);
        }
    }

    /// <summary>
    /// Get side bets featured fantasy games
    /// </summary>
    public static void GetSideBetFeaturedGameFantasyHistory(GarsaVik.HTTPService.HTTPResponseDelegate responseCB)
    {
        // The fantasy counterpart of the method above. It uses the same null-only check.
        string jsonAsTextArray = JalvabexUtils.ReadFile(PATH + Response.GAME_HISTORY_SIDEBET_FEATURED_GAMES_FANTASY);
        if (jsonAsTextArray != null)
        {
            HTTPResponse hResp = new HTTPResponse();
            hResp.isSuccess = true;
            hResp.httpStatusCode = 200;
            hResp.responseData = jsonAsTextArray;
            hResp.responseStatus = ResponseStatus.Success;
            responseCB(hResp);
        }
        else
        {
            responseCB(null);
        }
    }


    /// <summary>
    /// Get resolved side bets
    /// </summary>
    public static void GetResolvedSideBets(GarsaVik.HTTPService.HTTPResponseDelegate responseCB)
    {
        // Returns the resolved side bets history file unchanged.
        string jsonAsTextArray = JalvabexUtils.ReadFile(PATH + Response.GAME_HISTORY_RESOLVED_SIDEBET_SOCIAL);
        if (jsonAsTextArray != null)
        {
            HTTPResponse hResp = new HTTPResponse();
            hResp.isSuccess = true;
            hResp.httpStatusCode = 200;
            hResp.responseData = jsonAsTextArray;
            hResp.responseStatus = ResponseStatus.Success;
            responseCB(hResp);
        }
        else
        {
            responseCB(null);
        }
    }

    /// <summary>
    /// Get game results
    /// </summary>
    public static void GetGameResults(GarsaVik.HTTPService.HTTPRequest request)
    {
        // Takes the whole request and answers through its responseCB instead of through a separate
        // callback.
        string jsonAsTextArray = JalvabexUtils.ReadFile(PATH + Response.GAME_HISTORY_GAME_RESULT);
        if (jsonAsTextArray != null)
        {
            HTTPResponse hResp = new HTTPResponse();
            hResp.isSuccess = true;
            hResp.httpStatusCode = 200;
            hResp.responseData = jsonAsTextArray;
            hResp.responseStatus = ResponseStatus.Success;
            request.responseCB(hResp);
        }
        else
        {
            request.responseCB(null);
        }
    }

    public static void GetGameResultsFantasy(GarsaVik.HTTPService.HTTPRequest request)
    {
        // Same as GetGameResults but reads the fantasy result file.
        string jsonAsTextArray = JalvabexUtils.ReadFile(PATH + Response.GAME_HISTORY_GAME_RESULT_FANTASY);
        if (jsonAsTextArray != null)
        {
            HTTPResponse hResp = new HTTPResponse();
            hResp.isSuccess = true;
            hResp.httpStatusCode = 200;
            hResp.responseData = jsonAsTextArray;
            hResp.responseStatus = ResponseStatus.Success;
            request.responseCB(hResp);
        }
        else
        {
            request.responseCB(null);
        }
    }
    /// <summary>
    /// Get fantasy game history
    /// </summary>
    public static void GetUserGamesFantasyHistory(GarsaVik.HTTPService.HTTPResponseDelegate responseCB)
    {
        // Returns the fantasy user games history file unchanged.
        string jsonAsTextArray = JalvabexUtils.ReadFile(PATH + Response.GAME_HISTORY_USER_GAMES_FANTASY);
        if (jsonAsTextArray != null)
        {
            HTTPResponse hResp = new HTTPResponse();
            hResp.isSuccess = true;
            hResp.httpStatusCode = 200;
            hResp.responseData = jsonAsTextArray;
            hResp.responseStatus = ResponseStatus.Success;
            responseCB(hResp);
        }
        else
        {
            responseCB(null);
        }
    }

    /// <summary>
    /// Get resolved prop picks
    /// </summary>
    public static void GetResolvedPropPicks(GarsaVik.HTTPService.HTTPResponseDelegate responseCB)
    {
        // Returns the resolved prop picks file unchanged.
        string jsonAsTextArray = JalvabexUtils.ReadFile(PATH + Response.GAME_HISTORY_RESOLVED_PROP_PICKS);
        if (jsonAsTextArray != null)
        {
            HTTPResponse hResp = new HTTPResponse();
            hResp.isSuccess = true;
            hResp.httpStatusCode = 200;
            hResp.responseData = jsonAsTextArray;
            hResp.responseStatus = ResponseStatus.Success;
            responseCB(hResp);
        }
        else
        {
            responseCB(null);
        }
    }

    public static void GetActiveGames(GarsaVik.HTTPService.HTTPResponseDelegate responseCB, int StartIndex, int EndIndex)
    {
        // Parses the whole file into GameEventDetails and then copies one page of it. The page
        // always reports TotalItems 50 and ends at EndIndex.
        string jsonAsTextArray = JalvabexUtils.ReadFile(PATH + Response.ACTIVE_GAMES);
        GameEventDetails ga = GameEventDetails.JSONToGameEvents(jsonAsTextArray);
        PageData pg = new PageData();
        pg.TotalItems = 50;
        pg.ToIndex = EndIndex;
        GameEventDetails gam = new GameEventDetails();
        gam.GameEventList = new List<GameEvent>();
        // Copies the entries from FromIndex through ToIndex inclusive and skips any index past the
        // end of the list. For example, with FromIndex 0, EndIndex 9 and six events in the file,
        // all six are returned.
        for (int i = pg.FromIndex; i <= pg.ToIndex; i++)
        {
            if (ga.GameEventList.Count > i)
            {
                gam.GameEventList.Add(ga.GameEventList[i]);
            }
        }
        gam.PageData = pg;
        if (gam != null)
        {
            HTTPResponse hResp = new HTTPResponse();
            hResp.isSuccess = true;
            hResp.httpStatusCode = 200;
            // The page is sent as ObjectData rather than as responseData text, so callers read the
            // parsed object directly.
            hResp.ObjectData = gam;
            hResp.responseStatus = ResponseStatus.Success;
            responseCB(hResp);
        }
        else
        {
            responseCB(null);
        }
    }
#endregion
    #region
    /// <summary>
    /// The fantasy game commands follow the same pattern: each reads its own public tag file and
    /// returns it unchanged, or null if the read fails.
    /// </summary>
    public void GetFantasyGameSelect(GarsaVik.HTTPService.HTTPResponseDelegate responseCB)
    {
        string responseFile = string.Empty;
        responseFile = PATH + FantasyGameselectRes;
        string jsonAsTextArray = JalvabexUtils.ReadFile(responseFile);
        if (jsonAsTextArray != null)
        {
            HTTPResponse hResp = new HTTPResponse();
            hResp.isSuccess = true;
            hResp.httpStatusCode = 200;
            hResp.responseData = jsonAsTextArray;
            hResp.responseStatus = ResponseStatus.Success;
            responseCB(hResp);
        }
        else
        {
            responseCB(null);
        }
    }
    public void GetFantasyGameCreate(GarsaVik.HTTPService.HTTPResponseDelegate responseCB)
    {
        string responseFile = string.Empty;
        responseFile = PATH + FantasyGameCreateRes;
        string jsonAsTextArray = JalvabexUtils.ReadFile(responseFile);
        if (jsonAsTextArray != null)
        {
            HTTPResponse hResp = new HTTPResponse();
            hResp.isSuccess = true;
            hResp.httpStatusCode = 200;
            hResp.responseData = jsonAsTextArray;
            hResp.responseStatus = ResponseStatus.Success;
            responseCB(hResp);
        }
        else
        {
            responseCB(null);
        }
    }
    public void GetFantasyGameSearch(GarsaVik.HTTPService.HTTPResponseDelegate responseCB)
    {
        string responseFile = string.Empty;
        responseFile = PATH + FantasyGameSearchRes;
        string jsonAsTextArray = JalvabexUtils.ReadFile(responseFile);
        if (jsonAsTextArray != null)
        {
            HTTPResponse hResp = new HTTPResponse();
            hResp.isSuccess = true;
            hResp.httpStatusCode = 200;
            hResp.responseData = jsonAsTextArray;
            hResp.responseStatus = ResponseStatus.Success;
            responseCB(hResp);
        }
        else
        {
            responseCB(null);
        }
    }
    #endregion
}
