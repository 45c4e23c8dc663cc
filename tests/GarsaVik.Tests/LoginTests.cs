// The login screens: each job from the Player's start, with what a person types, and the checks the screens make.
using Xunit;
using static Run;

public class LoginTests
{
	// Where a login ends for an account with no active games: Play Now opens the game list.
	const string PlayNow = "Jalvabex_GameSelect";
	const string Settings = "click _MenuButton.Button 9";

	static readonly string[] SignUpFields = { "tap JalvabexLogin.OnClickCreateGarsaVikAccount",
		"type JalvabexLogin.userEmailTxt_signUp new@example.com", "type JalvabexLogin.userNameTxt_signUp newbie1",
		"type JalvabexLogin.userPasswordTxt_signUp secret1", "type JalvabexLogin.userConfirmPasswordTxt_signUp secret1" };

	// The guest button logs in and the game goes on to its Play-Now list.
	[Fact]
	public void GuestLoginGoesOnToPlayNow ()
	{
		using (var server = new Server ()) {
			string shown = Run.Player (server, Run.NewDataDir (), ToLogin, "click _guesLoginButton", "show");
			Assert.Contains ("/ringitgames-auth/auth/guestlogin", server.Output);
			Assert.StartsWith (PlayNow, Shows (shown) [0]);
		}
	}

	// Empty fields are flagged (an empty user name also with a password), a wrong password is refused with the server's alert, the right one logs in;
	// the terms toggle turned off stops the login and guest buttons, turned on again lets them; How To Play plays its video.
	[Fact]
	public void SignInChecksFieldsRefusesAWrongPasswordAndLogsIn ()
	{
		using (var server = new Server ()) {
			Register (server, "player1", "secret1");
			string output = Run.Player (server, Run.NewDataDir (), ToLogin, "show", "click HowToPlayButton",
				"click _TosToggle", "click _loginButton", "click _guesLoginButton", "show",
				"click _TosToggle", "click _loginButton", "show",
				"type JalvabexLogin.userPasswordTxt wrong99", "click _loginButton",
				"type JalvabexLogin.userEmailTxt player1@example.com", "click _loginButton", "show",
				"tap AlertDialogEventListener.OnClickOk", "type JalvabexLogin.userPasswordTxt secret1",
				"click _loginButton", "show");
			string[] shown = Shows (output);
			Assert.Contains ("Handheld: PlayFullScreenMovie", shown [0]);
			Assert.DoesNotContain ("FieldErrUserEmail", shown [1]);
			Assert.DoesNotContain ("/auth/guestlogin", server.Output);
			Assert.Contains ("FieldErrUserEmail: COMMON_LABEL_VALIDATE_EMAIL_USERNAME", shown [2]);
			Assert.Contains ("FieldErrUserPwd: COMMON_LABEL_VALIDATE_PWD", shown [2]);
			Assert.Contains ("open alert: The user name or password is incorrect.", shown [3]);
			Assert.StartsWith (PlayNow, shown [4]);
			Assert.Equal (2, Count (server.Output, "/auth/verify/iproaccount"));
		}
	}

	// The sign-up checks each field, then makes the account (its e-mail address not plain ASCII) and logs in with it.
	[Fact]
	public void SignUpChecksFieldsAndMakesTheAccount ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (Run.Player (server, Run.NewDataDir (), ToLogin,
				"tap JalvabexLogin.OnClickCreateGarsaVikAccount", "click _submitSignupButton", "show",
				"type JalvabexLogin.userEmailTxt_signUp new@example", "type JalvabexLogin.userNameTxt_signUp 1abc",
				"type JalvabexLogin.userPasswordTxt_signUp abc", "click _submitSignupButton", "show",
				"type JalvabexLogin.userEmailTxt_signUp josé@example.com", "type JalvabexLogin.userNameTxt_signUp newbie1",
				"type JalvabexLogin.userPasswordTxt_signUp secret1", "type JalvabexLogin.userConfirmPasswordTxt_signUp secret2",
				"click _submitSignupButton", "show",
				"type JalvabexLogin.userConfirmPasswordTxt_signUp secret1", "click _submitSignupButton", "show"));
			Assert.Contains ("validateSignupEmail: COMMON_MESSAGE_ENTER_EMAIL", shown [0]);
			Assert.Contains ("validateSignupUserName: COMMON_LABEL_VALIDATE_USERNAME_ISNULL", shown [0]);
			Assert.Contains ("validateSignUpPwd: COMMON_LABEL_VALIDATE_PWD", shown [0]);
			Assert.Contains ("validateSignupEmail: COMMON_ERROR_INVALID_EMAIL", shown [1]);
			Assert.Contains ("validateSignupUserName: COMMON_LABEL_VALIDATE_INPUT_FIELD_6T16", shown [1]);
			Assert.Contains ("validateSignUpPwd: COMMON_LABEL_VALIDATE_INPUT_FIELD_6T16", shown [1]);
			Assert.Contains ("validateSignupReEnterPwd: COMMON_LABEL_VALIDATE_PWD_MISMATCHED", shown [2]);
			Assert.StartsWith (PlayNow, shown [3]);
			Assert.Equal (1, Count (server.Output, "/auth/register/iproaccount"));
		}
	}

	// A user name or e-mail already registered is refused with the server's alert.
	[Fact]
	public void SignUpWithATakenNameIsRefused ()
	{
		using (var server = new Server ()) {
			Register (server, "newbie1", "secret1", "first@example.com");
			string shown = Run.Player (server, Run.NewDataDir (), Lines (ToLogin, SignUpFields,
				"tap JalvabexLogin.OnClickSignupOrSignIn", "show"));
			Assert.Contains ("open alert: That user name or e-mail is already registered.", shown);
			Assert.StartsWith ("Jalvabex_Login", Shows (shown) [0]);
		}
	}

	// A sign-up with a free-chips code: its length is checked, an unknown code is refused under the field, a good one is
	// taken once (the button then stays off) and the sign-up goes straight on when the code needs no age check.
	[Fact]
	public void SignUpWithAPromoCode ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (Run.Player (server, Run.NewDataDir (), Lines (ToLogin, SignUpFields,
				"click _ApplyPromoCodeBtn", "show", "type JalvabexLogin._ApplyPromoCodelblBtn ABC", "click _ApplyPromoCodeBtn", "show",
				"type JalvabexLogin._ApplyPromoCodelblBtn NOSUCHCODE", "click _ApplyPromoCodeBtn", "show",
				"type JalvabexLogin._ApplyPromoCodelblBtn WELCOME500", "click _ApplyPromoCodeBtn", "click _ApplyPromoCodeBtn", "show",
				"tap JalvabexLogin.OnClickSignupOrSignIn", "show")));
			Assert.Contains ("_promocodeValidation: NFL_JALVABEX_SIGNUP__FREECHIPS_PROMO_CODE_VALIDATE", shown [0]);
			Assert.Contains ("_promocodeValidation: NFL_JALVABEX_SIGNUP__FREECHIPS_PROMO_CODE_INVALID", shown [1]);
			Assert.Contains ("_promocodeValidation: This promo code is not valid.", shown [2]);
			Assert.DoesNotContain ("_promocodeValidation", shown [3]);
			Assert.Equal (2, Count (server.Output, "/auth/cidverification"));
			Assert.DoesNotContain ("/auth/signup/validate", server.Output);
			Assert.StartsWith (PlayNow, shown [4]);
		}
	}

	// A code that needs an age check opens the date-of-birth form; too young, an impossible date and a missing
	// certification are flagged and keep Submit off; a valid date with the certification makes the account.
	[Fact]
	public void AgeVerificationChecksTheDateOfBirth ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (Run.Player (server, Run.NewDataDir (), Lines (ToLogin, SignUpFields,
				"type JalvabexLogin._ApplyPromoCodelblBtn KICKOFF1000", "click _ApplyPromoCodeBtn", "tap JalvabexLogin.OnClickSignupOrSignIn", "show",
				"tap JalvabexLogin.OnClickOpenyearDropDown", "click click 2", "show",
				"tap JalvabexLogin.OnClickOpenMonthDropDown", "click click 2", "tap JalvabexLogin.OnClickOpenDayDropDown", "click click 31", "show",
				"tap JalvabexLogin.OnClickOpenyearDropDown", "click click 31", "tap JalvabexLogin.OnClickOpenDayDropDown", "click click 1",
				"click _AgevalidationSubumitBtn", "show", "toggle JalvabexLogin._TermsButton off", "show", "click _AgevalidationSubumitBtn", "show")));
			Assert.Contains ("_DobDesclbl: You must be 21 or older to claim this offer.", shown [0]);
			Assert.Contains ("_ConformationTxtlbl: I certify that the date of birth I entered is correct.", shown [0]);
			Assert.Contains ("/auth/signup/validate", server.Output);
			Assert.Contains ("_Agevalidation: NFL_JALVABEX_AGE_VERFICATION_INVALID_AGE", shown [1]);
			Assert.Contains ("_Month: FEB", shown [2]);
			Assert.Contains ("_Agevalidation: NFL_JALVABEX_AGE_VERFICATION_INVALID_DATE", shown [2]);
			Assert.Contains ("_Day: 1\n", shown [3]);
			Assert.Contains ("_Agevalidation: NFL_JALVABEX_AGE_VERFICATION_ACCEPT_TERMS", shown [3]);
			Assert.DoesNotContain ("_Agevalidation", shown [4]);
			Assert.StartsWith (PlayNow, shown [5]);
			Assert.Equal (1, Count (server.Output, "/auth/register/iproaccount"));
		}
	}

	// A guest's Register in the lobby opens the login screen; the sign-up there turns the guest into an account.
	[Fact]
	public void RegisterTurnsTheGuestIntoAnAccount ()
	{
		using (var server = new Server ()) {
			string[] shown = Shows (Run.Player (server, Run.NewDataDir (), Lines (Lobby,
				"tap LobbyManager.OnclickRegister", "show", SignUpFields, "tap JalvabexLogin.OnClickSignupOrSignIn", "show")));
			Assert.StartsWith ("Jalvabex_Login", shown [0]);
			Assert.Contains ("/auth/user/email", server.Output);
			Assert.Contains ("/auth/convert/user", server.Output);
			Assert.Equal (0, Count (server.Output, "/auth/register/iproaccount"));
			Assert.StartsWith (PlayNow, shown [1]);
		}
	}

	// An empty field is flagged, an unknown account refused, a known one gets the confirmation popup; Close goes back to sign in.
	[Fact]
	public void ForgotPasswordShowsTheConfirmationPopup ()
	{
		using (var server = new Server ()) {
			Register (server, "player2", "secret1");
			string[] shown = Shows (Run.Player (server, Run.NewDataDir (), ToLogin,
				"tap JalvabexLogin.OnClickShowForgotPassword", "tap JalvabexLogin.OnClickRecoverAccount", "show",
				"type JalvabexLogin.emailOrUserNameInputField nobody99", "tap JalvabexLogin.OnClickRecoverAccount", "show",
				"tap AlertDialogEventListener.OnClickOk",
				"type JalvabexLogin.emailOrUserNameInputField player2", "tap JalvabexLogin.OnClickRecoverAccount", "show",
				"click CloseBtn", "show"));
			Assert.Contains ("forgotvalidateLabel: COMMON_LABEL_VALIDATE_EMAIL_USERNAME", shown [0]);
			Assert.Contains ("open alert: No account was found", shown [1]);
			Assert.Contains ("PopupTitle: Account recovery", shown [2]);
			Assert.Contains ("PopupBody: We have sent the instructions to reset your password to player2@example.com.", shown [2]);
			Assert.DoesNotContain ("PopupTitle", shown [3]);
			Assert.Contains ("input userEmailTxt", shown [3]);
		}
	}

	// The terms open in the web view; accepting them is sent with the device id and closes them.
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

	// Logout asks first (Cancel stays), then ends the session: the login screen, also on the next start.
	[Fact]
	public void LogoutAsksAndEndsTheSession ()
	{
		using (var server = new Server ()) {
			Register (server, "player3", "secret1");
			string data = Run.NewDataDir ();
			string[] shown = Shows (Run.Player (server, data, SignIn ("player3", "secret1", "key Escape", Settings,
				"click LogoutButton", "show", "tap AlertDialogEventListener.OnClickCancel", "show",
				"click LogoutButton", "tap AlertDialogEventListener.OnClickOk", "show")));
			Assert.Contains ("open alert: Logout | LOGOUT_THE_APP | Continue | Cancel", shown [0]);
			Assert.StartsWith ("Jalvabex_Settings", shown [1]);
			Assert.DoesNotContain ("open alert", shown [1]);
			Assert.StartsWith ("Jalvabex_Login", shown [2]);
			Assert.Equal (1, Count (server.Output, "/auth/logout"));
			Assert.StartsWith ("Jalvabex_Login", Shows (Run.Player (server, data, "show")) [0]);
		}
	}

	// The form's checks, a wrong current password refused by the server, then the change and its popup; the
	// new password is the one that signs in afterwards.
	[Fact]
	public void ChangePasswordChecksTheFormAndChangesIt ()
	{
		using (var server = new Server ()) {
			Register (server, "player4", "secret1");
			string[] shown = Shows (Run.Player (server, Run.NewDataDir (), SignIn ("player4", "secret1", "key Escape", Settings,
				"click PasswordButton", "click submitBtnGo", "show",
				"type PasswordManagement.currPwd wrong11", "type PasswordManagement.newPwd newpass1", "type PasswordManagement.confirmPwd newpass2",
				"click submitBtnGo", "show", "type PasswordManagement.confirmPwd newpass1", "click submitBtnGo", "show",
				"tap AlertDialogEventListener.OnClickOk", "type PasswordManagement.currPwd secret1", "click submitBtnGo", "show")));
			Assert.Contains ("input emailOrUserName: player4", shown [0]);
			Assert.Contains ("currPwdLabel: COMMON_LABEL_VALIDATE_CURRENT_PWD", shown [0]);
			Assert.Contains ("newPwdLabel: COMMON_LABEL_VALIDATE_PWD", shown [0]);
			Assert.Contains ("confirmPwdLabel: COMMON_LABEL_VALIDATE_PWD_MISMATCHED", shown [1]);
			Assert.Contains ("open alert: The user name or current password is incorrect.", shown [2]);
			Assert.Contains ("PopupBody: Your password has been changed.", shown [3]);
			Assert.Equal (2, Count (server.Output, "/auth/change/iproaccountpwd"));
			Assert.StartsWith (PlayNow, Shows (Run.Player (server, Run.NewDataDir (), SignIn ("player4", "newpass1", "show"))) [0]);
		}
	}
}
