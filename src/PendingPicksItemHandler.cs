/*
 * Fills one pending-pick row from a list holding a pick, a background flag and an optional players
 * list, supplied by the panel that creates the row. Whether a players list is present decides the
 * layout. With a list, the player-pick group is shown and its sub-label lists each player. Without
 * one, the team-pick group shows the pick's Ptn and PtnExt. In both layouts the amount label is
 * set and one of two background sprites is shown.
 */
using System.Collections.Generic;
using UnityEngine;
using GarsaVik.GamePlay;
using GarsaVik;


public class PendingPicksItemHandler : GarsaVik.Asset.AssetParser
{
	[SerializeField]
	public PendingPickItem components;
	
	public override void SetData(MonoBehaviour target, object obj1=null, object obj2=null, object obj3=null)
    {
		List<object> pendItemDetails = obj1 as List<object>;
		
		// At least two entries are required; the players list in slot 2 is optional.
		if (components!=null && pendItemDetails !=null && pendItemDetails.Count>1) {
						
			// The type must match exactly, so a subclass of PickItem is treated as absent and
			// nothing is drawn.
			PickItem pickItem = (pendItemDetails[0]!=null && typeof(PickItem).Equals(pendItemDetails[0].GetType()))?(pendItemDetails[0] as PickItem):null;			
			// The cast unboxes directly, so slot 1 must hold a bool whenever it is not null.
			bool itemBackground = pendItemDetails[1]!=null?(bool)pendItemDetails[1]:false;
			List<PlayersDet> playersDet = (pendItemDetails.Count>2 && pendItemDetails[2] !=null
			                               && typeof(List<PlayersDet>).Equals(pendItemDetails[2].GetType()))?(pendItemDetails[2] as List<PlayersDet>):null;
			
			if(pickItem !=null)
			{
				// A missing players list, or one of a different runtime type, selects the team
				// layout.
				bool isPlayerPick = playersDet!=null?true:false;
				
				if(components.PlayerPickGo!=null)
				{
					components.PlayerPickGo.SetActive(isPlayerPick);
				}
				if(components.TeamPickGo!=null)
				{
					components.TeamPickGo.SetActive(!isPlayerPick);
				}
				
				if(isPlayerPick)
				{
					if(components.PlayerPickLabel!=null)
					{
						if(components.PlayerPickLabel.PickSubLabel!=null)
						{
							components.PlayerPickLabel.PickSubLabel.text = pickItem.Ptn;
							
							string pickCtn = string.Empty;
							
							if(playersDet!=null)
							{
								foreach(PlayersDet pdet in playersDet)
								{
									// Players with an empty Pd or Pn are skipped and add no
									// separator. For example, two valid players give two entries
									// joined by a comma and a space, each written as Pd in
									// parentheses followed by the upper-cased, wrapped Pn.
									if(pdet.Pd!=null && pdet.Pd.Length>0 && pdet.Pn!=null && pdet.Pn.Length>0)
									{
										if(pickCtn.Length>0)
										{
											pickCtn +=", ";
										}
										pickCtn+="("+pdet.Pd+") "+ JalvabexUtils.WrapText(pdet.Pn.ToUpper(),9);
									}
								}
							}
							
							// This replaces the Ptn written above, so the sub-label ends up
							// holding only the player list, or an empty string if no player
							// qualified.
							components.PlayerPickLabel.PickSubLabel.text = pickCtn;
						}
						if(components.PlayerPickLabel.PickLabel!=null)
						{
							components.PlayerPickLabel.PickLabel.text = pickItem.Ptn;
						}
					}
				}
				else
				{
					if(components.TeamPickLabel!=null)
					{
						if(components.TeamPickLabel.PickLabel!=null)
						{
							components.TeamPickLabel.PickLabel.text = pickItem.Ptn;
						}
						if(components.TeamPickLabel.PickSubLabel!=null)
						{
							components.TeamPickLabel.PickSubLabel.text = pickItem.PtnExt;
						}
					}
				}
				if(components.PickAmountLabel!=null)
				{
					components.PickAmountLabel.text = JalvabexUtils.ConvertLargeNumberToMetrics(pickItem.Pa);	
				}
				if(components.BackGround1!=null)
				{
					// A true flag shows BackGround1 and hides BackGround2, and false does the
					// reverse, so exactly one is visible when both are assigned.
					components.BackGround1.gameObject.SetActive(itemBackground);	
				}
				if(components.BackGround2!=null)
				{
					components.BackGround2.gameObject.SetActive(!itemBackground);	
				}
			}
			
		}
	}
	
	public override void DeInit()
    {
	}
	
	public override void Reset()
    {
	}
	
	[System.Serializable]
	public class PendingPickItem
	{
		public UILabel PickAmountLabel;
		public GameObject TeamPickGo;
		public GameObject PlayerPickGo;
		public PendingPickLabels TeamPickLabel;
		public PendingPickLabels PlayerPickLabel;
		public UISprite BackGround1;
		public UISprite BackGround2;
	}
	
	[System.Serializable]
	public class PendingPickLabels
	{
		public UILabel PickLabel;
		public UILabel PickSubLabel;
	}
}
