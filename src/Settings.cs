/*
 * Runs the settings scene. It registers itself as ViewController's scene manager and stores the
 * current screen as ViewController's integer view ID, read back through pCurrState as a
 * SettingView. UpdateView maps an ID to a screen method, and the screen methods switch panels by
 * hiding them all and then showing one. When it opens normally, the scene fetches menu links,
 * which fill DoYouLikePikit's static URLs and the notification toggles. Each profile toggle sends
 * a "Y"/"N" update and flips the toggle back on any reply other than Success, so the UI matches
 * the server. Logout asks for confirmation, then clears the session and returns to the login
 * state.
 */
using System.Collections;
using GarsaVik.HTTPService;
using GarsaVik.Notifications;
using GarsaVik.SceneManager.New;
using GarsaVik.SettingsMenuLinks;
using GarsaVik.UserProfileInfo;
using UnityEngine;

public class Settings : GarsaVik.SceneManager.New.SceneManager
{
    #region EmailNotification

    /// <summary>
    /// Button plus the object shown while email notifications are on, grouped for the inspector.
    /// </summary>
    [System.Serializable]
    public struct EmailNotificationUI
    {
        public UIButton emailNotificationBtnUI;

        public GameObject emailNoticationOnGo;
    }

    #endregion

    #region PlaymodeUI

    /// <summary>
    /// One play-mode button and its chevron sprite. StartState greys out the first entry.
    /// </summary>
    [System.Serializable]
    public struct PlaymodeUI
    {
        public UIButton playModeUI;

        public UISprite chevronUI;
    }

    #endregion

    #region PushNotificationUI

    /// <summary>
    /// Button plus the object shown while push notifications are on, grouped for the inspector.
    /// </summary>
    [System.Serializable]
    public struct PushNotificationUI
    {
        public UIButton pushNotificationBtnUI;

        public GameObject pushNotificationOnGo;
    }

    #endregion

    #region Variables

    public GameObject _settingsParentGO;
    public GameObject _helpandSupport;

    public UILabel _title;

    public UIToggle soundsprite;

    public UILabel buildVersion;
    public UIToggle plyrNameToggle;

    /// <summary>
    /// StartState reads element 0, so the array needs at least one entry.
    /// </summary>
    public PlaymodeUI[] _playmodeUI;
    public PushNotificationUI _pushNotificationUI;

    public EmailNotificationUI _emailNotificationUI;

    public UIToggle _pushnotificationToggle;
    public UIToggle _emailNotificationToggle;
    public UIToggle _soundToggle;
    public UIToggle _playerNameToggle;

    public UILabel titleText;

    public GameObject SettingsParentGO;
    public GameObject LanguagesettingsParentGO;
    public GameObject PlaymodeParentGO;
    public GameObject FeedParentGO;
    public GameObject AboutParentGO;
    public GameObject PasswordParentGO;

    public UIPlaySound _HTPSound;

    /// <summary>
    /// Enabled when the feedback panel opens. DeactiveParentGO does not disable it again.
    /// </summary>
    public DoYouLikePikit dpl;
    /// <summary>
    /// Enabled only while the password panel is shown; DeactiveParentGO disables it each time
    /// panels switch.
    /// </summary>
    public PasswordManagement pwm;

    #endregion
    #region Android Media Player

    [Header("Android Media Player")]

    public GameObject _UIrootparent;

    public GameObject _MovieTextureAndroid;

    #endregion
    #region Methods

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {

        // Registers this scene before any view state is written, so later pCurrState writes reach
        // this manager.
        ViewController.pInstance.mSceneManager = this;

        // The "fromHelpSupport" key opens the scene straight on Help and Support. Deleting the key
        // makes it apply only once. This branch sets no panels or title here and does not fetch
        // the menu links.
        if (PlayerPrefs.HasKey("fromHelpSupport"))
        {
            pCurrState = SettingView.HELPANDSUPPORT;

            PlayerPrefs.DeleteKey("fromHelpSupport");
        }
        else
        {
            // On a normal open, the main settings panel and title are shown, and the links request
            // starts, which also drives the notification toggles.
            pCurrState = SettingView.SETTINGS;

            _settingsParentGO.SetActive(true);

            _helpandSupport.SetActive(false);

            _title.text = Localization.Get("SETTINGS_TITLE");

            GetSettingsMenuLinks();
        }
    }
    /*
		 * Shows the About screen when coming back from the Credits screen.
		 * In all other cases the Settings screen will be shown.
		 */
    public override void OnStateUpdated(GameState currentState, GameState previousState)
    {
        // Only a return from the Credits state changes the view. Every other transition keeps the
        // stored view.
        if (previousState == GameState.CREDITS)
        {
            pCurrState = SettingView.ABOUT;
        }

    }

    /// <summary>
    /// Records the view name, then runs the matching screen method. Views handled inside this scene
    /// return true. Privacy policy and terms of service return false because they leave for the
    /// Credits state after a delay. SETTINGS returns true without doing anything, and an unknown ID
    /// returns false.
    /// </summary>
    public override bool UpdateView(int mViewID)
    {
        // The name stored is the enum member's name, for example "ABOUT" for SettingView.ABOUT.
        ViewController.pInstance.CurrViewName = ((SettingView)mViewID).ToString();
        switch ((SettingView)mViewID)
        {
            case SettingView.SETTINGS:
            {

                return true;
            }
            case SettingView.LANGUAGE:
            {

                ShowLanguageSelection();

                return true;
            }
            case SettingView.PLAYMODE:
            {

                ShowPlayMode();

                return true;
            }
            case SettingView.PASSWORDMANAGEMENT:
            {
                OnClickPasswordManagement();

                return true;
            }
            case SettingView.HOWTOPLAY:
            {

                ShowQuickGuide();

                return true;
            }
            case SettingView.ABOUT:
            {

                SettingsAbout();

                return true;
            }
            case SettingView.HELPANDSUPPORT:
            {

                SetHelpAndSupport();

                return true;
            }
            case SettingView.FEEDBACK:
            {

                SettingsFeedback();

                return true;
            }
            case SettingView.LOGOUT:
            {

                Logout();

                return true;
            }
            case SettingView.PRIVACYPOLICY:
            {
                // The click sound starts first, and the coroutine waits 0.2 seconds before
                // changing state to the privacy policy.
                _HTPSound.Play();

                StartCoroutine("PlaySoundTOS");

                return false;
            }
            case SettingView.TERMSOFSERVICE:
            {
                // Same pattern as above: the sound plays, then after 0.2 seconds the terms of
                // service are shown.
                _HTPSound.Play();

                StartCoroutine("PlaySoundPOP");

                return false;
            }

        }
        return false;
    }

    IEnumerator PlaySoundTOS()
    {
        yield return new WaitForSeconds(0.2f);

        ShowPrivacyPolicy();
    }

    IEnumerator PlaySoundPOP()
    {
        yield return new WaitForSeconds(0.2f);

        ShowTermsOfServices();
    }

    /// <summary>
    /// Getter: returns NONE when ViewController's integer has no matching SettingView member, so
    /// callers never cast an undefined value. Setter: writes the enum's integer value back.
    /// </summary>
    private SettingView pCurrState
    {
        get
        {
            if (System.Enum.IsDefined(typeof (SettingView), ViewController.pInstance.CurrView))
            {
                return (SettingView)ViewController.pInstance.CurrView;
            }
            return SettingView.NONE;

        }
        set
        {
            ViewController.pInstance.CurrView = (int)value;
        }

    }

    /// <summary>
    /// Copies the trigger's view into pCurrState for the ten listed views. SETTINGS, NONE and any
    /// other value leave the state unchanged.
    /// </summary>
    public void OnclickButton(SettingsTrigger val)
    {
        switch (val._ThisData)
        {

            case SettingView.LANGUAGE:
            {
                pCurrState = SettingView.LANGUAGE;
                break;
            }
            case SettingView.PLAYMODE:
            {
                pCurrState = SettingView.PLAYMODE;
                break;
            }
            case SettingView.PASSWORDMANAGEMENT:
            {
                pCurrState = SettingView.PASSWORDMANAGEMENT;
                break;
            }
            case SettingView.HOWTOPLAY:
            {
                pCurrState = SettingView.HOWTOPLAY;
                break;
            }
            case SettingView.ABOUT:
            {
                pCurrState = SettingView.ABOUT;
                break;
            }
            case SettingView.HELPANDSUPPORT:
            {
                pCurrState = SettingView.HELPANDSUPPORT;
                break;
            }
            case SettingView.FEEDBACK:
            {
                pCurrState = SettingView.FEEDBACK;
                break;
            }
            case SettingView.LOGOUT:
            {
                pCurrState = SettingView.LOGOUT;
                break;
            }
            case SettingView.PRIVACYPOLICY:
            {
                pCurrState = SettingView.PRIVACYPOLICY;
                break;
            }
            case SettingView.TERMSOFSERVICE:
            {
                pCurrState = SettingView.TERMSOFSERVICE;
                break;
            }
        }
    }

    public override void StartState()
    {
        // The first play-mode button is disabled and its chevron tinted grey at about half alpha
        // (88, 88, 88, 125) to show it cannot be used.
        _playmodeUI[0].playModeUI.isEnabled = false;

        _playmodeUI[0].chevronUI.color = new Color32(88, 88, 88, 125);
					
		if (buildVersion != null) {
			buildVersion.text = "1.0.5";
		}

        // The toggles are loaded from the stored user properties, and the audio listener is paused
        // when sound is off, so the scene starts consistent with the profile.
        plyrNameToggle.value = UserProperty.IsPlayerNameEnable;
        soundsprite.value = UserProperty.IsSoundEnable;

        AudioListener.pause = !soundsprite.value;
    }

    /// <summary>
    /// Sets the help and support.
    /// </summary>
    private void SetHelpAndSupport()
    {

        // Hides the settings panel, marks the level as processed, and shows the help panel under
        // its own title.
        _settingsParentGO.SetActive(false);
        mIsLevelProcessed = true;
        _title.text = Localization.Get("MENU_ITEM_HELP_AND_SUPPORT");
        _helpandSupport.SetActive(true);
    }


    /// <summary>
    /// Gets the settings menu links.
    /// </summary>
    public void GetSettingsMenuLinks()
    {
        // The status dialog opened here is closed at the end of SettingsMenuLinksListener.
        StatusDialog.Show();

        SettingsMenuLinksRequest req = new SettingsMenuLinksRequest();
        req.garsaVikToken = PlayerPrefs.GetString("SESID");
        HTTPResponseDelegate callbackDelegate = SettingsMenuLinksListener;
        if(!Constants.isTestLocal){
            SendSettingsMenuLinksRequest.GetSettingsMenuLinks(req,callbackDelegate);
        }
    }

    /// <summary>
    /// Settingses the menu links listener.
    /// </summary>
    /// <param name="response">Response.</param>
    private void SettingsMenuLinksListener(HTTPResponse response)
    {
        // Set first so the scene counts as loaded whatever the reply's status.
        mIsLevelProcessed = true;
        switch (response.responseStatus)
        {
            case ResponseStatus.Success:
            {
                if (response.responseData != null)
                {
                    // Each link overwrites DoYouLikePikit's static value only when it is not null,
                    // so existing values survive a missing field.
                    SettingsMenuLinksResponse smr = SettingsMenuLinksResponse.JSONToSettingsMenuLinks(response.responseData);
                    if (smr.RecommendJalvabex != null)
                        DoYouLikePikit.reJalvabexUrl = smr.RecommendJalvabex;
                    if (smr.LikeOnFb != null)
                        DoYouLikePikit.fbLikeID = smr.LikeOnFb;
                    if (smr.WriteReview != null)
                        DoYouLikePikit.writeReview = smr.WriteReview;

                    // Both toggles take the server flags, which are false when the reply lacked
                    // "en" or "pn".
                    _emailNotificationToggle.value = smr.EmailNotification;
                    _pushnotificationToggle.value = smr.PushNotification;
                }
                break;
            }
            case ResponseStatus.Fail:
            {
                if (response.alertinfo != null)
                    AlertDialog.Instance.Create(response.alertinfo);
             
                break;
            }
            case ResponseStatus.ServerError:
            {
                if (response.alertinfo != null)
                    AlertDialog.Instance.Create(response.alertinfo);
                break;
            }
            default:
                // Logs the response data for an unexpected status; a null value logs as empty.
                JalvabexUtils.Log("default : " + response.responseData, 300);
                break;

        }
        StatusDialog.Hide();
    }

    /// <summary>
    /// From Help and Support or the top-level settings, back goes to the game lobby. From any
    /// sub-panel, it returns to the settings panel and title. The outcome is the same whether or
    /// not MP_SPORTSNAME holds a non-empty value.
    /// </summary>
    public override void OnClickBackListener()
    {
        if (PlayerPrefs.HasKey("MP_SPORTSNAME") && PlayerPrefs.GetString("MP_SPORTSNAME").Length > 0)
        {
            if (pCurrState.Equals(SettingView.HELPANDSUPPORT))
            {

                ViewController.pInstance.CurrState = GameState.GameLobby;
            }
            else if (pCurrState.Equals(SettingView.SETTINGS))
            {
                ViewController.pInstance.CurrState = GameState.GameLobby;
            }
            else
            {

                // Every panel is hidden before the settings panel is shown again, so only one
                // panel is ever visible.
                DeactiveParentGO();

                SettingsParentGO.SetActive(true);
                titleText.text = Localization.Get("SETTINGS_TITLE");
                pCurrState = SettingView.SETTINGS;
            }
        }
        else
        {
            if (pCurrState.Equals(SettingView.HELPANDSUPPORT))
            {

                ViewController.pInstance.CurrState = GameState.GameLobby;
            }

            else if (pCurrState.Equals(SettingView.SETTINGS))
            {

                ViewController.pInstance.CurrState = GameState.GameLobby;
            }
            else
            {

                DeactiveParentGO();

                SettingsParentGO.SetActive(true);
                titleText.text = Localization.Get("SETTINGS_TITLE");
                pCurrState = SettingView.SETTINGS;
            }
        }
    }

    /// <summary>
    /// Sends "Y" when the toggle is on and "N" when it is off. The local sound setting changes only
    /// in SoundListener after Success.
    /// </summary>
    public void SetSound(UIToggle toggle)
    {
        SetUserProfileRequest req = new SetUserProfileRequest();
        req.garsavikToken = PlayerPrefs.GetString("SESID");
        req.Sound = toggle.value ? "Y" : "N";

        StatusDialog.Show();
        HTTPResponseDelegate callbackDelegate = SoundListener;
        if(!Constants.isTestLocal){
            SendUserProfileRequest.SetUserProfile(req, callbackDelegate);
        }
    }

    /// <summary>
    /// Reads _soundToggle, not the toggle passed to SetSound. On Success it stores the value and
    /// pauses or resumes audio. Any other status flips the toggle back; for example, turning sound
    /// on and getting Fail sets the toggle to off again.
    /// </summary>
    private void SoundListener(HTTPResponse response)
    {
        switch(response.responseStatus)
        {
            case ResponseStatus.Success:
            {
                UserProperty.IsSoundEnable = _soundToggle.value;
                AudioListener.pause = !_soundToggle.value;
                break;
            }
            case ResponseStatus.Fail:
            {
                _soundToggle.value = !_soundToggle.value;
                break;
            }
            case ResponseStatus.ServerError:
            {
                // Only ServerError also shows the alert; Fail and other statuses revert the toggle
                // silently.
                _soundToggle.value = !_soundToggle.value;
                if (response.alertinfo != null)
                    AlertDialog.Instance.Create(response.alertinfo);
                
                break;
            }
            default:
            {
                _soundToggle.value = !_soundToggle.value;
                break;
            }
        }
        StatusDialog.Hide();
    }

    /// <summary>
    /// Same flow as SetSound for the player-name profile field, with the reply handled by
    /// PlayerNameListener.
    /// </summary>
    public void SetPlayerName(UIToggle toggle)
    {
        SetUserProfileRequest req = new SetUserProfileRequest();
        req.garsavikToken = PlayerPrefs.GetString("SESID");
        req.PlayerName = toggle.value ? "Y" : "N";
        
        StatusDialog.Show();
        HTTPResponseDelegate callbackDelegate = PlayerNameListener;
        if(!Constants.isTestLocal){
            SendUserProfileRequest.SetUserProfile(req, callbackDelegate);
        } 
   }

    /// <summary>
    /// On Success the player-name setting is stored in UserProperty. Any other status flips
    /// _playerNameToggle back to its value before the click.
    /// </summary>
    private void PlayerNameListener(HTTPResponse response)
    {
        switch(response.responseStatus)
        {
            case ResponseStatus.Success:
            {
                UserProperty.IsPlayerNameEnable = _playerNameToggle.value;
                break;
            }
            case ResponseStatus.Fail:
            {
                _playerNameToggle.value = !_playerNameToggle.value;
                break;
            }
            case ResponseStatus.ServerError:
            {
                _playerNameToggle.value = !_playerNameToggle.value;
                if (response.alertinfo != null)
                    AlertDialog.Instance.Create(response.alertinfo);
                
                break;
            }
            default:
            {
                _playerNameToggle.value = !_playerNameToggle.value;
                break;
            }
        }
        StatusDialog.Hide();
    }
    /// <summary>
    /// Same flow for the email notification field. No local property is kept, so the toggle itself
    /// holds the state.
    /// </summary>
    public void SetEmailNotification(UIToggle toggle)
    {
        SetUserProfileRequest req = new SetUserProfileRequest();
        req.garsavikToken = PlayerPrefs.GetString("SESID");
        req.EmailNotification = toggle.value ? "Y" : "N";
       
        StatusDialog.Show();
        HTTPResponseDelegate callbackDelegate = EmailNotificationListener;
        if(!Constants.isTestLocal){
            SendUserProfileRequest.SetUserProfile(req, callbackDelegate);
        }
    }

    /// <summary>
    /// Success needs no action because the toggle already shows the new value. Any other status
    /// flips it back.
    /// </summary>
    private void EmailNotificationListener(HTTPResponse response)
    {
        switch(response.responseStatus)
        {
            case ResponseStatus.Success:
            {
                break;
            }
            case ResponseStatus.Fail:
            {
                _emailNotificationToggle.value = !_emailNotificationToggle.value;
                break;
            }
            case ResponseStatus.ServerError:
            {
                _emailNotificationToggle.value = !_emailNotificationToggle.value;
                if (response.alertinfo != null)
                    AlertDialog.Instance.Create(response.alertinfo);
                
                break;
            }
            default:
            {
                _emailNotificationToggle.value = !_emailNotificationToggle.value;
                break;
            }
        }
        StatusDialog.Hide();
    }

    /// <summary>
    /// Same flow for the push notification field, with the reply handled by
    /// PushNotificationListener.
    /// </summary>
    public void SetPushNotification(UIToggle toggle)
    {
        SetUserProfileRequest req = new SetUserProfileRequest();
        req.garsavikToken = PlayerPrefs.GetString("SESID");
        req.PushNotification = toggle.value ? "Y" : "N";

        StatusDialog.Show();
        HTTPResponseDelegate callbackDelegate = PushNotificationListener;
        
        if(!Constants.isTestLocal){
            SendUserProfileRequest.SetUserProfile(req, callbackDelegate);
        }
   }

    /// <summary>
    /// Success leaves the toggle as clicked. Fail, ServerError and any other status flip it back,
    /// and ServerError also shows alert info when present.
    /// </summary>
    private void PushNotificationListener(HTTPResponse response)
    {
        switch(response.responseStatus)
        {
            case ResponseStatus.Success:
            {
                break;
            }
            case ResponseStatus.Fail:
            {
                _pushnotificationToggle.value = !_pushnotificationToggle.value;
                break;
            }
            case ResponseStatus.ServerError:
            {
                _pushnotificationToggle.value = !_pushnotificationToggle.value;
                if (response.alertinfo != null)
                    AlertDialog.Instance.Create(response.alertinfo);
                
                break;
            }
            default:
            {
                _pushnotificationToggle.value = !_pushnotificationToggle.value;
                break;
            }
        }
        StatusDialog.Hide();
    }

    /// <summary>
    /// Deactives the parent GO.
    /// </summary>
    private void DeactiveParentGO()
    {
        // Hides all six panels and disables the password component. Callers then activate exactly
        // one panel.
        SettingsParentGO.SetActive(false);
        LanguagesettingsParentGO.SetActive(false);
        PlaymodeParentGO.SetActive(false);
        FeedParentGO.SetActive(false);
        AboutParentGO.SetActive(false);
        PasswordParentGO.SetActive(false);
        pwm.enabled = false;
    }
    /// <summary>
    /// Logout this instance.
    /// </summary>
    public void Logout()
    {
        // The commands "CONTINUE" and "CANCEL" are what AlertDialogActionListener_AppQuit compares
        // against.
        AlertDialogAction logoutOK = new AlertDialogAction("Continue",
        "CONTINUE",null);
        AlertDialogAction logoutCancel = new AlertDialogAction("Cancel",
        "CANCEL",null);
        AlertDialogInfo logoutAlert = AlertDialog.GetSimpleAlertWithActions(Localization.Get("LOGOUT_THE_APP"),
        new System.Collections.Generic.List<AlertDialogAction>(){logoutOK,logoutCancel},
       AlertDialogActionListener_AppQuit);

        logoutAlert.message.title = "Logout";
        AlertDialog.Instance.Create(logoutAlert);
    }

    /// <summary>
    /// Alert dialog action listener for logout.
    /// </summary>
    /// <param name="alertInfo">Alert info.</param>
    private void AlertDialogActionListener_AppQuit(AlertDialogInfo alertInfo)
    {
        
        // Only "CONTINUE" acts, so cancelling closes the dialog with no effect.
        if (alertInfo.command == "CONTINUE")
        {
            StatusDialog.Show();
            // The SFS side is logged out before the HTTP logout is attempted.
            SFSAbstract.SFSManager.RequestHandler.Logout();

            // When the auth logout is not sent (false), the local session and user info are
            // cleared and the app goes to the login state at once. Otherwise only the session is
            // cleared now, and LogoutListener finishes the rest.
            if (!GarsaVik.Auth.Request.SendAuthRequest.Logout(LogoutListener))
            {
                StatusDialog.Hide();
                NetworkConnectionManager.ClearSession();
                NetworkConnectionManager.ClearUserInfo();
                ViewController.pInstance.CurrState = GameState.LoginScreen;
            }
            else
            {
                NetworkConnectionManager.ClearSession();
            }
        }
    }

    /// <summary>
    /// Logout listener.
    /// </summary>
    /// <param name="response">Response.</param>
    private void LogoutListener(HTTPResponse response)
    {
        // Runs for any reply status. It creates a new GameObject carrying FacebookFunctionality
        // and logs out of Facebook, then clears the HTTP manager, the session and the user info
        // before switching to the login state.
        FacebookFunctionality fb = (FacebookFunctionality)new GameObject("FacebookFunctionality").AddComponent(typeof(FacebookFunctionality)) as FacebookFunctionality;
        if(fb != null)
            fb.FBLogOut();
        
        HTTPManager.Instance.ClearHttp();
        NetworkConnectionManager.ClearSession();
        NetworkConnectionManager.ClearUserInfo();

        ViewController.pInstance.CurrState = GameState.LoginScreen;
    }

	public void SoundSetting()
	{
		// Started by name, so the string must match the coroutine method below.
		this.StartCoroutine("PlaysoundSettingsToggle");
	}

	/// <summary>
	/// Sets the pause from the sound toggle and stores "ISSOUND" based on the pause state before
	/// the change. If audio was playing it stores "false"; if paused it stores "true", waits 0.1
	/// seconds after unpausing, and then plays the sound.
	/// </summary>
	IEnumerator PlaysoundSettingsToggle(){
		if (! AudioListener.pause)
		{
			AudioListener.pause = ! soundsprite.value;
			PlayerPrefs.SetString("ISSOUND", "false");
		}
		else if (AudioListener.pause)
		{
			AudioListener.pause = ! soundsprite.value;
			PlayerPrefs.SetString("ISSOUND", "true");
			yield return new WaitForSeconds(0.1f);
			_HTPSound.Play();
		}
	}

    /// <summary>
    /// Cycles "ISPLAYERNAME": "True" becomes "False", "False" becomes "True", and an empty value
    /// becomes "False". Any other stored string is left unchanged.
    /// </summary>
    public void PlayerNameEnable()
    {
        string value = PlayerPrefs.GetString("ISPLAYERNAME");
        if (value == "True")
            PlayerPrefs.SetString("ISPLAYERNAME", "False");
        else if (value == "False")
            PlayerPrefs.SetString("ISPLAYERNAME", "True");
        else if (value == string.Empty)
            PlayerPrefs.SetString("ISPLAYERNAME", "False");
    }

    /// <summary>
    /// Shows the language selection.
    /// </summary>
    public void ShowLanguageSelection()
    {
        DeactiveParentGO();

        LanguagesettingsParentGO.SetActive(true);
        titleText.text = Localization.Get("SETTINGS_LANGUAGE");
    }

    /// <summary>
    /// Shows the play mode.
    /// </summary>
    public void ShowPlayMode()
    {
        DeactiveParentGO();

        PlaymodeParentGO.SetActive(true);
        titleText.text = Localization.Get("SETTINGS_PLAYMODE");
    }
    public void ShowQuickGuide()
	{
		string _VideoPath = string.Empty;

        // Only the SOC play mode assigns a video path before PlayVideo is called.
        if(Constants.AppUserPlayMode == GarsaVik.LocationService.UserPlayMode.SOC) 
        {
		    _VideoPath = Constants.FILE_MOVIE_HOW_TO_PLAY_SOC;
        }

		JalvabexUtils.PlayVideo(_VideoPath);
    }

    /// <summary>
    /// Shows the credits.
    /// </summary>
    public void ShowCredits()
    {
        // The credits scene reads the Jalvabex_Credits key to decide which page to show.
        PlayerPrefs.SetInt("Jalvabex_Credits", (int)CreditsType.CREDITS);
        ViewController.pInstance.CurrState = GameState.CREDITS;
    }

    public void ShowTermsOfServices()
    {
        // Uses the same credits key as ShowCredits, but selects the terms-of-service page.
        PlayerPrefs.SetInt("Jalvabex_Credits", (int)CreditsType.TERMSOFSERVICE); 
        ViewController.pInstance.CurrState = GameState.CREDITS;
    }

    public void ShowPrivacyPolicy()
    {
        // Uses the same credits key, but selects the privacy-policy page before switching to
        // Credits.
        PlayerPrefs.SetInt("Jalvabex_Credits",(int)CreditsType.PRIVACYPOLICY);
        ViewController.pInstance.CurrState = GameState.CREDITS;
    }

    public void ShowDoYouLikeJalvabex()
    {
        // Loads the prefab from Resources and adds it under "UI Root" at unit scale. If either the
        // root or the prefab is missing, nothing is shown.
        GameObject RootObj = GameObject.Find("UI Root");

        GameObject AlertDialog = (GameObject)Resources.Load("AlertDialog_DoYouLikeJalvabex", typeof(GameObject));
        if (RootObj != null && AlertDialog != null)
        {
            AlertDialog = NGUITools.AddChild(RootObj, AlertDialog);
            AlertDialog.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    /// <summary>
    /// Passwords the management.
    /// </summary>
    public void OnClickPasswordManagement()
    {
        // Panels are hidden first, which disables pwm, and pwm is re-enabled only after the
        // password panel is active.
        DeactiveParentGO();
        titleText.text = Localization.Get("PASSWORD_MANAGEMENT_TITLE");
        PasswordParentGO.SetActive(true);
        pwm.enabled = true;
    }

	/// <summary>
	/// Settingses the about.
	/// </summary>
	public void SettingsAbout()
    {
        DeactiveParentGO();

        AboutParentGO.SetActive(true);
        titleText.text = Localization.Get("SETTINGS_ABOUT");

    }

    /// <summary>
    /// Settingses the feedback.
    /// </summary>
    public void SettingsFeedback()
    {
        // The feedback component is enabled before the panel switch. DeactiveParentGO leaves it
        // enabled.
        dpl.enabled = true;
        DeactiveParentGO();
       
		FeedParentGO.SetActive(true);
        titleText.text = Localization.Get("SETTINGS_FEEDBACK");
    }

    //----Used for enabling and disabling the change password submit button------//
    void OnEnable()
    {
        // Runs each time this component is enabled. The submit button is enabled, with its enabled
        // colour, only when "PROSKIN" equals "GARSAVIK". A missing or empty value, or any other
        // value, disables it.
        string ProSkin = PlayerPrefs.GetString("PROSKIN", string.Empty);

        if (!ProSkin.Equals(string.Empty) && "GARSAVIK".Equals(ProSkin))
        {
            this.pwm.submitBtnGo.isEnabled = true;
            this.pwm.submitSupportSpriteGO.color = this.pwm.btnenableSpritecolor;
        }
        else
        {
            this.pwm.submitBtnGo.isEnabled = false;
            this.pwm.submitSupportSpriteGO.color = this.pwm.btndisableSpritecolor;
        }
    }

		
    #endregion
}
