/*
 * Shows a one-time onboarding popup for a game state and view id, and records what was seen in
 * PlayerPrefs under the key obd. The stored JSON nests obd, then the game state number, then the
 * view id mapped to true. ParseAndShowOnBoard writes that entry the first time and shows the
 * popup; once the entry reads true, later calls show nothing. DestroyOnBoardView asks each
 * OnBoardHandler under the UI Root object to remove its popup.
 */
using UnityEngine;

public class OnBoardViewController
{
	private const string ON_BOARD_DETAILS = "obd";
	public OnBoardViewController ()
	{

	}
	
	public static void ShowOnBoard(GameState gameStateId,int viewId)
	{
		ParseAndShowOnBoard(gameStateId,viewId);
	}
	
	private static void ParseAndShowOnBoard(GameState gameStateId,int viewId)
	{
		bool flag = false;
		int gsId = (int)gameStateId;
		
		// GetString returns an empty string when the key is absent, so a first run takes the else
		// branch, which builds the whole tree.
		string onBoardDeatils = PlayerPrefs.GetString(ON_BOARD_DETAILS);
		
		if(null != onBoardDeatils && onBoardDeatils.Length > 0)
		{
			SimpleJSON.JSONNode jsonNode = SimpleJSON.JSONNode.Parse(onBoardDeatils);
		
			// If the stored text has no obd node, nothing is written and the popup is shown.
			if(null != jsonNode && null != jsonNode[ON_BOARD_DETAILS])
			{
				SimpleJSON.JSONNode jNodeOB = jsonNode[ON_BOARD_DETAILS];
				if(null != jNodeOB[gsId.ToString()])
				{
					SimpleJSON.JSONNode jNodeGS = jNodeOB[gsId.ToString()];
					
					if(null !=jNodeGS[viewId.ToString()])
					{
						// An entry that is already present decides the outcome; only true
						// suppresses the popup.
						flag = jNodeGS[viewId.ToString()].AsBool;
					}
					else
					{
						// This is the first time for this view under a known state: it is
						// recorded, and flag stays false so the popup still shows once.
						jNodeGS.Add(viewId.ToString(),(SimpleJSON.JSONNode)"true");
						
						PlayerPrefs.SetString(ON_BOARD_DETAILS,jsonNode.ToString());
						PlayerPrefs.Save();					
					}
				}
				else { //Add a new node
					
					// This is the first view for this game state, so a new state node holding the
					// view is added.
					SimpleJSON.JSONNode newOBNode = SimpleJSON.JSONNode.Parse("{}");					
					newOBNode.Add(viewId.ToString(),(SimpleJSON.JSONNode)"true");
					
					jNodeOB.Add(gsId.ToString(),newOBNode);
					PlayerPrefs.SetString(ON_BOARD_DETAILS,jsonNode.ToString());
					PlayerPrefs.Save();					
				}
			}
		}
		else 
		{
			SimpleJSON.JSONNode jOBNode = SimpleJSON.JSONNode.Parse("{}");
			
			jOBNode.Add(viewId.ToString(),(SimpleJSON.JSONNode)"true");
			
			SimpleJSON.JSONNode jGSNode = SimpleJSON.JSONNode.Parse("{}");
			
			jGSNode.Add(gsId.ToString(),jOBNode);
			
			SimpleJSON.JSONNode parentNode = SimpleJSON.JSONNode.Parse("{}");
			
			parentNode.Add(ON_BOARD_DETAILS,jGSNode);
			
			PlayerPrefs.SetString(ON_BOARD_DETAILS,parentNode.ToString());
			PlayerPrefs.Save();
		}
		
		if(!flag)
		{
			Show(gameStateId,viewId);
		}
	}
	
	/// <summary>
	/// Maps the state and view id to a prefab name under Resources and adds the popup as a child of
	/// the object named UI Root. Only a loaded GameObject is instantiated, so an unmatched pair or
	/// a missing prefab shows nothing.
	/// </summary>
	private static void Show(GameState gameStateId,int viewId)
	{
		string resName = string.Empty;
		switch(gameStateId)
		{
			case GameState.NFLGamePlay:
			if(viewId == (int)NFLGPUIMessageButtons.On_BoardaingQucikPicksGoldRingPopUp)
			{
				resName = "OnBoarding_QuickPicks_GoldRing_PopUp";
			}
			else if(viewId == (int)NFLGPUIMessageButtons.On_BoardaingTeamPicksGoldRingPopUp)
			{
				resName = "OnBoarding_TeamPicks_GoldRing_PopUp";
			}
			else if(viewId == (int)NFLGPUIMessageButtons.On_BoardaingPlayerPickGoldRingPopUp)
			{
				resName = "OnBoarding_PlayerPicks_GoldRing_PopUp";
			}
			else if(viewId == (int)NFLGPUIMessageButtons.On_BoardaingPropPickGoldRingPopUp)
			{
				resName = "OnBoarding_PropPicks_GoldRing_PopUp";
			}
			else if(viewId == (int)NFLGPUIMessageButtons.On_BoardaingTeamPicksSubbetPopUp)
			{
				resName = "OnBoarding_TeamPicks_SubbetScreen_PopUp";
			}
			else if(viewId == (int)NFLGPUIMessageButtons.On_BoardaingPlayePicksGroupSubbetopUp)
			{
				resName = "OnBoarding_PlayePicksGroup_SubbetScreen_PopUp";
			}
			else if(viewId == (int)NFLGPUIMessageButtons.On_BoardaingTeamPicksSwipePopUp)
			{
				resName = "OnBoarding_TeamPicks_Swipe_PopUp";
			}
			else if(viewId == (int)NFLGPUIMessageButtons.On_BoardaingFantasyModeGoldRingPopUp)
			{
				resName = "OnBoarding_FantasyMode_GoldRing_PopUp";
			}
			
			break;
			case GameState.GameSelect:
			if(viewId == (int)GameSelectState.USERGAMESRESULTS)
			{
				resName = "OnBoarding_GameSelect_PopUp";
			}
			break;
			
			case GameState.FantasyGameSelect:
			if(viewId == (int)GameSelectState.USERGAMESRESULTS)
			{
				resName = "OnBoarding_GameSelect_PopUp";
			}
			break;
		}
		
		Object resource = Resources.Load(resName) as GameObject;
		
        if (resource !=null)
        {
			GameObject mDialog =  NGUITools.AddChild(GameObject.Find("UI Root"),resource as GameObject);
        }
	}
	
	public static void DestroyOnBoardView()
	{
		GameObject root = GameObject.Find("UI Root");
		// Does nothing when no UI Root object is found.
		if(null != root)
		{
			OnBoardHandler [] boardArray = root.GetComponentsInChildren<OnBoardHandler>();
			if(null != boardArray)
			{
				foreach(OnBoardHandler handler in boardArray)
				{
					handler.DestroyOnBoard ();
				}
			}
		}
	}
}
