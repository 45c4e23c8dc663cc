/*
 * Sets up the Zendesk SDK once on this object, then forwards pause events and native callback
 * strings to ZDKConfig.
 */
using UnityEngine;
using System;
using ZendeskSDK;
using System.Collections;

public class ZendeskInit : MonoBehaviour {

	private static Action<Hashtable, ZDKError > callback;

	void Awake() {
		// Skips setup when a shared object already exists, so a second instance does not
		// initialize again.
		if (ZDKConfig.SharedGameObject == null) {

			JalvabexUtils.Log("ZendeskInit", 300);

			ZDKConfig.Initialize(gameObject);
			ZDKSettingsProvider.GetSdkSettings(delegate(Hashtable result, ZDKError error) {
				if(error != null) {
					Debug.LogError (error);
				}
				else
				{
					Debug.LogError("Zendesk Init Success");
				}
			});
		}
	}

	void OnApplicationPause(bool pauseStatus)
	{
		ZDKConfig.OnApplicationPause(pauseStatus);
	}
	
	void OnZendeskCallback(string results)
	{
		Debug.Log("OnZendeskCallback - " + MakeResultString(results));
		ZDKConfig.CallbackResponse(results);
	}

	/// <summary>
	/// Recursively renders Hashtable and ArrayList contents for logging, and keeps the trailing
	/// separator: a Hashtable whose key a holds 1 gives "{a: 1, }". Keys are cast to string.
	/// </summary>
	private string MakeResultString(object obj) {
		if (obj == null) {
			return "null";
		}

		if (obj.GetType().Name == "Hashtable" ) {
			Hashtable tmpHash = (Hashtable)obj;
			string tmpStr = "{";
			foreach(string key in tmpHash.Keys) {
				tmpStr += string.Format("{0}: {1}, ", key, MakeResultString(tmpHash[key]));
			}
			tmpStr += "}";
			return tmpStr;
		}

		if (obj.GetType().Name == "ArrayList" ) {
			ArrayList list = (ArrayList)obj;
			string tmpStr = "[";
			foreach (object item in list) {
				tmpStr += string.Format("{0}, ", MakeResultString(item));
			}
			tmpStr += "]";
			return tmpStr;
		}

		return string.Format("{0}", obj);
	}
}
