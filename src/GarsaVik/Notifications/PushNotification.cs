/*
 * Bridges the Android GCM plugin to the notification display flow. The register and deregister
 * calls hand the plugin this object's name and GcmResponeHandler as the callback. A reply carrying
 * registered_id stores the token, and any other reply is treated as a local notification payload.
 * That payload goes through PushNotificationContent. If it names a short URL, a coroutine
 * downloads the full notification JSON and passes it to NotificationManager, or shows a localized
 * error alert on failure or timeout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using SimpleJSON;
using GarsaVik.Asset;

namespace GarsaVik.Notifications
{
	public class PushNotification : MonoBehaviour
	{
		/// <summary>
		/// Download timeout in milliseconds outside the splash scene.
		/// </summary>
		public const int REQUEST_MAX_POST_TIME = 60000;
		public static PushNotification instance; // Singleton
		string token = string.Empty;
		
		protected char [] removeChar = new char [] { ' ', '-' };
		bool isTokenRequested;
		
		bool rnEnabled;
		
		public string Token {
			get {
				string result = string.Empty;
				result = token;
				return result;
			}
			set {
				// Blank or whitespace-only values set the token to null, so the getter can return
				// null even though the field starts empty.
				if (value != null && value.Trim ().Length > 0) {
					token = value;
				}else
				{
					token = null;
				}
			}
		}

		/// <summary>
		/// Passes delayTime to the plugin as a string and names GcmResponeHandler as the target for
		/// its reply.
		/// </summary>
		public void SetScheduleNotification(string delayTime)
		{
			activityClass = new AndroidJavaClass ("com.garsavik.gcm.ToUnity");
			
			if (activityClass != null) {
				activityContext = activityClass.CallStatic<AndroidJavaObject>("instance");
				activityContext.Call("SetScheduleNotification",gameObject.name,"GcmResponeHandler",delayTime);
			}
			activityClass.Dispose();
		}
		
		private void GcmResponeHandler(string response) {
			
			JalvabexUtils.Log("response:"+response, 300);
			
			JSONNode responseNode = JSON.Parse(response);
			
			if(responseNode !=null)
			{
				// Writes the field directly, skipping the Token setter's blank check.
				if(responseNode["registered_id"] != null)
				{
					IsRemoteNotificationEnabled = true;
					token = responseNode["registered_id"].Value;
				}else
				{
					// The raw response string is forwarded, so it later takes the JSON-string
					// branch of PushNotificationContent.Parse.
					NotificationHandler (NotificationCategory.Local,response);
				}
			}
		}
		
		public bool IsRemoteNotificationEnabled
		{
			get
			{
				JalvabexUtils.Log("get IsRemoteNotificationEnabled = "+rnEnabled,300);
				return rnEnabled;
			}
			set
			{
				JalvabexUtils.Log("set IsRemoteNotificationEnabled = "+rnEnabled,300);
				rnEnabled = value;
			}
		}
		
		
		public enum NotificationType
		{
			None = 0,
			Message = 1,
			StartAlert = 2,
			WinnerAlert = 3,
		}
		
		public enum NotificationCategory
		{
			Local = 0,
			Remote = 1,
		}

		void Start () 
		{	
		}

		void Update () 
		{		
		}

		/// <summary>
		/// Created on first access as a persistent game object, so its name, which is passed as the
		/// callback target, stays the same across scene loads.
		/// </summary>
		public static PushNotification Instance
		{
			get
			{
				if(instance == null)
				{
					instance =  new GameObject("PushNotification").AddComponent(typeof( PushNotification )) as PushNotification;
					DontDestroyOnLoad(  instance.gameObject );
				}
				return  instance; 
			}
		}
		
		
		static AndroidJavaObject activityContext;
		static AndroidJavaClass activityClass;
		
		public void RegisterRemoteNotification()
		{
			activityClass = new AndroidJavaClass ("com.garsavik.gcm.ToUnity");
			
			if (activityClass != null) {
				activityContext = activityClass.CallStatic<AndroidJavaObject>("instance");
				activityContext.Call("InitGcm",gameObject.name,"GcmResponeHandler","YOUR_GCM_SENDER_ID");
			}
			activityClass.Dispose();
		}
		
		public void DeRegisterRemoteNotification()
		{
			activityClass = new AndroidJavaClass ("com.garsavik.gcm.ToUnity");
			
			if (activityClass != null) {
				activityContext = activityClass.CallStatic<AndroidJavaObject>("instance");
				activityContext.Call("DeInitGcm",gameObject.name,"GcmResponeHandler");
			}
			activityClass.Dispose();
		}
		
		protected void NotificationHandler(NotificationCategory nt,object notifications)
		{
			JalvabexUtils.Log("called", 300);
			
			if(notifications != null) {
				switch(nt) {
					case NotificationCategory.Local:
						// Body, title and action are null here, so the title, message and short
						// URL come only from the payload.
						NotificationParser(null,null,null, 0,notifications);
						break;
						
					case NotificationCategory.Remote:
						break;
					default:break;
				}
			}
		}
		
		public void NotificationParser(string body, string title = null, string action = null, int badgh = 0, object notifUserInfoDic = null)
		{
			JalvabexUtils.Log("called", 300);
			PushNotificationContent pnContent = PushNotificationContent.Parse(notifUserInfoDic,title,body);
			if(pnContent !=null && !string.IsNullOrEmpty(pnContent.ShortURL))
			{
				// Stops any download that is still running before starting the new one; stopping
				// by name works because the coroutine is started by name. Note that body is passed
				// to Parse as the message argument.
				StopCoroutine("GetContentFromURL");
				StartCoroutine ("GetContentFromURL",pnContent.ShortURL);
			}
		}
		
		public IEnumerator GetContentFromURL(string url)
		{	
			JalvabexUtils.Log("[Shorten URL] : " + url, 300);
			
			if(!string.IsNullOrEmpty(url))
			{
				
				WWW www = new WWW(url);
				
				
        //cur time
        System.DateTime dtm = System.DateTime.Now;     
        long reqSentInMS = dtm.Ticks;
        long timeout = 0;
        //result Time out
        long maxTimeOut = (Application.loadedLevelName.Equals("Jalvabex_SplashScreen"))?10000:(REQUEST_MAX_POST_TIME);
        while (!www.isDone)
        {
          //curr difference between cur and stat in ms
          timeout = (System.DateTime.Now.Ticks - reqSentInMS) / 10000;
          
          // Ticks are 100-nanosecond units, so dividing by 10000 gives milliseconds. For example,
          // 650,000,000 elapsed ticks is 65,000 ms, which is past the 60,000 ms limit; the splash
          // scene allows 10,000 ms.
          if (timeout > maxTimeOut)
          {
            break;
          }
          // Yields once per frame while waiting.
          yield return true;
        }
        
				// A timed-out request is not done, so it also lands in the error branch.
				if(www.isDone && www.error == null)
				{
					
					string response = www.text;
					if(!string.IsNullOrEmpty(response))
					{					
						JalvabexUtils.Log ("[Shorten URL Response] : " + www.text,300);
						NotificationManager.Instance.Handler(response);
					}
				}else
				{	
					JalvabexUtils.Log ("[Shorten URL Response] : " + www.error,300);
					AlertDialogInfo alertInfo = AlertDialog.GetSimpleAlertDialog(Localization.Get("ERROR_UNABLE_TO_PROCESS"));
								
					AlertDialog.Instance.Create(alertInfo); 
				}
				www.Dispose();
			}
		}
	}
}
