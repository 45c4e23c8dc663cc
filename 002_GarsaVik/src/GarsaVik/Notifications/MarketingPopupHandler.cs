// Filler of the MarketingPopUp view (marketing and Type1 promotion notifications): heading, description and market
// image; the image button (click-tracked when its view carries a ClickTracker) runs the notification's first action,
// and either button closes the popup.
using UnityEngine;
using GarsaVik.Asset;

namespace GarsaVik.Notifications
{
	public class MarketingPopupHandler : AssetParser
	{
		public MarketingPopup marketingPopup;
		NotificationManager mManager;
		Notification.Container mContent;

		public override void SetData(MonoBehaviour target, object obj1 = null, object obj2 = null, object obj3 = null)
		{
			mManager = target as NotificationManager;
			Notification notif = obj1 as Notification;
			if (notif == null || notif.Content == null || notif.Content.Count == 0)
				return;
			mContent = notif.Content[0];
			marketingPopup.Heading.text = mContent.Head;
			marketingPopup.Description.text = mContent.Message;
			if (mContent.Images != null)
				marketingPopup.ImageLazyLoader.SetData(this, Constants.GetS3Path(Constants.S3PATH.Market) + mContent.Images[0]);
			ClickTracker.AttachClickTracker(marketingPopup.ImageButton);
			EventDelegate.Add(marketingPopup.ImageButton.onClick, OnClickImage);
			EventDelegate.Set(marketingPopup.CloseButton.onClick, OnClickClose);
		}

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
