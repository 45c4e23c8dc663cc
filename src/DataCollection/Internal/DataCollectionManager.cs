/*
 * A single persistent MonoBehaviour that owns one file handler per active DataCollectionType and
 * writes incoming records to them. Static Init loads and instantiates the prefab once, keeps it
 * across scene loads, and adds handlers for requested types that have a matching config. DeInit
 * shuts handlers down and removes them. On Awake the instance registers with
 * DataCollectionNotifier, which then delivers records by SendMessage to LogJSONData or SendData.
 * It also listens for view changes and tells every handler when a view is left.
 */
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;
using DataCollection.Internal;

namespace DataCollection.Internal
{
	public class DataCollectionManager : MonoBehaviour
	{
		/// <summary>
		/// SendData and LogJSONData match the public methods below by name, since SendMessage finds
		/// its target by that string.
		/// </summary>
		public class Method
		{
			public const string SENDDATA = "SendData";
			public const string LOGJSONDATA = "LogJSONData";
			public const string LOGCLICK = "LogClickEvent";
		}

		public const string PREFABNAME = "DataCollectionManager";
		public List<DataCollectionItemConfig> _Configs;
		/// <summary>
		/// Set by the first Init and not cleared in this class; notifier methods treat null as
		/// collection being off.
		/// </summary>
		public static DataCollectionManager mInstance = null;
		Dictionary<DataCollectionType,DataCollecionFileHandler> mDataHandlers;
		
		/// <summary>
		/// Init the Specified collection type.And sets the configurations before this should be invoked staticaly
		/// </summary>
		/// <param name="types">Types.</param>
		public static void Init (DataCollectionType[] types) {
			
			if(types == null)
				return;
				
			if(mInstance == null) {
				GameObject ins = GameObject.Instantiate(Resources.Load (PREFABNAME)) as GameObject;
				mInstance = ins.GetComponent<DataCollectionManager>();
				mInstance.mDataHandlers = new Dictionary<DataCollectionType, DataCollecionFileHandler>();
				DontDestroyOnLoad(ins);
			}
		
			foreach (DataCollectionType type in types) {
				
				// An already active type is skipped. A type with no entry in _Configs gets no
				// handler, so later records of that type are ignored by LogJSONData and SendData.
				if(!mInstance.mDataHandlers.ContainsKey(type)) {
					DataCollectionItemConfig config = mInstance._Configs.Find(x => x.Type  == type);
					if(config != null) {
						// The config's directory is replaced with a DCLogs folder under the
						// temporary cache path, whatever the prefab set.
						config.LogDirectory = Application.temporaryCachePath + "/DCLogs";
						DataCollecionFileHandler dcFileHandler
						= DataCollecionFileHandler.Init (config, mInstance.gameObject);
						mInstance.mDataHandlers.Add (type, dcFileHandler);
					}
				}
			}
		}

		/// <summary>
		/// De inits the type.
		/// </summary>
		/// <param name="types">Types.</param>
		public static void DeInit (DataCollectionType[] types) {
			foreach (DataCollectionType type in types) {
				DeInit (type);
			}
		}

		/// <summary>
		/// De init the collection type.
		/// </summary>
		/// <param name="type">Type.</param>
		public static void DeInit (DataCollectionType type) {
			// mInstance is used without a null check, so this needs a prior Init; inactive types
			// are ignored.
			if(mInstance.mDataHandlers.ContainsKey(type)) {
				mInstance.mDataHandlers[type].DeInit();
				mInstance.mDataHandlers.Remove(type);
			}
		}

		void Awake () {
			// will listen for actions.
			DataCollectionNotifier.AddObserver(this, Method.LOGJSONDATA);
			DataCollectionNotifier.AddObserver(this, Method.SENDDATA);
            DataCollectionNotifier.AddObserver(this, Method.LOGCLICK);
		}

		// Use this for initialization
		void Start () {
			ViewController.pInstance.ViewUpdateCB += ViewUpdatedCallBack;
		}

		void ViewUpdatedCallBack(GameState currentState, int currentView, int previousView, string currViewName, string prevViewName)
		{
			// A previous view id of zero or below is not logged.
			if (previousView > 0)
			{
				LogViewSwitch(previousView, prevViewName);
			}
		}

		public void LogJSONData (KeyValuePair<DataCollectionType, string> data) {

			// Each record is stored with the current view id, so records are dropped while there
			// is no ViewController instance.
			if(ViewController.pInstance != null 
			   && mDataHandlers.ContainsKey(data.Key)) {
				mDataHandlers[data.Key].AddData (data.Value, ViewController.pInstance.CurrView);
			}
		}

		void LogViewSwitch(int viewId, string viewName) 
		{
			foreach (KeyValuePair<DataCollectionType, DataCollecionFileHandler> value in mDataHandlers)
			{
				switch (value.Key)
				{
				case DataCollectionType.DataCollectionLog:
					value.Value.AddViewData(viewId,viewName, DataCollectionKeys.Actions);
					break;
				case DataCollectionType.ClickLog:
					value.Value.AddViewData(viewId,viewName, DataCollectionKeys.ClickCollection);
					break;
				default:
					value.Value.AddViewData(viewId,viewName, DataCollectionKeys.Datas);
					break;
				}
			}
		}

        public void SendData(KeyValuePair<DataCollectionType, string> data)
        {
            if (ViewController.pInstance != null
               && mDataHandlers.ContainsKey(data.Key))
            {
                mDataHandlers[data.Key].SendData(JSONNode.Parse(data.Value));
            }
        }

    }
}
