/*
 * Drives the multi-product lobby scene: it fetches the list of sports leagues, wires the NFL
 * buttons to the returned league, registers the chosen sport with the server and then switches the
 * game state to the game lobby. Awake registers this manager with ViewController and sets the view
 * to MULTIPRODUCTLOBBY, and StartState then sends the list request and opens the NFL panel.
 * GetSportsListner passes the list to FillSportsList, which binds NFLBtnClick with the league's id
 * and name. A click or a single-league list leads through SendSportsId and SportsIdListener to
 * GotoGameLobby. The view state is kept in ViewController's CurrView, read and written through
 * pCurrView, and sportsLeagueName must be set before SendSportsId because SportsIdListener reads
 * it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GarsaVik.MultiProductLobby;
using SimpleJSON;
using GarsaVik.Notifications;
using GarsaVik.HTTPService;
using System;

/// <summary>
/// Serializable so Unity can show and save its fields in the inspector as one group: a league's id
/// and name with its tweens and parent object.
/// </summary>
[System.Serializable]
public class GARSAVIKSportItem
{
    public string SportId;
    
    public string LeaugeName;

    public TweenRotation TweenRotation;

    public TweenScale TweenScale;

    public GameObject ParentGO;

}

/// <summary>
/// Multi product lobby game state manager. 
/// </summary>
public class MultiProductLobbyManager : GarsaVik.SceneManager.New.SceneManager {

    public GameObject _StatusDialogGO;

    #region Side Menu Items
    [Header("Side Menu Items")]
    public GameObject mainMenuTweenposition;

    public GameObject lobbyPanelTweenposition;
    #endregion
    public GameObject _UIrootparent;
    // Reference to the Movie, in this case need to pass NGUI texture to it.
    public UnityEngine.GameObject _MovieTextureAndroid;

    #region Game NFL Items
    [Header ("Game NFL Items")]
	public UIButton nflClickBtnGo;

    public UIButton nflClickBtnGoLogo;

    // Chevron Tween Position
    public GameObject nflchevronTweenposition;
    // NFl Expendable New Position
    public GameObject nflExpandableTweenposition;

    // mIsNFLOpen
    bool mIsNFLOpen;

    #endregion

    private string sportsLeagueName;

    /// <summary>
    /// Any CurrView number not defined in MultiProductLobbyStates reads back as NONE, so switches
    /// on this property never see an out-of-range value.
    /// </summary>
    MultiProductLobbyStates pCurrView {
		get {
			if (System.Enum.IsDefined (typeof(MultiProductLobbyStates), ViewController.pInstance.CurrView)) {
				return (MultiProductLobbyStates)ViewController.pInstance.CurrView; //some value from the enum;		
			}
			return MultiProductLobbyStates.NONE;
		}
		set{
			ViewController.pInstance.CurrView = (int)value;
		}
	}

    /// <summary>
    /// Returns true only for the two lobby views. On the lobby view the main menu tweens play in
    /// reverse, and on settings they play forward. For any other id, CurrViewName gets the enum's
    /// name or, for an undefined number, its digits.
    /// </summary>
    public override bool UpdateView(int mViewID)
    {
        ViewController.pInstance.CurrViewName = ((MultiProductLobbyStates)mViewID).ToString();

        switch ((MultiProductLobbyStates)mViewID)
        {
            case MultiProductLobbyStates.MULTIPRODUCTLOBBY:
                //Added for backward motion 
                MainMenuTween(true);

                return true;
            case MultiProductLobbyStates.MPLOBBYSETTINGS:
                MainMenuTween(false);

                return true;
        }

        return false;
    }

    /// <summary>
    /// The manager is registered first so that the status dialog and the notification shown next
    /// belong to this scene.
    /// </summary>
    void Awake() {
        //to clear previous scene handler's reference(for JalvabexScreen)
        ViewController.pInstance.mSceneManager = this;
        
        // Show Status Dialog 
        StatusDialog.Show ();
        
        pCurrView = MultiProductLobbyStates.MULTIPRODUCTLOBBY;
        
        // Show Notification
        //show received app level notification why initiating set prefs since, used by this view
        GarsaVik.Notifications.NotificationManager.Instance.ShowNext();

    }

    /// <summary>
    /// mIsNFLOpen starts false, so this first toggle plays the NFL tweens forward and opens the
    /// panel.
    /// </summary>
    public override void StartState () {
    	
        GetSportsList (new HTTPResponseDelegate(GetSportsListner));
        OnClickNFLChevBtn();
    }
    	
	/// <summary>
	/// Only MPLOBBYSETTINGS goes back to the lobby; every other view, NONE included, goes to
	/// settings.
	/// </summary>
	public void OnClickMainMenu(){
        if (MultiProductLobbyStates.MPLOBBYSETTINGS.Equals(pCurrView))
        {
            pCurrView = MultiProductLobbyStates.MULTIPRODUCTLOBBY;
        }
        else
        {
            pCurrView = MultiProductLobbyStates.MPLOBBYSETTINGS;
        }
    }

    //Tween Position
    public void MainMenuTween(bool isEnable)
    {
        // Does nothing unless both objects are assigned.
        if (mainMenuTweenposition != null && lobbyPanelTweenposition != null)
        {
            if (!isEnable)
            {
                mainMenuTweenposition.GetComponent<TweenPosition>().PlayForward();
                lobbyPanelTweenposition.GetComponent<TweenPosition>().PlayForward();
            }
            else
            {
                mainMenuTweenposition.GetComponent<TweenPosition>().PlayReverse();
                lobbyPanelTweenposition.GetComponent<TweenPosition>().PlayReverse();
            }
        }
    }

    public void OnClickNFLChevBtn()
    {
        // The open flag flips only inside this check, so with either object unassigned, clicks
        // change nothing.
        if (nflchevronTweenposition != null && nflExpandableTweenposition != null)
        {
            if (mIsNFLOpen==false)
            {
                nflchevronTweenposition.GetComponent<TweenRotation>().PlayForward();
                nflExpandableTweenposition.GetComponent<TweenScale>().PlayForward();
            }
            else
            {
                nflchevronTweenposition.GetComponent<TweenRotation>().PlayReverse();
                nflExpandableTweenposition.GetComponent<TweenScale>().PlayReverse();
            }

            mIsNFLOpen = !mIsNFLOpen;
        }
    }
    
    /// <summary>
    /// Views other than these two ignore the back button. From the lobby, a non-empty MP_SPORTSNAME
    /// preference jumps straight to that sport's lobby; with no stored name the app quits.
    /// </summary>
    public override void OnClickBackListener() {
        switch (pCurrView)
        {
            case MultiProductLobbyStates.MPLOBBYSETTINGS:
                pCurrView = MultiProductLobbyStates.MULTIPRODUCTLOBBY;
                break;
            case MultiProductLobbyStates.MULTIPRODUCTLOBBY:
                if(PlayerPrefs.HasKey("MP_SPORTSNAME") && PlayerPrefs.GetString("MP_SPORTSNAME").Length > 0){
					GotoGameLobby(PlayerPrefs.GetString("MP_SPORTSNAME"));
				} else {
                    JalvabexUtils.QuitApp();
				}
                break;

        }
    }
    
    //Goto Settings
    public void SettingsClick(){
		ViewController.pInstance.CurrState = GameState.SETTINGS;
    }
    
    //Goto User Profile
    public void ProfileClick(){
		// The transition dialog is shown before the state change that leaves this scene.
		StatusDialog.ShowTransitionDialouge();
		ViewController.pInstance.CurrState = GameState.UserProfile;
    }

    public void HowtoPlayClick(){
        StartCoroutine("playVideo");
    }
    
    //Play Video for How To Play
    IEnumerator playVideo() {
		
        // Outside SOC mode the URL stays empty and is still passed to PlayVideo.
        string howtoPlayURL=string.Empty;
        // The how-to-play file is chosen only in SOC play mode.
        if(Constants.AppUserPlayMode == GarsaVik.LocationService.UserPlayMode.SOC)
        {
            howtoPlayURL = Constants.FILE_MOVIE_HOW_TO_PLAY_SOC;
        }
		JalvabexUtils.PlayVideo (howtoPlayURL);
		
		// After half a second the audio pause is set from ISSOUND: "true" unpauses and "false"
		// pauses. Any other value, including the empty string returned for a missing key, leaves
		// it as it was.
		yield return new WaitForSeconds(0.5f);
		string sound = PlayerPrefs.GetString("ISSOUND");
		if (sound == "true" || sound == "false") {
			int isAudioListenerPaused = sound.Equals("true") ? 0 : 1;
			AudioListener.pause = (isAudioListenerPaused != 0);
		}
	}

	
	
    /*
	 * Goto NFL lobby for Sports Events 
	*/
	public void NFLBtnClick(string sid, string LeagueName)
    {
        // Stored first because SportsIdListener reads it once the server answers.
        sportsLeagueName = LeagueName;

        // A stored sport name wins, and sid and LeagueName are ignored.
        if (PlayerPrefs.HasKey("MP_SPORTSNAME") && PlayerPrefs.GetString("MP_SPORTSNAME").Length > 0)
        {
            GotoGameLobby(PlayerPrefs.GetString("MP_SPORTSNAME"));
        }
        else
        {
			// Coming back from the game lobby or the profile goes to the lobby without asking the
			// server again. Any other previous scene registers the sport id first.
			if(ViewController.pInstance.mPrevSceneID == GameState.GameLobby || ViewController.pInstance.mPrevSceneID == GameState.UserProfile){
				GotoGameLobby(LeagueName);
            } else {
                SendSportsId(sid, new HTTPResponseDelegate(SportsIdListener));
            }
            StatusDialog.Show();
        }
    }
	
    /*
    * Get Sport id from first api call
    */
    string spotID;

	/// <summary>
	/// Gets the sports list.
	/// </summary>
	/// <param name="responseCB">Response (CB)</param>
	public void GetSportsList(HTTPResponseDelegate responseCB)
	{
		// The body is a JSON object holding the session token from SESID under "garsaVikToken";
		// the caller's delegate gets the reply.
		StatusDialog.Show ();

		HTTPRequest request=new HTTPRequest();
		request.requestMethod = HTTPRequestMethod.GET_GAMELOBBY_LIST;
		request.responseCB=responseCB;
		var jsonResponse = JSONNode.Parse("{}");
		jsonResponse.Add("garsaVikToken", PlayerPrefs.GetString("SESID"));
		request.jsonData = jsonResponse.ToString();

        HTTPManager.Instance.PostRequest(request, 60, true);

	}
    /// <summary>
    /// FillSportsList sets this when any entry has a non-empty id or name; the shown code never
    /// clears it.
    /// </summary>
    bool isGotGameResponce;
	/// <summary>
	/// Listens the server response for GetSportsList.
	/// </summary>
	/// <param name="response">Response.</param>
	private void GetSportsListner(HTTPResponse response) {
		
		switch (response.responseStatus) {
		case ResponseStatus.Success: {

                // A null or empty list shows an error alert whose OK action is replaced by a
                // "LOGIN" action, handled by NetworkConnectionManager.
                List<MultiProductGameItems> sportsListItems = MultiProductGameItems.JSONToMultiProductGameItems(response.responseData);
				if (sportsListItems != null && sportsListItems.Count>0)
                {
                            FillSportsList(sportsListItems);
                            // With fewer than two leagues there is nothing to choose, so the only
                            // league is selected at once, using that league's own id and name.
                            if (sportsListItems.Count < 2)
                            {
                                sportsLeagueName = sportsListItems[0].LeagueName;
                                SendSportsId(sportsListItems[0].SportsId, new HTTPResponseDelegate(SportsIdListener));
                                // FillSportsList has just hidden the status dialog, so it is shown
                                // again while the selection request runs.
                                StatusDialog.Show();
                            }
                }
                else
                {
                    var alert = AlertDialog.GetSimpleAlertDialog(Localization.Get("ERROR_LOG_GETTING_GAMESLIST"));
                    var action = new AlertDialogAction("OK", "LOGIN", null);
                    alert.message.actions[0] = action;
                    alert.actionCB = NetworkConnectionManager.AlertDialogActionListener;
                    AlertDialog.Instance.Create(alert);
                }
            break;
		}
		// Fail and ServerError overwrite the first action of the server's alert with the same
		// "LOGIN" action, then hide the status dialog.
		case ResponseStatus.Fail: {
                mIsLevelProcessed = true;
                if (response.alertinfo != null)
                {
                    var alert = response.alertinfo;
                    var action = new AlertDialogAction("OK", "LOGIN", null);
                    alert.message.actions[0] = action;
                    alert.actionCB = NetworkConnectionManager.AlertDialogActionListener;
                    AlertDialog.Instance.Create(alert);
                }
                StatusDialog.Hide();
            break;
		}
		case ResponseStatus.ServerError: {
                mIsLevelProcessed = true;
                if (response.alertinfo != null)
                {
                    var alert = response.alertinfo;
                    var action = new AlertDialogAction("OK", "LOGIN", null);
                    alert.message.actions[0] = action;
                    alert.actionCB = NetworkConnectionManager.AlertDialogActionListener;
                    AlertDialog.Instance.Create(alert);
                }
            StatusDialog.Hide();
			break;
		}
		}
        // Set after every status, success and unlisted ones included.
        mIsLevelProcessed = true;
    }

    private void FillSportsList(List<MultiProductGameItems> sportsList)
    {
        
        // Entries are scanned in order, and only those whose name is exactly "NFL" bind the
        // buttons. With two NFL entries, both bindings are attached to each button.
        for (int i = 0; i < sportsList.Count; i++)
        {
            if(sportsList[i].SportsId !=string.Empty || sportsList[i].LeagueName != string.Empty)
            {
                isGotGameResponce = true;
            }
            if (sportsList[i].LeagueName == "NFL")
            {
                spotID = sportsList[i].SportsId;
                if (nflClickBtnGo != null)
                {
                    var icon = nflClickBtnGo;
                    // NGUI finds NFLBtnClick by name, and its two parameters are filled in
                    // declaration order: sid, then LeagueName.
                    var button_click = new EventDelegate(this, "NFLBtnClick");
                    button_click.parameters[0].value = sportsList[i].SportsId;
                    button_click.parameters[1].value = sportsList[i].LeagueName;
                    button_click.AttachTo(icon.onClick);
                }

                if (nflClickBtnGoLogo != null)
                {
                    var icon = nflClickBtnGoLogo;
                    var button_click = new EventDelegate(this, "NFLBtnClick");
                    button_click.parameters[0].value = sportsList[i].SportsId;
                    button_click.parameters[1].value = sportsList[i].LeagueName;
                    button_click.AttachTo(icon.onClick);
                }
            }
        }
		StatusDialog.Hide();
	}
	
	/// <summary>
	/// Sends sports Id to the server for Sports View
	/// </summary>
	/// <param name="id">NFL.</param>
	public static void SendSportsId(string id, HTTPResponseDelegate responseCB) {
		var jsonResponse = JSONNode.Parse("{}");
		jsonResponse.Add("sportsId", id);
		HTTPRequest request = new HTTPRequest ();
		request.requestMethod = HTTPRequestMethod.SELECT_SPROT_MULTILOBBY;
		request.requestType = HTTPRequestType.POST;
		request.jsonData = jsonResponse.ToString();

		request.responseCB = responseCB;
		HTTPManager.Instance.PostRequest(request, 60, true);
	}

	private void SportsIdListener(HTTPResponse response)
    {
        switch (response.responseStatus)
        {
        case ResponseStatus.Success:
			{
				SelectSports responseData = SelectSports.JSONToSSResponse (response.responseData);
                // A success with no token is treated like an error: the status dialog is hidden
                // and a notification-type alert is shown.
                if (responseData != null && !string.IsNullOrEmpty(responseData.IProtoken))
				{
					// The new token replaces the one GetSportsList sent as garsaVikToken, so later
					// requests run under the selected sport's session.
					PlayerPrefs.SetString ("SESID", responseData.IProtoken);
					GotoGameLobby(sportsLeagueName);
				} else {
					StatusDialog.Hide ();
					var alert = AlertDialog.GetSimpleAlertDialog(Localization.Get("ERROR_LOG_SELECTING_SPORT"));
					alert.type = "notification";
					AlertDialog.Instance.Create (alert);
				}
				break;
			}
		// Unlike GetSportsListner, the server's alert is shown unchanged, with its own actions.
		case ResponseStatus.Fail:
		case ResponseStatus.ServerError:
		{
			if (response.alertinfo != null) 
			{
				AlertDialog.Instance.Create (response.alertinfo);
			}
			StatusDialog.Hide ();
			break;
		}

		default:
			StatusDialog.Hide ();
			break;
		}
	}
    
    /// <summary>
	/// Goto select game without Sports View
	/// </summary>
	public void GotoGameLobby(string LeagueName){
        // The league name saved here lets later visits skip the server selection.
        StatusDialog.Hide ();
        PlayerPrefs.SetString(Constants.MP_SPORTS_NAME, LeagueName);
        ViewController.pInstance.CurrState = GameState.GameLobby;
    }
	
}
