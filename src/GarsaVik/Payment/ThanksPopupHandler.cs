// The thanks popup of a completed purchase (BuyChipsConfimation_PopUp, DepositSucessful_PopUp): the success alert's title
// and text; its button closes the popup and answers the alert with its first action (the acknowledgement).
using UnityEngine;
using GarsaVik.Asset;
using GarsaVik.Notifications;

namespace GarsaVik.Payment
{
	public class ThanksPopupHandler : AssetParser
	{
		public ThanksPopup popup;
		AlertDialogInfo alertInfo;

		public override void SetData(MonoBehaviour target, object obj1 = null, object obj2 = null, object obj3 = null)
		{
			alertInfo = obj1 as AlertDialogInfo;
			if (alertInfo == null)
				return;
			popup.Title.text = alertInfo.message.title;
			popup.Description.text = alertInfo.message.value;
			EventDelegate.Set(popup.Button.onClick, new EventDelegate(this, "OnClickOk"));
		}

		public void OnClickOk()
		{
			NGUITools.Destroy(gameObject);
			if (alertInfo == null)
				return;
			if (alertInfo.message.actions != null && alertInfo.message.actions.Count > 0)
				alertInfo.command = alertInfo.message.actions[0].command;
			if (alertInfo.actionCB != null)
				alertInfo.actionCB(alertInfo);
		}

		public override void Reset()
		{
		}

		public override void DeInit()
		{
		}
	}
}
