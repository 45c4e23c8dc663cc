/*
 * Wraps the SFS client manager with a request layer that sends game, fantasy-game and chat
 * commands and routes every server result to two listeners. SFSRequestType only holds string
 * constants: extension command names, and the keys under which a request's JSON is stored. Each
 * request method first checks the shared SFSManager.IsBusy gate. If the client is already
 * connected to the target IP, it sends the extension at once. Otherwise it stores the request in
 * fields, connects with auto-login, and replays the stored request when the Login result reaches
 * SfsCallBack. Every callback goes through SfsCallBack, which dispatches on the response type,
 * clears IsBusy and reports to the main or chat listener. SetResponseListner should be called
 * before any request, since several busy paths call the main listener without a null check.
 */
using System;
using SimpleJSON;
using Sfs2X.Entities.Data;
using Sfs2X.Core;
using Sfs2X.Entities;

namespace SFSAbstract {
    /// <summary>
    /// Holds only constants in two nested structs; the constructor sets up nothing.
    /// </summary>
    public class SFSRequestType {
        public SFSRequestType () {
        }

        /// <summary>
        /// Command names passed as the extension name to SendExtensionMethod; METHOD_NOTIFICATION
        /// is also compared against the cmd of incoming extension responses.
        /// </summary>
        public struct Extension {
            public const string METHOD_GAME_SELECT = "GameSelect"; 
            public const string METHOD_GAME_SEARCH = "GameSearch";
            public const string METHOD_GAME_CREATE = "GameCreate";
            public const string METHOD_GAME_JOIN = "GameJoin";
            public const string METHOD_ACTIVE_GAMES = "ListActiveGames";
            public const string  METHOD_NOTIFICATION = "Notification";
            public const string METHOD_PICK = "RequestBet";
            public const string METHOD_REPEAT_PICKS = "RepeatPicks";
            public const string METHOD_PICK_RESOLUTION = "BetResolution";
            public const string METHOD_KEEP_ALIVE = "KeepAlive";
            public const string METHOD_FANTASY_GAME_CREATE = "FanGameCreate";
            public const string METHOD_FANTASY_GAME_JOIN = "FanGameJoin";
			public const string METHOD_GETUSERLIST_CHAT ="UserList";
        }

        /// <summary>
        /// Keys under which ToSFSObject stores a request's JSON text; each is used together with a
        /// matching Extension command, e.g. GAME_JOIN_REQ with METHOD_GAME_JOIN.
        /// </summary>
        public struct Game {
            public const string GAME_SELECT_REQ = "GameListReq";                
            public const string GAME_SEARCH_REQ = "GameSearchReq";
            public const string GAME_CREATE_REQ = "GameCreateReq";
            public const string GAME_JOIN_REQ = "GameJoinReq";
            public const string ACTIVE_GAMES_REQ = "ListActiveGamesReq";
            public const string KEEP_ALIVE_REQ = "Ping";
            public const string PICK_REQ = "UserGameBetReq";
            public const string REPEAT_PICKS_REQ = "RepeatPicksReq";
            public const string FANTASY_GAME_CREATE_REQ = "FanGameCreateReq";
            public const string FANTASY_GAME_JOIN_REQ = "FanGameJoinReq";
			public const string GETUSERLIST_CHAT_REQ = "UserListReq";
        }
    }

    /// <summary>
    /// Sends requests through SFSManager and dispatches every result through SfsCallBack; holds at
    /// most one deferred request at a time in the fields below.
    /// </summary>
    public class SFSRequest {
        /// <summary>
        /// Performs the actual connect, login and send calls, and supplies the current server IP
        /// and port used as fallbacks.
        /// </summary>
        private SFSManager mSfsManger;
        /// <summary>
        /// Set when a request had to open a connection first; the Login case of SfsCallBack uses it
        /// to decide whether to replay the stored request. It is cleared on connect failure, on any
        /// successful extension response and in CleanData.
        /// </summary>
        private Boolean mDoForceReconnect = false;
        /// <summary>
        /// The stored request's payload key, command name and JSON; a replay goes ahead only when
        /// all three are non-empty.
        /// </summary>
        private string mGameRequestType;
        private string mGameJSONData = string.Empty;
        private string mExtensionType;
        /// <summary>
        /// When true at a successful login, SfsCallBack reports Reconnected to the main listener
        /// instead of replaying or reaching the shared tail.
        /// </summary>
        private bool mIsReconnecting = false;

        /// <summary>
        /// Receives busy rejections, connection and login results, and extension responses.
        /// </summary>
        private ISFSResponseListner mListner = null;
        /// <summary>
        /// Receives chat, room and user-variable events; if it is still null at a successful login,
        /// SfsCallBack fills it with Chat_StoringJoinUserValues.Instance.
        /// </summary>
        private ISFSResponseListner mChatListner=null;

        public SFSRequest(SFSManager sfsManager) {
            mSfsManger = sfsManager;
        }

        public void SetResponseListner(ISFSResponseListner listner) {
            mListner = listner;
        }

		public void SetChatListner (ISFSResponseListner listner) {
			// Null is accepted, and chat events are then dropped until a later login supplies the
			// default chat listener.
			JalvabexUtils.Log( "[SFS SetListner] : ChatListner" + (listner != null ? listner.ToString() : "Null"), 600);
			mChatListner = listner;
		}

        /// <summary>
        /// Rejects the call while another operation holds the busy gate, and rejects an empty IP or
        /// port 0 with InvalidCredentials; otherwise it takes the gate and starts an asynchronous
        /// connect.
        /// </summary>
        public void ConnectSfs(string ip, int port, Boolean autoLogin = false, Boolean doForceReconnect = false) {

            if (SFSManager.IsBusy) {
                mListner.SFSResponse(ResponseStatus.SFSBusy, SFSResponseType.Connect, "Null", null, "SFS Server Is Busy");
                return;
            }

            if (ip == string.Empty || port == 0) {

                string Msg = "IP : " + mSfsManger.mCurrServerIp + "|| Port : " + mSfsManger.mCurrServerPort;
                // NetworkErrorHandler writes the message through the out parameter, and that
                // message is what the listener receives.
                NetworkConnectionManager.NetworkErrorHandler(ResponseStatus.InvalidCredentials, out Msg);
                if (mListner != null) {
                    mListner.SFSResponse(ResponseStatus.InvalidCredentials, SFSResponseType.Connect, "Null", null, Msg);
                }
                return;
            }

            // The gate is taken here and is released only in SfsCallBack, when the connect or
            // login result arrives.
            mIsReconnecting = false;
            SFSManager.IsBusy = true;
            // An exception from the manager is logged and not rethrown, so the caller gets no
            // failure signal.
            try {
                mSfsManger.ConnectSfs(ip, port, autoLogin, doForceReconnect, new SfsServerCallBack(SfsCallBack));
            } catch (Exception ex) {
                JalvabexUtils.Log(ex.ToString(), 100);
            }
        }

        /// <summary>
        /// Reuses the manager's current IP and port; if those are empty or 0, ConnectSfs reports
        /// InvalidCredentials.
        /// </summary>
        public void ReConnect(Boolean autoLogin = false, Boolean doForceReconnect = false) {
            ConnectSfs(mSfsManger.mCurrServerIp, mSfsManger.mCurrServerPort, autoLogin, doForceReconnect);
        }

        /// <summary>
        /// Takes the busy gate; the Login case of SfsCallBack clears it on success, and the shared
        /// tail clears it otherwise.
        /// </summary>
        public void Login(string tocken, string userId, string pwd, string zone) {

            if (SFSManager.IsBusy) {
                mListner.SFSResponse(ResponseStatus.SFSBusy, SFSResponseType.Login, "Null", null, "SFS Server Is Busy");
                return;
            }

            SFSManager.IsBusy = true;
            mSfsManger.Login(tocken, userId, pwd, zone, new SfsServerCallBack(SfsCallBack));
        }

        /// <summary>
        /// Talks to the server only when it is both connected and logged in; otherwise it clears
        /// the local SFS state. In both cases the stored request is dropped at once, before any
        /// server reply.
        /// </summary>
        public void Logout() {

            if (SFSManager.IsSfsConnected && SFSManager.IsSfsLoggedIn) {
                SFSManager.IsBusy = true;
                mSfsManger.Logout(new SfsServerCallBack(SfsCallBack));
            } else {
                mSfsManger.ClearSFS();
            }
            CleanData();
        }

        #region Request methods 

        /// <summary>
        /// Returns false when busy, the SendExtensionMethod result when it sends directly, and true
        /// when it starts a connection whose login will replay the request.
        /// </summary>
        public Boolean GameCreate(SFSData sfsData) {
            Boolean success = false;

            if (SFSManager.IsBusy) {
                mListner.SFSResponse(ResponseStatus.SFSBusy, SFSResponseType.ExtensionRequest, "Null", null, "SFS Server Is Busy");
                return success;
            }

            string JsonData = sfsData.JsonData;
            string passWord = sfsData.Password == null ? string.Empty : (sfsData.Password.Length <= 0 ? string.Empty : sfsData.Password);
            // A null or empty ServerIp falls back to the manager's current IP.
            string ip = sfsData.ServerIp == null ? mSfsManger.mCurrServerIp : sfsData.ServerIp.Length <= 0 ? mSfsManger.mCurrServerIp : sfsData.ServerIp;
            // Any port that is not positive falls back to the current port; e.g. 9933 is kept,
            // while -1, 0 or -5 become mCurrServerPort.
            int port = sfsData.ServerPort == -1 || sfsData.ServerPort == 0 ? mSfsManger.mCurrServerPort : (sfsData.ServerPort <= 0 ? mSfsManger.mCurrServerPort : sfsData.ServerPort);

            
            JalvabexUtils.Log("[SFSRequest]Sending Extension Request command : GameCreateReq|| data:" + JsonData + "|| Curr Ip :" + mSfsManger.mCurrServerIp + "|| In Request Ip :" + sfsData.ServerIp, 600);

            // Only the IP is compared, so a request for the current IP on another port still goes
            // out on the existing connection.
            if (SFSManager.IsSfsConnected && mSfsManger.mCurrServerIp == ip) {
                // The request is recorded for data collection before it is sent.
                DataCollection.DataCollectionNotifier.LogSFSRequest(JsonData, SFSRequestType.Extension.METHOD_GAME_CREATE);
                return mSfsManger.SendExtensionMethod(SFSRequestType.Extension.METHOD_GAME_CREATE, this.ToSFSObject(SFSRequestType.Game.GAME_CREATE_REQ, JsonData), new SfsServerCallBack(SfsCallBack));
            } else {
                // Deferred path, e.g. when a request names another IP: the request is stored, the
                // gate is taken, and the connect runs with auto-login and force-reconnect set, so
                // the later Login result sends METHOD_GAME_CREATE with this JSON under
                // GAME_CREATE_REQ.
                SFSManager.IsBusy = true;
                mDoForceReconnect = true;
                mGameRequestType = SFSRequestType.Game.GAME_CREATE_REQ;
                mExtensionType = SFSRequestType.Extension.METHOD_GAME_CREATE;
                mGameJSONData = JsonData;

                mSfsManger.ConnectSfs(ip, port, true, true, new SfsServerCallBack(SfsCallBack));

                success = true;
                return success;
            }
        }

        /// <summary>
        /// Follows the same direct-or-deferred flow as GameCreate, using the fantasy command and
        /// key, and writes no log line.
        /// </summary>
        public Boolean FantasyGameCreate(SFSData sfsData) {
            Boolean success = false;

            if (SFSManager.IsBusy) {
                mListner.SFSResponse(ResponseStatus.SFSBusy, SFSResponseType.ExtensionRequest, "Null", null, "SFS Server Is Busy");
                return success;
            }

            string JsonData = sfsData.JsonData;
            string passWord = sfsData.Password == null ? string.Empty : (sfsData.Password.Length <= 0 ? string.Empty : sfsData.Password);
            string ip = sfsData.ServerIp == null ? mSfsManger.mCurrServerIp : sfsData.ServerIp.Length <= 0 ? mSfsManger.mCurrServerIp : sfsData.ServerIp;
            int port = sfsData.ServerPort == -1 || sfsData.ServerPort == 0 ? mSfsManger.mCurrServerPort : (sfsData.ServerPort <= 0 ? mSfsManger.mCurrServerPort : sfsData.ServerPort);

           if (SFSManager.IsSfsConnected && mSfsManger.mCurrServerIp == ip) {
                DataCollection.DataCollectionNotifier.LogSFSRequest(JsonData, SFSRequestType.Extension.METHOD_FANTASY_GAME_CREATE);
                return mSfsManger.SendExtensionMethod(SFSRequestType.Extension.METHOD_FANTASY_GAME_CREATE, this.ToSFSObject(SFSRequestType.Game.FANTASY_GAME_CREATE_REQ, JsonData), new SfsServerCallBack(SfsCallBack));
            } else {
                SFSManager.IsBusy = true;
                mDoForceReconnect = true;
                mGameRequestType = SFSRequestType.Game.FANTASY_GAME_CREATE_REQ;
                mExtensionType = SFSRequestType.Extension.METHOD_FANTASY_GAME_CREATE;
                mGameJSONData = JsonData;

                mSfsManger.ConnectSfs(ip, port, true, true, new SfsServerCallBack(SfsCallBack));

                success = true;
                return success;
            }
        }

        /// <summary>
        /// Builds the join JSON with the session value read from the "SESID" PlayerPrefs key, the
        /// userGameId and, if present, the password under "np". It also records the password, or
        /// null, on DeepLink.Instance. A null UserGameId returns false without touching DeepLink or
        /// the server.
        /// </summary>
        public Boolean GameJoin(SFSData sfsData) {
            Boolean success = false;

            string userGameId = sfsData.UserGameId;
            // The password is normalised to empty rather than null, so a missing password leads to
            // the else branch and clears DeepLink's password.
            string passWord = sfsData.Password == null ? string.Empty : (sfsData.Password.Length <= 0 ? string.Empty : sfsData.Password);
            string ip = sfsData.ServerIp == null ? mSfsManger.mCurrServerIp : sfsData.ServerIp.Length <= 0 ? mSfsManger.mCurrServerIp : sfsData.ServerIp;
            int port = (sfsData.ServerPort == -1 || sfsData.ServerPort == 0) ? mSfsManger.mCurrServerPort : (sfsData.ServerPort <= 0 ? mSfsManger.mCurrServerPort : sfsData.ServerPort);

            if (userGameId != null) {
                // Parsing "{}" yields an empty JSON object that the keys are added to.
                JSONNode data = JSONNode.Parse("{}");
                data.Add("garsaVikToken", UnityEngine.PlayerPrefs.GetString("SESID"));
                data.Add("userGameId", userGameId);

                if (passWord != null && passWord.Length > 0) {
                    data.Add("np", passWord);

                    DeepLink.Instance.password = passWord;
                } else {
                    DeepLink.Instance.password = null;
                }
                // A string argument selects the private overload, which holds the busy check and
                // the connect-or-send choice.
                success = this.GameJoin(data.ToString(), ip, port);
            }
            return  success;
        }

        /// <summary>
        /// Uses the same direct-or-deferred logic as GameCreate, storing GAME_JOIN_REQ and
        /// METHOD_GAME_JOIN for replay after login.
        /// </summary>
        private Boolean GameJoin(string jsonData, string ip = "", int port = -1) {
            Boolean success = false;

            if (SFSManager.IsBusy) {
                mListner.SFSResponse(ResponseStatus.SFSBusy, SFSResponseType.ExtensionRequest, "Null", null, "SFS Server Is Busy");
                return success;
            }

            JalvabexUtils.Log("[SFSRequest]Sending Extension Request command : GameJoinReq|| Curr Ip :" + mSfsManger.mCurrServerIp + "|| In Request Ip :" + ip, 600);

            if (SFSManager.IsSfsConnected && mSfsManger.mCurrServerIp == ip) {
                DataCollection.DataCollectionNotifier.LogSFSRequest(jsonData, SFSRequestType.Extension.METHOD_GAME_JOIN);
                return mSfsManger.SendExtensionMethod(SFSRequestType.Extension.METHOD_GAME_JOIN, this.ToSFSObject(SFSRequestType.Game.GAME_JOIN_REQ, jsonData), new SfsServerCallBack(SfsCallBack));

            } else {
                SFSManager.IsBusy = true;
                mDoForceReconnect = true;
                mGameRequestType = SFSRequestType.Game.GAME_JOIN_REQ;
                mExtensionType = SFSRequestType.Extension.METHOD_GAME_JOIN ;
                mGameJSONData = jsonData;

                mSfsManger.ConnectSfs(ip, port, true, true, new SfsServerCallBack(SfsCallBack));

                success = true;
                return success;
            }
        }


		/// <summary>
		/// Unlike GameJoin, it still sends when UserGameId is null, and the payload is then the
		/// empty object "{}".
		/// </summary>
		public Boolean ChatUserList(SFSData sfsData) {
			Boolean success = false;
			string userGameId = sfsData.UserGameId;
			JSONNode data = JSONNode.Parse("{}");
			if (userGameId != null) {
				
				data.Add("garsaVikToken", UnityEngine.PlayerPrefs.GetString("SESID"));
				data.Add("userGameId", userGameId);
			}
				success = this.ChatUserList(data.ToString());
			return success;
		}

		/// <summary>
		/// Has no deferred path: when not connected it returns false without connecting, and it
		/// does not take the busy gate. The reply arrives through the ExtensionResponse case.
		/// </summary>
		private Boolean ChatUserList(string jsonData) {
			Boolean success = false;
			
			if (SFSManager.IsBusy) {
				mListner.SFSResponse(ResponseStatus.SFSBusy, SFSResponseType.ExtensionRequest, "Null", null, "SFS Server Is Busy");
				return success;
			}
			if (SFSManager.IsSfsConnected) {
				JalvabexUtils.Log("[SFSRequest]Sending Extension Request command ChatUserList***: UserListReq|| Curr Ip :" + mSfsManger.mCurrServerIp, 600);
				return mSfsManger.SendExtensionMethod(SFSRequestType.Extension.METHOD_GETUSERLIST_CHAT, this.ToSFSObject(SFSRequestType.Game.GETUSERLIST_CHAT_REQ, jsonData), new SfsServerCallBack(SfsCallBack));
				
			}
		
			return success;
		}

        /// <summary>
        /// Mirrors the public GameJoin, including the DeepLink password handling, and hands off to
        /// the fantasy overload.
        /// </summary>
        public Boolean FantasyGameJoin(SFSData sfsData) {
            Boolean success = false;

            string userGameId = sfsData.UserGameId;
            string passWord = sfsData.Password == null ? string.Empty : (sfsData.Password.Length <= 0 ? string.Empty : sfsData.Password);
            string ip = sfsData.ServerIp == null ? mSfsManger.mCurrServerIp : sfsData.ServerIp.Length <= 0 ? mSfsManger.mCurrServerIp : sfsData.ServerIp;
            int port = sfsData.ServerPort == -1 || sfsData.ServerPort == 0 ? mSfsManger.mCurrServerPort : (sfsData.ServerPort <= 0 ? mSfsManger.mCurrServerPort : sfsData.ServerPort);

            if (userGameId != null) {
                JSONNode data = JSONNode.Parse("{}");
                data.Add("garsaVikToken", UnityEngine.PlayerPrefs.GetString("SESID"));
                data.Add("userGameId", userGameId);

                if (passWord != null && passWord.Length > 0) {
                    data.Add("np", passWord);

                    DeepLink.Instance.password = passWord;
                } else {
                    DeepLink.Instance.password = null;
                }
                success = this.FantasyGameJoin(data.ToString(), ip, port);
            }
            return success;
        }

        /// <summary>
        /// Mirrors the private GameJoin with the fantasy join command and key.
        /// </summary>
        private Boolean FantasyGameJoin(string jsonData, string ip = "", int port = -1) {
            Boolean success = false;

            if (SFSManager.IsBusy) {
                mListner.SFSResponse(ResponseStatus.SFSBusy, SFSResponseType.ExtensionRequest, "Null", null, "SFS Server Is Busy");
                return success;
            }

            if (SFSManager.IsSfsConnected && mSfsManger.mCurrServerIp == ip) {
                DataCollection.DataCollectionNotifier.LogSFSRequest(jsonData, SFSRequestType.Extension.METHOD_FANTASY_GAME_JOIN);
                return mSfsManger.SendExtensionMethod(SFSRequestType.Extension.METHOD_FANTASY_GAME_JOIN, this.ToSFSObject(SFSRequestType.Game.FANTASY_GAME_JOIN_REQ, jsonData), new SfsServerCallBack(SfsCallBack));

            } else {
                SFSManager.IsBusy = true;
                mDoForceReconnect = true;
                mGameRequestType = SFSRequestType.Game.FANTASY_GAME_JOIN_REQ;
                mExtensionType = SFSRequestType.Extension.METHOD_FANTASY_GAME_JOIN;
                mGameJSONData = jsonData;

                mSfsManger.ConnectSfs(ip, port, true, true, new SfsServerCallBack(SfsCallBack));

                success = true;
                return success;
            }
        }

        /// <summary>
        /// Feeds a failure into the ConnectionFaileure case, which drops any stored request and
        /// asks NetworkConnectionManager for lobby data. That case returns before the code that
        /// clears IsBusy.
        /// </summary>
        public void ConnectionFailed(string errorMsg) {
            string Msg = errorMsg ;
            SfsCallBack(false, SFSResponseType.ConnectionFaileure, null, Msg);
        }

        public void SendPublicMessage(string message) {
            // A busy rejection is reported straight to the listener as SFSBusy, leaving the busy
            // gate to the request that holds it.
            if (SFSManager.IsBusy) {
                if (mListner != null) {
                    mListner.SFSResponse(ResponseStatus.SFSBusy, SFSResponseType.ExtensionRequest, "Null", null, "SFS Server Is Busy");
                }
                return;
            } else {
                // Unlike the game requests, this neither takes the busy gate nor checks the
                // connection.
                mSfsManger.SendPublicMessage(message, null, new SfsServerCallBack(SfsCallBack));
            }

        }

        /// <summary>
        /// Same busy handling as SendPublicMessage, passing the buddy id through to the manager.
        /// </summary>
        public void SendPrivateMessage(string message, int buddyid) {
            if (SFSManager.IsBusy) {
                if (mListner != null) {
                    mListner.SFSResponse(ResponseStatus.SFSBusy, SFSResponseType.ExtensionRequest, "Null", null, "SFS Server Is Busy");
                }
                return;
            } else {
                mSfsManger.SendPrivateMessage(message, buddyid, null, new SfsServerCallBack(SfsCallBack));
            }
        }

		/// <summary>
		/// Passed straight to the manager without a busy check; the Login case calls it with the
		/// stored user name, the avatar URL and "nic".
		/// </summary>
		public void UpdateUserVariables(string name,string avatarurl,string scrollviewname) {

			mSfsManger.UpdateUserVariables (name, avatarurl ,scrollviewname);
		}

        /// <summary>
        /// Passed straight through, with no busy check and no callback.
        /// </summary>
        public void LeaveRoom() {
            mSfsManger.LeaveRoom();
        }

        #endregion Request methods 

        #region Response methods
        /// <summary>
        /// Lets asynchronous SFS events enter the same dispatch as request callbacks, always with
        /// an empty error message.
        /// </summary>
        public void SendSFSAsyncResponse(Boolean success, SFSResponseType type, BaseEvent evt, string errorMsg = "") {
            SfsCallBack(success, type, evt, String.Empty);
        }

        #endregion Response methods


        /// <summary>
        /// Resets the reconnect flags and the stored request, so a later login does not replay an
        /// old request.
        /// </summary>
        public void CleanData() {
            mIsReconnecting = mDoForceReconnect = false;
            mGameRequestType = mGameJSONData = mGameRequestType = mExtensionType = String.Empty;
        }

        /// <summary>
        /// Sets the retry network state before retrying. While a game is active the retry always
        /// passes true, and otherwise it uses the caller's flag.
        /// </summary>
        public void RetryWithExistingParams(Boolean doAlertUser = false) {
            NetworkConnectionManager.pNetworkState = NetworkState.SFS_RERTY_INT;
            if (ViewController.pInstance.pIsGameActive) {
                mSfsManger.RetryConnection(new SfsServerCallBack(SfsCallBack), true);
            } else {
                mSfsManger.RetryConnection(new SfsServerCallBack(SfsCallBack), doAlertUser);
            }
        }

        #region private methods 

        /// <summary>
        /// Wraps the JSON text as a single UTF string under the given key, e.g. {"GameJoinReq":
        /// "&lt;join JSON&gt;"}.
        /// </summary>
        private ISFSObject ToSFSObject(string Extension, string JSONData) {
            ISFSObject Data = new SFSObject();
            Data.PutUtfString(Extension, JSONData);
            return Data;
        }

        /// <summary>
        /// Central dispatch for every SFS result. A case returns early when it fully handles the
        /// event; otherwise it breaks to the shared tail, which lets NetworkConnectionManager
        /// handle errors, then clears IsBusy and reports Success or Fail to the main listener.
        /// </summary>
        private void SfsCallBack(Boolean succuss, SFSResponseType type, BaseEvent evt = null, string errorMsg = "") {

            ResponseStatus responseStatus = ResponseStatus.Success;

			switch (type) {

                case SFSResponseType.ConnectionFaileure: {
                        # region SFSResponseType.ConnectionFaileure

                        // A successful ConnectionFaileure result breaks to the shared tail.
                        if (!succuss) {

                            mGameRequestType = mGameJSONData = mGameRequestType = mExtensionType = String.Empty;
                            mDoForceReconnect = false;
                            NetworkConnectionManager.GetLobbyData();
                            return;
                        }
                        # endregion SFSResponseType.ConnectionFaileure
                    }
                    break;

                case SFSResponseType.Connect: 
                {

                        // Acts only when a deferred request's connect fails: the request is
                        // dropped, lobby data is requested, and the tail is skipped. Any other
                        // Connect result goes to the tail.
                        if(mDoForceReconnect && !succuss) {
							NetworkConnectionManager.GetLobbyData();
                            mGameRequestType = mGameJSONData = mGameRequestType = mExtensionType = String.Empty;
                            mDoForceReconnect = false;
                            return;
						}
					}break;
				
                case SFSResponseType.Login: {
                        # region SFSResponseType.Login

                        if (succuss) {
                            // The gate is released before lobby parsing, so requests issued by the
                            // listeners during this handling are not rejected as busy.
                            SFSManager.IsBusy = false;
                            // If "data" is not an SFSObject, dt is null and lobby handling is
                            // skipped, but the reconnect and replay checks still run.
                            ISFSObject dt = evt.Params["data"] as SFSObject;

                            if (dt != null) {
                                JSONNode lobbyData = null;


                                // The lobby value can arrive as a ByteArray holding UTF-8 JSON
                                // bytes, or as another value whose string form is parsed as JSON.
                                SFSDataWrapper ISData = dt.GetData("lobby");                        
                                if (ISData.Data.GetType() == typeof(Sfs2X.Util.ByteArray)) {
                                    string lobby = System.Text.Encoding.UTF8.GetString((ISData.Data as Sfs2X.Util.ByteArray).Bytes);
                                    lobbyData = JSONNode.Parse(lobby);
									
                                } else {
                                    lobbyData = JSONNode.Parse(ISData.Data.ToString());
                                }
								
								string pData = ("[SFSREquest] Type" + type.ToString() +
								                " ||Status : " +responseStatus.ToString() +
								                " || Lobby Data:"+ lobbyData.ToString() +
								                " || Data Type :" + ISData.Data.GetType().ToString()+
								                " || ErrorMsg:" + errorMsg);
								
								if(mListner != null) {
									pData += " || Listner :" + mListner.ToString ();
								}

								JalvabexUtils.Log(pData,100);
                                // Only a non-empty lobby object is processed; when
                                // SFSResponseHandler returns true it has taken over the response,
                                // and nothing further runs.
                                if (lobbyData != null && lobbyData.Count > 0) {
                                    string Msg = lobbyData.ToString();
                                    if (NetworkConnectionManager.SFSResponseHandler(succuss, type, out errorMsg, out responseStatus, "Null", Msg)) {
                                        return;
                                    }
                                    // The raw lobby JSON is kept on SFSManager. Each key present
                                    // under "s3uri" then overwrites one Constants field, and
                                    // missing keys leave the earlier values in place.
                                    SFSManager.LobbyData = lobbyData.ToString();
                                    if (lobbyData["s3uri"] != null)
                                    {
                                        if (lobbyData["s3uri"]["dn"] != null)
                                        {
                                            Constants.S3_ROOT = lobbyData["s3uri"]["dn"].Value;
                                        }
                                        if (lobbyData["s3uri"]["fl"] != null)
                                        {
                                            Constants.FOLDER_PATH = lobbyData["s3uri"]["fl"].Value;
                                        }
                                        if (lobbyData["s3uri"]["av"] != null)
                                        {
                                            Constants.METHOD_AVATAR = lobbyData["s3uri"]["av"].Value;
                                        }
                                        if (lobbyData["s3uri"]["te"] != null)
                                        {
                                            Constants.METHOD_TROPHY = lobbyData["s3uri"]["te"].Value;
                                        }
                                        if (lobbyData["s3uri"]["tp"] != null)
                                        {
                                            Constants.METHOD_TROPHY_PREVIEW = lobbyData["s3uri"]["tp"].Value;
                                        }
                                        if (lobbyData["s3uri"]["pl"] != null)
                                        {
                                            Constants.METHOD_PLAYER = lobbyData["s3uri"]["pl"].Value;
                                        }
                                        if (lobbyData["s3uri"]["tj"] != null)
                                        {
                                            Constants.METHOD_JERSEY = lobbyData["s3uri"]["tj"].Value;
                                        }
                                        if (lobbyData["s3uri"]["mar"] != null)
                                        {
                                             Constants.METHOD_MARKET = lobbyData["s3uri"]["mar"].Value;
                                        }
                                    }
                                    // The avatar URL is the avatar S3 path followed by the "AV"
                                    // PlayerPrefs value, published with the "UN" name. The chat
                                    // cases below forward only users that carry name, url and
                                    // svname variables.
                                    string Avatarurl = Constants.GetS3Path(Constants.S3PATH.Avatar) + UnityEngine.PlayerPrefs.GetString("AV");
									UpdateUserVariables(UnityEngine.PlayerPrefs.GetString("UN"),Avatarurl,"nic");
									// A default chat listener is attached here, so chat events
									// have a receiver even if SetChatListner was never called.
									if(mChatListner==null)
									{
										mChatListner = Chat_StoringJoinUserValues.Instance;
									}
									if (mChatListner != null) {
										mChatListner.SFSResponse(ResponseStatus.Success, SFSResponseType.Login, "Null", null, "Null");
									}
                                }
                            }

                            // A reconnect login reports Reconnected and returns, so no stored
                            // request is replayed and the shared tail does not run.
                            if (mIsReconnecting) {
                                NetworkConnectionManager.NetworkErrorHandler(ResponseStatus.Reconnected, out errorMsg);
                                mIsReconnecting = false;
                                mListner.SFSResponse(ResponseStatus.Reconnected, type, "Null", null, errorMsg);
                                return;
                            }


                        } else {

                            // Failed login: the error text and code are read from the event when
                            // present, defaulting to empty and 0. If SFSResponseHandler does not
                            // take over, NetworkErrorHandler turns the code into the LoginFailed
                            // message, and control continues to the replay check and the tail.
                            string data = String.Empty;
                            short ErrorCode = 0;
                            if (evt != null && evt.Params != null) {
                                if (evt.Params.Contains("errorMessage")) {
                                    data = (string)evt.Params["errorMessage"];    
                                }
                                if (evt.Params.Contains("errorCode")) {
                                    ErrorCode = (short)evt.Params["errorCode"];
                                }
                                if(mListner != null) {
                                    JalvabexUtils.Log("[SFSREquest] Listner :" + mListner.ToString() +
                                                    "|| Type" + type.ToString() +
                                                    " ||Status : " + responseStatus.ToString() +
                                                    "|| ErrorMsg:" + errorMsg + 
                                                    "|| Response<JSON>:" + errorMsg,100);
                                }
                                
                                string Msg = data;
                                if (NetworkConnectionManager.SFSResponseHandler(succuss, type, out errorMsg, out responseStatus, "Null", Msg)) {
                                    return;
                                }
                                NetworkConnectionManager.NetworkErrorHandler(ResponseStatus.LoginFailed, out errorMsg, ErrorCode);
                            }
                        }


                        // Replays a deferred request. Example: GameJoin for another IP stores
                        // GAME_JOIN_REQ, METHOD_GAME_JOIN and the join JSON, and a successful
                        // login then sends METHOD_GAME_JOIN with that JSON. A missing part is
                        // reported as InvalidCredentials. A failed login requests lobby data and
                        // falls through to the tail.
                        if (mDoForceReconnect) {

                            if (succuss) {
                                if (mGameRequestType == string.Empty || mExtensionType == string.Empty || mGameJSONData == string.Empty) {

                                    string ErrorMsg = "[" + mListner.ToString() + "]" + type.ToString() +
                                                "|| Error : Invalid Data : RequestType" + mGameRequestType +
                                                "|| ExtensionType : " + mExtensionType +
                                                "|| JsonData :" + mGameJSONData;

                                    if (mListner != null) {
                                        mListner.SFSResponse(ResponseStatus.InvalidCredentials,type, ErrorMsg,null,"Null");
                                    }
                                    return;
                                }
                                mSfsManger.SendExtensionMethod(mExtensionType, this.ToSFSObject(mGameRequestType, mGameJSONData), new SfsServerCallBack(SfsCallBack));
                                // The stored fields stay set after this send and are cleared when
                                // the extension response arrives.
                                return;
                            } else {
                                NetworkConnectionManager.GetLobbyData();
                            }
                        }

                        #endregion SFSResponseType.Login
                    }
                    break;
				
                case SFSResponseType.ExtensionResponse: {
                        # region SFSResponseType.ExtensionResponse 

                        if (succuss) {

                            // Any successful extension response clears the stored request,
                            // including the reply to a replayed request.
                            mGameRequestType = mGameJSONData = mGameRequestType = mExtensionType = String.Empty;
                            mDoForceReconnect = false;

                            string cmd = (string)evt.Params["cmd"];
                            ISFSObject dt = evt.Params["params"] as SFSObject;

                            string data = string.Empty;
                            // The server payload is read from "response", either as UTF-8 bytes or
                            // as a value converted to string.
                            SFSDataWrapper ISData = dt.GetData("response");
                            if (ISData.Data.GetType() == typeof(Sfs2X.Util.ByteArray)) {
                                data = System.Text.Encoding.UTF8.GetString((ISData.Data as Sfs2X.Util.ByteArray).Bytes);
                            } else {
                                data = ISData.Data.ToString();
                            }


                            // The gate is released before the reply is forwarded, so listeners can
                            // issue their next request from inside the callback.
                            SFSManager.IsBusy = false;

                            string Data = "[SFSRequest] Listner :";
                            if (mListner != null) {
                                Data += mListner.ToString();
                            } else {
                                Data +="Null ";
                            }
                            JalvabexUtils.Log(Data+ "|| Type " + type.ToString() +
                                                    " ||Status : " + responseStatus.ToString() +
                                                    "|| cmd: " + cmd +
                                                    "|| ErrorMsg:" + errorMsg+
                                                    "|| Response<JSON>:" + data, 100);

                            string msg = data;
                            // When SFSResponseHandler takes over, the listener gets that status
                            // and message with cmd "Null". The response is logged for data
                            // collection only when a listener exists.
                            if (NetworkConnectionManager.SFSResponseHandler(succuss, type, out errorMsg, out responseStatus, cmd, msg)) {
                                if (mListner != null) {
                                    DataCollection.DataCollectionNotifier.LogSFSResposne( data, cmd);
                                    mListner.SFSResponse(responseStatus, SFSResponseType.ExtensionResponse, "Null", data, errorMsg);
                                }
                                return;
                            }

                            // Notification pushes go to the notification manager and never reach
                            // the main listener.
                            if (cmd != null && SFSRequestType.Extension.METHOD_NOTIFICATION.Equals(cmd)) {
                                GarsaVik.Notifications.NotificationManager.Instance.Handler(data);
                                return;
                            }
                            // A failed extension response skips this block and reaches the shared
                            // tail.
                            if (mListner != null) {
                                mListner.SFSResponse(ResponseStatus.Success, SFSResponseType.ExtensionResponse, cmd, data, "Null");
                            }
                            return;

                        }
                        # endregion SFSResponseType.ExtensionResponse 
                    }
                    break;


                case SFSResponseType.PublicMessgeResponse: {
                        # region SFSResponseType.PublicMessgeResponse:
                        // A message is forwarded only when a chat listener exists and the sender
                        // has the name, url and svname variables; otherwise it is dropped. The
                        // case returns either way, so IsBusy is not touched.
                        if (succuss) {
                            string message = (string)evt.Params["message"];
                            Sfs2X.Entities.User sender = (Sfs2X.Entities.User)evt.Params["sender"];

                            if (mChatListner != null && sender.GetVariable("name")!=null && sender.GetVariable("url")!=null && sender.GetVariable("svname")!=null) {
								mChatListner.SFSResponse(ResponseStatus.Success, SFSResponseType.PublicMessgeResponse, "Null", new ChatData { Type = ChatType.Public, Sender = sender.GetVariable("name").GetStringValue(), chatUserID = sender.Id, Message = message,chatAvatarURL=sender.GetVariable("url").GetStringValue(),scrollviewName=sender.GetVariable("svname").GetStringValue()}, "Null");
                            }
                            return;
                        }
                        # endregion SFSResponseType.PublicMessgeResponse:
                    }
                    break;

                case SFSResponseType.PrivateMessgeResponse: {
                        # region SFSResponseType.PrivateMessgeResponse

                        // Uses the same rules as public messages, but the data is marked
                        // ChatType.Private.
                        if (succuss) {
                            string message = (string)evt.Params["message"];
                            Sfs2X.Entities.User sender = (Sfs2X.Entities.User)evt.Params["sender"];

                            if (mChatListner != null && sender.GetVariable("name")!=null && sender.GetVariable("url")!=null && sender.GetVariable("svname")!=null) {
								mChatListner.SFSResponse(ResponseStatus.Success, SFSResponseType.PrivateMessgeResponse, "Null", new ChatData { Type = ChatType.Private, Sender = sender.GetVariable("name").GetStringValue(), Message = message, chatUserID = sender.Id, chatAvatarURL=sender.GetVariable("url").GetStringValue(),scrollviewName=sender.GetVariable("svname").GetStringValue()}, "Null");
                            }

                            return;
                        }

                        # endregion SFSResponseType.PrivateMessgeResponse
                    }
                    break;

                case SFSResponseType.OnJoinRoomResponse: {
                        # region SFSResponseType.OnJoinRoomResponse:

                        // Only the Room object is forwarded to the chat listener; the case returns
                        // without reaching the tail.
                        if (succuss) {
                            Sfs2X.Entities.Room room = (Sfs2X.Entities.Room)evt.Params["room"];
                            string gameId = room.Name.ToString();

                            SFSData sfsData = new SFSData();
                            sfsData.UserGameId = gameId;
                            if (mChatListner != null) {
								mChatListner.SFSResponse(ResponseStatus.Success, SFSResponseType.OnJoinRoomResponse, "Null", new ChatData { Room = room }, "Null");
                            }
                        return;
                        }

                        # endregion SFSResponseType.OnJoinRoomResponse:
                    }
                    break;

                case SFSResponseType.OnUserEnterRoomResponse: {
                        # region SFSResponseType.OnUserEnterRoomResponse

                        // Needs only the name variable, unlike the message cases, and forwards
                        // both user and room identifiers.
                        if (succuss) {
                            Sfs2X.Entities.Room room = (Sfs2X.Entities.Room)evt.Params["room"];
                            Sfs2X.Entities.User user = (Sfs2X.Entities.User)evt.Params["user"];

                            if (mChatListner != null && user.GetVariable("name") != null) {
								mChatListner.SFSResponse(ResponseStatus.Success, SFSResponseType.OnUserEnterRoomResponse, "Null", new ChatData { chatUserID = user.Id, chatUserName = user.GetVariable("name").GetStringValue(),chatRoomID=room.Id,chatRoomName=room.Name, User = user, Room = room }, "Null");
                            }

                            return;
                        }
                        # endregion SFSResponseType.OnUserEnterRoomResponse
                    }
                    break;
				case SFSResponseType.UserVariableUpdateResponse: {
					# region SFSResponseType.UserVariableUpdateResponse
					
					// Forwarded only when the updated user carries all three variables.
					if (succuss) {
						Sfs2X.Entities.User usr = (Sfs2X.Entities.User)evt.Params["user"];
						
						if (mChatListner != null && usr.GetVariable("name") != null && usr.GetVariable("url") != null && usr.GetVariable("svname") != null) {
							mChatListner.SFSResponse(ResponseStatus.Success, SFSResponseType.UserVariableUpdateResponse, "Null", new ChatData { chatUserID = usr.Id, chatUserName = usr.GetVariable("name").GetStringValue(),chatAvatarURL = usr.GetVariable("url").GetStringValue(),scrollviewName = usr.GetVariable("svname").GetStringValue(), User = usr }, "Null");
						}
						
						return;
					}
					# endregion SFSResponseType.UserVariableUpdateResponse
				}
				break;

                case SFSResponseType.OnUserExitRoomResponse: {
                        # region SFSResponseType.OnUserExitRoomResponse: 

                        // Uses the same rule as the room-entry case: only the name variable is
                        // required.
                        if (succuss) {
                            Sfs2X.Entities.Room room = (Sfs2X.Entities.Room)evt.Params["room"];
                            Sfs2X.Entities.User user = (Sfs2X.Entities.User)evt.Params["user"];

                            if (mChatListner != null && user.GetVariable("name") != null) {
								mChatListner.SFSResponse(ResponseStatus.Success, SFSResponseType.OnUserExitRoomResponse, "Null", new ChatData { chatUserID = user.Id, chatUserName = user.GetVariable("name").GetStringValue(),chatRoomID=room.Id,chatRoomName=room.Name, User = user, Room = room }, "Null");
                            }
                            return;
                        }
                        # endregion SFSResponseType.OnUserExitRoomResponse
                    }
                    break;

                // Logout only logs and returns before the shared tail, so neither IsBusy nor the
                // main listener is touched here.
                case SFSResponseType.Logout: {
                        # region SFSResponseType.Logout

                        if (mListner != null) {
                            JalvabexUtils.Log("[" + mListner.ToString() + "]" + type.ToString() +
                                            " ||Status : " + succuss.ToString(), 100);
                        }
                        return;
                        # endregion SFSResponseType.Logout
                    }
            }

#region Error CallBack

            // Shared error path: when SFSResponseHandler takes over, the listener gets its status
            // and message, and the gate is released.
            if (NetworkConnectionManager.SFSResponseHandler(succuss, type, out errorMsg, out responseStatus)) {
                if (mListner != null) {
                    mListner.SFSResponse(responseStatus, type, "Null", null, errorMsg);
                }
                SFSManager.IsBusy = false;
                return;
            }
#endregion Error CallBack

			// Default outcome: the gate is released and the listener gets Success or Fail with the
			// raw error message; with no listener the result is only logged.
			SFSManager.IsBusy = false;
			if (mListner != null) {
				mListner.SFSResponse(succuss ? ResponseStatus.Success : ResponseStatus.Fail, type, "Null", null, errorMsg);	
			} else {
                JalvabexUtils.Log("No Listner Attached", 400);
            }
        }
        #endregion  private methods 
    }
}
