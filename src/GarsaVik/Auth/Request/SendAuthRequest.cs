/*
 * Builds and posts the client's authentication requests. Each static method fills an AuthRequest
 * (or a JSON string) from its arguments and from values kept in PlayerPrefs, then wraps it in an
 * HTTPRequest with a request method, POST and the caller's callback. It hands that to
 * HTTPManager.Instance.PostRequest and returns without waiting; results arrive only through the
 * callbacks. PlayerPrefs is the shared state: keys such as SESID, PROSKIN, UID, LATITUDE and
 * LONGITUDE are read here, and only the G+ refresh reply writes back, to GPTK and GPTKEXP.
 * AutoLogin chooses one of the login senders from the stored PROSKIN value. For G+ with a token
 * close to expiry it first posts a refresh, and GetRefreshTokenResponse then calls AutoLogin
 * again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using SimpleJSON;
using System.Text;
using Common.Logging;
using GarsaVik.HTTPService;

namespace GarsaVik.Auth.Request
{
	public  class SendAuthRequest
	{
		/// <summary>
		/// Sends the device id and network type with the stored position. GPS is attached only when
		/// both LATITUDE and LONGITUDE are saved, so a pair with only one key stored sends no
		/// position at all.
		/// </summary>
		public static void VerifyLocation(HTTPResponseDelegate responseCB)
		{	
			AuthRequest authRequest = new AuthRequest(true);
			authRequest.udid = SystemInfo.deviceUniqueIdentifier;
			authRequest.network = GarsaVik.HTTPService.NetworkType.Get;
			if(PlayerPrefs.HasKey("LATITUDE") && PlayerPrefs.HasKey("LONGITUDE")){
				authRequest.gps = new GPS();
				// The "0.000000" format keeps six decimals, so a stored 12.5 goes out as
				// "12.500000"; every position block in this class formats the same way.
				authRequest.gps.latitude = PlayerPrefs.GetFloat("LATITUDE").ToString("0.000000");
				authRequest.gps.longitude = PlayerPrefs.GetFloat("LONGITUDE").ToString("0.000000");
			}
			HTTPRequest httpReq = new HTTPRequest();
			httpReq.authRequest = authRequest;
			httpReq.requestMethod = HTTPRequestMethod.VERIFY_LOCATION; ;
			httpReq.requestType = HTTPRequestType.POST;
			httpReq.responseCB = responseCB;
			GarsaVik.HTTPService.HTTPManager.Instance.PostRequest(httpReq,50,true);
		}
		
		/// <summary>
		/// Unlike VerifyLocation, this sends the session from SESID and the app version in place of
		/// the device id. An isPermissionEnabled of null or "" leaves isLocationEnabled unset.
		/// provider is copied only if the PROSKIN key exists, so a missing key omits the field
		/// rather than copying the empty string GetString would give.
		/// </summary>
		public static void ValidateGPS(HTTPResponseDelegate responseCB, string isPermissionEnabled = null)
		{	
			AuthRequest authRequest = new AuthRequest(true);
			// GetString gives an empty string when SESID was never stored, so the request still
			// goes out, with an empty token.
			authRequest.garsaVikToken = PlayerPrefs.GetString("SESID");
			authRequest.network = GarsaVik.HTTPService.NetworkType.Get;
			authRequest.AppVersion = "1.0.5";
			if(PlayerPrefs.HasKey("LATITUDE") && PlayerPrefs.HasKey("LONGITUDE")){
				authRequest.gps = new GPS();
				authRequest.gps.latitude = PlayerPrefs.GetFloat("LATITUDE").ToString("0.000000");
				authRequest.gps.longitude = PlayerPrefs.GetFloat("LONGITUDE").ToString("0.000000");
			}
			if((isPermissionEnabled != null) && (isPermissionEnabled.Length > 0))
			{
				authRequest.isLocationEnabled = isPermissionEnabled;
			}
			if(PlayerPrefs.HasKey("PROSKIN"))
			{
				authRequest.provider = PlayerPrefs.GetString("PROSKIN");
			}
			HTTPRequest httpReq = new HTTPRequest();
			httpReq.authRequest = authRequest;
			httpReq.requestMethod = HTTPRequestMethod.VALIDATE_GPS; ;
			httpReq.requestType = HTTPRequestType.POST;
			httpReq.responseCB = responseCB;
			GarsaVik.HTTPService.HTTPManager.Instance.PostRequest(httpReq,50,true);
		}
		
		/// <summary>
		/// Adds the list from InAppPurchase.GetPendingTransactionInfo to the caller's own
		/// AuthRequest, so the caller's object is changed, then posts GUEST_LOGIN. A null list
		/// leaves txnReconcile as the caller set it.
		/// </summary>
		public static void GuestUserLogin(AuthRequest authRequest, HTTPResponseDelegate responseCB)
		{
			HTTPRequest httpReq = new HTTPRequest();
			List<GarsaVik.Payment.TransactionInfo> txnReconcile = GarsaVik.Payment.InAppPurchase.GetPendingTransactionInfo();
			if(txnReconcile != null)
			{
				authRequest.txnReconcile = txnReconcile;
			}

			httpReq.authRequest = authRequest;
			httpReq.requestMethod = HTTPRequestMethod.GUEST_LOGIN;
			httpReq.requestType = HTTPRequestType.POST;
			httpReq.responseCB = responseCB;
			GarsaVik.HTTPService.HTTPManager.Instance.PostRequest(httpReq,20,true);
		}

		/// <summary>
		/// Same reconciliation step as GuestUserLogin, then VERIFY_SOCIAL_TOKEN. AutoLogin calls
		/// this for FB, G+ and TWT once it has a non-empty token.
		/// </summary>
		public static void VerifySocialTokenRequest(AuthRequest authRequest, HTTPResponseDelegate responseCB)
		{
			HTTPRequest httpReq = new HTTPRequest();
			List<GarsaVik.Payment.TransactionInfo> txnReconcile = GarsaVik.Payment.InAppPurchase.GetPendingTransactionInfo();
			if(txnReconcile != null)
			{
				authRequest.txnReconcile = txnReconcile;
			}
			httpReq.authRequest = authRequest;
			httpReq.requestMethod = HTTPRequestMethod.VERIFY_SOCIAL_TOKEN;
			httpReq.requestType = HTTPRequestType.POST;
			httpReq.responseCB = responseCB;
			GarsaVik.HTTPService.HTTPManager.Instance.PostRequest(httpReq,50,true);
		}
		/// <summary>
		/// added for verifing the garsaVikToken
		/// </summary>
		/// <param name="responseCB">Response cb.</param>
		public static void VerifyGarsaVikToken( HTTPResponseDelegate responseCB)
		{
			// The fullest of the session checks: stored token, device id, network, version,
			// position when both keys are saved, pending purchases, and the push token only when
			// remote notifications are enabled.
			AuthRequest authRequest = new AuthRequest(true);
			authRequest.garsaVikToken = PlayerPrefs.GetString("SESID");
			authRequest.udid = SystemInfo.deviceUniqueIdentifier;
			authRequest.network = GarsaVik.HTTPService.NetworkType.Get;
			authRequest.AppVersion = "1.0.5";

			if(PlayerPrefs.HasKey("LATITUDE") && PlayerPrefs.HasKey("LONGITUDE")){
				authRequest.gps = new GPS();
				authRequest.gps.latitude = PlayerPrefs.GetFloat("LATITUDE").ToString("0.000000");
				authRequest.gps.longitude = PlayerPrefs.GetFloat("LONGITUDE").ToString("0.000000");
			}
			List<GarsaVik.Payment.TransactionInfo> txnReconcile = GarsaVik.Payment.InAppPurchase.GetPendingTransactionInfo();
			if(txnReconcile != null)
			{
				authRequest.txnReconcile = txnReconcile;
			}
		    if (GarsaVik.Notifications.PushNotification.Instance.IsRemoteNotificationEnabled)
			{
				authRequest.pnToken = GarsaVik.Notifications.PushNotification.Instance.Token;
			}

			HTTPRequest httpReq = new HTTPRequest();
			httpReq.authRequest = authRequest;
				httpReq.requestMethod = HTTPRequestMethod.VERIFY_GARSAVIK_TOKEN;
				httpReq.requestType = HTTPRequestType.POST;
				httpReq.responseCB = responseCB;
			GarsaVik.HTTPService.HTTPManager.Instance.PostRequest(httpReq,50,true);

		}

		/// <summary>
		/// Posts the caller's AuthRequest unchanged; unlike the sign-in senders, no pending
		/// purchases are attached.
		/// </summary>
		public static void VerifyUsernameAndEmail(AuthRequest authRequest, HTTPResponseDelegate responseCB)
		{
			HTTPRequest httpReq = new HTTPRequest();

			httpReq.authRequest = authRequest;
			httpReq.requestMethod = HTTPRequestMethod.VERIFY_USERNAME_EMAIL;
			httpReq.requestType = HTTPRequestType.POST;
			httpReq.responseCB = responseCB;
			GarsaVik.HTTPService.HTTPManager.Instance.PostRequest(httpReq,20,true);
		}
		
		/// <summary>
		/// Also posts the caller's object as it is, with no pending purchases attached.
		/// </summary>
		public static void SignUpGarsaVikAccount(AuthRequest authRequest, HTTPResponseDelegate responseCB)
		{
			HTTPRequest httpReq = new HTTPRequest();
			
			httpReq.authRequest = authRequest;
			httpReq.requestMethod = HTTPRequestMethod.GARSAVIK_SIGNUP;
			httpReq.requestType = HTTPRequestType.POST;
			httpReq.responseCB = responseCB;
			GarsaVik.HTTPService.HTTPManager.Instance.PostRequest(httpReq,20,true);
		}
		/// <summary>
		/// Serializes the request into jsonData at call time rather than passing it as authRequest.
		/// Changes made to the object after this call therefore do not reach the body. The method
		/// sent is VERIFY_FREECHIPS_PROMOCODE.
		/// </summary>
		public static void CidVerification(CidverificationRequest authRequest, HTTPResponseDelegate responseCB)
		{
			HTTPRequest httpReq = new HTTPRequest();
			
			httpReq.jsonData = authRequest.ToJSON;
			httpReq.requestMethod = HTTPRequestMethod.VERIFY_FREECHIPS_PROMOCODE;
			httpReq.requestType = HTTPRequestType.POST;
			httpReq.responseCB = responseCB;
			GarsaVik.HTTPService.HTTPManager.Instance.PostRequest(httpReq,20,true);
		}
		/// <summary>
		/// Also sent as a pre-serialized jsonData string, like CidVerification and GuestUserEmail.
		/// </summary>
		public static void AcceptTermsOfService(AuthRequest authRequest, HTTPResponseDelegate responseCB)
		{
			HTTPRequest httpReq = new HTTPRequest();
			
			httpReq.jsonData = authRequest.ToJSON;
			httpReq.requestMethod = HTTPRequestMethod.ACCEPT_TERMS_OF_SERVICE;
			httpReq.requestType = HTTPRequestType.POST;
			httpReq.responseCB = responseCB;
			GarsaVik.HTTPService.HTTPManager.Instance.PostRequest(httpReq,20,true);
		}

		/// <summary>
		/// AutoLogin calls this for stored GARSAVIK credentials; pending purchases are attached
		/// here, as in the guest and social logins.
		/// </summary>
		public static void SignInGarsaVikAccount(AuthRequest authRequest, HTTPResponseDelegate responseCB)
		{
			HTTPRequest httpReq = new HTTPRequest();
			List<GarsaVik.Payment.TransactionInfo> txnReconcile = GarsaVik.Payment.InAppPurchase.GetPendingTransactionInfo();
			if(txnReconcile != null)
			{
				authRequest.txnReconcile = txnReconcile;
			}
			httpReq.authRequest = authRequest;
			httpReq.requestMethod = HTTPRequestMethod.GARSAVIK_SIGNIN;
			httpReq.requestType = HTTPRequestType.POST;
			httpReq.responseCB = responseCB;
			GarsaVik.HTTPService.HTTPManager.Instance.PostRequest(httpReq,20,true);

		}

		public static void ConvertGuestUserToRegisteredUser(AuthRequest authRequest, HTTPResponseDelegate responseCB)
		{
			HTTPRequest httpReq = new HTTPRequest();

			httpReq.authRequest = authRequest;
			httpReq.requestMethod = HTTPRequestMethod.CONVERT_GUEST_USER_TO_REGISTERED_USER;
			httpReq.requestType = HTTPRequestType.POST;
			httpReq.responseCB = responseCB;
			GarsaVik.HTTPService.HTTPManager.Instance.PostRequest(httpReq,20,true);
		}

		
		/// <summary>
		/// Chooses a login from the PROSKIN value and returns whether a request was started. It
		/// returns true after posting a social, password or guest login, and also when a G+ token
		/// refresh was posted instead. It returns false and sends nothing when PROSKIN is missing
		/// or empty (GetString then gives ""), when it names an unknown provider, or when the
		/// credential stored for that provider is empty.
		/// </summary>
		public static bool AutoLogin(HTTPResponseDelegate autoLoginListener)
		{
			bool retVal = false;
			// Runs before any sender below reads GetPendingTransactionInfo.
			GarsaVik.Payment.InAppPurchase.ClearAllPendingTransactionInfo();
			string provider = PlayerPrefs.GetString("PROSKIN");
			if(provider != null && provider.Length > 0)
			{
				string socialAcceToken = null;
				string socialAccessTokenSecret = null;
				string providerName = null; 
				string userId = null;
				string userPwd = null;
				if(provider.Equals("FB"))
				{
					providerName = "FB";
					socialAcceToken = PlayerPrefs.GetString("FBTK");
				}else if(provider.Equals("G+"))
				{	
					providerName = "G+";
				
					System.DateTime currentTime = System.DateTime.Now;

					// Ticks are 100-nanosecond units, so dividing by 10,000 gives milliseconds on
					// the same clock GetRefreshTokenResponse uses when it stores GPTKEXP.
					long epoch = (currentTime.Ticks)/10000L;
					string tokenExpTime = PlayerPrefs.GetString("GPTKEXP");

					long  tokenExpiryTime = System.Convert.ToInt64(tokenExpTime);
					// The stored token is used only if it expires more than 5*60*1000 = 300,000 ms
					// (five minutes) from now. For example, an expiry 200,000 ms ahead falls to
					// the refresh branch.
					if(tokenExpiryTime > (epoch + 5*60*1000))
					{
						socialAcceToken = PlayerPrefs.GetString("GPTK");
					}
					else{
						// The old token is dropped, and the refresh reply continues the login
						// through GetRefreshTokenResponse. True is returned here although no login
						// request has been posted yet.
						PlayerPrefs.DeleteKey("GPTK");
						getNewGooglePlusAccessToken();
						
						return true;
					}
				}else if(provider.Equals("TWT"))
				{
					providerName = "TWT";
					socialAcceToken = PlayerPrefs.GetString("TWTK");
					socialAccessTokenSecret = PlayerPrefs.GetString("TWSE");
				}
				else if(provider.Equals("GARSAVIK"))
				{
					providerName = "GARSAVIK";
					userId = PlayerPrefs.GetString("UID");
					userPwd= PlayerPrefs.GetString("IPROPWD");
				}
				else if(provider.Equals("GUST"))
				{	
					providerName = "GUST";
				    userId = PlayerPrefs.GetString("UID");
				}
				else
				{
					// A PROSKIN value that matches none of the providers stops here with false.
					return retVal;
				}
				
				// A request goes out only when the chosen branch found a credential: a non-empty
				// token, a UID with a password, or a UID for GUST. A GARSAVIK entry with no saved
				// password, or an FB entry with an empty token, therefore returns false.
				if((socialAcceToken != null && socialAcceToken.Length > 0) 
				   || (userId != null && userId.Length > 0 && userPwd != null && userPwd.Length > 0)
				   || (userId != null && userId.Length > 0 && providerName.Equals("GUST")))
				{
					AuthRequest authRequest = new AuthRequest(true);
					authRequest.provider = providerName;
					// skin gets the raw PROSKIN value and provider the matched name; in every
					// branch above the two are the same string.
					authRequest.skin = provider;
					authRequest.network = NetworkType.Get;
					authRequest.AppVersion = "1.0.5";
		       		if (GarsaVik.Notifications.PushNotification.Instance.IsRemoteNotificationEnabled)
					{
						authRequest.pnToken = GarsaVik.Notifications.PushNotification.Instance.Token;
					}

					authRequest.udid = SystemInfo.deviceUniqueIdentifier;

					if(PlayerPrefs.HasKey("LATITUDE") && PlayerPrefs.HasKey("LONGITUDE")){
						authRequest.gps = new GPS();
						authRequest.gps.latitude = PlayerPrefs.GetFloat("LATITUDE").ToString("0.000000");
						authRequest.gps.longitude = PlayerPrefs.GetFloat("LONGITUDE").ToString("0.000000");
					}
					// The token case is tested first; only the FB, G+ and TWT branches set a
					// token, so those providers never reach the password or guest cases.
					if(socialAcceToken != null && socialAcceToken.Length > 0)
					{
						authRequest.username = PlayerPrefs.GetString("UID");
						authRequest.credential = new List<Credential>();
						Credential credential = new Credential();
						credential.CredentialType = "token";
						credential.CredentialValue = socialAcceToken;
						
						authRequest.credential.Add(credential);
						// Only the TWT branch reads a secret. It becomes a second credential of
						// type "secret", and only when non-empty.
						if(socialAccessTokenSecret != null && socialAccessTokenSecret.Length > 0)
						{
							Credential socialAcceTokenCred = new Credential();
							socialAcceTokenCred.CredentialType ="secret";
							socialAcceTokenCred.CredentialValue = socialAccessTokenSecret;
							
							authRequest.credential.Add(socialAcceTokenCred);
						}

						VerifySocialTokenRequest(authRequest,autoLoginListener);
			 		
				
					}else if(userId != null && userId.Length > 0 && userPwd != null && userPwd.Length > 0)
					{
						string userName	= PlayerPrefs.GetString("UID");
						if(userName.Contains("@")){
							authRequest.useremail = userName;
						}
						else
						{
							authRequest.username = userName;
						}
						
						authRequest.credential = new List<Credential>();
						Credential credential = new Credential();
						credential.CredentialType = "password";
						credential.CredentialValue = userPwd;
						
						authRequest.credential.Add(credential);
						
						SignInGarsaVikAccount(authRequest, autoLoginListener);
					}else if(providerName.Equals("GUST"))
					{	
						// The guest login starts from a new AuthRequest, so the version, push
						// token, position and device id filled in above are not sent. udid carries
						// the stored UID instead.
						authRequest = new AuthRequest(true);
						authRequest.udid = PlayerPrefs.GetString("UID");
						authRequest.provider = "GUST";
						authRequest.skin = "GUST";
						GuestUserLogin(authRequest,autoLoginListener);
					} 
					retVal = true;
				}
			}
			return retVal;
		}

		/// <summary>
		/// Shows the status dialog, then posts a refresh_token grant built from GPRTK as a
		/// form-style string in jsonData. GetRefreshTokenResponse handles the reply and hides the
		/// dialog.
		/// </summary>
		private static void getNewGooglePlusAccessToken()
		{
			StatusDialog.Show();
			HTTPRequest httpReq = new HTTPRequest();
			string refreshToken = PlayerPrefs.GetString("GPRTK");
			httpReq.jsonData = "client_id=YOUR_GOOGLE_CLIENT_ID&client_secret=YOUR_GOOGLE_CLIENT_SECRET&refresh_token=" + refreshToken +"&grant_type=refresh_token";
			httpReq.requestMethod = HTTPRequestMethod.GET_GOOGLE_PLUS_ACCESSTOKEN;
			httpReq.requestType = HTTPRequestType.POST;
			HTTPResponseDelegate responseCB = new HTTPResponseDelegate(GetRefreshTokenResponse);
			httpReq.responseCB = responseCB;
			HTTPManager.Instance.PostRequest(httpReq,50,true);
		}
		/// <summary>
		/// On success, stores access_token under GPTK and now + expires_in seconds, in
		/// milliseconds, under GPTKEXP, then runs AutoLogin again. For example, expires_in "3600"
		/// stores now + 3,600,000 ms, which passes the five-minute check in AutoLogin.
		/// </summary>
		public static void GetRefreshTokenResponse(HTTPResponse response)
		{
			switch (response.responseStatus) {
			case ResponseStatus.Success:
				JalvabexUtils.Log("response::::: access token received", (int)JalvabexUtils.LogLevel.INFO);
				JSONNode node = JSON.Parse(response.responseData);
				string access_token = node["access_token"].Value;
				string expires_in = node["expires_in"].Value;
				PlayerPrefs.SetString("GPTK",access_token);
				System.DateTime currentTime = System.DateTime.Now;
				long epoch = (currentTime.Ticks)/10000L;
				
				long tokenExpTime = System.Convert.ToInt64(expires_in);
				long  tokenExpiryTime = epoch + tokenExpTime * 1000L;
				PlayerPrefs.SetString("GPTKEXP",tokenExpiryTime.ToString());
				// If AutoLogin starts nothing, the stored user info is cleared and the view
				// returns to the login screen.
				if(!AutoLogin(new HTTPResponseDelegate(NetworkConnectionManager.AutoLoginListener)))
				{
					StatusDialog.Hide();
					NetworkConnectionManager.ClearUserInfo();
					ViewController.pInstance.CurrState = GameState.LoginScreen;
				}
				break;
					// On Fail or ServerError, an alert is shown only when the server returned one;
					// the login is not retried.
					case ResponseStatus.Fail:
				case ResponseStatus.ServerError:
					if(response.alertinfo != null)
					{
						GarsaVik.Notifications.AlertDialog.Instance.Create(response.alertinfo);
					}
					break;
					default: 
					JalvabexUtils.Log("default : "+response.responseData.ToString(), (int)JalvabexUtils.LogLevel.INFO);
					break;
				}
			// Runs after every case, so the dialog is hidden whatever the status. A login started
			// by AutoLogin reports through its own listener.
			StatusDialog.Hide();
		}

		
		/// <summary>
		/// Logout  the specified callback.
		/// </summary>
		/// <param name="responseCB">Callback.</param>
		public static bool Logout(HTTPResponseDelegate responseCB)
		{
			// Sends only when SESID exists and returns whether it did. The body is built by hand
			// as {"garsaVikToken": ...}, and SESID stays stored. The SmartFox logout is requested
			// before the HTTP logout is posted.
			bool retVal = false;
			if(PlayerPrefs.HasKey("SESID")){
				AuthRequest authRequest = new AuthRequest(false);
				JSONNode json = JSONNode.Parse("{}");
				json.Add("garsaVikToken",PlayerPrefs.GetString("SESID"));
				HTTPRequest httpReq = new HTTPRequest();
				httpReq.jsonData = json.ToString();
				httpReq.requestMethod = HTTPRequestMethod.LOGOUT;
				httpReq.requestType = HTTPRequestType.POST;
				httpReq.responseCB = responseCB;
				SFSAbstract.SFSManager.RequestHandler.Logout();
				HTTPManager.Instance.PostRequest(httpReq,50,true);
				retVal = true;
			}
			return retVal;
		}
		
		/// <summary>
		/// Sends the session, the version, the position when stored and the wanted mode in
		/// userPlayMode.Mode; no device id or network type is added.
		/// </summary>
		public static void ChangePlayMode(string playMode, HTTPResponseDelegate responseCB)
		{	
			AuthRequest authRequest = new AuthRequest(false);
			authRequest.garsaVikToken = PlayerPrefs.GetString("SESID");
			authRequest.AppVersion = "1.0.5";
			if(PlayerPrefs.HasKey("LATITUDE") && PlayerPrefs.HasKey("LONGITUDE")){
				authRequest.gps = new GPS();
				authRequest.gps.latitude = PlayerPrefs.GetFloat("LATITUDE").ToString("0.000000");
				authRequest.gps.longitude = PlayerPrefs.GetFloat("LONGITUDE").ToString("0.000000");
			}
			authRequest.userPlayMode = new UserAccessOrPlayMode();
			authRequest.userPlayMode.Mode = playMode;
			HTTPRequest httpReq = new HTTPRequest();
			httpReq.authRequest = authRequest;
				httpReq.requestMethod = HTTPRequestMethod.CHANGE_PLAYMODE;
			httpReq.requestType = HTTPRequestType.POST;
			httpReq.responseCB = responseCB;
			GarsaVik.HTTPService.HTTPManager.Instance.PostRequest(httpReq,50,true);
		}
		/// <summary>
		/// Uses the GPS the caller passes, which may be null, instead of reading PlayerPrefs. The
		/// session token is added only if SESID exists, so without a stored session only the device
		/// id, version, gps and pending purchases go out.
		/// </summary>
		public static void ValidateVersionRequest(HTTPResponseDelegate responseCB, GPS gpsData)
		{	
			AuthRequest authRequest = new AuthRequest(true);
			authRequest.udid = SystemInfo.deviceUniqueIdentifier;
			authRequest.AppVersion = "1.0.5";
			authRequest.gps = gpsData;
			if(PlayerPrefs.HasKey("SESID"))
			{
				authRequest.garsaVikToken = PlayerPrefs.GetString("SESID");
				
			}
			List<GarsaVik.Payment.TransactionInfo> txnReconcile = GarsaVik.Payment.InAppPurchase.GetPendingTransactionInfo();
			if(txnReconcile != null)
			{
				authRequest.txnReconcile = txnReconcile;
			}
			HTTPRequest httpReq = new HTTPRequest();
			httpReq.authRequest = authRequest;
			httpReq.requestMethod = HTTPRequestMethod.VALIDATE_VERSION;
			httpReq.requestType = HTTPRequestType.POST;
			httpReq.responseCB = responseCB;
			GarsaVik.HTTPService.HTTPManager.Instance.PostRequest(httpReq,50,true);
		}
		
		//Addded for guest email
		
		public static void GuestUserEmail(AuthRequest authRequest, HTTPResponseDelegate responseCB)
		{
			// Pre-serialized into jsonData at call time, like AcceptTermsOfService.
			HTTPRequest httpReq = new HTTPRequest();
			
			httpReq.jsonData = authRequest.ToJSON;
			httpReq.requestMethod = HTTPRequestMethod.GUEST_EMAIL_ID;
			httpReq.requestType = HTTPRequestType.POST;
			httpReq.responseCB = responseCB;
			GarsaVik.HTTPService.HTTPManager.Instance.PostRequest(httpReq,20,true);
			
			
		}
	}
}
