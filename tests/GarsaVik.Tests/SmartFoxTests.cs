// Over SmartFox (auto-login from a stored session, chat user variables): each from the Player's start.
using System;
using System.Net.Http;
using System.Text;
using System.Text.Json.Nodes;
using Xunit;
using static Run;

public class SmartFoxTests
{
	// A phone that logged in as a guest on another server (so its stored session is unknown to the next one), and
	// whose player then picked NFL in the multi-product lobby (opened from the game lobby).
	static string ReturningGuest ()
	{
		string data = Run.NewDataDir ();
		using (var earlier = new Server ())
			Run.Player (earlier, data, Lines (Lobby, "tap LobbyManager.MultiProductLobbyOnClick", "click nflClickBtnGo"));
		return data;
	}

	static void EndSession (Server server, string data)
	{
		using (var http = new HttpClient ()) {
			string body = "{\"garsaVikToken\":\"" + (string)Prefs (data) ["SESID"] ["s"] + "\"}";
			http.PostAsync (server.Url + "/ringitgames-auth/auth/logout", new StringContent (body, Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode ();
		}
	}

	// A stored session the server no longer knows is renewed with the stored sign-in, and the game goes from the
	// splash to the lobby, whose menu is built from the lobby data of the SmartFox login. When the session ends later,
	// the keep-alive meets it, and OK signs in again and leaves the lobby free (the back key asks to quit).
	[Fact]
	public void StoredSessionSignsInAgainAndOpensTheLobby ()
	{
		string data = ReturningGuest ();
		using (var server = new Server ()) {
			string shown = Run.Player (server, data, "show");
			Assert.Contains ("level: Jalvabex_GameLobby", shown);
			Assert.Contains (": Game Select\n", shown);
			Assert.Contains (": Email Support\n", shown);
			Assert.Contains ("loginModeNotification: GUEST_LOGIN_NOTIFICATION_GOLD", shown);
			string log = server.Output;
			Assert.True (log.IndexOf ("/auth/app/version") < log.IndexOf ("/auth/guestlogin"), log);
			Assert.True (log.IndexOf ("/auth/guestlogin") < log.IndexOf ("SFS login"), log);
			// Started again, the session is still live: the version check resumes it without a new sign-in.
			string before = null;
			string[] again = Shows (Run.Player (server, data, "show", (Action)(() => { before = server.Output; EndSession (server, data); }),
				"wait 25", "show", "tap AlertDialogEventListener.OnClickOk", "key Escape", "show"));
			Assert.StartsWith ("Jalvabex_GameLobby", again [0]);
			Assert.Contains (": Game Select\n", again [0]);
			Assert.Equal (1, Count (before, "/auth/guestlogin"));
			Assert.Equal (2, Count (before, "SFS login"));
			Assert.Contains ("open alert: Your session has expired.", again [1]);
			Assert.DoesNotContain ("open status", again [2]);
			Assert.Contains ("open alert: QUIT_THE_GARSAVIK_RINGIT", again [2]);
			Assert.Equal (2, Count (server.Output, "/auth/guestlogin"));
		}
	}

	// A stored sign-in the server refuses is shown, and OK forgets it and opens the login screen.
	[Fact]
	public void RefusedStoredSignInEndsOnTheLoginScreen ()
	{
		string data = Run.NewDataDir ();
		using (var earlier = new Server ())
			Run.Player (earlier, data, ToLogin, "tap JalvabexLogin.OnClickCreateGarsaVikAccount",
				"type JalvabexLogin.userEmailTxt_signUp ann@mail.example", "type JalvabexLogin.userNameTxt_signUp annsmith",
				"type JalvabexLogin.userPasswordTxt_signUp secret12", "type JalvabexLogin.userConfirmPasswordTxt_signUp secret12",
				"tap JalvabexLogin.OnClickSignupOrSignIn");
		Assert.Equal ("annsmith", (string)Prefs (data) ["UID"] ["s"]);
		using (var server = new Server ()) {
			string[] shown = Shows (Run.Player (server, data, "show", "tap AlertDialogEventListener.OnClickOk", "show"));
			Assert.StartsWith ("Jalvabex_SplashScreen", shown [0]);
			Assert.Contains ("open alert: The user name or password is incorrect.", shown [0]);
			Assert.StartsWith ("Jalvabex_Login", shown [1]);
			Assert.DoesNotContain ("SFS login", server.Output);
			JsonObject prefs = Prefs (data);
			Assert.Null (prefs ["SESID"]);
			Assert.Null (prefs ["UID"]);
		}
	}

	// A request met by AUTOLOGIN (the session expired meanwhile) waits while the user signs in again, and is then
	// sent once with the new session; the sign-in is not held behind it.
	[Fact]
	public void RequestOfAnExpiredSessionIsResentAfterTheSignIn ()
	{
		string data = ReturningGuest ();
		using (var server = new Server ()) {
			string[] shown = Shows (Run.Player (server, data, "show", (Action)(() => EndSession (server, data)),
				"tap LobbyManager.OnclickPlaynowGame", "show", "tap AlertDialogEventListener.OnClickOk", "show"));
			Assert.Contains ("open alert: Your session has expired.", shown [1]);
			Assert.DoesNotContain ("open alert", shown [2]);
			string log = server.Output;
			int expired = log.IndexOf ("/game/player/activegames");
			int signIn = log.IndexOf ("/auth/guestlogin", log.IndexOf ("/auth/logout"));
			Assert.True (expired >= 0 && signIn > expired, log);
			Assert.Contains ("/game/player/activegames", log.Substring (signIn));
			// It waited, parked, while the alert was open: sent once before the sign-in and once after.
			Assert.Equal (2, Count (log, "/game/player/activegames"));
		}
	}

	// The SmartFox login sets the chat user variables (name, avatar URL, scroll view) on the server.
	[Fact]
	public void LoginSetsTheChatUserVariables ()
	{
		using (var server = new Server ()) {
			Run.Player (server, Run.NewDataDir (), ToLogin, Guest);
			Assert.Matches ("SFS uvars \\{\"name\":\"Guest\\d+\",\"url\":\"http://127\\.0\\.0\\.1:\\d+/assets/avatars/[^\"]*\",\"svname\":\"nic\"\\}", server.Output);
		}
	}
}
