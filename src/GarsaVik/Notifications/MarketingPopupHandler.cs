// Filler of the MarketingPopUp view (marketing and Type1 promotion notifications): heading, description and market
// image; the image button is click-tracked when its view carries a ClickTracker.
using UnityEngine;
using GarsaVik.Asset;

namespace GarsaVik.Notifications
{
	public class MarketingPopupHandler : NotificationPopupHandler
	{
		public MarketingPopup marketingPopup;

		protected override void Fill(Notification.Container content)
		{
			marketingPopup.Heading.text = content.Head;
			marketingPopup.Description.text = content.Message;
			if (content.Images != null)
				marketingPopup.ImageLazyLoader.SetData(this, Constants.GetS3Path(Constants.S3PATH.Market) + content.Images[0]);
			ClickTracker.AttachClickTracker(marketingPopup.ImageButton);
			EventDelegate.Add(marketingPopup.ImageButton.onClick, OnClickImage);
			EventDelegate.Set(marketingPopup.CloseButton.onClick, OnClickClose);
		}
	}
}
