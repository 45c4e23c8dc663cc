/*
 * Runs the login scene. It shows one panel at a time (guest landing, sign-in, sign-up, forgot
 * password, terms, or age verification) by writing a LoginState into the shared ViewController. It
 * checks the form fields and sends guest, sign-in, sign-up, promo-code, username/email and
 * password-recovery requests over HTTP. A successful auth response is saved to PlayerPrefs and
 * followed by an SFS connect. The SFS login callback then starts a coroutine that waits for terms,
 * deep links and alerts before it starts play. Awake must register this scene and the SFS listener
 * before StartState runs Init, which reads saved prefs to fill in saved credentials.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

using UnityEngine;

using SFSAbstract;

using GarsaVik.Asset;
using GarsaVik.SceneManager;
using GarsaVik.SceneManager.New;
using GarsaVik.HTTPService;

using GarsaVik.Auth.Request;

using GarsaVik.Notifications;

using GarsaVik.LocationService;

/// <summary>
/// Each panel is one LoginState value, stored as an int in ViewController.pInstance.CurrView.
/// UpdateView is the override that turns such an ID into panel visibility, and the OnClick methods
/// move between panels by assigning pCurrState.
/// </summary>
public class JalvabexLogin : GarsaVik.SceneManager.New.SceneManager
{
    /// <summary>
    /// These hold the identity and password from the latest submit. SignUpListener can only save
    /// them under UID and IPROPWD after the server accepts, so they must be captured before the
    /// request is sent.
    /// </summary>
    private string userNameOrEmail = string.Empty, userPwd = string.Empty;
    public GameObject _UIrootparent;
    public GameObject _MovieTextureAndroid;

    public GameObject garsaVikLoginLandingGo;

    public GameObject _Login_nonanimatedLoginControlsGo;
    public GameObject _Login_coinAnimationGo;
    public UIButton _loginButton;
    public UIButton _guesLoginButton;
    public UIButton _submitSignupButton;

    public GameObject garsaVikSignupGo, garsaVikSignInGo;
    public GameObject forgotPwdGo;
    public GameObject ProviderLoginControlsGo;
    public GameObject facebookBtnGo, twitterBtnGo, googleBtnGo;

    public GameObject brivadexBtnGo;
    public GameObject gustBtnGo;
    public GameObject _CommonHeaderGo;
    public GameObject _AgeVerificationFormGo;

    public UIInput userEmailTxt, userPasswordTxt;
    public UIButton _ApplyPromoCodeBtn;
    public UIButton _ApplyPromoCodelblBtn;
    /// <summary>
    /// Stays null until a promo code is verified, then holds "true" or "false" from the
    /// CidverificationResponse's MoreDate. Null means no cid is attached to sign-up. "true" sends
    /// sign-up through the age form instead of straight to the server.
    /// </summary>
    private string _AgeVerificationReq = null;
    public UILabel _DobDesclbl;
    public UILabel _ConformationTxtlbl;
    /// <summary>
    /// Holds the sign-up request while the age form is open. OnClickAgeVerificationSubmit adds the
    /// date of birth and sends it. It is set only on the path where _AgeVerificationReq is "true".
    /// </summary>
    AuthRequest _signupData = null;
    /// <summary>
    /// Labels for the month dropdown rows. CurrentMonth maps these exact strings back to 1 to 12,
    /// so the two lists must stay in step.
    /// </summary>
    string[] _month = new [] { "JAN", "FEB", "MAR", "APR", "MAY", "JUN", "JUL", "AUG", "SEP", "OCT", "NOV", "DEC" };
    

    public UILabel _Year, _Month, _Day;
    public GameObject _YearDropDown, _MonthDropDown, _DayDropDown, _DobPrefab;
    public UITable _YearTable, _MonthTable, _DayTable;
    public UILabel _Agevalidation;
    public UIButton _AgevalidationSubumitBtn;
    public UILabel _promocodeValidation;


    /// <summary>
    /// Formats that IsDOBvalid accepts. The variants allow one-digit days and months, because
    /// IsDOBvalid builds the month from an int with no padding. For example, day "5" and "MAR" give
    /// "5/3/1990", which matches "d/M/yyyy".
    /// </summary>
    public readonly string[] DateFormats = new [] { "dd/MM/yyyy", "d/MM/yyyy", "dd/M/yyyy", "d/M/yyyy" };

    public GameObject _GuestLoginBg;
    public  UIToggle _SavePwdToggle;
    #region Sign Up variables
    public UIInput userEmailTxt_signUp, userNameTxt_signUp, userPasswordTxt_signUp, userConfirmPasswordTxt_signUp, postalCodeTxt_Signup;
    public UILabel validateSignupEmail, validateSignupUserName, validateSignUpPwd, validateSignupReEnterPwd, validateSignupzipCode;
    public UIToggle _TermsButton;

    public UILabel _loginHinTitle;

    private bool IsTACAccepted;

    public AuthRequest mAuthRequestCache;
    private static AndroidJavaObject activityContext;
    private static AndroidJavaClass activityClass;


    /// <summary>
    /// Any view ID not defined in LoginState reads back as NONE, so IDs from other scenes fall
    /// through every switch here. Setting the property writes the int back to the shared
    /// controller.
    /// </summary>
    private LoginState pCurrState
    {
        get
        {
            if (Enum.IsDefined(typeof (LoginState), ViewController.pInstance.CurrView))
                return (LoginState) ViewController.pInstance.CurrView;

            return LoginState.NONE;
        }
        set
        {
            ViewController.pInstance.CurrView = (int) value;
        }
    }

	/// <summary>
	/// Each case hides the other panels, shows one, and returns true. Unhandled IDs return false.
	/// SOCIAL_TOS changes no panels, because the terms view is created separately through
	/// TermsOfService.Init.
	/// </summary>
	public override bool UpdateView (int mViewID)
	{
        // Stores the enum's name next to the numeric view ID.
        ViewController.pInstance.CurrViewName = ((LoginState)mViewID).ToString();
        switch ((LoginState)mViewID)
		{
            case LoginState.GUESTLOGIN:
                garsaVikSignupGo.SetActive (false);
                forgotPwdGo.SetActive (false);
                garsaVikSignInGo.SetActive (false);
                _AgeVerificationFormGo.SetActive(false);
                _GuestLoginBg.SetActive(true);
                _CommonHeaderGo.SetActive(false);
                garsaVikLoginLandingGo.SetActive (true);
                return true;
            case LoginState.SOCIAL_IPROSIGNIN:
                garsaVikLoginLandingGo.SetActive (false);
                garsaVikSignupGo.SetActive (false);
                forgotPwdGo.SetActive(false);
                _AgeVerificationFormGo.SetActive(false);
                _GuestLoginBg.SetActive(false);
                _CommonHeaderGo.SetActive(true);
                garsaVikSignInGo.SetActive (true);
                return true;
            case LoginState.IPROSIGNUP:
                garsaVikLoginLandingGo.SetActive (false);
                forgotPwdGo.SetActive (false);
                garsaVikSignInGo.SetActive (false);
                _AgeVerificationFormGo.SetActive(false);
                _GuestLoginBg.SetActive(false);
                _CommonHeaderGo.SetActive(true);
                garsaVikSignupGo.SetActive (true);
                return true;
            case LoginState.IPROFORGOTPASSWORD:
                garsaVikLoginLandingGo.SetActive (false);
                garsaVikSignupGo.SetActive (false);
                garsaVikSignInGo.SetActive (false);
                _AgeVerificationFormGo.SetActive(false);
                _GuestLoginBg.SetActive(false);
                _CommonHeaderGo.SetActive(true);
                forgotPwdGo.SetActive(true);
                return true;
            case LoginState.SOCIAL_TOS:
                return true;
            case LoginState.AGE_VERIFICATION_FORM:
                garsaVikLoginLandingGo.SetActive(false);
                garsaVikSignupGo.SetActive(false);
                garsaVikSignInGo.SetActive(false);
                _CommonHeaderGo.SetActive(false);
                // Submit starts disabled. Only IsDOBvalid turns it on again, and only once the
                // chosen date passes the age and terms checks.
                _AgevalidationSubumitBtn.isEnabled = false;
                _GuestLoginBg.SetActive(false);
                _AgeVerificationFormGo.SetActive(true);
                IsTACAccepted = false;
                // The dropdown labels are reset to today's date. Today's date hits the
                // equal-to-today branch in IsDOBvalid, which shows no error but keeps submit
                // disabled until a real birth date is picked.
                DateTime Datetime=DateTime.Today;
                _Year.text = Datetime.Year.ToString();
                _Month.text= Datetime.ToString("MMM").ToUpper();
                _Day.text = Datetime.Day.ToString();
                return true;
			
		}
		
		return false;
	}

    #endregion
    /// <summary>
    /// Runs before StartState. It makes this scene the ViewController's scene manager and starts on
    /// the sign-in panel. It also registers for SFS callbacks, so that SFSResponse gets the login
    /// result after ConnectSfs.
    /// </summary>
    void Awake()
    {
        ViewController.pInstance.mSceneManager = this;
        pCurrState = LoginState.SOCIAL_IPROSIGNIN;
        SFSManager.RequestHandler.SetResponseListner(this);
    }

    /// <summary>
    /// The hint label is optional, so its text is set only when the label is assigned.
    /// Application.runInBackground keeps the player running while the app is unfocused, for example
    /// while a video plays. mIsLevelProcessed is set last, after Init has filled the fields.
    /// </summary>
    public override void StartState()
    {
        if (_loginHinTitle != null)
        {
            _loginHinTitle.text = Localization.Get("NFL_SIGNUP_HINT1PRO");
        }
        Init();
        Application.runInBackground = true;
        mIsLevelProcessed = true;
    }

    /// <summary>
    /// A REGISTERED_EMAIL_ID is used once. It is copied into the sign-up email field and then
    /// cleared, so returning to this scene does not fill it again.
    /// </summary>
    void Init()
    {
        if (Constants.REGISTERED_EMAIL_ID != null)
        {
            userEmailTxt_signUp.value = Constants.REGISTERED_EMAIL_ID;
            Constants.REGISTERED_EMAIL_ID = null;
        }

        // A saved guest account, or an AGID key together with a non-empty MP_SPORTSNAME, sends the
        // user to the sign-in panel.
        if (PlayerPrefs.GetString("ACC_TYPE").Equals("GUST") || PlayerPrefs.HasKey("AGID"))
        {
            if (PlayerPrefs.HasKey("MP_SPORTSNAME")==true && PlayerPrefs.GetString("MP_SPORTSNAME").Length > 0)
            {
                OnClickSignInNow();
            }
        }

        if (PlayerPrefs.GetString("PROSKIN").Equals("GARSAVIK"))
        {
            OnClickSignInNow();
        }
        // The provider login controls are destroyed straight away, so their social buttons never
        // appear on this screen.
        NGUITools.DestroyImmediate(ProviderLoginControlsGo);
        // SAVEPWD holds 1 or -1, and only a value above 0 counts as remembered. The toggle is set
        // to the opposite (false means remember), which matches the inversion in
        // OnClickDoRememberPwd.
        if (PlayerPrefs.HasKey("SAVEPWD")==true && PlayerPrefs.GetInt("SAVEPWD") > 0)
        {
            SetDoRememberPwdTogggle(true);
            _SavePwdToggle.Set(false);
        }
        else
        {
            SetDoRememberPwdTogggle(false);
            _SavePwdToggle.Set(true);
        }
        // Saved credentials are filled in only for the GARSAVIK skin. The password is filled only
        // when remembering is on, so a stored IPROPWD stays unused otherwise.
        if ((PlayerPrefs.HasKey("PROSKIN")==true && PlayerPrefs.GetString("PROSKIN").Equals("GARSAVIK")))
        {
            userEmailTxt.value = !PlayerPrefs.HasKey("UID") ? String.Empty : PlayerPrefs.GetString("UID");
            if (PlayerPrefs.HasKey("SAVEPWD")==true && PlayerPrefs.GetInt("SAVEPWD") > 0)
            {
                userPasswordTxt.value = !PlayerPrefs.HasKey("IPROPWD") ? String.Empty : PlayerPrefs.GetString("IPROPWD");
            }
        }
    }

    /// <summary>
    /// ANIMATE_COIN works as a one-shot flag. It is cleared as soon as it is read, so only the
    /// first call after it is set shows the coin animation, and later calls show the static
    /// controls. Either object may be unassigned.
    /// </summary>
    private void LoginCoinAniamtion()
    {
        if (Constants.ANIMATE_COIN)
        {
			Constants.ANIMATE_COIN = false;

            if (_Login_coinAnimationGo != null)
                _Login_coinAnimationGo.SetActive(true);

            if (_Login_nonanimatedLoginControlsGo != null)
                _Login_nonanimatedLoginControlsGo.SetActive(false);
        }
        else
        {
            if (_Login_nonanimatedLoginControlsGo != null)
                _Login_nonanimatedLoginControlsGo.SetActive(true);

            if (_Login_coinAnimationGo != null)
                _Login_coinAnimationGo.SetActive(false);
        }
    }

    /// <summary>
    /// Error labels are found by tag, and a tag with no object is skipped, so this works whether or
    /// not the error labels exist in the scene.
    /// </summary>
    private void ClearSignInFields()
    {
        userEmailTxt.value = string.Empty;
        userPasswordTxt.value = string.Empty;

        GameObject go = JalvabexUtils.GoWithTag("FieldErrUserEmail");
        if (go != null)
        {
            go.GetComponent<UILabel>().text = string.Empty;
        }

        go = JalvabexUtils.GoWithTag("FieldErrUserPwd");
        if (go != null)
        {
            go.GetComponent<UILabel>().text = string.Empty;
        }
    }

    /// <summary>
    /// Back behaviour depends on the current panel. Sub-forms clear their fields and return to
    /// sign-in (or to sign-up for the age form). The guest landing quits the app.
    /// </summary>
    public override void OnClickBackListener()
    {
        switch (pCurrState)
        {
            case LoginState.GUESTLOGIN:
                JalvabexUtils.QuitApp();
                break;
            case LoginState.IPROSIGNUP:
                ClearSignUpFields();
                pCurrState = LoginState.SOCIAL_IPROSIGNIN;
                break;
            case LoginState.SOCIAL_IPROSIGNIN:
                ClearSignInFields();
                // Coming from the how-to-play or flash scene, or having no saved session, means
                // there is nowhere to return to, so the app quits. Otherwise the previous scene is
                // restored.
                if (ViewController.pInstance.mPrevSceneID == GameState.HtpScreen || ViewController.pInstance.mPrevSceneID == GameState.FlashScreen || !PlayerPrefs.HasKey("SESID"))
                {
                    JalvabexUtils.QuitApp();
                }
                else {
                    ViewController.pInstance.SwitchToPrevState ();
                }
                break;
            case LoginState.IPROFORGOTPASSWORD:
                ClearForgotPasswordFields();
                pCurrState = LoginState.SOCIAL_IPROSIGNIN;
                break;
            case LoginState.AGE_VERIFICATION_FORM:
                ClearAgeVerificationDetails();
                pCurrState = LoginState.IPROSIGNUP;
                break;
            case LoginState.SOCIAL_TOS:
                // The terms object and web view are torn down only when terms are showing. The
                // state returns to sign-in either way.
                if (TermsOfService.IsActive)
                {
                    Destroy(TermsOfService.Instance.gameObject);
                    WebView.Hide();
                }
                pCurrState = LoginState.SOCIAL_IPROSIGNIN;
                break;
        }
    }

    #region AGE Verification Details
    /// <summary>
    /// This also resets the promo and age data through ClearAgeVerificationDetails, so a new
    /// sign-up starts with no verified promo code.
    /// </summary>
    public void ClearSignUpFields()
    {
        userEmailTxt_signUp.value = string.Empty;
        userNameTxt_signUp.value = string.Empty;
        userPasswordTxt_signUp.value = string.Empty;
        userConfirmPasswordTxt_signUp.value = string.Empty;
        postalCodeTxt_Signup.value = string.Empty;
        ClearAgeVerificationDetails();
        validateSignupEmail.text = string.Empty;
        validateSignupUserName.text = string.Empty;
        validateSignUpPwd.text = string.Empty;
        validateSignupReEnterPwd.text = string.Empty;
        validateSignupzipCode.text = string.Empty;
    }

    /// <summary>
    /// Unlocks the promo field and button that CidVerificationListener disabled. Setting
    /// _AgeVerificationReq to null means the next sign-up sends no cid and skips the age form until
    /// a code is verified again.
    /// </summary>
    private void ClearAgeVerificationDetails()
    {
        _ApplyPromoCodelblBtn.isEnabled = true;
        _ApplyPromoCodelblBtn.gameObject.GetComponent<UIInput>().value = string.Empty;
        _ApplyPromoCodeBtn.isEnabled = true;
        _AgeVerificationReq = null;
    }

    #endregion


    #region Login & signp events
    public void OnClickCreateGarsaVikAccount()
    {
        ClearSignInFields();

        pCurrState = LoginState.IPROSIGNUP;
    }

    public void OnClickSignInNow()
    {
        pCurrState = LoginState.SOCIAL_IPROSIGNIN;
    }

    public void OnClickHowToPlay()
    {
        StartCoroutine(playVideo());
    }

    /// <summary>
    /// The how-to-play button is disabled while the video starts, then enabled again. Nothing
    /// happens if no object has the HowToPlayButton tag.
    /// </summary>
    private IEnumerator playVideo()
    {
        GameObject enable = GameObject.FindGameObjectWithTag("HowToPlayButton");
        if (enable != null)
        {
            UIButton btn = enable.GetComponentInChildren<UIButton>();
            btn.enabled = false;
            string howtoPlayURL = string.Empty;
            // A URL is chosen only in SOC play mode.
            if (Constants.AppUserPlayMode == UserPlayMode.SOC)
            {
                howtoPlayURL = Constants.FILE_MOVIE_HOW_TO_PLAY_SOC;
            }
            JalvabexUtils.PlayVideo(howtoPlayURL);
            // After half a second, the audio pause state is restored from ISSOUND. "true"
            // unpauses, "false" pauses, and any other value leaves the listener as it is.
            yield return new WaitForSeconds(0.5f);
            string sound = PlayerPrefs.GetString("ISSOUND");

            if (sound == "true" || sound == "false")
            {
                AudioListener.pause = (sound.Equals("true") ? false : true);
            }
            btn.enabled = true;
        }
    }

    /// <summary>
    /// Shows the transition dialog, then sends a guest login keyed by the device's unique
    /// identifier. The dialog is hidden by the listener on failure, or by SFSResponse after the SFS
    /// connect.
    /// </summary>
    public void OnClickGuest()
    {
        StatusDialog.ShowTransitionDialouge();

        AuthRequest guestRequest = new AuthRequest(true);
        guestRequest.udid = SystemInfo.deviceUniqueIdentifier;
        guestRequest.provider = "GUST";
        guestRequest.skin = "GUST";
        guestRequest.AppVersion = "1.0.5";

        // GPS is sent only when both coordinates are saved, formatted to six decimals. For
        // example, 12.3456789 is sent as "12.345679".
        if (PlayerPrefs.HasKey("LATITUDE") && PlayerPrefs.HasKey("LONGITUDE"))
        {
            guestRequest.gps = new GPS();
            guestRequest.gps.latitude = PlayerPrefs.GetFloat("LATITUDE").ToString("0.000000");
            guestRequest.gps.longitude = PlayerPrefs.GetFloat("LONGITUDE").ToString("0.000000");
        }

        if (PushNotification.Instance.IsRemoteNotificationEnabled)
            guestRequest.pnToken = PushNotification.Instance.Token;

        SendAuthRequest.GuestUserLogin(guestRequest, new HTTPResponseDelegate(GuestUserLoginListener));

        // The coin animation starts right after the request is sent, without waiting for the
        // response.
        LoginCoinAniamtion();
    }

    /// <summary>
    /// A session is saved only when the response has a non-empty token. Account type and zone are
    /// written only when present, so older values stay if the server leaves them out.
    /// </summary>
    private void GuestUserLoginListener(HTTPResponse response)
    {
        switch (response.responseStatus)
        {
            case ResponseStatus.Success:
                JalvabexUtils.Log("success", 300);
                AuthResponse authResponse = AuthResponse.JSONToAuthResponse(response.responseData);
                if (authResponse != null && authResponse.GarsaVikToken != null && authResponse.GarsaVikToken.Length > 0)
                {
                    PlayerPrefs.SetString("SESID", authResponse.GarsaVikToken);
                    if (authResponse.AccountType != null && authResponse.AccountType.Length > 0)
                    {
                        PlayerPrefs.SetString("ACC_TYPE", authResponse.AccountType);
                    }
                    if (authResponse.ZoneName != null && authResponse.ZoneName.Length > 0)
                    {
                        PlayerPrefs.SetString("zone", authResponse.ZoneName);
                    }
                    // For a guest, UID holds the device identifier. Init reads UID back only for
                    // the GARSAVIK skin, so it is not filled into the sign-in field.
                    PlayerPrefs.SetString("UID", SystemInfo.deviceUniqueIdentifier);
                    PlayerPrefs.SetString("PROSKIN", "GUST");
                    PlayerPrefs.SetString("IP", authResponse.IP);
                    PlayerPrefs.SetInt("PORT", authResponse.Port);
                    PlayerPrefs.Save();

                    // A failed connect attempt hides the dialog so the screen stays usable. On
                    // success the dialog stays up until SFSResponse reports the login.
                    try
                    {
                        SFSManager.RequestHandler.ConnectSfs(authResponse.IP, authResponse.Port, true, true);
                    }
                    catch (Exception e)
                    {
                        JalvabexUtils.Log("unable to connect SFS" + e.Message, 300);
                        StatusDialog.Hide();
                    }
                    UserProperty.UDID_EXTERNAL = authResponse.External_Uuid;

                    Constants.IsGuestHaveEmail = authResponse.Validemail;
                }
                break;

            case ResponseStatus.Fail:
            case ResponseStatus.ServerError:

				// An alert is shown only when the response carries alert info. The status dialog
				// is hidden in every non-success case.
				if(response.alertinfo != null) AlertDialog.Instance.Create(response.alertinfo);

                StatusDialog.Hide();
                break;

            default:
                StatusDialog.Hide();
                break;
        }
    }
    public void ChangeInstance()
    {
        // The config scene loads only when ENABLE_CHANGE_INSTANCE is set, so the click does
        // nothing otherwise.
        if (Constants.ENABLE_CHANGE_INSTANCE)
        {
            Application.LoadLevel("Jalvabex_Config");
        }
    }
    public void OnClickShowForgotPassword()
    {
        ClearSignInFields();

        pCurrState = LoginState.IPROFORGOTPASSWORD;
    }

    public void OnclickShowTOS()
    {
        // The terms view is created first, then the state moves to SOCIAL_TOS, so that back
        // (OnClickBackListener) can find and remove it.
        TermsOfService.Init(this.gameObject);
        pCurrState = LoginState.SOCIAL_TOS;
    }

    #endregion


    /// <summary>
    /// Works out which form to check from which panel is active. In sign-up, all four validators
    /// always run, so every error label updates at once. The password match is checked only when
    /// all four pass, and only a match returns true.
    /// </summary>
    bool ValidateSignInOrSignupFields()
    {
        bool validateEmail = false;
        bool validateUserName = false;
        bool validateNewPwd = false;
        bool validateOldPwd = false;
        bool isValidToConnect = false;

        if (garsaVikSignupGo.activeSelf)
        {
            validateEmail = UIInputValidator.IsValidEmail(userEmailTxt_signUp, validateSignupEmail);
            validateUserName = UIInputValidator.IsValidUserName(userNameTxt_signUp, validateSignupUserName, 6);
            validateNewPwd = UIInputValidator.IsValidPassword(userPasswordTxt_signUp, validateSignUpPwd, 6);
            validateOldPwd = UIInputValidator.IsValidPassword(userConfirmPasswordTxt_signUp, validateSignupReEnterPwd, 6);

            if (validateEmail)
            {
                if (validateUserName)
                {
                    if (validateNewPwd)
                    {
                        if (validateOldPwd)
                        {
                            if (userPasswordTxt_signUp.value.Equals(userConfirmPasswordTxt_signUp.value))
                            {
                                validateSignupReEnterPwd.text = string.Empty;
                                isValidToConnect = true;
                            }
                            else
                            {
                                validateSignupReEnterPwd.text = Localization.Get("COMMON_LABEL_VALIDATE_PWD_MISMATCHED");
                            }
                        }
                    }
                }
            }

        }
        else
        {
            // Sign-in only checks that both fields are filled. The result is true only when both
            // are non-empty. For example, an email of "a" with an empty password gives false and
            // shows only the password error.
            GameObject go = GameObject.FindGameObjectWithTag("FieldErrUserEmail");
            UILabel fieldErrLabelUserEmail = null;
            string errStrUserEmail = string.Empty;

            string errStrUserPwd = string.Empty;
            GameObject go2 = GameObject.FindGameObjectWithTag("FieldErrUserPwd");
            UILabel fieldErrLabelUserPwd = null;

            if (string.IsNullOrEmpty(userEmailTxt.value))
            {
                isValidToConnect = false;
                errStrUserEmail = Localization.Get("COMMON_LABEL_VALIDATE_EMAIL_USERNAME");
            }
            else
            {
                isValidToConnect = true;
            }

            if (string.IsNullOrEmpty(userPasswordTxt.value))
            {
                isValidToConnect = false;
                errStrUserPwd = Localization.Get("COMMON_LABEL_VALIDATE_PWD");
            }
            else
            {
                isValidToConnect = !string.IsNullOrEmpty(userEmailTxt.value);
            }

            if (go != null)
            {
                fieldErrLabelUserEmail = go.GetComponent<UILabel>();
                fieldErrLabelUserEmail.text = errStrUserEmail;
            }

            if (go2 != null)
            {
                fieldErrLabelUserPwd = go2.GetComponent<UILabel>();
                fieldErrLabelUserPwd.text = errStrUserPwd;
            }
        }

        return isValidToConnect;
    }

    #region Login & Signup GARSAVIK Account
    /// <summary>
    /// Empty input gets the prompt message. Otherwise the trimmed length must be 4 to 32. For
    /// example, "  ab " trims to 2 and is rejected, and whitespace-only input trims to 0 and gets
    /// the invalid message, not the empty one.
    /// </summary>
    public void ValidatePromoCode(UIInput promocode, UILabel validation)
    {

        if (promocode.value == string.Empty)
        {
            validation.text = Localization.Get("NFL_JALVABEX_SIGNUP__FREECHIPS_PROMO_CODE_VALIDATE");
        }
        else if (promocode.value.Trim().Length < 4 || promocode.value.Trim().Length > 32)
        {
            validation.text = Localization.Get("NFL_JALVABEX_SIGNUP__FREECHIPS_PROMO_CODE_INVALID");
        }
        else
        {
            validation.text = string.Empty;
            OnClickApplyPromocode(promocode.value.Trim());
        }

    }
    /// <summary>
    /// Shows the busy dialog, then sends the trimmed code for verification. The request is sent
    /// only when isTestLocal is false.
    /// </summary>
    private void OnClickApplyPromocode(string promocode)
    {
        StatusDialog.Show();
        CidverificationRequest cidReq = new CidverificationRequest();
        cidReq.Cid = promocode;

        HTTPResponseDelegate cidVerficationDelegate = new HTTPResponseDelegate(CidVerificationListener);

        if (!Constants.isTestLocal)
        {
            SendAuthRequest.CidVerification(cidReq, cidVerficationDelegate);
        }
    }

    /// <summary>
    /// The last verified promo response. IsDOBvalid adds its DateOfBirth, as years, to the chosen
    /// date for the age check.
    /// </summary>
    CidverificationResponse cidRes;

    /// <summary>
    /// On success, both promo controls are locked so the verified code cannot be edited. MoreDate
    /// decides whether sign-up must pass the age form. The busy dialog is hidden after every
    /// branch.
    /// </summary>
    private void CidVerificationListener(HTTPResponse response)
    {
        switch (response.responseStatus)
        {
            case ResponseStatus.Success:
                cidRes = CidverificationResponse.JSONToCidVerification(response.responseData);

                if (cidRes != null)
                {
                    _ApplyPromoCodeBtn.isEnabled = false;
                    _ApplyPromoCodelblBtn.isEnabled = false;
                    if (cidRes.MoreDate)
                    {
                        _AgeVerificationReq = "true";
                    }
                    else
                    {
                        _AgeVerificationReq = "false";
                    }
                    if (cidRes.DateOfBirthDescription != null)
                    {
                        _DobDesclbl.text = cidRes.DateOfBirthDescription;
                    }
                    if (cidRes.ConfirmationText != null)
                    {
                        _ConformationTxtlbl.text = cidRes.ConfirmationText;
                    }
                }
                if (response.alertinfo != null)
                    AlertDialog.Instance.Create(response.alertinfo);
                break;

            case ResponseStatus.Fail:
            case ResponseStatus.ServerError:
                if (response.alertinfo != null)
                {
                    // Alert code "1002" is shown in the inline promo label when that label is
                    // assigned. Any other alert opens a dialog.
                    if (_promocodeValidation != null && response.alertinfo.message.code.Equals("1002"))
                    {
                        _promocodeValidation.text = response.alertinfo.message.value;
                    }
                    else
                    {
                        AlertDialog.Instance.Create(response.alertinfo);
                    }
                }
                break;
            default:
                if (response.alertinfo != null)
                    AlertDialog.Instance.Create(response.alertinfo);
                JalvabexUtils.Log("default : " + response.responseData.ToString(), 300);
                break;
        }
        StatusDialog.Hide();
    }

    /// <summary>
    /// Builds one AuthRequest for both forms and does nothing if validation fails. The password
    /// credential comes from whichever form is active. In sign-up, NewPwd carries the confirm
    /// field.
    /// </summary>
    public void OnClickSignupOrSignIn()
    {
        if (!ValidateSignInOrSignupFields())
            return;

        AuthRequest signUpRequest = new AuthRequest(true);
        signUpRequest.credential = new List<Credential>();
        Credential userPassword = new Credential();
        userPassword.CredentialType = "password";
        if (garsaVikSignupGo.activeSelf)
        {
          
            userPassword.CredentialValue = userPasswordTxt_signUp.value;
            if (userConfirmPasswordTxt_signUp != null)
                userPassword.NewPwd = userConfirmPasswordTxt_signUp.value;
        }
        else
            userPassword.CredentialValue = userPasswordTxt.value;
        // The password is captured before sending, so SignUpListener can save it under IPROPWD on
        // success.
        userPwd = userPassword.CredentialValue;
        signUpRequest.credential.Add(userPassword);

        signUpRequest.provider = "GARSAVIK";
        signUpRequest.skin = "GARSAVIK";
        signUpRequest.AppVersion = "1.0.5";
        signUpRequest.network = NetworkType.Get;

        // Coordinates are sent only when both are saved, formatted to six decimals as in the guest
        // request.
        if (PlayerPrefs.HasKey("LATITUDE") && PlayerPrefs.HasKey("LONGITUDE"))
        {
            signUpRequest.gps = new GPS();
            signUpRequest.gps.latitude = PlayerPrefs.GetFloat("LATITUDE").ToString("0.000000");
            signUpRequest.gps.longitude = PlayerPrefs.GetFloat("LONGITUDE").ToString("0.000000");


        }

        if (PlayerPrefs.HasKey("ACC_TYPE"))
        {
            string accType = PlayerPrefs.GetString("ACC_TYPE");
            JalvabexUtils.Log("account type : " + accType, 300);
            if (accType.Equals("GUST"))
            {
              signUpRequest.udid = SystemInfo.deviceUniqueIdentifier; 
            }
        }

        if (PushNotification.Instance.IsRemoteNotificationEnabled)
            signUpRequest.pnToken = PushNotification.Instance.Token;

        if (garsaVikSignupGo.activeSelf)
        {
          

            signUpRequest.username = userNameTxt_signUp.value;
            signUpRequest.useremail = userEmailTxt_signUp.value;
    
                signUpRequest.udid = SystemInfo.deviceUniqueIdentifier;
            
            userNameOrEmail = signUpRequest.username;



            signUpRequest.zipCode = postalCodeTxt_Signup.value;
            // The cid is attached whenever a promo code was verified, whatever MoreDate said. It
            // is read from the promo input, which is locked after verification, so it matches the
            // verified value.
            if (_AgeVerificationReq!=null)
            {
                signUpRequest.cid = _ApplyPromoCodelblBtn.gameObject.GetComponent<UIInput>().value.Trim();
            }
            // On the age path, the full request is kept in _signupData. Only username and email go
            // out first, to be checked. VerifyUsernameEmailListener then opens the age form, and
            // the kept request is sent from OnClickAgeVerificationSubmit.
            if (_AgeVerificationReq != null && _AgeVerificationReq.Equals("true"))
            {
                _signupData = new AuthRequest(true);
                _signupData = signUpRequest;
                StatusDialog.ShowTransitionDialouge();
                AuthRequest AgeVerificationRequest = new AuthRequest(true);
                AgeVerificationRequest.username = userNameTxt_signUp.value;
                AgeVerificationRequest.useremail = userEmailTxt_signUp.value;
                SendAuthRequest.VerifyUsernameAndEmail(AgeVerificationRequest, new HTTPResponseDelegate(VerifyUsernameEmailListener));
            }
            else
            {
                StatusDialog.ShowTransitionDialouge();
                // A guest account is converted, using its saved session token, instead of creating
                // a new account. Both calls share SignUpListener.
                if (Constants.isGuestUser)
                {
                    signUpRequest.garsaVikToken = PlayerPrefs.GetString("SESID");

                    SendAuthRequest.ConvertGuestUserToRegisteredUser(signUpRequest, new HTTPResponseDelegate(SignUpListener));
                }
                else
                {
                    SendAuthRequest.SignUpGarsaVikAccount(signUpRequest, new HTTPResponseDelegate(SignUpListener));
                }
            }

        }
        else
        {
            StatusDialog.ShowTransitionDialouge();
            // Any input containing "@" is sent as an email, otherwise as a username. For example,
            // "sam@x" sets useremail and "sam" sets username.
            if (userEmailTxt.value.Contains("@"))
                signUpRequest.useremail = userEmailTxt.value;
            else
                signUpRequest.username = userEmailTxt.value;
            userNameOrEmail = userEmailTxt.value;
           
                signUpRequest.udid = SystemInfo.deviceUniqueIdentifier;
           

            SendAuthRequest.SignInGarsaVikAccount(signUpRequest, new HTTPResponseDelegate(SignUpListener));
        }
    }
    #endregion

    #region DOB validation
    /// <summary>
    /// Opening one date dropdown closes the other two. The year rows are built once, on first open,
    /// counting down 100 years from the current year. Each new row is copied from the row added
    /// just before it.
    /// </summary>
    public void OnClickOpenyearDropDown()
    {
        _YearDropDown.SetActive(!_YearDropDown.activeSelf);
        _MonthDropDown.SetActive(false);
        _DayDropDown.SetActive(false);
        if (_YearDropDown.activeSelf)
        {
            DateTime d = DateTime.Today;
            int pos = d.Year;
            GameObject yrprefab = _DobPrefab;
            if (_YearTable.GetChildList().Count == 0)
                for (int i = 0; i < 100; i++)
                {
                    yrprefab = NGUITools.AddChild(_YearTable.gameObject, yrprefab);
                    yrprefab.GetComponent<AssetParser>().SetData(this, pos, "year", null);
                    pos--;
                }
        }

    }

    /// <summary>
    /// The twelve rows are built once, on first open, from _month, in the same order that
    /// CurrentMonth maps them.
    /// </summary>
    public void OnClickOpenMonthDropDown()
    {
        _MonthDropDown.SetActive(!_MonthDropDown.activeSelf);
        _YearDropDown.SetActive(false);
        _DayDropDown.SetActive(false);

        if (_MonthDropDown.activeSelf)
        {
            GameObject monprefab = _DobPrefab;
            if (_MonthTable.GetChildList().Count == 0)
                for (int i = 0; i < _month.Length; i++)
                {
                    monprefab = NGUITools.AddChild(_MonthTable.gameObject, monprefab);
                    monprefab.GetComponent<AssetParser>().SetData(this, _month[i], "month", null);
                }
        }

    }

    /// <summary>
    /// Days 1 to 31 are listed whatever the month. Impossible dates such as 31 FEB fail
    /// TryParseExact in IsDOBvalid and show the invalid-date message.
    /// </summary>
    public void OnClickOpenDayDropDown()
    {
        _DayDropDown.SetActive(!_DayDropDown.activeSelf);
        _YearDropDown.SetActive(false);
        _MonthDropDown.SetActive(false);

        if (_DayDropDown.activeSelf)
        {
            GameObject dayprefab = _DobPrefab;
            if (_DayTable.GetChildList().Count == 0)
                for (int i = 1; i < 32; i++)
                {
                    dayprefab = NGUITools.AddChild(_DayTable.gameObject, dayprefab);
                    dayprefab.GetComponent<AssetParser>().SetData(this, i, "day", null);
                }
        }
    }

    /// <summary>
    /// Writes the picked value into its label, closes that dropdown and checks the date again. An
    /// unknown part only triggers the check.
    /// </summary>
    private void OnclickDOB(string value, string part)
    {
        if (part.Equals("year"))
        {
            _Year.text = value;
            _YearDropDown.SetActive(false);
        }
        else if (part.Equals("month"))
        {
            _Month.text = value;
            _MonthDropDown.SetActive(false);
        }
        else if (part.Equals("day"))
        {
            _Day.text = value;
            _DayDropDown.SetActive(false);
        }
        IsDOBvalid();
    }

    public void OnClickCertifyBtnChanged(UIToggle toggle)
    {
        IsDOBvalid();
    }

    /// <summary>
    /// Maps a _month label to its month number. An unknown label returns 0, which makes the date
    /// string in IsDOBvalid fail to parse. For example, "MAR" gives 3.
    /// </summary>
    int CurrentMonth(string cmonth)
    {
        int monthvalue = 0;

        switch (cmonth)
        {
            case "JAN":
                monthvalue = 1;
                break;
            case "FEB":
                monthvalue = 2;
                break;
            case "MAR":
                monthvalue = 3;
                break;
            case "APR":
                monthvalue = 4;
                break;
            case "MAY":
                monthvalue = 5;
                break;
            case "JUN":
                monthvalue = 6;
                break;
            case "JUL":
                monthvalue = 7;
                break;
            case "AUG":
                monthvalue = 8;
                break;
            case "SEP":
                monthvalue = 9;
                break;
            case "OCT":
                monthvalue = 10;
                break;
            case "NOV":
                monthvalue = 11;
                break;
            case "DEC":
                monthvalue = 12;
                break;
            default:
                monthvalue = 0;
                break;

        }


        return monthvalue;
    }

    /// <summary>
    /// Checks the date again before sending. The dob is built as year-month-day with no zero
    /// padding, so "1990", "MAR" and "5" give "1990-3-5". _signupData is set before the age form
    /// can be shown, because only VerifyUsernameEmailListener opens that form.
    /// </summary>
    public void OnClickAgeVerificationSubmit()
    {

        if (IsDOBvalid())
        {
            _signupData.dob = _Year.text.Trim() + "-" + CurrentMonth(_Month.text.Trim()) + "-" + _Day.text.Trim();
            StatusDialog.ShowTransitionDialouge();
            // A guest account gets its saved session token and is converted, not created.
            if (Constants.isGuestUser)
            {
                _signupData.garsaVikToken = PlayerPrefs.GetString("SESID");
                _signupData.AppVersion = "1.0.5";

                SendAuthRequest.ConvertGuestUserToRegisteredUser(_signupData, new HTTPResponseDelegate(SignUpListener));
            }
            else
            {
                SendAuthRequest.SignUpGarsaVikAccount(_signupData, new HTTPResponseDelegate(SignUpListener));
            }
        }
    }

    //dd/MM/yyyy
    public bool IsDOBvalid()
    {
        // Builds a day/month/year string, for example "5/3/1990", and parses it with DateFormats.
        // A date equal to today clears the message but still returns false. Otherwise the age
        // passes when cidRes exists and the date plus cidRes.DateOfBirth years falls on or before
        // today. Submit is then enabled only while _TermsButton.value is false. Every failing path
        // sets the toggle to true and disables submit.
        DateTime Datetime;

        string dobDay = _Day.text.Trim() + "/" + CurrentMonth(_Month.text.Trim()) + "/" + _Year.text.Trim();

        if (DateTime.TryParseExact(dobDay, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out Datetime))
        {
            if (DateTime.Compare(Datetime, DateTime.Today) == 0)
            {
                _Agevalidation.text = string.Empty;
            }
            else if (cidRes != null && (DateTime.Compare(Datetime.AddYears(cidRes.DateOfBirth), DateTime.Today) <= 0))
            {
                _Agevalidation.text = string.Empty;
                if (_TermsButton.value == false)
                {
                    _AgevalidationSubumitBtn.isEnabled = true;
                    return true;
                }
                else
                    _Agevalidation.text = Localization.Get("NFL_JALVABEX_AGE_VERFICATION_ACCEPT_TERMS");
            }
            else
            {
                _Agevalidation.text = Localization.Get("NFL_JALVABEX_AGE_VERFICATION_INVALID_AGE");
            }
        }
        else
        {
            _Agevalidation.text = Localization.Get("NFL_JALVABEX_AGE_VERFICATION_INVALID_DATE");
        }
        _TermsButton.value = true;
        _AgevalidationSubumitBtn.isEnabled = false;
        return false;

    }
    #endregion

    /// <summary>
    /// A Fail or ServerError response shows its alert with the NetworkConnectionManager action
    /// callback. Any other status opens the age form only on HTTP 200. The busy dialog is hidden
    /// either way.
    /// </summary>
    void VerifyUsernameEmailListener(HTTPResponse response)
    {
        switch (response.responseStatus)
        {

            case ResponseStatus.Fail:
            case ResponseStatus.ServerError:
                if (response.alertinfo != null)
                {
                    response.alertinfo.actionCB = NetworkConnectionManager.AlertDialogActionListener;
                    AlertDialog.Instance.Create(response.alertinfo);
                }
                StatusDialog.Hide();
                break;
            default:
                if (response.httpStatusCode == 200)
                {
                    pCurrState = LoginState.AGE_VERIFICATION_FORM;
                }
                else
                {
                    if (response.alertinfo != null)
                    {
                        response.alertinfo.actionCB = NetworkConnectionManager.AlertDialogActionListener;
                        AlertDialog.Instance.Create(response.alertinfo);
                    }
                }
                StatusDialog.Hide();
                break;
        }
    }
    /// <summary>
    /// On success, isGuestUser is cleared before the token check. With a token, every saved session
    /// key is deleted and saved first, so no value from the earlier account stays if the new
    /// response lacks it. The new values are written afterwards.
    /// </summary>
    private void SignUpListener(HTTPResponse response)
    {
        switch (response.responseStatus)
        {
            case ResponseStatus.Success:
                JalvabexUtils.Log("success", 300);
                Constants.isGuestUser = false;
                AuthResponse authResponse = AuthResponse.JSONToAuthResponse(response.responseData);
                if (authResponse != null && authResponse.GarsaVikToken != null && authResponse.GarsaVikToken.Length > 0)
                {
                    if (PlayerPrefs.HasKey("SESID"))
                    {
                        PlayerPrefs.DeleteKey("SESID");
                    }
                    if (PlayerPrefs.HasKey("zone"))
                    {
                        PlayerPrefs.DeleteKey("zone");
                    }
                    if (PlayerPrefs.HasKey("ACC_TYPE"))
                    {
                        PlayerPrefs.DeleteKey("ACC_TYPE");
                    }
                    if (PlayerPrefs.HasKey("IP"))
                    {
                        PlayerPrefs.DeleteKey("IP");
                    }
                    if (PlayerPrefs.HasKey("PORT"))
                    {
                        PlayerPrefs.DeleteKey("PORT");
                    }
                    if (PlayerPrefs.HasKey("UID"))
                    {
                        PlayerPrefs.DeleteKey("UID");
                    }
                    if (PlayerPrefs.HasKey("IPROPWD"))
                    {
                        PlayerPrefs.DeleteKey("IPROPWD");
                    }
                    if (PlayerPrefs.HasKey("PROSKIN"))
                    {
                        PlayerPrefs.DeleteKey("PROSKIN");
                    }
                    if (PlayerPrefs.HasKey("EXPIRYTIME"))
                    {
                        PlayerPrefs.DeleteKey("EXPIRYTIME");
                    }
                    PlayerPrefs.Save();

                    PlayerPrefs.SetString("SESID", authResponse.GarsaVikToken);
                    PlayerPrefs.SetString("zone", authResponse.ZoneName);
                    PlayerPrefs.SetString("ACC_TYPE", authResponse.AccountType);
                    PlayerPrefs.SetString("IP", authResponse.IP);
                    PlayerPrefs.SetInt("PORT", authResponse.Port);
                    // UID and IPROPWD come from the fields captured at submit time. Init reads
                    // them back on the next launch.
                    PlayerPrefs.SetString("UID", userNameOrEmail);
                    PlayerPrefs.SetString("IPROPWD", userPwd);
                    PlayerPrefs.SetString("PROSKIN", "GARSAVIK");
                   
                    // The expiry is stored as a tick count, as a string. For example, with
                    // ExpireInHours of 24 it is the ticks of now plus one day.
                    PlayerPrefs.SetString("EXPIRYTIME", (DateTime.Now.AddHours(Constants.ExpireInHours).Ticks.ToString()));
                  
                    
                    PlayerPrefs.Save();
                    UserProperty.UDID_EXTERNAL = authResponse.External_Uuid;
                    JalvabexUtils.Log("account type : " + authResponse.AccountType, 300);

                    // The busy dialog stays open here. SFSResponse hides it on failure, or
                    // LoginSuccessAction takes over after the SFS login.
                    SFSManager.RequestHandler.ConnectSfs(authResponse.IP, authResponse.Port, true, true);
                }
                break;

            case ResponseStatus.Fail:
            case ResponseStatus.ServerError:
                if (response.alertinfo != null)
                    AlertDialog.Instance.Create(response.alertinfo);
                StatusDialog.Hide();
                break;

            default:
                JalvabexUtils.Log("failed : " + response.httpErrorText, 300);
                StatusDialog.Hide();
                break;
        }
    }
    #region SFS On Login & On CreateRoom Event

    /// <summary>
    /// Only a successful SFS Login starts LoginSuccessAction. Other successful response types are
    /// ignored, and any non-success hides the busy dialog.
    /// </summary>
    public override void SFSResponse(ResponseStatus status, SFSResponseType type, string cmd, object data, string errorMsg)
    {
        switch (status)
        {
            case ResponseStatus.Success:

                if (type == SFSResponseType.Login)
                {
                    StartCoroutine(LoginSuccessAction());
                }
                break;

            default:
                StatusDialog.Hide();
                break;
        }
    }

   
    /// <summary>
    /// Runs after the SFS login. In FAN mode, required terms are shown and the coroutine waits,
    /// frame by frame, until they close. If terms are still required afterwards, it switches mode.
    /// A pending deep link is then awaited and processed, and if the link is handled the coroutine
    /// stops. Otherwise it waits for open alerts to close and then starts play.
    /// </summary>
    IEnumerator LoginSuccessAction()
    {
        

        if (Constants.AppUserPlayMode == UserPlayMode.FAN)
        {
            if (TermsOfService.IsTOSRequiered)
            {
                StatusDialog.Hide();
                TermsOfService.Init(this.gameObject);
            }

            while (TermsOfService.IsActive)
                yield return null;

            if (TermsOfService.IsTOSRequiered)
            {
                ModeSwitchManager.Instance.OnClickSwitchMode();
            }
        }

        if (DeepLink.Instance.HasData)
        {
            while (DeepLink.Instance.mIsWaitingForData)
                yield return null;

            if (DeepLink.Instance.mApplinkData != null)
            {
                Coroutine<bool> routine = this.StartCoroutine<bool>(DeepLink.Instance.ProcessDeeplinkData_Async());
                yield return routine.coroutine;
                if (routine.Value)
                {
                    yield break;
                }
            }
        }

        while (AlertDialog.mIsActive)
            yield return null;

        LobbyManager.OnClickPlayNow("PLAYBYPLAY", PickTypePopup.GameTypePopup.PlayNow);
    }

    #endregion

    /// <summary>
    /// Stores 1 or -1. Init treats only a value above 0 as remembered, so a missing key and -1 mean
    /// the same.
    /// </summary>
    private void SetDoRememberPwdTogggle(bool doRemember)
    {
        if (doRemember)
            PlayerPrefs.SetInt("SAVEPWD", 1);
        else
            PlayerPrefs.SetInt("SAVEPWD", -1);
    }

    /// <summary>
    /// The toggle is read inverted, so an unchecked toggle stores "remember". This matches how Init
    /// sets the toggle.
    /// </summary>
    public void OnClickDoRememberPwd(UIToggle doRemToggle)
    {
        SetDoRememberPwdTogggle(!doRemToggle.value);
    }

    /// <summary>
    /// Enables or disables the login, guest and sign-up buttons together.
    /// </summary>
    private void SetAcceptTOSToggle(bool doSet)
    {
        if (doSet)
        {
            _loginButton.isEnabled = true;
            _guesLoginButton.isEnabled = true;
            _submitSignupButton.isEnabled = true;
        }
        else
        {
            _loginButton.isEnabled = false;
            _guesLoginButton.isEnabled = false;
            _submitSignupButton.isEnabled = false;
        }

    }
    

    /// <summary>
    /// Also inverted: an unchecked terms toggle enables the buttons.
    /// </summary>
    public void OnClickTosToggle(UIToggle tOsToggle)
    {
        SetAcceptTOSToggle(!tOsToggle.value);
    }

    #region ForgotVariables
    public UIInput emailOrUserNameInputField;
    public UILabel forgotvalidateLabel;
    #endregion
    /// <summary>
    /// Resets the recovery form so it starts empty the next time it is opened.
    /// </summary>
    public void ClearForgotPasswordFields()
    {
        emailOrUserNameInputField.value = string.Empty;
        forgotvalidateLabel.text = string.Empty;
    }

    /// <summary>
    /// The input is trimmed in place, so the field shows the trimmed text. An empty value sets the
    /// missing-input message and stops the request. Otherwise the input is checked as both an email
    /// and a username.
    /// </summary>
    public void OnClickRecoverAccount()
    {
        bool validateValues = false;
        bool isValidUserName = false;
        bool isValidEmail = false;
        bool isEmptyUsernameOrEmail = false;
        string forgotErr = string.Empty;

        if (emailOrUserNameInputField == null) { return; }

        string emailOrUserName = string.Empty;
        emailOrUserNameInputField.value = emailOrUserNameInputField.value.Trim();
        emailOrUserName = emailOrUserNameInputField.value;

        if (string.IsNullOrEmpty(emailOrUserName))
        {
            isEmptyUsernameOrEmail = true;
            forgotErr = Localization.Get("COMMON_LABEL_VALIDATE_EMAIL_USERNAME");
        }

        if (!isEmptyUsernameOrEmail)
        {
            isValidEmail = InputValidator.IsValidEmail(emailOrUserNameInputField);
            isValidUserName = InputValidator.IsValidUsername(emailOrUserNameInputField);

            forgotErr = !isValidEmail ? Localization.Get("COMMON_ERROR_INVALID_EMAIL") : string.Empty;
            forgotErr = !isValidUserName ? Localization.Get("COMMON_LABEL_VALIDATE_USERNAME_CHAR") : string.Empty;
        }

        // Non-empty input that passes either check is accepted. The label is written first and
        // then cleared once the input is accepted.
        if (!isEmptyUsernameOrEmail)
        {
            if ((isValidEmail || isValidUserName))
            {
                validateValues = true;
            }
        }

        if (forgotvalidateLabel != null)
        {
            forgotvalidateLabel.text = forgotErr;
            forgotvalidateLabel.color = Color.red;
        }


        if (validateValues)
        {
            if (forgotvalidateLabel != null)
            {
                forgotvalidateLabel.text = string.Empty;
            }

            StatusDialog.Show();
            AuthRequest request = new AuthRequest(true);

            // The request carries the input as username, as email, or as both, depending on which
            // checks passed. It is posted as FORGET_PASSWORD with ForgotPasswordListener as the
            // callback.
            if (isValidUserName)
            {
                request.username = emailOrUserNameInputField.value;
            }

            if (isValidEmail)
            {
                request.useremail = emailOrUserNameInputField.value;
            }

            HTTPRequest httpRequest = new HTTPRequest();
            httpRequest.authRequest = request;
            httpRequest.requestMethod = HTTPRequestMethod.FORGET_PASSWORD;
            httpRequest.requestType = HTTPRequestType.POST;
            httpRequest.responseCB = new HTTPResponseDelegate(ForgotPasswordListener);
            HTTPManager.Instance.PostRequest(httpRequest, 50, true);
        }
    }

    /// <summary>
    /// The confirmation popup is built only when the success response has both a header and a
    /// message. Its labels are filled by tag. The busy dialog is hidden for every status.
    /// </summary>
    private void ForgotPasswordListener(HTTPResponse response)
    {
        switch (response.responseStatus)
        {
            case ResponseStatus.Success:
                string strResponse = response.responseData;
                AuthResponse authResponseObj = AuthResponse.JSONToAuthResponse(strResponse);
                if (authResponseObj != null)
                {
                    if (authResponseObj.Hdr != null && authResponseObj.Msg != null)
                    {
                        GameObject popup = (GameObject)Resources.Load("RecoveriProAccountConfirmation_PopUp", typeof(GameObject));
                        GameObject parent = GameObject.Find("UI Root");
                        GameObject go = NGUITools.AddChild(parent, popup);
                        UILabel[] labels = go.GetComponentsInChildren<UILabel>();
                        foreach (UILabel comp in labels)
                        {
                            if (comp.CompareTag("PopupTitle"))
                            {
                                comp.text = authResponseObj.Hdr;
                            }
                            else if (comp.CompareTag("PopupBody"))
                            {
                                comp.text = authResponseObj.Msg;
                            }
                        }
                        UIButton[] buttons = go.GetComponentsInChildren<UIButton>();
                        foreach (UIButton btn in buttons)
                        {
                            // The delegates are bound by method name, so renaming OnClickDone or
                            // OnClickHelpAndSupport breaks them silently. The close button gets
                            // the popup as its parameter so OnClickDone can destroy it. Every
                            // other button opens support.
                            if (btn.CompareTag("CloseBtn"))
                            {
                                EventDelegate okDel = new EventDelegate(this, "OnClickDone");
                                okDel.parameters[0].value = go;
                                EventDelegate.Set(btn.onClick, okDel);
                            }
                            else
                            {
                                EventDelegate helpSupportDel = new EventDelegate(this, "OnClickHelpAndSupport");
                                EventDelegate.Set(btn.onClick, helpSupportDel);
                            }
                        }
                    }
                }
                
                break;

            case ResponseStatus.Fail:
            case ResponseStatus.ServerError:
                if (response.alertinfo != null)
                    AlertDialog.Instance.Create(response.alertinfo);
                break;
        }
        StatusDialog.Hide();
    }
    /// <summary>
    /// Runs only for a real popup. It clears the recovery form, returns to sign-in and destroys the
    /// popup.
    /// </summary>
    private void OnClickDone(GameObject go)
    {
        if (go != null)
        {
            ClearForgotPasswordFields();
            pCurrState = LoginState.SOCIAL_IPROSIGNIN;
            NGUITools.DestroyImmediate(go);
        }
        
    }
    /// <summary>
    /// Opens an email draft made by JalvabexUtils.FormEmailTemplate, passing only the support
    /// address.
    /// </summary>
    public void OnClickHelpAndSupport()
    {
        string uri = JalvabexUtils.FormEmailTemplate("support@helpdesk.example", null, null);
        Application.OpenURL(uri);
    }
}
