/*
 * Shows a region change popup built from an AlertDialogInfo. When its button is pressed, it opens
 * the play modes, destroys the popup and hands a command to the network alert listener. Only the
 * first entry in the message's actions is used, both for the button text and for that command.
 */
using System;
using UnityEngine;

using GarsaVik.Asset;
using GarsaVik.Notifications;

public class RegionChange_Popup : AssetParser
{

    public RegionChange_Popup_Items regionChange_Popup_Items;
    public AlertDialogInfo accessAlertInfo;

    public override void SetData(MonoBehaviour target, object obj1 = null, object obj2 = null, object obj3 = null)
    {
        AlertDialogInfo _AlertDialogInfo = obj1 as AlertDialogInfo;
        // The field is stored before the null check, so an argument that is not an AlertDialogInfo
        // leaves it null.
        accessAlertInfo = _AlertDialogInfo;
        if (_AlertDialogInfo != null)
        {
            regionChange_Popup_Items._RegionChange_Message.text = accessAlertInfo.message.value;
            
            if (accessAlertInfo.message.actions[0].button != null && accessAlertInfo.message.actions[0].button != string.Empty)
                regionChange_Popup_Items._RegionChange_Btn_Txt.text = accessAlertInfo.message.actions[0].button;     
                
        }
    }

    public override void DeInit()
    {
    }

    public override void Reset()
    {
    }
    
    public void Regionchange_Btn_Action()
    {
        if (PlayMode.mInstance != null)
        {
            PlayMode.mInstance.ShowPlayModes();
        }
        // Unity delays the destroy until the end of the frame, so the command below still runs
        // from this object.
        Destroy(gameObject);
        
		if(accessAlertInfo.message.actions[0].command != null && accessAlertInfo.message.actions[0].command != string.Empty)
		{
			// The chosen command is copied onto the info object itself, which is what the listener
			// receives.
			accessAlertInfo.command = accessAlertInfo.message.actions[0].command;
			NetworkConnectionManager.AlertDialogActionListener(accessAlertInfo);
		}
    }
    void OnDestroy()
    {
        // Clears the static reference on AlertDialog when the popup is destroyed, however that
        // happens.
        AlertDialog._Regionalert = null;
    }


    [Serializable]
    public class RegionChange_Popup_Items
    {
        public UILabel _Regionchange_title, _RegionChange_Message, _RegionChange_Btn_Txt;
        public UIButton _Regionchange_Btn;

    }
}
