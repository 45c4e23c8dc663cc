// Profile, settings and social: each job from the Player's start, through the lobby's menu.
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;
using static Run;

public class ProfileTests
{
	// The lobby's menu entries, in the order of the server's lobby data.
	const string Friends = "click _MenuButton.Button 6";
	const string Profile = "click _MenuButton.Button 7";
	const string Settings = "click _MenuButton.Button 9";
	const string HelpAndSupport = "click _MenuButton.Button 10";
	const string EmailSupport = "click _MenuButton.Button 12";

	static string Play (Server server, params string[] lines)
	{
		return Run.Player (server, Run.NewDataDir (), Lines (Lobby, lines));
	}

	// Record and chips, the team list, a new favourite team and avatar (on the list's second page), kept by the
	// server; the profile's own avatar and the team's jersey are fetched; a trophy opens large.
	[Fact]
	public void ProfileShowsRecordAndChipsAndChangesFavouriteTeamAndAvatar ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (Play (server, Profile, "show", "tap UserProfile.ShowFavTeam", "show", "click SelectedTeam_txt 4", "show",
				"tap UserProfile.OnClickAvathar", "swipe UserProfile.avatharScrollView 1", "click Avatar 13",
				"tap UserProfile.OnClickAvathar", "click Avatar 2", "tap UserProfile.OnClickAvathar", "swipe UserProfile.avatharScrollView 1",
				"click Avatar 13", "key Escape", Profile, "show", "tap UserProfile.ShowFavTeam", "click SelectedTeam_txt 4",
				"click SelectedTeam_txt 5", "tap UserProfile.ShowFavTeam", "click SelectedTeam_txt 4",
				"click TrophyBtn 1", "show"));
			Assert.StartsWith ("Jalvabex_UserProfile", shown [0]);
			Assert.Contains ("record: 0-0-0", shown [0]);
			Assert.Contains ("social_pcb: 5,000", shown [0]);
			Assert.Contains ("_TrophyName.CustomLabelItem: LOCKED_TROPHY", shown [0]);
			Assert.DoesNotContain ("favTeamName", shown [0]);
			Assert.Contains ("SelectedTeam_txt: [b]AFC[/b]", shown [1]);
			Assert.Contains ("SelectedTeam_txt: [b]GB[/b]-Green Bay", shown [1]);
			Assert.Contains ("favTeamName: [b]KC[/b]-Kansas City", shown [2]);
			Assert.DoesNotContain ("SelectedTeam_txt", shown [2]);
			// An avatar chosen again after another one is sent and shown by its own path.
			Assert.Equal (2, Count (server.Output, "profile set avid=13"));
			Assert.Contains ("assets/avatars/avatar13.png", server.Output);
			Assert.DoesNotContain ("avatars/http", server.Output);
			// Back in the profile the server's favourite shows, and choosing it again sends nothing; after another
			// team it is sent again.
			Assert.Contains ("favTeamName: [b]KC[/b]-Kansas City", shown [3]);
			Assert.Equal (2, Count (server.Output, "profile set ftid=3"));
			Assert.Equal (1, Count (server.Output, "profile set ftid=4"));
			Assert.Contains ("HTTP GET /assets/avatars/avatar01.png", server.Output.Substring (0, server.Output.IndexOf ("userprofile/avatars")));
			Assert.Contains ("HTTP GET /assets/jerseys/kc.png", server.Output);
			Assert.Equal (4, Count (shown [4], "_TrophyName.CustomLabelItem: LOCKED_TROPHY"));
		}
	}

	// Each toggle is sent; the server keeps it, and a refused one (e-mail notices for a guest) goes back.
	[Fact]
	public void SettingsTogglesAreSavedAndARefusedOneGoesBack ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (Play (server, Settings, "show", "click _pushnotificationToggle", "click _soundToggle",
				"click _playerNameToggle", "click _emailNotificationToggle", "click _emailNotificationToggle",
				"click AboutButton", "show", "key Escape", "key Escape", Settings, "click _pushnotificationToggle"));
			Assert.StartsWith ("Jalvabex_Settings", shown [0]);
			Assert.Contains ("_title: SETTINGS_TITLE", shown [0]);
			Assert.Contains ("buildVersion: 1.0.5", shown [1]);
			Assert.Contains ("profile set sd=N", server.Output);
			Assert.Contains ("profile set pln=N", server.Output);
			// Push notices start on; turned off, they come back off from the server, so the next click turns them on.
			Assert.True (server.Output.IndexOf ("profile set pn=N") < server.Output.IndexOf ("profile set pn=Y"));
			// A guest has no e-mail address: refused, the toggle goes back off and the second click asks again.
			Assert.Equal (2, Count (server.Output, "profile set en=Y"));
			Assert.DoesNotContain ("profile set en=N", server.Output);
		}
	}

	// An account with an e-mail address has e-mail notices on, and may turn them off and on.
	[Fact]
	public void EmailNoticesAreKeptForAnAccountWithAnEmailAddress ()
	{
		using (var server = new Server ()) {
			Register (server, "fan1", "secret1");
			Run.Player (server, Run.NewDataDir (), SignIn ("fan1@example.com", "secret1", "key Escape", Settings,
				"click _emailNotificationToggle", "click _emailNotificationToggle"));
			Assert.True (server.Output.IndexOf ("profile set en=N") < server.Output.IndexOf ("profile set en=Y"));
		}
	}

	// About opens the credits, privacy policy and terms of service pages; back returns to About.
	[Fact]
	public void AboutOpensCreditsPrivacyPolicyAndTermsOfService ()
	{
		using (var server = new Server ()) {
			string output = Play (server, Settings, "click AboutButton", "click CreditsButton", "show", "key Escape", "show",
				"click PrivacyPolicyButton", "show", "key Escape", "click TermsOfServiceButton", "show");
			string[] shown = Shows (output);
			Assert.StartsWith ("Jalvabex_Credits", shown [0]);
			Assert.Contains ("title: CREDITS", shown [0]);
			Assert.Contains ("_title: SETTINGS_ABOUT", shown [1]);
			Assert.Contains ("title: PRIVACY POLICY", shown [2]);
			Assert.Contains ("title: TERMS OF SERVICE", shown [3]);
			Assert.Contains ("WebView: https://games-dev.example/html/TERMS_OF_USE_v1.html", output);
			Assert.Contains ("WebView: https://www.pickgame.example/privacy_policy/index.html", output);
			Assert.Contains ("WebView: https://www.pickgame.example/terms_of_use_pro/index.html", output);
		}
	}

	// The lobby's help and support opens the help panel of settings; its e-mail entry opens the mail composer.
	[Fact]
	public void HelpAndSupportShowsTheHelpPanelAndEmailSupportComposesAMail ()
	{
		using (var server = new Server ()) {
			string output = Play (server, HelpAndSupport, "show", "key Escape", "show", EmailSupport);
			string[] shown = Shows (output);
			Assert.StartsWith ("Jalvabex_Settings", shown [0]);
			Assert.Contains ("_title: MENU_ITEM_HELP_AND_SUPPORT", shown [0]);
			Assert.StartsWith ("Jalvabex_GameLobby", shown [1]);
			Assert.Contains ("OpenURL: mailto:support@mail.example", output);
		}
	}

	// The feedback page's links and the rate-the-app popup open the links the settings reply gave.
	[Fact]
	public void FeedbackOpensTheReviewLikeAndRecommendLinks ()
	{
		using (var server = new Server ()) {
			string output = Play (server, Settings, "click FeedbackButton", "show", "click WriteReviewButton", "click LikeOnFbButton",
				"click RateAppButton", "tap DoYouLikePikit.OnClickRecommend");
			Assert.Contains ("_title: SETTINGS_FEEDBACK", Shows (output) [0]);
			Assert.Contains ("OpenURL: https://store.example/apps/garsavik/review", output);
			Assert.Contains ("OpenURL: https://social.example/garsavik", output);
			Assert.Contains ("OpenURL: https://games.example/recommend", output);
		}
	}

	// The mode in use is refused with an alert, fantasy is switched to, real play (not offered) is refused;
	// the game-select switch (with the phone's location) offers the other app's install link. Out of social
	// mode play now (from the lobby or the pick type popup) asks for nothing and leaves no loading dialog open.
	[Fact]
	public void PlayModeSwitchesToFantasyWithTheAlertsTheCodeShows ()
	{
		using (var server = new Server ()) {
			string output = Run.Player (server, Run.NewDataDir (), ToLogin, Guest,
				"tap GameSelect.SwitchMode", "show", "tap AlertDialogEventListener.OnClickOk", "key Escape", Settings, "click PlayModeButton",
				"click socBtn", "show", "tap AlertDialogEventListener.OnClickOk", "click realBtn", "click fanBtn", "click fanBtn", "show",
				"tap AlertDialogEventListener.OnClickOk", "tap PlayMode.ChangeRealPlayMode", "show", "tap AlertDialogEventListener.OnClickOk",
				"key Escape", "key Escape", "tap LobbyManager.OnclickPlaynowGame", "show", "click PlayModeButton",
				"tap PickTypePopup.OnClickPlayByPlay", "show", Profile, "show");
			string[] shown = Shows (output);
			Assert.Contains ("open alert: GETFANTASY_APPSTORE | Continue | Cancel", shown [0]);
			Assert.Contains ("OpenURL: https://games.example/android/app.apk", output);
			Assert.Contains ("open alert: You are already in Social mode !", shown [1]);
			Assert.Contains ("open alert: You are already in Fantasy mode !", shown [2]);
			Assert.Equal (2, Count (server.Output, "/ringitgames-auth/auth/change/playmode"));
			Assert.Contains ("open alert: That play mode is not offered where you are.", shown [3]);
			Assert.StartsWith ("Jalvabex_GameLobby", shown [4]);
			Assert.DoesNotContain ("open status", shown [4]);
			Assert.DoesNotContain ("open status", shown [5]);
			// Out of social mode the profile shows the account's funds instead of its social chips.
			Assert.Contains ("cb: ", shown [6]);
			Assert.DoesNotContain ("social_pcb", shown [6]);
		}
	}

	// The language page opens and back returns to the settings list.
	[Fact]
	public void LanguagePageOpensAndGoesBack ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (Play (server, Settings, "click LanguageButton", "show", "key Escape", "show"));
			Assert.Contains ("_title: SETTINGS_LANGUAGE", shown [0]);
			Assert.Contains ("_title: SETTINGS_TITLE", shown [1]);
		}
	}

	// The friends popup and the invite-friends screen compose a mail and an SMS with the server's invite link.
	[Fact]
	public void FriendsInviteByMailAndSmsCarryTheInviteLink ()
	{
		using (var server = new Server ()) {
			string output = Play (server, Friends, "tap Friends.OnClickEmail", "tap Friends.OnClickSMS",
				"tap Friends.OnClickInviteFriends", "show", "tap Friends.OnClickEmail");
			Assert.StartsWith ("Jalvabex_InviteFriends", Shows (output) [0]);
			Assert.Equal (2, Count (server.Output, "/ringitgames-sports/game/inviteurl"));
			string[] mails = Regex.Matches (output, "OpenURL: (mailto:\\S*)").Select (m => m.Groups [1].Value).ToArray ();
			Assert.Equal (2, mails.Length);
			Assert.StartsWith ("mailto:?subject=APP_INSTALL_MAIL_SUBJECT&body=", mails [1]);
			string link = Uri.UnescapeDataString (mails [0]).Split ('\n') [1];
			Assert.StartsWith ("com.garsavik.ringit://data?data=", link);
			string data = Encoding.UTF8.GetString (Convert.FromBase64String (link.Substring (link.IndexOf ("data=") + 5)));
			Assert.Contains ("\"stype\":\"INSTALLAPP\"", data);
			Assert.Contains ("\"mode\":\"SOC\"", data);
			Assert.Contains ("OpenURL: sms:?body=APP_INSTALL_SMS_BODY%0A" + Uri.EscapeDataString (link), output);
		}
	}
}
