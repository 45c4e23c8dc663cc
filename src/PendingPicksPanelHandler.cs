/*
 * Shows a panel of one user game's pending picks, fetched from the server and laid out as an NGUI
 * table of event headers, each followed by its pick rows. SetData clears the table, records the
 * caller and two callback method names, writes the header count and starts the request. The
 * response listener builds the rows and refreshes the count, or reports an empty list. On failure
 * it raises an alert and plays the exit tween. The caller, the method names and the row background
 * flag are static, so every instance of the panel shares them.
 */
using System.Collections.Generic;
using UnityEngine;
using GarsaVik.GamePlay;
using GarsaVik.HTTPService;
using GarsaVik.Asset;
using GarsaVik.Notifications;

public class PendingPicksPanelHandler : GarsaVik.Asset.AssetParser
{
	[SerializeField]
	public PendingPickPanel components;
	[SerializeField]
	private static bool itemBackground = false;
	
	private static MonoBehaviour targetInstance = null;
	private static string OnClickCloseMethod=null;
	private static string ClearPendingPicksMethod=null;
	
	public override void SetData(MonoBehaviour target, object obj1=null, object obj2=null, object obj3=null)
    {
		List<object> details = obj1 as List<object>;
		
		// The list must hold, in order, the user game id, a header count string, the close method
		// name and the clear method name.
		if (components!=null && details !=null && details.Count>3) {
			
			// Clearing first drops rows and callback state left by any earlier call, since that
			// state is static.
			clearAll();
			
			targetInstance = target;
			
			string ugID = details[0]==null?null:details[0].ToString();
			// A count that is not a string falls back to "0", so the header reads "(0)" until the
			// response arrives.
			string headerCount = (details[1]!=null && typeof(string).Equals(details[1].GetType()))?details[1].ToString():"0";
			// A method name that is not a string becomes an empty string rather than null.
			OnClickCloseMethod = (details[2]==null || !typeof(string).Equals(details[2].GetType()))?string.Empty:details[2].ToString();
			ClearPendingPicksMethod = (details[3]==null || !typeof(string).Equals(details[3].GetType()))?string.Empty:details[3].ToString();
			
			fillHeader(headerCount);
			
			if(ugID!=null)
			{
				getPendingPicksList(ugID);	
			}
		}
	}
	
	public override void DeInit(){
	}
	
	public override void Reset(){
	}
	
	private void fillHeader(string value){
		
		string header = Localization.Get("GAMEPLAY_LABEL_PENDINGPICKS");
		
		if(components!=null && components.HeaderLabel!=null && value!=null){
			// Example: value "4" gives "(4)" followed directly by the localized heading, with no
			// space between them.
			components.HeaderLabel.text = "("+value+")"+ header;	
		}
	}
	
	private void fillPendingEvents(PendingPicksResponse ppres)
	{
		// The table and both prefabs must all be assigned; otherwise no rows are added and the
		// table is not repositioned.
		if(components!=null && ppres!=null && components.pendingPickHeaderPrefab!=null 
				&& components.pendingPickItemPrefab!=null && components.Table !=null){
			
			if(ppres.Events!=null)
			{
				foreach(PendingEvent pg in ppres.Events)
				{
					if(pg!=null && pg.PendingPicks!=null)
					{
						
						// Each event that has a picks list gets a header row, added before its
						// pick rows so that they follow it in the table.
						GameObject eventItem = NGUITools.AddChild(components.Table.gameObject, components.pendingPickHeaderPrefab);
						
						if(eventItem!=null)
						{
							eventItem.GetComponent<AssetParser>().SetData(this,new List<object>(){pg});
						}
						
						foreach(Picks gpick in pg.PendingPicks)
						{
							if(gpick!=null)
							{
								// One row is created for each PickItem in every Picks group, and
								// all rows of a group share that group's Players.
								foreach(PickItem ppick in gpick.PickItems)
								{
									GameObject itemGo = NGUITools.AddChild(components.Table.gameObject, components.pendingPickItemPrefab);
									
									if(itemGo!=null)
									{
										// The flag flips before each row and is not reset between
										// events, so backgrounds alternate across the whole table.
										// After clearAll the first row gets true.
										itemBackground = !itemBackground;
										
										List<PlayersDet> playersDet = gpick.Players;
										
										// The Pc code decides the arguments: "P" always passes the
										// players, "T" never does, and "QP" or "SQP" pass them
										// only when present. The row shows the player layout only
										// when it receives a non-null list. A row with any other
										// code is created but not filled.
										if("P".Equals(gpick.Pc))
										{
											itemGo.GetComponent<AssetParser>().SetData(this,
											                                          new List<object>(){ppick,
												itemBackground, playersDet});	
										}
										else if("T".Equals(gpick.Pc))
										{
											itemGo.GetComponent<AssetParser>().SetData(this,
											                                          new List<object>(){ppick,
												itemBackground});	
										}
										else if("QP".Equals(gpick.Pc) || "SQP".Equals(gpick.Pc)){
											if(playersDet!=null){
												itemGo.GetComponent<AssetParser>().SetData(this,
												                                          new List<object>(){ppick,
													itemBackground, playersDet});
											}
											else{
												itemGo.GetComponent<AssetParser>().SetData(this,
												                                          new List<object>(){ppick,
													itemBackground});
											}
										}
									}
								}
							}
						}
					}
				}
			}
			// Lays out all the newly added children once, after every row exists.
			components.Table.Reposition();
		}
	}

	/// <summary>
	/// cp and ipp are written only when they are zero or more, so the default of -1 leaves the
	/// request's own values.
	/// </summary>
	private bool getPendingPicksList(string ugID, int cp = -1, int ipp = -1)
	{
		if(ugID!=null)
		{
			// The listener turns the progress indicator off again after it handles a response.
			setProgressStatus(true);
			
			PlayFieldRequest playFieldRequest = new PlayFieldRequest();
			playFieldRequest.garsaVikToken = PlayerPrefs.GetString("SESID");		
			playFieldRequest.userGameId = ugID;
			
			if(cp>=0){
				playFieldRequest.cp = cp;
			}
			if(ipp>=0){
				playFieldRequest.ipp = ipp;
			}
			
			playFieldRequest.IsData = "true";
			
			// When isTestLocal is set no request is sent, so the listener never runs and the
			// indicator stays on, but true is still returned.
			if(!Constants.isTestLocal){
			    SendPlayFieldRequest.GetPendingPicks(playFieldRequest,PendingPicksListener);
			}
			
			return true;
		}
		return false;
	}
	
	private void PendingPicksListener(HTTPResponse response)
    {
		switch(response.responseStatus)
        {
		case ResponseStatus.Success:
			PendingPicksResponse ppres = PendingPicksResponse.Parse(response.responseData);
			
			if(ppres!=null)
			{
				fillPendingEvents(ppres);
				
				// A count of zero or less is reported to the caller through the clear method
				// instead of updating the header.
				if(ppres.PendingCount>0){
					fillHeader(ppres.PendingCount.ToString());
				}
				else{
					ClearPendingPicks();
				}
			}
			
			break;
		case ResponseStatus.Fail:
		case ResponseStatus.ServerError:
			// The alert and the closing tween happen only when the response carries alert info;
			// any other failure just stops the progress indicator.
			if (response.alertinfo!=null){
				response.alertinfo.actionCB = NetworkConnectionManager.AlertDialogActionListener;
				AlertDialog.Instance.Create(response.alertinfo);
				OnClickClose();
			}
			break;
		}
		setProgressStatus(false);
	}
	
	/// <summary>
	/// A given status sets the label. With no status, the label is emptied only when deactivating,
	/// so activating keeps the current text.
	/// </summary>
	private void setProgressStatus(bool activate, string status=null){
		
		if(components!=null){
			if(components.progressAnimation!=null){
				components.progressAnimation.SetActive(activate);
			}
			if(components.progressStatusLabel!=null){
				
				if(status!=null){
					components.progressStatusLabel.text = status;	
				}
				else if (!activate){
					components.progressStatusLabel.text = string.Empty;	
				}				
			}
		}
	}
	
	private void clearAll()
	{
		itemBackground = false;
		
		targetInstance = null;
		OnClickCloseMethod=null;
		if(components!=null && components.Table!=null)
		{
			NGUITools.DestroyChildren(components.Table.transform);
		}
	}
	
	public void OnClickClose()
	{
		if(components!=null && components.ExitAnimation!=null)
		{
			components.ExitAnimation.PlayForward();
		}
	}
	
	
	public void OnFinishCloseAnimation()
	{
		// SendMessage is called with no argument, so the target needs a method of that name that
		// takes no parameters.
		if(targetInstance!=null && OnClickCloseMethod !=null){
			targetInstance.SendMessage(OnClickCloseMethod);
		}
	}
 	
	/// <summary>
	/// Tells the caller that the pending list is empty, using the method name given in SetData.
	/// </summary>
	private void ClearPendingPicks()
	{
		if(targetInstance!=null && ClearPendingPicksMethod !=null){
			targetInstance.SendMessage(ClearPendingPicksMethod);
		}
	}
	
	[System.Serializable]
	public class PendingPickPanel
	{
		public UILabel HeaderLabel;
		public UIButton CloseBtn;
		public UISprite BackGround;
		public UITable Table;
		public UIScrollView scrollView;
		
		public GameObject progressAnimation;
		public UILabel progressStatusLabel;
		
		public GameObject pendingPickHeaderPrefab;
		public GameObject pendingPickItemPrefab;
		
		public TweenPosition ExitAnimation;
	}
}
