// The login screens (J05-J14): each job from the Player's start, with what a person types, and the checks the screens make.
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using Xunit;

public class LoginTests
{
	const string ToLogin = "tap HowToPlay.OnClickContinue";
	const string AfterLogin = "/ringitgames-sports/game/player/activegames";

	// What each `show` printed, in order.
	static string[] Shows (string output)
	{
		return output.Split ("level: ").Skip (1).ToArray ();
	}

	// An account made on the server stand-in as another phone's sign-up would.
	static void Register (Server server, string user, string email, string password)
	{
		string body = "{\"username\":\"" + user + "\",\"useremail\":\"" + email + "\",\"credential\":[{\"type\":\"password\",\"value\":\"" + password + "\"}]}";
		using (var http = new HttpClient ())
			http.PostAsync (server.Url + "/ringitgames-auth/auth/register/iproaccount", new StringContent (body, Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode ();
	}

	// J05: the guest button logs in and the game goes on to its Play-Now list.
	[Fact]
	public void GuestLoginGoesOnToPlayNow ()
	{
		using (var server = new Server ()) {
			Run.Player (server, Run.NewDataDir (), ToLogin, "tap JalvabexLogin.OnClickGuest", "show");
			Assert.Contains ("/ringitgames-auth/auth/guestlogin", server.Output);
			Assert.Contains (AfterLogin, server.Output);
		}
	}

	// J06: empty fields are flagged, a wrong password is refused with the server's alert, the right one logs in.
	[Fact]
	public void SignInChecksFieldsRefusesAWrongPasswordAndLogsIn ()
	{
		using (var server = new Server ()) {
			Register (server, "player1", "player1@example.com", "secret1");
			string[] shown = Shows (Run.Player (server, Run.NewDataDir (), ToLogin,
				"tap JalvabexLogin.OnClickSignupOrSignIn", "show",
				"type JalvabexLogin.userEmailTxt player1@example.com", "type JalvabexLogin.userPasswordTxt wrong99",
				"tap JalvabexLogin.OnClickSignupOrSignIn", "show",
				"tap AlertDialogEventListener.OnClickOk", "type JalvabexLogin.userPasswordTxt secret1",
				"tap JalvabexLogin.OnClickSignupOrSignIn", "show"));
			Assert.Contains ("FieldErrUserEmail: COMMON_LABEL_VALIDATE_EMAIL_USERNAME", shown [0]);
			Assert.Contains ("FieldErrUserPwd: COMMON_LABEL_VALIDATE_PWD", shown [0]);
			Assert.Contains ("open alert: The user name or password is incorrect.", shown [1]);
			Assert.DoesNotContain ("incorrect", shown [2]);
			Assert.Contains (AfterLogin, server.Output);
		}
	}

	// J07: the sign-up checks each field, then makes the account and logs in with it.
	[Fact]
	public void SignUpChecksFieldsAndMakesTheAccount ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (Run.Player (server, Run.NewDataDir (), ToLogin,
				"tap JalvabexLogin.OnClickCreateGarsaVikAccount", "tap JalvabexLogin.OnClickSignupOrSignIn", "show",
				"type JalvabexLogin.userEmailTxt_signUp new@example", "type JalvabexLogin.userNameTxt_signUp 1abc",
				"type JalvabexLogin.userPasswordTxt_signUp abc", "tap JalvabexLogin.OnClickSignupOrSignIn", "show",
				"type JalvabexLogin.userEmailTxt_signUp new@example.com", "type JalvabexLogin.userNameTxt_signUp newbie1",
				"type JalvabexLogin.userPasswordTxt_signUp secret1", "type JalvabexLogin.userConfirmPasswordTxt_signUp secret2",
				"tap JalvabexLogin.OnClickSignupOrSignIn", "show",
				"type JalvabexLogin.userConfirmPasswordTxt_signUp secret1", "tap JalvabexLogin.OnClickSignupOrSignIn", "show"));
			Assert.Contains ("validateSignupEmail: COMMON_MESSAGE_ENTER_EMAIL", shown [0]);
			Assert.Contains ("validateSignupUserName: COMMON_LABEL_VALIDATE_USERNAME_ISNULL", shown [0]);
			Assert.Contains ("validateSignUpPwd: COMMON_LABEL_VALIDATE_PWD", shown [0]);
			Assert.Contains ("validateSignupEmail: COMMON_ERROR_INVALID_EMAIL", shown [1]);
			Assert.Contains ("validateSignupUserName: COMMON_LABEL_VALIDATE_INPUT_FIELD_6T16", shown [1]);
			Assert.Contains ("validateSignUpPwd: COMMON_LABEL_VALIDATE_INPUT_FIELD_6T16", shown [1]);
			Assert.Contains ("validateSignupReEnterPwd: COMMON_LABEL_VALIDATE_PWD_MISMATCHED", shown [2]);
			Assert.Single (server.Output.Split ('\n'), l => l.Contains ("/ringitgames-auth/auth/register/iproaccount"));
			Assert.Contains (AfterLogin, server.Output);
		}
	}

	// A user name or e-mail already registered is refused with the server's alert.
	[Fact]
	public void SignUpWithATakenNameIsRefused ()
	{
		using (var server = new Server ()) {
			Register (server, "taken1", "taken@example.com", "secret1");
			string shown = Run.Player (server, Run.NewDataDir (), ToLogin, "tap JalvabexLogin.OnClickCreateGarsaVikAccount",
				"type JalvabexLogin.userEmailTxt_signUp other@example.com", "type JalvabexLogin.userNameTxt_signUp taken1",
				"type JalvabexLogin.userPasswordTxt_signUp secret1", "type JalvabexLogin.userConfirmPasswordTxt_signUp secret1",
				"tap JalvabexLogin.OnClickSignupOrSignIn", "show");
			Assert.Contains ("open alert: That user name or e-mail is already registered.", shown);
			Assert.DoesNotContain (AfterLogin, server.Output);
		}
	}

	// J10: an empty field is flagged, an unknown account refused, a known one gets the confirmation popup; Close goes back to sign in.
	[Fact]
	public void ForgotPasswordShowsTheConfirmationPopup ()
	{
		using (var server = new Server ()) {
			Register (server, "player2", "player2@example.com", "secret1");
			string[] shown = Shows (Run.Player (server, Run.NewDataDir (), ToLogin,
				"tap JalvabexLogin.OnClickShowForgotPassword", "tap JalvabexLogin.OnClickRecoverAccount", "show",
				"type JalvabexLogin.emailOrUserNameInputField nobody99", "tap JalvabexLogin.OnClickRecoverAccount", "show",
				"tap AlertDialogEventListener.OnClickOk",
				"type JalvabexLogin.emailOrUserNameInputField player2", "tap JalvabexLogin.OnClickRecoverAccount", "show",
				"tap UIButton.SendMessage OnClick", "show"));
			Assert.Contains ("forgotvalidateLabel: COMMON_LABEL_VALIDATE_EMAIL_USERNAME", shown [0]);
			Assert.Contains ("open alert: No account was found", shown [1]);
			Assert.Contains ("PopupTitle: Account recovery", shown [2]);
			Assert.Contains ("PopupBody: We have sent the instructions to reset your password to player2@example.com.", shown [2]);
			Assert.DoesNotContain ("PopupTitle", shown [3]);
			Assert.Contains ("input userEmailTxt", shown [3]);
		}
	}

	// J12: the terms open in the web view; accepting them is sent with the device id and closes them.
	[Fact]
	public void TermsOfServiceAreShownAndAccepted ()
	{
		using (var server = new Server ()) {
			string output = Run.Player (server, Run.NewDataDir (), ToLogin, "tap JalvabexLogin.OnclickShowTOS", "show",
				"tap TermsOfService.OnClickAcceptBtn", "show", "tap TermsOfService.OnClickAcceptBtn");
			string[] shown = Shows (output);
			Assert.Contains ("WebView: https://www.pickgame.example/terms_of_use_pro/index.html", output);
			Assert.Contains ("_LinkLabel: Terms of Service", shown [0]);
			Assert.Contains ("/ringitgames-auth/auth/termsofservice/accept", server.Output);
			Assert.DoesNotContain ("Terms of Service", shown [1]);
			Assert.Contains ("error: no live TermsOfService", shown [1]);
		}
	}
}
