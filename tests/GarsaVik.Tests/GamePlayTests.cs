// NFL game play (Jalvabex_NFLGame): each from the Player's start, a guest joining a game of the lobby and
// playing the scripted drive of the server stand-in's world (world.json "gamePlay").
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;
using static Run;

public class GamePlayTests
{
	const string Team = "tap NFLGamePlay.ChangeScreen TeamPick";
	const string Plus = "click sbOddItems.pickAmountIncrement";
	const string Submit = "click subBetSubmitBtn";
	const string Repeat = "tap NFLGamePlay.RepeatPicks";
	// A team pick on the run, 100 chips, on the open play; its result comes back at once, the next play two seconds later.
	static readonly string[] RunPick = { Team, "click TMRBtn", Plus, Submit, "wait 3" };

	/// <summary>
	/// Runs the Player from its start into a game (the row-th of the event's games, as a new guest; with no event, from
	/// the start), then the lines.
	/// A line "sleep N" waits until the Player has done every line before it and then N seconds of real time, for
	/// what the server pushes on its own clock; the next line should let frames run (wait) before tapping.
	/// </summary>
	static string InGame (Server server, string eventId, int row, params string[] lines)
	{
		var steps = new List<object> (eventId == null ? new string[0] : new [] { ToLogin, Guest, "tap GameSelect.OnClickGameEvent " + eventId, "click _JoinButton.Button " + row });
		foreach (string line in lines) {
			if (!line.StartsWith ("sleep ")) {
				steps.Add (line);
				continue;
			}
			int ms = (int)(double.Parse (line.Substring (6), System.Globalization.CultureInfo.InvariantCulture) * 1000);
			steps.Add ("show");
			steps.Add ((Action)(() => Thread.Sleep (ms)));
		}
		return Run.Player (server, Run.NewDataDir (), steps.ToArray ());
	}

	// The join opens the game screen with the seat's chips, the players, the situation and the play open for picks.
	[Fact]
	public void JoinOpensTheGameScreenWithTheSituationAndPicksOpen ()
	{
		using (var server = new Server ()) {
			string shown = Shows (InGame (server, "E1501", 1, "show")) [0];
			Assert.StartsWith ("Jalvabex_NFLGame", shown);
			Assert.Contains ("chipBalanceLbl: 5,000", shown);
			Assert.Contains ("headerCurrentPlayerNameLabel: GUEST", shown);
			Assert.Contains ("HeaderOPNameTxt: BLITZKING", shown);
			Assert.Contains ("footerLeft.name: DAL", shown);
			Assert.Contains ("footerRight.name: NYG", shown);
			Assert.Contains ("FooterGamePlayCurrentTime: 1st & 10", shown);
			Assert.Contains ("FooterDownAndTogoLabel: DAL 25", shown);
			Assert.Contains ("gameClockStatusGo: GAMEPLAY_HEADER_MAKE_YOUR_PICKS", shown);
			Assert.True (server.Output.IndexOf ("SFS ext GameJoin") < server.Output.IndexOf ("/game/picks/get"), server.Output);
		}
	}

	// The header's screen tabs and the swipe arrows move between quick, team, player and prop picks.
	[Fact]
	public void ScreensChangeByTabAndBySwipe ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (InGame (server, "E1501", 1, "tap NFLGamePlay.ChangeScreen PlayerPick", "show",
				"tap NFLGamePlay.OnclickQuickPicks", "show", "tap NFLGamePlay.GameScreenLeftNavigatorClicked", "wait 1", "show"));
			Assert.Contains ("OP2JNTxt: 20", shown [0]);
			Assert.DoesNotContain ("OP2JNTxt", shown [1]);
			Assert.Contains ("descLabel: Touchdown on this drive", shown [2]);
		}
	}

	// A team pick: the field's odds, the amount in steps of iv taken off the shown balance, then the submit;
	// the run play pays it twice.
	[Fact]
	public void TeamPickIsPlacedAndPaid ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (InGame (server, "E1501", 1, Team, "click TMRBtn", "show", Plus, Plus, "show", Submit, "show", "wait 3", "show"));
			Assert.Contains ("sbOddItems.pickType: GAMEPLAY_LABEL_RUN", shown [0]);
			Assert.Contains ("sbOddItems.paysVal: 2X", shown [0]);
			Assert.Contains ("TMRRUN_palbl: 200", shown [1]);
			Assert.Contains ("TMRRUN_pslbl: 400", shown [1]);
			Assert.Contains ("TTotalBetAmt: 200", shown [1]);
			Assert.Contains ("chipBalanceLbl: 4,800", shown [1]);
			Assert.Contains ("chipBalanceLbl: 5,200", shown [2]);
			Assert.Contains ("headerCurrentPlayerScoreLabel: 400", shown [2]);
			Assert.Contains ("WinnerAnimation(Clone): WON", shown [2]);
			Assert.Contains ("FooterGamePlayCurrentTime: 2nd & 6", shown [3]);
			Assert.Contains ("gameClockStatusGo: GAMEPLAY_HEADER_MAKE_YOUR_PICKS", shown [3]);
		}
	}

	// A losing pick keeps its chips off the balance and scores nothing; the play's freeze locks the picks meanwhile.
	[Fact]
	public void LostPickLeavesTheBalanceLower ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (InGame (server, "E1501", 1, Team, "click TMPBtn", Plus, Plus, Plus, Submit, "show", "wait 3", "show"));
			Assert.Contains ("chipBalanceLbl: 4,700", shown [0]);
			Assert.Contains ("headerCurrentPlayerScoreLabel: 0", shown [0]);
			Assert.Contains ("noMorePicksComponents.title: PICKS LOCKED", shown [0]);
			Assert.DoesNotContain ("WON", shown [0]);
			Assert.Contains ("chipBalanceLbl: 4,700", shown [1]);
			Assert.Contains ("FooterGamePlayCurrentTime: 2nd & 6", shown [1]);
		}
	}

	// A player pick shows the player on the odds screen and pays by the player's outcome.
	[Fact]
	public void PlayerPickShowsThePlayerAndIsPaid ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (InGame (server, "E1501", 1, "tap NFLGamePlay.ChangeScreen PlayerPick", "click OP2Btn", "show", Plus, Submit, "show"));
			Assert.Contains ("playerDet.nameLabel: Tony Rush", shown [0]);
			Assert.Contains ("playerDet.numberLabel: 20", shown [0]);
			Assert.Contains ("playerDet.roleLabel: RB", shown [0]);
			Assert.Contains ("sbOddItems.paysVal: 3X", shown [0]);
			Assert.Contains ("chipBalanceLbl: 5,200", shown [1]);
		}
	}

	// A prop pick is placed on the drive: its chips are taken and the play stays open.
	[Fact]
	public void PropPickIsPlacedOnTheDrive ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (InGame (server, "E1501", 1, "tap NFLGamePlay.OnClickPropPicks", "show", "click pickBtn 1", "show", Plus, Submit, "show"));
			Assert.Contains ("descLabel: Touchdown on this drive", shown [0]);
			Assert.Contains ("descLabel: Field goal on this drive", shown [0]);
			Assert.Contains ("PP1TD_palbl: 0", shown [1]);
			Assert.Contains ("sbOddItems.paysVal: 3X", shown [1]);
			Assert.Contains ("sbOddItems.propPicksDesc: Touchdown on this drive", shown [1]);
			Assert.Contains ("chipBalanceLbl: 4,900", shown [2]);
			Assert.Contains ("FooterGamePlayCurrentTime: 1st & 10", shown [2]);
			Assert.Contains ("/game/picks/add", server.Output);
		}
	}

	// The active tab of the prop picks lists the prop picks still open; with none it says so.
	[Fact]
	public void ActivePropPicksTabListsTheOpenPropPicks ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (InGame (server, "E1501", 1, "tap NFLGamePlay.OnClickPropPicks", "click ActivePropsTab", "show",
				"tap AlertDialogEventListener.OnClickOk", "click AvailablePropsTab", "click pickBtn 1", Plus, Submit, "click ActivePropsTab", "show"));
			Assert.Contains ("open alert: You have no active prop picks.", shown [0]);
			Assert.Contains ("activeGameItems.oddDesc: Touchdown on this drive", shown [1]);
			Assert.Contains ("activeGameItems.betAmount: 100", shown [1]);
			Assert.Contains ("activeGameItems.paysVal: 3X", shown [1]);
			Assert.Equal (2, Count (server.Output, "/game/activepicks"));
		}
	}

	// A quick pick with one outcome opens the quick-pick submit screen.
	[Fact]
	public void QuickPickIsPlacedOnItsOwnSubmitScreen ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (InGame (server, "E1501", 1, "click QP1Btn", "show", Plus, "click subBetQPSubmitBtn", "show"));
			Assert.Contains ("QP1RUN_palbl: 0", shown [0]);
			Assert.Contains ("QPTotalBetAmt: 0", shown [0]);
			Assert.Contains ("chipBalanceLbl: 5,100", shown [1]);
		}
	}

	// In a game whose quick-picks variant is SQP1 the short quick picks list comes up; the footer's total
	// shows with an amount, clear gives the amounts back, a submit places each amount as a pick (picks left go down);
	// the team screen hides the list.
	[Fact]
	public void ShortQuickPicksClearAndCountAsPicks ()
	{
		using (var server = new Server ()) {
			string[] amounts = { "click sbOddItems.pickAmountIncrement 1", "click sbOddItems.pickAmountIncrement 3" };
			string[] shown = Shows (InGame (server, "E1501", 2, Lines ("show", amounts, "show", "click _shortQuickPicksBetClearBtn", "show", amounts,
				"click _shortQuickPicksBetSubmitBtn", "show", Team, "show")));
			Assert.Contains ("SQP1RUN_palbl: COMMON_LABEL_PICK_AMOUNT", shown [0]);
			Assert.Contains ("SQP3FD_palbl: COMMON_LABEL_PICK_AMOUNT", shown [0]);
			Assert.Contains ("picksLeftGo: 10", shown [0]);
			Assert.DoesNotContain ("_shortQuickPicksBetAmount_UILabel", shown [0]);
			Assert.Contains ("_shortQuickPicksBetAmount_UILabel: 200", shown [1]);
			Assert.Contains ("chipBalanceLbl: 4,800", shown [1]);
			Assert.Contains ("SQP3FD_palbl: 0", shown [2]);
			Assert.Contains ("chipBalanceLbl: 5,000", shown [2]);
			Assert.DoesNotContain ("_shortQuickPicksBetAmount_UILabel", shown [2]);
			Assert.Contains ("chipBalanceLbl: 5,000", shown [3]);
			Assert.Contains ("picksLeftGo: 8", shown [3]);
			Assert.DoesNotContain ("SQP1RUN_palbl", shown [4]);
		}
	}

	// A drive-picks game shows the drive picks header; a drive pick waits for a play of the drive that names its
	// outcome: the pass picked on the run play is paid on the pass play (its long-shot popup closed first).
	[Fact]
	public void DrivePicksWaitForTheDrive ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (InGame (server, null, 0, Lines (Lobby, new [] { "click PlayModeButton", "tap PickTypePopup.OnClickDrivePicks",
				"tap GameSelect.OnClickGameEvent E1502", "click _JoinButton.Button 1", "sleep 1.5", "wait 1", "show", Team, "click TMPBtn", Plus, Submit, "show",
				"sleep 1.5", "wait 1", "click popupCloseBtn", Team, "click TMRBtn", Plus, Submit, "show" })));
			Assert.Contains ("headerBrief: GAMEPLAY_DRIVE_PICKS_HEADER_BRIEF", shown [1]);
			Assert.Contains ("chipBalanceLbl: 4,900", shown [2]);
			Assert.Contains ("FooterGamePlayCurrentTime: 2nd & 6", shown [2]);
			Assert.DoesNotContain ("WON", shown [2]);
			Assert.Contains ("WinnerAnimation(Clone): WON", shown [4]);
			Assert.Contains ("chipBalanceLbl: 5,000", shown [4]);
			Assert.Contains ("headerCurrentPlayerScoreLabel: 200", shown [4]);
		}
	}

	// The drive up to the play after the touchdown: a run pick, repeated on the pass play, on the refunded play (the
	// next play opens two seconds later), on the on-deck play (it closes half a second after the pick) and on the
	// touchdown play, whose next play is the point after touchdown.
	// (Its two sleeps each add a show before the test's own.)
	static readonly string[] ToTouchdown = Lines (RunPick, new [] { Repeat, "wait 3", Repeat, "sleep 2.5", "wait 1", Repeat, "sleep 1", "wait 1", Repeat, "wait 3" });

	// A second into the pass play the long-shot picks pop up; amounts on both are submitted, and the catch pays at the
	// popup's odds (6X, not the player screen's 4X).
	[Fact]
	public void PopupPicksAreOfferedAndPlaced ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (InGame (server, "E1501", 1, Lines (RunPick, new [] { "sleep 1.5", "wait 1", "show",
				"click sbOddItems.pickAmountIncrement 1", "click sbOddItems.pickAmountIncrement 2", "click popupSubmitBtn", "show" })));
			Assert.Contains ("PopupPicksTitle: Long shot picks", shown [1]);
			Assert.Contains ("sbOddItems.plyrDet.nameLabel: Cee Deep", shown [1]);
			Assert.Contains ("OP3CAT_palbl: 0", shown [1]);
			Assert.Contains ("sbOddItems.propPicksDesc: Touchdown on this drive", shown [1]);
			Assert.Contains ("chipBalanceLbl: 5,500", shown [2]);
			Assert.DoesNotContain ("PopupPicksTitle", shown [2]);
			Assert.Contains ("/game/picks/popup/add", server.Output);
		}
	}

	// The amount cannot go past the balance; clear gives the amounts back; holding + steps the amount on (three
	// repeats from half a second, and the release's click); a clear with no amount closes the screen; picks sent for a
	// play already closed are refused by the server.
	[Fact]
	public void AmountChecksClearAndRefusedPicks ()
	{
		using (var server = new Server ()) {
			const string Clear = "tap NFLGamePlay.OnClickClearRegularOrDrivePicks";
			string[] shown = Shows (InGame (server, "E1501", 1, Team, "click TMRBtn", "click sbOddItems.largePickAmountIncrement2",
				"click sbOddItems.largePickAmountIncrement2", "click sbOddItems.largePickAmountIncrement2", "click sbOddItems.largePickAmountIncrement2",
				"click sbOddItems.largePickAmountIncrement2", Plus, "show", "tap AlertDialogEventListener.OnClickOk", Clear, "show",
				"hold sbOddItems.pickAmountIncrement 0.75", "show", Clear, Clear, "show", "click TMRBtn", Plus, Submit, Repeat, "show"));
			Assert.Contains ("TMRRUN_palbl: 5000", shown [0]);
			Assert.Contains ("chipBalanceLbl: 0", shown [0]);
			Assert.Contains ("open alert: GAMEPLAY_ALERT_NO_GAME_BALANCE", shown [0]);
			Assert.Contains ("TMRRUN_palbl: 0", shown [1]);
			Assert.Contains ("TTotalBetAmt: 0", shown [1]);
			Assert.Contains ("TClearOrCancel: COMMON_BUTTON_CANCEL_CAPS", shown [1]);
			Assert.Contains ("chipBalanceLbl: 5,000", shown [1]);
			Assert.Contains ("TMRRUN_palbl: 400", shown [2]);
			Assert.Contains ("chipBalanceLbl: 4,600", shown [2]);
			Assert.DoesNotContain ("TTotalBetAmt", shown [3]);
			Assert.Contains ("open alert: Picks are closed for this play.", shown [4]);
			Assert.Equal (1, Count (shown [4], "chipBalanceLbl: 5,100"));
		}
	}

	// Repeat with nothing picked yet is refused; after a pick it places the same pick on the next play.
	[Fact]
	public void RepeatPlacesThePreviousPicksAgain ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (InGame (server, "E1501", 1, Lines (new [] { Team, Repeat, "show", "tap AlertDialogEventListener.OnClickOk" }, RunPick,
				new [] { Repeat, "show", "wait 3", "show" })));
			Assert.Contains ("open alert: GAMEPLAY_ALERT_MSG_NO_PREVIOUS_PICKS", shown [0]);
			Assert.Contains ("chipBalanceLbl: 5,000", shown [1]);
			Assert.Contains ("FooterGamePlayCurrentTime: 1st & 10", shown [2]);
			Assert.Contains ("FooterDownAndTogoLabel: DAL 41", shown [2]);
			Assert.Contains ("/game/picks/repeat", server.Output);
		}
	}

	// After the touchdown the point-after-touchdown picks pop up; a pick on the extra point is placed, then paid
	// (the play's results come half a second after the picks' answer).
	[Fact]
	public void PointAfterTouchdownPicks ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (InGame (server, "E1501", 1, Lines (ToTouchdown, new [] { "show", Plus, "show", "click patSubmitBtn", "sleep 1", "wait 0.2", "show" }))).Skip (2).ToArray ();
			Assert.Contains ("titleLabel: GAMEPLAY_LABEL_PAT", shown [0]);
			Assert.Contains ("TPAGD_palbl: 0", shown [0]);
			Assert.Contains ("TPANGD_palbl: 0", shown [0]);
			Assert.Contains ("chipBalanceLbl: 4,700", shown [1]);
			Assert.Contains ("PATTotalBetAmt: 100", shown [1]);
			Assert.Contains ("chipBalanceLbl: 4,900", shown [3]);
			Assert.Contains ("sbOddItems.pickResultDet.winOrLoss: COMMON_LABEL_WIN", shown [3]);
		}
	}

	// After the extra point the kick-off return picks pop up; the pick placed is tracked in the popup, and the
	// touchback marks it won.
	[Fact]
	public void KickOffReturnPicks ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (InGame (server, "E1501", 1, Lines (ToTouchdown, new [] { Plus, "click patSubmitBtn", "sleep 1", "wait 3", "show", Plus,
				"click kickOrPuntSubmitBtn", "sleep 1", "wait 1", "show" }))).Skip (3).ToArray ();
			Assert.Contains ("KickOrPuntReturnPicksTitle: Kick-off return", shown [0]);
			Assert.Contains ("TKRTB_palbl: 0", shown [0]);
			Assert.Contains ("TKRRET_palbl: 0", shown [0]);
			Assert.Contains ("SBPickTypeTxt: GAMEPLAY_LABEL_TOUCHBACK", shown [1]);
			Assert.Contains ("BetCoinAnimationTxt: 100", shown [1]);
			Assert.Matches ("TKRTB_ps_[0-9]+: 200", shown [2]);
			Assert.Matches ("TKRTB_winTxt_[0-9]+: COMMON_LABEL_WIN", shown [2]);
		}
	}

	// Picks on an on-deck play stay pending (the coin's count, the panel lists them) until the next play's close.
	[Fact]
	public void OnDeckPicksStayPendingUntilResolved ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (InGame (server, "E1501", 1, Lines (RunPick, new [] { Repeat, "wait 3", Repeat, "sleep 2.5", "wait 1", Repeat,
				"sleep 1", "wait 1", "tap NFLGamePlay.OnClickPendingPicks", "show", "tap NFLGamePlay.OnClickPendingPicks", "wait 2", "show", Repeat, "show" })));
			Assert.Contains ("_PendingPicksCountLabel: 1", shown [2]);
			Assert.Contains ("components.EventHeaderLabel: (A)1st & 10 @ DAL 41", shown [2]);
			Assert.Contains ("components.TeamPickLabel.PickLabel: GAMEPLAY_LABEL_RUN", shown [2]);
			Assert.Contains ("components.PickAmountLabel: 100", shown [2]);
			Assert.DoesNotContain ("components.EventHeaderLabel", shown [3]);
			Assert.Contains ("_PendingPicksCountLabel: 1", shown [3]);
			Assert.DoesNotContain ("_PendingPicksCountLabel", shown [4]);
		}
	}

	// A play that does not count refunds its picks with a notification; the next play opens two seconds later.
	[Fact]
	public void RefundNotificationGivesTheChipsBack ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (InGame (server, "E1501", 1, Lines (RunPick, new [] { Repeat, "wait 3", Repeat, "show", "sleep 2.5", "wait 1", "show" })));
			Assert.Contains ("headerLabel: Picks refunded", shown [0]);
			Assert.Contains ("msgLabel: Holding on the offense, the play does not count. Your picks on it are refunded.", shown [0]);
			Assert.Contains ("chipBalanceLbl: 5,000", shown [0]);
			Assert.DoesNotContain ("headerLabel", shown [2]);
			Assert.Contains ("gameClockStatusGo: GAMEPLAY_HEADER_MAKE_YOUR_PICKS", shown [2]);
		}
	}

	// Losing every chip brings the no-chips alert; continue opens the add-chips popup.
	[Fact]
	public void NoChipsAlertLeadsToAddChips ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (InGame (server, "E1501", 1, Team, "click TMPBtn", "click sbOddItems.largePickAmountIncrement2",
				"click sbOddItems.largePickAmountIncrement2", "click sbOddItems.largePickAmountIncrement2", "click sbOddItems.largePickAmountIncrement2",
				"click sbOddItems.largePickAmountIncrement2", Submit, "show", "tap AlertDialogEventListener.OnClickOk", "show"));
			Assert.Contains ("chipBalanceLbl: 0", shown [0]);
			Assert.Contains ("open alert: You have run out of chips.\nClick continue to add chips? | Continue | Cancel", shown [0]);
			Assert.Contains ("chipsLbl: 1,000 CHIPS", shown [1]);
		}
	}

	// A game joined before kick-off shows the kick-off time, then the start notice's countdown, then opens the picks.
	[Fact]
	public void GameStartCountdownThenPicksOpen ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (InGame (server, "E1503", 1, "show", "sleep 3", "wait 1", "show", "sleep 3", "wait 1", "show"));
			Assert.Contains ("beginTimeLbl: ", shown [0]);
			Assert.DoesNotContain ("timerLbl", shown [0]);
			Assert.DoesNotContain ("GAMEPLAY_HEADER_MAKE_YOUR_PICKS", shown [0]);
			Assert.Contains ("timerLbl: 00:0", shown [2]);
			Assert.Contains ("gameClockStatusGo: GAMEPLAY_HEADER_MAKE_YOUR_PICKS", shown [4]);
			Assert.DoesNotContain ("beginTimeLbl", shown [4]);
		}
	}

	// When the pick time runs out the picks lock: no more picks, and the fields take no taps.
	[Fact]
	public void PicksLockWhenTheTimeRunsOut ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (InGame (server, "E1501", 1, Team, "wait 31", "click TMRBtn", "show"));
			Assert.Contains ("noMorePicksComponents.title: PICKS LOCKED", shown [0]);
			Assert.Contains ("NoMorePicksAnimation(Clone): NO MORE PICKS", shown [0]);
			Assert.DoesNotContain ("TMRRUN_palbl", shown [0]);
			Assert.DoesNotContain ("/game/picks/odds/get", server.Output);
		}
	}

	// Game info shows the game's name, pot, fee, players and limits.
	[Fact]
	public void GameInfoShowsTheGame ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (InGame (server, "E1501", 1, "tap NFLGamePlay.OnclickGameInfo", "show", "tap AssetFilling_GameInformation.OnClickClose", "show"));
			Assert.Contains ("_GameName: SUNDAY NIGHT CREW", shown [0]);
			Assert.Contains ("_Payout: 400", shown [0]);
			Assert.Contains ("_Entryfees: 100", shown [0]);
			Assert.Contains ("_Player: [b]4[b]/9", shown [0]);
			Assert.Contains ("_NoOfpicks: COMMON_LABEL_UNLIMITED", shown [0]);
			Assert.DoesNotContain ("_GameName", shown [1]);
			Assert.Contains ("/game/info", server.Output);
		}
	}

	// Chips added in game come off the player's chips; more than the player has is refused with a way to buy chips;
	// a game with no rebuys refuses them.
	[Fact]
	public void AddChipsInGameAndNoRebuysLeft ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (InGame (server, "E1501", 1, "tap NFLGamePlay.OnClickAddChips", "show", "click addBtn 1", "show",
				"tap ThanksPopupHandler.OnClickOk", "tap NFLGamePlay.OnClickAddChips", "click addBtn 2", "show", "tap AlertDialogEventListener.OnClickOk", "show",
				"tap Buychips.OnClickBackListener", "show"));
			Assert.Contains ("ACPU_ChipBalanceMsg_txt: 4,900", shown [0]);
			Assert.Contains ("chipsLbl: 5,000 CHIPS", shown [0]);
			Assert.Contains ("chipBalanceLbl: 6,000", shown [1]);
			Assert.Contains ("1,000 CHIPS", shown [1]);
			Assert.Contains ("open alert: You do not have enough chips. Buy chips to add them to this game. | Buy Chips", shown [2]);
			Assert.StartsWith ("Jalvabex_BuyChips", shown [3]);
			Assert.Contains ("chipBalanceLbl: 3,900", shown [3]);
			Assert.Contains ("package.PackageName: 5,500 CHIPS", shown [3]);
			Assert.StartsWith ("Jalvabex_GameLobby", shown [4]);
			string[] refused = Shows (InGame (server, "E1501", 2, "tap NFLGamePlay.OnClickAddChips", "click addBtn 1", "show"));
			Assert.Contains ("open alert: You have no rebuys left in this game.", refused [0]);
			Assert.Contains ("chipBalanceLbl: 5,000", refused [0]);
		}
	}

	// The recap shows the last play and what happened on it; before any play it is not available.
	[Fact]
	public void PlayRecapShowsTheLastPlay ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (InGame (server, "E1501", 1, Lines (new [] { "tap NFLGamePlay.OnClickRecap", "show", "tap AlertDialogEventListener.OnClickOk" },
				RunPick, new [] { "tap NFLGamePlay.OnClickRecap", "show" })));
			Assert.Contains ("open alert: There is no play to recap yet.", shown [0]);
			Assert.Contains ("messageLine1: Tony Rush runs up the middle for 4 yards", shown [1]);
			Assert.Contains ("quarter: Q1", shown [1]);
			Assert.Contains ("time: 15:00", shown [1]);
			Assert.Contains ("PageTitleTxt: GAMEPLAY_RECAP_TITLE_PLAY_RECAP", shown [1]);
			Assert.Contains ("teamPickDet.pickType: GAMEPLAY_LABEL_NFDGAINED", shown [1]);
		}
	}

	// The score track lists the game's players by score.
	[Fact]
	public void ScoreTrackListsThePlayers ()
	{
		using (var server = new Server ()) {
			string shown = Shows (InGame (server, "E1501", 1, Lines (RunPick, new [] { "tap NFLGamePlay.OnClickFriendsScoreTrack", "show" }))) [0];
			Assert.Contains ("scoreBoardItem.Name: BLITZKIN..", shown);
			Assert.Contains ("scoreBoardItem.Score: 1,200", shown);
			Assert.Contains ("scoreBoardItem.Score: 200", shown);
			Assert.Contains ("scoreBoardItem.Rank: 3", shown);
			Assert.Contains ("/game/opponents/score", server.Output);
		}
	}

	// The last play's close ends the regular picks and shows the game result: the score and ranks, the resolved
	// prop picks (the touchdown won, the field goal lost), then the prize. The game history's result of that game
	// has the same prop picks page.
	[Fact]
	public void GameResultAfterTheLastLines ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (InGame (server, "E1501", 1, Lines (new [] { "tap NFLGamePlay.OnClickPropPicks", "click pickBtn 1", Plus, Submit,
				"click pickBtn 2", Plus, Submit }, ToTouchdown, new [] { Plus, "click patSubmitBtn", "sleep 1", "wait 3", Plus, "click kickOrPuntSubmitBtn",
				"sleep 1", "wait 3", "click TMRBtn", Plus, Submit, "wait 3", "show", "click resolvedProppicksBtn", "show", "click navigateRightBtn", "show",
				"tap NFLGamePlay.OnClickGameResultPopupClose", "show", "click _MenuButton.Button 7", "tap UserProfile.OnClickPickHistory",
				"click _JoinButton.Button 1", "click navigateRightBtn", "click navigateRightBtn", "click resolvedProppicksBtn", "show" }))).Skip (4).ToArray ();
			Assert.Contains ("GRtotlScore: ", shown [0]);
			Assert.Contains ("nameLbl: BlitzKing", shown [0]);
			Assert.Contains ("rankLbl: 3", shown [0]);
			Assert.Contains ("activeGameItems.oddDesc: Touchdown on this drive", shown [1]);
			Assert.Contains ("activeGameItems.resultVal: 300", shown [1]);
			Assert.Contains ("activeGameItems.oddDesc: Field goal on this drive", shown [1]);
			Assert.Contains ("activeGameItems.resultTxt: COMMON_LABEL_LOSE", shown [1]);
			Assert.Contains ("/game/playhistory/pp", server.Output);
			Assert.Contains ("PotSizeLbl: 0", shown [2]);
			Assert.StartsWith ("Jalvabex_GameLobby", shown [3]);
			Assert.StartsWith ("Jalvabex_GameHistory", shown [4]);
			Assert.Contains ("activeGameItems.oddDesc: Touchdown on this drive", shown [4]);
		}
	}

	// The in-game menu of a game joined in the NFL league unlocks its screens (buy pro; a sign-in on another phone
	// gets them back), mails the game's join link, and leads to the active games (and back into the game) and to the lobby.
	[Fact]
	public void MenuLeadsToActiveGamesAndTheLobby ()
	{
		using (var server = new Server ()) {
			Register (server, "pro1", "secret1");
			string output = Run.Player (server, Run.NewDataDir (), Lines (SignIn ("pro1", "secret1", "key Escape"), "tap LobbyManager.MultiProductLobbyOnClick", "click nflClickBtnGo",
				"click _MenuButton.Button 1", "tap GameSelect.OnClickGameEvent E1501", "click _JoinButton.Button 1", "tap NFLGamePlay.OnClickHomeButton",
				"click menuBuyProBtn", "show", "tap AlertDialogEventListener.OnClickOk", "click menuEmailBtn", "click menuActiveGamesBtn", "show",
				"click _JoinButton.Button 1", "show", "tap NFLGamePlay.OnClickHomeButton", "click menuLobbyBtn", "show"));
			string[] shown = Shows (output);
			Assert.Contains ("open alert: The NFL picks screens are unlocked. | OK", shown [0]);
			Assert.Contains ("OpenURL: mailto:?subject=GAMEJOIN_MAIL_SUBJECT", output);
			Assert.StartsWith ("Jalvabex_ActiveGames", shown [1]);
			Assert.Contains ("_GameName.CustomLabelItem: SUNDAY NIGHT CREW", shown [1]);
			Assert.StartsWith ("Jalvabex_NFLGame", shown [2]);
			Assert.StartsWith ("Jalvabex_GameLobby", shown [3]);
			string phone = Run.NewDataDir ();
			Run.Player (server, phone, SignIn ("pro1", "secret1", "show"));
			Assert.Equal ("[\"NFL\"]", (string)Prefs (phone) ["UnlocakedScreenLeagues"] ["s"]);
		}
	}
}
