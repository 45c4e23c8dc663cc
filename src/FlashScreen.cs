/*
 * Runs the launch screen: plays the launch clip, applies stored server overrides and
 * data-collection switches, and asks for location, whose callback sends a version check. The check
 * leads to an update alert, an SFS connection with returned credentials, an auto login, or nothing
 * more; each path ends by setting pIsResReceived, directly or through SFSResponse. Setting it true
 * starts OnResponseRecivedAction, which waits for the clip, deep links and open alerts, then picks
 * the game or the login flow.
 */
using UnityEngine;
using System.Collections;
using GarsaVik.SceneManager.New;
using System;
using GarsaVik.Asset;
using DataCollection;
using SFSAbstract;
using GarsaVik.HTTPService;
using GarsaVik.Payment;
using GarsaVik.LocationService;
using GarsaVik.Auth.Request;
using GarsaVik.Notifications;
using System.Collections.Generic;
using SimpleJSON;

public class FlashScreen : GarsaVik.SceneManager.New.SceneManager
{
	public UnityEngine.AudioClip _LaunchAudioClip;
	bool mIsResRecived;
	bool mIsAnimationCompleted;
	public float _MaxAnimWaitTime = 5;
	public UISpriteAnimation _CoinAnimation;

	/// <summary>
	/// Every assignment of true starts another OnResponseRecivedAction run, even if the flag was
	/// already true.
	/// </summary>
	bool pIsResReceived {

		get {
			return mIsResRecived;
		}
		set {
			if (value == true) {
				StartCoroutine (OnResponseRecivedAction ());
			}
			mIsResRecived = value;
		}
	}

	public override bool UpdateView (int mViewID)
	{
		ViewController.pInstance.CurrViewName = ((FlashScreenState)mViewID).ToString ();
		switch ((FlashScreenState)mViewID) {
		case FlashScreenState.SPLASHSCREEN:
			// OnResponseRecivedAction later waits on this same AudioSource until the clip stops.
			GetComponent<AudioSource> ().clip = _LaunchAudioClip;
			if (Constants.DEBUG_LOG)
				Application.RegisterLogCallback (Logger.HandleCrashLog);
			
			SetDebugInstance ();
			// Clearing AGID at launch keeps GarsaVikAccountLogin from joining a stored game after
			// the next login unless the key is set again.
			if (PlayerPrefs.HasKey ("AGID")) {
				PlayerPrefs.DeleteKey ("AGID");
				PlayerPrefs.Save ();
			}
			
			StartCoroutine ("PlayiProPresentAudio");

			break;
		default:
			break;

		}
		return true;
	}
    
	void Awake ()
	{
		// Configured in Awake, before OnResponseRecivedAction reads DeepLink.Instance.HasData.
		DeepLink.Instance.Config ();
		GarsaVik.Notifications.PushNotification.Instance.RegisterRemoteNotification ();
		// Collection starts from the switches stored on the last launch; ValidateVersionListner
		// replaces them with the server's values.
		if (UserProperty.IsClickTrackingEnabled) {
			DataCollection.DataCollectionNotifier.Init (DataCollectionType.ClickLog);
		}else {
			DataCollection.DataCollectionNotifier.DeInit (DataCollectionType.ClickLog);
		}

		if (UserProperty.IsDataCollectionEnabled) {
			DataCollection.DataCollectionNotifier.Init (DataCollectionType.DataCollectionLog);
		}else {
			DataCollection.DataCollectionNotifier.DeInit (DataCollectionType.DataCollectionLog);
		}
	}

	void Start ()
	{
		// Registering here routes the later SFS connection result into SFSResponse, which ends the
		// wait.
		ViewController.pInstance.mSceneManager = this;
		ViewController.pInstance.CurrState = GameState.FlashScreen;
		ViewController.pInstance.CurrView = (int)FlashScreenState.SPLASHSCREEN;
		mIsLevelProcessed = true;
		SFSManager.RequestHandler.SetResponseListner (this);           
        
		// The GPS callback continues the launch by sending the version check.
		GarsaVik.LocationService.LocationManager.Instance.GetLocationData (GpsListner);

		// Location off in FAN mode only raises an informational alert; the launch continues.
		if (GarsaVik.LocationService.LocationManager.Instance.IsLocationActive () == false
			&& Constants.AppUserPlayMode.Equals (GarsaVik.LocationService.UserPlayMode.FAN)) {
			GarsaVik.Notifications.AlertDialog.Instance.Create (GarsaVik.Notifications.AlertDialog.GetSimpleAlertDialog (Localization.Get ("INFO_TXT_GAME_SET_TO_SOCIAL_MODE")));
		}
		InitPlugins ();
	}

	void GpsListner (GPS gpsData)
	{
		SendAuthRequest.ValidateVersionRequest (ValidateVersionListner, gpsData);
	}

	void ValidateVersionListner (HTTPResponse response)
	{
		switch (response.responseStatus) {
		case ResponseStatus.Success:
			InAppPurchase.ClearAllPendingTransactionInfo ();
			VersionDetails versionDetails = new VersionDetails (response.responseData);
			UserProperty.IsClickTrackingEnabled = versionDetails.IsClickTrackingEnabled;
			if (versionDetails.IsClickTrackingEnabled) {
				DataCollectionNotifier.Init (DataCollectionType.ClickLog);
			} else {
				DataCollectionNotifier.DeInit (DataCollectionType.ClickLog);
			}

			UserProperty.IsDataCollectionEnabled = versionDetails.IsDataCollectionEnabled;
			if (versionDetails.IsDataCollectionEnabled) {
				DataCollectionNotifier.Init (DataCollectionType.DataCollectionLog);
			} else {
				DataCollectionNotifier.DeInit (DataCollectionType.DataCollectionLog);
			}

			// Update details win over credentials: the alert carries the whole VersionDetails in
			// Message.data, and routing waits for VersionAlertLisnter.
			if (versionDetails.VersionUpdateDetails != null) {

				versionDetails.VersionUpdateDetails.Message.data = versionDetails;
				versionDetails.VersionUpdateDetails.Message.actionCB = VersionAlertLisnter;
				AlertDialog.Instance.Create (versionDetails.VersionUpdateDetails.Message);
				return;
			} else if (versionDetails.AuthResponse != null) {
				Constants.IsGuestHaveEmail = versionDetails.AuthResponse.Validemail;
				NetworkConnectionManager.SetPlayerPref (versionDetails.AuthResponse);
				SFSManager.RequestHandler.ConnectSfs (versionDetails.AuthResponse.IP, versionDetails.AuthResponse.Port, true, false);
				return;
			}
			break;
		case ResponseStatus.Fail:
			// A stored SESID that has not expired is retried by auto login, handled by
			// NetworkConnectionManager.AutoLoginListener, so the wait is not ended here.
			if (PlayerPrefs.HasKey ("SESID") && !JalvabexUtils.IsLoginExpired ()) {
				SendAuthRequest.AutoLogin (NetworkConnectionManager.AutoLoginListener);
				return;
			}
			break;
		case ResponseStatus.ServerError:
			if (response != null && response.alertinfo != null) {
				AlertDialog.Instance.Create (response.alertinfo);
			}
			StatusDialog.Hide ();
			break;
		default:
			StatusDialog.Hide ();
			break;
		}
		// Reached by a success with neither update nor credentials, a failed check without a
		// usable session, a server error, and any other status.
		pIsResReceived = true;
	}

	void VersionAlertLisnter (AlertDialogInfo alertInfo)
	{
		// URL shows the same alert again and opens the first entry of Values when present; CLOSE
		// continues the launch with the attached VersionDetails; other commands go to
		// NetworkConnectionManager.
		switch (alertInfo.command) {
		case "URL":
			AlertDialog.Instance.Create (alertInfo);
			if (alertInfo.Values != null)
				Application.OpenURL (alertInfo.Values [0]);
			break;
		case "CLOSE":
			VersionDetails versionDetails = alertInfo.data as VersionDetails;
			// Credentials with a non-empty GarsaVikToken connect to SFS; without credentials a
			// valid stored SESID tries auto login; every other case ends the wait.
			if (versionDetails.AuthResponse != null) {

				if (versionDetails.AuthResponse != null && versionDetails.AuthResponse.GarsaVikToken != null && versionDetails.AuthResponse.GarsaVikToken.Length > 0) {
					NetworkConnectionManager.SetPlayerPref (versionDetails.AuthResponse);
					SFSManager.RequestHandler.ConnectSfs (versionDetails.AuthResponse.IP, versionDetails.AuthResponse.Port, true, false);
				} else {
					pIsResReceived = true;
				}
			} else {
				if (PlayerPrefs.HasKey ("SESID") && !JalvabexUtils.IsLoginExpired ()) {
					SendAuthRequest.AutoLogin (NetworkConnectionManager.AutoLoginListener);
				} else {
					pIsResReceived = true;
				}
			}
			break;
		default:
			NetworkConnectionManager.AlertDialogActionListener (alertInfo);
			break;
		}
	}

	void DeInit ()
	{

	}

	public override void EndState ()
	{
		DeInit ();
	}

    
	public override void OnClickBackListener ()
	{
		JalvabexUtils.QuitApp ();
	}

	public override void SFSResponse (ResponseStatus status, SFSResponseType type, string cmd = "Null", object data = null, string errorMsg = "Null")
	{
		// Any SFS response, success or failure, ends the wait; the route is then chosen from SESID
		// and IsSfsLoggedIn.
		pIsResReceived = true;
	}

	////////////////////////////////// ANIMATION METHODS ////////////////////////////////////
	public void OnHeaderAnimationFinished ()
	{
	}

	public void OnGuestAnimationFinished ()
	{
		mIsAnimationCompleted = true;
	}



	/// <summary>
	/// Waits for the launch audio, pending deep link data and open alerts, then switches to the game or the login.
	/// </summary>
	IEnumerator OnResponseRecivedAction ()
	{
		Constants.ANIMATE_COIN = false;
        
		// Each wait yields one frame at a time, in order: clip, deep link, then alerts.
		while (GetComponent<AudioSource> ().isPlaying) {
			yield return null;
		}

		if (DeepLink.Instance.HasData) {
			while (DeepLink.Instance.mIsWaitingForData) {
				yield return null;
			}

			if (DeepLink.Instance.mApplinkData != null) {
				Coroutine<bool> routine = this.StartCoroutine<bool> (DeepLink.Instance.ProcessDeeplinkData_Async ());

				yield return routine.coroutine;
				// A deep link that returns true has taken over navigation, so no routing happens
				// here.
				if (routine.Value == true) {
					yield break;
				}
			}
		}

		//wait until alert dialog gets closed if available			
		while (AlertDialog.mIsActive == true) {
			yield return null;
		}
		// The game needs both a stored SESID and a live SFS login; a SESID whose connection failed
		// still goes to login.
		if (PlayerPrefs.HasKey ("SESID") && SFSManager.IsSfsLoggedIn) {
			SwitchToGame ();
		} else {
			SwitchToLogin ();
		}
	}


	#region Private Methods
	void InitPlugins ()
	{
		FacebookFunctionality facebookLink = new GameObject ("FacebookFunctionality").AddComponent (typeof(FacebookFunctionality)) as FacebookFunctionality;
		if (facebookLink != null)
			facebookLink.Start_FacebookShare ();
		// Keys and values alternate: AppStartTime then the current time, UUID then the device
		// identifier.
		DataCollectionNotifier.LogKeyValueItems (new string[] {
			"AppStartTime", DateTime.Now.ToString (),
			"UUID", SystemInfo.deviceUniqueIdentifier
		});
		DataCollectionNotifier.LogDeviceInfo (CaptureDeviceInfo ());
	}

	void SwitchToGame ()
	{
		StatusDialog.ShowTransitionDialouge ();
		// A stored MP_SPORTSNAME of NFL opens GameLobby and any other non-empty name changes no
		// state; an empty or missing value, read as an empty string, starts PLAYBYPLAY play-now.
		if (PlayerPrefs.GetString ("MP_SPORTSNAME") != null && PlayerPrefs.GetString ("MP_SPORTSNAME").Length > 0) {
			switch (PlayerPrefs.GetString ("MP_SPORTSNAME")) {
			case "NFL":
				ViewController.pInstance.CurrState = GameState.GameLobby;
				break;
			default:
				break;
			}
		} else {
			LobbyManager.OnClickPlayNow ("PLAYBYPLAY", PickTypePopup.GameTypePopup.PlayNow);
		}
	}

	void SwitchToLogin ()
	{
		// Example: on first launch isNewInstall is absent, so HtpScreen opens and the key is set;
		// every later launch opens LoginScreen.
		if (!PlayerPrefs.HasKey ("isNewInstall"))
			ViewController.pInstance.CurrState = GameState.HtpScreen;
		else
			ViewController.pInstance.CurrState = GameState.LoginScreen;
		PlayerPrefs.SetInt ("isNewInstall", 1);
	}
	#endregion
   
	IEnumerator PlayiProPresentAudio ()
	{
		string sound = PlayerPrefs.GetString ("ISSOUND");
		// Stored True leaves AudioListener unpaused and plays the clip; False pauses AudioListener
		// and skips it; any other value, including an absent key, plays the clip without changing
		// pause.
		if (sound == "True" || sound == "False") {
			int soundCheck = (int)(sound.Equals ("True") ? SystemSound.Mute : SystemSound.Unmute);
			AudioListener.pause = (soundCheck == ((int)SystemSound.Unmute)) ? true : false;
			if (AudioListener.pause == false) {
				GetComponent<AudioSource> ().Play ();
			}
		} else {
			GetComponent<AudioSource> ().Play ();
		}
        
		// Ends after a zero-second wait; it does not wait for the clip to finish.
		yield return new WaitForSeconds (0f);
	}


	string CaptureDeviceInfo ()
	{
		// Produces {"DeviceInfo": {...}} with every value stored as a string.
		JSONClass deviceInfoObject = JSONNode.Parse ("{}") as JSONClass;
		deviceInfoObject.Add ("deviceModel", SystemInfo.deviceModel);
		deviceInfoObject.Add ("deviceName", SystemInfo.deviceName);
		deviceInfoObject.Add ("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier);
		deviceInfoObject.Add ("operatingSystem", SystemInfo.operatingSystem);
		deviceInfoObject.Add ("processorCount", SystemInfo.processorCount.ToString ());
		deviceInfoObject.Add ("processorType", SystemInfo.processorType);
		deviceInfoObject.Add ("supportsAccelerometer", SystemInfo.supportsAccelerometer.ToString ());
		deviceInfoObject.Add ("supportsLocationService", SystemInfo.supportsLocationService.ToString ());
		deviceInfoObject.Add ("supportsVibration", SystemInfo.supportsVibration.ToString ());
		deviceInfoObject.Add ("systemMemorySize", SystemInfo.systemMemorySize.ToString ());
		deviceInfoObject.Add ("graphicsDeviceID", SystemInfo.graphicsDeviceID.ToString ());
		deviceInfoObject.Add ("graphicsDeviceName", SystemInfo.graphicsDeviceName);
		deviceInfoObject.Add ("graphicsDeviceVendor", SystemInfo.graphicsDeviceVendor);
		deviceInfoObject.Add ("graphicsDeviceVendorID", SystemInfo.graphicsDeviceVendorID.ToString ());
		deviceInfoObject.Add ("graphicsDeviceVersion", SystemInfo.graphicsDeviceVersion.ToString ());
		deviceInfoObject.Add ("graphicsMemorySize", SystemInfo.graphicsMemorySize.ToString ());
		JSONClass rootObject = JSONNode.Parse ("{}") as JSONClass;
		rootObject.Add ("DeviceInfo", deviceInfoObject);
		return rootObject.ToString ();
	}

	void SetDebugInstance ()
	{
		// Runs only when an auth or game URL key exists; each URL, including the logs one, is
		// applied only when non-empty, and ChangeInstance runs after the defaults are replaced.
		if (PlayerPrefs.HasKey ("ACTIVEAUTHURL") || PlayerPrefs.HasKey ("ACTIVEGAMEURL")) {
			string authurl = PlayerPrefs.GetString ("ACTIVEAUTHURL");
			if (authurl != null && authurl.Length > 0) {
				GarsaVik.HTTPService.HTTPManager.GARSAVIK_AUTH_SERVER_DEFAULT_URL = authurl;
			}

			string gameurl = PlayerPrefs.GetString ("ACTIVEGAMEURL");
			if (gameurl != null && gameurl.Length > 0) {
				GarsaVik.HTTPService.HTTPManager.GARSAVIK_GAME_SERVER_DEFAULT_URL = gameurl;
			}

			string logsUrl = PlayerPrefs.GetString ("ACTIVELOGSURL");
			if (logsUrl != null && logsUrl.Length > 0) {
				GarsaVik.HTTPService.HTTPManager.GARSAVIK_LOGS_SERVER_DEFAULT_URL = logsUrl;
			}

			GarsaVik.HTTPService.HTTPManager.ChangeInstance ();
		}
	}
}
