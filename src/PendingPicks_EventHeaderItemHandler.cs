/*
 * Sets one event header row's label from a PendingEvent passed as the first entry of the list. The
 * text is Pos in parentheses, then the ordinal form of Down, then Ytg after " & ", then Side and
 * Yl after " @ ". A null Pos or Side becomes empty, so the parentheses still appear.
 */
using System.Collections.Generic;
using UnityEngine;
using GarsaVik.GamePlay;
using GarsaVik;
using System;

public class PendingPicks_EventHeaderItemHandler : GarsaVik.Asset.AssetParser
{
	[SerializeField]
	public PendingPickEventHeaderItem components;	
	
	public override void SetData(MonoBehaviour target, object obj1=null, object obj2=null, object obj3=null)
    {
		List<object> pendEventDetails = obj1 as List<object>;
		
		if (components!=null && pendEventDetails !=null && pendEventDetails.Count>0) 
		{
						
			// The type must match exactly, so only a PendingEvent itself is used, not a subclass.
			PendingEvent pendingEvent = (pendEventDetails[0]==null || !typeof(PendingEvent).Equals(pendEventDetails[0].GetType()))?null:(pendEventDetails[0] as PendingEvent);
			
			if(pendingEvent!=null && components.EventHeaderLabel!=null)
			{
				string pos = (pendingEvent.Pos==null)?string.Empty:pendingEvent.Pos;
				string side = (pendingEvent.Side==null)?string.Empty:pendingEvent.Side;
				
				components.EventHeaderLabel.text = "("+ pos +")"+ JalvabexUtils.AddOrdinal(pendingEvent.Down) +" & "+pendingEvent.Ytg.ToString()+" @ "+side +" "+pendingEvent.Yl ; 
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
	public class PendingPickEventHeaderItem
	{
		public UILabel EventHeaderLabel;
		public UISprite BackGround;
	}
}
