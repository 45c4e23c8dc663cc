/*
 * Keeps a queue of pop-up alerts and builds their on-screen dialogs from prefabs. A lazily
 * created, persistent host object accepts alert descriptions through Create: an alert is shown at
 * once only when no tagged dialog is open, and every non-toast alert is queued. Show instantiates
 * the dialog under the root UI object and configures it, returning the clone's instance id, which
 * the Remove overloads and GetAlertInfo later match against. Static helpers build alert
 * descriptions from plain strings, from JSON payloads or from HTTP responses. The plain classes
 * below carry the alert data and the string constants it is compared against.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GarsaVik.HTTPService;
using SimpleJSON;
using System;

namespace GarsaVik.Notifications
{
	/// <summary>
	/// Singleton host component; all of its state except mAlertListner is static, so every instance
	/// shares one queue and one active flag.
	/// </summary>
	public class AlertDialog : MonoBehaviour {
		
		/// <summary>
		/// Queue of queued alert descriptions, created on first Create or Refresh; index 0 is the
		/// alert that Refresh shows again.
		/// </summary>
		private static ArrayList alerts;
		/// <summary>
		/// Host instance that the Instance getter creates once and that Create uses to call Show.
		/// </summary>
		private static AlertDialog instance;
		/// <summary>
		/// Set by OnDestroy; once true, Instance no longer creates a new host and returns whatever
		/// reference is stored.
		/// </summary>
		public static bool lockInstance = false;

		/// <summary>
		/// Backing field for mIsActive; set true when a non-toast alert is queued and false by
		/// Remove(GameObject), RemoveAll and OnDestroy.
		/// </summary>
		private static bool pIsActive = false;
		public static bool mIsActive
		{
			get{
				return pIsActive;
			}
			set{
				pIsActive = value;
			}
		}
		
		/// <summary>
		/// Listener found on the most recently shown dialog; each Show call overwrites it.
		/// </summary>
		public AlertDialogEventListener mAlertListner;
		
		/// <summary>
		/// Cache for the region-change prefab, filled on the first successful load in
		/// pRegionPrefab.
		/// </summary>
		private static GameObject mRegionPrefab = null;
		/// <summary>
		/// Last region-change pop-up created by RegionChangePopUp.
		/// </summary>
		public static GameObject _Regionalert;
		
		private void Start(){
		}
		
		public static AlertDialog Instance {
			get {
				// Creates a new host object and keeps it across scene loads, so the static queue
				// keeps a live owner between scenes.
				if (instance == null && lockInstance == false) {
					instance = new GameObject("AlertDialogGO").AddComponent(typeof(AlertDialog)) as AlertDialog;
					DontDestroyOnLoad(instance.gameObject);
				}
				
				return instance;
			}
		}
		
		private void OnDestroy() {
			// Locking first keeps later Instance reads from creating a new host while the current
			// one is going away.
			lockInstance = true;
			if(alerts != null && alerts.Count > 0){
				alerts.Clear();
			}
			// Every object carrying the AlertDialog tag is destroyed, not only the ones tracked in
			// the queue.
			GameObject[] tagAlerts = GameObject.FindGameObjectsWithTag("AlertDialog");
			foreach(GameObject e in tagAlerts)
			{
				Destroy(e);
			}
			mIsActive = false;
		}
		
		/// <summary>
		/// A null description is ignored.
		/// </summary>
		public void Create(AlertDialogInfo alertInfo) {
		    if (alertInfo == null) { return; }
			
			if (alerts == null) {
				alerts = new ArrayList();
			}
			
			// When any object tagged AlertDialog already exists the new alert is not shown here,
			// only queued, and its instanceId stays at the default 0 until Refresh shows it.
			GameObject go = GameObject.FindGameObjectWithTag("AlertDialog");
	        if (go == null)
	        {				
				alertInfo.instanceId = instance.Show(alertInfo);
	        }
			
			// Toasts return before being queued, so they are never tracked, removed or refreshed
			// through the queue, and mIsActive is left as it was.
			if(alertInfo.type != null && alertInfo.type.Equals(AlertMessageType.TOAST))return;
			
			alerts.Add(alertInfo);
			mIsActive = true;			
		}
		
		/// <summary>
		/// Remove specific alert
		/// </summary>
		/// <param name='instance'>
		/// Instance.
		/// </param>
		public bool Remove(int instance) {
			// An id of 0 never matches, so an alert that was queued but never shown cannot be
			// removed this way. This overload only drops the description; it destroys no object
			// and leaves mIsActive unchanged. Modifying the list inside the foreach is harmless
			// here only because the method returns right after the removal.
			if(alerts != null && alerts.Count > 0 && instance != 0) {
				foreach (AlertDialogInfo alert in alerts){
					if(alert.instanceId != 0 && alert.instanceId == instance) {
						alerts.Remove(alert);
						return true;
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Remove specific alert
		/// </summary>
		/// <param name='alertDialog'>
		/// Alert dialog.
		/// </param>
		public bool Remove(GameObject alertDialog) {
			// Matches the object's instance id against the id Show returned; on a match the
			// description is dropped, the object destroyed and mIsActive cleared.
			int instanceId = alertDialog.GetInstanceID();
			if(alerts != null && alerts.Count > 0 && instanceId != 0) {
				foreach (AlertDialogInfo alert in alerts){
					if(alert.instanceId != 0 && alert.instanceId == instanceId) {
						alerts.Remove(alert);
						Destroy(alertDialog);
						mIsActive = false;
						return true;
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Remove all.
		/// </summary>
		public void RemoveAll() {
			// Does nothing at all while the queue has never been created, even if tagged objects
			// exist.
			if(alerts != null) {
				alerts.Clear();
				GameObject[] tagAlerts = GameObject.FindGameObjectsWithTag("AlertDialog");
				foreach(GameObject e in tagAlerts)
				{
					Destroy(e);
				}
				mIsActive = false;
			}
		}
		
		/// <summary>
		/// Gets the alert info.
		/// </summary>
		/// <returns>
		/// The alert info.
		/// </returns>
		/// <param name='alertDialog'>
		/// Alert dialog.
		/// </param>
		public AlertDialogInfo GetAlertInfo(GameObject alertDialog) {
			// Unlike Remove there is no zero check, so a queued alert never shown (instanceId 0)
			// could only match an object whose id is 0.
			int instanceId = alertDialog.GetInstanceID();
			if(alerts != null && alerts.Count > 0) {
				foreach (AlertDialogInfo alert in alerts){
					if(alert.instanceId == instanceId) {
						return alert;
					}
				}
			}
			return null;
		}
		
		public void Refresh() {
			if (alerts == null) {
				alerts = new ArrayList();
			}
			
			// Re-shows the head of the queue: it is taken out, shown, given the new object's id
			// and put back at index 0, so the order of the queue is kept. Nothing happens on an
			// empty queue.
			if(alerts.Count > 0){
				AlertDialogInfo alertInfo = alerts[0] as AlertDialogInfo;
				alerts.Remove(alertInfo);
				alertInfo.instanceId = Show(alertInfo);
				alerts.Insert(0, alertInfo);
			}
		}
		
		/// <summary>
		/// Shows the specified alert.
		/// </summary>
		/// <returns>
		/// The instance id of the shown dialog, or -1.
		/// </returns>
		/// <param name='alertInfo'>
		/// Alert info.
		/// </param>
		public int Show(AlertDialogInfo alertInfo) {
			// Returns -1 for a null description and also when the root object or the prefab cannot
			// be found, in which case nothing is created.
			if (alertInfo == null) { return -1; }
			
			// The parent is found by the object name "UI Root", and the prefab is loaded by the
			// same string that AlertDialogTag.PREFAB_NAME holds.
			GameObject _alert = GameObject.Find("UI Root");
			GameObject alertDialog = Resources.Load("AlertDialog", typeof(GameObject)) as GameObject;
			if(_alert != null && alertDialog != null) {
				alertDialog = NGUITools.AddChild(_alert, alertDialog);
				alertDialog.transform.localScale = new Vector3(1f,1f,1f);
				
				// The description is handed to the dialog's listener so it has the alert data,
				// including actionCB and timer.
				mAlertListner = alertDialog.GetComponent<AlertDialogEventListener>();
				if(mAlertListner != null) {
					mAlertListner.alertDialogInfo = alertInfo;
				}
				
				UIButton mOKBtn_Type1 = null;
				UIButton mOKBtn_Type2 = null;
				UIButton mCancelBtn_Type2 = null;
				
				UISprite mSpriteLineOk = null;
				UISprite mSpriteLine = null;
				
				UISprite mSpriteLineInput = null;
				
				UISprite mGameMode = null;
				UISprite mGameModeSprite = null;
				
				UILabel mGameModeLabel = null;
				UILabel mAlertMessageLabel = null;
				UILabel mAlertMessageInputLabel = null;
				UIInput mUIInput = null;
	          
				// Buttons are found by tag, including inactive children, so parts that the prefab
				// keeps hidden are still found.
				UIButton[] buttons = alertDialog.GetComponentsInChildren<UIButton>(true);
				foreach (UIButton button in buttons)
				{
				     if(button.gameObject.CompareTag(AlertDialogTag.BUTTON_TYPE2_OK)) {
				     	mOKBtn_Type2 = button;
				     }else if(button.gameObject.CompareTag(AlertDialogTag.BUTTON_TYPE2_CANCEL)) {
				     	mCancelBtn_Type2 = button;
				     }else if(button.gameObject.CompareTag(AlertDialogTag.BUTTON_TYPE1_OK)) {
				     	mOKBtn_Type1 = button;
				     }
				}
					
				
				
				// The two key-line sprites are matched by object name, the others by tag.
				// mSpriteLine holds the sprite named SPRITE_LINE_OK and mSpriteLineOk the one
				// named SPRITE_LINE_OKCANCEL.
				UISprite[] sprites = alertDialog.GetComponentsInChildren<UISprite>(true);
				foreach (UISprite sprite in sprites)
				{
				     if(sprite.gameObject.name.Equals(AlertDialogTag.SPRITE_LINE_OK)) {
				     	mSpriteLine = sprite;
				     }else if(sprite.gameObject.name.Equals(AlertDialogTag.SPRITE_LINE_OKCANCEL)) {
				     	mSpriteLineOk = sprite;
				     }else if(sprite.CompareTag(AlertDialogTag.INPUT_SPRITE)) {
				     	mSpriteLineInput = sprite;
				     }else if(sprite.CompareTag(AlertDialogTag.GAME_MODE)) {
				     	mGameMode = sprite;
				     }else if(sprite.CompareTag(AlertDialogTag.GAME_MODE_SPRITE)) {
				     	mGameModeSprite = sprite;
				     }
				}
				
				// Message text goes into both the normal and the input-mode message labels, so
				// whichever one the type later leaves active already shows it; a missing message
				// or value gives an empty label.
				UILabel[] labels = alertDialog.GetComponentsInChildren<UILabel>(true);
				if(labels != null) {
					foreach (UILabel label in labels)
					{
						if(label.gameObject.CompareTag(AlertDialogTag.LABEL_MESSAGE)) {
							if(alertInfo.message != null && alertInfo.message.value != null) {					
			                       label.text = alertInfo.message.value;
							}else { 
			                	label.text = string.Empty;
							}
			                mAlertMessageLabel = label;
			           	} else if(label.gameObject.CompareTag(AlertDialogTag.LABEL_MESSAGE_INPUT)){
							if(alertInfo.message != null && alertInfo.message.value != null) {					
			                       label.text = alertInfo.message.value;
							}else { 
			                	label.text = string.Empty;
							}
			                mAlertMessageInputLabel = label;
						}else if(label.gameObject.CompareTag(AlertDialogTag.TITLE)) {
			            	if(alertInfo.message != null && alertInfo.message.title != null){
			                     	label.text = alertInfo.message.title;
							}else {
			                     	label.text = string.Empty;	
							}
						} else if (label.CompareTag(AlertDialogTag.GAME_MODE_TEXT)) {
							label.text = string.Empty;
							mGameModeLabel = label;
						}	                
					}
				}
				
				UIInput[] inputs = alertDialog.GetComponentsInChildren<UIInput>(true);
				foreach (UIInput input in inputs)
				{
					if(input.gameObject.CompareTag(AlertDialogTag.INPUT_TEXT)) {
						mUIInput = input;
					}
				}
				// Only one type branch runs. Game-mode types enable the badge and set its text and
				// icon, while the input types show the input field and swap which message label is
				// visible.
				if(alertInfo.type != null) {
					if(alertInfo.type.Equals(AlertMessageType.GAMEMODE_FANTASY)) {
						if(mGameMode != null) {
							mGameMode.gameObject.SetActive(true);						
						}
						if(mGameModeLabel != null) {
							mGameModeLabel.text = "FANTASY";
						}
						if(mGameModeSprite != null) {
							mGameModeSprite.spriteName = "FantasyModeIcon_sprite";
						}
					} else if(alertInfo.type.Equals(AlertMessageType.GAMEMODE_REAL)) {
						if(mGameMode != null) {
							mGameMode.gameObject.SetActive(true);						
						}
						if(mGameModeLabel != null) {
							mGameModeLabel.text = "BETTING";
						}
						if(mGameModeSprite != null) {
							mGameModeSprite.spriteName = "BettingModeIcon_sprite";
						}
					} else if(alertInfo.type.Equals(AlertMessageType.GAMEMODE_SOCIAL)) {
						if(mGameMode != null) {
							mGameMode.gameObject.SetActive(true);						
						}
						if(mGameModeLabel != null) {
							mGameModeLabel.text = "SOCIAL";
						}
						if(mGameModeSprite != null) {
							mGameModeSprite.spriteName = "SocialModeIcon_sprite";
						}
					} else if(alertInfo.type.Equals(AlertMessageType.PASSWORD)) {
						if(mSpriteLineInput != null) {
							mSpriteLineInput.gameObject.SetActive(true);
							if(mUIInput != null) {
								mUIInput.inputType = UIInput.InputType.Password;
								mUIInput.keyboardType = UIInput.KeyboardType.Default;
							}
						}
						
						if(mAlertMessageLabel != null) {
							mAlertMessageLabel.gameObject.SetActive(false);
						}
						
						if(mAlertMessageInputLabel != null) {
							mAlertMessageInputLabel.gameObject.SetActive(true);
						}
					} else if(alertInfo.type.Equals(AlertMessageType.INPUT)) {
						if(mSpriteLineInput != null) {
							mSpriteLineInput.gameObject.SetActive(true);
							if(mUIInput != null) {
								mUIInput.inputType = UIInput.InputType.Standard;
								mUIInput.keyboardType = UIInput.KeyboardType.Default;
							}
						}
						
						if(mAlertMessageLabel != null) {
							mAlertMessageLabel.gameObject.SetActive(false);
						}
						
						if(mAlertMessageInputLabel != null) {
							mAlertMessageInputLabel.gameObject.SetActive(true);
						}						
					} else if(alertInfo.type.Equals(AlertMessageType.EMAIL)) {
						if(mSpriteLineInput != null) {
							mSpriteLineInput.gameObject.SetActive(true);
							if(mUIInput != null) {
								mUIInput.inputType = UIInput.InputType.Standard;
								mUIInput.keyboardType = UIInput.KeyboardType.EmailAddress;
								mUIInput.validation = UIInput.Validation.None;
								mUIInput.hideInput = false;
							}
						}
						
						if(mAlertMessageLabel != null) {
							mAlertMessageLabel.gameObject.SetActive(false);
						}
						
						if(mAlertMessageInputLabel != null) {
							mAlertMessageInputLabel.gameObject.SetActive(true);
						}						
					}
				}
				
				
				
				// A toast hides all buttons and both key lines, leaving only the message.
				if(alertInfo.type != null && alertInfo.type.Equals(AlertMessageType.TOAST)) {
					if(mOKBtn_Type1 != null) {
						mOKBtn_Type1.gameObject.SetActive(false);	
					}
					if(mOKBtn_Type2 != null) {
						mOKBtn_Type2.gameObject.SetActive(false);	
					}
					if(mCancelBtn_Type2 != null) {
						mCancelBtn_Type2.gameObject.SetActive(false);	
					}
					if(mSpriteLine != null) {
						mSpriteLine.gameObject.SetActive(false);
					}
					if(mSpriteLineOk != null) {
						mSpriteLineOk.gameObject.SetActive(false);
					}
				}else if(alertInfo.message != null && alertInfo.message.actions != null && alertInfo.message.actions.Count > 0) {
			        // With exactly one action the single OK button gets its label (default "OK");
			        // the two-button set and mSpriteLineOk are hidden.
			        if(alertInfo.message.actions.Count == 1) {
			        	     AlertDialogAction[] actionList = alertInfo.message.actions.ToArray();
			             AlertDialogAction action = actionList[0];
			             if(action.button != null) {
			               mOKBtn_Type1.gameObject.GetComponent<UILabel>().text = action.button;
			             }else {
			               mOKBtn_Type1.gameObject.GetComponent<UILabel>().text = "OK";
			             }
			             mOKBtn_Type2.gameObject.SetActive(false);	
			             mCancelBtn_Type2.gameObject.SetActive(false);	
			             mSpriteLineOk.gameObject.SetActive(false);
			
			       } else {
			             // With two or more actions only the first two are used: the first labels
			             // the OK button and the second the Cancel button. For example, actions
			             // "Retry" and a null button give "Retry" and "Cancel".
			             AlertDialogAction[] array = alertInfo.message.actions.ToArray();
			             AlertDialogAction action = array[0];
			             if(action.button != null) {
			               mOKBtn_Type2.gameObject.GetComponent<UILabel>().text = action.button;
			             }else {
			               mOKBtn_Type2.gameObject.GetComponent<UILabel>().text = "OK";
			             }
						// Any validation mode other than KP_Validation_NONE starts the OK button
						// disabled.
						if(alertInfo.validate != JalvabexUtils.Validation.KP_Validation_NONE) {
							mOKBtn_Type2.isEnabled = false;
						}
			             action = array[1];
			             if(action.button != null) {
			               mCancelBtn_Type2.gameObject.GetComponent<UILabel>().text = action.button;
			             }else {
			               mCancelBtn_Type2.gameObject.GetComponent<UILabel>().text = "Cancel";
			             }
			             // In the two-button layout the single OK button and mSpriteLine are
			             // hidden.
			             mOKBtn_Type1.gameObject.SetActive(false);	
			             mSpriteLine.gameObject.SetActive(false);
			   }       
				}else {
			        // With no actions, and not a toast, the dialog falls back to one OK button.
			        mOKBtn_Type1.gameObject.GetComponent<UILabel>().text = "OK";
			        mOKBtn_Type2.gameObject.SetActive(false);	
			        mCancelBtn_Type2.gameObject.SetActive(false);	
			        mSpriteLineOk.gameObject.SetActive(false); 
				}			
				
				// Scene-specific layer assignment for the named lobby scene; other scenes keep the
				// prefab's layer.
				if(Application.loadedLevelName.Equals("Jalvabex_Multi_Product_Lobby")) {
					alertDialog.layer = 10;	
				}
				// This id is what callers store in instanceId and later pass to Remove or
				// GetAlertInfo.
				return alertDialog.GetInstanceID();
			}
			return -1;
		}
		
		/// <summary>
		/// Shows a toast with the given message.
		/// </summary>
		/// <param name='alertMessage'>
		/// Alert message.
		/// </param>
		/// <param name='td'>
		/// Toast duration.
		/// </param>
		public static void ShowToast(string alertMessage, ToastDuration td) {
			// The enum value is cast straight to the timer field; no actions are set, and Show's
			// toast branch hides the buttons anyway.
			AlertDialogInfo alertInfo = new AlertDialogInfo();
			alertInfo.message = new AlertMessage();
			alertInfo.message.value = alertMessage;
			alertInfo.type = AlertMessageType.TOAST;
			alertInfo.timer = (int)td;
			Instance.Create(alertInfo);
		}
		
		/// <summary>
		/// Shows the game started popup.
		/// </summary>
		/// <param name='td'>
		/// Td.
		/// </param>
		public static void ShowGameStarted(ToastDuration td) {
			// Creates a separate prefab directly, bypassing Create and the queue, so this pop-up
			// has no tracked id and is not cleared by Remove; it is cleared only by RemoveAll or
			// OnDestroy if that prefab carries the AlertDialog tag.
			GameObject _alert = GameObject.Find("UI Root");
			GameObject alertDialog = Resources.Load("AlertDialog_GameStarted", typeof(GameObject)) as GameObject;
			if(_alert != null && alertDialog != null) {
				alertDialog = NGUITools.AddChild(_alert, alertDialog);
				alertDialog.transform.localScale = new Vector3(1f,1f,1f);
				AlertDialogEventListener listener = alertDialog.GetComponent<AlertDialogEventListener>();
				if(listener != null) {			
					AlertDialogInfo alertInfo = new AlertDialogInfo();
					alertInfo.message = new AlertMessage();
					alertInfo.type = AlertMessageType.TOAST;
					alertInfo.timer = (int)td;
					listener.alertDialogInfo = alertInfo;
				}
			}
		}
		
		/// <summary>
		/// Gets a simple alert dialog with an OK button.
		/// </summary>
		/// <returns>
		/// The alert dialog.
		/// </returns>
		/// <param name='alertMessage'>
		/// Alert message.
		/// </param>
		
		public static AlertDialogInfo GetSimpleAlertDialog(string alertMessage) {
			// Type stays null, so Show takes the one-action path and shows a single OK button.
			AlertDialogInfo alertInfo = new AlertDialogInfo();
			alertInfo.message = new AlertMessage();
			alertInfo.message.value = alertMessage;
			alertInfo.message.actions = new List<AlertDialogAction>();
			AlertDialogAction action = new AlertDialogAction();
         	action.button = AlertButton.OK;
         	action.command = string.Empty;
			alertInfo.message.actions.Add(action);
			return alertInfo;
		}	
		
		/// <summary>
		/// Gets the alert with actions.
		/// </summary>
		/// <returns>
		/// The alert with actions.
		/// </returns>
		/// <param name='alertMessage'>
		/// Alert message.
		/// </param>
		/// <param name='actionsList'>
		/// Actions list.
		/// </param>
		/// <param name='alertResponseCB'>
		/// Alert response callback.
		/// </param>
		public static AlertDialogInfo GetSimpleAlertWithActions(string alertMessage, List<AlertDialogAction> actionsList, AlertResponseDelegate alertResponseCB) {
			// Returns null for a null or empty action list.
			if(actionsList == null || actionsList.Count <= 0) { return null; }
			AlertDialogInfo alertInfo = new AlertDialogInfo();
			alertInfo.message = new AlertMessage();
			alertInfo.message.value = alertMessage;
			alertInfo.actionCB = alertResponseCB;		
			alertInfo.message.actions = new List<AlertDialogAction>();
			AlertDialogAction[] actions = actionsList.ToArray();
			// Only the first two actions are copied. If either of them has a null or empty button
			// label the whole result becomes null; a third action is never checked, so an empty
			// label there still yields a result.
			for(int i = 0;i < actions.Length; i++) {
				if(actions[i].button == null || actions[i].button.Length <= 0) {
					alertInfo = null;
					break;
				}
				alertInfo.message.actions.Add(actions[i]);
				//restricting to only 2(OK,Cancel)Buttons
				if(i == 1)break;
			}
			// The callback is already attached to the returned description.
			return alertInfo;
		}

		/// <summary>
		/// Parses a full alert payload with its fields nested under "message". A payload with an
		/// empty "type" gives null, which GetAlertDialogInfo passes on for a 200 response.
		/// </summary>
		private static AlertDialogInfo ParseFromJSONData(string jsonData) {
			AlertDialogInfo alertInfo = null;
			JSONNode node = JSONNode.Parse(jsonData);
			if(node == null) {
				return null;
			}
			string message_type = node["type"].Value;
			if(message_type != null && message_type.Length > 0) {
				alertInfo = new AlertDialogInfo();
				AlertMessage alertMessage = new AlertMessage();
				
				alertInfo.type = node["type"].Value;
				alertMessage.title = node["message"]["title"].Value;	
				alertMessage.code = node["message"]["code"].Value;
				alertMessage.value = node["message"]["value"].Value;
				alertMessage.ref_id = node["message"]["ref_id"].Value;
				alertMessage.actions = new List<AlertDialogAction>();
				
				// Each action's "value" array, when present and non-empty, is copied as strings
				// into Values; otherwise Values stays null.
				JSONArray actionArr = node["message"]["actions"].AsArray;				
				if(actionArr.Count > 0) {
					for(int i=0;i<actionArr.Count;i++) {
						AlertDialogAction action = new AlertDialogAction();
						action.button = actionArr[i]["button"].Value;
						action.command = actionArr[i]["command"].Value;	
						JSONArray jsonValueArray = actionArr[i]["value"].AsArray;
						if(jsonValueArray != null && jsonValueArray.Count > 0) {
							action.Values = new List<string>();
							for(int j=0;j<jsonValueArray.Count;j++) {
								action.Values.Add(jsonValueArray[j].Value);
							}	
						}
						alertMessage.actions.Add(action);
					}
				}else {
					//Always a OK button on server/string error
					AlertDialogAction action = new AlertDialogAction();
					// An empty action list is replaced by one OK action with an empty command, so
					// the dialog always has a button.
					action.button = AlertButton.OK;
					action.command = string.Empty;
					alertMessage.actions.Add(action);
				}
				alertInfo.message = alertMessage;
				// The "aid" field is read at the top level, beside "type" rather than inside
				// "message".
				alertInfo.aId = node["aid"].Value;
			}
			return alertInfo;		
		}
		
		/// <summary>
		/// Reads the message fields from the top level of the JSON instead of under "message", with
		/// no type, title or aid. Unlike ParseFromJSONData, any parsed node yields a description.
		/// </summary>
		public static AlertDialogInfo ParseFromJSONMessage(string jsonData) {
			AlertDialogInfo alertInfo = null;
			JSONNode node = JSONNode.Parse(jsonData);
			if(node == null) {
				return null;
			}
				alertInfo = new AlertDialogInfo();
				AlertMessage alertMessage = new AlertMessage();
				
				alertMessage.code = node["code"].Value;
				alertMessage.value = node["value"].Value;
				alertMessage.ref_id = node["ref_id"].Value;
				alertMessage.actions = new List<AlertDialogAction>();
				
				// Same action and value copying as ParseFromJSONData, including the single OK
				// fallback.
				JSONArray actionArr = node["actions"].AsArray;				
				if(actionArr.Count > 0) {
					for(int i=0;i<actionArr.Count;i++) {
						AlertDialogAction action = new AlertDialogAction();
						action.button = actionArr[i]["button"].Value;
						action.command = actionArr[i]["command"].Value;	
						JSONArray jsonValueArray = actionArr[i]["value"].AsArray;
						if(jsonValueArray != null && jsonValueArray.Count > 0) {
							action.Values = new List<string>();
							for(int j=0;j<jsonValueArray.Count;j++) {
								action.Values.Add(jsonValueArray[j].Value);
							}	
						}
						alertMessage.actions.Add(action);
					}
				}else {
					//Always a OK button on server/string error
					AlertDialogAction action = new AlertDialogAction();
					action.button = AlertButton.OK;
					action.command = string.Empty;
					alertMessage.actions.Add(action);
				}
				alertInfo.message = alertMessage;
			return alertInfo;	
		}	
		
		public static AlertDialogInfo GetAlertDialogInfoFromJson(string jsonData) {
			AlertDialogInfo alertInfo = null;
			// Null or empty input returns null without calling the parser.
			if(jsonData != null && jsonData.Length > 0) {
				alertInfo = ParseFromJSONData(jsonData);
			}
			
			return alertInfo;
		}

		public static AlertDialogInfo GetAlertDialogInfo(HTTPResponse response, AlertResponseDelegate alertResponseCB) {
			AlertDialogInfo alertInfo = null;
			if(response == null) { return null; }
			// A null response gives null. The listed error codes give a fixed localized error with
			// one OK button; status 200 parses the body; any other code uses the response's own
			// error text.
			switch(response.httpStatusCode) {
				//System or server errors
				case 500:
				// Status 500 gets the internal-server-error text key; 503, 400, 404 and 408 share
				// the unable-to-reach key, and all of them carry code UNABLE_TO_REACH_SERVER.
				case 503:
				case 400:
				case 404:
				case 408: {
					alertInfo = new AlertDialogInfo();
					AlertMessage alertMessage = new AlertMessage();
					AlertDialogAction action = new AlertDialogAction();
					alertMessage.actions = new List<AlertDialogAction>();
					alertInfo.type = AlertMessageType.ERROR;
					alertMessage.code = AlertMessageCode.UNABLE_TO_REACH_SERVER;
					if(response.httpStatusCode == 500) {
						alertMessage.value = Localization.Get("ERR_HTTP_SERVER_INTERNAL");
					}else{
						alertMessage.value = Localization.Get("ERR_HTTP_SERVER_UNABLE_TO_REACH");
					}
					action.button = AlertButton.OK;
					action.command = string.Empty;
					alertMessage.actions.Add(action);
					alertInfo.message = alertMessage;
					alertInfo.actionCB = alertResponseCB;
				}
				break;
				
				case 200: {
					// The callback is attached only when parsing produced a description; otherwise
					// the method returns null.
					alertInfo = ParseFromJSONData(response.responseData);
					if(alertInfo != null)
						alertInfo.actionCB = alertResponseCB;
				}
				break;
				
				default: {
					// Unlisted codes get code SYSTEM_FAIL and show httpErrorText as the message.
					alertInfo = new AlertDialogInfo();
					AlertMessage alertMessage = new AlertMessage();
					AlertDialogAction action = new AlertDialogAction();
					alertInfo.type = AlertMessageType.ERROR;
					alertMessage.code = AlertMessageCode.SYSTEM_FAIL;
					alertMessage.value = response.httpErrorText;
					action.button = AlertButton.OK;
					action.command = string.Empty;
					alertMessage.actions = new List<AlertDialogAction>();
					alertMessage.actions.Add(action);
					alertInfo.message = alertMessage;
					alertInfo.actionCB = alertResponseCB;										
				}
				break;
			}
			return alertInfo;
		}

        /// <summary>
        /// Loads the region-change prefab on first access; when the load fails it logs and returns
        /// null, and because the cache stays null the next access tries again.
        /// </summary>
        private static GameObject pRegionPrefab
        {
	        get
	        {
		        if(mRegionPrefab == null){
					mRegionPrefab = Resources.Load("RegionChange_PopUp") as GameObject;
			        if(mRegionPrefab == null){
				        JalvabexUtils.Log("Error:RegionChange_PopUpNot found in Resources Folder",JalvabexUtils.LOG_LEVEL.LEVEL_1);
				        return null;
					}
		        }
		        return mRegionPrefab;
	        }
        }
			
		public void RegionChangePopUp(AlertDialogInfo alertInfo)
		{
			// The parent is looked up by the tag "UIRoot" first and by the name "UI Root" second.
			GameObject go = GameObject.FindGameObjectWithTag("UIRoot");
			if (go == null) { go = GameObject.Find("UI Root"); }
			if(go != null && pRegionPrefab != null)
			{
				// An existing pop-up is destroyed before a new one is added, so repeated calls do
				// not stack pop-ups.
				_Regionalert = GameObject.Find("RegionChange_PopUp");
				if(_Regionalert!=null)
				{
					GameObject.Destroy(_Regionalert);
				}
		
				_Regionalert =  NGUITools.AddChild(go, pRegionPrefab);
				
				// The clone is renamed so the lookup by name on the next call finds it.
				_Regionalert.name = "RegionChange_PopUp";
		        if("Jalvabex_Multi_Product_Lobby".Equals(Application.loadedLevelName))
		        {
					_Regionalert.layer = 10;
		        }
				
				// The pop-up receives this host and the description; the last two arguments are
				// always null here.
				RegionChange_Popup _regionListener = _Regionalert.GetComponent<RegionChange_Popup>();
				if(_regionListener != null) {
					_regionListener.SetData(this,alertInfo,null, null);
				}
			}
		}
	}
	
	/// <summary>
	/// Mutable description of one alert, shared between the queue, the dialog's listener and the
	/// code that built it.
	/// </summary>
	public class AlertDialogInfo {
		/// <summary>
		/// Instance id of the dialog shown for this alert: 0 until shown, set by Create or Refresh
		/// from Show's result, and -1 when Show failed.
		/// </summary>
		public int instanceId;
		public string type;
		public AlertMessage message;
		public string command;
		public string inputText;
		public string emailInputText;
		public AlertResponseDelegate actionCB;
		public DeInitResponseDelegate deInitCB;
		public object data;
		/// <summary>
		/// Defaults to 1; ShowToast and ShowGameStarted overwrite it with a cast ToastDuration
		/// value.
		/// </summary>
		public int timer = 1;
		/// <summary>
		/// Any value other than KP_Validation_NONE makes Show start the OK button disabled in the
		/// two-button layout.
		/// </summary>
		public JalvabexUtils.Validation validate;

		public string aId;
		public List<string> Values;
		
	}
	
	/// <summary>
	/// Text and actions of an alert; Show reads value, title and actions, while code and ref_id are
	/// only filled by the parsers and error builders.
	/// </summary>
	public class AlertMessage {
		public string code;
		public string value;
		public string title;
		public string ref_id;
		public List<AlertDialogAction> actions;
	}

	/// <summary>
	/// One button: its label text and the command string that goes with it.
	/// </summary>
	public class AlertDialogAction {
        public string button;
        public string command;
		public List<string> Values;
		public object actionContent;
		/// <summary>
		/// Values defaults to null, the same as the parsers leave it when the JSON has no value
		/// list.
		/// </summary>
		public AlertDialogAction(string Button, string Command, List<string> values = null) {
			button = Button;
			command = Command;
			Values = values;
		}
		public AlertDialogAction() {
			
		}
	}
	
	/// <summary>
	/// Button labels; Show writes these strings straight into the button labels.
	/// </summary>
	public class AlertButton {
		public const string OK = "OK";
	    public const string CANCEL = "Cancel";
		public const string CONTINUE = "Continue";
		public const string RETRY = "Retry";
		public const string DONE = "Done";
		public const string BACKGROUND = "Background";
		public const string BACK = "Back";
		public const string EXIT = "Exit";
	}
	
	/// <summary>
	/// Command strings compared with action commands; NONE is the empty string that the builders in
	/// this file assign.
	/// </summary>
	public class AlertButtonCommand {
		public const string NONE = "";
		public const string BACK = "BACK";
		public const string CLOSE = "CLOSE";
		public const string ACK = "ACK";
		public const string AUTO_LOGIN = "AUTOLOGIN";
		public const string LOGIN = "LOGIN";
		public const string CLEAR_USER_CACHE = "CLEARUSERCACHE";
		public const string ADDCHIPS = "ADDCHIPS";
		public const string LOBBY = "LOBBY";
		public const string RETRY = "RETRY";
		public const string CONTINUE = "CONTINUE";
		public const string CLEAR = "CLEAR";
		public const string ALLOWGPS = "ALLOWGPS";
		public const string DENYGPS = "DENYGPS";
		public const string GAMESCREEN = "GAMESCREEN";
		public const string CONNECTSFS = "CONNECTSFS";
		public const string LOGINSFS = "LOGINSFS";
		public const string LISTGAMES = "LISTGAMES";
		public const string REFUND = "REFUND";
		public const string CANCELGAME = "CANCEL";
		/// <summary>
		/// CANCELGAME and CANCEL hold the same string, so a comparison against one also matches the
		/// other.
		/// </summary>
		public const string CANCEL = "CANCEL";
		public const string MARKETING = "MAR";
		public const string FREEZE = "FRZ";
		public const string CREATEGAMES = "CREATEGAMES";
		public const string SEARCHFILTER = "SEARCHFILTER";
		public const string ADDFUNDS = "ADDFUNDS";
		public const string BUYCHIPS = "BUYCHIPS";
		public const string BACKGROUND = "BACKGROUND";
		public const string DENYBET = "DENYBET";
		public const string DENYBET_REGULAR = "DENYBET_REGULAR";
		public const string DENYBET_KICK_OR_PUNT = "DENYBET_KICK_OR_PUNT";
		public const string DENYBET_PAT = "DENYBET_PAT";
		public const string DENYBET_POPUP_PICKS = "DENYBET_POPUP_PICKS";
		public const string EXIT = "EXIT";
		public const string URL = "URL";
		public const string COMPLETE = "COMPLETE";
		public const string OKAY = "OKAY";
		public const string IN_APP_BROWSER_FULLSCREEN = "LOAD_IAB_FULL";
		public const string SWITCH_MODE_SOC = "SWITCH_MODE_SOC";
	}
	
	/// <summary>
	/// Values for AlertDialogInfo.type; Show compares against these with case-sensitive Equals.
	/// </summary>
	public class AlertMessageType {
		public const string ERROR = "error";
		public const string MESSAGE = "message";
		public const string NOTIFICATION = "notification";
		public const string TOAST = "toast";
		public const string PASSWORD = "password";
		public const string INPUT = "input";
		public const string EMAIL = "email";
		public const string GAMEMODE_FANTASY = "gm_fantasy";
		public const string GAMEMODE_SOCIAL = "gm_social";
		public const string GAMEMODE_REAL = "gm_real";
		public const string CHIP_PURCHASE_THANKS = "chipPurchaseThanks";
	}
	
	/// <summary>
	/// Codes are kept as strings, so a leading zero is part of the value and is compared exactly.
	/// </summary>
	public class AlertMessageCode {
		public const string SYSTEM_FAIL = "1001";
		public const string AUTH_FAIL = "1002";
		public const string PURCHASE_FAIL = "1003";
		public const string APP_SYSTEM_FAIL = "1004";
		public const string APP_AUTH_FAIL = "1005";
		public const string LOCATION_AUTH_FAIL = "1020";
		public const string UNABLE_TO_REACH_SERVER = "1100";
		public const string GAME_JOIN = "1006";
		public const string FORGOT_PASSWORD = "1007";
		public const string APP_INSTALL = "1009";
		public const string SIDE_BET_ACCEPT = "1010";
		public const string ADD_CHIPS_SUCCESS = "1021";
		public const string THANKS_EMAIL = "1026";
		public const string REDIRECTION = "1030";
		public const string AGE_VERIFICATION = "1031";
		public const string SERVER_MAINTENANCE = "0503";
	}
	
	/// <summary>
	/// Unity tags used by CompareTag and FindGameObjectsWithTag, plus a few object and resource
	/// names.
	/// </summary>
	public class AlertDialogTag {
		public const string TAG = "AlertDialog";
		public const string BUTTON_TYPE1_OK = "AlertDialogBtnType1Ok";
		public const string BUTTON_TYPE2_OK = "AlertDialogBtnType2Ok";
		public const string BUTTON_TYPE2_CANCEL = "AlertDialogBtnType2Cancel";
		public const string BUTTON_TYPE3_OK = "AlertDialogBtnType3Ok";
		public const string BUTTON_TYPE3_CANCEL = "AlertDialogBtnType3Cancel";
		public const string BUTTON_TYPE3_OTHER = "AlertDialogBtnType3Other";
		public const string LABEL_MESSAGE = "AlertDialogMessage";
		public const string LABEL_MESSAGE_INPUT = "AlertDialogMessageInputTxt";
		public const string PREFAB_NAME = "AlertDialog";		
		public const string CHIP_PURCHASE_PREFAB_NAME = "BuyChipsConfimation_PopUp";		
		public const string INSTANCE_GAMEOBJECT_NAME = "AlertDialogGO";
		public const string TITLE = "AlertDialogTitle";	
		public const string GAME_MODE = "AlertDialogGM";										
		public const string GAME_MODE_TEXT = "AlertDialogGMTxt";										
		public const string GAME_MODE_SPRITE = "AlertDialogGMSprt";										
		public const string INPUT_TEXT = "AlertDialogInput";										
		public const string INPUT_SPRITE = "AlertDialogInputSprt";										
		/// <summary>
		/// The two key-line entries are object names matched through gameObject.name, not tags.
		/// </summary>
		public const string SPRITE_LINE_OK = "Keyline_sprite1";
		public const string SPRITE_LINE_OKCANCEL = "Keyline_sprite2";
	}
}
