/*
 * Draws one play recap or history row for a PickItem. It uses the player layout when a PlayersDet
 * is passed as the second argument, and the team layout otherwise. A third argument of "C" marks
 * the row as cancelled; otherwise a positive Ps marks it as a winner. The method only activates
 * objects and never hides them, so each row depends on starting with both layouts and both markers
 * off.
 */
using UnityEngine;
using GarsaVik.GamePlay;
using GarsaVik;

public class PlayRecapOrHistoryItemHandler : GarsaVik.Asset.AssetParser
{
	
	public TeamPickDetails teamPickDet;
	public PlayerPickDetails plyrPickDet;
	
	public GameObject winner2dSprtParGo;
	
	public GameObject cancelSprtParGo;
	
	public override void SetData(MonoBehaviour target, object obj1=null, object obj2=null, object obj3=null)
    {
		if(obj1!=null && obj1.GetType() == typeof(PickItem)){
			
			PickItem pick = obj1 as PickItem;
			
			if(obj2!=null && obj2.GetType() == typeof(PlayersDet)){
				
				PlayersDet player = obj2 as PlayersDet;
				
				plyrPickDet.pickType.text = pick.Ptn;
				plyrPickDet.jerseyNo.text = player.Pd;
				// The team colour codes are read as hex, one for the jersey number text and one
				// for its outline effect.
				plyrPickDet.jerseyNo.color = JalvabexUtils.HexToColor(player.Ttc);
				plyrPickDet.jerseyNo.effectColor = JalvabexUtils.HexToColor(player.Oc);
				plyrPickDet.name.text = player.Pn;
				
				plyrPickDet.parent.SetActive(true);
				
				LazyLoader lazy = plyrPickDet.jerseySprt.GetComponent<LazyLoader>();
				
				if(lazy!=null){
					// Hands Tj to the LazyLoader on the jersey sprite, when that component is
					// present.
					lazy.SetData(this,player.Tj);
				}
			}
			else{
				string pickType = pick.Ptn;
				// For Pp "TPA" a localized prefix is added: on the same line with two spaces when
				// Pt is "GD", and on a new line when Pt is "NGD".
				if("TPA".Equals(pick.Pp) && "GD".Equals(pick.Pt)){
					pickType = Localization.Get("GAMEPLAY_LABEL_PAT")+"  "+pickType;
				}
				if("TPA".Equals(pick.Pp) && "NGD".Equals(pick.Pt)){
					pickType = Localization.Get("GAMEPLAY_LABEL_PAT")+"\n"+pickType;
				}
				teamPickDet.pickType.text = pickType;
				teamPickDet.pickIconSprt.spriteName = pick.Sn;
				
				teamPickDet.parent.SetActive(true);
			}
			
			string playedCode = obj3 as string;
			
			// The cancelled marker takes precedence, so a cancelled pick never shows the winner
			// marker.
			if(playedCode=="C"){
				cancelSprtParGo.SetActive(true);
			}
			else if(pick.Ps>0){
				winner2dSprtParGo.SetActive(true);
			}
		}
	}
	
	public override void DeInit(){
	}
	
	public override void Reset(){
	}
	
	[System.Serializable]
	public class TeamPickDetails
	{
		public GameObject parent;
		public UILabel pickType;
		public UISprite pickIconSprt;
	}
	
	[System.Serializable]
	public class PlayerPickDetails
	{
		public GameObject parent;
		public UILabel pickType;
		public UILabel name;
		public UILabel jerseyNo;
		public UI2DSprite jerseySprt;
	}
	
}
