using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using System.IO;
using System;
using GarsaVik.HTTPService;

namespace DataCollection.Internal {

	#region View Item
	/// <summary>
	/// Records buffered for one view; mDataLength sums the serialized lengths of the stored nodes.
	/// </summary>
	public class DataCollectionItem {

		// In memory collection
		private List<JSONNode> mViewDataCollection;

		// View item count, If processing
		private int mItemsProcessing = 0;

		public int mDataLength;

		public DataCollectionItem() {
			mViewDataCollection = new List<JSONNode>();
			mItemsProcessing = 0;
		}

		//Accessors
		public List<JSONNode> ViewDataCollection{
			get{ 
				return mViewDataCollection; 			
			}
		}

		/// <summary>
		/// Works as a counter: each true increments and each false decrements, so pending parses
		/// are tracked one by one; the setter calls must stay paired or writers wait forever.
		/// </summary>
		public bool IsProcessing {
			get {
				return mItemsProcessing > 0;
			}
			set {
				if(value) {
					mItemsProcessing++;
				}
				else {
					mItemsProcessing--;
				}
			}
		}

		/// <summary>
		/// Reading returns the latest item; setting appends it and marks one pending parse as done.
		/// </summary>
		public JSONNode NextViewDataItem {
			get{ 
				if(mViewDataCollection == null || mViewDataCollection.Count == 0) {
					return null;
				} 
				return mViewDataCollection[mViewDataCollection.Count - 1];

			} 
			set {
			
				if(mViewDataCollection == null) {
					mViewDataCollection = new List<JSONNode>();
				}
				mViewDataCollection.Add(value);

				this.mDataLength += value.ToString().Length;

				this.IsProcessing = false;
			}
		}

		public void ClearCurrentViewData() {

			mViewDataCollection.Clear();
			this.mDataLength = 0;
		}
	}
	#endregion

	#region Datacollection File handler
	/// <summary>
	/// Buffers per-view JSON, strips sensitive keys, writes batches to log files and uploads them
	/// one file at a time.
	/// </summary>
	public class DataCollecionFileHandler : MonoBehaviour {

		//Parent object creation
		private bool mIsActive;

		//Dictionary data library. Key being view Id, value being the data to be sent for the corresponding view
		private Dictionary<int, DataCollectionItem> mDataLibrary;

		//Config
		private DataCollectionItemConfig mConfig;

		//Http busy indicator
		private bool mIsHttpBusy;

		//Seconds a failed upload waits before its file is sent again
		private const float RETRY_UPLOAD_INTERVAL = 20f;

		//Data processing queue to prepare data for processing
		private Queue<KeyValuePair<int, IEnumerator>> mParserQueue = new Queue<KeyValuePair<int, IEnumerator>>();

		//Running the mParserQueue?
		private bool mIsParserQueueRunning = false;

		//Process file queues, write to file/In memory
		private Queue<IEnumerator> mFileProcessingQueue = new Queue<IEnumerator>();

		//Process file queues, write to file/In memory
		private bool mIsFielQueueProcessing = false;

		//Log files
		private List<FileInfo> mLogFiles {
			// Returns null when the directory is missing, creating it for the next call, and also
			// returns null after a listing failure, which kills the collector.
			get {
				if(Directory.Exists(mConfig.LogDirectory)) {

					try { 
						//Log directory
						DirectoryInfo logDirectory = new DirectoryInfo( mConfig.LogDirectory );

						//Log files
						List<FileInfo> logFiles = new List<FileInfo>();
						foreach (FileInfo file in logDirectory.GetFiles()) {
							if(file.Extension == ("." + mConfig.FileExtension)) {
								logFiles.Add(file);
							}
						}

						//Available data logs
						return logFiles;
					} catch( Exception e ){
						JalvabexUtils.Log("Unabel To GetFiles || Error:" + e.Data.ToString(), JalvabexUtils.LOG_LEVEL.KILL_SWITCH);
						ForcKill();
						return null;
					}
				} else {

					//Create log directory
					Directory.CreateDirectory(mConfig.LogDirectory);

					//Return null
					return null;
				}
			}
		} 

		#region Init
		public static DataCollecionFileHandler Init(DataCollectionItemConfig config, GameObject parent) {

			//Create gameobject instance
			GameObject logParent = NGUITools.AddChild(parent, new GameObject(config.Type.ToString()));
			DataCollecionFileHandler handler = logParent.AddComponent<DataCollecionFileHandler>();

			handler.mConfig = config;

			//Init data library
			handler.mDataLibrary = new Dictionary<int, DataCollectionItem>();
			// Uploads any file left over from an earlier run before the handler accepts new data.
			handler.SyncFiles();
			handler.mIsActive = true;

			//On load
			DontDestroyOnLoad(logParent);

			//Return instance
			return handler;
		}
		#endregion

		#region USER INVOKED TASKS
		public void SendData(JSONNode jsonData) {

			if(!mIsActive) {
				return;
			}

			//Set chaeck http status
			mIsHttpBusy = true;

			//Process seq request
			StartCoroutine(ProcessSeqRequest(this.GenerateHttpData(jsonData, mConfig)));
		}

		public void AddData(string data, int viewId) {

			if(!mIsActive) {
				return;
			}

			//Add to collection
			this.AddToCollection(data, viewId);
		}

		public void AddViewData(int viewId, string viewName, string key) {

			if(!this.mIsActive) {
				return;
			}

			//Write In memory data to file or store it
			this.mFileProcessingQueue.Enqueue(this.WriteViewDataToFile(key, viewId, viewName, DateTime.Now));
		}

		/// <summary>
		/// Tears down immediately, without waiting for queued work.
		/// </summary>
		public void ForcKill() {
			Kill();
		}

		/// <summary>
		/// Stops new input at once but destroys the handler only after the queues drain and any
		/// upload has finished.
		/// </summary>
		public void DeInit() {

			if(!mIsActive) {
				return;
			}

			//Set inactive
			mIsActive = false;

			//Wait for all process to be finished before kill
			StartCoroutine(WaitForProcesses());
		}
		#endregion

		#region Update
		// Update is called once per frame
		private void Update () {

			//Check If the parser is busy, If not start processing data
			if(!mIsParserQueueRunning && this.mParserQueue != null && this.mParserQueue.Count > 0) {
                // String form of StartCoroutine, so the name must match the method name.
                StartCoroutine("StartParseQueue");
            } 

			//Check if processing is busy, If not start processing data jsons
			if(!mIsFielQueueProcessing && this.mFileProcessingQueue != null && this.mFileProcessingQueue.Count > 0) {
				StartCoroutine("StartFileWriting");
			}

            // Sends at most one file per request cycle: the next file is read only when no upload
            // from this handler is running.
            if (HTTPManager.Instance.IsQueueEmpty() && !mIsHttpBusy)
            {
                SyncFiles();
            }

		}
		#endregion

		#region Aggregate Data
		private void AddToCollection(string jsonData, int viewId) {

			//Convert to JSON
			try {
				JSONNode data = JSONNode.Parse(jsonData);

				DataCollectionItem collectionItem = null;
				if(this.mDataLibrary.TryGetValue(viewId, out collectionItem)) {
					// If adding this record would exceed FileSize, the existing buffer is flushed
					// first, without dropping the view entry, so the view keeps collecting.
					if(collectionItem.mDataLength + jsonData.Length > this.mConfig.FileSize) {

						//Write In memory data to file or store it
						this.mFileProcessingQueue.Enqueue(this.WriteViewDataToFile("File", viewId, ViewController.pInstance.CurrViewName, DateTime.Now, false));
					}

					// Marked before the parse is queued so a pending write waits for this record.
					collectionItem.IsProcessing = true;
				} else {
					collectionItem = new DataCollectionItem();
					collectionItem.IsProcessing = true;
					mDataLibrary.Add(viewId, collectionItem);
				}
                
				//Run a coroutine to Remove sensitive keys
				this.mParserQueue.Enqueue( new KeyValuePair<int, IEnumerator>(viewId, this.RemoveSensitiveKeys(data)));
			} catch(Exception e) {
				JalvabexUtils.Log("Data Collection Terminating || Reason :" + e.Message, JalvabexUtils.LOG_LEVEL.KILL_SWITCH);
				Kill();
			}
		}

		private IEnumerator StartParseQueue() {

			mIsParserQueueRunning = true;
			while(mParserQueue.Count > 0) {

                //Dequeue
                KeyValuePair<int, IEnumerator> currentProcess = mParserQueue.Dequeue();

                //Start Coroutine
                Coroutine<string> routine = this.StartCoroutine<string>(currentProcess.Value);

                yield return routine.coroutine;

                //Start next
                try
                {
                    // If parsing fails, the pending counter for this view is never decremented.
                    mDataLibrary[currentProcess.Key].NextViewDataItem = JSONNode.Parse(routine.Value);
                }
                catch (Exception e)
                {
					JalvabexUtils.Log("Data Collection Terminating || Reason :" + e.Message, JalvabexUtils.LOG_LEVEL.KILL_SWITCH);
                	ForcKill();
                    break;
                }
			}
			mIsParserQueueRunning = false;
		}

		/// <summary>
		/// Filters only leaf values by key; objects and arrays are rebuilt recursively with a yield
		/// between them to spread the work across frames.
		/// </summary>
		private IEnumerator RemoveSensitiveKeys(JSONNode jsonData) {

			if(mConfig.SensetiveKeys == null || mConfig.SensetiveKeys.Count == 0) {
				yield return jsonData.ToString();
				yield break;
			}

			//Remove sensitive keys
			JSONNode finalNode = JSONNode.Parse("{}");
			
			foreach (KeyValuePair<string, JSONNode> item in jsonData.KeyValuePairs) {
				
				//Remove keys from child keys
				if(item.Value.Count > 0) {
					finalNode.Add(item.Key, RemoveKeys(item.Value));
					yield return null;
				} else {
					//If not contained
					if(!mConfig.SensetiveKeys.Contains(item.Key)) {
						finalNode.Add(item.Key, item.Value);
					}
				}
			}

			yield return finalNode.ToString();
		}

		/// <summary>
		/// Arrays keep every element and filter each one; objects drop any leaf whose key is
		/// listed.
		/// </summary>
		private JSONNode RemoveKeys(JSONNode jsonData) {

			if(mConfig.SensetiveKeys == null || mConfig.SensetiveKeys.Count == 0) {
				return jsonData;
			}

			//Remove sensitive keys
			JSONNode finalNode = JSONNode.Parse("{}");

			//As Array
			JSONArray array = jsonData.AsArray;
			if(array != null) {
				JSONNode finalArray = JSONNode.Parse("[]");
				foreach (JSONNode item in array) {
					finalArray.Add(item.Count > 0 ? RemoveKeys(item) : item);
				}
				return finalArray;
			}

			foreach (KeyValuePair<string, JSONNode> item in jsonData.KeyValuePairs) {

				//Remove keys from child keys
				if(item.Value.Count > 0) {
					finalNode.Add(item.Key, RemoveKeys(item.Value));
				} else {
					//If not contained
					if(!mConfig.SensetiveKeys.Contains(item.Key)) {
						finalNode.Add(item.Key, item.Value);
					}
				}
			}

			return finalNode;

		}

		#endregion

		#region Write to file
		private IEnumerator StartFileWriting() {

			//Set file processing
			this.mIsFielQueueProcessing = true;
			while(mFileProcessingQueue.Count > 0) {
				//Dequeue
				IEnumerator currentProcess = mFileProcessingQueue.Dequeue();

				//Start Coroutine
				Coroutine<bool> routine = this.StartCoroutine<bool>(currentProcess);

				yield return routine.coroutine;

				//Start next
				try {
					bool isCompleted = routine.Value;
                } catch (Exception e) {
					JalvabexUtils.Log("Data Collection Terminating || Reason :" + e.Message, JalvabexUtils.LOG_LEVEL.KILL_SWITCH);
					ForcKill();
					break;
				}
			}
			this.mIsFielQueueProcessing = false;
        }

		/// <summary>
		/// Waits until no record is still being parsed for this view, then wraps the records with
		/// view and device fields; a view with no buffer still writes a file with an empty array.
		/// </summary>
		private IEnumerator WriteViewDataToFile(string key, int viewID, string viewName, DateTime dateTime, bool doRemoveFromLib = true) {
			//Create json array
			JSONNode jsonArray = JSONNode.Parse("[]");

			//Check if collection is available
			DataCollectionItem viewItem = null;
			if(this.mDataLibrary.TryGetValue(viewID, out viewItem)) {
				//Wait for processing
				while(viewItem.IsProcessing) {
					yield return null;
				}

				//Loop
				for(int i = 0; i < viewItem.ViewDataCollection.Count; i++) {
					// The collection may shrink during the yields, hence the recheck.
					if(i < viewItem.ViewDataCollection.Count) {
						jsonArray.Add(viewItem.ViewDataCollection[i]);
					}

					yield return null;
				}

				//Remove from dictionary
				if(doRemoveFromLib) {
					mDataLibrary.Remove(viewID);
				} else {
					viewItem.ClearCurrentViewData();
				}
			}

			//Create json object
			JSONNode jsonData = JSONNode.Parse("{}");
			jsonData.Add(key, jsonArray);
			jsonData.Add("vid", viewID.ToString());
			jsonData.Add("vn", viewName);
			jsonData.Add("ds", dateTime.ToShortDateString());
			jsonData.Add("UDID", SystemInfo.deviceUniqueIdentifier);
			jsonData.Add("UUID_EXT", UserProperty.UDID_EXTERNAL);

			//Write to file
			WriteToFile(jsonData);

			//Done
			yield return true;
		}

		private void WriteToFile(JSONNode data) {

			//Create filename
			string fileName = mConfig.LogDirectory + Path.DirectorySeparatorChar + "" + 
				(DateTime.UtcNow.ToUniversalTime()).ToString("hh_mm_ss_fff_tt") + "." + mConfig.FileExtension;

			//Write to file
			File.WriteAllText(fileName , data.ToString() );
		}

		private void SyncFiles() {
			try {
				//Get logs
				List<FileInfo> logFiles = mLogFiles;

				//Check If there are any files available
				if(logFiles != null && logFiles.Count > 0) {

					mIsHttpBusy = true;

					//Read data
					string logText = File.ReadAllText(logFiles[0].FullName);

					//JSON 
					JSONNode jsonObject = JSONNode.Parse(logText);

					//Send data; the file is deleted once it is delivered
					StartCoroutine(ProcessSeqRequest(GenerateHttpData(jsonObject, this.mConfig), logFiles[0].FullName));
				}
			} catch(Exception e) {
				JalvabexUtils.Log("Data Collection Terminating || Reason :" + e.Message, JalvabexUtils.LOG_LEVEL.KILL_SWITCH);
				ForcKill();
			}
		}
		#endregion

		#region HTTP SEQ REQUEST
		private HTTPRequest GenerateHttpData(JSONNode jsondata, DataCollectionItemConfig config) {
			
			//Data
			string data = string.Empty;
			
			//Content
			byte[] content = null ;
			
			//Endpoint url
			string url = string.Empty;
			
			//Request
			HTTPRequest httpRequest = new HTTPRequest();

			//Headers
			Dictionary<string, string> headers = new Dictionary<string, string>();

			switch(config.Type) {
				case DataCollectionType.ClickLog:
				case DataCollectionType.DeviceInfo:
				// All types currently post to the same logs server path.
				url = HTTPManager.GARSAVIK_LOGS_SERVER_DEFAULT_URL + Path.DirectorySeparatorChar + mConfig.ServerURI;
				break;
				case DataCollectionType.DataCollectionLog:
					int vId = jsondata["vid"].AsInt;
					string vName = jsondata["vn"].Value;
					
					url = HTTPManager.GARSAVIK_LOGS_SERVER_DEFAULT_URL + Path.DirectorySeparatorChar + mConfig.ServerURI;
				break;
			}
			
			//Actual data
			data +=  jsondata.ToString();
			
			//Headers
			headers.Add("Content-Length", System.Text.Encoding.UTF8.GetByteCount(data).ToString("0"));
			
			//Convert data to bytes array
			content = System.Text.Encoding.UTF8.GetBytes(data);
			
			//Setup request
			httpRequest.data.data = content;
			httpRequest.data.url = url;
			httpRequest.data.headers = headers;
			
			//Return
			return httpRequest;
		}

		private IEnumerator ProcessSeqRequest(HTTPRequest request, string fileName = null) {

			mIsHttpBusy = true;

			string log = "URL : " + request.data.url + " || DATA : " + System.Text.Encoding.UTF8.GetString(request.data.data);
            JalvabexUtils.Log("[DCManager]" + log + " || Headers : " + request.data.headers, JalvabexUtils.LOG_LEVEL.ENTERPRISE);

			Logger.RecordData(log);

			//Setup web request
			WWW web = new WWW(request.data.url, request.data.data, request.data.headers);
			web.threadPriority = ThreadPriority.Low;
			
			//Wait for end of request
			yield return web;

			//Delete a sent file; a failed one is kept and sent again after a while
			if(fileName != null) {
				if(string.IsNullOrEmpty(web.error)) {
					File.Delete(fileName);
				} else {
					yield return new WaitForSeconds(RETRY_UPLOAD_INTERVAL);
				}
			}

			// Cleared whether the request succeeded or failed.
			mIsHttpBusy = false;
		}

		#endregion
		
		#region Kill switch
		private IEnumerator WaitForProcesses() { 
			while(this.mParserQueue.Count > 0 || this.mFileProcessingQueue.Count > 0 || this.mIsHttpBusy || this.mIsParserQueueRunning || this.mIsFielQueueProcessing) {
				yield return null;
			}
			Kill();
		}

		/// <summary>
		/// Nulls the queues and config, so Update and the file and log calls must not run
		/// afterwards; destroying the object stops that.
		/// </summary>
		private void Kill() {

			//Clean Dictionary
			this.mDataLibrary = null;

			//Clean queues
			this.mConfig = null;
			this.mParserQueue = null;
			this.mFileProcessingQueue = null;

			//Stop all processes
			if(this != null && this.gameObject != null) { StopAllCoroutines();   
				Destroy(this.gameObject);
			}
		}

		#endregion

	}
	#endregion
}
