/*
 * Receives deep links from a native plugin, resolves them into invite or promo-code data and acts
 * on that data once the player can handle it. The plugin calls DeepLinkEventHandler with a JSON
 * payload, which becomes a DeepLinkData. GetDeepLinkData may follow a short-URL redirect, then
 * base64-decodes the "data" query parameter into an AppLinkData stored on the singleton.
 * ProcessDeeplinkData routes on login state, current play mode and request type. It returns PAUSED
 * while a confirmation dialog is open; AlertDialougListner sets the shared state field from the
 * player's choice, and ProcessDeeplinkData_Async polls that field each frame.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using SFSAbstract;
using System.IO;
using System.Text;
using GarsaVik.Notifications;
using GarsaVik.Payment;
using System.Collections.Generic;
using System;
using GarsaVik.LocationService;

/// <summary>
/// Used through the lazily created Instance singleton; several methods read and write
/// Instance.mApplinkData rather than this component's own field.
/// </summary>
public class DeepLink : MonoBehaviour {

    private static DeepLink instance;
    /// <summary>
    /// The integer values match the numeric "response_type" sent by the plugin, which is cast
    /// straight to this enum.
    /// </summary>
    public enum DeepLinkDataType {
        NONE = 0,
        JSON_DATA = 1,
        SHORT_URL = 2
    }

    /// <summary>
    /// Payload from the native plugin; the constructor reads the plugin's JSON and ToJSON writes
    /// the same key layout back.
    /// </summary>
    public class DeepLinkData {
        public string URL;
        public int StatusCode;
        public DeepLinkDataType Type;
        public string ErrorInfo;

        public DeepLinkData () {

        }

        public DeepLinkData (string data) {
            JSONNode actData = JSONNode.Parse (data);
            if (actData ["content"] != null) {
                if (actData ["content"] ["url"] != null) {
                    URL = actData ["content"] ["url"].Value;
                    // A bare query string is prefixed with the app's own scheme and a "data?" path
                    // so that query parsing later finds its parameters, e.g. "data=abc" becomes
                    // "<scheme>://data?data=abc".
                    if (!URL.Contains ("://")) {
                        URL = "com.garsavik.ringit://data?" + URL;
                    }
                }
            }

            if (actData ["status_code"] != null) {
                StatusCode = actData ["status_code"].AsInt;
            }

            if (actData ["response_type"] != null) {
                Type = (DeepLinkDataType)actData ["response_type"].AsInt;
            }

            if (actData ["error"] != null) {
                ErrorInfo = actData ["error"].Value;
            }
        }

        /// <summary>
        /// Omits defaults: status_code only when above zero, response_type only when not NONE, and
        /// "content" only when a URL exists. Numbers are written as strings, which the constructor
        /// reads back through AsInt.
        /// </summary>
        public string ToJSON () {
            JSONNode outPutData = JSONNode.Parse ("{}");
            JSONNode contentData = JSONNode.Parse ("{}");
            if (StatusCode > 0) {
                outPutData.Add ("status_code", StatusCode.ToString ());
            }

            if (!(DeepLinkDataType.NONE).Equals (Type)) {
                outPutData.Add ("response_type", ((int)Type).ToString ());
            }

            if (!string.IsNullOrEmpty (ErrorInfo)) {
                outPutData.Add ("error", ErrorInfo);
            }

            if (!string.IsNullOrEmpty (URL)) {
                contentData.Add ("url", URL);
            }

            if (contentData.Count > 0) {
                outPutData.Add ("content", contentData);
            }
            return outPutData.ToString ();
        }
    }

    public string mApplinkUrl = string.Empty;
    public string mApplinkPwd = string.Empty;

    public enum AppLinkRequestType{
        GAMEJOIN,
        SBINVITE,
        INSTALLAPP,
		PROMOCODE,
        OTHER
    }
    public enum ApplinkType{
        invite
    }
    /// <summary>
    /// Decoded contents of the base64 "data" query parameter, acted on by ProcessDeeplinkData.
    /// </summary>
    public class AppLinkData{
        public ApplinkType LinkType;
        public AppLinkRequestType RequestType;
        public string UserGameId;
        public string GameMode;
        public string Fuuid;
		public string PromoCode;
        public string Password;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeepLink+AppLinkData"/> class.
        /// </summary>
        /// <param name="jsonData"> jsonData contains
        /// { "type": "invite", "stype":"GAMEJOIN/SBINVITE/OTHER", "mode":"<user.modeType>", "userGameId":"userGameId", "fuuid":"fuuid" } 
		/// jsonData can conatins promo code also as 
		/// { "type": "invite", "stype":"promocode", "mode":"<user.modeType>", "userGameId":"userGameId", "fuuid":"fuuid", "promocode":"promocode"}
		/// 
		/// additional password key is added
		/// </param>
		public AppLinkData(string jsonData){
            JSONNode deeplinkData = JSONNode.Parse(jsonData);

            if (deeplinkData != null && deeplinkData.Count > 0)
            {
				JalvabexUtils.Log("deeplink parsed data = " + deeplinkData.ToString());
				// Only "invite" is recognised; any other value leaves LinkType at its default,
				// which is also invite.
				switch(deeplinkData["type"].Value){
                    case "invite":
                    LinkType = ApplinkType.invite;
                    break;
                }

                // Any unrecognised or absent "stype" maps to OTHER, which ProcessDeeplinkData
                // treats as a failure.
                switch (deeplinkData["stype"].Value)
                {
                    case "GAMEJOIN":
                        RequestType = AppLinkRequestType.GAMEJOIN;
                        break;
                    case "SBINVITE":
                        RequestType = AppLinkRequestType.SBINVITE;
                        break;
                    case "INSTALLAPP":
                        RequestType = AppLinkRequestType.INSTALLAPP;
                        break;
					case "PROMOCODE":
						RequestType = AppLinkRequestType.PROMOCODE;
						break;
					default:
						RequestType = AppLinkRequestType.OTHER;
						break;
                }

                    GameMode = deeplinkData["mode"].Value;
			        UserGameId = deeplinkData["userGameId"].Value;
			        Fuuid = deeplinkData["fuuid"].Value;

                // The payload key is "pwd"; Password stays null unless that key is present.
                if (deeplinkData["pwd"] != null) {
                    Password = deeplinkData ["pwd"].Value;
                }

				if (deeplinkData["promocode"] != null) {
					PromoCode = deeplinkData["promocode"].Value;
				} else {
					PromoCode = null;
				}
            }
		}
        /// <summary>
        /// Builds an empty object, so this always returns the text of an empty JSON object whatever
        /// the fields hold.
        /// </summary>
        private string ToString()
        {
            JSONNode deeplinkDict = JSON.Parse("{}");
            return deeplinkDict.ToString();
        }
	}

    public AppLinkData mApplinkData;
    public string password;
    private ProccessState_Async state;
    private bool mDoSwitchMode = false;
    /// <summary>
    /// Loaded from Resources on first access and cached in the static field, so every later access
    /// returns the same prefab.
    /// </summary>
    public static GameObject pFriendsPrefab {
        get {
            if (mFriendsPrefab == null)
            {
                mFriendsPrefab = Resources.Load("Ingame_InviteFriends_PopUp", typeof(GameObject)) as GameObject;
            }
            return mFriendsPrefab;
        }
    }
    public bool mIsWaitingForData = false;
    private static GameObject mFriendsPrefab;

    //Device Pause State Management
    void OnApplicationPause(bool pauseStatus) {
        // Ignores pauseStatus: on every pause or resume the audio listener is synced to the stored
        // sound setting. "true" unpauses audio, "false" pauses it, and any other value leaves it
        // unchanged.
        String stateOfSound = PlayerPrefs.GetString("ISSOUND");
        bool isAudioPaused;
        if (stateOfSound == "true" || stateOfSound == "false")// if it is not set by the user then ISSOUND will be empty
        {
            isAudioPaused = (stateOfSound == "true") ? false : true;
            AudioListener.pause = isAudioPaused;
        }
	}

    public static DeepLink Instance {
		get {
			// The object is kept across scene loads, so a link received on the splash scene is
			// still held when later scenes ask HasData.
			if (instance == null) {
				instance = new GameObject("DeepLink").AddComponent(typeof(DeepLink)) as DeepLink;
				DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}
	}

	/// <summary>
	/// A link still being resolved counts as data, so callers can wait for it instead of carrying
	/// on as if there is none.
	/// </summary>
	public bool HasData{
		get{ 
			if (mIsWaitingForData) {
				return true;
			}
			return mApplinkData != null;
		}
	}

	public void Config(){
		// The plugin is given this object's name and the handler method name, so both must stay in
		// step with DeepLinkEventHandler.
		DeepLinkHandlerPlugin.ConfigDeepLink (Instance.gameObject.name, "DeepLinkEventHandler");
	}

	public void DeepLinkEventHandler(String data){
		// Set before the coroutine starts so HasData is true at once; GetDeepLinkData clears it
		// when it finishes.
		mIsWaitingForData = true;
		JalvabexUtils.Log("DeepLink : "+data);
		StartCoroutine(GetDeepLinkData(new DeepLinkData (data)));
	}

	// Get json data from URL format
	public IEnumerator GetDeepLinkData(DeepLinkData data){
        // JSON_DATA and NONE need no network work and go straight to query parsing below.
        DeepLinkDataType dataType = data.Type;
        switch (dataType)
        {
            case DeepLinkDataType.JSON_DATA:
                {
                    break;
                }
            case DeepLinkDataType.SHORT_URL:
                {
                    // If not data key is available in URL then handle redirection
                    if (!data.URL.Contains("data="))
                    {
                        WWW www = new WWW(data.URL);
                        TimeOut timeInterval = new TimeOut(Constants.DEEPLINK_PROCESS_TIMEOUT);

                        // Polls once per frame until the request finishes or the timeout set from
                        // DEEPLINK_PROCESS_TIMEOUT runs out.
                        while (!www.isDone && !timeInterval.mIsTimeExceeded)
                        {
                            yield return null;
                        }

                        if (www.isDone && !string.IsNullOrEmpty(www.text) && string.IsNullOrEmpty(www.error))
                        {
                            // Update URL with redirected URL
                            data.URL = www.text;
                        }
                        else
                        {
                            mIsWaitingForData = false;
                            JalvabexUtils.Log("[DEEPLINK] Redirection Failed/Timeout || Reason" + www.error);
                            yield return false;
                        }
                    }
                    break;
                }
        }

        // Extract data from the URL
        string queryString = string.Empty;
        // Only the "data" parameter is used; its base64 text decodes to the JSON that AppLinkData
        // expects.
        Dictionary<string, string> dict = JalvabexUtils.ParseQueryString(data.URL);
        if (dict != null && dict.TryGetValue("data", out queryString))
        {
            if (!string.IsNullOrEmpty(queryString)) {
                string jsonStr = JalvabexUtils.Base64Decode(queryString);
                JSONNode parseData = JSONNode.Parse(jsonStr);
                // Stored on the singleton so it survives until CleanData, even when processing is
                // deferred.
                Instance.mApplinkData = new AppLinkData(jsonStr);

                // if scene is not Splashscreen, process data
                if (Application.loadedLevelName != null && !Application.loadedLevelName.Equals("Jalvabex_SplashScreen"))
                {
                    this.StartCoroutine<bool>(ProcessDeeplinkData_Async());
                }
            }
        } else {
            Debug.LogError (data.URL);
			JalvabexUtils.Log ("[DEEPLINK] Redirection Failed");
		}

		// Reached on both success and failure paths, so HasData then depends only on whether link
		// data is stored.
		mIsWaitingForData = false;
	}
	/// <summary>
	/// Drives ProcessDeeplinkData through the shared state field. While PAUSED it yields once per
	/// frame until AlertDialougListner changes the state from the player's dialog choice.
	/// </summary>
	public IEnumerator ProcessDeeplinkData_Async(){
		state = ProcessDeeplinkData();
		while(true){
			switch(state){
			case ProccessState_Async.COMPLETED:
				yield return true;
                break;
			case ProccessState_Async.FAILED:
				yield return false;
                break;
            case ProccessState_Async.PAUSED:
                yield return null;
                break;
			case ProccessState_Async.PROCESSING:
				// Set only by the "CONTINUE" dialog answer; AlertDialougListner resets it on every
				// other answer.
				if(mDoSwitchMode){
                    
                    Coroutine<UserPlayMode> routine = this.StartCoroutine<UserPlayMode>(ModeSwitchManager.Instance.SwitchMode(mApplinkData.GameMode));
                    yield return routine.coroutine;
                    // Compares the switched mode with the link's mode; on a match
                    // ProcessDeeplinkData runs again and now takes the matching-mode branch.
                    if(routine.Value.ToString().Equals(mApplinkData.GameMode)){
                        state = ProcessDeeplinkData ();
                        yield return null;
                    }else{
                        yield return false;
                    }
				}else{
					yield return false;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Needs link data, a stored SESID and a live server login. No link data returns COMPLETED, and
	/// missing login returns FAILED.
	/// </summary>
	public ProccessState_Async ProcessDeeplinkData(){
        if (Instance.mApplinkData != null) {
			if(PlayerPrefs.HasKey("SESID") && SFSManager.IsSfsLoggedIn){
                string proSkin = PlayerPrefs.GetString("PROSKIN");
                // A guest ("GUST" skin) opening a link for FAN mode is asked to log in. LOGIN and
                // CLOSE answers are handled in AlertDialougListner.
                if (("GUST").Equals(PlayerPrefs.GetString("PROSKIN")) && (UserPlayMode.FAN).ToString().Equals(instance.mApplinkData.GameMode)) {
                    AlertDialogAction fantasyshow_confirm = new AlertDialogAction("Continue", "LOGIN");
                    AlertDialogAction fantasyshow_cancle = new AlertDialogAction("Cancel", "CLOSE");
                    AlertDialogInfo fantasyShow_info = AlertDialog.GetSimpleAlertWithActions(Localization.Get("SWITCHMODE_FANTASY_DESC"), new List<AlertDialogAction>() { fantasyshow_confirm, fantasyshow_cancle }, AlertDialougListner);
                    fantasyShow_info.message.title = Localization.Get("SWITCHMODE_TITLE");
                    AlertDialog.Instance.Create(fantasyShow_info);
                    return ProccessState_Async.PAUSED;
                } else if (Instance.mApplinkData.GameMode == PlayerPrefs.GetString("USER_PLAY_MODE") ||
                    Instance.mApplinkData.RequestType == AppLinkRequestType.SBINVITE ||
                    Instance.mApplinkData.RequestType == AppLinkRequestType.PROMOCODE ||
                    Instance.mApplinkData.RequestType == AppLinkRequestType.OTHER) {
					switch (Instance.mApplinkData.RequestType) {
						case AppLinkRequestType.GAMEJOIN:
                        // A GAMEJOIN in a mode other than SOC or FAN breaks out of the switch and
                        // ends with COMPLETED at the bottom of the method. INSTALLAPP falls to
                        // default and fails.
                        if (Instance.mApplinkData.GameMode == UserPlayMode.SOC.ToString()) {
                            ViewController.pInstance.CurrState = GameState.GameSelect;
                            return ProccessState_Async.COMPLETED;
						} else if (Instance.mApplinkData.GameMode == UserPlayMode.FAN.ToString()) {
                            StatusDialog.ShowTransitionDialouge ();
							ViewController.pInstance.CurrState = GameState.FantasyGameSelect;
							return ProccessState_Async.COMPLETED;
						}
						break;
					case AppLinkRequestType.SBINVITE:
						ViewController.pInstance.CurrState = GameState.SideBetsMarket;
						return ProccessState_Async.COMPLETED;
					case AppLinkRequestType.PROMOCODE:
						// The purchase callbacks are assigned before Init so that its results come
						// back to this component's handlers, all of which end by returning to the
						// lobby.
						StatusDialog.Show ();
						InAppPurchase.Instance.paymentInitFailed = PaymentInitFailed;
						InAppPurchase.Instance.paymentPendingTransactionInit = PaymentPendingTransactionInit;
						InAppPurchase.Instance.paymentPendingTransactionCompleted = PaymentPendingTransactionCompleted;
						InAppPurchase.Instance.paymentPendingTransactionFailed = PaymentPendingTransactionFailed;
						InAppPurchase.Instance.paymentCompleted = PaymentCompleted;
						InAppPurchase.Instance.paymentFailed = PaymentFailed;
						InAppPurchase.Instance.paymentCancled = PaymentCancled;

						InAppPurchase.Instance.Init (TransactionType.BUY_CHIP, InAppPurchase.DefaultChipPurchasePaymentProvider, Instance.mApplinkData.PromoCode);
						// Cleared right after Init is called, so a second processing pass cannot
						// restart the purchase.
						Instance.CleanData ();
						return ProccessState_Async.COMPLETED;
					default:
						Instance.CleanData ();
                        return ProccessState_Async.FAILED;
                    }

                } else {

                    //DeepLink to verify game mode by user supported game modes.
                    string gamemodes = PlayerPrefs.GetString("PLAY_MODES");
                    // PLAY_MODES holds a JSON array of mode names. For example, with ["SOC","FAN"]
                    // and a FAN link while in SOC, the player is offered a switch. A link mode
                    // outside the list gets the jurisdiction error.
                    if (gamemodes != null && gamemodes.Length > 0)
                    {
                        JSONNode modes = JSONNode.Parse(gamemodes);
                        JSONArray arrayOfModes = modes.AsArray;
                        List<string> arrayOfStrings = new List<string>();
                        for (int i = 0; i < arrayOfModes.Count; i++){
                            arrayOfStrings.Add(arrayOfModes[i].Value);
                        }

                        if (arrayOfStrings.Contains(Instance.mApplinkData.GameMode)) {
                            var agreeAction = new AlertDialogAction("Continue", "CONTINUE");
                            var cancelAction = new AlertDialogAction("Cancel", "CANCEL");
                            List<AlertDialogAction> actions = new List<AlertDialogAction>();
                            actions.Add(agreeAction);
                            actions.Add(cancelAction);

                            var errInfo = AlertDialog.GetSimpleAlertWithActions(Localization.Get("ERROR_CHANGE_MODE_TO_ACCEPT_INVITE"), actions, AlertDialougListner);
                            AlertDialog.Instance.Create(errInfo);

                            return ProccessState_Async.PAUSED;
                        }
                    }

                    var errorInfo = AlertDialog.GetSimpleAlertDialog (Localization.Get ("ERROR_NOT_IN_LEGAL_JURISDICTION"));
                    AlertDialog.Instance.Create(errorInfo);
                    Instance.CleanData ();
                    return ProccessState_Async.FAILED;
                }

            } else {
				// Not logged in: only GAMEJOIN, SBINVITE and PROMOCODE show the login prompt. The
				// link data is not cleared here.
				if (AppLinkRequestType.GAMEJOIN.Equals (mApplinkData.RequestType) || AppLinkRequestType.SBINVITE.Equals (mApplinkData.RequestType) || AppLinkRequestType.PROMOCODE.Equals (mApplinkData.RequestType)) {
					var errorInfo = AlertDialog.GetSimpleAlertDialog (Localization.Get ("ERROR_LOGIN_TO_ACCEPT_INVITATION"));
					AlertDialog.Instance.Create (errorInfo);
				}
				return ProccessState_Async.FAILED;
			}
		}
		return ProccessState_Async.COMPLETED;
	}

	/// <summary>
	/// Sets the state that ProcessDeeplinkData_Async is polling, which ends the PAUSED wait.
	/// </summary>
	void AlertDialougListner (AlertDialogInfo alertInfo)
	{
        // Reset first so that only an explicit CONTINUE starts a mode switch.
        mDoSwitchMode = false;
        switch (alertInfo.command) {
                case "CONTINUE":
                    {
                        mDoSwitchMode = true;
                        state = ProccessState_Async.PROCESSING;
                        break;
                    }
                case "CLOSE":
                case "CANCEL":
                    {
                        instance.CleanData();
                        state = ProccessState_Async.FAILED;
                        break;
                    }
                case "LOGIN":
                    {
                        // Starts the registered-user flow; the link data is left stored rather
                        // than cleared.
                        LobbyManager.OnClickRegisteredUser();
                        state = ProccessState_Async.COMPLETED;
                        break;
                    }
            default:
                {
                    instance.CleanData();
                    state = ProccessState_Async.FAILED;
                    break;
                }
        } 
    }

	/// <summary>
	/// A supplied dialog is shown, and its action later hides the loader and returns to the lobby
	/// through AlertInfoListener. With no dialog that happens at once.
	/// </summary>
	public void PaymentInitFailed(int statusCode, AlertDialogInfo aInfo) {
		JalvabexUtils.Log ("called");
		if (aInfo != null) {
			aInfo.actionCB = AlertInfoListener;
			AlertDialog.Instance.Create (aInfo);
		} else {
			// Hide the loading popup
			StatusDialog.Hide ();
			ViewController.pInstance.CurrState = GameState.GameLobby;
		}
	}
	public void PaymentPendingTransactionInit(){
		JalvabexUtils.Log ("called");
		ViewController.pInstance.CurrState = GameState.GameLobby;
	}

	public void PaymentPendingTransactionCompleted(){
		JalvabexUtils.Log ("called");
		ViewController.pInstance.CurrState = GameState.GameLobby;
	}

	public void PaymentPendingTransactionFailed (){
		JalvabexUtils.Log ("called");
		ViewController.pInstance.CurrState = GameState.GameLobby;
	}

	/// <summary>
	/// A non-empty result is shown as a message, and closing it returns to the lobby; an empty
	/// result returns to the lobby at once.
	/// </summary>
	public void PaymentCompleted(int statusCode, string result) {
		JalvabexUtils.Log ("called");
		if (result != null && result.Length > 0) {
			AlertDialogInfo errorInfo = AlertDialog.GetSimpleAlertDialog (result);
			errorInfo.actionCB = AlertInfoListener;
			AlertDialog.Instance.Create(errorInfo);
		} else {
			// Hide the loading popup
			StatusDialog.Hide ();
			ViewController.pInstance.CurrState = GameState.GameLobby;
		}
	}

	public void PaymentFailed(int statusCode, AlertDialogInfo aInfo) {
		JalvabexUtils.Log ("called");
		if (aInfo != null) {
			aInfo.actionCB = AlertInfoListener;
			AlertDialog.Instance.Create (aInfo);
		} else {
			// Hide the loading popup
			StatusDialog.Hide ();
			ViewController.pInstance.CurrState = GameState.GameLobby;
		}
	}
	public void PaymentCancled(string result) {
		JalvabexUtils.Log ("called");
		if (result != null && result.Length > 0) {
			AlertDialogInfo errorInfo = AlertDialog.GetSimpleAlertDialog (result);
			errorInfo.actionCB = AlertInfoListener;
			AlertDialog.Instance.Create(errorInfo);
		} else {
			// Hide the loading popup
			StatusDialog.Hide ();
			ViewController.pInstance.CurrState = GameState.GameLobby;
		}
	}

    void AlertInfoListener (AlertDialogInfo alertInfo)
    {
        StatusDialog.Hide();
        ViewController.pInstance.CurrState = GameState.GameLobby;
    }

    /// <summary>
    /// Hides the loader and moves to the login screen only when the splash scene is loaded; on
    /// other scenes the view state is unchanged.
    /// </summary>
    void AlertInfoListenerDeepLinking(AlertDialogInfo alertInfo){
		StatusDialog.Hide ();
        if (Application.loadedLevelName.Equals("Jalvabex_SplashScreen")){
            ViewController.pInstance.CurrState = GameState.LoginScreen;
        }
    }

    public void CleanData(){
        JalvabexUtils.Log ("cleaned");
        // Clears the singleton's copy, so HasData turns false unless another link is still being
        // resolved.
        Instance.mApplinkData = null;
	}
}
