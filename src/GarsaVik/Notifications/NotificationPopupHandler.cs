// Base of the notification popups' fillers (AchivementsPopupHandler, MarketingPopupHandler): each fills its view
// from the notification's first content; the image button runs that content's first action, and either button
// closes the popup (NotificationManager then shows the next one).
using UnityEngine;
using GarsaVik.Asset;

namespace GarsaVik.Notifications
{
	public abstract class NotificationPopupHandler : AssetParser
	{
		NotificationManager mManager;
		Notification.Container mContent;

		public override void SetData(MonoBehaviour target, object obj1 = null, object obj2 = null, object obj3 = null)
		{
			mManager = target as NotificationManager;
			Notification notif = obj1 as Notification;
			if (notif == null || notif.Content == null || notif.Content.Count == 0)
				return;
			mContent = notif.Content[0];
			Fill(mContent);
		}

		protected abstract void Fill(Notification.Container content);

		public void OnClickImage()
		{
			if (mContent != null && mContent.Actions != null)
				mContent.Actions[0].StartAction();
			OnClickClose();
		}

		public void OnClickClose()
		{
			mManager.RemoveActive();
		}

		public override void Reset()
		{
		}

		public override void DeInit()
		{
		}
	}
}
