// Filler of the AchivementsPopUp view: the achievement's heading, text and trophy image.
using UnityEngine;
using GarsaVik.Asset;

namespace GarsaVik.Notifications
{
	public class AchivementsPopupHandler : NotificationPopupHandler
	{
		public AchivementsPopup achivementsPopup;

		/// <summary>
		/// Only the first image is used, and only when Images is not null; the path prefix comes
		/// from Constants.GetS3Path for the trophy folder. EventDelegate.Set replaces the earlier
		/// click handlers, so filling the popup again does not stack them.
		/// </summary>
		protected override void Fill(Notification.Container content)
		{
			achivementsPopup.Heading.text = content.Head;
			achivementsPopup.SubHeading.text = content.Message;
			if (content.Images != null)
				achivementsPopup.ImageLazyLoader.SetData(this, Constants.GetS3Path(Constants.S3PATH.Trophy) + content.Images[0]);
			EventDelegate.Set(achivementsPopup.ImageButton.onClick, OnClickImage);
			EventDelegate.Set(achivementsPopup.CloseButton.onClick, OnClickClose);
		}
	}
}
