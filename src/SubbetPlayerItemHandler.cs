/*
 * Fills one player item's labels and lazy-loaded sprites from a GarsaVik.GamePlay.PlayersDet
 * passed as the first SetData argument; any other argument type leaves the item unchanged. Each UI
 * reference in the serialized PlayerDetails is optional and skipped when unassigned.
 */
using System;
using GarsaVik.Asset;
using UnityEngine;

public class SubbetPlayerItemHandler : AssetParser {

		
		[Serializable]
		public sealed class PlayerDetails
		{
			public UI2DSprite teamJerseySprt;
			public UI2DSprite headShotSprt;
			public UILabel numberLabel;
			public UILabel nameLabel;
			public UILabel roleLabel;
		}
		
		public SubbetPlayerItemHandler.PlayerDetails playerDet;

	public override void SetData (MonoBehaviour target, object obj1 = null, object obj2 = null, object obj3 = null)
	{
		if(obj1 is GarsaVik.GamePlay.PlayersDet)
        {
			GarsaVik.GamePlay.PlayersDet playersDetObj = obj1 as GarsaVik.GamePlay.PlayersDet;
				// The number label changes only when Pd is non-empty; its colour comes from the
				// Ttc hex string through HexToColor.
				if(playerDet.numberLabel != null)
					if(playersDetObj.Pd != null && playersDetObj.Pd.Length > 0)
					{
						playerDet.numberLabel.text = playersDetObj.Pd;
						playerDet.numberLabel.color =JalvabexUtils.HexToColor(playersDetObj.Ttc);
					}
					
				if(playerDet.teamJerseySprt != null)
				{
					// The sprite's LazyLoader receives this handler and the Tj value to load the
					// jersey image.
					LazyLoader jerseyLazyLoader = playerDet.teamJerseySprt.GetComponent<LazyLoader>();
					jerseyLazyLoader.SetData(this,playersDetObj.Tj);
				}
				
				if(playerDet.headShotSprt != null)
				{
					LazyLoader headShotLazyLoader = playerDet.headShotSprt.GetComponent<LazyLoader>();
					headShotLazyLoader.SetData(this,playersDetObj.Phs);
				}
				
				if(playerDet.roleLabel != null)
				{
					// The role text is Dep followed by "| ".
					playerDet.roleLabel.text = playersDetObj.Dep + "| ";
				}
				
				if(playerDet.nameLabel != null)
				{
					// Name is wrapped at 9 via JalvabexUtils.WrapText.
					playerDet.nameLabel.text = JalvabexUtils.WrapText( playersDetObj.Pn ,9);
				}
		}

	}

	public override void DeInit ()
	{
	 
	}
	public override void Reset()
	{
	}

}
