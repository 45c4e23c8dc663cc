/*
 * Shows a chip-purchase confirmation popup: it loads a prefab from Resources, attaches it under
 * the object tagged "UIRoot", fills its tagged labels with the chip value and a scene-dependent
 * localized text, then stores the info statically. If the root or the prefab is missing, nothing
 * is shown.
 */
namespace GarsaVik.Notifications{
	using UnityEngine;
	using System;
	
	
	
	public class AlertBuyChips : MonoBehaviour {
		
		/// <summary>
		/// Assigned only after a popup is built, so a failed lookup leaves the previous value.
		/// </summary>
		public static AlertDialogInfo alertInfo;
		
		public static void ThanksAlert(AlertDialogInfo aInfo)
		{
			GameObject objUiCamera = null;
			objUiCamera = GameObject.FindGameObjectWithTag("UIRoot");
			
			GameObject popupObj = null;
			popupObj = (GameObject)Resources.Load("BuyChipsConfimation_PopUp",typeof(GameObject));
			if(objUiCamera != null && popupObj != null)
			{
				// From here popupObj refers to the new instance, not the loaded prefab.
				popupObj = NGUITools.AddChild(objUiCamera,popupObj);
				if(Application.loadedLevelName.Equals("Jalvabex_Multi_Product_Lobby"))
				{
					popupObj.layer = 10;
				}
				// Labels carrying neither tag keep their prefab text.
				Component[] allComponents = popupObj.GetComponentsInChildren<UILabel>();
				if( allComponents != null)
				{
					foreach( Component childGameObj in allComponents)
					{
						GameObject childObj = childGameObj.gameObject;
						if(childObj.CompareTag("UILabelChipValue"))
						{
							UILabel chipValueLbl = childGameObj as UILabel;
							chipValueLbl.text = aInfo.message.value;
						}
						if(childObj.CompareTag("DescriptionLbl")) 
						{
							UILabel descriptionLbl = childGameObj as UILabel;
							// The purchase scene gets the buy-chips key, and every other scene
							// gets the add-chips key.
							if(Application.loadedLevelName.Equals("Jalvabex_BuyChips"))
							{
								descriptionLbl.text = Localization.Get("BUYCHIPS_THANKS_POPUP_LABEL_PURCHASED");
							}
							else
							{
								descriptionLbl.text = Localization.Get("ADDCHIPS_THANKS_POPUP_LABEL_PURCHASED");
							}
						}
						
					}
				}
				alertInfo = aInfo;
			}
		}
	}
}
