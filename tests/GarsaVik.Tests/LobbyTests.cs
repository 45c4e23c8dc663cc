// Lobbies and game entry: play now, game select and its paging, search and filter, create, join,
// active games, the lobby menu, how to play, game rules, the multi-product lobby and the back key, each walked
// through the Player from its start as a guest.
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;
using static Run;

public class LobbyTests
{
	// The games of NYG - DAL: Sunday Night Crew (public), Rookie Table (public, fee 50), Office League (private).
	static readonly string[] Search = { ToLogin, Guest, "tap GameSelect.OnClickGameEvent E1501" };
	// A filter nothing matches (3 opponents, unlimited picks), answered by an alert whose Create leads to the create page.
	static readonly string[] CreatePage = Lines (Search, "click _FilterEditBtn", "click _NoOfPlayers.ToggleGroupItems[1].UIToggle",
		"click _SearchBtn.Button", "tap AlertDialogEventListener.OnClickCancel");

	static string Here ([CallerFilePath] string file = null)
	{
		return Path.GetDirectoryName (file);
	}

	// Play now asks for the active games, finds none and opens the game list; back from an event's games,
	// dragging to its end brings the second page, and no third is asked for since the server said there is none.
	[Fact]
	public void PlayNowOpensTheGameListAndPagesItsEvents ()
	{
		using (var server = new Server ()) {
			string shown = Run.Player (server, Run.NewDataDir (), Lines (Search, "key Escape", "show",
				"tap PaginationManager.OnDragFinished", "tap PaginationManager.OnDragFinished", "show"));
			string first = Shows (shown) [0], paged = Shows (shown) [1];
			Assert.StartsWith ("Jalvabex_GameSelect", first);
			Assert.Contains ("_screenHeader: GAMESELECT_TITLE", first);
			Assert.Contains ("_TeamList[0].HomeTeam.MainHeading: NYG", first);
			Assert.Contains ("_TeamList[0].AwayTeam.SubHeading: Dallas", first);
			Assert.Equal (10, Count (first, "HomeTeam.MainHeading"));
			Assert.DoesNotContain ("MainHeading: MIN", first);
			Assert.Equal (12, Count (paged, "HomeTeam.MainHeading"));
			Assert.Contains ("HomeTeam.MainHeading: NO", paged);
			int active = server.Output.IndexOf ("/game/player/activegames");
			Assert.True (active >= 0 && active < server.Output.IndexOf ("/game/list"));
			Assert.Equal (2, Count (server.Output, "/game/list"));
		}
	}

	// The pick type popup closes (its button, then the back key) without asking to quit and opens again; its
	// drive picks asks for drive-picks games only: NYG - DAL has none (and the game found before is no longer listed).
	[Fact]
	public void PickTypePopupPlaysDrivePicks ()
	{
		using (var server = new Server ()) {
			string shown = Run.Player (server, Run.NewDataDir (), Lines (Lobby, "click PlayModeButton",
				"tap PickTypePopup.OnClickClosePopup", "show", "click PlayModeButton", "key Escape", "show", "click PlayModeButton",
				"tap PickTypePopup.OnClickDrivePicks", "tap GameSelect.OnClickGameEvent E1502", "show",
				"key Escape", "tap GameSelect.OnClickGameEvent E1501", "show"));
			Assert.StartsWith ("Jalvabex_GameLobby", Shows (shown) [0]);
			Assert.DoesNotContain ("open alert", Shows (shown) [0]);
			Assert.DoesNotContain ("open alert", Shows (shown) [1]);
			Assert.StartsWith ("Jalvabex_GameSelect", Shows (shown) [2]);
			Assert.Contains ("_PlayType.PlaymodeText: PLAY_MODE_DRIVE_PICKS_ONLY", Shows (shown) [2]);
			Assert.Equal (1, Count (Shows (shown) [2], "_GameName.CustomLabelItem"));
			Assert.Contains ("_GameName.CustomLabelItem: DRIVE MASTERS", Shows (shown) [2]);
			Assert.Contains ("open alert: No open game matches your search", Shows (shown) [3]);
			Assert.DoesNotContain ("_GameName.CustomLabelItem", Shows (shown) [3]);
		}
	}

	// An event's games with the filter they were found by; the filter page's choices narrow the search, private
	// games first (none of them matches), then public ones.
	[Fact]
	public void SearchListsTheGamesOfAnEventAndTheFilterNarrowsThem ()
	{
		using (var server = new Server ()) {
			string shown = Run.Player (server, Run.NewDataDir (), Lines (Search, "show", "click _FilterEditBtn", "show",
				"click _NoOfPlayers.ToggleGroupItems[3].UIToggle", "click _PayoutStructure.ToggleGroupItems[1].UIToggle",
				"click _EntryFeePlus", "show", "click _GameType.ToggleGroupItems[0].UIToggle", "click _SearchBtn.Button", "show",
				"tap AlertDialogEventListener.OnClickOk", "click _GameType.ToggleGroupItems[1].UIToggle", "click _SearchBtn.Button", "show"));
			string results = Shows (shown) [0], filter = Shows (shown) [1], chosen = Shows (shown) [2], found = Shows (shown) [4];
			Assert.Contains ("_screenHeader: AVAILABLE_GAMES_TITLE", results);
			Assert.Equal (3, Count (results, "_JoinButton.Label: COMMON_BUTTON_JOIN"));
			Assert.Contains ("_GameName.CustomLabelItem: OFFICE LEAGUE", results);
			Assert.Contains ("_GameMode.text: PRIVATE", results);
			Assert.Contains ("_NoOfPlayers.CustomLabelItem: 1", results);
			Assert.Contains ("_PickCount.TxtLabel.TxtLabel: COMMON_LABEL_UNLIMITED", results);
			Assert.Contains ("_NoOfPlayers.ToggleGroupItems[3].TxtLabel.TxtLabel: 9+", filter);
			Assert.Contains ("_PayoutStructure.ToggleGroupItems[1].TxtLabel.TxtLabel: Top three", filter);
			Assert.Contains ("_EntryFeeAmtLabel.CustomLabelItem: 50", filter);
			Assert.Contains ("_PayoutValue.CustomLabelItem: 100", filter);
			// 100 a seat, 10 seats, prize factor 1.
			Assert.Contains ("_EntryFeeAmtLabel.CustomLabelItem: 100", chosen);
			Assert.Contains ("_PayoutValue.CustomLabelItem: 1000", chosen);
			Assert.Contains ("_GameMode.TxtLabel.TxtLabel: PRIVATE", Shows (shown) [3]);
			Assert.Contains ("open alert: No open game matches your search", Shows (shown) [3]);
			Assert.Contains ("_GameMode.TxtLabel.TxtLabel: PUBLIC", found);
			Assert.Equal (1, Count (found, "_JoinButton.Label"));
			Assert.Contains ("_GameName.CustomLabelItem: SUNDAY NIGHT CREW", found);
			Assert.Contains ("_NoOfPlayers.CustomLabelItem: 9", found);
			Assert.Contains ("_PayoutPool.TxtLabel.TxtLabel: Top three", found);
		}
	}

	// The create page checks the name and the password before the server creates the game, which the
	// creator then joins with that password.
	[Fact]
	public void CreatePrivateGameChecksNameAndPasswordsThenJoinsIt ()
	{
		using (var server = new Server ()) {
			string shown = Run.Player (server, Run.NewDataDir (), Lines (CreatePage, "show", "click _CreateButton", "show",
				"type GameCreatePage._GameName Pals", "type GameCreatePage._Password secret1", "type GameCreatePage._CnfrmPassword secret2",
				"click _CreateButton", "show",
				"type GameCreatePage._GameName Gridiron Pals", "type GameCreatePage._CnfrmPassword secret1", "click _CreateButton", "show"));
			string page = Shows (shown) [0], empty = Shows (shown) [1], wrong = Shows (shown) [2];
			Assert.Contains ("_screenHeader: GAME_CREATE_TITLE", page);
			Assert.Contains ("input _Password: ", page);
			Assert.Contains ("_GameMode.TxtLabel.TxtLabel: PRIVATE", page);
			Assert.Contains ("_GameNameErr: COMMON_LABEL_VALIDATE_GAME_NAME", empty);
			Assert.Contains ("_GameNameErr: GAME_NAME_MIN_MAX", wrong);
			Assert.Contains ("_GameCnfrmPasswordErr: COMMON_LABEL_VALIDATE_PWD_MISMATCHED", wrong);
			Assert.StartsWith ("Jalvabex_NFLGame", Shows (shown) [3]);
			Assert.Equal (1, Count (server.Output, "SFS ext GameCreate"));
			Assert.True (server.Output.IndexOf ("SFS ext GameCreate") < server.Output.IndexOf ("SFS ext GameJoin"));
		}
	}

	// The server refuses a second game of the same name for the event.
	[Fact]
	public void CreateRefusesANameTakenForTheEvent ()
	{
		using (var server = new Server ()) {
			string[] create = Lines (CreatePage, "type GameCreatePage._GameName Gridiron Pals", "type GameCreatePage._Password secret1",
				"type GameCreatePage._CnfrmPassword secret1", "click _CreateButton", "show");
			Assert.Contains ("level: Jalvabex_NFLGame", Run.Player (server, Run.NewDataDir (), create));
			string again = Run.Player (server, Run.NewDataDir (), create);
			Assert.Contains ("level: Jalvabex_GameSelect", again);
			Assert.Contains ("open alert: A game named Gridiron Pals already exists for this event.", again);
			Assert.Equal (1, Count (server.Output, "SFS ext GameJoin"));
		}
	}

	// A private game asks for its password; a wrong one is refused, the right one enters the game.
	[Fact]
	public void JoinPrivateGameNeedsItsPassword ()
	{
		using (var server = new Server ()) {
			string shown = Run.Player (server, Run.NewDataDir (), Lines (Search, "click _JoinButton.Button 3", "show",
				"type AlertDialogEventListener.mInput wrongpass", "tap AlertDialogEventListener.OnClickOk", "show",
				"tap AlertDialogEventListener.OnClickOk", "click _JoinButton.Button 3",
				"type AlertDialogEventListener.mInput blitz2026", "tap AlertDialogEventListener.OnClickOk", "show"));
			Assert.Contains ("open alert: COMMON_LABEL_ALERT_HEADER_GAMEJOIN_PWD | COMMON_LABEL_ALERT_MSG_GAMEJOIN_PWDOffice League", Shows (shown) [0]);
			Assert.Contains ("open alert: The password for Office League is incorrect.", Shows (shown) [1]);
			Assert.StartsWith ("Jalvabex_NFLGame", Shows (shown) [2]);
			Assert.Equal (2, Count (server.Output, "SFS ext GameJoin"));
		}
	}

	// A joined game is an active game on the next start: its row, its payout schedule and a rejoin that
	// does not charge the entry fee (50) again; back leads to the lobby.
	[Fact]
	public void JoinedGameIsRejoinedFromActiveGamesAndChargedOnce ()
	{
		using (var server = new Server ()) {
			string data = Run.NewDataDir ();
			Assert.Contains ("level: Jalvabex_NFLGame", Run.Player (server, data, Lines (Search, "click _JoinButton.Button 2", "show")));
			string active = Run.Player (server, data, "show", "click _PrizePoolButton.Button 1", "show", "click _JoinButton.Button 1", "show");
			string row = Shows (active) [0], payout = Shows (active) [1];
			Assert.StartsWith ("Jalvabex_ActiveGames", row);
			Assert.Contains ("_GameplayTypeHeader: PLAY_MODE_PLAY_BY_PLAY", row);
			Assert.Contains ("_GameName.CustomLabelItem: ROOKIE TABLE", row);
			Assert.Contains ("_JoinButton.Label: COMMON_BUTTON_REJOIN", row);
			Assert.Contains ("_HomeTeam.MainHeading: NYG", row);
			Assert.Contains ("_AwayTeam.MainHeading: DAL", row);
			Assert.Contains ("_PlayerCount.CurrPlayerCount: 2", row);
			Assert.Contains ("_PlayerCount.TotalPlayerCount: 4", row);
			Assert.Contains ("_projectedPayoutsItems.rankTxt: 1", payout);
			Assert.Contains ("_projectedPayoutsItems.currencyValueTxt: 200", payout);
			Assert.Contains ("_projectedPayoutsItems.percentTxt: 100", payout);
			Assert.StartsWith ("Jalvabex_NFLGame", Shows (active) [2]);
			string money = Run.Player (server, data, "key Escape", "show", "click _MenuButton.Button 5", "show");
			Assert.StartsWith ("Jalvabex_GameLobby", Shows (money) [0]);
			Assert.Contains ("chipBalanceLbl: 4,950", Shows (money) [1]);
			Assert.Equal (1, Count (server.Output, "/game/payout"));
		}
	}

	// The lobby menu from the SmartFox lobby data and its entries; how to play plays its video,
	// game rules opens its page; back closes the page, then asks to quit.
	[Fact]
	public void LobbyMenuEntriesHowToPlayGameRulesAndQuit ()
	{
		using (var server = new Server ()) {
			string shown = Run.Player (server, Run.NewDataDir (), Lines (Lobby, "show", "tap LobbyManager.OnClickHowToPlay", "wait 1",
				"click _MenuButton.Button 11", "key Escape", "show", "key Escape", "show", "tap AlertDialogEventListener.OnClickCancel",
				"click _MenuButton.Button 3", "show", "key Escape", "click _MenuButton.Button 1", "show", "key Escape",
				"click _MenuButton.Button 9", "show"));
			string lobby = Shows (shown) [0];
			Assert.StartsWith ("Jalvabex_GameLobby", lobby);
			string[] menu = { "Game Select", "Side Bets Market", "Active Games", "Active Picks", "Buy Chips", "Friends", "Profile",
				"How To Play", "Settings", "Help & Support", "Game Rules", "Email Support" };
			Assert.Equal (menu, Regex.Matches (lobby, "_MenuButton.Label: (.*)").Select (m => m.Groups [1].Value.Trim ()).Take (menu.Length));
			string afterLobby = shown.Substring (shown.IndexOf ("level: Jalvabex_GameLobby"));
			Assert.Contains ("Handheld: PlayFullScreenMovie https://games.pickgame.example/howtoplay/htpMedium/prog_index.m3u8", afterLobby);
			Assert.Contains ("WebView: https://site.example/mapp/game-rules.html", afterLobby);
			Assert.DoesNotContain ("open alert", Shows (shown) [1]);
			Assert.Contains ("open alert: QUIT_THE_GARSAVIK_RINGIT | Continue | Cancel", Shows (shown) [2]);
			Assert.StartsWith ("Jalvabex_ActiveGames", Shows (shown) [3]);
			Assert.StartsWith ("Jalvabex_GameSelect", Shows (shown) [4]);
			Assert.StartsWith ("Jalvabex_Settings", Shows (shown) [5]);
		}
	}

	// Back walks the game select views in reverse: create page, results, event list, lobby.
	[Fact]
	public void BackKeyWalksGameSelectBackToTheLobby ()
	{
		using (var server = new Server ()) {
			string shown = Run.Player (server, Run.NewDataDir (), Lines (CreatePage, "key Escape", "show", "key Escape", "show",
				"key Escape", "show"));
			Assert.Contains ("_screenHeader: AVAILABLE_GAMES_TITLE", Shows (shown) [0]);
			Assert.Contains ("_screenHeader: GAMESELECT_TITLE", Shows (shown) [1]);
			Assert.DoesNotContain ("_JoinButton", Shows (shown) [1]);
			Assert.StartsWith ("Jalvabex_GameLobby", Shows (shown) [2]);
		}
	}

	// With two leagues the multi-product lobby waits for the choice (back asks to quit), and NFL leads back
	// to the game lobby; with one league it chooses it with the server, keeps its name and goes on by itself.
	[Fact]
	public void MultiProductLobbyChoosesTheSport ()
	{
		using (var server = new Server ()) {
			string shown = Run.Player (server, Run.NewDataDir (), Lines (Lobby, "tap LobbyManager.MultiProductLobbyOnClick", "key Escape", "show",
				"tap AlertDialogEventListener.OnClickCancel", "click nflClickBtnGo", "show"));
			Assert.StartsWith ("Jalvabex_Multi_Product_Lobby", Shows (shown) [0]);
			Assert.Contains ("open alert: QUIT_THE_GARSAVIK_RINGIT | Continue | Cancel", Shows (shown) [0]);
			Assert.StartsWith ("Jalvabex_GameLobby", Shows (shown) [1]);
			Assert.Contains ("/game/available/get", server.Output);
		}
		string world = Path.Combine (Run.NewDataDir (), "world.json");
		JsonNode w = JsonNode.Parse (File.ReadAllText (Path.Combine (Here (), "..", "..", "stubs", "GameServer", "world.json")));
		w ["sports"].AsArray ().RemoveAt (1);
		File.WriteAllText (world, w.ToJsonString ());
		using (var server = new Server ("--data", world)) {
			string data = Run.NewDataDir ();
			string shown = Run.Player (server, data, Lines (Lobby, "tap LobbyManager.MultiProductLobbyOnClick", "show"));
			Assert.StartsWith ("Jalvabex_GameLobby", Shows (shown) [0]);
			Assert.True (server.Output.IndexOf ("/game/available/get") < server.Output.IndexOf ("/auth/sports/select"));
			Assert.Equal ("NFL", (string)Prefs (data) ["MP_SPORTSNAME"] ["s"]);
		}
	}
}
