// App-wide network and session controller: stored session, server alert commands, auto login, lobby reconnect and the shared HTTP/SFS error handling.
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;
using SFSAbstract;
using GarsaVik.HTTPService;
using GarsaVik.Notifications;
using GarsaVik.Payment;
using GarsaVik.Auth.Request;
using GarsaVik.GamePlay;

public static class NetworkConnectionManager
{
	static NetworkState mNetworkState = NetworkState.INACTIVE;
	public static NetworkState pNetworkState {
		get { return mNetworkState; }
		set { mNetworkState = value; }
	}

	/// <summary>
	/// Lobby server of the session (IP and Port), from the last login or lobby data reply.
	/// </summary>
	public static AuthResponse mSFSLobbyData;

	// One AUTOLOGIN alert at a time: another request sent while the alert is open may report the
	// session error again.
	static bool mIsAutoLoginAlertShown = false;
	// Lobby reconnects since the last successful SFS login.
	static int mLobbyRetryCount = 0;
	static bool mIsPaused = false;

	#region Session
	/// <summary>
	/// Stores the session of an auth reply, as the sign-in listeners do: token, account type, zone
	/// and lobby server.
	/// </summary>
	public static void SetPlayerPref(AuthResponse authResponse) {
		if (authResponse == null) {
			return;
		}
		if (!string.IsNullOrEmpty(authResponse.GarsaVikToken)) {
			PlayerPrefs.SetString(Constants.SESSION_ID, authResponse.GarsaVikToken);
		}
		if (!string.IsNullOrEmpty(authResponse.AccountType)) {
			PlayerPrefs.SetString(Constants.ACC_TYPE, authResponse.AccountType);
		}
		if (!string.IsNullOrEmpty(authResponse.ZoneName)) {
			PlayerPrefs.SetString(Constants.ZONE, authResponse.ZoneName);
		}
		if (!string.IsNullOrEmpty(authResponse.IP)) {
			PlayerPrefs.SetString(Constants.IP, authResponse.IP);
			PlayerPrefs.SetInt(Constants.PORT, authResponse.Port);
			mSFSLobbyData = authResponse;
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Forgets the session: token, expiry, account type, zone, lobby server and cookies.
	/// </summary>
	public static void ClearSession() {
		PlayerPrefs.DeleteKey(Constants.SESSION_ID);
		PlayerPrefs.DeleteKey(Constants.LoginExpiryTimeStamp);
		PlayerPrefs.DeleteKey(Constants.ACC_TYPE);
		PlayerPrefs.DeleteKey(Constants.ZONE);
		PlayerPrefs.DeleteKey(Constants.IP);
		PlayerPrefs.DeleteKey(Constants.PORT);
		PlayerPrefs.Save();
		mSFSLobbyData = null;
		mIsAutoLoginAlertShown = false;
		mLobbyRetryCount = 0;
		pNetworkState = NetworkState.INACTIVE;
		HTTPManager.Instance.ClearHTTPCookie();
	}

	/// <summary>
	/// Forgets who the user is: the stored sign-in (provider, user id, password, social tokens) and
	/// the name and avatar, so AutoLogin has nothing to sign in with.
	/// </summary>
	public static void ClearUserInfo() {
		string[] keys = { Constants.PROVIDER_SKIN, Constants.USER_ID, Constants.GARSAVIK_ACC_PWD, Constants.FB_TOKEN,
			Constants.GP_TOKEN, Constants.GP_TOKEN_EXPIRY, Constants.GP_REFRESH_TOKEN, Constants.TW_TOKEN, Constants.TW_SECRET,
			Constants.CHAT_CUR_USERNAME, Constants.CHAT_CUR_USERURL };
		foreach (string key in keys) {
			PlayerPrefs.DeleteKey(key);
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Leaves SFS and forgets the user; the session (SESID) stays, as the guest conversion that
	/// follows (LobbyManager.RegisteredUserLisener) sends it.
	/// </summary>
	public static void Logout() {
		SFSManager.RequestHandler.Logout();
		ClearUserInfo();
	}

	static void GoToLogin() {
		StatusDialog.Hide();
		ViewController.pInstance.CurrState = GameState.LoginScreen;
	}
	#endregion

	#region Auto login and lobby
	/// <summary>
	/// Reply to SendAuthRequest.AutoLogin: stores the new session and logs in to SFS. On failure the
	/// user is told and, on OK, sent to the login screen without the stored sign-in.
	/// </summary>
	public static void AutoLoginListener(HTTPResponse response) {
		mIsAutoLoginAlertShown = false;
		AuthResponse authResponse = null;
		if (response != null && response.responseStatus == ResponseStatus.Success) {
			authResponse = AuthResponse.JSONToAuthResponse(response.responseData);
		}
		if (authResponse != null && !string.IsNullOrEmpty(authResponse.GarsaVikToken)) {
			SetPlayerPref(authResponse);
			UserProperty.UDID_EXTERNAL = authResponse.External_Uuid;
			Constants.IsGuestHaveEmail = authResponse.Validemail;
			Constants.isAutoLogin = true;
			SFSManager.RequestHandler.ConnectSfs(authResponse.IP, authResponse.Port, true, true);
			return;
		}
		StatusDialog.Hide();
		AlertDialogInfo info = (response != null && response.alertinfo != null) ? response.alertinfo : AlertDialog.GetSimpleAlertDialog(Localization.Get(Constants.ERROR_LOGIN_FAILED));
		if (info.message == null) {
			info.message = new AlertMessage();
		}
		info.message.actions = new List<AlertDialogAction>() { new AlertDialogAction(AlertButton.OK, AlertButtonCommand.CLEAR_USER_CACHE) };
		info.actionCB = AlertDialogActionListener;
		AlertDialog.Instance.Create(info);
	}

	/// <summary>
	/// Asks the auth server for the lobby server of the session and connects to it.
	/// </summary>
	public static void GetLobbyData() {
		if (!PlayerPrefs.HasKey(Constants.SESSION_ID)) {
			return;
		}
		if (mLobbyRetryCount >= Constants.SFS_RETRY_ATTEMPTS) {
			mLobbyRetryCount = 0;
			ShowSFSConnectionAlert(Localization.Get(Constants.ERROR_UNABLE_CONNECT_SFS));
			return;
		}
		mLobbyRetryCount++;
		pNetworkState = NetworkState.GET_SFS_LOBBY;
		JSONNode json = JSONNode.Parse("{}");
		json.Add("garsaVikToken", PlayerPrefs.GetString(Constants.SESSION_ID));
		HTTPRequest httpReq = new HTTPRequest();
		httpReq.jsonData = json.ToString();
		httpReq.requestMethod = HTTPRequestMethod.GET_SFS_LOBBY_DATA;
		httpReq.requestType = HTTPRequestType.POST;
		httpReq.responseCB = GetLobbyDataListener;
		HTTPManager.Instance.PostRequest(httpReq, 50, true);
	}

	static void GetLobbyDataListener(HTTPResponse response) {
		if (response.responseStatus == ResponseStatus.Success) {
			AuthResponse lobby = AuthResponse.JSONToAuthResponse(response.responseData);
			if (lobby != null && !string.IsNullOrEmpty(lobby.IP) && lobby.Port > 0) {
				SetPlayerPref(lobby);
				// The failed connect that led here did not release the one-request gate; nothing
				// is in flight any more, so the new connect may go.
				SFSManager.IsBusy = false;
				SFSManager.RequestHandler.ConnectSfs(lobby.IP, lobby.Port, true, true);
				return;
			}
		}
		StatusDialog.Hide();
		if (response.alertinfo != null) {
			response.alertinfo.actionCB = AlertDialogActionListener;
			AlertDialog.Instance.Create(response.alertinfo);
		} else {
			ShowSFSConnectionAlert(Localization.Get(Constants.ERROR_UNABLE_CONNECT_SFS));
		}
	}

	static void ShowSFSConnectionAlert(string msg) {
		StatusDialog.Hide();
		List<AlertDialogAction> actions = new List<AlertDialogAction>() {
			new AlertDialogAction(AlertButton.RETRY, AlertButtonCommand.CONNECTSFS),
			new AlertDialogAction(AlertButton.CANCEL, AlertButtonCommand.NONE) };
		AlertDialog.Instance.Create(AlertDialog.GetSimpleAlertWithActions(msg, actions, AlertDialogActionListener));
	}
	#endregion

	#region Alert commands
	/// <summary>
	/// Runs the command of the pressed alert button (AlertButtonCommand).
	/// </summary>
	public static void AlertDialogActionListener(AlertDialogInfo alertInfo) {
		if (alertInfo == null || alertInfo.command == null) {
			return;
		}
		switch (alertInfo.command) {
		case AlertButtonCommand.AUTO_LOGIN:
			// The request that met the session error waits as Pending and is resent with the new
			// token once SendAuthRequest.AutoLogin has renewed the session.
			StatusDialog.Show();
			if (!SendAuthRequest.AutoLogin(AutoLoginListener)) {
				mIsAutoLoginAlertShown = false;
				ClearSession();
				ClearUserInfo();
				GoToLogin();
			}
			break;
		case AlertButtonCommand.LOGIN:
			SFSManager.RequestHandler.Logout();
			ClearSession();
			GoToLogin();
			break;
		case AlertButtonCommand.CLEAR_USER_CACHE:
			SFSManager.RequestHandler.Logout();
			ClearSession();
			ClearUserInfo();
			GoToLogin();
			break;
		case AlertButtonCommand.LOBBY:
			ViewController.pInstance.CurrState = GameState.GameLobby;
			break;
		case AlertButtonCommand.RETRY:
			HTTPRequest request = alertInfo.data as HTTPRequest;
			if (request != null) {
				if (request.requestType == HTTPRequestType.GET) {
					HTTPManager.Instance.GetRequest(request);
				} else {
					HTTPManager.Instance.PostRequest(request);
				}
			}
			break;
		case AlertButtonCommand.CONNECTSFS:
		case AlertButtonCommand.LOGINSFS:
			StatusDialog.Show();
			SFSManager.RequestHandler.ReConnect(true, true);
			break;
		case AlertButtonCommand.BUYCHIPS:
			StatusDialog.Show();
			InAppPurchase.Instance.Init(TransactionType.BUY_CHIP, InAppPurchase.DefaultChipPurchasePaymentProvider);
			break;
		case AlertButtonCommand.ADDFUNDS:
			ViewController.pInstance.CurrState = GameState.ADD_FUNDS;
			break;
		case AlertButtonCommand.URL:
			if (alertInfo.Values != null && alertInfo.Values.Count > 0) {
				Application.OpenURL(alertInfo.Values[0]);
			}
			break;
		case AlertButtonCommand.EXIT:
			Application.Quit();
			break;
		case AlertButtonCommand.SWITCH_MODE_SOC:
			ModeSwitchManager.Instance.StartCoroutine(ModeSwitchManager.Instance.SwitchMode(GarsaVik.LocationService.UserPlayMode.SOC.ToString()));
			break;
		}
	}
	#endregion

	#region Error handling
	/// <summary>
	/// False (with an alert offering Retry) when the device reports no network.
	/// </summary>
	public static bool CheckInternetConnection(HTTPRequest request) {
		if (NetworkType.Get != NetworkType.NO_NETWORK) {
			return true;
		}
		StatusDialog.Hide();
		List<AlertDialogAction> actions = new List<AlertDialogAction>() {
			new AlertDialogAction(AlertButton.RETRY, AlertButtonCommand.RETRY),
			new AlertDialogAction(AlertButton.CANCEL, AlertButtonCommand.NONE) };
		AlertDialogInfo info = AlertDialog.GetSimpleAlertWithActions(Localization.Get(LocaleKeys.ERROR_NETWORK_OFFLINE), actions, AlertDialogActionListener);
		info.data = request;
		AlertDialog.Instance.Create(info);
		return false;
	}

	/// <summary>
	/// True when the status was consumed here: a session error (AUTOLOGIN) or a redirection
	/// (CLOSE, LOGIN) shows the server's alert, whose button runs AlertDialogActionListener; an
	/// invalid SFS address is reported. msg carries the message.
	/// </summary>
	public static bool NetworkErrorHandler(ResponseStatus status, out string msg, string responseData = null) {
		msg = string.Empty;
		switch (status) {
		case ResponseStatus.SessionError:
		case ResponseStatus.RedirectionError:
			AlertDialogInfo info = AlertDialog.GetAlertDialogInfoFromJson(responseData);
			if (info == null) {
				info = AlertDialog.GetSimpleAlertDialog(Localization.Get("ERR_HTTP_SERVER_UNABLE_TO_REACH"));
				info.message.actions[0].command = status == ResponseStatus.SessionError ? AlertButtonCommand.AUTO_LOGIN : AlertButtonCommand.LOGIN;
			}
			msg = info.message != null ? info.message.value : string.Empty;
			StatusDialog.Hide();
			if (status == ResponseStatus.SessionError) {
				if (mIsAutoLoginAlertShown) {
					return true;
				}
				mIsAutoLoginAlertShown = true;
				pNetworkState = NetworkState.RE_AUTHENTICATING;
			}
			info.actionCB = AlertDialogActionListener;
			AlertDialog.Instance.Create(info);
			return true;
		case ResponseStatus.InvalidCredentials:
			msg = Localization.Get(Constants.ERROR_UNABLE_CONNECT_SFS);
			ShowSFSConnectionAlert(msg);
			return true;
		case ResponseStatus.Reconnected:
			msg = Localization.Get(LocaleKeys.WARNING_RECONNECTING_MSG);
			return false;
		}
		return false;
	}

	/// <summary>
	/// SFS login refused: the user is told and, on OK, sent to the login screen.
	/// </summary>
	public static bool NetworkErrorHandler(ResponseStatus status, out string msg, short errorCode) {
		msg = Localization.Get(Constants.ERROR_LOGIN_FAILED);
		if (status != ResponseStatus.LoginFailed) {
			return NetworkErrorHandler(status, out msg, (string)null);
		}
		JalvabexUtils.Log("[NetworkConnectionManager] SFS login failed || errorCode : " + errorCode, (int)GARSAVIKLogLevel.ERRORS);
		StatusDialog.Hide();
		AlertDialogInfo info = AlertDialog.GetSimpleAlertDialog(msg);
		info.message.actions[0].command = AlertButtonCommand.LOGIN;
		info.actionCB = AlertDialogActionListener;
		AlertDialog.Instance.Create(info);
		return true;
	}

	/// <summary>
	/// Shared SFS reply handling. Returns true when the reply was consumed here; status and
	/// errorMsg then tell the screen's listener what happened:
	/// a server alert in a login, login error or extension reply is shown (Fail);
	/// a game join reply outside the game screen stores the play field and opens the game (Success);
	/// a failed connect or a lost connection is reported (Fail); a refused login is left to the
	/// caller, which reports it through NetworkErrorHandler.
	/// </summary>
	public static bool SFSResponseHandler(bool success, SFSResponseType type, out string errorMsg, out ResponseStatus status, string cmd = "Null", string msg = null) {
		errorMsg = "Null";
		status = success ? ResponseStatus.Success : ResponseStatus.Fail;

		if (msg != null && ShowServerAlert(msg, out errorMsg)) {
			status = ResponseStatus.Fail;
			return true;
		}
		if (success) {
			if (type == SFSResponseType.Login) {
				mLobbyRetryCount = 0;
				pNetworkState = NetworkState.READY;
				// An auto login (AUTO_LOGIN's loading dialog) ends here unless a parked request follows.
				if (Constants.isAutoLogin && HTTPManager.Instance.IsQueueEmpty()) {
					StatusDialog.Hide();
				}
			} else if (type == SFSResponseType.ExtensionResponse && ("GameJoin".Equals(cmd) || "FanGameJoin".Equals(cmd)) && !ViewController.pInstance.pIsGameActive) {
				PlayFieldResponse playField = PlayFieldResponse.JSONToPlayField(msg);
				if (playField != null && playField.UserGameId != null) {
					SFSManager.GamePlayData = playField;
					ViewController.pInstance.CurrState = GameState.NFLGamePlay;
					return true;
				}
			}
			return false;
		}
		switch (type) {
		case SFSResponseType.Connect:
		case SFSResponseType.ConnectionFaileure:
			errorMsg = Localization.Get(Constants.ERROR_UNABLE_CONNECT_SFS);
			ShowSFSConnectionAlert(errorMsg);
			return true;
		case SFSResponseType.ConnectionLost:
		case SFSResponseType.Disconnect:
			errorMsg = Localization.Get(Constants.ERROR_SFS_CONNECTION_LOST);
			pNetworkState = NetworkState.FAILED;
			// After a logout the session is gone and the lost connection is expected.
			if (PlayerPrefs.HasKey(Constants.SESSION_ID)) {
				ShowSFSConnectionAlert(errorMsg);
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Shows msg when it is a server alert ({"type":"error"|"message","message":{...}}).
	/// </summary>
	static bool ShowServerAlert(string msg, out string alertText) {
		alertText = "Null";
		JSONNode node = null;
		try {
			node = JSONNode.Parse(msg);
		} catch (Exception) {
			return false;
		}
		if (node == null || node["message"] == null || node["message"]["value"] == null) {
			return false;
		}
		string type = node["type"].Value;
		if (type != AlertMessageType.ERROR && type != AlertMessageType.MESSAGE) {
			return false;
		}
		AlertDialogInfo info = AlertDialog.GetAlertDialogInfoFromJson(msg);
		if (info == null) {
			return false;
		}
		alertText = info.message.value;
		info.actionCB = AlertDialogActionListener;
		StatusDialog.Hide();
		AlertDialog.Instance.Create(info);
		return true;
	}

	/// <summary>
	/// Paused (true) or resumed (false). On resuming a signed-in session whose SFS connection was
	/// lost meanwhile, SFS reconnects.
	/// </summary>
	public static void OnApplicationPause(bool paused) {
		if (paused) {
			mIsPaused = true;
			return;
		}
		if (!mIsPaused) {
			return;
		}
		mIsPaused = false;
		if (PlayerPrefs.HasKey(Constants.SESSION_ID) && !SFSManager.IsSfsConnected && !SFSManager.IsBusy
			&& SFSManager.pInstance != null && !string.IsNullOrEmpty(SFSManager.pInstance.mCurrServerIp)) {
			SFSManager.RequestHandler.ReConnect(true, false);
		}
	}
	#endregion
}
