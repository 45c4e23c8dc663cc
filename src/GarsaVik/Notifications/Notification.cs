/*
 * Turns a JSON payload whose "notif" object describes a notification into a Notification, then
 * lets its actions be started later. ParseNotification reads the top-level strings and hands each
 * "cont" element to Container.ParseContainer, which hands each "act" element to
 * Action.ParseAction. Action.StartAction dispatches on the parsed command: a URL command opens a
 * link through Unity, and a BUY_CHIPS view command builds a promo-code deep link for the DeepLink
 * singleton. Every list is created lazily by its Add method, so it stays null when nothing was
 * added.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using SimpleJSON;
using GarsaVik.Asset;

namespace GarsaVik.Notifications
{
	public class Notification
	{
		#region Class
		public class Keys
		{
			public const string None = "";
			public const string Marketing = "MAR";
			public const string Achivements = "ACHV";
			public const string Promotion = "PROMO";
			public const string Alert = "ALERT";
			public const string GameRejoin = "GRJ";
		}
		
		public class ActionButtonType
		{
			public const string None = "";
			public const string Facebook = "FB";
			public const string GooglePlus = "GP";
			public const string Twitter = "TW";
			public const string Image = "IMG";
			public const string Close = "CLOSE";
		}
		
		/// <summary>
		/// Values that StartAction switches on; an Action's Command holds one of these when it was
		/// read from a "cmd" key.
		/// </summary>
		public class ActionButtonCommand
		{
			public const string None = "";
			public const string LoadView = "LOAD_VIEW";
			public const string LoadURI = "LOAD_URL";
		}
			
		/// <summary>
		/// One action parsed from JSON: "txt" gives Text, "typ" gives Type, "cmd" gives Command,
		/// and "acont" gives Content, which StartAction reads for its parameters.
		/// </summary>
		public class Action
		{			
			private	string type;
			private string text;
			private	string cmd;
			/// <summary>
			/// Held as System.Object, but StartAction casts it to JSONNode, so assigning any other
			/// type makes that cast throw.
			/// </summary>
			private System.Object content;
			
			public	string Type
			{
				get{
					return type;
				}
				set {
					type = value;
				}				
			}
			
			public	string Text
			{
				get{
					return text;
				}
				set {
					text = value;
				}				
			}		
			
			public	string Command
			{
				get{
					return cmd;
				}
				set {
					cmd = value;
				}				
			}

			public System.Object Content
			{
				get{
					return content;
				}
				set {
					content = value;
				}				
			}
				
			/// <summary>
			/// Returns null when the string is null or does not parse to a node; otherwise it reads
			/// the same keys as the JSONNode overload.
			/// </summary>
			public static Action ParseAction(string jsonString)
			{
				if(jsonString != null)
				{
					JSONNode actionNode = JSON.Parse(jsonString);
					if(actionNode != null)
					{
						Action act = new Action();
						act.Text = (actionNode["txt"] == null)?null:actionNode["txt"].Value;
						// Missing "typ" and "cmd" become empty strings, while a missing "txt" or
						// "acont" stays null.
						act.Type = (actionNode["typ"] == null)?string.Empty:actionNode["typ"].Value;
						act.Command = (actionNode["cmd"] == null)?string.Empty:actionNode["cmd"].Value;
						// Keeps the node itself rather than its Value, so nested keys such as
						// "url", "vid" and "prid" stay readable in StartAction.
						act.Content = (actionNode["acont"] == null)?null:actionNode["acont"];

						return act;
					}
				}
				return null;
			}
			
			/// <summary>
			/// Same field mapping for an already parsed node; Container.ParseContainer calls this
			/// for each element of its "act" array.
			/// </summary>
			public static Action ParseAction(JSONNode jsonNode)
			{
				if(jsonNode != null)
				{
					Action act = new Action();
					act.Text = (jsonNode["txt"] == null)?null:jsonNode["txt"].Value;
					act.Type = (jsonNode["typ"] == null)?string.Empty:jsonNode["typ"].Value;
					act.Command = (jsonNode["cmd"] == null)?string.Empty:jsonNode["cmd"].Value;
					act.Content = (jsonNode["acont"] == null)?null:jsonNode["acont"];

					return act;
				}
				return null;
			}
			
			/// <summary>
			/// Returns true only when something was started: LOAD_URL with a non-empty "url", or
			/// LOAD_VIEW whose "vid" is BUY_CHIPS. Null content, other views and other commands all
			/// return false.
			/// </summary>
			public bool StartAction()
			{
				bool status = false;
				
				switch(this.Command)
				{
					case ActionButtonCommand.LoadURI:
					
						if( this.Content != null)
						{
							JSONNode jsonNode =  (JSONNode)this.Content;
							
							string URL =  jsonNode["url"].Value;
							if(URL != null && URL.Length > 0)
							{
								Application.OpenURL(URL);
								status = true;
							}
						}					
						break;
					
					case ActionButtonCommand.LoadView:
					
						if( this.Content != null)
						{
							JSONNode jsonNode =  (JSONNode)this.Content;
							
							string viewType =  jsonNode["vid"].Value;							
							string promoCode =  jsonNode["prid"].Value;
							
							// BUY_CHIPS is the only view handled; any other "vid" leaves status
							// false and nothing happens.
							if(viewType != null && viewType.Length > 0 && viewType.Equals("BUY_CHIPS"))
							{
								//START THE DEEP LINK SERVICE
								JSONNode deepData = JSONNode.Parse("{}");
								// For example, "prid" SPRING10 builds
								// {"stype":"PROMOCODE","promocode":"SPRING10"}, while an empty
								// "prid" leaves the promocode key out.
								deepData.Add("stype",(JSONNode)"PROMOCODE");
								if(promoCode != null && promoCode.Length > 0)
								{
									deepData.Add("promocode",(JSONNode)promoCode);
								}
								DeepLink.DeepLinkData deepLinkData = new DeepLink.DeepLinkData();
								// The JSON text is encoded with JalvabexUtils.Base64Encode and
								// appended as the data query value of the app's own scheme URL.
								deepLinkData.URL = "com.garsavik.ringit://data?data=" + JalvabexUtils.Base64Encode(deepData.ToString());
								deepLinkData.StatusCode = 200;
								deepLinkData.Type = DeepLink.DeepLinkDataType.JSON_DATA;
								
								// Hands the serialized link data straight to the DeepLink
								// singleton's event handler, so no outside URL is opened for this
								// command.
								DeepLink.Instance.DeepLinkEventHandler(deepLinkData.ToJSON());
								
								status = true;
							}
						}	
						break;
					
					default: 
						break;
				}
				
				
				return status;
			}
		}
		
		public class NotificationViewType
		{
			public const string None = "";
			public const string Type1 = "Type1";
			public const string Type2 = "Type2";
		}

		/// <summary>
		/// One content block of a notification, holding a header, a message, a display duration,
		/// image strings and actions. A notification can hold several of these, in array order.
		/// </summary>
		public class Container
		{
			string head;
			string msg;
			float dur;
			List<string> imgs;
			List<Action> acts;
			
			public string Head {
				get {
					return head;
				}
				set {
					head = value;
				}
			}

			public string Message {
				get {
					return msg;
				}
				set {
					msg = value;
				}
			}
			
			public float Duration {
				get {
					return dur;
				}
				set {
					dur = value;
				}
			}
			
			public List<string> Images {
				get {
					return imgs;
				}
				set {
					imgs = value;
				}
			}

			/// <summary>
			/// Ignores null and returns false. Otherwise it creates the list on first use and
			/// appends, so duplicates are kept.
			/// </summary>
			public bool AddImage (string val)
			{
				if (val == null) {
					return false;
				}
				
				if (imgs == null) {
		    	imgs = new List<string> ();
				}
				imgs.Add (val);
				return true;
			}

			public List<Action> Actions {
				get {
					return acts;
				}
				set {
					acts = value;
				}
			}

			/// <summary>
			/// Same lazy-list pattern as AddImage, but for actions.
			/// </summary>
			public bool AddActions (Action val)
			{
				if (val == null) {
					return false;
				}
				
				if (acts == null) {
		    	acts = new List<Action> ();
				}
				acts.Add (val);
				return true;
			}

			/// <summary>
			/// Returns null for a null node. Otherwise, missing "head" or "msg" stay null and a
			/// missing "dur" gives a Duration of 0.
			/// </summary>
			public static Container ParseContainer(JSONNode jsonNode)
			{
				if(jsonNode != null)
				{
					Container cont = new Container ();
					
					cont.Head = (jsonNode["head"] == null)?null:jsonNode["head"].Value;
					cont.Message = (jsonNode["msg"] == null)?null:jsonNode["msg"].Value;
					cont.Duration = (jsonNode["dur"] == null)?0.0f:jsonNode["dur"].AsFloat;
					
					if(jsonNode["img"] != null)
					{
						JSONArray array = jsonNode["img"].AsArray ;
						if(array !=null && array.Count > 0)
						{
							foreach(JSONNode node in array.Children)
							{
								// Skips empty image entries. Each node reaches AddImage through
								// SimpleJSON's implicit conversion to string.
								if(node != null && node.Value.Length > 0)
								{
									cont.AddImage(node);
								}
							}
						}
					}
					
					if(jsonNode["act"] != null)
					{
						JSONArray array = jsonNode["act"].AsArray ;
						if(array !=null && array.Count > 0)
						{
							foreach(JSONNode node in array.Children)
							{
								if(node != null)
								{
									// Elements that fail to parse are dropped, and the ones that
									// remain keep their array order.
									Action action = Notification.Action.ParseAction (node);
									if(action != null)
									{
										cont.AddActions (action);
									}
								}
							}
						}
					}
					
					return cont;
				}
				return null;
			}
		}
		#endregion
		
		#region Fields
		string code;
		string key;

		string snd;
		string vtype;
		string url;
		
		/// <summary>
		/// Stays null until AddContainer adds the first container, so callers must check for null
		/// before iterating Content.
		/// </summary>
		List<Container> conts;
		#endregion
		
		#region Property
		public string Code {
			get {
				return code;
			}
			set {
				code = value;
			}
		}

		public string Key {
			get {
				return key;
			}
			set {
				key = value;
			}
		}
		
		public string Sound {
			get {
				return snd;
			}
			set {
				snd = value;
			}
		}
		
		public string ViewType {
			get {
				return vtype;
			}
			set {
				vtype = value;
			}
		}
		
		public string MediaURL {
			get {
				return url;
			}
			set {
				url = value;
			}
		}
		
		public List<Container> Content {
			get {
				return conts;
			}
			set {
				conts = value;
			}
		}

		/// <summary>
		/// Same lazy-list pattern as Container.AddImage: null is refused with false, and anything
		/// else is appended.
		/// </summary>
		public bool AddContainer (Container val)
		{
			if (val == null) {
				return false;
			}
			
			if (conts == null) {
	    	conts = new List<Container> ();
			}
			conts.Add (val);
			return true;
		}
		#endregion
		
		public class Constants
		{
			public const string INSTANCE_NAME = "NotificationManager";
			public const string OBJECT_NAME = "Notification";
		}
		
		public class Resources
		{
			public const string AchivementsPopUp = "AchivementsPopUp";
			public const string MarketingPopUp = "MarketingPopUp";
		}
			
		/// <summary>
		/// Expects a top-level object with a "notif" key, for example
		/// {"notif":{"code":"7","cont":[{"msg":"Hi","act":[{"cmd":"LOAD_URL","acont":{"url":"..."}}]}]}}.
		/// It returns null for a null or empty string.
		/// </summary>
		public static Notification ParseNotification(string jsonStr)
		{
			if(jsonStr != null && jsonStr.Length > 0)
			{
				JSONNode notificationNode = JSON.Parse(jsonStr);
				notificationNode = (notificationNode["notif"] == null)?null:notificationNode["notif"].AsObject;
				
				// A missing or empty "notif" object ({}) also yields null, so a returned
				// Notification always came from a non-empty object.
				if(notificationNode != null && notificationNode.Count > 0)
				{
					Notification notification = new Notification();
					notification.Code = (notificationNode["code"] == null)?null:notificationNode["code"].Value;
					notification.Key = (notificationNode["key"] == null)?null:notificationNode["key"].Value;
					notification.Sound = (notificationNode["snd"] == null)?null:notificationNode["snd"].Value;
					notification.ViewType = (notificationNode["vtyp"] == null)?null:notificationNode["vtyp"].Value;
					notification.MediaURL = (notificationNode["url"] == null)?null:notificationNode["url"].Value;
					
					// Each element is parsed by Container.ParseContainer, and the containers that
					// come back are added in array order.
					if(notificationNode["cont"] != null)
					{
						JSONArray array = notificationNode["cont"].AsArray ;
						if(array !=null && array.Count > 0)
						{
							foreach(JSONNode node in array.Children)
							{
								if(node != null)
								{
									Container cont = Container.ParseContainer (node);
									if(cont != null)
									{
										notification.AddContainer (cont);
									}
								}
							}
						}
					}
					
					return notification;
				}
			}
			return null;
		}

    /// <summary>
    /// Same mapping as the string overload, but it starts from an already parsed node, which must
    /// itself have children.
    /// </summary>
    public static Notification ParseNotification(JSONNode jsonObj)
		{
			if(jsonObj != null && jsonObj.Count > 0)
			{
				JSONNode notificationNode = jsonObj;
				notificationNode = (notificationNode["notif"] == null)?null:notificationNode["notif"].AsObject;
				
				if(notificationNode != null && notificationNode.Count > 0)
				{
					Notification notification = new Notification();
					notification.Code = (notificationNode["code"] == null)?null:notificationNode["code"].Value;
					notification.Key = (notificationNode["key"] == null)?null:notificationNode["key"].Value;
					notification.Sound = (notificationNode["snd"] == null)?null:notificationNode["snd"].Value;
					notification.ViewType = (notificationNode["vtyp"] == null)?null:notificationNode["vtyp"].Value;
					notification.MediaURL = (notificationNode["url"] == null)?null:notificationNode["url"].Value;
					
					if(notificationNode["cont"] != null)
					{
						JSONArray array = notificationNode["cont"].AsArray ;
						if(array !=null && array.Count > 0)
						{
							foreach(JSONNode node in array.Children)
							{
								if(node != null)
								{
									Container cont = Container.ParseContainer (node);
									if(cont != null)
									{
										notification.AddContainer (cont);
									}
								}
							}
						}
					}
					
					return notification;
				}
			}
			return null;
		}
	}
}
