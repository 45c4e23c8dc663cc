/*
 * Drives the three play-mode tabs. ShowPlayModes enables the buttons named in a saved JSON array
 * of allowed modes, always enables the current mode's button and highlights only its selection
 * sprite. A tab click goes through CommonForPlayMode. If the saved mode already matches, it shows
 * an alert and reselects the sprite without a request. Otherwise it sends a change request whose
 * listener stores the returned token and redraws the tabs. A static instance is set in Start and
 * cleared on destroy, when the location listener is also detached.
 */
using UnityEngine;
using GarsaVik.LocationService;
using GarsaVik.Auth.Request;
using GarsaVik.Notifications;
using GarsaVik.HTTPService;

/// <summary>
/// This class is responsible for the UserMode tabs - REAL,FAN,SOCIAL
/// </summary>
public class PlayMode : MonoBehaviour {
	/// <summary>
	/// Set in Start and nulled in DeInit, so it is null both before Start runs and after the
	/// component is destroyed.
	/// </summary>
	public static PlayMode mInstance;
	/// <summary>
	/// Fetched in Awake and kept so that DeInit can remove the update listener.
	/// </summary>
	private LocationManager locationManager;

	public UIButton realBtn;
	public UIButton fanBtn;
	public UIButton socBtn;
	public UIButton playModeBtn;
	public GameObject realSelectionSprite;
	public GameObject fanSelectionSprite;
	public GameObject socSelectionSprite;
	
	private void Awake(){
		Init();
	}

	/// <summary>
	/// Initializes the playMode buttons
	/// </summary>
	private void Init() {
		locationManager = LocationManager.Instance;
		if(realBtn != null) {
			realBtn.isEnabled = false;
		}
		if(fanBtn != null) {
			fanBtn.isEnabled = false;
		}
		if(socBtn != null) {
			socBtn.isEnabled = false;
		}
		CommonDeactiveSelectionSprite();
	}

	/// <summary>
	/// Initializes the PlayMode instance
	/// </summary>
	void Start () {
		mInstance = this;
		ShowPlayModes();
	}
	
	/// <summary>
	/// Shows the play modes based on login response(allowedModes), 
	/// and also sets the presentMode with appropriate button.
	/// </summary>
	public void ShowPlayModes() {
			// Everything is reset first, so a mode dropped from the saved list ends up disabled.
			if(realBtn != null) {
				realBtn.isEnabled = false;
			}

			if(fanBtn != null) {
				fanBtn.isEnabled = false;
			}

			if(socBtn != null) {
				socBtn.isEnabled = false;
			}

			CommonDeactiveSelectionSprite();
	
		// Expects an array of mode names. For example, ["REAL","SOC"] enables the real and social
		// buttons and leaves fan disabled. Unknown names are ignored, and a missing or empty list
		// leaves only the current mode enabled.
		if(PlayerPrefs.HasKey(Constants.PLAY_MODES)) {
			string modes = PlayerPrefs.GetString(Constants.PLAY_MODES);
			if(modes != null && modes.Length > 0) {
				SimpleJSON.JSONNode modeJSON = SimpleJSON.JSONNode.Parse(modes);
				SimpleJSON.JSONArray allowedModes = modeJSON.AsArray;
				if(allowedModes != null && allowedModes.Count > 0) {
					int count = 0;
					string mode = null;
					for(count = 0; count < allowedModes.Count; count++) {
						mode = allowedModes[count].Value;
						if(mode.Equals(UserPlayMode.REAL.ToString())) {
							if(realBtn != null) {
								realBtn.isEnabled = true;
							}
						} else if(mode.Equals(UserPlayMode.FAN.ToString())) {
							if(fanBtn != null) {
								fanBtn.isEnabled = true;
							}
						} else if(mode.Equals(UserPlayMode.SOC.ToString())) {
							if(socBtn != null) {
								socBtn.isEnabled = true;
							}
						}
					}
				}
			}
		}
		// The current mode's button is enabled even when it is absent from the allowed list, and
		// only that mode's sprite is turned on.
		if(Constants.AppUserPlayMode == UserPlayMode.REAL) {
			if(realBtn != null) {
				realBtn.isEnabled = true;
			}
			if(realSelectionSprite != null) {
				realSelectionSprite.SetActive(true);
			}
		} else if(Constants.AppUserPlayMode == UserPlayMode.FAN) {
			if(fanBtn != null) {
				fanBtn.isEnabled = true;
			}
			if(fanSelectionSprite != null) {
				fanSelectionSprite.SetActive(true);
			}
		} else if(Constants.AppUserPlayMode == UserPlayMode.SOC) {
			if(socBtn != null) {
				socBtn.isEnabled = true;
			}
			if(socSelectionSprite != null) {
				socSelectionSprite.SetActive(true);
			}
		}
	}

	private void ManageSFSEvents(Sfs2X.Core.BaseEvent evt) {
	}
	
	/// <summary>
	/// Changes to real play mode.(REAL-Mode)
	/// </summary>
	public void ChangeRealPlayMode() {
		// The second argument appears in the alert text and selects the sprite in the switch, so
		// it must match the case labels exactly.
		CommonForPlayMode(UserPlayMode.REAL.ToString(), "Real");
	}
	
	/// <summary>
	/// Changes to fantasy play mode.(FAN-Mode)
	/// </summary>
	public void ChangeFantasyPlayMode() {
		CommonForPlayMode(UserPlayMode.FAN.ToString(), "Fantasy");
	}
	
	/// <summary>
	/// Changes to social play mode.(SOC-Mode)
	/// </summary>
	public void ChangeSocialPlayMode() {
		CommonForPlayMode(UserPlayMode.SOC.ToString(), "Social");
	}
	
	/// <summary>
	/// Common for play mode.
	/// </summary>
	/// <param name="mode">Mode- specific mode(REAL, FAN, SOC)</param>
	/// <param name="modeStr">Mode string.</param>
	private void CommonForPlayMode(string mode,string modeStr){
		// The dialog is hidden either on the early return below or by ChangePlayModeListener after
		// the request completes.
		StatusDialog.Show();
		if(PlayerPrefs.HasKey(Constants.USER_PLAY_MODE)) {
			string currPlayMode = PlayerPrefs.GetString(Constants.USER_PLAY_MODE);
			// For example, if the saved value is "FAN" and ChangeFantasyPlayMode runs, the alert
			// reads "You are already in Fantasy mode !" and no request is sent.
			if(currPlayMode.Equals(mode)) {
				AlertDialogInfo alertInfo = AlertDialog.GetSimpleAlertDialog("You are already in " + modeStr + " mode !");
				AlertDialog.Instance.Create(alertInfo);
				CommonDeactiveSelectionSprite();
				switch (modeStr) {
				case "Real": {
					if(realSelectionSprite != null) {
						realSelectionSprite.SetActive(true);
					}
					break;
				}
				case "Fantasy": {
					if(fanSelectionSprite != null) {
						fanSelectionSprite.SetActive(true);
					}
					break;
				}
				case "Social": {
					if(socSelectionSprite != null) {
						socSelectionSprite.SetActive(true);
					}
					break;
				}
				}
				StatusDialog.Hide();
				return;
			}
		}
		SendAuthRequest.ChangePlayMode( mode, ChangePlayModeListener );
	}

	/// <summary>
	/// Commons the deactive selection sprite. Removing the current selection mode sprites.
	/// </summary>
	private void CommonDeactiveSelectionSprite(){
		if(realSelectionSprite != null) {
			realSelectionSprite.SetActive(false);
		}
		if(fanSelectionSprite != null) {
			fanSelectionSprite.SetActive(false);
		}
		if(socSelectionSprite != null) {
			socSelectionSprite.SetActive(false);
		}
	}
	
	/// <summary>
	/// Listens for playmode changed response event. 
	/// </summary>
	/// <param name="response">HTTP Response.</param>
	private void ChangePlayModeListener(HTTPResponse response) {
		switch(response.responseStatus) {
			case ResponseStatus.Success: {
				AuthResponse mLoginResponse = AuthResponse.JSONToAuthResponse(response.responseData);
				// Only a non-empty token updates the saved session and redraws the tabs; any other
				// success reply changes nothing except hiding the dialog.
				if(mLoginResponse != null && mLoginResponse.GarsaVikToken!= null && mLoginResponse.GarsaVikToken.Length > 0) {
					PlayerPrefs.SetString(Constants.SESSION_ID, mLoginResponse.GarsaVikToken);
					PlayerPrefs.Save();
					ShowPlayModes();
				}
				break;
			}
			case ResponseStatus.Fail: 
			case ResponseStatus.ServerError: {
				if(response.alertinfo != null)
					AlertDialog.Instance.Create(response.alertinfo);
				break;
			}
		}
		StatusDialog.Hide();
	}

	/// <summary>
	/// This is the handler detached in DeInit. On failure it shows the server's alert if one is
	/// present, and it always hides the status dialog.
	/// </summary>
	private void LocationUpdateListener(HTTPResponse response) {
		switch(response.responseStatus) {
			case ResponseStatus.Success:
				break;
			case ResponseStatus.Fail:
			case ResponseStatus.ServerError: {
				if(response.alertinfo != null)
					AlertDialog.Instance.Create(response.alertinfo);
				break;
			}
		}
		StatusDialog.Hide();
	}

	private void OnDestroy() {
		DeInit();
	}

	private void DeInit() {
		mInstance = null;
		// Detaching here stops the location manager from calling back into a destroyed component.
		locationManager.RemoveGameModeUpdateListener(LocationUpdateListener);
	}
}
