/*
 * Static front end that turns game events into timestamped JSON strings and hands them to
 * registered Unity components through SendMessage. Init and DeInit forward to
 * DataCollectionManager, which creates the single manager instance and its per-type handlers. The
 * manager registers itself here through AddObserver when it wakes. Each Log method returns early
 * unless that instance exists, builds an object from GetDefaultParams, adds its own fields and
 * passes the text with a DataCollectionType to NotifyDataColector. The receiver map is static and
 * shared by all callers.
 */
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;
using DataCollection.Internal;

namespace DataCollection
{
	public class DataCollectionNotifier
	{
		/// <summary>
		/// Maps a message name to the components registered under it. It stays null until the first
		/// AddObserver call creates it. A component added twice under one name is stored twice and
		/// messaged twice.
		/// </summary>
		static Dictionary<string,List<Component> > reciverList;

		/// <summary>
		/// Init this instance.
		/// </summary>
		/// <param name="types">Types.
		public static void Init (params DataCollectionType[] types)
		{
			// Creates the manager on first use, then a handler for each listed type that has a
			// config; an already active type is left as it is.
			DataCollection.Internal.DataCollectionManager.Init (types);
		}

		/// <summary>
		/// De init.
		/// </summary>
		/// <param name="types">Types.</param>
		public static void DeInit (params DataCollectionType[] types)
		{
			DataCollection.Internal.DataCollectionManager.DeInit (types);

		}

		/// <summary>
		/// Adds an observers to recive actions.
		/// </summary>
		/// <param name="observer">Observer.</param>
		/// <param name="name">Name.</param>
		public static void AddObserver(Component observer, string name)
		{
			if (reciverList == null)
				reciverList = new Dictionary<string, List<Component>>();

			// The map is created before this check, so a call with an empty name still leaves an
			// empty, non-null map. That makes every Log method below return early until a named
			// observer is added.
			if (string.IsNullOrEmpty(name))
			{
				JalvabexUtils.Log("Null name specified for DataCollectionNotifier in AddObserver.",300);
				return;
			}

			if (reciverList.ContainsKey(name))
				reciverList[name].Add(observer);
			else
			{
				List<Component> val = new List<Component>();
				val.Add(observer);
				reciverList.Add(name, val);
			}
		}

		/// <summary>
		/// Logs the click event with buttonId.
		/// </summary>
		/// <returns>The click event.</returns>
		/// <param name="buttonId">Button identifier.</param>
		public static void LogClickEvent (int buttonId, int variantId = -1) {

			// Nothing is built until DataCollectionManager.Init has created the manager instance.
			if(DataCollection.Internal.DataCollectionManager.mInstance == null)
				return;
			
			// Only an empty, non-null receiver map stops logging. A null map passes here and then
			// delivers nothing in NotifyDataColector.
			if(reciverList != null
			   && reciverList.Count == 0)
				return;
			JSONNode jsonObject = GetDefaultParams("{}");
			jsonObject.Add (DataCollectionKeys.ButtonId, buttonId.ToString());
			// Only positive variants are recorded: the default -1 and an explicit 0 both leave the
			// bv key out.
			if (variantId > 0)
				jsonObject.Add (DataCollectionKeys.VariantId, variantId.ToString());
			NotifyDataColector (jsonObject.ToString (), DataCollectionType.ClickLog);
		}

		public static void LogJSONData (string jsonData) {

			if(DataCollection.Internal.DataCollectionManager.mInstance == null)
				return;

			if(reciverList != null
			   && reciverList.Count == 0)
				return;

			JSONNode jsonObject = GetDefaultParams("{}");
			// The payload is parsed rather than stored as text, so the data key holds a nested
			// JSON value.
			jsonObject.Add (DataCollectionKeys.Data, JSONNode.Parse(jsonData));
			NotifyDataColector (jsonObject.ToString (), DataCollectionType.DataCollectionLog);
		}

		public static void LogHTTPResponse(string jsonData, string url) {

			// A null or empty payload is dropped before any JSON is built.
			if(DataCollection.Internal.DataCollectionManager.mInstance == null
			   || string.IsNullOrEmpty(jsonData))
				return;
		
			if(reciverList != null
			   && reciverList.Count == 0)
					return;
		
			JSONNode jsonObject = GetDefaultParams("{}");
			jsonObject.Add(DataCollectionKeys.Actions, DataCollectionKeys.HTTPResponse);
			jsonObject.Add(DataCollectionKeys.URL, url);
			JSONNode data = JSONNode.Parse(jsonData);
			// If parsing yields null or a node with no children, the raw string is stored under
			// data instead; for example "{}" is kept as the text "{}".
			if(data != null && data.Count > 0)
				jsonObject.Add (DataCollectionKeys.Data, data);
			else
				jsonObject.Add (DataCollectionKeys.Data, jsonData);
			NotifyDataColector(jsonObject.ToString (),DataCollectionType.DataCollectionLog);
		}

		public static void LogHTTPRequest(string jsonData, string url) {
			
			if(DataCollection.Internal.DataCollectionManager.mInstance == null
			   || string.IsNullOrEmpty(jsonData))
				return;
			
			if(reciverList != null
			   && reciverList.Count == 0)
				return;
			
			JSONNode jsonObject = GetDefaultParams("{}");
			jsonObject.Add(DataCollectionKeys.Actions, DataCollectionKeys.HTTPRequest);
			jsonObject.Add(DataCollectionKeys.URL, url);
			JSONNode data = JSONNode.Parse(jsonData);
			if(data != null && data.Count > 0)
				jsonObject.Add (DataCollectionKeys.Data, data);
			else
				jsonObject.Add (DataCollectionKeys.Data, jsonData);
			NotifyDataColector(jsonObject.ToString (),DataCollectionType.DataCollectionLog);
		}

		public static void LogSFSRequest(string jsonData, string method) {
			
			if(DataCollection.Internal.DataCollectionManager.mInstance == null
			   || string.IsNullOrEmpty(jsonData))
				return;
			
			if(reciverList != null
			   && reciverList.Count == 0)
				return;

			JSONNode jsonObject = GetDefaultParams("{}");
			jsonObject.Add(DataCollectionKeys.Actions, DataCollectionKeys.SFSRequest);
			// SFS entries carry the method name under type, where HTTP entries carry url.
			jsonObject.Add(DataCollectionKeys.Type, method);
			JSONNode data = JSONNode.Parse(jsonData);
			if(data != null && data.Count > 0)
				jsonObject.Add (DataCollectionKeys.Data, data);
			else
				jsonObject.Add (DataCollectionKeys.Data, jsonData);
			NotifyDataColector(jsonObject.ToString (),DataCollectionType.DataCollectionLog);
		}

		public static void LogSFSResposne(string jsonData, string method) {
			
			if(DataCollection.Internal.DataCollectionManager.mInstance == null
			   || string.IsNullOrEmpty(jsonData))
				return;
			
			if(reciverList != null
			   && reciverList.Count == 0)
				return;
			
			JSONNode jsonObject = GetDefaultParams("{}");
			jsonObject.Add(DataCollectionKeys.Actions, DataCollectionKeys.SFSResposne);
			jsonObject.Add(DataCollectionKeys.Type, method);

			JSONNode data = JSONNode.Parse(jsonData);
			if(data != null && data.Count > 0)
				jsonObject.Add (DataCollectionKeys.Data, data);
			else
				jsonObject.Add (DataCollectionKeys.Data, jsonData);
			NotifyDataColector(jsonObject.ToString (),DataCollectionType.DataCollectionLog);
		}

		private static void NotifyDataColector (string jsonData, DataCollectionType type) {
			
			// Whatever the type, only components listed under the LogJSONData name are reached.
			// DontRequireReceiver makes SendMessage skip, without error, any object that has no
			// LogJSONData method. The type travels inside the KeyValuePair so the receiver can
			// pick the matching handler.
			if(reciverList != null && reciverList.ContainsKey (DataCollectionManager.Method.LOGJSONDATA)) {
				foreach (Component reciver in reciverList[DataCollectionManager.Method.LOGJSONDATA] ) {
					reciver.SendMessage(DataCollectionManager.Method.LOGJSONDATA, 
					                    new KeyValuePair<DataCollectionType, string>(type, jsonData),
					                    SendMessageOptions.DontRequireReceiver);
				}
			}
		}

		private static void SendData (string jsonData, DataCollectionType type) {
			
			if(reciverList != null && reciverList.ContainsKey (DataCollectionManager.Method.LOGJSONDATA)) {
				foreach (Component reciver in reciverList[DataCollectionManager.Method.LOGJSONDATA] ) {
					// Walks the same LogJSONData receiver list as NotifyDataColector but invokes
					// SendData. The manager then passes the parsed JSON to a handler's SendData
					// instead of AddData.
					reciver.SendMessage(DataCollectionManager.Method.SENDDATA, 
					                    new KeyValuePair<DataCollectionType, string>(type, jsonData),
					                    SendMessageOptions.DontRequireReceiver);
				}
			}
		}

		private static JSONNode GetDefaultParams(string defData = "{}") {
			// A null or empty base falls back to an empty object, so LogDeviceInfo still produces
			// a record holding just the timestamp.
			if(string.IsNullOrEmpty(defData))
				defData = "{}";
			JSONNode jsonObject = JSONNode.Parse(defData);
			// hh is a 12-hour clock, so tt (AM/PM) separates afternoon from night, and fff adds
			// milliseconds; 14:05:09.123 UTC gives the time part 02:05:09:123 PM.
			jsonObject.Add(DataCollectionKeys.TimeStamp, System.DateTime.UtcNow.ToUniversalTime().ToString("MM/dd/yy hh:mm:ss:fff tt"));
			return jsonObject;
		}

		public static void LogDeviceInfo ( string jsonData )
		{
			// The DeviceInfo handler exists only for this call: Init creates it if a DeviceInfo
			// config exists, SendData uses it, and DeInit removes it. No instance check is made
			// here because Init itself creates the manager.
			Init ( DataCollectionType.DeviceInfo );
			JSONNode jsonObject = GetDefaultParams (jsonData);
			SendData (jsonObject.ToString (), DataCollectionType.DeviceInfo);
			DeInit ( DataCollectionType.DeviceInfo );
		}

        public static void LogKeyValueItems(params string[] keyValuePairs)
        {
            if (DataCollection.Internal.DataCollectionManager.mInstance == null)
                return;

            if (keyValuePairs == null)
                return;

            if (reciverList != null
                   && reciverList.Count == 0)
                return;

            JSONNode jsonObject = GetDefaultParams("{}");
            // Arguments are read as key, value, key, value; an odd trailing key is dropped, so
            // ("a","1","b") yields only a:"1".
            for (int i = 0; i < keyValuePairs.Length; i+=2)
            {
                if(keyValuePairs.Length > i+1)
                    jsonObject.Add(keyValuePairs[i], keyValuePairs[i + 1]);
            }
            NotifyDataColector(jsonObject.ToString(), DataCollectionType.DataCollectionLog);
        }


    }
}
