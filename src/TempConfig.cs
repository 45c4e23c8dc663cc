/*
 * Settings screen for switching server instances and debug options. Start fills the labels and
 * inputs with the current URLs, ping intervals and debug flag, then fills both popups with a fixed
 * list plus any saved custom URL not in it. Choosing a popup entry copies it into the matching
 * input. ChangeInstance applies the inputs to HTTPManager's static URLs and to Constants, derives
 * a logs URL from the auth URL, saves the URLs to PlayerPrefs, then calls
 * HTTPManager.ChangeInstance and loads the splash scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class TempConfig : GarsaVik.SceneManager.New.SceneManager {
    public UIInput authURLInputField;
    public UILabel activeAuthURL;
    public UILabel uil2;
    public UIInput pingHTTP;
    public UIInput pingSFS;
    public UILabel appVersionTxt;
    public UIPopupList popupList;
    public UIPopupList gameURLPopupList;
    public UIInput gameURLInputField;
    public UILabel activeGameURL;
    private List<string> domainList = new List<string> ();
    public const string ACTIVE_AUTH_INSTANCE = "ACTIVEAUTHURL";
    public const string ACTIVE_GAME_INSTANCE = "ACTIVEGAMEURL";
    public const string ACTIVE_LOGS_INSTANCE = "ACTIVELOGSURL";
    private void Start () {
        if (appVersionTxt != null) {
            appVersionTxt.text = "1.0.5";
        }
        if (authURLInputField != null) {
            activeAuthURL.text = GarsaVik.HTTPService.HTTPManager.GARSAVIK_AUTH_SERVER_DEFAULT_URL;
        }
        if (uil2 != null) {
            uil2.text = Constants.DEBUG_LOG.ToString ();
        }
        if (activeGameURL != null) {
            activeGameURL.text = GarsaVik.HTTPService.HTTPManager.GARSAVIK_GAME_SERVER_DEFAULT_URL;
        }
        if (pingHTTP != null) {
            // The cast truncates, so an interval of 2.9 is shown as "2".
            pingHTTP.value = ((int)Constants.GARSAVIK_SERVER_PING_INTERVAL).ToString ();
        }
        if (pingSFS != null) {
            pingSFS.value = ((int)Constants.GARSAVIK_SFS_PING_INTERVAL).ToString ();
        }
        domainList.Add ("https://games-auth-dev-int.example");
        domainList.Add ("https://games-dev-int.example");
        domainList.Add ("https://games-auth-qa01.example");
        domainList.Add ("https://games-qa01.example");
        domainList.Add ("https://games-dev01.example");
        domainList.Add ("https://games-dev02.example");
        domainList.Add ("https://games-dev03.example");
        domainList.Add ("https://games-lt.example");
        domainList.Add ("http://203.0.113.201:9090");
        domainList.Add ("http://203.0.113.202:9090");
        domainList.Add ("http://203.0.113.203:9090");
        domainList.Add ("http://203.0.113.204:9090");
        // GetString returns an empty string for a missing key, which the Length > 0 check below
        // then skips.
        string customURL = PlayerPrefs.GetString (ACTIVE_AUTH_INSTANCE);
        foreach (string tempStr in domainList) {
            popupList.AddItem (tempStr);
            gameURLPopupList.AddItem (tempStr);
        }

        // A saved custom auth URL is added only to the auth popup, and only if it is not already
        // listed.
        if (customURL.Length > 0 && !domainList.Contains (customURL)) {
            popupList.AddItem (customURL);
        }
        string customGameURL = PlayerPrefs.GetString (ACTIVE_GAME_INSTANCE);
        if (customGameURL.Length > 0 && !domainList.Contains (customGameURL)) {
            gameURLPopupList.AddItem (customGameURL);
        }

    }

    public void OnSelectInstance () {
        // "--" is treated as a placeholder, so choosing it leaves the input unchanged.
        if (!popupList.value.Equals ("--")) {
            authURLInputField.value = popupList.value;
        }
    }

    public void OnSelectGameInstance () {
        if (!gameURLPopupList.value.Equals ("--")) {
            gameURLInputField.value = gameURLPopupList.value;
        }
    }

    public void ChangeInstance () {
        // Inputs of 12 characters or fewer are ignored, and the current URL stays as it is.
        if (authURLInputField != null && authURLInputField.value.Length > 12) {
            GarsaVik.HTTPService.HTTPManager.GARSAVIK_AUTH_SERVER_DEFAULT_URL = authURLInputField.value;
            string t_LogsURL = authURLInputField.value;
            // Replace swaps every case-sensitive "auth", so "x-auth-y" becomes "x-logs-y". Without
            // "auth", the logs URL is the auth URL unchanged.
            if (t_LogsURL.Contains ("auth")) {
                t_LogsURL = t_LogsURL.Replace ("auth", "logs");
            }
            GarsaVik.HTTPService.HTTPManager.GARSAVIK_LOGS_SERVER_DEFAULT_URL = t_LogsURL;
            // Auth and logs URLs are stored under separate keys, and Save writes them to disk
            // before the scene reload below.
            PlayerPrefs.SetString (ACTIVE_AUTH_INSTANCE, authURLInputField.value); 
            PlayerPrefs.SetString (ACTIVE_LOGS_INSTANCE, t_LogsURL);
            PlayerPrefs.Save ();
        }
        if (gameURLInputField != null && gameURLInputField.value.Length > 12) {
            GarsaVik.HTTPService.HTTPManager.GARSAVIK_GAME_SERVER_DEFAULT_URL = gameURLInputField.value;
            PlayerPrefs.SetString (ACTIVE_GAME_INSTANCE, gameURLInputField.value); 
            PlayerPrefs.Save ();
        }
        if (pingHTTP != null) {
            float interval = 0.0f;
            // If parsing fails, the current interval is kept. TryParse follows the current
            // culture's number format.
            if (float.TryParse (pingHTTP.value, out interval)) {
                Constants.GARSAVIK_SERVER_PING_INTERVAL = interval;
            }
        }
        if (pingSFS != null) {
            float intervalSFS = 0.0f;
            if (float.TryParse (pingSFS.value, out intervalSFS)) {
                Constants.GARSAVIK_SFS_PING_INTERVAL = intervalSFS;
            }
        }
        // Runs only after every static URL and interval has been assigned; the level load comes
        // last.
        GarsaVik.HTTPService.HTTPManager.ChangeInstance ();
        Application.LoadLevel ("Jalvabex_SplashScreen");
    }

    public void EnableOrDisableDebug () {
        // Flips the shared debug flag and refreshes the label so it shows the new value.
        Constants.DEBUG_LOG = !Constants.DEBUG_LOG;
        if (uil2 != null) {
            uil2.text = Constants.DEBUG_LOG.ToString ();
        }
    }

    public override void OnClickBackListener () {
        // Back sets the shared view state to LoginScreen instead of saving or applying anything.
        ViewController.pInstance.CurrState = GameState.LoginScreen;
    }

	/// <summary>
	/// Always reports success whatever the view ID is.
	/// </summary>
	public override bool UpdateView (int mViewID) {
		return true;
	}
}
