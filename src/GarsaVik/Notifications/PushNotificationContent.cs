/*
 * Collects a push notification's title, message and short URL from the platform's extra payload,
 * which arrives either as a JSON string or as a dictionary. Explicit title and message arguments
 * then override what the payload held.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

namespace GarsaVik.Notifications
{
	public class PushNotificationContent
	{
		public	string Title
		{
			get{
				return title;
			}
			set {
				title = value;
			}
		}
		public	string Message
		{
			get{
				return msg;
			}
			set {
				msg = value;
			}
		}
		public	string ShortURL
		{
			get{
				return surl;
			}
			set {
				surl = value;
			}
		}
		
		string msg;
		string title;
		string surl;
		
		/// <summary>
		/// Always returns an object and never null; fields missing from the payload stay null. For
		/// example, extra content {"surl":"u"} with title "Hi" gives Title "Hi", Message null and
		/// ShortURL "u".
		/// </summary>
		public static PushNotificationContent Parse(object extraContent, string title = null, string message = null)
		{
			PushNotificationContent result = new PushNotificationContent ();
			
			if(extraContent != null)
			{
				if(typeof(System.String).Equals(extraContent.GetType()))
				{
					JSONNode jsonNode = JSON.Parse((string)extraContent);
					if(jsonNode != null &&  jsonNode.Count >0)
					{
						if(jsonNode["title"] != null)
						{
							result.Title = jsonNode["title"].Value;
						}
						if(jsonNode["message"] != null)
						{
							result.Message = jsonNode["message"].Value;
						}
						if(jsonNode["surl"] != null)
						{
							result.ShortURL = jsonNode["surl"].Value;
						}
					}
				}else
				{
					JalvabexUtils.Log("extraContent dictionary", 300);
					// Any non-string payload is cast to IDictionary, so other types throw here;
					// only surl is read from it, never title or message.
					System.Collections.IDictionary dict = (System.Collections.IDictionary)extraContent;
					result.ShortURL = (dict.Contains("surl") ? dict["surl"].ToString (): null) ;
				}
			}
			
			
			if (!string.IsNullOrEmpty(title)) {
				result.Title = title;
			}
			if (!string.IsNullOrEmpty(message)) {
				result.Message = message;
			}
			
			return result;
		}
		
		public override string ToString()
		{
			return "Title: "+Title+"\n"+"Message: "+Message+"\n"+"Short URL: "+ShortURL;
		}

	}
}
