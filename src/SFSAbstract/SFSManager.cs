// SFSManager: the app-wide SmartFox connection (a MonoBehaviour singleton over the Sfs2X client), with SFSData and the fallback chat store.
using System.Collections.Generic;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;
using Sfs2X.Requests;
using SFSAbstract;
using UnityEngine;

namespace SFSAbstract {

    // Create/join request data. ServerPort -1 or 0 means the current server port.
    public class SFSData {
        public string JsonData;
        public string Password;
        public string ServerIp;
        public int ServerPort;
        public string UserGameId;
        public string fuuid;
    }

    public class SFSManager : MonoBehaviour {
        private static SFSManager mInstance = null;
        private SFSRequest mRequestHandler;
        private SmartFox sfs;
        private SfsServerCallBack mCallBack;
        private bool mAutoLogin;
        private bool mLoggedIn;
        private bool mDoAlertOnFailure = true;
        private BaseEvent mLastLogin;

        public bool isVerifyUserInProgress = false;
        public string mCurrServerIp = string.Empty;
        public int mCurrServerPort = 0;

        public static SFSManager pInstance {
            get {
                // Created lazily on a "SFSManager" object that survives level loads.
                if (mInstance == null) {
                    mInstance = new GameObject("SFSManager").AddComponent<SFSManager>();
                    DontDestroyOnLoad(mInstance.gameObject);
                }
                return mInstance;
            }
        }

        public static SFSRequest RequestHandler {
            get {
                SFSManager manager = pInstance;
                if (manager.mRequestHandler == null) {
                    manager.mRequestHandler = new SFSRequest(manager);
                }
                return manager.mRequestHandler;
            }
        }

        // One connect, login or extension round trip at a time (see SFSRequest).
        public static bool IsBusy { get; set; }
        public static bool IsActive { get { return mInstance != null; } }
        public static bool IsSfsConnected { get { return mInstance != null && mInstance.sfs != null && mInstance.sfs.IsConnected; } }
        public static bool IsSfsLoggedIn { get { return IsSfsConnected && mInstance.mLoggedIn; } }

        // Lobby JSON of the last login, and the hand-off slots between scenes.
        public static object LobbyData { get; set; }
        public static object GameData { get; set; }
        public static object GamePlayData { get; set; }

        void Awake() {
            if (mRequestHandler == null) {
                mRequestHandler = new SFSRequest(this);
            }
        }

        void Update() {
            if (sfs != null) {
                sfs.ProcessEvents();
            }
        }

        void OnApplicationQuit() {
            ClearSFS();
        }

        /// <summary>
        /// Connects to ip:port (after dropping any other connection). With autoLogin the stored
        /// session logs in as soon as the connection is up, and only the login result is reported.
        /// An existing connection to the same server is reused unless doForceReconnect.
        /// </summary>
        public void ConnectSfs(string ip, int port, bool autoLogin, bool doForceReconnect, SfsServerCallBack cb) {
            mCallBack = cb;
            mAutoLogin = autoLogin;
            if (!doForceReconnect && IsSfsConnected && ip == mCurrServerIp && port == mCurrServerPort) {
                if (mLoggedIn && mLastLogin != null) {
                    Report(true, SFSResponseType.Login, mLastLogin, "Null");
                } else if (autoLogin) {
                    AutoLogin();
                } else {
                    Report(true, SFSResponseType.Connect, null, "Null");
                }
                return;
            }
            ClearSFS();
            mCurrServerIp = ip;
            mCurrServerPort = port;
            sfs = new SmartFox();
            sfs.AddEventListener(SFSEvent.CONNECTION, OnConnection);
            sfs.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
            sfs.AddEventListener(SFSEvent.LOGIN, OnLogin);
            sfs.AddEventListener(SFSEvent.LOGIN_ERROR, OnLoginError);
            sfs.AddEventListener(SFSEvent.LOGOUT, OnLogout);
            sfs.AddEventListener(SFSEvent.EXTENSION_RESPONSE, evt => Report(true, SFSResponseType.ExtensionResponse, evt, "Null"));
            sfs.AddEventListener(SFSEvent.PUBLIC_MESSAGE, evt => Report(true, SFSResponseType.PublicMessgeResponse, evt, "Null"));
            sfs.AddEventListener(SFSEvent.PRIVATE_MESSAGE, evt => Report(true, SFSResponseType.PrivateMessgeResponse, evt, "Null"));
            sfs.AddEventListener(SFSEvent.ROOM_JOIN, evt => Report(true, SFSResponseType.OnJoinRoomResponse, evt, "Null"));
            sfs.AddEventListener(SFSEvent.USER_ENTER_ROOM, evt => Report(true, SFSResponseType.OnUserEnterRoomResponse, evt, "Null"));
            sfs.AddEventListener(SFSEvent.USER_EXIT_ROOM, evt => Report(true, SFSResponseType.OnUserExitRoomResponse, evt, "Null"));
            sfs.AddEventListener(SFSEvent.USER_VARIABLES_UPDATE, evt => Report(true, SFSResponseType.UserVariableUpdateResponse, evt, "Null"));
            JalvabexUtils.Log("[SFSManager] Connecting " + ip + ":" + port, 600);
            sfs.Connect(ip, port);
        }

        public void Login(string token, string userId, string pwd, string zone, SfsServerCallBack cb) {
            mCallBack = cb;
            if (!IsSfsConnected) {
                Report(false, SFSResponseType.Login, null, "Not connected");
                return;
            }
            // The session token issued by the auth server goes in the login parameters.
            ISFSObject data = new SFSObject();
            data.PutUtfString("garsaVikToken", token);
            sfs.Send(new LoginRequest(userId, pwd, zone, data));
        }

        public void Logout(SfsServerCallBack cb) {
            mCallBack = cb;
            if (IsSfsLoggedIn) {
                sfs.Send(new LogoutRequest());
            } else {
                IsBusy = false;
                ClearSFS();
            }
        }

        // Drops the connection quietly: no event of the old connection is reported.
        public void ClearSFS() {
            if (sfs != null) {
                sfs.RemoveAllEventListeners();
                sfs.Disconnect();
                sfs = null;
            }
            mLoggedIn = false;
            mLastLogin = null;
        }

        public bool SendExtensionMethod(string extension, ISFSObject data, SfsServerCallBack cb) {
            mCallBack = cb;
            if (!IsSfsConnected) {
                return false;
            }
            sfs.Send(new ExtensionRequest(extension, data));
            return true;
        }

        public void SendPublicMessage(string message, Room room, SfsServerCallBack cb) {
            mCallBack = cb;
            if (!IsSfsLoggedIn || (room == null && sfs.LastJoinedRoom == null)) {
                Report(false, SFSResponseType.PublicMessageRequest, null, "No room joined");
                return;
            }
            sfs.Send(new PublicMessageRequest(message, null, room));
        }

        public void SendPrivateMessage(string message, int buddyId, Room room, SfsServerCallBack cb) {
            mCallBack = cb;
            if (!IsSfsLoggedIn) {
                Report(false, SFSResponseType.PrivateMessageRequest, null, "Not logged in");
                return;
            }
            sfs.Send(new PrivateMessageRequest(message, buddyId));
        }

        // The chat identity of this user: display name, avatar URL and scroll-view name.
        public void UpdateUserVariables(string name, string avatarUrl, string scrollViewName) {
            if (!IsSfsLoggedIn) {
                return;
            }
            List<UserVariable> vars = new List<UserVariable>();
            vars.Add(new SFSUserVariable("name", name));
            vars.Add(new SFSUserVariable("url", avatarUrl));
            vars.Add(new SFSUserVariable("svname", scrollViewName));
            sfs.Send(new SetUserVariablesRequest(vars));
        }

        public void LeaveRoom() {
            if (IsSfsConnected && sfs.LastJoinedRoom != null) {
                sfs.Send(new LeaveRoomRequest(sfs.LastJoinedRoom));
            }
        }

        /// <summary>
        /// Reconnects to the current server and logs in again. When it fails, doAlertUser reports
        /// the failed connect to the listener; otherwise the request handler's connection-failure
        /// path drops queued requests and fetches fresh lobby data.
        /// </summary>
        public void RetryConnection(SfsServerCallBack cb, bool doAlertUser) {
            IsBusy = true;
            ConnectSfs(mCurrServerIp, mCurrServerPort, true, true, cb);
            mDoAlertOnFailure = doAlertUser;
        }

        #region SFS events

        private void OnConnection(BaseEvent evt) {
            bool alert = mDoAlertOnFailure;
            mDoAlertOnFailure = true;
            if ((bool)evt.Params["success"]) {
                if (mAutoLogin) {
                    AutoLogin();
                } else {
                    Report(true, SFSResponseType.Connect, evt, "Null");
                }
                return;
            }
            string msg = evt.Params.Contains("errorMessage") ? (string)evt.Params["errorMessage"] : "Connection failed";
            JalvabexUtils.Log("[SFSManager] Connection failed: " + msg, 400);
            ClearSFS();
            // The attempt is over, so the busy gate opens before the failure is reported.
            IsBusy = false;
            if (alert) {
                Report(false, SFSResponseType.Connect, evt, msg);
            } else {
                RequestHandler.ConnectionFailed(msg);
            }
        }

        private void OnConnectionLost(BaseEvent evt) {
            string reason = (string)evt.Params["reason"];
            JalvabexUtils.Log("[SFSManager] Connection lost: " + reason, 400);
            ClearSFS();
            IsBusy = false;
            Report(false, SFSResponseType.ConnectionLost, evt, reason);
        }

        private void OnLogin(BaseEvent evt) {
            mLoggedIn = true;
            mLastLogin = evt;
            Report(true, SFSResponseType.Login, evt, "Null");
        }

        private void OnLoginError(BaseEvent evt) {
            mLoggedIn = false;
            Report(false, SFSResponseType.Login, evt, (string)evt.Params["errorMessage"]);
        }

        private void OnLogout(BaseEvent evt) {
            // The logout round trip ends the session and the connection; the gate opens here
            // because the request handler's Logout case only logs.
            ClearSFS();
            IsBusy = false;
            Report(true, SFSResponseType.Logout, evt, "Null");
        }

        #endregion SFS events

        private void AutoLogin() {
            Login(PlayerPrefs.GetString("SESID"), PlayerPrefs.GetString("UID"), PlayerPrefs.GetString("IPROPWD"), PlayerPrefs.GetString("zone"), mCallBack);
        }

        private void Report(bool success, SFSResponseType type, BaseEvent evt, string errorMsg) {
            if (mCallBack != null) {
                mCallBack(success, type, evt, errorMsg);
            }
        }
    }
}

// Fallback chat listener: SFSRequest hands it the chat events when no chat view is listening; no chat view
// reads them here, so it drops them. IsChatEnabled is true while the chat panel is open.
public class Chat_StoringJoinUserValues : ISFSResponseListner {
    private static Chat_StoringJoinUserValues mInstance;

    public static Chat_StoringJoinUserValues Instance {
        get {
            if (mInstance == null) {
                mInstance = new Chat_StoringJoinUserValues();
            }
            return mInstance;
        }
    }

    // True while the chat panel is open.
    public bool IsChatEnabled;

    public void SFSResponse(ResponseStatus status, SFSResponseType type, string cmd = "Null", object data = null, string errorMsg = "Null") {
    }
}
