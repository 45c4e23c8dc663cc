using GarsaVik.HTTPService;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class helps to switch between PlayMode and Fantasy mode
/// which are contain different url for PlayMode and Fantasy modes
/// </summary>
public class ModeSwitchManager : MonoBehaviour
{
    /// <summary>
    /// This is singleton instance
    /// </summary>
    private static ModeSwitchManager pInstance;

    /// <summary>
    /// This variable is used to process the deeplink and
    /// deeplink authentication
    /// TRUE indicates in progress
    /// FALSE indicates complete the processing
    /// </summary>
    private string mode;
    /// <summary>
    /// Set true while a SwitchMode request is pending; the listener, OnDestroy or the timeout ends
    /// the wait.
    /// </summary>
    public bool mIsProcessing;

    /// <summary>
    /// HTTP manager class which is responsible to doing web service calls
    /// </summary>
    private HTTPManager httpManager
    {
        get
        {
            // This resolves to HTTPManager.Instance whether or not it is null.
            return HTTPManager.Instance == null ? null : HTTPManager.Instance;
        }
    }

    /// <summary>
    /// Singleton instance of this class
    /// </summary>
    public static ModeSwitchManager Instance
    {
        get
        {
            if (pInstance == null)
            {
                // The first access creates a persistent host object, so coroutines started here
                // survive scene loads.
                pInstance = new GameObject("ModeSwitchManager").AddComponent(typeof(ModeSwitchManager)) as ModeSwitchManager;
                DontDestroyOnLoad(pInstance.gameObject);
            }

            return pInstance;
        }
    }

    /// <summary>
    /// Unity start
    /// </summary>
    void Start()
    {
    }
    /// <summary>
    /// Without saved coordinates only a location prompt is shown; otherwise the user is offered the
    /// install link or cancel, and no mode change is sent from here.
    /// </summary>
    public void OnClickSwitchMode()
    {

        if (!PlayerPrefs.HasKey("LATITUDE") || !PlayerPrefs.HasKey("LONGITUDE"))
        {
            GarsaVik.Notifications.AlertDialogInfo alertInf = GarsaVik.Notifications.AlertDialog.GetSimpleAlertDialog(Localization.Get("PLEASE_TURN_ON_LOCATION"));
            GarsaVik.Notifications.AlertDialog.Instance.Create(alertInf);

        }
        else
        {
            // These are two separate checks, so a mode other than SOC or FAN leaves the field
            // unchanged.
            if (Constants.AppUserPlayMode == GarsaVik.LocationService.UserPlayMode.SOC)
            {
                mode = GarsaVik.LocationService.UserPlayMode.FAN.ToString();
            }

            if (Constants.AppUserPlayMode == GarsaVik.LocationService.UserPlayMode.FAN)
            {
                mode = GarsaVik.LocationService.UserPlayMode.SOC.ToString();
            }

            /// Ok Action
            List<GarsaVik.Notifications.AlertDialogAction> actions = new List<GarsaVik.Notifications.AlertDialogAction>();
            GarsaVik.Notifications.AlertDialogAction OkAction = new GarsaVik.Notifications.AlertDialogAction();
            OkAction.button = "Continue";
            OkAction.command = "URL";
            OkAction.Values = new List<string>() { "https://games.example/android/app.apk" };
            actions.Add(OkAction);

            /// Cancel Action
            GarsaVik.Notifications.AlertDialogAction CancelAction = new GarsaVik.Notifications.AlertDialogAction();
            CancelAction.button = "Cancel";
            CancelAction.command = string.Empty;
            actions.Add(CancelAction);

            /// Create alert
            GarsaVik.Notifications.AlertDialogInfo aInfo = GarsaVik.Notifications.AlertDialog.GetSimpleAlertWithActions(Localization.Get("GETFANTASY_APPSTORE"),
            actions, NetworkConnectionManager.AlertDialogActionListener);
            GarsaVik.Notifications.AlertDialog.Instance.Create(aInfo);

        }
    }

    /// <summary>
    /// Static, yet it relies on pInstance, so Instance must have been read at least once beforehand
    /// or this throws.
    /// </summary>
    public static void DoSwitchMode()
    {
        StatusDialog.Show();
        string val = string.Empty;
        // The target mode stays empty when the current mode is neither SOC nor FAN, and that
        // empty value is still sent.
        if (Constants.AppUserPlayMode == GarsaVik.LocationService.UserPlayMode.SOC)
        {
            val = GarsaVik.LocationService.UserPlayMode.FAN.ToString();
        }

        if (Constants.AppUserPlayMode == GarsaVik.LocationService.UserPlayMode.FAN)
        {
            val = GarsaVik.LocationService.UserPlayMode.SOC.ToString();
        }

        GarsaVik.Auth.Request.SendAuthRequest.ChangePlayMode(val, pInstance.ChangePlayModeListener);
    }

    /// <summary>
    /// This method is called when user accepts the confirmmation alert for switching the mode.
    /// </summary>
    /// <param name="alertInfo"></param>
    private void AlertDialogActionListener_SwitchMode(GarsaVik.Notifications.AlertDialogInfo alertInfo)
    {
        if (alertInfo.command == "CONTINUE")
        {
            // Social
            StatusDialog.Show();
            LobbyManager.OnClickRegisteredUser();
        }
    }

    /// <summary>
    /// This class helps the user to switch mode from PlayMode to Fantasy Mode
    /// responsibility is help the user to re language the implementation for game list
    /// </summary>
    /// <param name="authRes"></param>
    /// <returns></returns>
    private IEnumerator SwitchToGameList(AuthResponse authRes)
    {
        // The previous mode is captured before any step that could change it.
        GarsaVik.LocationService.UserPlayMode prevUpm = Constants.AppUserPlayMode;

        // Save the new token
        if (authRes != null && authRes.GarsaVikToken != null && authRes.GarsaVikToken.Length > 0)
        {
            PlayerPrefs.SetString("SESID", authRes.GarsaVikToken);
            PlayerPrefs.Save();
        }

        // TOS check
        if (Constants.AppUserPlayMode == GarsaVik.LocationService.UserPlayMode.FAN)
        {
            /* Terms of service */
            if (TermsOfService.IsTOSRequiered == true)
            {
                // Hiding the status dialog lets the terms screen take input; the loop below waits
                // one frame at a time until it closes.
                TermsOfService.Init(ViewController.pInstance.mSceneManager.gameObject);
                StatusDialog.Hide();
            }

            while (TermsOfService.IsActive == true)
            {
                yield return null;
            }

            /* After receiving accept TOS user response */
            if (TermsOfService.IsTOSRequiered == true)
            {
                // If TOS is still required after accepting the previous TOS this process should be terminated
                this.OnClickSwitchMode();
                // The user gets the switch prompt again if terms are still required, and the
                // routine ends here.
                yield break;
            }
        }

        // Active-game scenes reopen play now and game-select or login scenes reload the list.
        // Because Jalvabex_Login matches earlier, the later branch only exits for Jalvabex_GameSelect.
        if (Application.loadedLevelName == "Jalvabex_FantasyActiveGames" || Application.loadedLevelName == "Jalvabex_ActiveGames")
        {
            LobbyManager.OnClickPlayNow("PLAYBYPLAY", PickTypePopup.GameTypePopup.PlayNow);
        }
        else if (Application.loadedLevelName == "Jalvabex_FantasyGameSelect" || Application.loadedLevelName == "Jalvabex_Login")
        {
            /*Get the game list*/
            SocialGameEventHandler geHandler = new SocialGameEventHandler();
            geHandler.GameList(true);
        }
        else if (Application.loadedLevelName.Equals("Jalvabex_GameSelect") || Application.loadedLevelName.Equals("Jalvabex_Login"))
        {
            yield break;
        }
        else
        {
            StatusDialog.Hide();
            // The jurisdiction error appears only when the current mode is still SOC after an
            // unknown scene.
            if (Constants.AppUserPlayMode == GarsaVik.LocationService.UserPlayMode.SOC)
            {
                GarsaVik.Notifications.AlertDialogInfo aInfo = GarsaVik.Notifications.AlertDialog.GetSimpleAlertDialog(Localization.Get("ERROR_NOT_IN_LEGAL_JURISDICTION"));
                GarsaVik.Notifications.AlertDialog.Instance.Create(aInfo);
            }

        }
    }

    private void ChangePlayModeListener(GarsaVik.HTTPService.HTTPResponse response)
    {
        switch (response.responseStatus)
        {
            case ResponseStatus.Success:
                AuthResponse authRes = AuthResponse.JSONToAuthResponse(response.responseData);
                // Starting the coroutine by name means renaming SwitchToGameList breaks it
                // silently at run time.
                this.StartCoroutine("SwitchToGameList", authRes);
                break;
            case ResponseStatus.Fail:
            case ResponseStatus.ServerError:
                // Failure with no alert info leaves the status dialog on screen.
                if (response.alertinfo != null)
                {
                    StatusDialog.Hide();
                    GarsaVik.Notifications.AlertDialog.Instance.Create(response.alertinfo);
                }
                break;
        }
    }

    /// <summary>
    /// This method switches the application's play mode from Jalvabex Play to Jalvabex Fantasy
    /// using web service calls
    /// </summary>
    /// <param name="mode"></param>
    /// <returns></returns>
    public IEnumerator SwitchMode(string mode)
    {
        if (!PlayerPrefs.HasKey("LATITUDE") || !PlayerPrefs.HasKey("LONGITUDE"))
        {
            GarsaVik.Notifications.AlertDialogInfo alertInf = GarsaVik.Notifications.AlertDialog.GetSimpleAlertDialog(Localization.Get("PLEASE_TURN_ON_LOCATION"));
            GarsaVik.Notifications.AlertDialog.Instance.Create(alertInf);
            // Without a location the routine reports the current mode and ends here.
            yield return Constants.AppUserPlayMode;
            yield break;
        }

        List<GarsaVik.Notifications.AlertDialogAction> actions = new List<GarsaVik.Notifications.AlertDialogAction>();

        GarsaVik.Notifications.AlertDialogAction OkAction = new GarsaVik.Notifications.AlertDialogAction();
        OkAction.button = "Continue";
        OkAction.command = "URL";
        OkAction.Values = new List<string>() { "https://games.example/android/app.apk" };
        actions.Add(OkAction);

        GarsaVik.Notifications.AlertDialogAction CancelAction = new GarsaVik.Notifications.AlertDialogAction();
        CancelAction.button = "Cancel";
        CancelAction.command = string.Empty;
        actions.Add(CancelAction);

        GarsaVik.Notifications.AlertDialogInfo aInfo = GarsaVik.Notifications.AlertDialog.GetSimpleAlertWithActions(Localization.Get("GETFANTASY_APPSTORE"), actions, NetworkConnectionManager.AlertDialogActionListener);
        GarsaVik.Notifications.AlertDialog.Instance.Create(aInfo);
        yield return Constants.AppUserPlayMode;

        this.mIsProcessing = true;

        // Send auth request
        GarsaVik.Auth.Request.SendAuthRequest.ChangePlayMode(mode, new GarsaVik.HTTPService.HTTPResponseDelegate(this.SwitchModeListner));

        // The loop below ends on whichever comes first: the listener's reply or the timeout.
        TimeOut timeout = new TimeOut(Constants.DEEPLINK_PROCESS_TIMEOUT);

        while (this.mIsProcessing && !timeout.mIsTimeExceeded)
        {
            yield return null;
        }

        yield return Constants.AppUserPlayMode;
    }

    /// <summary>
    /// This listener process the authentication request for deeplink.
    /// </summary>
    /// <param name="response"></param>
    public void SwitchModeListner(GarsaVik.HTTPService.HTTPResponse response)
    {
        switch (response.responseStatus)
        {
            case ResponseStatus.Success:
                // The parsed result is discarded; only the completion flag matters to the waiting
                // coroutine.
                AuthResponse.JSONToAuthResponse(response.responseData);
                break;
            case ResponseStatus.Fail:
            case ResponseStatus.ServerError:
                if (response.alertinfo != null)
                {
                    StatusDialog.Hide();
                    GarsaVik.Notifications.AlertDialog.Instance.Create(response.alertinfo);
                }
                break;
        }

        // Completes the processing of this class
        this.mIsProcessing = false;
        return;
    }

    private void OnDestroy()
    {
        this.mIsProcessing = false;
    }
}
