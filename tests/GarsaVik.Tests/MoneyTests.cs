// Money: buy chips, promo codes, add funds, withdraw funds, account funds and the transaction history,
// each walked through the Player from its start as a guest.
using System;
using System.IO;
using System.Reflection;
using Xunit;
using static Run;

public class MoneyTests
{
	static readonly string[] AccountFunds = Lines (Lobby, "click _MenuButton.Button 7", "tap UserProfile.ShowAccountFunds");

	// What the store plug-in sends back for a paid purchase of the first package.
	const string Receipt = "{\"response_type\":\"3\",\"status_code\":\"200\",\"products\":{\"receipts\":[{\"order_id\":\"GPA.1\","
		+ "\"product_id\":\"chips_1000\",\"purchase_time\":\"1\",\"purchase_state\":\"0\",\"token\":\"typed\"}]}}";

	// The first withdrawal: the address typed and the country and state picked from their lists.
	static readonly string[] Address = {
		"type WithdrawFunds.FirstName Pat", "type WithdrawFunds.lastname Player", "type WithdrawFunds.Street1 1 Main Street",
		"type WithdrawFunds.Street2 Apt 2", "type WithdrawFunds.city Trenton", "type WithdrawFunds.zip 08608",
		"tap WithdrawFunds.OpenCountryList", "click _StateCountryItem._OnClick 1", "tap WithdrawFunds.OpenStateList", "click StateItem(Clone)" };

	// The packages are listed; the store stand-in leaves the purchase unpaid, so it ends cancelled
	// (Continue keeps shopping, Cancel leaves) and the balance stays; a typed store receipt reaches nothing.
	[Fact]
	public void BuyChipsListsPackagesAndAnUnpaidPurchaseEndsCancelled()
	{
		using (var server = new Server ()) {
			string shown = Run.Player (server, Run.NewDataDir (), Lines (Lobby, "click _MenuButton.Button 5", "show",
				"click package.Button 1", "tap InAppPurchase.InAppPurchasePluginResponseListener " + Receipt, "show", "tap AlertDialogEventListener.OnClickOk", "show",
				"click package.Button 2", "tap AlertDialogEventListener.OnClickCancel", "show",
				"click _MenuButton.Button 5", "show"));
			Assert.Contains ("level: Jalvabex_BuyChips", shown);
			Assert.Contains ("package.PackageName: 5,500 CHIPS", shown);
			Assert.Contains ("package.PackagePrice: $0.99", shown);
			Assert.Contains ("open alert: ERROR_PAYMENT_CANCELE_CONTINUE | Continue | Cancel", shown);
			Assert.Contains ("level: Jalvabex_GameLobby", shown);
			Assert.Equal (4, Count (shown, "chipBalanceLbl: 5,000"));
			Assert.Equal (2, Count (server.Output, "/purchase/cancel"));
			Assert.DoesNotContain ("/purchase/complete", server.Output);
		}
	}

	// An empty promo code is refused on the screen; an unknown and a known code are checked by the server.
	[Fact]
	public void PromoCodesAreCheckedOnTheScreenAndByTheServer()
	{
		using (var server = new Server ()) {
			string shown = Run.Player (server, Run.NewDataDir (), Lines (Lobby, "click _MenuButton.Button 5",
				"tap Buychips.OnClickPromoCodeVerification", "show",
				"type Buychips.promoCode NOPE", "tap Buychips.OnClickPromoCodeVerification", "show", "tap AlertDialogEventListener.OnClickOk",
				"type Buychips.promoCode bonus500", "tap Buychips.OnClickPromoCodeVerification", "show"));
			Assert.Contains ("promoCodeValidation: Please enter the promo code", shown);
			Assert.Contains ("open alert: Promo code NOPE is not valid.", shown);
			Assert.Contains ("open alert: Promo code BONUS500 applied: 500 bonus chips come with your next chip purchase.", shown);
			Assert.Equal (2, Count (server.Output, "/purchase/promocode"));
		}
	}

	// A paid purchase: this test's own call sets the store stand-in to paid; the purchase (with the promo's bonus) completes,
	// the thanks popup's OK acknowledges it and the balance rises.
	[Fact]
	public void APaidPurchaseCompletesAndRaisesTheBalance()
	{
		using (var server = new Server ()) {
			string shown = InProcessPaidPlayer (server, Run.NewDataDir (), Lines (Lobby, "click _MenuButton.Button 5",
				"type Buychips.promoCode BONUS500", "tap Buychips.OnClickPromoCodeVerification", "tap AlertDialogEventListener.OnClickOk",
				"click package.Button 1", "show", "tap ThanksPopupHandler.OnClickOk", "show", "click _MenuButton.Button 5", "show"));
			Assert.Contains ("popup.Title: COMMON_TITLE_SUCCESS", shown);
			Assert.Contains ("popup.Description: 1,500 chips added to your account.", shown);
			Assert.Contains ("level: Jalvabex_GameLobby", shown);
			Assert.Contains ("chipBalanceLbl: 6,500", shown);
			Assert.Contains ("/purchase/complete", server.Output);
			Assert.Contains ("/purchase/ack", server.Output);
		}
	}

	// The amount (none, under 5, enough), state and country checks, the country and state picked from their lists;
	// back goes to the account funds; a guest's add funds goes to the login screen. A signed-up player's add funds from
	// the lobby opens the screen with the packages, and a package fills the amount.
	[Fact]
	public void AddFundsChecksTheAmountStateAndCountry()
	{
		using (var server = new Server ()) {
			string shown = Run.Player (server, Run.NewDataDir (), Lines (AccountFunds, "tap AccountFunds.OnClickAddFunds",
				"tap AddFunds.OnClickAddFunds", "show", "type AddFunds.inputAmt 3", "tap AddFunds.OnClickAddFunds", "show",
				"type AddFunds.inputAmt 20", "tap AddFunds.OnClickAddFunds", "show",
				"tap AddFunds.OpenCountryList", "click _StateCountryItem._OnClick 2", "tap AddFunds.OpenStateList", "show",
				"click StateItem(Clone)", "tap AddFunds.OnClickAddFunds", "show", "key Escape", "show",
				"key Escape", "key Escape", "tap LobbyManager.OnclickAddFunds", "show"));
			string[] views = Shows (shown);
			Assert.StartsWith ("Jalvabex_AddFunds", views [0]);
			Assert.Contains ("lblAmtVal: COMMON_LABEL_VALIDATE_WITHDRAW_AMT", views [0]);
			Assert.Contains ("lblAmtVal: COMMON_LABEL_INVALID_AMOUNT", views [1]);
			Assert.DoesNotContain ("lblAmtVal", views [2]);
			Assert.Contains ("validState: COMMON_LABEL_VALIDATE_STATE", views [2]);
			Assert.Contains ("validCountry: COMMON_LABEL_VALIDATE_COUNTRY", views [2]);
			Assert.Contains ("selectedCountry: Canada", views [3]);
			Assert.Contains ("StateItem(Clone): ON-Ontario", views [3]);
			Assert.Contains ("selectedState: Ontario", views [4]);
			Assert.DoesNotContain ("valid", views [4]);
			Assert.StartsWith ("Jalvabex_AccountFunds", views [5]);
			Assert.StartsWith ("Jalvabex_garsaVikLoginByPass", views [6]);
			Register (server, "payer1", "secret1");
			views = Shows (Run.Player (server, Run.NewDataDir (), SignIn ("payer1", "secret1", "key Escape",
				"tap LobbyManager.OnclickAddFunds", "click FundBtn1", "show")));
			Assert.StartsWith ("Jalvabex_AddFunds", views [0]);
			Assert.Contains ("FundBtn0: $10", views [0]);
			Assert.Contains ("input inputAmt: 25.00", views [0]);
			Assert.Contains ("fundBalance: 250", views [0]);
		}
	}

	// The form's checks (a first name is needed also when the last name is there), more than can be withdrawn
	// (refused on the screen), under the minimum (refused by the server), then a withdrawal that goes through and
	// lowers the balance; the next withdrawal starts with the saved address's country.
	[Fact]
	public void WithdrawFundsChecksTheAmountAndWithdraws()
	{
		using (var server = new Server ()) {
			string shown = Run.Player (server, Run.NewDataDir (), Lines (AccountFunds, "tap AccountFunds.OnClickWithdraw",
				"type WithdrawFunds.amountTowd 25", "tap WithdrawFunds.OnClickSubmit", "show", Address [1..],
				"tap WithdrawFunds.OnClickSubmit", "show", Address [0],
				"type WithdrawFunds.amountTowd 300", "tap WithdrawFunds.OnClickSubmit", "show", "tap AlertDialogEventListener.OnClickOk",
				"type WithdrawFunds.amountTowd 5", "tap WithdrawFunds.OnClickSubmit", "show", "tap AlertDialogEventListener.OnClickOk",
				"type WithdrawFunds.amountTowd 25", "tap WithdrawFunds.OnClickSubmit", "show", "tap AlertDialogEventListener.OnClickOk", "show",
				"tap AccountFunds.OnClickWithdraw", "show"));
			string[] views = Shows (shown);
			Assert.Contains ("validFirstName: COMMON_LABEL_VALIDATE_WITHDRAW_FULLNAME", views [0]);
			Assert.Contains ("validCountry: COMMON_LABEL_VALIDATE_COUNTRY", views [0]);
			Assert.Contains ("validFirstName: COMMON_LABEL_VALIDATE_WITHDRAW_FULLNAME", views [1]);
			Assert.DoesNotContain ("open alert", views [1]);
			Assert.Contains ("open alert: You don't have sufficient amount to withdraw", views [2]);
			Assert.Contains ("open alert: The smallest withdrawal is $10.00.", views [3]);
			Assert.Contains ("open alert: Your withdrawal of $25.00 is on its way", views [4]);
			Assert.StartsWith ("Jalvabex_AccountFunds", views [5]);
			Assert.Contains ("fundsBal: $225.00", views [5]);
			Assert.Contains ("availableForWD: $175.00", views [5]);
			Assert.Contains ("selectedCountry: United States", views [6]);
			Assert.Equal (2, Count (server.Output, "/funds/withdraw/complete"));
		}
	}

	// The wallet is fetched and its balance and what can be withdrawn are shown.
	[Fact]
	public void AccountFundsShowsTheWallet()
	{
		using (var server = new Server ()) {
			string shown = Run.Player (server, Run.NewDataDir (), Lines (AccountFunds, "show"));
			Assert.Contains ("level: Jalvabex_AccountFunds", shown);
			Assert.Contains ("fundsBal: $250.00", shown);
			Assert.Contains ("availableForWD: $200.00", shown);
			Assert.Contains ("/funds/wallet", server.Output);
		}
	}

	// No transactions yet gives the server's alert (back goes to the profile); after eleven withdrawals the first
	// page holds ten and a drag to the end of the list brings the eleventh. A game's entry fee, a rebuy in it and a side
	// bet's stake are listed in chips, newest first.
	[Fact]
	public void TransactionHistoryPagesThroughTheRecordedTransactions()
	{
		var lines = Lines (AccountFunds, "tap AccountFunds.OnClickTransactionHistory", "show", "key Escape", "key Escape",
			"tap UserProfile.ShowAccountFunds", "tap AccountFunds.OnClickWithdraw", Address, "type WithdrawFunds.amountTowd 10", "tap WithdrawFunds.OnClickSubmit", "tap AlertDialogEventListener.OnClickOk");
		for (int i = 0; i < 10; i++)
			lines = Lines (lines, "tap AccountFunds.OnClickWithdraw", "type WithdrawFunds.amountTowd 10", "tap WithdrawFunds.OnClickSubmit", "tap AlertDialogEventListener.OnClickOk");
		using (var server = new Server ()) {
			string shown = Run.Player (server, Run.NewDataDir (), Lines (lines, "tap AccountFunds.OnClickTransactionHistory", "show",
				"tap PaginationManager.OnDragFinished", "show"));
			string[] views = Shows (shown);
			Assert.Contains ("open alert: You have no transactions yet.", views [0]);
			Assert.Equal (10, Count (views [1], "_TransactionType: WITHDRAWAL PENDING"));
			Assert.Equal (11, Count (views [2], "_TransactionType: WITHDRAWAL PENDING"));
			Assert.Contains ("_CurrencyBalance: $240.00", views [2]);
			Assert.Equal (3, Count (server.Output, "/purchase/txn/history"));
			string games = Shows (Run.Player (server, Run.NewDataDir (), Lines (ToLogin, Guest, "tap GameSelect.OnClickGameEvent E1501",
				"click _JoinButton.Button 1", "tap NFLGamePlay.OnClickAddChips", "click addBtn 1", "tap NFLGamePlay.ShowGameLobby",
				"click _MenuButton.Button 2", "click _RowBtn 1", "click _AcceptBtn 1", "click PopupAcceptBtn", "click sba_PopupCloseBtn",
				"key Escape", "click _MenuButton.Button 7", "tap UserProfile.ShowAccountFunds", "tap AccountFunds.OnClickTransactionHistory", "show"))) [0];
			int stake = games.IndexOf ("_TransactionType: ENTRY FEE\n  transactionHistoryItem._BonusAmount: 200\n  transactionHistoryItem._ChipBalance: 3,700");
			int rebuy = games.IndexOf ("_TransactionType: RE-BUY\n  transactionHistoryItem._BonusAmount: 1,000\n  transactionHistoryItem._ChipBalance: 3,900");
			int fee = games.IndexOf ("_TransactionType: ENTRY FEE\n  transactionHistoryItem._BonusAmount: 100\n  transactionHistoryItem._ChipBalance: 4,900");
			Assert.True (stake >= 0 && stake < rebuy && rebuy < fee, games);
		}
	}

	// The Player run inside this test, as Player.Main runs it, so that this test's own call can set the store
	// billing stand-in to paid (the Player and the shipped settings have no way to).
	static string InProcessPaidPlayer (Server server, string dataDir, string[] lines)
	{
		string bin = Run.Bin ("Player");
		Type player = Assembly.LoadFrom (Path.Combine (bin, "Player.dll")).GetType ("Player");
		Assembly.LoadFrom (Path.Combine (bin, "Stubs.dll")).GetType ("Billing.InAppBillingPlugin").GetField ("Paid").SetValue (null, true);
		var output = new StringWriter ();
		player.GetMethod ("Start").Invoke (null, new object[] { server.Url, dataDir, Path.Combine (bin, "Resources") });
		foreach (string line in lines) {
			try {
				player.GetMethod ("Execute").Invoke (null, new object[] { line, output });
			} catch (TargetInvocationException e) {
				output.WriteLine ("error: " + e.InnerException.Message);
			}
			player.GetMethod ("RunUntilQuiet").Invoke (null, null);
		}
		return output.ToString ();
	}
}
