// Filler of the AchivementsPopUp view: the achievement's heading, text and trophy image; the image button runs the
// notification's first action, and either button closes the popup (NotificationManager then shows the next one).
using UnityEngine;
using GarsaVik.Asset;

namespace GarsaVik.Notifications
{
	public class AchivementsPopupHandler : AssetParser
	{
		public AchivementsPopup achivementsPopup;
		NotificationManager mManager;
		Notification.Container mContent;

		public override void SetData(MonoBehaviour target, object obj1 = null, object obj2 = null, object obj3 = null)
		{
			mManager = target as NotificationManager;
			Notification notif = obj1 as Notification;
			if (notif == null || notif.Content == null || notif.Content.Count == 0)
				return;
			mContent = notif.Content[0];
			achivementsPopup.Heading.text = mContent.Head;
			achivementsPopup.SubHeading.text = mContent.Message;
			if (mContent.Images != null)
				achivementsPopup.ImageLazyLoader.SetData(this, Constants.GetS3Path(Constants.S3PATH.Trophy) + mContent.Images[0]);
			EventDelegate.Set(achivementsPopup.ImageButton.onClick, OnClickImage);
			EventDelegate.Set(achivementsPopup.CloseButton.onClick, OnClickClose);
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
