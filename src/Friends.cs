using System;
using System.Text;
using System.IO;
using System.Linq;
using UnityEngine;
using SimpleJSON;
using GarsaVik.HTTPService;
using GarsaVik.Notifications;
using GarsaVik.SceneManager.New;
using DataCollection;
/// <summary>
/// Screen to retrieve Invite and share links, FB Request, and other page like fan.
/// </summary>
public class Friends : MonoBehaviour {
	/// <summary>
	/// App link type invite or share.
	/// </summary>
	public DeepLink.ApplinkType mApplinktype;
	/// <summary>
	/// The app link request type for server.
	/// </summary>
	public DeepLink.AppLinkRequestType mRequestType;
	/// <summary>
	/// User game id related to other user id. basically used in invite friends
	/// </summary>
	public string mUserGameID;
	public delegate void OnclickBackDelegate(GameObject thisGO);//delegate

	/// <summary>
    /// Called when the click back.
	/// </summary>
	public OnclickBackDelegate onClickBackCB;

    

    
    
    // background 
    public GameObject bgSprite;

    /// <summary>
    /// Set by INIT before Start runs. It stops Start from sending a second INSTALLAPP request for
    /// an instance that INIT already set up.
    /// </summary>
    bool doInitPrefab;

    void DeInit()
    {
        
    }

	void Start () {
        if (!doInitPrefab)
        {
            StatusDialog.Show();
            SendGetURLRequest(DeepLink.AppLinkRequestType.INSTALLAPP);
        }
		// add event listner for lobby page.
		if (ViewController.pInstance.mSceneManager != null)
			ViewController.pInstance.mSceneManager.BackActionReciverCB += BackActionListner;
       
	}


	/// <summary>
	/// Inits the instance.
	/// </summary>
	/// <returns>The instance.</returns>
	/// <param name="requestType">Request type.initailly decided to request server and get data</param>
	/// <param name="UIParent">User interface parent.parent container where needs to be placed.</param>
	/// <param name="appLinkType">App link type.initially it's invite or share.</param>
	/// <param name="userGameId">User game identifier.initailly with user email</param>
	/// <param name="onClickBack">On click back callback.</param>
	public static void INIT(DeepLink.AppLinkRequestType requestType, GameObject UIParent, 
	                        DeepLink.ApplinkType appLinkType = DeepLink.ApplinkType.invite, 
	                        string userGameId = "", OnclickBackDelegate onClickBack = null) {
		// The new instance takes its settings from INIT and sends its request straight away,
		// without waiting for Start.
		Friends thisInstance = NGUITools.AddChild (UIParent, DeepLink.pFriendsPrefab).GetComponent<Friends>();
		thisInstance.doInitPrefab = true;
		thisInstance.onClickBackCB = onClickBack;
		thisInstance.mApplinktype = appLinkType;
		thisInstance.mRequestType = requestType;
		thisInstance.mUserGameID = userGameId;
		StatusDialog.Show();
		thisInstance.SendGetURLRequest(requestType, userGameId);
	}

	void SendGetURLRequest(DeepLink.AppLinkRequestType requestType, string userGameId = "")
    {
        JSONNode jsonObject = JSON.Parse("{}");
        // The session id stored under "SESID" is sent as the token. If it is absent, PlayerPrefs
        // gives an empty string.
        jsonObject.Add("garsaVikToken", PlayerPrefs.GetString("SESID"));
        jsonObject.Add("type", requestType.ToString());
		jsonObject.Add ("userGameId", userGameId);
        HTTPRequest request = new HTTPRequest();
        request.requestMethod = HTTPRequestMethod.GET_APPLINK_URL;
        request.requestType = HTTPRequestType.POST;
        request.responseCB = AppLinkURLResponse;
        request.jsonData = jsonObject.ToString();
        HTTPManager.Instance.PostRequest(request, 50, true);
    }

	/// <summary>
	/// Raises the GE t URL response event.
	/// </summary>
	/// <param name="response">Response.response data from the HTTP HTTPService with special key to recognise. 
	/// reference @HTTPResponse </param>
	void AppLinkURLResponse(HTTPResponse response)
    {
        if(response != null)
        {
		
			switch(response.responseStatus)
			{
			    case ResponseStatus.Success:
				string responseData = response.responseData;
				// Both fields are stored on the shared DeepLink instance, so the last reply
				// received overrides earlier ones for every screen.
				DeepLink.Instance.mApplinkUrl = JSON.Parse(responseData)["inviteurl"].Value;
				DeepLink.Instance.mApplinkPwd = JSON.Parse(responseData)["pwd"].Value;
				
				// A success reply without an invite url is treated as an error, and closing the
				// alert leaves the screen.
				if(string.IsNullOrEmpty(DeepLink.Instance.mApplinkUrl))
				{
					AlertDialogInfo alertDialogInfo = AlertDialog.GetSimpleAlertDialog(Localization.Get("ERR_HTTP_SERVER_UNABLE_TO_REACH"));
					alertDialogInfo.actionCB = AppLinkErrorHandler;
					AlertDialog.Instance.Create(alertDialogInfo);
				}
				StatusDialog.Hide();
				break;
			   case ResponseStatus.Fail:
			   case ResponseStatus.ServerError:
				// The alert is shown even when alertinfo is null; only the close callback depends
				// on it.
				if(response.alertinfo != null) 
					response.alertinfo.actionCB = AppLinkErrorHandler;

				AlertDialog.Instance.Create(response.alertinfo);
				break;
			   default:

				JalvabexUtils.Log("failed : " + response.httpErrorText, 300);
				break;
			}
			// The status dialog is hidden on every path once a reply arrives. A null reply leaves
			// it showing.
			StatusDialog.Hide();
		}
    }

	/// <summary>
	/// Applinks the error handler.
	/// </summary>
	/// <param name="alertInfo">Alert info.</param>
	void AppLinkErrorHandler(AlertDialogInfo alertInfo)
	{
        // Any link error leaves the screen through the scene manager's back action.
        ViewController.pInstance.mSceneManager.TriggerBackAction ();
	}

	/// <summary>
	/// On click back.
	/// </summary>
	public void OnClickBack()
	{
        ViewController.pInstance.mSceneManager.TriggerBackAction ();
	}




	/// <summary>
	/// Listner.
	/// </summary>
	/// <param name="scenemanagerGO">Scenemanager go.</param>
	void BackActionListner(GameObject scenemanagerGO)
	{
		// A caller-supplied back callback replaces the default close, so it then decides whether
		// this screen is destroyed.
		if (onClickBackCB != null)
			onClickBackCB (gameObject);
		else
			CloseScreen ();
	}

	/// <summary>
    /// Close the screen.
	/// </summary>
	void CloseScreen()
	{

		Destroy (gameObject);
		// Unsubscribing stops the scene manager from calling back into a destroyed object.
		ViewController.pInstance.mSceneManager.BackActionReciverCB -= BackActionListner;
	}

	void OnEnable()
	{
	    
	}

	void OnDestroy()
	{
		// Unsubscribing stops the scene manager from calling back into a destroyed object.
		if (ViewController.pInstance.mSceneManager != null)
			ViewController.pInstance.mSceneManager.BackActionReciverCB -= BackActionListner;
	}

	/// <summary>
	/// On click invite friends.
	/// </summary>
	public void OnClickInviteFriends()
	{
		Application.LoadLevel("Jalvabex_InviteFriends");
	}

	/// <summary>
	/// On click email.
	/// </summary>
	public void OnClickEmail()
	{

		string EmailBody = null;
		string EmailSubject = null;


		// For request types not listed here, the subject and body stay null and the mail carries
		// only the link.
		switch (mRequestType) {

		case DeepLink.AppLinkRequestType.GAMEJOIN:
			EmailSubject = JalvabexUtils.SetAppName(Localization.Get("GAMEJOIN_MAIL_SUBJECT"));
			if(PlayerPrefs.HasKey("UN")){
				EmailBody = Localization.Get("GAMEJOIN_MAIL_BODY");
				EmailBody = JalvabexUtils.SetUserName(EmailBody, PlayerPrefs.GetString("UN"));		       

			} else {
				EmailBody = Localization.Get("GAMEJOIN_MAIL_BODY_DEF");
			}
			EmailBody = JalvabexUtils.SetAppName(EmailBody);
			break;	
		case DeepLink.AppLinkRequestType.INSTALLAPP:
			EmailSubject = JalvabexUtils.SetAppName(Localization.Get("APP_INSTALL_MAIL_SUBJECT"));
			EmailBody = JalvabexUtils.SetAppName(Localization.Get("APP_INSTALL_MAIL_BODY"));
				break;
		case DeepLink.AppLinkRequestType.SBINVITE:
			EmailSubject = JalvabexUtils.SetAppName(Localization.Get("SIDEBET_MAIL_SUBJECT"));
			if(PlayerPrefs.HasKey("UN")){
				EmailBody = Localization.Get("SIDEBET_MAIL_BODY");
				EmailBody = JalvabexUtils.SetUserName(EmailBody, PlayerPrefs.GetString("UN"));
				
			} else {
				EmailBody = Localization.Get("SIDEBET_MAIL_BODY_DEF");
			}
			EmailBody = JalvabexUtils.SetAppName(EmailBody);
			break;
		}
        string url = DeepLink.Instance.mApplinkUrl;
        string pwd = DeepLink.Instance.mApplinkPwd;


		EmailBody = EmailBody + "\n" + url;
		// The password block is added only when the reply contained a non-empty password.
		if(pwd != null && pwd.Length > 0)
			EmailBody = EmailBody + "\n\n" + Localization.Get("COMMON_LABEL_PASSWORD") + ":\n" + pwd;

		string subject = JalvabexUtils.FormEmailTemplate(null, EmailSubject, EmailBody);
        Application.OpenURL(subject);
	}

	/// <summary>
	/// On click SM.
	/// </summary>
	public void OnClickSMS()
	{
		string sms = null;
		
		switch (mRequestType) {

		case DeepLink.AppLinkRequestType.GAMEJOIN:
			if(PlayerPrefs.HasKey("UN")){
				sms = Localization.Get("GAMEJOIN_SMS_BODY");
				sms = JalvabexUtils.SetUserName(sms, PlayerPrefs.GetString("UN"));		       
				
			} else {
				sms = Localization.Get("GAMEJOIN_SMS_BODY_DEF");
			}
			sms = JalvabexUtils.SetAppName(sms);
			break;	
		case DeepLink.AppLinkRequestType.INSTALLAPP:
			sms = JalvabexUtils.SetAppName(Localization.Get("APP_INSTALL_SMS_BODY"));
			break;
		case DeepLink.AppLinkRequestType.SBINVITE:
			if(PlayerPrefs.HasKey("UN")){
				sms = Localization.Get("SIDEBET_SMS_BODY");
				sms = JalvabexUtils.SetUserName(sms, PlayerPrefs.GetString("UN"));				
			} else {
				sms = Localization.Get("SIDEBET_SMS_BODY_DEF");
			}
			sms = JalvabexUtils.SetAppName(sms);
			break;
		}
		string url = DeepLink.Instance.mApplinkUrl;
		string pwd = DeepLink.Instance.mApplinkPwd;
		sms = sms + "\n" + url;
		if(pwd != null && pwd.Length > 0)
			sms = sms + "\n\n" + Localization.Get("COMMON_LABEL_PASSWORD") + ":\n" + pwd;

		JSONNode smsData = JSONNode.Parse("{}");
		smsData.Add("MSG", sms);

        // Android opens an SMS url. iPhone goes through a native plugin, which replies to
        // SendSmsListener on this object by name. Other platforms show an unsupported alert.
        if (Application.platform.Equals(RuntimePlatform.Android)) {
            string subject = JalvabexUtils.FormSMSTemplate(null, sms);
            Application.OpenURL(subject);
		} else if (Application.platform.Equals(RuntimePlatform.IPhonePlayer)) {
			// The plugin finds the result callback by this GameObject's name, so renaming the
			// object or the method breaks the reply.
			SMSHandlerPlugin.SendSMS(gameObject.name, "SendSmsListener", smsData.ToString());
		} else {
            AlertDialogInfo info = AlertDialog.GetSimpleAlertDialog(Localization.Get("ERROR_NOT_SUPPORTED"));
            AlertDialog.Instance.Create(info);
        }
	}

    public void SendSmsListener(string result)
    {
        JalvabexUtils.Log(result, 300);
    }
}
