/*
 * Drives email/username sign-in and sign-up: the loaded scene name decides which checks
 * ValidateSignInOrSignupFields applies and which request OnClickSignupOrSignIn sends. Both
 * requests go to SignUpListener, which on a token stores the session in PlayerPrefs and opens the
 * SFS connection; the SFS login result then arrives in SFSResponse because Init registered this
 * object as the listener. Other handlers move between the sign-in, sign-up, recovery and credits
 * scenes, recording in PlayerPrefs which scene opened the credits.
 */
using UnityEngine;
using GarsaVik.Auth.Request;
using GarsaVik.HTTPService;
using SFSAbstract;
using GarsaVik.Notifications;
using GarsaVik.Payment;
using GarsaVik.LocationService;

public class GarsaVikAccountLogin : MonoBehaviour, ISFSResponseListner
{

	public UIInput userEmailTxt;
	public UIInput userNameTxt;
	public UIInput userPasswordTxt;
	public UIInput userConfirmPasswordTxt;
	public GameObject progressWindow;

	void Awake ()
	{
		Init ();
	}

	void Init ()
	{
		// Replaces any inspector value with the object tagged ProgressStatus.
		progressWindow = GameObject.FindGameObjectWithTag ("ProgressStatus");
		SFSManager.RequestHandler.SetResponseListner (this);		
	}

	void Start ()
	{ 
		// The UID field is prefilled only when the last login product stored under PROSKIN was
		// GARSAVIK, which SignUpListener writes.
		string lastLoggedInProduct = PlayerPrefs.GetString ("PROSKIN", string.Empty);
		if (!lastLoggedInProduct.Equals (string.Empty) && "GARSAVIK".Equals (lastLoggedInProduct)) {
			userEmailTxt.value = PlayerPrefs.GetString ("UID", string.Empty);
		}
	}

	public void OnClickBackFromSignUp ()
	{

		JalvabexUtils.Log ("clicked", 300);

		DeInit ();
		Application.LoadLevel ("Jalvabex_GarsaVikSignIn");
	}

	public void OnClickShowForgotPassword ()
	{
		DeInit ();
		Application.LoadLevel ("Jalvabex_RecoverAccount");
	}

	#region UI EVENTS
	#region NAVIGATION_ADNOTATIONS
	public void OnClickBackFromSignIn ()
	{
        
		DeInit ();

		// REAL goes to the RMG login and FAN stays on this scene; every other mode goes to the
		// social login.
		if (Constants.AppUserPlayMode == UserPlayMode.REAL)
			Application.LoadLevel ("Jalvabex_RMGLogin");
		else if (Constants.AppUserPlayMode != UserPlayMode.FAN)
			Application.LoadLevel ("Jalvabex_SocialLogin");
	}
	#endregion NAVIGATION_ADNOTATIONS


	#region SIGN IN SIGN UP

	bool ValidateSignInOrSignupFields ()
	{
		bool boolVarIsValidUserName = true;
		bool boolVarIsValidPassword = true;
		bool boolVarIsValidConfirmPassword = true;
		bool boolVarIsValidEmail = true;
		bool isValidInput = false;

		// The loaded scene name selects the checks: the sign-up scene validates all four fields,
		// any other scene only checks that email and password are non-empty.
		if (Application.loadedLevelName.Equals ("Jalvabex_GarsaVikSignup")) {
			boolVarIsValidUserName = InputValidator.IsValidUsername (userNameTxt);
			boolVarIsValidPassword = InputValidator.IsValidPassword (userPasswordTxt);
			boolVarIsValidConfirmPassword = InputValidator.IsValidPassword (userConfirmPasswordTxt);
			boolVarIsValidEmail = InputValidator.IsValidEmail (userEmailTxt);
			if (boolVarIsValidEmail) {
				if (boolVarIsValidPassword) {
					if (boolVarIsValidUserName) {
						// Passwords are compared only after all four validators pass; a failing
						// validator leaves isValidInput false without touching the mismatch label.
						// The FieldErrConfirmPwd object must exist here, as its label is used
						// without a null check.
						if (boolVarIsValidConfirmPassword) {
							isValidInput = true;
							//shows validation message for confirm password:
							GameObject fieldErrConfirmPwdWindow = GameObject.FindGameObjectWithTag ("FieldErrConfirmPwd");
							UILabel fieldErrConfirmPwdWindowLabel = fieldErrConfirmPwdWindow.GetComponent<UILabel> ();							
							isValidInput = userPasswordTxt.value.Equals (userConfirmPasswordTxt.value);
							if (!isValidInput) {
								fieldErrConfirmPwdWindowLabel.text = Localization.Get ("COMMON_LABEL_VALIDATE_PWD_MISMATCHED");
							} else {
								fieldErrConfirmPwdWindowLabel.text = string.Empty;
							}
						}
					}
				}
			}
		} else {
			//shows validation message for email:
			GameObject fieldErrUserEmailWindow = GameObject.FindGameObjectWithTag ("FieldErrUserEmail");
			UILabel fieldErrUserEmailWindowInstance = null;
			string errUserEmailMessage = string.Empty;

			//shows validation message for password:
			GameObject fieldErrUserPasswordWindow = GameObject.FindGameObjectWithTag ("FieldErrUserPwd");
			UILabel fieldErrUserPasswordWindowInstance = null;
			string errUserPasswordMessage = string.Empty;

			// Example: email 'a' and an empty password give false, clearing the email label and
			// showing the password message.
			if (string.IsNullOrEmpty (userEmailTxt.value)) {
				isValidInput = false;
				errUserEmailMessage = Localization.Get ("COMMON_LABEL_VALIDATE_EMAIL_USERNAME");
			} else {
				isValidInput = true;
			}
			if (string.IsNullOrEmpty (userPasswordTxt.value)) {
				isValidInput = false;
				errUserPasswordMessage = Localization.Get ("COMMON_LABEL_VALIDATE_PWD");
			}


			if (fieldErrUserEmailWindow != null) {
				fieldErrUserEmailWindowInstance = fieldErrUserEmailWindow.GetComponent<UILabel> ();
				fieldErrUserEmailWindowInstance.text = errUserEmailMessage;
			}

			if (fieldErrUserPasswordWindow != null) {
				fieldErrUserPasswordWindowInstance = fieldErrUserPasswordWindow.GetComponent<UILabel> ();
				fieldErrUserPasswordWindowInstance.text = errUserPasswordMessage;
			}
		}

		return isValidInput;
	}

	public void OnClickSignupOrSignIn ()
	{
		if (!ValidateSignInOrSignupFields ()) {
			return;
		}

		StatusDialog.Show ();
		AuthRequest authRequest = new AuthRequest (true);
		authRequest.credential = new System.Collections.Generic.List<Credential> ();
		Credential credential = new Credential ();
		credential.CredentialType = "password";
		credential.CredentialValue = userPasswordTxt.value;
		// NewPwd is copied whenever the confirm field is assigned, on sign-in as well as sign-up.
		if (userConfirmPasswordTxt != null)
			credential.NewPwd = userConfirmPasswordTxt.value;
		authRequest.credential.Add (credential);
		authRequest.provider = "GARSAVIK";
		authRequest.skin = "GARSAVIK";
		authRequest.AppVersion = "1.0.5";
		authRequest.network = NetworkType.Get;

		// Stored coordinates are sent with six decimals, e.g. 12.5 becomes 12.500000.
		if (PlayerPrefs.HasKey ("LATITUDE") && PlayerPrefs.HasKey ("LONGITUDE")) {

			authRequest.gps = new GPS ();
			authRequest.gps.latitude = PlayerPrefs.GetFloat ("LATITUDE").ToString ("0.000000");
			authRequest.gps.longitude = PlayerPrefs.GetFloat ("LONGITUDE").ToString ("0.000000");

		}

		if (PlayerPrefs.HasKey ("ACC_TYPE")) {
			string accType = PlayerPrefs.GetString ("ACC_TYPE");
			JalvabexUtils.Log ("account type : " + accType, 300);
			if (accType.Equals ("GUST")) {
				authRequest.udid = SystemInfo.deviceUniqueIdentifier;
			}
		}

		// The push token is sent only when remote notifications are enabled.
		if (PushNotification.Instance.IsRemoteNotificationEnabled) {
			authRequest.pnToken = PushNotification.Instance.Token;
		}

		if (Application.loadedLevelName == "Jalvabex_GarsaVikSignup") {
			authRequest.username = userNameTxt.value;
			authRequest.useremail = userEmailTxt.value;
			authRequest.udid = SystemInfo.deviceUniqueIdentifier;
			SendAuthRequest.SignUpGarsaVikAccount (authRequest, SignUpListener);
		} else {
			if (userEmailTxt.value.Contains ("@")) {
				authRequest.useremail = userEmailTxt.value;
			} else {
				authRequest.username = userEmailTxt.value;
			}
			authRequest.udid = SystemInfo.deviceUniqueIdentifier;
			SendAuthRequest.SignInGarsaVikAccount (authRequest, SignUpListener);
		}
	}
    
    
	void SignUpListener (HTTPResponse response) //for garsaVik account signup/login
	{
		switch (response.responseStatus) {
		case ResponseStatus.Success:
			JalvabexUtils.Log ("success", 300);

			AuthResponse loginResponse = AuthResponse.JSONToAuthResponse (response.responseData);

			// The session is stored and SFS connected only when a non-empty GarsaVikToken comes
			// back; a success without it just clears pending purchases.
			if (loginResponse != null && loginResponse.GarsaVikToken != null && loginResponse.GarsaVikToken.Length > 0) {
				PlayerPrefs.SetString ("SESID", loginResponse.GarsaVikToken);
				PlayerPrefs.SetString ("zone", loginResponse.ZoneName);
				PlayerPrefs.SetString ("ACC_TYPE", loginResponse.AccountType);
				PlayerPrefs.SetString ("IP", loginResponse.IP);
				PlayerPrefs.SetInt ("PORT", loginResponse.Port);
				// UID keeps the text typed in the email field, whether it was an email or a
				// username, which Start later prefills.
				PlayerPrefs.SetString ("UID", userEmailTxt.value);
				PlayerPrefs.SetString ("IPROPWD",
					userPasswordTxt.value);
				PlayerPrefs.SetString ("PROSKIN", "GARSAVIK");

				PlayerPrefs.Save ();
				JalvabexUtils.Log ("account type : " + loginResponse.AccountType, 300);
				SFSManager.RequestHandler.ConnectSfs (loginResponse.IP, loginResponse.Port, true, true);
				UserProperty.UDID_EXTERNAL = loginResponse.External_Uuid;
			}
			// Pending purchase info is cleared after both success and failure.
			InAppPurchase.ClearAllPendingTransactionInfo ();
			break;
		case ResponseStatus.Fail:
		case ResponseStatus.ServerError:
			if (response.alertinfo != null) {
				AlertDialog.Instance.Create (response.alertinfo);
			}
			InAppPurchase.ClearAllPendingTransactionInfo ();
			break;
		// Only this branch hides the status dialog; after a success it stays up while the SFS
		// login runs, and SFSResponse hides it on a non-success status.
		default:
			JalvabexUtils.Log ("failed : " + response.httpErrorText, 300);
			StatusDialog.Hide ();
			break;
		}
	}
    
	#endregion SIGN IN SIGN UP

	#region navigation
	public void OnClickExistingAccount ()
	{
		DeInit ();
		Application.LoadLevel ("Jalvabex_GarsaVikSignIn");
	}

	public void OnClickCreateAccount ()
	{
		DeInit ();
		Application.LoadLevel ("Jalvabex_GarsaVikSignup");
	}
	#endregion navigation
	#endregion

	public void SFSResponse (ResponseStatus status, SFSResponseType type, string cmd = "Null", object data = null, string errorMsg = "Null")
	{
		switch (status) {
		case ResponseStatus.Success:
			{
				// After a successful SFS login a stored AGID joins that game and is removed, so it
				// is used once; without it the multi-product lobby opens.
				if (type == SFSResponseType.Login) {
					if (PlayerPrefs.HasKey ("AGID")) {
						SFSData gameJoinRequestData = new SFSData ();
						gameJoinRequestData.UserGameId = PlayerPrefs.GetString ("AGID");
						SFSManager.RequestHandler.GameJoin (gameJoinRequestData);
						PlayerPrefs.DeleteKey ("AGID");
						PlayerPrefs.Save ();
					} else {
						ViewController.pInstance.CurrState = GameState.MultiProductLobby;
					}
				}
				// Successes other than Login change nothing.
				break;
			}
		default:
			StatusDialog.Hide ();
			break;
		}
	}

	void DeInit ()
	{

	}

	#region CREDITS
	public void OnClickTermsOfUse ()
	{
		// BE records which scene opened the credits: the sign-in scene stores GARSAVIK, any other
		// IPROSIGNUP; Jalvabex_Credits selects the document shown.
		if (Application.loadedLevelName.Equals ("Jalvabex_GarsaVikSignIn")) {
			PlayerPrefs.SetInt ("BE", ((int)SceneBackState.GARSAVIK));
		} else {
			PlayerPrefs.SetInt ("BE", ((int)SceneBackState.IPROSIGNUP));
		}
		PlayerPrefs.SetInt ("Jalvabex_Credits", ((int)CreditsType.TERMSOFSERVICE));
		ViewController.pInstance.CurrState = GameState.CREDITS;
	}

	public void OnClickPrivacyPolicy ()
	{
		// Same as OnClickTermsOfUse, with the privacy policy selected.
		if (Application.loadedLevelName.Equals ("Jalvabex_GarsaVikSignIn")) {
			PlayerPrefs.SetInt ("BE", ((int)SceneBackState.GARSAVIK));
		} else {
			PlayerPrefs.SetInt ("BE", ((int)SceneBackState.IPROSIGNUP));
		}
		PlayerPrefs.SetInt ("Jalvabex_Credits", ((int)CreditsType.PRIVACYPOLICY));
		ViewController.pInstance.CurrState = GameState.CREDITS;
    
	}
	#endregion
    
}
