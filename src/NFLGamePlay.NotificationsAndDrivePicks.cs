/*
 * Routes server game notifications by their key to gameplay changes: locking or unlocking picks,
 * showing popups and header notices, starting the kick-off countdown, marking cached pick lists
 * for refresh, and opening drive picks. HandleGameNotifications covers lifecycle keys and
 * HandleGameEventNotifications covers in-play kick, punt, try and refund keys; each returns true
 * only for a key it treats as a game event. Drive picks run as a chain: a DP notice stores the
 * notification and shows the header, OnClickDrivePicks fetches a screen's picks when its fetch
 * flag is set, GetDrivePicksListener adds the amounts into per-code totals, and closing goes
 * through an optional confirmation popup before regular picks are restored. All of these methods
 * read and write the shared gamePlayInfo flags, chiefly IsBetAllowed, the IsUpdate flags, the
 * drive-pick fetch flags and the repeat-pick flags.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GarsaVik.HTTPService;
using GarsaVik.GamePlay;
using GarsaVik.Notifications;
using GarsaVik.Asset;
using GarsaVik.LocationService;

public partial class NFLGamePlay : AbstractGamePlay
{
    /// <summary>
    /// Handles the game notifications related to gameplay.
    /// </summary>
    /// <returns><c>true</c>, if event type is Game Event notification or False for other type, <c>false</c> otherwise.</returns>
    /// <param name="gn">Gn.</param>
    /// <param name="pref">Pref.</param>
    protected override bool HandleGameNotifications(GameNotifications gn, string pref)
    {
        // Stays false for a null notification, an empty or null key, or a key outside the list
        // below. That false result tells the caller this method did not consume the notification.
        bool isGameEvent = false;
        if (null != gn) 
        {
            string key = gn.Key;
            if (null != key && key.Length > 0)
            {
                // Only these ten keys are handled here. Any other key falls through with no side
                // effects at all.
                if (key.Equals("CANCEL") ||
                    key.Equals("POPUP") ||
                    key.Equals("FRZ") ||
                    key.Equals("GSTR") ||
                    key.Equals("PCN") ||
                    key.Equals("PPUN") ||
                    key.Equals("NOCHP") ||
                    key.Equals("STP") ||
                    key.Equals("GINFO") ||
                    key.Equals("DP"))
                {
                    // empty prop picks type is available then send prop picks bet request
                    if (!gamePlayInfo.IsPropPicksAllowed && !key.Equals("CANCEL") && !key.Equals("GSTR"))
                    {
                        // Runs for every listed key except CANCEL and GSTR, and only while prop
                        // picks are still closed. GSTR calls AllowToBetPropPicks itself, but only
                        // once a start time is known.
                        AllowToBetPropPicks();
                    }
                        
                    // Set before the switch, so every listed key counts as a game event. This
                    // includes GINFO, and POPUP even when it is ignored.
                    isGameEvent = true;
                    switch (key)
                    {
                        // These four keys share one locking path: store the notification, close
                        // every popup and the submit screen, then show the pick lock. After that,
                        // each key adds its own follow-up.
                        case "CANCEL":
                        case "FRZ": // no more picks
                        case "STP":
                        case "NOCHP": // no chip balance
                            gamePlayInfo.Gn = gn;
                            // FRZ does not clear IsBetAllowed here because the FRZ branch below
                            // first reads it to decide whether to show the no-more-picks message.
                            // Clearing it at this point would always suppress that message.
                            if (!key.Equals("FRZ"))
                            {
                                gamePlayInfo.IsBetAllowed = false;
                                PlayRingAnimation(false);
                                EnableOrDisableRepeatPicks();
                            }

                            // Popups and the submit screen are closed before the lock is drawn, so
                            // no open pick or submit view is left in front of the locked state.
                            CloseAllPopups();
                            OnClickCloseSubmitBetScreen();
                            DisplayPickLock(true);

                            if (key.Equals("FRZ"))
                            {
                                // The message appears only when picks were still open at the
                                // moment FRZ arrives. For example, the first FRZ finds
                                // IsBetAllowed true and shows it. A repeated FRZ finds it already
                                // false and shows nothing, but still refreshes the lock and
                                // header.
                                if (gamePlayInfo.IsBetAllowed)
                                {
                                    ShowNoMorePicks();
                                }

                                gamePlayInfo.IsBetAllowed = false;
                                PlayRingAnimation(false);
                                EnableOrDisableRepeatPicks();

                                ShowGameHeaderNotification(HeaderNotificationType.NoPicks, string.Empty, string.Empty, null, -1, true);
                                
                            }
                            else if (key.Equals("NOCHP") && null != gn.AlertMsg)
                            {
                                // No Chip balance found
                                AlertDialogAction continueBtn = new AlertDialogAction();
                                // The Continue action carries the command "CONTINUE", which
                                // NoChipBalanceAlertDialogActionListener checks. The Cancel action
                                // has no command, so choosing it does nothing further.
                                continueBtn.button = "Continue";
                                continueBtn.command = "CONTINUE";
                                AlertDialogAction cancelBtn = new AlertDialogAction();
                                cancelBtn.button = "Cancel";
                                // The server's message is shown first, followed by a fixed prompt
                                // on a new line. This alert is only built when AlertMsg is
                                // non-null.
                                string alertMsg = gn.AlertMsg + "\nClick continue to add chips?";
                                List<AlertDialogAction> actionBtns = new List<AlertDialogAction>();
                                actionBtns.Add(continueBtn);
                                actionBtns.Add(cancelBtn);

                                // The alert's button callbacks are routed to
                                // NoChipBalanceAlertDialogActionListener, defined below.
                                AlertDialog.Instance.Create(AlertDialog.GetSimpleAlertWithActions(alertMsg, actionBtns, NoChipBalanceAlertDialogActionListener));
                            }
                            else if (key.Equals("STP"))
                            {
                                // Before handing it to NotificationManager, this rewrites the
                                // nested marketing notification's key to "MAR", which changes that
                                // object in place. Marketing without content is not forwarded, but
                                // the NoPicks header is still shown.
                                if (null != gn.Marketing && null != gn.Marketing.Content)
                                {
                                    gn.Marketing.Key = "MAR";
                                    NotificationManager.Instance.Handler(gn.Marketing);
                                }

                                // no more reg picks allowed
                                ShowGameHeaderNotification(HeaderNotificationType.NoPicks, string.Empty, string.Empty, null, -1, true);

                            }
                            else
                            {
                                // Show game notification popup
                                if (null != rootGO && !key.Equals("STP"))
                                {
                                    // This branch is reached for CANCEL, and for NOCHP when
                                    // AlertMsg is null. The popup prefab is instantiated under
                                    // rootGO and its scale is reset to 1. If the prefab or its
                                    // handler is missing, no popup appears.
                                    GameObject popupGO = Resources.Load("GameNotificationPopup") as GameObject;
                                    if (null != popupGO)
                                    {
                                        popupGO = NGUITools.AddChild(rootGO, popupGO);
                                        popupGO.transform.localScale = new Vector3(1f, 1f, 1f);

                                        GameNotificationPopupHandler handler = popupGO.GetComponent<GameNotificationPopupHandler>();
                                        if (null != handler)
                                        {
                                            // The close listener is attached before the
                                            // notification is sent. That way, dismissing the popup
                                            // calls GameNotificationsPopupClosedListener, which
                                            // can then raise a header notice.
                                            gn.PopupCloseListener = GameNotificationsPopupClosedListener;
                                            // SendMessage finds ShowNotification by name at
                                            // runtime and passes gn as its single argument.
                                            handler.SendMessage("ShowNotification", gn);
                                        }
                                    }
                                }
                            }

                            break;

                        case "POPUP":
                            // The POPUP notification is acted on only while betting is allowed and
                            // its pref matches the stored one. Otherwise it is dropped, though the
                            // method still returns true.
                            if (gamePlayInfo.IsBetAllowed && gamePlayInfo.Pref.Equals(pref))
                            {
                                gamePlayInfo.Gn = gn;
                                // When Constants.isTestLocal is set, the notification is stored
                                // but no picks are requested over the network.
                                if (!Constants.isTestLocal)
                                {
                                    GetPopupPicks();
                                }
                            }
                            break;

                        case "GSTR":
                            // Check whether start time has passed or not
                            if (null != gamePlayInfo.UTCGameStartTime && gamePlayInfo.UTCGameStartTime.Length > 0)
                            {
                                // The start time is stored as a numeric string. long.Parse throws
                                // for any non-numeric text, and an empty or null value skips this
                                // block entirely.
                                long startTime = long.Parse(gamePlayInfo.UTCGameStartTime);
                                DateTime dt = JalvabexUtils.ConvertUTCToLocalTime(startTime);
                                // Positive only while kick-off is still ahead. For example, if the
                                // local start time is 90 seconds from now, timeLeftInSec is 90 and
                                // the countdown starts. A start already passed gives a negative
                                // value, and no countdown is shown.
                                double timeLeftInSec = dt.Subtract(DateTime.Now).TotalSeconds;

                                if (timeLeftInSec > 0)
                                {
                                    // start count down process
                                    GameEventCountDown ctd = new GameEventCountDown(0, null);
                                    // The countdown receives the raw parsed start value rather
                                    // than the remaining seconds. isGameStart marks it as a
                                    // game-start countdown.
                                    ctd.eventRecvTimeInMilliSec = startTime;
                                    ctd.isGameStart = true;
                                    StartGameStartCountDown(ctd);
                                }

                                // Runs whether or not the start has passed, as long as a start
                                // time was present.
                                AllowToBetPropPicks();
                            }

                            break;

                        // PCN marks all four pick lists (quick, team, player and prop) as stale.
                        // It then re-enters the current screen so that screen reloads.
                        case "PCN":
                            // If the submit screen(regular or Qp) is open then submit screen popup must be closed prior to the other popups
                            if (submitBet.activeSelf || quickPicksSubmitBet.activeSelf)
                            {
                                // The submit screen is closed first so it does not sit above
                                // whatever the screen change opens.
                                OnClickCloseSubmitBetScreen();
                            }

                            gamePlayInfo.IsUpdateQP = true;
                            gamePlayInfo.IsUpdateT = true;
                            gamePlayInfo.IsUpdateP = true;
                            gamePlayInfo.IsUpdatePP = true;
                            
                            ChangeScreen(gameScreen);

                            break;

                        // PPUN marks only the prop picks as stale. The screen is re-entered only
                        // if the user is viewing prop picks; otherwise the only change is the
                        // flag.
                        case "PPUN":
                            gamePlayInfo.IsUpdatePP = true;

                            if (gameScreen.Equals(GameScreen.PropPick))
                            {
                                // If the submit screen is open then submit screen popup must be closed prior to the other popups
                                if (submitBet.activeSelf)
                                {
                                    OnClickCloseSubmitBetScreen();
                                }

                                ChangeScreen(gameScreen);
                            }
                            
                            break;
                        // GINFO performs no action of its own. Its only effects are the shared
                        // prop-picks check above and a true result.
                        case "GINFO":
                            break;

                        case "DP": // drive picks open
                            // Both screens' drive picks are fetched again on the next
                            // OnClickDrivePicks.
                            gamePlayInfo.IsGetTeamDrivePicks = true;
                            gamePlayInfo.IsGetPlayerDrivePicks = true;
                            // Stores the notification on the drive picks state and shows the drive
                            // picks header.
                            DrivePicksHandler(gn);
                            break;
                    }
                }
            }
        }

        return isGameEvent;
    }


    /// <summary>
    /// Starts displaying the game start countdown widget.
    /// </summary>
    /// <param name="gameEventCountDown">Game event count down.</param>
    public override void StartGameStartCountDown(GameEventCountDown gameEventCountDown)
    {
        // A null countdown is ignored, leaving any countdown already on screen as it is.
        if (null == gameEventCountDown) return;

        if (null != gameStartCounterGameOject)
        {
            gameStartCounterGameOject.SetActive(true);
            // Stopping every coroutine on the AssetParser before SetData keeps a countdown already
            // running on it from continuing alongside the new one.
            gameStartCounterGameOject.GetComponent<AssetParser>().StopAllCoroutines();
            gameStartCounterGameOject.GetComponent<AssetParser>().SetData(this, gameEventCountDown, null, null);
        }
    }

    /// <summary>
    /// Only the Continue button, whose command is "CONTINUE", opens the add-chips view. Cancel, a
    /// null info or a null command all do nothing.
    /// </summary>
    public void NoChipBalanceAlertDialogActionListener(AlertDialogInfo alertInfo)
    {
        if (null != alertInfo && null != alertInfo.command && alertInfo.command == "CONTINUE")
        {
            // show the add chips view
            OnClickAddChips();
        }

    }

    /// <summary>
    /// Handles the game event notifications related to odd, kick & punt, and, kick & punt return.
    /// </summary>
    /// <returns><c>true</c>, if game type is Game Event notification, is handled or <c>false</c> otherwise.</returns>
    /// <param name="gn">Gn.</param>
    /// <param name="pref">Pref.</param>
    protected override bool HandleGameEventNotifications(GameNotifications gn, string pref)
    {
        // Returns true for every key listed below except KR and PR. Those two report true only
        // when the user has no picks or chips left.
        bool isGameEvent = false;
        if (null != gn) 
        {
            string key = gn.Key;
            if (null != key && key.Length > 0)
            {
                // Each listed key first runs a shared lock: store the notification, block betting,
                // stop the ring animations, turn off repeat picks and close popups. The switch
                // below then adds per-key behaviour.
                if (key.Equals("REFUND") ||
                 key.Equals("OPT") ||
                 key.Equals("OPT") ||
                 key.Equals("PRP") ||
                 key.Equals("KRP") ||
                 key.Equals("KR") ||
                 key.Equals("PR"))
                {
                    isGameEvent = true;
                    gamePlayInfo.Gn = gn;
                    gamePlayInfo.IsBetAllowed = false;
                    PlayRingAnimation(false);
                    
                    // All five repeat-pick sets are switched off here, including offense and
                    // defense. EnableOrDisableRepeatPicks only clears the quick, team and player
                    // sets. This block is skipped entirely when the repeat button is absent.
                    if (null != repeatPicksBtn)
                    {
                        if ((null != gamePlayInfo.RepeatQuickPicks && gamePlayInfo.RepeatQuickPicks.IsEnabled))
                        {
                            gamePlayInfo.RepeatQuickPicks.IsEnabled = false;
                        }

                        if ((null != gamePlayInfo.RepeatTeamPicks && gamePlayInfo.RepeatTeamPicks.IsEnabled))
                        {
                            gamePlayInfo.RepeatTeamPicks.IsEnabled = false;
                        }

                        if ((null != gamePlayInfo.RepeatPlayerPicks && gamePlayInfo.RepeatPlayerPicks.IsEnabled))
                        {
                            gamePlayInfo.RepeatPlayerPicks.IsEnabled = false;
                        }

                        if ((null != gamePlayInfo.RepeatPlayerPicksOffense && gamePlayInfo.RepeatPlayerPicksOffense.IsEnabled))
                        {
                            gamePlayInfo.RepeatPlayerPicksOffense.IsEnabled = false;
                        }

                        if ((null != gamePlayInfo.RepeatPlayerPicksDefense && gamePlayInfo.RepeatPlayerPicksDefense.IsEnabled))
                        {
                            gamePlayInfo.RepeatPlayerPicksDefense.IsEnabled = false;
                        }
                    }

                    // With IsBetAllowed now false, this takes the disable branch: it clears the
                    // repeat flags, reverses the button's rotation tween and disables the button.
                    EnableOrDisableRepeatPicks();

                    CloseAllPopups();

                    // In SOC mode, KR and PR leave the pick lock hidden while the other keys show
                    // it. In any other mode, every listed key shows the lock and also clears the
                    // static PickTypeCycleHandler.IsBetAllowed.
                    if (Constants.AppUserPlayMode == UserPlayMode.SOC)
                    {
                        if (!key.Equals("KR") && !key.Equals("PR"))
                        {
                            DisplayPickLock(true);
                        }
                        else
                        {
                            DisplayPickLock(false);
                        }
                    }
                    else
                    {
                        EnableOrDisableRepeatPicks();

                        DisplayPickLock(true);

                        PickTypeCycleHandler.IsBetAllowed = false;
                    }
                }



                // The switch only has cases for the listed keys. The shared lock above has already
                // run for each of them by this point.
                switch (key)
                {
                    #region KR and PR
                    case "KR":
                    case "PR":
                        // KR and PR start as not-handled. A PicksLeft of -1 passes the same test
                        // as a positive count. For example, FAN mode with 3 picks left but a chip
                        // balance of 0 fails the test, shows the NoPicks header and returns true.
                        // SOC mode with 3 picks left returns false.
                        isGameEvent = false;
                        if ((gamePlayInfo.PicksLeft > 0 || gamePlayInfo.PicksLeft == -1) && (Constants.AppUserPlayMode == UserPlayMode.SOC || (Constants.AppUserPlayMode == UserPlayMode.FAN && gamePlayInfo.ChipsBal > 0)))
                        {
                            // picks and chips are available, nothing to lock
                        }
                        else
                        {
                            isGameEvent = true;
                            ShowGameHeaderNotification(HeaderNotificationType.NoPicks, string.Empty, string.Empty, null, -1, true);
                        }
                    
                        break;
                    #endregion
                    #region Refund
                    case "REFUND":
                        // REFUND shows the same notification popup as the lifecycle keys, then
                        // plays the notification's sound if one is named.
                        if (null != rootGO)
                        {
                            GameObject popupGO = Resources.Load("GameNotificationPopup") as GameObject;
                            if (null != popupGO)
                            {
                                popupGO = NGUITools.AddChild(rootGO, popupGO);
                                popupGO.transform.localScale = new Vector3(1f, 1f, 1f);

                                GameNotificationPopupHandler handler = popupGO.GetComponent<GameNotificationPopupHandler>();
                                if (null != handler)
                                {
                                    gn.PopupCloseListener = GameNotificationsPopupClosedListener;
                                    handler.SendMessage("ShowNotification", gn);

                                    // play the sound
                                    if (null != gn.Sound && gn.Sound.Length > 0)
                                    {
                                        // The sound name is mapped to a resource path and loaded
                                        // as an AudioClip. It replaces the clip on this object's
                                        // AudioSource, and nothing plays if either the source or
                                        // the clip is missing.
                                        string soundFile = GarsaVikSounds.Get(gn.Sound);
                                        if (null != soundFile && soundFile.Length > 0)
                                        {
                                            AudioClip audioClip = (AudioClip)Resources.Load(soundFile, typeof(AudioClip));
                                            if (null != GetComponent<AudioSource>() && null != audioClip)
                                            {
                                                GetComponent<AudioSource>().clip = audioClip;
                                                GetComponent<AudioSource>().Play();
                                            }
                                        }
                                    }

                                }
                            }
                        }

                        break;
                    #endregion
                    #region PRP and KRP
                    case "PRP":
                    case "KRP":
                        // Kick or punt return odds are requested only in SOC mode with picks left.
                        // The request uses the team category "T" and the pick code "TPR" for PRP
                        // or "TKR" for KRP. In FAN mode, or with no picks left, the return picks
                        // are closed instead.
                        if ((gamePlayInfo.PicksLeft > 0 || gamePlayInfo.PicksLeft == -1) && Constants.AppUserPlayMode == UserPlayMode.SOC)
                        {
                            PlayFieldRequest kickRetPlayFld = new PlayFieldRequest();
                            // The session token is read from PlayerPrefs under "SESID" and sent
                            // along with the user name and game id.
                            kickRetPlayFld.garsaVikToken = PlayerPrefs.GetString("SESID");
                            kickRetPlayFld.userName = gamePlayInfo.UserName;
                            kickRetPlayFld.userGameId = gamePlayInfo.UserGameId;
                            kickRetPlayFld.pc = "T";
                            if (key.Equals("PRP")) {
                                kickRetPlayFld.pp = "TPR";
                            } else {
                                kickRetPlayFld.pp = "TKR";
                            }
                            kickRetPlayFld.gn = gn;

                            // When Constants.isTestLocal is set, no request is sent, so
                            // GetKickOrPuntReturnPicksListener is never called.
                            if (!Constants.isTestLocal) {
                                SendPlayFieldRequest.GetOdds(kickRetPlayFld, GetKickOrPuntReturnPicksListener);
                            }
                        }
                        else
                        {
                            OnClickCloseKickOrPuntReturnPicks(gn);
                        }
                        
                        break;
                    #endregion
                    #region OPT
                    // For OPT, odds for pick code "TPA" are requested only in SOC mode with picks
                    // left. In any other case nothing happens beyond the shared lock.
                    case "OPT":
                        if (gamePlayInfo.PicksLeft > 0 || gamePlayInfo.PicksLeft == -1)
                        {
                            if (Constants.AppUserPlayMode == UserPlayMode.SOC)
                            {
                                PlayFieldRequest patPlayFld = new PlayFieldRequest();
                                patPlayFld.garsaVikToken = PlayerPrefs.GetString("SESID");
                                patPlayFld.userName = gamePlayInfo.UserName;
                                patPlayFld.userGameId = gamePlayInfo.UserGameId;
                                patPlayFld.pc = "T";
                                patPlayFld.pp = "TPA";
                                patPlayFld.gn = gn;

                                if (!Constants.isTestLocal)
                                {
                                    SendPlayFieldRequest.GetOdds(patPlayFld, GetPATPicksListener);
                                }
                            }
                        }
                        break;
                    #endregion
                }
            }
        }

        return isGameEvent;
    }

    /// <summary>
    /// Handles the drive picks handler.
    /// </summary>
    /// <param name="gn">Gn.</param>
    protected override void DrivePicksHandler(GameNotifications gn)
    {
        // The drive picks state is created only once, so earlier accumulated totals and the header
        // object survive. Only the stored notification is replaced.
        if (null == gamePlayInfo.DrivePicks)
        {
            gamePlayInfo.DrivePicks = new DrivePicksInfo();
        }
        
        gamePlayInfo.DrivePicks.Gn = gn;

        ShowDrivePicks();
    }

    

    /// <summary>
    /// Call back listener for prop picks button in header
    /// </summary>
    public void OnClickPropPicks()
    {
        // Switches to the prop picks screen.
        ChangeScreen (GameScreen.PropPick);
    }

    /// <summary>
    /// Call back listener for drive picks button in header
    /// </summary>
    public void OnClickDrivePicks()
    {
        // A fetch happens only when the current screen's fetch flag is set. A DP notification sets
        // both flags, and GetDrivePicksListener clears the one matching the response. Any other
        // case, including screens other than team or player picks, just shows the cached drive
        // picks.
        if ((gameScreen.Equals(GameScreen.TeamPick) && gamePlayInfo.IsGetTeamDrivePicks) 
            || (gameScreen.Equals(GameScreen.PlayerPick) && gamePlayInfo.IsGetPlayerDrivePicks))
        {
            // Opens the loading dialog. GetDrivePicksListener hides it on every path.
            StatusDialog.GetPicks();
            
            PlayFieldRequest playFld = new PlayFieldRequest();
            playFld.garsaVikToken = PlayerPrefs.GetString("SESID");
            playFld.userName = gamePlayInfo.UserName;
            playFld.userGameId = gamePlayInfo.UserGameId;

            // The request asks for drive picks ("DP") rather than the play field. Its category is
            // "T" on the team screen and "P" on the player screen.
            playFld.Type = "DP";
            playFld.IsPlyfld = false;
            if (gameScreen.Equals(GameScreen.TeamPick))
            {
                playFld.pc = "T";
            }
            else
            {
                playFld.pc = "P";
            }

            SendPlayFieldRequest.GetPicks(playFld, GetDrivePicksListener);
        }
        else
        {
            ShowDrivePicks();
        }
    }

    /// <summary>
    /// Call back listener for Team Drive picks and Player Drive picks.
    /// </summary>
    /// <param name="response">Response.</param>
    void GetDrivePicksListener(HTTPResponse response)
    {
        switch (response.responseStatus)
        {
            case ResponseStatus.Success:
                // When neither fetch flag is set, the response is discarded without being added. A
                // response arriving after both flags were cleared therefore cannot add its amounts
                // a second time.
                if (!gamePlayInfo.IsGetTeamDrivePicks && !gamePlayInfo.IsGetPlayerDrivePicks)
                {
                    StatusDialog.HideGetPicks();
                    return;
                }

                // A null parse result falls through to the alert branch below, which shows an
                // alert only if the response carries one.
                PlayFieldResponse playFldResponse = PlayFieldResponse.JSONToPlayField(response.responseData);
                if (null != playFldResponse)
                {
                    if (gamePlayInfo.IsGetPlayerDrivePicks || gamePlayInfo.IsGetTeamDrivePicks)
                    {
                        if (null == gamePlayInfo.DrivePicks)
                        {
                            gamePlayInfo.DrivePicks = new DrivePicksInfo();
                        }

                        gamePlayInfo.DrivePicks.Pc = playFldResponse.Pc;
                        Dictionary<string, double> picksAccumulation = null;

                        // A category of "T" fills the team totals, and any other value fills the
                        // player totals. Only that screen's fetch flag is cleared, so the other
                        // screen still fetches next time.
                        if (playFldResponse.Pc.Equals("T"))
                        {
                            gamePlayInfo.IsGetTeamDrivePicks = false;
                            if (null == gamePlayInfo.DrivePicks.TeamPicksBetAmtAccumulation)
                            {
                                gamePlayInfo.DrivePicks.TeamPicksBetAmtAccumulation = new Dictionary<string, double>();
                            }
                        
                            picksAccumulation = gamePlayInfo.DrivePicks.TeamPicksBetAmtAccumulation;
                            if (gamePlayInfo.IsUpdateT)
                            {
                                // When the team list is marked stale, the same response is also
                                // passed to TeamPicksListener.
                                TeamPicksListener(response);
                            }
                        }
                        else
                        {
                            gamePlayInfo.IsGetPlayerDrivePicks = false;
                            if (null == gamePlayInfo.DrivePicks.PlayerDrivePicksAccumulation)
                            {
                                gamePlayInfo.DrivePicks.PlayerDrivePicksAccumulation = new Dictionary<string, double>();
                            }

                            picksAccumulation = gamePlayInfo.DrivePicks.PlayerDrivePicksAccumulation;
                            if (gamePlayInfo.IsUpdateP)
                            {
                                PlayerPicksListener(response);
                            }
                        }

                        // Each pick's amount is added to the running total for its pick code. For
                        // example, if the totals hold 10 for a code and the response brings 5 for
                        // it, the entry is removed and re-added as 15. A code not yet seen is
                        // added with just its own amount.
                        if (null != playFldResponse.Picks)
                        {
                            List<PickItem> picks = playFldResponse.Picks.PickItems;
                            foreach (PickItem pickItem in picks)
                            {
                                double amt = pickItem.Pa;
                                string pickCode = null;
                                pickCode = pickItem.Pp;

                                if (picksAccumulation.ContainsKey(pickCode))
                                {
                                    double amountPerPickCode = 0;
                                    picksAccumulation.TryGetValue(pickCode, out amountPerPickCode);
                                    amt += amountPerPickCode;

                                    picksAccumulation.Remove(pickCode);
                                }
                                picksAccumulation.Add(pickCode, amt);
                            }
                        }

                        ShowDrivePicks();
                    }
                   
                }
                else if (null != response.alertinfo)
                {
                    // A success response that could not be parsed but carries an alert is shown
                    // with the network manager's action listener attached. The Fail and
                    // ServerError paths show their alert without attaching it.
                    response.alertinfo.actionCB = NetworkConnectionManager.AlertDialogActionListener;
                    AlertDialog.Instance.Create(response.alertinfo);
                }
                break;

            case ResponseStatus.Fail:
            case ResponseStatus.ServerError:
                if (null != response.alertinfo)
                {
                    AlertDialog.Instance.Create(response.alertinfo);
                }
                break;
        }

        // Hides the loading dialog for every status, including ones with no case. Only the early
        // return above hides it on its own.
        StatusDialog.HideGetPicks();
    }

    /// <summary>
    /// Show Drive picks/fans pickled accumulation
    /// </summary>
    void ShowDrivePicks()
    {
        // The repeat button is disabled whenever drive picks are shown, even if no drive picks
        // state exists yet.
        if (null != repeatPicksBtn)
        {
            repeatPicksBtn.isEnabled = false;
        }

        if (null != gamePlayInfo.DrivePicks)
        {
            // The category follows the current screen. On any screen other than team or player
            // picks, the category from the last response is kept.
            if (gameScreen.Equals(GameScreen.TeamPick))
            {
                gamePlayInfo.DrivePicks.Pc = "T";
            }
            else if (gameScreen.Equals(GameScreen.PlayerPick))
            {
                gamePlayInfo.DrivePicks.Pc = "P";
            }

            // Show drive count if the drive picks header already exists or a drive picks game has
            // already shown it (there, closing the header keeps IsDrivePicksShowing)
            if(null != gamePlayInfo.DrivePicks.DrivePicksGo || (gamePlayInfo.DrivePicks.IsDrivePicksShowing &&
                null != gamePlayInfo.UserGamePlayType && gamePlayInfo.UserGamePlayType.Equals("DRIVEPICKS"))){
                StartDrivePicks();
            }
            else
            {
                // First showing: the regular coin selectors are hidden and the header prefab is
                // added under rootGO. Every button tagged CloseBtn, including ones on inactive
                // children, is then wired to OnClickCloseDrivePicks before the drive starts.
                GameObject prefabGO = Resources.Load("DrivePicksHeader") as GameObject;
                if (null != prefabGO)
                {
                    ActivateRegularPicks(false);
                    gamePlayInfo.DrivePicks.DrivePicksGo = NGUITools.AddChild(rootGO, prefabGO);
                    
                    if(null != gamePlayInfo.DrivePicks.DrivePicksGo)
                    {
                        Component[] buttonComponents = gamePlayInfo.DrivePicks.DrivePicksGo.GetComponentsInChildren<UIButton>(true);
                        if (null != buttonComponents)
                        {
                            UIButton button = null;
                            foreach (Component component in buttonComponents)
                            {
                                button = component as UIButton;

                                if (button.tag != null && button.tag.Equals("CloseBtn"))
                                {
                                    // The EventDelegate names its target method as a string, so
                                    // renaming OnClickCloseDrivePicks would silently break the
                                    // close button.
                                    EventDelegate del = new EventDelegate(this, "OnClickCloseDrivePicks");
                                    del.AttachTo(button.onClick);
                                }
                            }
                        }

                        StartDrivePicks();
                    }
                }
            }

            if (null != drivePicksBtn)
            {
                // The header's drive picks button stays disabled while drive picks are shown.
                // HandleCloseDrivePicks re-enables it.
                drivePicksBtn.isEnabled = false;
            }
        }
    }

    /// <summary>
    /// Closes any open submit screen first, then collapses the drive picks header through its
    /// DrivePicksHandler component. The header is assumed to carry that component.
    /// </summary>
    public override void DenyDrivePicksListener(System.Object obj)
    {
        // If the submit screen(regular or Qp) is open then submit screen popup must be closed prior to the other popups
        if (submitBet.activeSelf || quickPicksSubmitBet.activeSelf)
        {
            OnClickCloseSubmitBetScreen();
        }

        if (null != gamePlayInfo.DrivePicks &&  null != gamePlayInfo.DrivePicks.DrivePicksGo)
        {
            DrivePicksHandler drivePickHandler =gamePlayInfo.DrivePicks.DrivePicksGo.GetComponent<DrivePicksHandler>();
            drivePickHandler.ChangeHeaderBrief(false);
        }
    }

    public void OnClickCloseDrivePicks()
    {
        // A confirmation popup is shown only when drive picks came from a notification, betting on
        // them is allowed, and neither total dictionary has any entries, meaning no drive pick was
        // made. Every other case closes straight away.
        if (null != gamePlayInfo.DrivePicks && null != gamePlayInfo.DrivePicks.Gn && gamePlayInfo.DrivePicks.IsBetAllowed) 
        {
            if ((null == gamePlayInfo.DrivePicks.TeamPicksBetAmtAccumulation || gamePlayInfo.DrivePicks.TeamPicksBetAmtAccumulation.Count <= 0) &&
                (null == gamePlayInfo.DrivePicks.PlayerDrivePicksAccumulation || gamePlayInfo.DrivePicks.PlayerDrivePicksAccumulation.Count <= 0))
            {

                GameObject prefabGO = Resources.Load("DrivePicks_Close_PopUp") as GameObject;

                if (null != prefabGO) {
                    
                    GameObject GO = NGUITools.AddChild(rootGO, prefabGO);
                    UIButton [] buttonComponents = GO.GetComponentsInChildren<UIButton>();
                    
                    foreach (Component component in buttonComponents) {

                        // On the popup, CloseBtn confirms the close. MakePicksBtn calls
                        // OnClickPopupClose, which leaves the user in drive picks.
                        if (component.CompareTag ("CloseBtn")) {

                            UIButton button = component as UIButton;
                            EventDelegate del = new EventDelegate (this, "HandleCloseDrivePicks");
                            del.AttachTo (button.onClick);

                        } else if (component.CompareTag ("MakePicksBtn")) {

                            UIButton button = component as UIButton;
                            EventDelegate del = new EventDelegate (this, "OnClickPopupClose");
                            // The popup object itself is bound as the delegate's first parameter,
                            // so OnClickPopupClose receives this exact popup to close.
                            del.parameters [0].value = GO;
                            del.AttachTo (button.onClick);
                        }
                    }    
                }            
                
            }
            else
            {
                HandleCloseDrivePicks();
            }
        }
        else
        {
            HandleCloseDrivePicks();
        }
    }

    /// <summary>
    /// Handle the logic to enable or disable repeat picks button
    /// </summary>
    void EnableOrDisableRepeatPicks()
    {
        // While betting is allowed, the repeat button mirrors the current screen's repeat flag. On
        // a screen without a matching flag, its rotation tween plays in reverse and the button is
        // disabled. When betting is blocked, the quick, team and player flags are cleared and the
        // button is turned off.
        if (gamePlayInfo.IsBetAllowed)
        {
            if ((gameScreen.Equals(GameScreen.QuickPicks) || 
                gameScreen.Equals(GameScreen.ShortQuickPicks)) && 
                null != gamePlayInfo.RepeatQuickPicks && 
                null != repeatPicksBtn)
            {   
                repeatPicksBtn.isEnabled = gamePlayInfo.RepeatQuickPicks.IsEnabled;
                
            }else
            if (gameScreen.Equals(GameScreen.TeamPick) && null != gamePlayInfo.RepeatTeamPicks && null != repeatPicksBtn)
            {
                repeatPicksBtn.isEnabled = gamePlayInfo.RepeatTeamPicks.IsEnabled;
            }else
            if (gameScreen.Equals(GameScreen.PlayerPick) && null != gamePlayInfo.RepeatPlayerPicks && null != repeatPicksBtn)
            {
                repeatPicksBtn.isEnabled = gamePlayInfo.RepeatPlayerPicks.IsEnabled;
            }
            else
            {
                if (null != repeatPicksBtn)
                {
                    TweenRotation rotation = repeatPicksBtn.GetComponentInChildren<TweenRotation>();
                    if (null != rotation)
                    {
                        rotation.PlayReverse();
                    }
                }
                    
                // Reached only while betting is allowed.
                if (null != repeatPicksBtn)
                {
                    repeatPicksBtn.isEnabled = false;
                }
            }
        }
        else
        {
            if (null != gamePlayInfo.RepeatQuickPicks)
            {
                gamePlayInfo.RepeatQuickPicks.IsEnabled = false;
            }

            if (null != gamePlayInfo.RepeatTeamPicks)
            {
                gamePlayInfo.RepeatTeamPicks.IsEnabled = false;
            }

            if (null != gamePlayInfo.RepeatPlayerPicks)
            {
                gamePlayInfo.RepeatPlayerPicks.IsEnabled = false;
            }

            if (null != repeatPicksBtn)
            {
                TweenRotation rotation = repeatPicksBtn.GetComponentInChildren<TweenRotation>();
                if (null != rotation)
                {
                    rotation.PlayReverse();
                }
            }
            if (null != repeatPicksBtn)
            {
                repeatPicksBtn.isEnabled = false;
            }
        }
    }

    private void HandleCloseDrivePicks()
    {
        // Runs first so any submit screen is closed and the header collapsed before the drive
        // picks are torn down.
        DenyDrivePicksListener(null);

        // close the popup, if any
        GameObject popupGO = JalvabexUtils.GoWithTag("DrivePicksClosePopup");
        if (null != popupGO)
        {
            NGUITools.DestroyImmediate(popupGO);
        }

        CloseDrivePicks ();
        
        // In a drive-picks-only game the regular picks stay hidden. Otherwise they come back, and
        // the drive picks button is re-enabled except on the prop picks screen.
        if (null == gamePlayInfo.UserGamePlayType || !gamePlayInfo.UserGamePlayType.Equals("DRIVEPICKS"))
        {
            ActivateRegularPicks(true);
            
            // Enable drive pick button
            if (null != drivePicksBtn && null != gamePlayInfo.DrivePicks && gameScreen != GameScreen.PropPick)
            {
                drivePicksBtn.isEnabled = true;
            }

            EnableOrDisableRepeatPicks();
        }
    }

    private void ClearDrivePicksNotification()
    {
        // Clearing the stored notification makes OnClickCloseDrivePicks skip its confirmation
        // check and close straight away.
        if (null != gamePlayInfo.DrivePicks && null != gamePlayInfo.DrivePicks.Gn)
        {
            gamePlayInfo.DrivePicks.Gn = null;
        }
    }

    public override void ActivateRegularPicks(bool isActive)
    {
        // Shows or hides every coin selection object held in regularPicksCoinGo, skipping null
        // entries. It is called with false when the drive picks header appears and with true when
        // it closes.
        foreach (string key in regularPicksCoinGo.Keys)
        {
            GameObject coinsSelectionGo = null;
            if (regularPicksCoinGo.TryGetValue(key, out coinsSelectionGo))
            {
                if (null != coinsSelectionGo)
                {
                    coinsSelectionGo.SetActive(isActive);
                }
            }
        }
    }

    /// <summary>
    /// Call back listener to gauge the popup has been closed by user for the game notification(s)
    /// </summary>
    /// <param name="gn">Gn.</param>
    void GameNotificationsPopupClosedListener(GameNotifications gn)
    {
        if (null != gn)
        {
            // After a popup closes, its header text is raised as a header notice with the
            // notification's sound. This is skipped for KR and PR keys and for an empty header.
            if (!gn.Key.Equals("KR") && !gn.Key.Equals("PR"))
            {
                if (null != gn.Header && gn.Header.Length > 0)
                {
                    ShowGameHeaderNotification(HeaderNotificationType.Notif, gn.Header, string.Empty, gn.Sound, -1, true);
                }
            }
        }
    }

    private void DestroyGameNotificationMessage()
    {
        // Removes the object found under the "GameNotificationPopup" tag, if there is one.
        GameObject popupGO = JalvabexUtils.GoWithTag("GameNotificationPopup");
        if (null != popupGO)
        {
            NGUITools.DestroyImmediate(popupGO);
        }
    }

    /// <summary>
    /// Play or stops animation on the quick pick, team pick and player pick ring.
    /// </summary>
    /// <param name="activate">If set to <c>true</c> activate.</param>
    void PlayRingAnimation(bool activate)
    {
        // Enable the tweener / animation for quick picks, team picks and player picks rings
        if (Constants.AppUserPlayMode == UserPlayMode.SOC)
        {
            // In SOC mode only, the sprite animations under the quick, team and player rings are
            // switched together with their buttons. Inactive children are included, and each
            // animated object is expected to carry a UIButton.
            UISpriteAnimation_StartDelay[] quickBgAnimations = quickPicks.GetComponentsInChildren<UISpriteAnimation_StartDelay>(true);
            UISpriteAnimation_StartDelay[] teamBgAnimations = teamPick.GetComponentsInChildren<UISpriteAnimation_StartDelay>(true);
            UISpriteAnimation_StartDelay[] playerBgAnimations = playerPick.GetComponentsInChildren<UISpriteAnimation_StartDelay>(true);

            if (null != quickBgAnimations)
            {
                foreach (UISpriteAnimation_StartDelay item in quickBgAnimations)
                {
                    item.enabled = activate;
                    item.gameObject.GetComponent<UIButton>().isEnabled = activate;
                }
            }

            if (null != teamBgAnimations)
            {
                foreach (UISpriteAnimation_StartDelay item in teamBgAnimations)
                {
                    item.enabled = activate;
                    item.gameObject.GetComponent<UIButton>().isEnabled = activate;
                }
            }

            if (null != playerBgAnimations)
            {
                foreach (UISpriteAnimation_StartDelay item in playerBgAnimations)
                {
                    item.enabled = activate;
                    item.gameObject.GetComponent<UIButton>().isEnabled = activate;
                }

            }
        }

        // On the short quick picks screen, only deactivation changes the footer, showing repeat
        // and hiding submit, while activation leaves it untouched. On any other screen, repeat is
        // always shown and submit hidden.
        if (GameScreen.ShortQuickPicks.Equals(gameScreen))
        {
            if (!activate)
            {
                _footerRepeatPick.SetActive(!activate);
                _footerSubmitPick.SetActive(activate);
            }

        }
        else 
        {
            _footerRepeatPick.SetActive(true);
            _footerSubmitPick.SetActive(false);
        }

        // The picks-locked window is the inverse of activation: it is shown when the rings stop
        // and hidden when they start.
        ShowPicksLockedDisableWindow(!activate);
    }

    /// <summary>
    /// Shows the picks locked disable window.
    /// </summary>
    /// <param name="isShow">If set to <c>true</c> is show.</param>
    private void ShowPicksLockedDisableWindow(bool isShow)
    {
        picksLockSprite.SetActive(isShow);
    }
}
