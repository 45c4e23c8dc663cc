// History and picks: game history with its result pages and resolved side bets, the pick history's pages,
// active picks by category, team and type, and the leaderboards, each walked through the Player from its start as a guest.
using System.Linq;
using Xunit;
using static Run;

public class HistoryTests
{
	// Joins Rookie Table (NYG - DAL), bets 500 on the first quick pick (run) of the open play, and goes back to the lobby.
	static readonly string[] Played = { ToLogin, Guest, "tap GameSelect.OnClickGameEvent E1501",
		"click _JoinButton.Button 2", "click sbOddItems.largePickAmountIncrement1 1", "click _shortQuickPicksBetSubmitBtn", "wait 2" };
	static readonly string[] ToLobby = { "tap NFLGamePlay.ShowGameLobby" };
	static readonly string[] History = { "click _MenuButton.Button 7", "tap UserProfile.OnClickPickHistory" };

	// Green Bay's first pick in the side-bet market (Green Bay wins the game), whose outcome the world knows: the guest takes RICKSBET.
	static readonly string[] TookRicksBet = { "click _MenuButton.Button 2", "click _RowBtn 1", "click _AcceptBtn 1", "click PopupAcceptBtn",
		"click sba_PopupCloseBtn", "key Escape" };

	// The profile's pick history lists the games played; a game's view opens its result pages (total score, prize
	// pool); back returns to the list, then to the profile.
	[Fact]
	public void GameHistoryListsThePlayedGameAndOpensItsResult ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (Run.Player (server, Run.NewDataDir (), Lines (Played, ToLobby, History, "show",
				"click _JoinButton.Button 1", "show", "click navigateRightBtn", "show", "key Escape", "show", "key Escape", "show")));
			Assert.StartsWith ("Jalvabex_GameHistory", shown [0]);
			Assert.Contains ("userGamePlayTypeLabel: PLAY_MODE_PLAY_BY_PLAY", shown [0]);
			Assert.Contains ("_JoinButton.Label: COMMON_BUTTON_VIEW", shown [0]);
			Assert.Contains ("_GameName.CustomLabelItem: ROOKIE TABLE", shown [0]);
			Assert.Contains ("_HomeTeam.MainHeading: NYG", shown [0]);
			Assert.Contains ("GRtotlScore: 1,000", shown [1]);
			Assert.Contains ("rankLbl: 1\n  nameLbl: BlitzKing\n  scoreLbl: 1,200\n  rankLbl: 2\n  nameLbl: Guest1000\n  scoreLbl: 1,000", shown [1]);
			Assert.Contains ("PotSizeLbl: 0", shown [2]);
			Assert.Contains ("_GameName.CustomLabelItem: ROOKIE TABLE", shown [3]);
			Assert.DoesNotContain ("GRtotlScore", shown [3]);
			Assert.StartsWith ("Jalvabex_UserProfile", shown [4]);
			Assert.Contains ("/ringitgames-sports/game/gamehistoryresult", server.Output);
			// The profile on the way shows the won pick's trophy, with its picture from the server.
			Assert.Contains ("HTTP GET /assets/trophies/preview/first_win_s.png", server.Output);
		}
	}

	// With no game played the list says so; the featured side-bet games list the game of a decided side bet taken,
	// and it opens that game's resolved side bets (the taker's 200 at 5/2 won 500).
	[Fact]
	public void FeaturedGamesOpenTheirResolvedSideBets ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (Run.Player (server, Run.NewDataDir (), Lines (Lobby, TookRicksBet, History, "show",
				"tap AlertDialogEventListener.OnClickOk", "click FeaturedGamesToggle", "show", "click _ButtonLabel.Button 1", "show",
				"key Escape", "show")));
			Assert.Contains ("open alert: You have no games in your history yet.", shown [0]);
			Assert.Contains ("_TeamList[0].HomeTeam.MainHeading: GB\n  _TeamList[0].HomeTeam.SubHeading: Green Bay\n  _TeamList[0].AwayTeam.MainHeading: CHI", shown [1]);
			Assert.Contains ("activeGameItems.betAmount: 200\n  activeGameItems.oddDesc: Green Bay wins the game\n  activeGameItems.paysVal: 5/2\n"
				+ "  activeGameItems.resultTxt: COMMON_LABEL_WON\n  activeGameItems.resultVal: 500", shown [2]);
			Assert.DoesNotContain ("userGamePlayTypeLabel", shown [2]);
			Assert.DoesNotContain ("activeGameItems", shown [3]);
			Assert.Contains ("userGamePlayTypeLabel", shown [3]);
		}
	}

	// The result's pick history page shows the newest play first (a run pick lost on the pass play, placed after
	// rejoining the game from the next start), the next page the first play with its won pick; next is off on the last
	// page, previous goes back.
	[Fact]
	public void PickHistoryPagesThroughThePlaysPicked ()
	{
		using (var server = new Server ()) {
			string phone = Run.NewDataDir ();
			Run.Player (server, phone, Played);
			string[] shown = Shows (Run.Player (server, phone, Lines ("click _JoinButton.Button 1", "click sbOddItems.largePickAmountIncrement1 1",
				"click _shortQuickPicksBetSubmitBtn", "wait 2", ToLobby, History, "click _JoinButton.Button 1", "click navigateRightBtn",
				"click navigateRightBtn", "show", "click nextPageBtn", "show", "click nextPageBtn", "click prevPageBtn", "show")));
			Assert.Contains ("teamPickDet.pickType: GAMEPLAY_LABEL_RUN", shown [0]);
			Assert.DoesNotContain ("WON", shown [0]);
			Assert.Contains ("playBrief: Dak Ryder pass to Cee Deep for 12 yards, first down\n  pageNoLabel: 1", shown [0]);
			Assert.Contains ("winner2dSprtParGo: WON", shown [1]);
			Assert.Contains ("quarter: Q1\n  time: 15:0\n  homeTeamName: NYG", shown [1]);
			Assert.Contains ("playBrief: Tony Rush runs up the middle for 4 yards\n  pageNoLabel: 2", shown [1]);
			Assert.Contains ("pageNoLabel: 1", shown [2]);
			Assert.DoesNotContain ("WON", shown [2]);
			Assert.Equal (3, Count (server.Output, "/ringitgames-sports/game/playhistory\n"));
		}
	}

	// A prop pick still open in a game is listed under its game's teams; the player filter has none (and the
	// rows shown before go).
	[Fact]
	public void ActivePropPicksAreListedByTeamAndType ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (Run.Player (server, Run.NewDataDir (), Lines (Played.Take (4).ToArray (), "tap NFLGamePlay.OnClickPropPicks",
				"click pickBtn 1", "click sbOddItems.largePickAmountIncrement1", "click subBetSubmitBtn", "wait 2", ToLobby,
				"click _MenuButton.Button 4", "show", "tap IPTextPicker.ScrollBy 1", "tap ActivePicks.OnChevronRelease", "wait 2", "show",
				"click PlayerFilter", "show")));
			Assert.StartsWith ("Jalvabex_ActivePicks", shown [0]);
			Assert.Contains ("_IpTextPicker: New York\n  activeGameItems.betAmount: 500\n  activeGameItems.oddDesc: Touchdown on this drive\n"
				+ "  activeGameItems.paysVal: 3X", shown [0]);
			Assert.Contains ("_IpTextPicker: Dallas\n  activeGameItems.betAmount: 500", shown [1]);
			Assert.Contains ("open alert: You have no active picks of this kind for this team.", shown [2]);
			Assert.DoesNotContain ("activeGameItems", shown [2]);
		}
	}

	// Side bets: a bet whose pick is decided is no longer active (Green Bay has none); a bet made on Kansas City
	// still open is listed there as the maker's stake.
	[Fact]
	public void ActiveSideBetsAreTheOpenOnes ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (Run.Player (server, Run.NewDataDir (), Lines (Lobby, TookRicksBet,
				"click _MenuButton.Button 2", "tap IPTextPicker.ScrollBy 2", "tap SideBetMarket.OnChevRelease", "wait 3",
				"click _RowBtn 1", "click CreateBtn", "type CreateSideBet.sbNameField KCBET1", "type CreateSideBet.sbCreatePwdField secret1",
				"type CreateSideBet.sbConfirmPwdField secret1", "click FeePlus", "click SubmitBtn", "click PopupAcceptBtn", "click sbc_PopupCloseBtn",
				"key Escape", "click _MenuButton.Button 4", "show", "tap AlertDialogEventListener.OnClickOk", "click SideBetsTab", "show",
				"tap AlertDialogEventListener.OnClickOk", "tap IPTextPicker.ScrollBy 2", "tap ActivePicks.OnChevronRelease", "wait 2", "show")));
			Assert.Contains ("open alert: You have no active prop picks.", shown [0]);
			Assert.Contains ("_IpTextPickerSB: Green Bay", shown [1]);
			Assert.Contains ("_ActivePicksWindowTitle: ACTIVE_PICKS_WINDOW_TITLE_SIDEBET", shown [1]);
			Assert.Contains ("open alert: You have no active picks of this kind for this team.", shown [1]);
			Assert.Contains ("_IpTextPickerSB: Kansas City\n  activeGameItems.betAmount: 133.33\n  activeGameItems.oddDesc: Kansas City wins the game", shown [2]);
			Assert.DoesNotContain ("resultTxt", shown [2]);
		}
	}

	// The lobby's Leaders item opens the friends board; global and region switch it; the player stands by score
	// (1,000 from the game played, one pick won of one); back returns to the lobby.
	[Fact]
	public void LeaderboardsRankThePlayerByScore ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (Run.Player (server, Run.NewDataDir (), Lines (Played, ToLobby, "click _MenuButton.Button 13", "show",
				"click GlobalTab", "show", "click RegionTab", "show", "tap Leaders.OnClickBackListener", "show")));
			Assert.StartsWith ("Jalvabex_Leaders", shown [0]);
			Assert.Contains ("PlyrRank: 1\n  PlyrName: BlitzKing", shown [0]);
			Assert.Contains ("PlyrRank: 2\n  PlyrName: Guest1000\n  PlyrScore: 1,000\n  PlyrAccuracy: 100\n  PlyrRecord: 1-0", shown [0]);
			Assert.Contains ("PlyrRank: 3\n  PlyrName: RedZoneRita", shown [0]);
			Assert.Contains ("PlyrRank: 1\n  PlyrName: HailMaryHank\n  PlyrLevel: COMMON_LABEL_LEVEL31\n  PlyrScore: 25,400", shown [1]);
			Assert.Contains ("PlyrRank: 4\n  PlyrName: Guest1000", shown [1]);
			Assert.Contains ("PlyrRank: 1\n  PlyrName: JerseyShoreJoe", shown [2]);
			Assert.DoesNotContain ("HailMaryHank", shown [2]);
			Assert.StartsWith ("Jalvabex_GameLobby", shown [3]);
			Assert.Equal (3, Count (server.Output, "/ringitgames-sports/game/leaderboard"));
		}
	}
}
