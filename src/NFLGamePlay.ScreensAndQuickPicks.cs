/*
 * Switches the NFL gameplay view among the quick-picks, short quick-picks, team, player, prop and
 * bet-submit screens, and fills the quick-pick screens from server responses. A swipe starts a
 * slide from one pick screen to its neighbour, ChangeScreen shows one requested screen and hides
 * the rest, and both record the result in the shared gameScreen field. ChangeScreen also applies
 * the quick-picks A/B variant, which can set lockSwipeByVariant, the flag that blocks swipes and
 * hides the chevrons. When a screen's update flag in gamePlayInfo is set, ChangeScreen calls
 * GetPicks, whose category code picks the listener that later fills that screen from the response.
 */
using System.Collections.Generic;
using GarsaVik;
using GarsaVik.Asset;
using GarsaVik.GameData;
using GarsaVik.Notifications;
using UnityEngine;
using GarsaVik.GamePlay;
using System;
using System.Text;

public partial class NFLGamePlay : AbstractGamePlay
{
    /// <summary>
    /// Starts a slide between pick screens. Swiping left moves through QuickPicks, TeamPick,
    /// PlayerPick, PropPick and back to QuickPicks; swiping right goes the other way. The current
    /// screen becomes moveobject and slides toward targetPosition, while the neighbour is activated
    /// off-screen as moveobject0 on the opposite side.
    /// </summary>
    private void swipeScreen(bool isRight)
    {
        // A finished game ignores swipes entirely, before any popup lookup is done.
        if (gamePlayInfo.IsGameOver)
            return;

        // Each popup is looked up by tag on every swipe; a null result just means that popup does
        // not block the swipe.
        GameObject alertDialog = JalvabexUtils.GoWithTag("AlertDialog") ;
        GameObject StatusPopupDialog = JalvabexUtils.GoWithTag("ProgressStatus");
        GameObject dialog2 = JalvabexUtils.GoWithTag("GetPicksProgressStatus");
        GameObject notificationPopup = JalvabexUtils.GoWithTag("AddChipsPopUp");
        GameObject inviteFriendsPopup = JalvabexUtils.GoWithTag("InviteFriendsPopup");    
        GameObject gameNotificationPopup = JalvabexUtils.GoWithTag("GameNotificationPopup");
        GameObject expandedView = JalvabexUtils.GoWithTag("PlayRecapOrHistoryExpandView");
        GameObject kickOrPuntPicksPopup = JalvabexUtils.GoWithTag("KickOrPuntReturnPicksPopup");
        GameObject popupPicksPopup = JalvabexUtils.GoWithTag("PopupPicksPopup");

        // Any open dialog, submit overlay, expanded recap view, enabled chat or variant lock
        // cancels the swipe. The kick/punt and popup-picks entries block whenever their lookup
        // returns an object, with no activeSelf check.
        if (lockSwipeByVariant ||
            (alertDialog != null && alertDialog.activeSelf) ||
            (StatusPopupDialog != null && StatusPopupDialog.activeSelf) ||
            (dialog2 != null && dialog2.activeSelf) || 
            (inviteFriendsPopup != null && inviteFriendsPopup.activeSelf) || 
            (notificationPopup != null && notificationPopup.activeSelf) || 
            (gameNotificationPopup != null && gameNotificationPopup.activeSelf) ||
            (submitBet != null && submitBet.activeSelf) ||
            (quickPicks != null && quickPicksSubmitBet.activeSelf) ||
            (expandedView != null && expandedView.activeSelf) ||
            kickOrPuntPicksPopup != null ||
            popupPicksPopup != null ||
            Chat_StoringJoinUserValues.Instance.IsChatEnabled ||
            (_FantasySwitchGamepopup != null && _FantasySwitchGamepopup.activeSelf)) {
            return;
        }
        // The if/else-if order means at most one branch runs, and the first active screen in the
        // order QuickPicks, TeamPick, PlayerPick, PropPick is the one treated as current.
        if (isRight) {
            // Every branch also requires both moveright and moveleft to be false, so a swipe made
            // while a slide is already under way starts nothing.
            if (quickPicks.activeSelf && !moveright && !moveleft) {
                // A right swipe sends the outgoing screen toward x = 655 and parks the incoming
                // one at x = -655, so the two move in step toward the right.
                targetPosition = new Vector3(655, 0, 0);
                targetPosition0 = new Vector3(6.65f, 0, 0);
                moveobject = quickPicks;

                // The incoming screen and its reward object are switched on before the slide so
                // they are visible as they move in, and gameScreen already names the new screen.
                propPick.SetActive (true);
                propPickRewardGO.SetActive (true);
                gameScreen = GameScreen.PropPick;
                propPick.transform.localPosition = new Vector3 (-655, 0, 0);
                moveobject0 = propPick;
                moveright = true;

                // The swipe sound is assigned and played on this object's AudioSource only when a
                // branch actually starts a slide.
                GetComponent<AudioSource> ().clip = swipesound;
                GetComponent<AudioSource> ().Play ();
            } else if (teamPick.activeSelf && !moveright && !moveleft) {
                targetPosition = new Vector3(655, 0, 0);
                targetPosition0 = new Vector3(6.65f, 0, 0);
                moveobject = teamPick;

                quickPicks.SetActive (true);
                quickPicksRewardGO.SetActive (true);
                gameScreen = GameScreen.QuickPicks;
                quickPicks.transform.localPosition = new Vector3 (-655, 0, 0);
                moveobject0 = quickPicks;
                moveright = true;

                GetComponent<AudioSource> ().clip = swipesound;
                GetComponent<AudioSource> ().Play ();
            } else if (playerPick.activeSelf && !moveright && !moveleft) {
                targetPosition = new Vector3(655, 0, 0);
                targetPosition0 = new Vector3(6.65f, 0, 0);
                moveobject = playerPick;

                teamPick.SetActive (true);
                teamPickRewardGO.SetActive (true);
                gameScreen = GameScreen.TeamPick;
                teamPick.transform.localPosition = new Vector3 (-655, 0, 0);
                moveobject0 = teamPick;
                moveright = true;

                GetComponent<AudioSource> ().clip = swipesound;
                GetComponent<AudioSource> ().Play ();
            } else if (propPick.activeSelf && !moveright && !moveleft) {
                targetPosition = new Vector3(655, 0, 0);
                targetPosition0 = new Vector3(6.65f, 0, 0);
                moveobject = propPick;

                playerPick.SetActive (true);
                playerPickRewardGO.SetActive (true);
                gameScreen = GameScreen.PlayerPick;
                playerPick.transform.localPosition = new Vector3 (-655, 0, 0);
                moveobject0 = playerPick;
                moveright = true;

                GetComponent<AudioSource> ().clip = swipesound;
                GetComponent<AudioSource> ().Play ();
            }
        } else {
            // A left swipe mirrors the right one: the outgoing screen heads to x = -655 and the
            // incoming one starts at x = 655. From QuickPicks the next screen is TeamPick.
            if (quickPicks.activeSelf && !moveright && !moveleft) {
                targetPosition = new Vector3(-655, 0, 0);
                targetPosition0 = new Vector3(-6.65f, 0, 0);
                moveobject = quickPicks;

                teamPick.SetActive (true);
                teamPickRewardGO.SetActive (true);
                gameScreen = GameScreen.TeamPick;
                teamPick.transform.localPosition = new Vector3 (655, 0, 0);
                moveobject0 = teamPick;
                moveleft = true;

                GetComponent<AudioSource> ().clip = swipesound;
                GetComponent<AudioSource> ().Play ();
            }
            else if (teamPick.activeSelf && !moveright && !moveleft) {
                targetPosition = new Vector3(-655, 0, 0);
                targetPosition0 = new Vector3(-6.65f, 0, 0);
                moveobject = teamPick;

                playerPick.SetActive (true);
                playerPickRewardGO.SetActive (true);
                gameScreen = GameScreen.PlayerPick;
                playerPick.transform.localPosition = new Vector3 (655, 0, 0);
                moveobject0 = playerPick;
                moveleft = true;

                GetComponent<AudioSource> ().clip = swipesound;
                GetComponent<AudioSource> ().Play ();
            }
            else if (playerPick.activeSelf && !moveright && !moveleft) {
                targetPosition = new Vector3(-655, 0, 0);
                targetPosition0 = new Vector3(-6.65f, 0, 0);
                moveobject = playerPick;

                propPick.SetActive (true);
                propPickRewardGO.SetActive (true);
                gameScreen = GameScreen.PropPick;
                propPick.transform.localPosition = new Vector3 (655, 0, 0);
                moveobject0 = propPick;
                moveleft = true;

                GetComponent<AudioSource> ().clip = swipesound;
                GetComponent<AudioSource> ().Play ();
            }
            else if (propPick.activeSelf && !moveright && !moveleft) {
                targetPosition = new Vector3(-655, 0, 0);
                targetPosition0 = new Vector3(-6.65f, 0, 0);
                moveobject = propPick;

                quickPicks.SetActive (true);
                quickPicksRewardGO.SetActive (true);
                gameScreen = GameScreen.QuickPicks;
                quickPicks.transform.localPosition = new Vector3 (655, 0, 0);
                moveobject0 = quickPicks;
                moveleft = true;

                GetComponent<AudioSource> ().clip = swipesound;
                GetComponent<AudioSource> ().Play ();
            }
        }
    }
    /// <summary>
    /// Reports which screen is showing by testing activeSelf in a fixed priority order. Because the
    /// QP submit overlay is checked before quickPicks, SubmitBetQP is returned when both are
    /// active. SubmitBet comes last, so it is returned only when no pick screen is active. With
    /// nothing active the result is GameScreen.NONE.
    /// </summary>
    private GameScreen GetActiveView()
    {
        if (quickPicksSubmitBet.activeSelf) {
			return GameScreen.SubmitBetQP;
		} else if (quickPicks.activeSelf) {
            return GameScreen.QuickPicks;
        } else if (teamPick.activeSelf) {
            return GameScreen.TeamPick;
        } else if (playerPick.activeSelf) {
            return GameScreen.PlayerPick;
        } else if (propPick.activeSelf) {
            return GameScreen.PropPick;
        } else if (submitBet.activeSelf) {
            return GameScreen.SubmitBet;
        }
        return GameScreen.NONE;
    }
    /// <summary>
    /// Shows one screen and hides the others through a chain of independent if/else blocks, one per
    /// screen. Each block either activates and centres its screen or deactivates it, so a later
    /// block can override what an earlier one did. SubmitBetQP runs the quick-picks block as well,
    /// which leaves quick picks showing under the QP submit overlay.
    /// </summary>
    public void ChangeScreen(GameScreen screen)
    {
        // The requested screen name is saved to PlayerPrefs under "IngameScreenName" before any
        // view change, even when the request is later redirected to short quick picks.
        PlayerPrefs.SetString("IngameScreenName", screen.ToString());

        if (screen == GameScreen.QuickPicks ||
            screen == GameScreen.SubmitBetQP ||
            screen == GameScreen.ShortQuickPicks)
        {
            bool isSQPVariant = false;
            VariantInfo variantInfo= null;
            // If no quick-picks variant is found, the switch is skipped and lockSwipeByVariant
            // keeps whatever value it had.
            if (AB_Testing.tryGetVariantInfo(VariantComponentType.Quick_Picks, out variantInfo))
            {
                // QP1 and QP2 lock the bet area and swipes, QP3 changes nothing, SQP1 redirects to
                // the short layout and locks swipes, and any other key locks swipes. Nothing here
                // sets the flag back to false, so once locked it stays locked.
                switch (variantInfo.variantKey)
                {
                    case VariantKeys.QP1:
                    case VariantKeys.QP2:
                        LockBetArea(screen, variantInfo);
                        this.lockSwipeByVariant = true;
                        break;
                    case VariantKeys.QP3:
                        break;
                    case VariantKeys.SQP1:
                        //show short quick picks
                        isSQPVariant = true;
                        this.lockSwipeByVariant = true;
                        break;
                    default:
                         this. lockSwipeByVariant = true; //don't allow swipe if variant setting will come default
                        break;
                }
            }

            // Only the SQP1 variant shows the short layout. A request for ShortQuickPicks without
            // that variant falls through to the regular quick picks, and gameScreen becomes
            // QuickPicks.
            if (isSQPVariant)
            {
                if (!shortQuickPicks.activeSelf)
                {
                    shortQuickPicks.SetActive(true);
                }
                shortQuickPicks.transform.localPosition = new Vector3(0, 0, 0);
                shortQuickPicksRewardGO.SetActive(true);
                gameScreen = GameScreen.ShortQuickPicks;
                
                if (pageQuickPicks != null)
                    pageQuickPicks.SetActive(true);

                // Picks are fetched only while IsUpdateQP is set. The quick-picks listener clears
                // it, so returning to this screen reuses the labels already filled. The fetch uses
                // gameScreen as just assigned, so the short layout requests "SQP" and the regular
                // one "QP".
                if (gamePlayInfo.IsUpdateQP)
                {
                    GetPicks(gameScreen, 1);
                }
            }
            else
            {
                if (!quickPicks.activeSelf)
                {
                    quickPicks.SetActive(true);
                }
                quickPicks.transform.localPosition = new Vector3(0, 0, 0);
                quickPicksRewardGO.SetActive(true);
                gameScreen = GameScreen.QuickPicks;

                if (pageQuickPicks != null)
                    pageQuickPicks.SetActive(true);

                if (gamePlayInfo.IsUpdateQP)
                {
                    GetPicks(gameScreen, 1);
                }
            }

			// The picks-locked window is shown whenever betting is not allowed.
			ShowPicksLockedDisableWindow(!gamePlayInfo.IsBetAllowed);

            // The quick-picks button is disabled while its own screen is showing. Other screens
            // turn it back on only in SOC play mode.
            QuickPickBtn.isEnabled = false;

            // Quick picks never show the play-field lock overlay, whatever the user's Pro status.
            lockPlayFieldGo.SetActive(false);

            if (commonScreenElementGo != null)
                commonScreenElementGo.SetActive(true);

            if (nflScoreBoard != null)
                nflScoreBoard.SetActive(true);     
            
            // Repeat-picks availability is worked out again after each pick screen is shown.
            EnableOrDisableRepeatPicks();
        }
        else
        {
            if (pageQuickPicks != null)
                pageQuickPicks.SetActive(false);

            // The quick picks objects (regular and short) are hidden whenever any other screen is
            // requested.
            quickPicks.SetActive(false);
            quickPicksRewardGO.SetActive(false);
            shortQuickPicks.SetActive(false);
            shortQuickPicksRewardGO.SetActive(false);

            if (Constants.AppUserPlayMode == GarsaVik.LocationService.UserPlayMode.SOC)
                QuickPickBtn.isEnabled = true;
        }

        // Team picks: for non-Pro users the lock overlay is shown unless isScreenLock is set, in
        // which case it is hidden. For Pro users the overlay is left as it was.
        if (screen == GameScreen.TeamPick)
        {
            if (!gamePlayInfo.IsPro && isScreenLock) {
                lockPlayFieldGo.SetActive(false);
            } else if (!gamePlayInfo.IsPro) {
                lockPlayFieldGo.SetActive(true);
            }
            if (!teamPick.activeSelf)
            {
                teamPick.SetActive(true);
            }

			ShowPicksLockedDisableWindow(!gamePlayInfo.IsBetAllowed);

            teamPick.transform.localPosition = new Vector3(0, 0, 0);

            if (commonScreenElementGo != null)
                commonScreenElementGo.SetActive(true);

            if (nflScoreBoard != null)
                nflScoreBoard.SetActive(true);
            
            EnableOrDisableRepeatPicks();
            teamPickRewardGO.SetActive(true);
            // gameScreen is assigned here, after the screen is set up, and before the fetch below,
            // so the listener path sees the new screen.
            gameScreen = screen;
            
            if (pageTeam != null)
                pageTeam.SetActive(true);

            // The fetch for team picks is gated by IsUpdateT, in the same way quick picks are
            // gated by IsUpdateQP.
            if(gamePlayInfo.IsUpdateT)
            {
                GetPicks (screen, 1);
            }
        }
        else
        {
            if (pageTeam != null)
                pageTeam.SetActive(false);

            teamPick.SetActive(false);
            teamPickRewardGO.SetActive(false);
        }

        if (screen == GameScreen.PlayerPick)
        {
            if (!gamePlayInfo.IsPro && isScreenLock) {
                lockPlayFieldGo.SetActive(false);
            } else if (!gamePlayInfo.IsPro) {
                lockPlayFieldGo.SetActive(true);
            }
            if (!playerPick.activeSelf)
            {
                playerPick.SetActive(true);
            }

			ShowPicksLockedDisableWindow(!gamePlayInfo.IsBetAllowed);

            // The down, distance and yard-line element is shown only when no
            // TeamPicksPlayRecapScoreboardHandler sits under the common screen elements.
            if (ppDownToGoSideAndYlGo != null && 
                commonScreenElementGo.GetComponentsInChildren<TeamPicksPlayRecapScoreboardHandler>().Length == 0)
                ppDownToGoSideAndYlGo.gameObject.SetActive(true);

            playerPick.transform.localPosition = new Vector3(0, 0, 0);

            if (commonScreenElementGo != null)
                commonScreenElementGo.SetActive(true);
            
            // Unlike the team and prop screens, player picks hide the NFL scoreboard.
            if (nflScoreBoard != null)
                nflScoreBoard.SetActive(false);
     
            EnableOrDisableRepeatPicks();
            playerPickRewardGO.SetActive(true);
            gameScreen = screen;

            if (pagePlayer != null)
                pagePlayer.SetActive(true);

            if (gamePlayInfo.IsUpdateP)
            {
                GetPicks(screen, 1);
            }
        }
        else
        {
            if (pagePlayer != null)
                pagePlayer.SetActive(false);

            if (ppDownToGoSideAndYlGo != null)
                ppDownToGoSideAndYlGo.gameObject.SetActive(false);

            // When leaving player picks, the first recap scoreboard handler loses its reference to
            // the down and distance element, which has just been hidden.
            if (commonScreenElementGo != null && commonScreenElementGo.GetComponentsInChildren<TeamPicksPlayRecapScoreboardHandler>().Length > 0)
                commonScreenElementGo.GetComponentsInChildren<TeamPicksPlayRecapScoreboardHandler>()[0].ppDownToGoSideAndYlGo = null;

            playerPick.SetActive(false);
            playerPickRewardGO.SetActive(false);
        }

        if (screen == GameScreen.PropPick)
        {
            if (!gamePlayInfo.IsPro && isScreenLock) {
                lockPlayFieldGo.SetActive(false);
            } else if (!gamePlayInfo.IsPro) {
                lockPlayFieldGo.SetActive(true);
            }
            if (!propPick.activeSelf)
            {
                propPick.SetActive(true);
            }

			// Prop picks always close the picks-locked window, whatever IsBetAllowed says.
			ShowPicksLockedDisableWindow(false);

            propPick.transform.localPosition = new Vector3(0, 0, 0);

            if (commonScreenElementGo != null)
                commonScreenElementGo.SetActive(true);

            if (nflScoreBoard != null)
                nflScoreBoard.SetActive(true);

            propPickRewardGO.SetActive(true);
            gameScreen = screen;
            EnableOrDisableRepeatPicks();
            
            if (pagePropPicks != null)
                pagePropPicks.SetActive(true);

            // With no refetch pending, the coin animation is reset only when all of these hold:
            // there are accumulated bet amounts, their count differs from the number of regular
            // pick coins, and the notification key is "POPUP". For example, 3 accumulated amounts
            // against 2 coin objects with key "POPUP" triggers the call.
            if (gamePlayInfo.IsUpdatePP) {
                GetPicks (screen, 1);
            }
            else if (gamePlayInfo.BetAmtAccumulation != null &&
                gamePlayInfo.BetAmtAccumulation.Count > 0 &&
                gamePlayInfo.BetAmtAccumulation.Count != regularPicksCoinGo.Count &&
                gamePlayInfo.Gn != null && gamePlayInfo.Gn.Key != null &&
                gamePlayInfo.Gn.Key.Equals("POPUP")) {
                SetNoCoinAnimation(false, "REG", gamePlayInfo.BetAmtAccumulation);
            }
        }
        else
        {
            if (pagePropPicks != null)
                pagePropPicks.SetActive(false);

            propPick.SetActive(false);
            propPickRewardGO.SetActive(false);
        }

        // SubmitBet does not assign gameScreen, so gameScreen still names the screen the user came
        // from, and that screen decides which background appears.
        if (screen == GameScreen.SubmitBet)
        {
            if (!submitBet.activeSelf)
            {
                submitBet.SetActive(true);
            }
            if (nflScoreBoard != null)
                nflScoreBoard.SetActive(false);

            if (commonScreenElementGo != null)
                commonScreenElementGo.SetActive(false);

            submitBetTeamBg.SetActive(false);
            submitBetQuickPicksBg.SetActive(false);
            submitBetPlayerBg.SetActive(false);
            submitBetPropPicksBg.SetActive(false);

			// After TeamPick the team background is shown. Any screen other than QuickPicks,
			// TeamPick or PlayerPick gets the prop-picks background.
			if (gameScreen.Equals (GameScreen.QuickPicks)) {
				submitBetQuickPicksBg.SetActive (true);
			} else if (gameScreen.Equals (GameScreen.TeamPick)) {
				submitBetTeamBg.SetActive (true);
			} else if (gameScreen.Equals(GameScreen.PlayerPick)) {
				submitBetPlayerBg.SetActive (true);
			} else {
				submitBetPropPicksBg.SetActive (true);
			}
        }
        else
        {
            // Leaving the submit screen disables its submit button before the screen is hidden, so
            // it starts disabled when the screen is next opened.
            if (subBetSubmitBtn != null)
                subBetSubmitBtn.isEnabled = false;
            submitBet.SetActive(false);
        }

        // The QP submit overlay is shown only for SubmitBetQP; every other screen disables its
        // submit button and hides it.
        switch (screen)
        {
            case GameScreen.SubmitBetQP:
                if (!quickPicksSubmitBet.activeSelf)
                {
                    quickPicksSubmitBet.SetActive(true);
                }
                break;

            default:
                if (subBetQPSubmitBtn != null)
                    subBetQPSubmitBtn.isEnabled = false;
                quickPicksSubmitBet.SetActive(false);
                break;
        }

        // The footer submit-pick object stays untouched only on the short quick-picks screen and
        // is hidden everywhere else. The test uses the final gameScreen, not the requested screen.
        if (!GameScreen.ShortQuickPicks.Equals (gameScreen)) {
            _footerSubmitPick.SetActive (false);
        }

        // Both chevrons follow the swipe lock, so they disappear whenever a variant has locked
        // swiping.
        gameScreenLeftChevron.SetActive(!lockSwipeByVariant);
        gameScreenRightChevron.SetActive(!lockSwipeByVariant);
    }

    /// <summary>
    /// Requests the picks for one screen. It shows the progress status, builds a request carrying
    /// the session token, user name and game id, and sets a category code that selects the response
    /// listener. The page argument is not read. Without gamePlayInfo or a user game id, nothing is
    /// shown or sent.
    /// </summary>
    protected override void GetPicks(GameScreen gs, int page)
    {
        if (gamePlayInfo == null || gamePlayInfo.UserGameId == null)
        {
            return;
        }
        StatusDialog.GetPicks();
        PlayFieldRequest request = new PlayFieldRequest();
        request.garsaVikToken = PlayerPrefs.GetString("SESID");
        request.userName = gamePlayInfo.UserName;
        request.userGameId = gamePlayInfo.UserGameId;

        GarsaVik.HTTPService.HTTPResponseDelegate listener = null;

        // Codes are QP, SQP, T, P and PP. Any other screen leaves pc unset and the listener null.
        switch (gs)
        {
            case GameScreen.QuickPicks:
                request.pc = "QP";
                listener = QuickPicksListener;
                break;

            case GameScreen.ShortQuickPicks:
                // Existing short quick-pick rows are destroyed as soon as the request is made, so
                // old rows never stay visible while the response is awaited.
                ClearShortQuickPicks();
                request.pc = "SQP";
                listener = ShortQuickPicksListener;
                break;

            case GameScreen.TeamPick:
                request.pc = "T";
                listener = TeamPicksListener;
                break;

            case GameScreen.PlayerPick:
                request.pc = "P";
                listener = PlayerPicksListener;
                break;

            case GameScreen.PropPick:
                request.pc = "PP";
                listener = PropPicksListener;
                break;
        }   
        // When Constants.isTestLocal is set, no request is sent at all.
        if (!Constants.isTestLocal)
            SendPlayFieldRequest.GetPicks(request, listener);
    }

    /// <summary>
    /// Handles the quick-picks response. It parses the play field, wires each pick's tagged button,
    /// and for some pick positions fills jersey, team-name and player-name widgets. The progress
    /// status is hidden on every path.
    /// </summary>
    protected override void QuickPicksListener(GarsaVik.HTTPService.HTTPResponse response)
    {
        switch (response.responseStatus)
        {
            case ResponseStatus.Success:

                PlayFieldResponse playFieldResponse = PlayFieldResponse.JSONToPlayField(response.responseData);
                // An unparseable response or a missing gamePlayInfo shows the response's alert,
                // with the network manager's action callback, and returns early. The status is
                // hidden first because the return skips the final hide.
                if (playFieldResponse == null || gamePlayInfo == null)
                {
                    StatusDialog.HideGetPicks();
                    if (response.alertinfo != null)
                    {
                        response.alertinfo.actionCB = NetworkConnectionManager.AlertDialogActionListener;
                        AlertDialog.Instance.Create(response.alertinfo);
                    }
                    return;
                }

                // Responses for any other category are ignored, and IsUpdateQP stays set so a
                // later visit fetches again.
                if (playFieldResponse.Pc.Equals("QP"))
                {
                    gamePlayInfo.IsUpdateQP = false;
                    FillGameScreenFooter(playFieldResponse.Pe);

                    if (playFieldResponse.Picks != null)
                    {
                        // Widget names are built from the pick position. For example, Pp "QP3"
                        // gives the button tag "QP3Btn", the icon tag "QP3Sprt", the team label
                        // "QP3JNTxt" and the player label "QP3PNTxt".
                        foreach (PickItem item in playFieldResponse.Picks.PickItems)
                        {
                            string pp = item.Pp;
                            string fieldTitle = pp + "Btn";
                            GameObject pickHeadlineGo = JalvabexUtils.GoWithTag(fieldTitle);

                            if (pickHeadlineGo != null)
                            {
                                UIButton pickFieldBtn = pickHeadlineGo.GetComponent<UIButton>();
                                if (pickFieldBtn != null)
                                {
                                    // The button's click calls OnClickPickFields with a
                                    // PickPositionDetail holding the category code and this pick
                                    // item.
                                    EventDelegate onClk = new EventDelegate(this, "OnClickPickFields");
                                    PickPositionDetail pickPositionDetail = new PickPositionDetail();
                                    pickPositionDetail.Pc = playFieldResponse.Pc;
                                    pickPositionDetail.Pi = item;
                                    onClk.parameters[0].value = pickPositionDetail;
                                    onClk.AttachTo(pickFieldBtn.onClick);
                                }
                            }
                            // Only positions QP3, QP4, QP5, QP6 and QP9 get the jersey, team-name
                            // and player-name decoration.
                            if (pp.Equals("QP3") || pp.Equals("QP4") || pp.Equals("QP5") || pp.Equals("QP6") || pp.Equals("QP9"))
                            {
                                string iconSpriteTitle = pp + "Sprt";
                                string jerseyNumber = null;
                                string teamName = item.Pd;
                                string playerName = null;
                                // Player names are shown only when the "ISPLAYERNAME" preference
                                // parses as true. It defaults to "False", and the stored value
                                // must parse as a boolean.
                                bool ByPlayerName = bool.Parse(PlayerPrefs.GetString("ISPLAYERNAME", "False"));
                                if (ByPlayerName) {
                                    playerName = item.Pn;
                                }

                                Team team = null;
                                Team Team2 = null;
                                // A position of "A" selects the away team; any other value selects
                                // the home team. Every decorated pick then uses that team's jersey
                                // and tint.
                                if (playFieldResponse.Pe.Pos.Equals("A"))
                                {
                                    team = playFieldResponse.Pe.AwayTeam;
                                }
                                else
                                {
                                    team = playFieldResponse.Pe.HomeTeam;
                                }

                                Team2 = team;
                                jerseyNumber = Team2.TeamJersey;

                                if (jerseyNumber != null && jerseyNumber.Length > 0)
                                {
                                    GameObject iconGo = JalvabexUtils.GoWithTag(iconSpriteTitle);
                                    if (iconGo != null)
                                    {
                                        UI2DSprite jerseySprite = iconGo.GetComponent<UI2DSprite>();
                                        if (jerseySprite != null)
                                        {
                                            LazyLoader iconLazyLoad = jerseySprite.GetComponent<LazyLoader>();
                                            if (iconLazyLoad != null)
                                            {
                                                // The lazy loader receives the team jersey value and
                                                // loads the icon itself.
                                                iconLazyLoad.SetData(this, jerseyNumber);   //Jersey number
                                            }
                                        }
                                    }
                                }

                                if (teamName != null && teamName.Length > 0)
                                {
                                    string pickTeamNameWithPPTitle = pp + "JNTxt";
                                    GameObject pickFieldTeamNameGo = JalvabexUtils.GoWithTag(pickTeamNameWithPPTitle);
                                    if (pickFieldTeamNameGo != null)
                                    {
                                        UILabel pickFieldTeamNameLabel = pickFieldTeamNameGo.GetComponent<UILabel>();
                                        if (pickFieldTeamNameLabel != null)
                                        {
                                            pickFieldTeamNameLabel.text = item.Pd;
                                            if (Team2.TeamTintColor != null && Team2.TeamTintColor.Length > 0)
                                            {
                                                // The team-name label is tinted with the team's hex
                                                // colour only when that colour string is non-empty.
                                                pickFieldTeamNameLabel.color = JalvabexUtils.HexToColor(Team2.TeamTintColor);
                                            }
                                        }
                                    }
                                }
                                
                                if (playerName != null && playerName.Length > 0)
                                {
                                    string playerNameWithPPTitle = pp + "PNTxt";
                                    GameObject pickFieldPlayerNameGo = JalvabexUtils.GoWithTag(playerNameWithPPTitle);
                                    if (pickFieldPlayerNameGo != null)
                                    {
                                        UILabel pickFieldPlayerNameLabel = pickFieldPlayerNameGo.GetComponent<UILabel>();
                                        if (pickFieldPlayerNameLabel != null)
                                        {
                                            // Player names are wrapped at 10 for the label.
                                            pickFieldPlayerNameLabel.text = JalvabexUtils.WrapText(playerName, 10);

                                        }
                                    }
                                }
                            }
                        }
                    
                    }

                    // The quick-picks onboarding popup is offered only after a QP response has
                    // been applied.
                    OnBoardViewController.ShowOnBoard(GameState.NFLGamePlay, (int)NFLGPUIMessageButtons.On_BoardaingQucikPicksGoldRingPopUp);
                }
                break;

            case ResponseStatus.Fail:
            case ResponseStatus.ServerError: 
                // Fail and server-error alerts are shown without attaching an action callback.
                if (response.alertinfo != null)
                {
                    AlertDialog.Instance.Create(response.alertinfo);
                }
                break;
        }
        StatusDialog.HideGetPicks();
    }

    /// <summary>
    /// Destroys every row under the short quick-picks table so it can be rebuilt from a fresh
    /// response.
    /// </summary>
    private void ClearShortQuickPicks()
    {
        List<Transform> listChild = _shortQuickPicks_UITable.GetChildList();
        if (listChild.Count > 0)
        {
            foreach (Transform child in listChild)
            {
                NGUITools.Destroy(child.gameObject);
            }
        }
    }

    /// <summary>
    /// Handles the short quick-picks response by rebuilding the table. One prefab row is added per
    /// pick item across all pick groups. Each row's long-press handlers are wired to the item, and
    /// the submit button is bound to the full pick list.
    /// </summary>
    protected override void ShortQuickPicksListener(GarsaVik.HTTPService.HTTPResponse response)
    {
        switch (response.responseStatus)
        {
            case ResponseStatus.Success:
                PlayFieldResponse playFieldResponse = PlayFieldResponse.JSONToPlayField(response.responseData);
                if (playFieldResponse == null || gamePlayInfo == null)
                {
                    StatusDialog.HideGetPicks();
                    if (response.alertinfo != null)
                    {
                        response.alertinfo.actionCB = NetworkConnectionManager.AlertDialogActionListener;
                        AlertDialog.Instance.Create(response.alertinfo);
                    }
                    break;
                }

                // Only "SQP" responses are applied; any other category leaves the table as it is.
                if (playFieldResponse.Pc.Equals("SQP"))
                {
                    FillGameScreenFooter(playFieldResponse.Pe);


                    if (playFieldResponse.PicksList != null)
                    {
                        // The rows are cleared again here because the table may have changed since
                        // the request cleared it.
                        ClearShortQuickPicks();
                        foreach (Picks pks in playFieldResponse.PicksList)
                        {
                            if (pks.PickItems != null)
                            {
                                
                              foreach (var pickItem in pks.PickItems)
                              {
                                    GameObject eachPickItemObj = NGUITools.AddChild(_shortQuickPicks_UITable.gameObject, _shortQuickPickItem_Prefab);
                                    // Every item receives the first two sivList entries, so
                                    // sivList must hold at least two values.
                                    pickItem.Siv1 = sivList[0];
                                    pickItem.Siv2 = sivList[1];
                                    eachPickItemObj.GetComponent<AssetParser>().SetData(this, pickItem);
                                    // Long-press handlers are collected with inactive children
                                    // included. Each one gets the item, which also carries the
                                    // response's Iv, and OnLongPressPickAmount as its callback.
                                    var longPressers = eachPickItemObj.GetComponentsInChildren<LongPressHandler>(true);
                                    foreach (var longPressHandlerinst in longPressers) {
                                        pickItem.Iv = playFieldResponse.Iv;
                                        longPressHandlerinst.obj = pickItem;
                                        longPressHandlerinst.callBackObj = OnLongPressPickAmount;
                                    }

                                }
                                // The background sprite is switched on after each non-null pick
                                // group.
                                _shortQuickPicks_BG_Sprite.SetActive(true);
                            }
                        }
						// When betting is not allowed, all new rows are set to no-pick straight
						// after they are built.
						if (!gamePlayInfo.IsBetAllowed) {
							EnableOrDisableShortQuickPicks (false);
						}
                        // repositionNow asks the table to lay out the rows that were just added.
                        _shortQuickPicks_UITable.repositionNow = true;

                        if (subBetSubmitBtn != null)
                        {
							EventDelegate onClk = new EventDelegate(this, "OnClickSubmit"); //Submit Button click event handling
                            // The submit click calls OnClickSubmit with the whole PicksList from
                            // this response.
                            onClk.parameters[0].value = playFieldResponse.PicksList;
                            onClk.AttachTo(_shortQuickPicksBetSubmitBtn.onClick);
                            
                        }
                        // The bet amount label starts at "0" for each rebuilt list.
                        _shortQuickPicksBetAmount_UILabel.text = "0";
                    }

                }

                break;

            case ResponseStatus.Fail:
            case ResponseStatus.ServerError:
                if (response.alertinfo != null)
                {
                    AlertDialog.Instance.Create(response.alertinfo);
                }
                break;
        }
        StatusDialog.HideGetPicks();
    }

    /// <summary>
    /// Toggles every short quick-pick row, including inactive ones, between allowing picks and
    /// NoPick("SQP"). The background sprite is active exactly when picks are disabled.
    /// </summary>
    private void EnableOrDisableShortQuickPicks (bool isEnable) {
        SBOddItemHandler[] items = _shortQuickPicks_UITable.GetComponentsInChildren<SBOddItemHandler>(true);

        foreach (SBOddItemHandler item in items) {
            if (!isEnable) {
                item.NoPick("SQP");
            } else {
                item.AllowPick();
            }
        }
        _shortQuickPicks_BG_Sprite.SetActive(!isEnable);
    }

}
