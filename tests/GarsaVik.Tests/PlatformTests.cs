// Platform services (location and region change, deep links, push, in-app notifications, data
// collection, A/B variants, images, coin-toss sound, onboarding popups, the instance switch): each
// from the Player's start.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using Xunit;
using static Run;

public class PlatformTests
{
	// The stand-in's hook: pushes the world notification of that name over SmartFox, as the campaign tool would.
	static Action Notify (Server server, string name)
	{
		return () => {
			using (var http = new HttpClient ())
				http.PostAsync (server.Url + "/standin/notify/" + name, new StringContent ("")).Result.EnsureSuccessStatusCode ();
			Thread.Sleep (300);
		};
	}

	// What the deep-link plug-in delivers for an invite link of that kind (the data is the link's Base64 JSON).
	static string DeepLink (string stype, string mode)
	{
		string json = "{\"type\":\"invite\",\"stype\":\"" + stype + "\",\"mode\":\"" + mode + "\",\"userGameId\":\"1\",\"fuuid\":\"1000\"}";
		return "deeplink {\"content\":{\"url\":\"data=" + Convert.ToBase64String (Encoding.UTF8.GetBytes (json)) + "\"},\"status_code\":200,\"response_type\":1}";
	}

	// The start only reads the GPS and sends nothing; the in-session recheck comes after 20 minutes of real time.
	// The reading is kept, and the login carries it.
	[Fact]
	public void LocationAtStartIsReadWithoutACheck ()
	{
		string logs = Run.NewDataDir ();
		using (var server = new Server ("--logs-dir", logs)) {
			string shown = Run.Player (server, Run.NewDataDir (), ToLogin, Guest, "wait 60", "show");
			Assert.DoesNotContain ("Your location has changed", shown);
			Assert.Equal (0, Count (server.Output, "/ringitgames-auth/auth/validategps"));
			Assert.Contains (Directory.GetFiles (logs, "logs_datacollection-*").Select (File.ReadAllText),
				log => log.Contains ("auth/guestlogin") && log.Contains ("\"gps\":{\"latitude\":\"39.125000\",\"longitude\":\"-94.625000\"}"));
		}
	}

	// Before a login an invite is kept and asks to log in (an install link asks nothing); once logged in it opens.
	[Theory]
	[InlineData ("GAMEJOIN", true, "Jalvabex_GameSelect")]
	[InlineData ("SBINVITE", true, "Jalvabex_SideBetMarket")]
	[InlineData ("INSTALLAPP", false, "Jalvabex_GameSelect")]
	public void DeepLinkBeforeLoginAsksToLogInAndOpensAfterIt (string stype, bool asks, string opens)
	{
		using (var server = new Server ()) {
			string[] shown = Shows (Run.Player (server, Run.NewDataDir (), ToLogin, DeepLink (stype, "SOC"), "show",
				"tap AlertDialogEventListener.OnClickOk", Guest, "show"));
			Assert.Equal (asks, shown [0].Contains ("open alert: ERROR_LOGIN_TO_ACCEPT_INVITATION"));
			Assert.StartsWith (opens, shown [1]);
		}
	}

	// A link for a mode the player is not in asks before switching (the switch offers the other app); a guest asked
	// to a fantasy game is asked to register instead.
	[Fact]
	public void DeepLinkForAnotherModeAsksBeforeSwitching ()
	{
		using (var server = new Server ()) {
			Register (server, "player1", "secret1");
			string[] shown = Shows (Run.Player (server, Run.NewDataDir (), SignIn ("player1", "secret1",
				DeepLink ("GAMEJOIN", "FAN"), "show", "tap AlertDialogEventListener.OnClickOk", "show")));
			Assert.Contains ("open alert: ERROR_CHANGE_MODE_TO_ACCEPT_INVITE | Continue | Cancel", shown [0]);
			Assert.Contains ("open alert: GETFANTASY_APPSTORE | Continue | Cancel", shown [1]);

			string[] guest = Shows (Run.Player (server, Run.NewDataDir (), ToLogin, Guest, DeepLink ("GAMEJOIN", "FAN"), "show"));
			Assert.Contains ("open alert: SWITCHMODE_TITLE | SWITCHMODE_FANTASY_DESC | Continue | Cancel", guest [0]);
		}
	}

	// The push token the plug-in hands over goes with the login; a push opens the notification its short URL holds.
	[Fact]
	public void PushTokenGoesWithTheLoginAndAPushOpensItsNotification ()
	{
		string logs = Run.NewDataDir ();
		using (var server = new Server ("--logs-dir", logs)) {
			string output = Run.Player (server, Run.NewDataDir (), ToLogin, "push {\"registered_id\":\"pn-token-7\"}", Guest,
				"push {\"surl\":\"" + server.Url + "/n/achievement\"}", "show");
			string[] shown = Shows (output);
			Assert.Contains ("AndroidJava: com.garsavik.gcm.ToUnity.instance.InitGcm", output);
			Assert.Contains ("achivementsPopup.Heading: Hot Streak!", shown [0]);
			Assert.Contains ("achivementsPopup.SubHeading: Five right picks in a row.", shown [0]);
			Assert.Contains ("HTTP GET /n/achievement", server.Output);
			Assert.Contains (Directory.GetFiles (logs, "logs_datacollection-*").Select (File.ReadAllText),
				log => log.Contains ("auth/guestlogin") && log.Contains ("\"pnToken\":\"pn-token-7\""));
		}
	}

	// A promotion pushed before a login is kept, with a toast asking to log in, and shown in the lobby.
	[Fact]
	public void PromotionPushedBeforeLoginIsShownInTheLobby ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (Run.Player (server, Run.NewDataDir (), ToLogin, "push {\"surl\":\"" + server.Url + "/n/promotion\"}", "show",
				"wait 2", Guest, "show", "key Escape", "show"));
			Assert.Contains ("Message: ERROR_LOGIN_TO_ACCEPT_NOTIFICATION", shown [0]);
			Assert.DoesNotContain ("Chip sale", shown [0]);
			Assert.DoesNotContain ("Chip sale", shown [1]);
			Assert.StartsWith ("Jalvabex_GameLobby", shown [2]);
			Assert.Contains ("open alert: Chip sale | 500 bonus chips with the code WELCOME500. | Buy chips | Later", shown [2]);
		}
	}

	// Notifications pushed over SmartFox show one popup at a time; the image button runs the notification's action.
	[Fact]
	public void SmartFoxNotificationsShowOneAtATime ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (Run.Player (server, Run.NewDataDir (), ToLogin, Guest, "show",
				Notify (server, "achievement"), Notify (server, "marketing"),
				"wait 1", "show", "tap AchivementsPopupHandler.OnClickClose", "show", "tap MarketingPopupHandler.OnClickImage", "show"));
			Assert.Contains ("achivementsPopup.Heading: Hot Streak!", shown [1]);
			Assert.DoesNotContain ("Kickoff Weekend", shown [1]);
			Assert.DoesNotContain ("Hot Streak!", shown [2]);
			Assert.Contains ("marketingPopup.Heading: Kickoff Weekend", shown [2]);
			Assert.Contains ("marketingPopup.Description: Double chips on every right pick this Sunday.", shown [2]);
			Assert.Contains ("OpenURL: https://games.example/kickoff", shown [2]);
			Assert.DoesNotContain ("Kickoff Weekend", shown [3]);
		}
	}

	// An alert notification is an alert dialog whose buttons run the actions; a promotion's Buy Chips opens the
	// chip store with its promo code (as a promo deep link).
	[Fact]
	public void AlertAndPromotionNotificationsRunTheirActions ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (Run.Player (server, Run.NewDataDir (), ToLogin, Guest, "show",
				Notify (server, "alert"), "wait 1", "show", "tap AlertDialogEventListener.OnClickOk", "show",
				Notify (server, "promotion"), "wait 1", "show", "tap AlertDialogEventListener.OnClickOk", "show"));
			Assert.Contains ("open alert: Maintenance tonight | The game is closed from 2 to 3 AM for maintenance. | Details | OK", shown [1]);
			Assert.Contains ("OpenURL: https://games.example/status", shown [1]);
			Assert.Contains ("open alert: Chip sale | 500 bonus chips with the code WELCOME500. | Buy chips | Later", shown [3]);
			Assert.StartsWith ("Jalvabex_BuyChips", shown [4]);
			Assert.Contains ("/ringitgames-auth/purchase/initiate/buychips", server.Output);
		}
	}

	// The device info goes up at start; each view's requests and clicks on tracked buttons (the marketing image)
	// are written to a file and uploaded when the view changes, without the password or the session token.
	[Fact]
	public void DataCollectionUploadsDeviceInfoAndEachViewsRequestsAndClicksWithoutSecrets ()
	{
		string logs = Run.NewDataDir ();
		using (var server = new Server ("--logs-dir", logs)) {
			Register (server, "player1", "secret1");
			Run.Player (server, Run.NewDataDir (), SignIn ("player1", "secret1").Concat (new object[] { "show", Notify (server, "marketing"),
				"wait 1", "click marketingPopup.ImageButton", DeepLink ("SBINVITE", "SOC") }).ToArray ());
			string device = File.ReadAllText (Directory.GetFiles (logs, "logs_deviceinfo-*").Single ());
			Assert.StartsWith ("{\"DeviceInfo\":{\"deviceModel\":", device);
			string[] views = Directory.GetFiles (logs, "logs_datacollection-*").Select (File.ReadAllText).ToArray ();
			Assert.Contains (views, v => v.Contains ("\"vn\":\"SPLASHSCREEN\"") && v.Contains ("auth/app/version") && v.Contains ("AppStartTime"));
			string signIn = Assert.Single (views, v => v.Contains ("auth/verify/iproaccount"));
			Assert.Contains ("\"username\":\"player1\"", signIn);
			Assert.DoesNotContain ("secret1", signIn);
			Assert.DoesNotContain ("garsaVikToken", string.Concat (views));
			string[] clicks = Directory.GetFiles (logs, "logs_clicks-*").Select (File.ReadAllText).ToArray ();
			Assert.Contains (clicks, c => c.StartsWith ("{\"clicks\":[]"));
			Assert.Single (clicks, c => c.Contains ("\"bid\":\"501\""));
		}
	}

	// A view logged while the server is away keeps its file when its upload fails, and goes up from the next start.
	[Fact]
	public void DataCollectionKeepsAViewWhoseUploadFailed ()
	{
		string phone = Run.NewDataDir (), logs = Run.NewDataDir ();
		using (var away = new Server ())
			Run.Player (away, phone, Lobby.Concat (new object[] { "show", (Action)away.Dispose, "click _MenuButton.Button 9" }).ToArray ());
		using (var server = new Server ("--logs-dir", logs)) {
			Run.Player (server, phone, "wait 25");
			Assert.Contains (Directory.GetFiles (logs, "logs_datacollection-*").Select (File.ReadAllText), log => log.Contains ("\"vn\":\"GAMELOBBY\""));
		}
	}

	// The login hands out the A/B variants by turns: the first account plays the regular quick picks, the next
	// one the short quick picks (in a game that sets no variant of its own); a game whose variant is QP1 locks the
	// short quick picks with the variant's message.
	[Fact]
	public void VariantChoosesTheQuickPicksLayout ()
	{
		using (var server = new Server ()) {
			string[] join = { ToLogin, Guest, "tap GameSelect.OnClickGameEvent E1501", "click _JoinButton.Button 1", "show" };
			string first = Shows (Run.Player (server, Run.NewDataDir (), join)) [0];
			string second = Shows (Run.Player (server, Run.NewDataDir (), join)) [0];
			string locked = Shows (Run.Player (server, Run.NewDataDir (), ToLogin, Guest, "tap GameSelect.OnClickGameEvent E1501", "click _JoinButton.Button 3",
				"type AlertDialogEventListener.mInput blitz2026", "tap AlertDialogEventListener.OnClickOk", "tap NFLGamePlay.ChangeScreen ShortQuickPicks", "show")) [0];
			Assert.StartsWith ("Jalvabex_NFLGame", first);
			Assert.DoesNotContain ("SQP1RUN_palbl", first);
			Assert.StartsWith ("Jalvabex_NFLGame", second);
			Assert.Contains ("SQP1RUN_palbl: COMMON_LABEL_PICK_AMOUNT", second);
			Assert.Contains ("variantMessage: Short quick picks are locked in this game", locked);
			Assert.DoesNotContain ("SQP1RUN_palbl", locked);
		}
	}

	// An image is downloaded once and then served from the cache, until a level load clears the cache.
	[Fact]
	public void ImagesAreCachedUntilTheNextLevel ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (Run.Player (server, Run.NewDataDir (), ToLogin, Guest, "show",
				Notify (server, "marketing"), Notify (server, "marketing"), "wait 1", "show", "tap MarketingPopupHandler.OnClickClose", "show",
				"tap MarketingPopupHandler.OnClickClose", DeepLink ("SBINVITE", "SOC"), "push {\"surl\":\"" + server.Url + "/n/marketing\"}", "show"));
			Assert.Contains ("Kickoff Weekend", shown [1]);
			Assert.Contains ("Kickoff Weekend", shown [2]);
			Assert.StartsWith ("Jalvabex_SideBetMarket", shown [3]);
			Assert.Contains ("Kickoff Weekend", shown [3]);
			Assert.Equal (2, Count (server.Output, "HTTP GET /assets/market/kickoff.png"));
		}
	}

	// Touching the splash's coin plays the coin-flip clip (the splash is held here by the update alert).
	[Fact]
	public void CoinTossPlaysTheCoinFlipClip ()
	{
		using (var server = new Server ("--version-update")) {
			string output = Run.Player (server, Run.NewDataDir (), "show", "click _CoinAnimation");
			Assert.Contains ("level: Jalvabex_SplashScreen", output);
			Assert.Contains ("Audio: play coinflip", output);
		}
	}

	// The first visit of a screen with an onboarding popup shows it (in the game: the swipe and quick picks popups,
	// then the team picks one), a touch removes it, and the next visit does not show it again.
	[Fact]
	public void OnboardingPopupsShowOnTheFirstVisitOnly ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (Run.Player (server, Run.NewDataDir (), ToLogin, Guest, "tap GameSelect.OnClickGameEvent E1501", "show", "key Mouse0",
				"tap GameSelect.OnClickGameEvent E1501", "show", "click _JoinButton.Button 1", "show", "key Mouse0", "tap NFLGamePlay.ChangeScreen TeamPick",
				"show", "key Mouse0", "tap NFLGamePlay.OnClickHomeButton", "tap NFLGamePlay.ShowActiveGames", "click _JoinButton.Button 1",
				"tap NFLGamePlay.ChangeScreen TeamPick", "show"));
			Assert.Contains ("OnBoarding_GameSelect_PopUp(Clone): ", shown [0]);
			Assert.Contains ("SUNDAY NIGHT CREW", shown [1]);
			Assert.DoesNotContain ("OnBoarding_", shown [1]);
			Assert.Contains ("OnBoarding_TeamPicks_Swipe_PopUp(Clone): ", shown [2]);
			Assert.Contains ("OnBoarding_QuickPicks_GoldRing_PopUp(Clone): ", shown [2]);
			Assert.Contains ("OnBoarding_TeamPicks_GoldRing_PopUp(Clone): ", shown [3]);
			Assert.DoesNotContain ("OnBoarding_TeamPicks_Swipe_PopUp", shown [3]);
			Assert.StartsWith ("Jalvabex_NFLGame", shown [4]);
			Assert.DoesNotContain ("OnBoarding_", shown [4]);
		}
	}

	// The server-instance screen opens only in a build with Constants.ENABLE_CHANGE_INSTANCE; this one keeps the login.
	[Fact]
	public void InstanceSwitchStaysClosedInThisBuild ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (Run.Player (server, Run.NewDataDir (), ToLogin, "tap JalvabexLogin.ChangeInstance", "show"));
			Assert.StartsWith ("Jalvabex_Login", shown [0]);
		}
	}
}
