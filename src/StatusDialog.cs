using UnityEngine;

/// <summary>
/// This is a Status dialogs that can be invoked from anywhre at anytime just 
/// using the APIS-Show, Hide, ShowGetPicks, HideGetPicks
/// </summary>
public class StatusDialog : MonoBehaviour {
	/// <summary>
	/// This is the instance of the status dialog that is currently displayed
	/// </summary>
	private static GameObject mActiveStatusDialouge=null;
	
	/// <summary>
	/// This is the primafab object that willl be used to instantiate the
	/// altstatus dialog
	/// </summary>
	private static GameObject mStatusDialougePrefab=null;
	
	/// <summary>
	/// This is the prefab game object to be used for the gam search popup.
	/// </summary>
	private static GameObject mGameSearchPopup = null;

	/// <summary>
	/// Show whether the status dialog is active in memory
	/// Set to false to remove any active status dialog
	/// </summary>
	public static bool pIsActive
	{
		set 
		{
			if(!value)
			{
				if(mActiveStatusDialouge!=null)
					Destroy(mActiveStatusDialouge);
				if(mActiveStatusDialouge!=null)
					mActiveStatusDialouge=null;
			}
		}
		get
		{
			if(mActiveStatusDialouge!=null)
				return true;
			else
				return false;
		}
	}
	
	/// <summary>
	/// This is the status dialog object that needs to be displayed
	/// </summary>
	static GameObject pStatusDialougePrefab
	{
		
		get
		{
			
			if(mStatusDialougePrefab==null)
			{
				
			 	mStatusDialougePrefab=Resources.Load("StatusDialog")as GameObject;
				
				if(mStatusDialougePrefab==null)
				{
					JalvabexUtils.Log("Error:StatusDialogNot found in Resources Folder",(int)JalvabexUtils.LogLevel.ERROR);
					return null;
            	}
			}
			
			return mStatusDialougePrefab;
			
		}
		
	}
	
	/// <summary>
	/// This is the game search popup object that needs to be displayed
	/// </summary>
	static GameObject pGameSearchPopup
	{
		
		get
		{
			
			if(mGameSearchPopup==null)
			{
				
			 	mGameSearchPopup=Resources.Load("GameSelect_SearchingPopup")as GameObject;
				
				if(mGameSearchPopup==null)
				{
					JalvabexUtils.Log("Error:StatusDialogNot found in Resources Folder",(int)JalvabexUtils.LogLevel.ERROR);
					return null;
            	}
			}
			
			return mGameSearchPopup;
			
		}
		
	}
	
	/// <summary>
	/// This function shows the status dialog
	/// </summary>
	public static void Show()
	{
		
		JalvabexUtils.Log("[StatusDialog] Show Called",(int)JalvabexUtils.LogLevel.ERROR);
		
		GameObject uiRoot=GameObject.Find("UI Root");
		
		if(pStatusDialougePrefab!=null)
		{
			if(mActiveStatusDialouge==null)
			{
				mActiveStatusDialouge=NGUITools.AddChild(uiRoot,pStatusDialougePrefab);
				if(Application.loadedLevelName.Equals("Jalvabex_Multi_Product_Lobby"))
					mActiveStatusDialouge.layer = 10;
			}

		}
	}
	
	
	/// <summary>
	/// This functon shows the status dialog
	/// </summary>
	public static void Show(string title,string body)
	{
		JalvabexUtils.Log("[StatusDialog] Show Called",(int)JalvabexUtils.LogLevel.ERROR);
		
		GameObject uiRoot=GameObject.Find("UI Root");
		
		if(pStatusDialougePrefab!=null)
		{

			if(mActiveStatusDialouge==null)
			{
				mActiveStatusDialouge=NGUITools.AddChild(uiRoot,pStatusDialougePrefab);
				if(Application.loadedLevelName.Equals("Jalvabex_Multi_Product_Lobby"))
					mActiveStatusDialouge.layer = 10;
			}
			mActiveStatusDialouge.GetComponent<GarsaVik.Asset.AssetParser>().SetData(null,title,body,null);
		}
	}
	
	/// <summary>
	/// This function shows the game search popup dialog
	/// </summary>
	public static void ShowGameSearch()
	{
		JalvabexUtils.Log("[StatusDialog] ShowGameSearch Called",(int)JalvabexUtils.LogLevel.ERROR);
				
		GameObject uiRoot=GameObject.Find("UI Root");
		
		if(pGameSearchPopup!=null)
		{
			if(mActiveStatusDialouge!=null)
			{
				//destroy the previous instance before showing new one
				//For eg, from non-game lobby screen user may have cpatured a original picks
				//the status dialog might already be present onscreen, so destroy that before showing this
				StatusDialog.Hide();
			}

			//show the new instance of the game search popup
			mActiveStatusDialouge=NGUITools.AddChild(uiRoot,pGameSearchPopup);
			mActiveStatusDialouge.GetComponent<GarsaVik.Asset.AssetParser>().SetData(null,Localization.Get("GAMESELECT_SEARCHING_POPUP_TITLE"),Localization.Get("GAMESELECT_SEARCHING_POPUP_LABEL_DESCRIPTION"),null);
			
		}
	}
	
	/// <summary>
	/// This function hides the currently displayed status dialog
	/// if none is displayed this will return w/o any action
	/// </summary>
	public static void Hide ()
	{
		JalvabexUtils.Log("[StatusDialog] Hide Called",(int)JalvabexUtils.LogLevel.ERROR);
		if(mActiveStatusDialouge==null)
			return;
	
#if !UNITY_3_5
		Object.DestroyImmediate(mActiveStatusDialouge);
#else
		Object.Destroy(mActiveStatusDialouge);
#endif

		if(mActiveStatusDialouge!=null)
			mActiveStatusDialouge=null;
	}
	
	
			
	/// <summary>
	/// This function shows the Status dialog that popupping up the message
	/// get picks  is in progress
	/// </summary>	
	public static void GetPicks()
	{
		GameObject status = JalvabexUtils.GoWithTag("GetPicksProgressStatus");
		
		if(status!=null)
		{
	#if !UNITY_3_5
			NGUITools.DestroyImmediate(status);	
	#else
			NGUITools.Destroy(status);
	#endif 
			HideGetPicks(); // remove the other tags as well.
			status = null;
		}
		
		if(status==null)
		{
			status=(GameObject)Resources.Load("UpdatingPlayField",typeof(GameObject));
						
			GameObject uiRoot=GameObject.Find("UI Root");
			if(uiRoot==null || status==null)
					return;
			
			status=NGUITools.AddChild(uiRoot,status);
			status.transform.localScale=new Vector3(1.0f,1.0f,1.0f);
			status.tag="GetPicksProgressStatus";
			if(Application.loadedLevelName.Equals("Jalvabex_Multi_Product_Lobby"))
				status.layer = 10;
		}
		
		if(status!=null)
		{
			Component[] children=status.GetComponentsInChildren<UILabel>(true);
			if(children!=null)
			{
				foreach (Component child in children) {
				
					UILabel label=child as UILabel;
					if(label.gameObject.CompareTag("StatusDialogBody"))
						label.text=Localization.Get("BETSCREEN_STATUS_UPDATING_PLAY_FIELD");
				}
			}
		}
	}
	
	/// <summary>
	/// This function shows the Status dialog that popupping up the message
	/// </summary>
	public static void GetPicks(string message)
	{
		GameObject status = JalvabexUtils.GoWithTag("GetPicksProgressStatus");
		if(status==null)
		{
			status=(GameObject)Resources.Load("UpdatingPlayField",typeof(GameObject));
						
			GameObject uiRoot=GameObject.Find("UI Root");
			if(uiRoot==null || status==null)
					return;
			
			status=NGUITools.AddChild(uiRoot,status);
			status.transform.localScale=new Vector3(1.0f,1.0f,1.0f);
			status.tag="GetPicksProgressStatus";
		}
		
		if(status!=null)
		{
			Component[] children=status.GetComponentsInChildren<UILabel>(true);
			if(children!=null)
			{
				foreach (Component child in children) {
				
					UILabel label=child as UILabel;
					if(label.gameObject.CompareTag("StatusDialogBody"))
						label.text=((message==null || message.Length<=0)?Localization.Get("BETSCREEN_STATUS_UPDATING_PLAY_FIELD"):message);
				}
			}
		}
	}
	
	/// <summary>
	/// This function hides the currently displayed GetPicks() dialog
	/// if none is displayed this will return w/o any action
	/// </summary>
	public static void HideGetPicks ()
	{
		GameObject [] status = GameObject.FindGameObjectsWithTag("GetPicksProgressStatus");
		foreach(GameObject g in status)
		{
#if !UNITY_3_5
			Object.DestroyImmediate(g);
#else
			Object.Destroy(g);
#endif
		}
	}

	public static void HideGameHeaderNotification()
	{
		GameObject notifyDlgOnHeader = GameObject.FindGameObjectWithTag("GameHeaderTooltip");
		if(notifyDlgOnHeader != null){
#if !UNITY_3_5
			NGUITools.DestroyImmediate(notifyDlgOnHeader);
#else
			NGUITools.Destroy(notifyDlgOnHeader);
#endif
		}
	}

	/// <summary>
	/// for BetScreen gameplay header notification
	/// </summary>
	public static void ShowGameHeaderNotification (string msg, string audioKey, int showDuration, bool isShowHint)
	{
#if !UNITY_3_5
		HideGameHeaderNotification();
#else
		HideGameHeaderNotification();
#endif

		GameObject notifyDlg = GameObject.FindGameObjectWithTag("GameHeaderTooltip");

			notifyDlg=(GameObject)Resources.Load("HeaderNotificationTooltip",typeof(GameObject));
			
			GameObject uiRoot=GameObject.Find("UI Root");
			
			if(uiRoot != null && notifyDlg != null){
				notifyDlg = NGUITools.AddChild(uiRoot,notifyDlg);
				notifyDlg.name = showDuration.ToString();

				Component[] hintChildren = notifyDlg.GetComponentsInChildren<UISprite>();
				if(!isShowHint && hintChildren != null && hintChildren.Length > 0)
				{
					foreach (Component child in hintChildren) 
					{
						UISprite sprt = child as UISprite;
						if((sprt != null) && child.CompareTag("HeaderPopupHintGo"))
						{
							child.gameObject.SetActive(false);
						}
					}
				}

				Component[] children=notifyDlg.GetComponentsInChildren<UILabel>();
				if(children!=null && children.Length > 0)
				{
					foreach (Component child in children) 
					{
						UILabel label = child as UILabel;
						if(child.CompareTag("PopupTitle"))
							label.text=msg;

						if(isShowHint && child.CompareTag("PopupHintTxt"))
							label.text=Localization.Get ("GAMEPLAY_HEADER_HINT_CANT_PICK");

					}
				}
				
				if(audioKey!=null && audioKey.Length > 0)
				{
					string audSfx = GarsaVikSounds.Get (audioKey);
					
					if(audSfx != null && audSfx.Length > 0)
					{
						UIPlaySound pSound = notifyDlg.AddComponent<UIPlaySound >();
						AudioClip clipAud = (AudioClip)Resources.Load(audSfx, typeof(AudioClip));
						if(pSound != null && clipAud != null)
						{
							pSound.audioClip = clipAud;
							pSound.Play ();
						}
					}
				}
			}
	}
	
	/// <summary>
	/// This function shows the Status dialog that popupping up the message
	/// to hint that its transitioning from Betscreen to PlayerProps screen
	/// </summary>
	public static void ShowTransitionDialouge()
	{
		if(mActiveStatusDialouge!=null)//Already some process Active flashing .. so we determine tht we dont need to show an extra status on updating playfield
			return ;
		
		JalvabexUtils.Log("[StatusDialog] ShowTransitionDialouge Called",(int)JalvabexUtils.LogLevel.ERROR);
		
		GameObject uiRoot=GameObject.Find("UI Root");
		if(pStatusDialougePrefab!=null)
		{
			mActiveStatusDialouge=NGUITools.AddChild(uiRoot,pStatusDialougePrefab);
			if(Application.loadedLevelName.Equals("Jalvabex_Multi_Product_Lobby"))
				mActiveStatusDialouge.layer = 10;
		}
		else return;
    }
	
		
	/// <summary>
	/// This function hides the currently displayed Transitions Dialouge
	/// if none is displayed this will return w/o any action
	/// </summary>
	public static void HideTransitionDialouge ()
	{		
		Hide();
	}	
}
