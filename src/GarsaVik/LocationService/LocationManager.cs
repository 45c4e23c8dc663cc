/*
 * Reads the device position through Unity's location service, caches latitude and longitude in
 * PlayerPrefs, and reports to the server through SendAuthRequest.ValidateGPS or VerifyLocation,
 * depending on the stored SESID key, SFSManager login and the loaded scene. The server reply
 * arrives in VerifyLocationListener, which updates the refresh timer and passes the response to
 * every registered game-mode listener. FixedUpdate drives periodic refreshes: once 20 minutes pass
 * without a successful reply, it calls GetLocation about every 60 seconds. A flag keeps
 * StartLocationService from running twice at once, and a lazily created singleton that survives
 * scene loads holds this state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using GarsaVik.Auth.Request;
using GarsaVik.HTTPService;
using GarsaVik.Notifications;
using SFSAbstract;

namespace GarsaVik.LocationService
{
    public class LocationManager : MonoBehaviour
    {

        /// <summary>
        /// Callback type used by FetchLocation; as written it is always invoked with null.
        /// </summary>
        public delegate void GPSListner(GPS gpsData);

        /// <summary>
        /// Set while StartLocationService runs, so a second run started meanwhile exits at once
        /// instead of starting the location service again.
        /// </summary>
        private bool isQueueProcessing = false;
        private static LocationManager instance;

        private static object sync = new object();
        /// <summary>
        /// Seconds between repeated GetLocation calls from FixedUpdate once the last successful
        /// check is more than 20 minutes old.
        /// </summary>
        private static int RETRY_LOCATION_REQ_INTERVAL = 60;

        public delegate void GameModeUpdateDelegate(HTTPResponse httpResponse);

        /// <summary>
        /// Multicast chain of listeners; it stays null until the first one is added, which is how
        /// the notify loops tell that there is no one to call.
        /// </summary>
        private GameModeUpdateDelegate gameModeUpdateDelegates = null;

        /// <summary>
        /// A null callback is refused with a NullReferenceException; adding the same delegate twice
        /// makes it run twice per response.
        /// </summary>
        public void AddGameModeUpdateListener(GameModeUpdateDelegate responseCB)
        {
            if (responseCB == null)
                throw new System.NullReferenceException();

            if (gameModeUpdateDelegates == null)
                gameModeUpdateDelegates = responseCB;
            else
                gameModeUpdateDelegates += responseCB;

        }


        /// <summary>
        /// Removing a delegate that was never added leaves the chain unchanged; removing the last
        /// one sets it back to null.
        /// </summary>
        public void RemoveGameModeUpdateListener(GameModeUpdateDelegate responseCB)
        {
            if (gameModeUpdateDelegates != null)
                gameModeUpdateDelegates -= responseCB;
        }

        /// <summary>
        /// On first use, creates a GameObject named LocationManager carrying this component and
        /// keeps it across scene loads, so coroutines started on it survive scene changes.
        /// </summary>
        public static LocationManager Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (sync)
                    {
                        instance = new GameObject("LocationManager").AddComponent(typeof(LocationManager)) as LocationManager;
                        DontDestroyOnLoad(instance.gameObject);
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Time of the last successful server check or FetchLocation start; until set, it holds
        /// DateTime.MinValue, so FixedUpdate treats the position as stale from its first eligible
        /// step.
        /// </summary>
        private DateTime lastLocationAccessTime;

        /// <summary>
        /// Countdown in seconds before FixedUpdate may call GetLocation again; zero or less means
        /// the next stale check fires at once.
        /// </summary>
        private double retryLocationReqCounter = 0;

        /// <summary>
        /// Localization key for the error text sent to listeners when the user has location access
        /// disabled.
        /// </summary>
        private string LocationPermissionDenied = "ERROR_LOCATION_PERMISSION_DENIED";
        /// <summary>
        /// Entry point for a location check; the work runs as a coroutine on this persistent
        /// object.
        /// </summary>
        public void GetLocation()
        {
            StartCoroutine(StartLocationService());
        }


        /// <summary>
        /// Takes one path by service state: a Running service stores the coordinates and sends a
        /// request; Failed, or still not running after the wait, sends VerifyLocation only on the
        /// splash scene before login; a service disabled by the user clears the cache, sends a
        /// request and also reports the denial to listeners.
        /// </summary>
        IEnumerator StartLocationService()
        {


            if (isQueueProcessing)
            {
                yield break;
            }
            isQueueProcessing = true;

            if (Input.location.isEnabledByUser)
            {
                Input.location.Start();
                // Polls once a second for at most 10 seconds; if the service is still initializing
                // after that, the final else branch below handles it.
                int maxWait = 10;
                while (Input.location.status == LocationServiceStatus.Initializing && maxWait > 0)
                {
                    yield return new WaitForSeconds(1);
                    maxWait--;
                }

                JalvabexUtils.Log("Location status : " + Input.location.status, 300);
                if (Input.location.status == LocationServiceStatus.Running)
                {
                    JalvabexUtils.Log("Location service is running", 300);
                    // The reading's coordinates are stored before any request is sent.
                    PlayerPrefs.SetFloat("LATITUDE", Input.location.lastData.latitude);
                    PlayerPrefs.SetFloat("LONGITUDE", Input.location.lastData.longitude);
                    PlayerPrefs.Save();

                    // With a SESID key and SFS login outside the splash scene, the reading goes to
                    // ValidateGPS; in every other case it goes to VerifyLocation.
                    if (PlayerPrefs.HasKey("SESID") && SFSManager.IsSfsLoggedIn && !Application.loadedLevelName.Equals("Jalvabex_SplashScreen"))
                    {                        
                        SendAuthRequest.ValidateGPS(VerifyLocationListener);

                    }
                    else
                    {                       
                        SendAuthRequest.VerifyLocation(VerifyLocationListener);

                    }
                }
                else if (Input.location.status == LocationServiceStatus.Failed)
                {
                    JalvabexUtils.Log("Unable to get location data due to network connection problem!", 300);
                    // A failed reading drops the cached coordinates so no old position stays in
                    // PlayerPrefs.
                    if (PlayerPrefs.HasKey("LATITUDE") || PlayerPrefs.HasKey("LONGITUDE"))
                    {
                        PlayerPrefs.DeleteKey("LATITUDE");
                        PlayerPrefs.DeleteKey("LONGITUDE");
                        PlayerPrefs.Save();
                        JalvabexUtils.Log("Existing location cache(s) cleard.", 300);
                    }

                    // A request without coordinates is sent only before login on the splash scene;
                    // a logged-in user gets no request from this path.
                    if (!PlayerPrefs.HasKey("SESID") || !SFSManager.IsSfsLoggedIn)
                    {
                        if (Application.loadedLevelName.Equals("Jalvabex_SplashScreen"))
                        {
                            JalvabexUtils.Log("Verify location without location data", 300);
                            SendAuthRequest.VerifyLocation(VerifyLocationListener);
                        }
                    }
                }
                else
                {
                    // Reached when the service is still Initializing after the wait or is Stopped;
                    // the same request rule as the Failed branch applies, but cached coordinates
                    // are kept.
                    JalvabexUtils.Log("[StartLocationService] else case : Verify location called without location data", 300);
                    if (!PlayerPrefs.HasKey("SESID") || !SFSManager.IsSfsLoggedIn)
                    {
                        if (Application.loadedLevelName.Equals("Jalvabex_SplashScreen"))
                        {
                            JalvabexUtils.Log("Verify location without location data", 300);
                            SendAuthRequest.VerifyLocation(VerifyLocationListener);
                        }
                    }
                }
                // Every path with location enabled ends here, so the service runs only for this
                // one reading.
                Input.location.Stop();
            }
            else
            {
                JalvabexUtils.Log("location access permission is denied !", 300);
                // With access disabled the cached coordinates are removed, yet a request is still
                // sent, chosen by the same session, login and scene test as for a successful
                // reading.
                PlayerPrefs.DeleteKey("LATITUDE");
                PlayerPrefs.DeleteKey("LONGITUDE");
                PlayerPrefs.Save();
                if (PlayerPrefs.HasKey("SESID") && SFSManager.IsSfsLoggedIn && !Application.loadedLevelName.Equals("Jalvabex_SplashScreen"))
                {
                    SendAuthRequest.ValidateGPS(VerifyLocationListener);

                }
                else
                {
                    SendAuthRequest.VerifyLocation(VerifyLocationListener);

                }
                JalvabexUtils.Log("After Player Pref", 300);
                // Listeners also get an immediate 401 Fail response with the localized denial
                // text, built fresh for each listener; they may later receive the server's reply
                // as well through VerifyLocationListener.
                if (gameModeUpdateDelegates != null)
                {
                    // Calling each delegate separately lets one throwing listener be logged
                    // without stopping the rest.
                    Delegate[] cbdelegate = gameModeUpdateDelegates.GetInvocationList();
                    for (int i = 0; i < cbdelegate.Length; i++)
                    {
                        GameModeUpdateDelegate cb = (GameModeUpdateDelegate)cbdelegate[i];
                        try
                        {
                            HTTPResponse response = new HTTPResponse();
                            response.httpStatusCode = 401;
                            response.responseStatus = ResponseStatus.Fail;
                            response.httpErrorText = Localization.Get(LocationPermissionDenied);

                            JalvabexUtils.Log("Response Set to :" + response.responseStatus, 300);

                            cb(response);
                        }
                        catch (System.Exception e)
                        {
                            // Exceptions are swallowed; only when Constants.DEBUG_LOG is set are
                            // they logged and sent to Logger as JSON with the message and scene.
                            if (Constants.DEBUG_LOG)
                            {
                                JalvabexUtils.Log(e.StackTrace, 300);
                                //Debugging Analytics
                                JSONNode analyticsData = JSONNode.Parse("{}");
                                analyticsData.Add("err", e.Message);
                                analyticsData.Add("scene", Application.loadedLevelName);
                                Logger.Error(analyticsData.ToString());
                            }
                        }

                        finally
                        {
                            isQueueProcessing = false;
                        }
                    }
                }

            }

            // Releases the guard so the next GetLocation can run; the early exit at the top never
            // reaches this, so it leaves the flag of the run in progress alone.
            isQueueProcessing = false;
        }



        /// <summary>
        /// Callback for every location request made here; it updates the refresh state on success,
        /// hides the status dialog on Fail or ServerError, then forwards the same response to every
        /// listener.
        /// </summary>
        private void VerifyLocationListener(HTTPResponse response)
        {
            switch (response.responseStatus)
            {
                case ResponseStatus.Success:
                    // Recording the time and clearing the countdown keeps FixedUpdate from asking
                    // again for the next 20 minutes.
                    lastLocationAccessTime = DateTime.Now;
                    retryLocationReqCounter = 0;
                    List<string> value = AuthResponse.AlertToOptionalPlayMode(response.responseData);
                    // The region-change popup needs alert data plus a SESID key and SFS login, so
                    // replies that arrive before login skip it.
                    if (response != null && response.alertinfo != null && PlayerPrefs.HasKey("SESID") && SFSManager.IsSfsLoggedIn)
                    {
                        AlertDialog.Instance.RegionChangePopUp(response.alertinfo);
                    }

                    break;
                case ResponseStatus.Fail:
                    StatusDialog.Hide();
                    break;
                case ResponseStatus.ServerError:
                    StatusDialog.Hide();
                    break;
            }
            // Listeners are called for success, failure and server error alike, so they must check
            // responseStatus themselves.
            if (gameModeUpdateDelegates != null)
            {
                Delegate[] cbdelegate = gameModeUpdateDelegates.GetInvocationList();
                for (int i = 0; i < cbdelegate.Length; i++)
                {
                    GameModeUpdateDelegate cb = (GameModeUpdateDelegate)cbdelegate[i];
                    try
                    {

                        cb(response);
                    }
                    catch (System.Exception e)
                    {
                        if (Constants.DEBUG_LOG)
                        {
                            JalvabexUtils.Log(e.StackTrace, 300);
                            //Debugging Analytics
                            JSONNode analyticsData = JSONNode.Parse("{}");
                            analyticsData.Add("err", e.Message);
                            analyticsData.Add("scene", Application.loadedLevelName);
                            Logger.Error(analyticsData.ToString());
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Handles a command from the alert dialog; DENYGPS reports the refusal through ValidateGPS
        /// with the argument "false".
        /// </summary>
        private void AlertDialogActionListener(AlertDialogInfo alertInfo)
        {

            if (alertInfo != null)
            {
                if (alertInfo.command.Equals("ALLOWGPS"))
                {
                }
                if (alertInfo.command.Equals("DENYGPS"))
                {
                    SendAuthRequest.ValidateGPS(VerifyLocationListener, "false");
                }
            }
        }

        /// <summary>
        /// Reports only whether the user enabled location services, not whether a reading is
        /// available.
        /// </summary>
        public bool IsLocationActive()
        {
            return Input.location.isEnabledByUser;
        }

        /// <summary>
        /// Starts FetchLocation on this persistent object; the listener is called when it finishes.
        /// </summary>
        public void GetLocationData(GPSListner listner)
        {
            StartCoroutine(FetchLocation(listner));
        }
        /// <summary>
        /// Resetting the timestamp and countdown first holds off the FixedUpdate refresh for 20
        /// minutes, even if no reading comes.
        /// </summary>
        public IEnumerator FetchLocation(GPSListner listner)
        {
            lastLocationAccessTime = System.DateTime.Now;
            retryLocationReqCounter = 0;
            if (Input.location.isEnabledByUser)
            {
                Input.location.Start();
                int maxWait = 10;
                // Allows up to 10 one-second waits; Stopped restarts the service and also counts
                // as a wait, so repeated Stopped states end the loop too.
                while (maxWait > 0)
                {
                    switch (Input.location.status)
                    {
                        // The reading is written to PlayerPrefs without Save and the listener
                        // receives null, so the position is left only in the LATITUDE and
                        // LONGITUDE keys.
                        case LocationServiceStatus.Running:
                            PlayerPrefs.SetFloat("LATITUDE", Input.location.lastData.latitude);
                            PlayerPrefs.SetFloat("LONGITUDE", Input.location.lastData.longitude);
                            listner(null);
                            yield break;
                        case LocationServiceStatus.Initializing:
                            maxWait--;
                            yield return new WaitForSeconds(1);
                            break;
                        case LocationServiceStatus.Stopped:
                            Input.location.Start();
                            maxWait--;
                            yield return new WaitForSeconds(1);
                            break;
                        case LocationServiceStatus.Failed:
                            listner(null);
                            yield break;
                    }

                }

                // Timeout path: the listener is called with null and the service is stopped.
                listner(null);
                Input.location.Stop();
                yield break;
            }
            else
            {
                listner(null);
            }
        }

        /// <summary>
        /// Acts only while a SESID key exists, SFS is logged in and the network state is READY.
        /// </summary>
        private void FixedUpdate()
        {
            if (PlayerPrefs.HasKey("SESID") && SFSManager.IsSfsLoggedIn && NetworkConnectionManager.pNetworkState == NetworkState.READY)
            {
                System.DateTime currenttime = System.DateTime.Now;
                double secondsSinceLastKickResponse = currenttime.Subtract(lastLocationAccessTime).TotalSeconds;

                // Example: 1300 seconds since the last success exceeds 1200, so a counter at 0 is
                // set to 60 and GetLocation runs; with a 0.02 s physics step, about 3000 further
                // steps pass before the next call, unless a success resets the timestamp first.
                if (secondsSinceLastKickResponse > 20 * 60)
                {
                    if (retryLocationReqCounter > 0)
                    {
                        retryLocationReqCounter -= Time.deltaTime;
                    }
                    if (retryLocationReqCounter <= 0)
                    {
                        retryLocationReqCounter = RETRY_LOCATION_REQ_INTERVAL;
                        GetLocation();
                    }
                }
            }
        }
    }
}
