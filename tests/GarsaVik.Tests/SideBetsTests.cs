// The side-bet market: each job from the Player's start (guest login, lobby menu "Side Bets Market"),
// with what a person taps and types, and the checks the screens and the server stand-in make.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Run;

public class SideBetsTests
{
	// Guest login, back from the Play-Now list to the lobby, then the menu's second entry, the market; then the lines.
	static string[] Market (params object[] then)
	{
		return Lines (Lobby, "click _MenuButton.Button 2", Lines (then));
	}

	// The first pick of Green Bay's list (two open bets of the world: RICKSBET public, LOUSCLUB private), then its create form.
	static readonly string[] ToCreateForm = { "click _RowBtn 1", "click CreateBtn" };

	// The wheel's first team lists its picks ten a page; dragging to the end adds the next page; a filter and a swipe of the
	// wheel reload the list.
	[Fact]
	public void BrowsesTheMarketByTeamPageAndFilter ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (Run.Player (server, Run.NewDataDir (), Market ("show", "tap PaginationManager.OnDragFinished", "show",
				"click FilterPlayer", "show", "tap IPTextPicker.ScrollBy 2", "show")));
			Assert.StartsWith ("Jalvabex_SideBetMarket", shown [0]);
			Assert.Contains ("ipTextPicker: Green Bay", shown [0]);
			Assert.Equal (10, Count (shown [0], "_PickVal:"));
			Assert.Contains ("Green Bay wins the game\n  _PickVal: 5/2", shown [0]);
			Assert.Equal (12, Count (shown [1], "_PickVal:"));
			Assert.Contains ("Green Bay kicker makes a 50 yard field goal\n  _PickVal: 5X", shown [1]);
			Assert.Equal (5, Count (shown [2], "_PickVal:"));
			Assert.DoesNotContain ("wins the game", shown [2]);
			Assert.Contains ("ipTextPicker: Kansas City", shown [3]);
			Assert.Equal (1, Count (shown [3], "_PickVal:"));
			Assert.Contains ("Kansas City quarterback throws for 300 or more yards\n  _PickVal: 3X", shown [3]);
		}
	}

	// A pick's details list its open bets; accepting a public one confirms its stake, takes it and goes back to the market.
	[Fact]
	public void OpensAPickAndAcceptsAPublicBet ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (Run.Player (server, Run.NewDataDir (), Market ("click _RowBtn 1", "show", "click _AcceptBtn 1", "show",
				"click PopupAcceptBtn", "show", "click sba_PopupCloseBtn", "show")));
			Assert.Contains ("_fillPROP_PICK_Val: 5/2", shown [0]);
			Assert.Contains ("_BetName: RICKSBET\n  _Maker: Rival Rick\n  _Mode: PUBLIC\n  _Stake: 200\n  _Pays: 500", shown [0]);
			Assert.Contains ("_BetName: LOUSCLUB", shown [0]);
			Assert.Contains ("PopupTitleTxt: SIDEBET_ACCEPT_CONFIRM_POPUP_TITLE", shown [1]);
			Assert.Contains ("SB_PICKAMT_VALTxt: 200", shown [1]);
			Assert.Contains ("sba_PopupTitleTxt: SIDEBET_ACCEPT_POPUP_TITLE", shown [2]);
			Assert.Contains ("sideBetTitle: SIDEBET_MARKET_TITLE", shown [3]);
			Assert.Contains ("SIDEBET accept 5001 by 1000: stake 200, chips left 4800", server.Output);
		}
	}

	// A private bet asks for its password; an empty or wrong one is refused, the right one takes the bet.
	[Fact]
	public void APrivateBetNeedsItsPassword ()
	{
		string[] attempt = { "click _AcceptBtn 2", "click PopupAcceptBtn" };
		using (var server = new Server ()) {
			string[] shown = Shows (Run.Player (server, Run.NewDataDir (), Market ("click _RowBtn 1",
				attempt, "show", "tap AlertDialogEventListener.OnClickOk", "show", "tap AlertDialogEventListener.OnClickOk",
				attempt, "type AlertDialogEventListener.mInput kickoff", "tap AlertDialogEventListener.OnClickOk", "show", "tap AlertDialogEventListener.OnClickOk",
				attempt, "type AlertDialogEventListener.mInput kickoff7", "tap AlertDialogEventListener.OnClickOk", "show")));
			Assert.Contains ("open alert: COMMON_LABEL_ALERT_TITLE_ENTER_PASSWORD | COMMON_LABEL_ALERT_MSG_ACCEPT_SIDEBET_PWDLOUSCLUB", shown [0]);
			Assert.Contains ("open alert: Enter the password of this private side bet.", shown [1]);
			Assert.Contains ("open alert: Wrong password for this side bet.", shown [2]);
			Assert.Contains ("sba_PopupTitleTxt: SIDEBET_ACCEPT_POPUP_TITLE", shown [3]);
			Assert.Equal (1, Count (server.Output, "SIDEBET accept"));
			Assert.Contains ("SIDEBET accept 5002 by 1000: stake 300, chips left 4700", server.Output);
		}
	}

	// The form checks name and, for a private bet, passwords; submit waits for a fee; a public bet (the form's first
	// choice) needs no password, is confirmed and made at the pick's odds (5/2: the maker stakes what the form shows).
	[Fact]
	public void CreateChecksTheFormAndMakesTheBet ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (Run.Player (server, Run.NewDataDir (), Market (ToCreateForm,
				"show", "click SubmitBtn", "show",
				"type CreateSideBet.sbNameField My Bet!", "click FeePlus", "click FeePlus", "click Opponents2", "click GameTypePrivate", "click SubmitBtn", "show",
				"type CreateSideBet.sbNameField MYBET1", "type CreateSideBet.sbCreatePwdField secret1", "type CreateSideBet.sbConfirmPwdField secret2",
				"click SubmitBtn", "show",
				"click GameTypePublic", "click SubmitBtn", "show", "click PopupAcceptBtn", "show")));
			Assert.Contains ("sideBetTitle: SIDEBET_CREATE_TITLE", shown [0]);
			Assert.Contains ("_createPROP_PICK_Val: 5/2", shown [0]);
			Assert.Contains ("EntryFee: 0", shown [0]);
			Assert.DoesNotContain ("PopupTitleTxt", shown [1]);
			Assert.Contains ("EntryFee: 200\n  PaysIfWin: 400\n  PaysIfLose: 1K", shown [2]);
			Assert.Contains ("_fieldErrGameNameTxt: IN_VALIDATE_SIDE_BET_NAME", shown [2]);
			Assert.Contains ("_PassValidation: COMMON_LABEL_VALIDATE_PWD", shown [2]);
			Assert.Contains ("_PassValidation: COMMON_LABEL_VALIDATE_PWD_MISMATCHED", shown [3]);
			Assert.DoesNotContain ("PopupTitleTxt", shown [3]);
			Assert.Contains ("PopupTitleTxt: SIDEBET_CREATE_CONFIRM_POPUP_TITLE", shown [4]);
			Assert.Contains ("SB_PICKAMT_VALTxt: 200", shown [4]);
			Assert.Contains ("sbc_PopupTitleTxt: SIDEBET_CREATED_POPUP_TITLE", shown [5]);
			Assert.Equal (1, Count (server.Output, "SIDEBET create"));
			Assert.Contains ("SIDEBET create 6000 PUB by 1000: stake 1000, chips left 4000", server.Output);
		}
	}

	// A stake beyond the maker's chips is refused, and the alert's button opens the chip shop.
	[Fact]
	public void AStakeBeyondTheChipsIsRefusedAndOffersChips ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (Run.Player (server, Run.NewDataDir (), Market (ToCreateForm,
				"type CreateSideBet.sbNameField MYBET1", "type CreateSideBet.sbCreatePwdField secret1", "type CreateSideBet.sbConfirmPwdField secret1",
				Enumerable.Repeat ("click FeePlus", 6).ToArray (), "click Opponents5", "click PayoutEven", "click SubmitBtn", "click PopupAcceptBtn",
				"show", "tap AlertDialogEventListener.OnClickOk", "show")));
			Assert.Contains ("EntryFee: 600\n  PaysIfWin: 3K\n  PaysIfLose: 6K", shown [0]);
			Assert.Contains ("open alert: You do not have enough chips for this side bet.", shown [0]);
			Assert.StartsWith ("Jalvabex_BuyChips", shown [1]);
			Assert.DoesNotContain ("SIDEBET create", server.Output);
		}
	}

	// The maker invites friends to the new bet; the mail carries the link and password; the friend sees the bet in the
	// market, opens the link and takes the bet.
	[Fact]
	public void TheInviteCarriesTheBetAndTheFriendTakesIt ()
	{
		using (var server = new Server ()) {
			string maker = Run.Player (server, Run.NewDataDir (), Market (ToCreateForm,
				"type CreateSideBet.sbNameField MYBET1", "click GameTypePrivate", "type CreateSideBet.sbCreatePwdField secret1",
				"type CreateSideBet.sbConfirmPwdField secret1", "click FeePlus", "click SubmitBtn", "click PopupAcceptBtn", "click InviteBtn", "tap Friends.OnClickEmail"));
			Assert.Contains ("/ringitgames-sports/game/inviteurl", server.Output);
			string mail = Uri.UnescapeDataString (Regex.Match (maker, "OpenURL: (mailto:\\S+)").Groups [1].Value);
			Assert.Contains ("COMMON_LABEL_PASSWORD:\nsecret1", mail);
			string link = Regex.Match (mail, "\\S+://data\\?data=\\S+").Value;
			string[] shown = Shows (Run.Player (server, Run.NewDataDir (), Market ("click _RowBtn 1", "show",
				"deeplink {\"content\":{\"url\":\"" + link + "\"},\"response_type\":1}", "show",
				"click _AcceptBtn 1", "click PopupAcceptBtn", "type AlertDialogEventListener.mInput secret1", "tap AlertDialogEventListener.OnClickOk", "show")));
			Assert.Contains ("_BetName: MYBET1\n  _Maker: Guest1000", shown [0]);
			Assert.Contains ("/ringitgames-sports/game/sidebets/invite", server.Output);
			Assert.Equal (1, Count (shown [1], "_BetName:"));
			Assert.Contains ("_BetName: MYBET1\n  _Maker: Guest1000\n  _Mode: PRIVATE\n  _Stake: 100", shown [1]);
			Assert.Contains ("sba_PopupTitleTxt: SIDEBET_ACCEPT_POPUP_TITLE", shown [2]);
			Assert.Contains ("SIDEBET accept 6000 by 1001: stake 100, chips left 4900", server.Output);
		}
	}
}
