/*
 * Shows server-driven notifications one at a time as popups or alert dialogs. Handler parses
 * incoming JSON and either displays the notification at once or queues it. A popup records itself
 * in activeNotification, and RemoveActive destroys that popup and calls ShowNext to display the
 * next queued item in arrival order. Alert-dialog notifications never set activeNotification, so
 * they never block the queue. Alert buttons map back to the notification's actions through their
 * list index.
 */
using UnityEngine;
using System.Collections.Generic;

using GarsaVik.Asset;

namespace GarsaVik.Notifications
{
	public class NotificationManager : MonoBehaviour
	{
		public static NotificationManager instance; // Singleton
		/// <summary>
		/// Pending notifications in arrival order; created on the first enqueue and reset to null
		/// by CancelAll.
		/// </summary>
		List<Notification> notifQueue;
		/// <summary>
		/// The popup currently on screen; while it is set, new notifications are queued instead of
		/// shown.
		/// </summary>
		GameObject activeNotification;

		void Start ()
		{
		}

		void Update ()
		{
		}

		public static NotificationManager Instance {
			get {
				if (instance == null) {
					instance = new GameObject (Notification.Constants.INSTANCE_NAME).AddComponent (typeof(NotificationManager)) as NotificationManager;
					DontDestroyOnLoad (instance.gameObject);
				}
				return instance;
			}
		}
		
		public void Handler(string notifiString)
		{
			JalvabexUtils.Log ("called", 300);
			Notification notif = Notification.ParseNotification (notifiString);
			
			if(notif != null) {
				JalvabexUtils.Log ("Valid notification", 300);
				Handler(notif);
			}
		}

		public void Handler (Notification notif)
		{
			JalvabexUtils.Log ("called", 300);
			
			if (notif != null) {
				JalvabexUtils.Log ("Valid notification", 300);
				// Shows the notification at once only when no popup is active, a SESID key exists
				// in PlayerPrefs and the server session is logged in; any other case queues it.
				if(activeNotification == null && PlayerPrefs.HasKey("SESID") && SFSAbstract.SFSManager.IsSfsLoggedIn)
				{					
					DisplayNotification(notif);
				}else
				{
					// A promotion that arrives while logged out also raises a login toast, and it
					// is still queued below.
					if(Notification.Keys.Promotion.Equals(notif.Key))
					{
						if(!PlayerPrefs.HasKey("SESID") || !SFSAbstract.SFSManager.IsSfsLoggedIn)
						{
							//Show alert
							AlertDialogInfo alertLogin = AlertDialog.GetSimpleAlertDialog(Localization.Get("ERROR_LOGIN_TO_ACCEPT_NOTIFICATION"));
							alertLogin.actionCB = NetworkConnectionManager.AlertDialogActionListener;
							alertLogin.type = "toast";
							AlertDialog.Instance.Create(alertLogin); 
						}
					}
					AddNotificationToQueue(notif);
				}
			}
		}
		
		bool DisplayNotification(Notification notif)
		{
			bool result = false;
			// Popups are parented under the object named UI Root; if that object is missing, the
			// popup cases show nothing and return false.
			GameObject root = GameObject.Find ("UI Root");
			
			switch(notif.Key)
			{
				case Notification.Keys.Achivements :
					JalvabexUtils.Log("Achivements", 300);
						
					GameObject achievements = (GameObject)Resources.Load (Notification.Resources.AchivementsPopUp, typeof(GameObject));
					if (root != null && achievements != null) {		
						GameObject notifObj = NGUITools.AddChild (root, achievements);
						if (notifObj != null) {
							activeNotification = notifObj;
							notifObj.name = Notification.Constants.OBJECT_NAME;
							notifObj.GetComponent<AssetParser> () .SetData (this,notif,notifObj,null);
							PlaySound(notifObj,notif.Sound);
							result = true;
						}
					}
					break;
					
				case Notification.Keys.Marketing :
					JalvabexUtils.Log("Marketing", 300);
					
					GameObject marketing = (GameObject)Resources.Load (Notification.Resources.MarketingPopUp, typeof(GameObject));
					if (root != null && marketing != null) {		
						GameObject notifObj = NGUITools.AddChild (root, marketing);
						if (notifObj != null) {
							activeNotification = notifObj;
							notifObj.name = Notification.Constants.OBJECT_NAME;
							notifObj.GetComponent<AssetParser> () .SetData (this,notif,notifObj,null);
							PlaySound(notifObj,notif.Sound);
							result = true;
							if(Application.loadedLevelName.Equals("Jalvabex_Multi_Product_Lobby"))
							{
								notifObj.layer = 10;
							}
						}
					}
					break;
					
				case Notification.Keys.Promotion :
					JalvabexUtils.Log("Promotion", 300);
					
					// A promotion with no view type becomes an alert dialog built from its first
					// container only. With view type Type1 it uses the marketing popup, and any
					// other view type shows nothing.
					if(string.IsNullOrEmpty(notif.ViewType))
					{
						if(notif.Content != null && notif.Content.Count > 0)
						{
							Notification.Container content = notif.Content[0];
							
							AlertDialogInfo aInfo = getAlertInfo(content);
							if(aInfo != null)
							{
								AlertDialog.Instance.Create(aInfo); 
							}	
						}
					}else
					{
						if(!string.IsNullOrEmpty(notif.ViewType) &&  Notification.NotificationViewType.Type1.Equals (notif.ViewType))
						{
							GameObject marketingType1 = (GameObject)Resources.Load (Notification.Resources.MarketingPopUp, typeof(GameObject));
							if (root != null && marketingType1 != null) {		
								GameObject notifObj = NGUITools.AddChild (root, marketingType1);
								if (notifObj != null) {
									activeNotification = notifObj;
									notifObj.name = Notification.Constants.OBJECT_NAME;
									notifObj.GetComponent<AssetParser> () .SetData (this,notif,notifObj,null);
									PlaySound(notifObj,notif.Sound);
									result = true;
									if(Application.loadedLevelName.Equals("Jalvabex_Multi_Product_Lobby"))
									{
										notifObj.layer = 10;
									}
								}
							}
						}
					}
					break;
					
				case Notification.Keys.Alert :
					JalvabexUtils.Log("Alert", 300);
					if(notif.Content != null && notif.Content.Count > 0)
					{
						Notification.Container content = notif.Content[0];
						
						AlertDialogInfo aInfo = getAlertInfo(content);
						if(aInfo != null)
						{
							AlertDialog.Instance.Create(aInfo); 
						}	
					}
					break;
					
				default:
					JalvabexUtils.Log("default", 300);
					break;
			}
			
			// True only when a popup was created; the alert-dialog paths return false even when a
			// dialog was shown.
			return result;
		}
		
		bool AddNotificationToQueue(Notification notif)
		{
			if (notif == null) {
				return false;
			}
			
			if (notifQueue == null) {
	    	notifQueue = new List<Notification> ();
			}
			notifQueue.Add (notif);
			return true;
		}
		
		public bool ShowNext()
		{
			// Displays the oldest entry, then removes it whether or not it could be shown, so an
			// entry that shows nothing still leaves the queue. Always returns true.
			if(notifQueue != null && notifQueue.Count > 0)
			{
				DisplayNotification(notifQueue[0]);					
				notifQueue.RemoveAt (0);
			}
			return true;
		}
		
		public bool Cancel(Notification notif)
		{
			if(notif == null || notifQueue == null || notifQueue.Count < 1)
			{
				return false;
			}
			
			// List.Remove compares by reference here, since Notification does not override Equals;
			// the result is true even if the notification was not queued.
			notifQueue.Remove(notif);
			
			return true;
		}
		
		/// <summary>
		/// Drops every queued notification and destroys the current popup without showing a next
		/// one.
		/// </summary>
		public bool CancelAll ()
		{
			if (notifQueue != null) {
				notifQueue = null;
			}
			
			if(activeNotification != null)
			{
				NGUITools.DestroyImmediate(activeNotification);
			}
			
			
			return true;
		}
		
		public bool RemoveActive()
		{
			if(activeNotification == null)
			{
				return false;
			}
			
			NGUITools.DestroyImmediate(activeNotification);
			activeNotification = null;
			
			ShowNext();
			
			return true;
		}
		
		private void PlaySound(GameObject go,string audioKey)
		{
			// The key is mapped through the sound table to a Resources path; an empty result plays
			// nothing.
			string sound = GarsaVikSounds.Get(audioKey);
			
			if (sound != null && sound.Length > 0)
			{
				UIPlaySound uiPaySound = go.AddComponent<UIPlaySound>();
				
				AudioClip audioClip = (AudioClip)Resources.Load (sound, typeof(AudioClip));
				if(uiPaySound != null && audioClip != null)
				{
					uiPaySound.audioClip = audioClip;
					uiPaySound.Play();
				}
			}
		}
		
		private AlertDialogInfo getAlertInfo(Notification.Container content)
		{
			string title = content.Head;
			string message = content.Message;
			List<AlertDialogAction> buttons = new List<AlertDialogAction>();
			
			if(content.Actions != null &&  content.Actions.Count > 0)
			{
				foreach(Notification.Action action in content.Actions)
				{
					AlertDialogAction button = new AlertDialogAction();
					button.button = action.Text;
					// Each button's command is its action's index as text; for example, two
					// actions give the commands "0" and "1". IndexOf returns the first match, so
					// an Action instance listed twice shares one index.
					button.command = content.Actions.IndexOf(action).ToString();
					buttons.Add (button);
				}
			}else
			{
				// Without actions, a single OK button with an empty command is offered, and
				// AlertDialogActionHandler ignores it.
				AlertDialogAction button = new AlertDialogAction();
				button.button = "OK";
				button.command = string.Empty;
				buttons.Add (button);
			}
			
			AlertDialogInfo aInfo = new AlertDialogInfo();
			aInfo.actionCB = AlertDialogActionHandler;
			// The action list travels as data so the handler can map the pressed command back to
			// an action; it may be null.
			aInfo.data = content.Actions;
			aInfo.message = new AlertMessage();
			aInfo.message.title = title;
			aInfo.message.value = message;
			aInfo.message.actions = buttons;
			
			return aInfo;
		}
		
		public void AlertDialogActionHandler(AlertDialogInfo aInfo)
		{
			// Requires the exact List<Notification.Action> type. Command "1" with two actions then
			// runs actions[1], while a non-numeric or out-of-range command does nothing.
			if(aInfo != null && !string.IsNullOrEmpty(aInfo.command) && aInfo.data != null && typeof(List<Notification.Action>).Equals(aInfo.data.GetType()))
			{
				List<Notification.Action> actions = (List<Notification.Action>)aInfo.data;
				
				int index = -1;
				if(int.TryParse(aInfo.command, out index) && index >= 0 && actions.Count > index)
				{
					actions[index].StartAction();
				}
			}
		}
	}
}
