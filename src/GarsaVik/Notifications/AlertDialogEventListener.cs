// Script on the AlertDialog views: its button handlers close the dialog and hand the chosen action to the alert's callback.
using UnityEngine;
using System.Collections;

namespace GarsaVik.Notifications
{
	public class AlertDialogEventListener : MonoBehaviour
	{
		public AlertDialogInfo alertDialogInfo;

		// The dialog's text field (tag AlertDialogInput), when the view has one.
		[System.NonSerialized]
		public UIInput mInput;

		UIButton mOkBtnType2;
		bool mIsClosed = false;

		void Awake()
		{
			// The view's buttons call these handlers: OK of the one-button layout and OK of the
			// two-button layout run the first action, Cancel the second.
			foreach (UIButton button in GetComponentsInChildren<UIButton>(true)) {
				if (button.CompareTag(AlertDialogTag.BUTTON_TYPE1_OK)) {
					EventDelegate.Set(button.onClick, new EventDelegate(this, "OnClickOk"));
				} else if (button.CompareTag(AlertDialogTag.BUTTON_TYPE2_OK)) {
					mOkBtnType2 = button;
					EventDelegate.Set(button.onClick, new EventDelegate(this, "OnClickOk"));
				} else if (button.CompareTag(AlertDialogTag.BUTTON_TYPE2_CANCEL)) {
					EventDelegate.Set(button.onClick, new EventDelegate(this, "OnClickCancel"));
				}
			}
			foreach (UIInput input in GetComponentsInChildren<UIInput>(true)) {
				if (input.CompareTag(AlertDialogTag.INPUT_TEXT)) {
					mInput = input;
				}
			}
		}

		void Start()
		{
			// A toast has no buttons and closes itself after its timer (seconds).
			if (alertDialogInfo != null && AlertMessageType.TOAST.Equals(alertDialogInfo.type)) {
				StartCoroutine(CloseToast(alertDialogInfo.timer));
			}
		}

		void Update()
		{
			// OK stays disabled until the typed text passes the alert's validation.
			if (alertDialogInfo != null && alertDialogInfo.validate == JalvabexUtils.Validation.EMAIL && mOkBtnType2 != null && mInput != null) {
				mOkBtnType2.isEnabled = InputValidator.IsValidEmail(mInput);
			}
		}

		public void OnClickOk()
		{
			OnAction(0);
		}

		public void OnClickCancel()
		{
			OnAction(1);
		}

		/// <summary>
		/// Back key: the cancel action when there is one, else the only action.
		/// </summary>
		public void OnBackAction()
		{
			if (alertDialogInfo == null || alertDialogInfo.message == null || alertDialogInfo.message.actions == null || alertDialogInfo.message.actions.Count == 0) {
				OnAction(0);
				return;
			}
			OnAction(alertDialogInfo.message.actions.Count > 1 ? 1 : 0);
		}

		void OnAction(int index)
		{
			if (mIsClosed) {
				return;
			}
			AlertDialogInfo info = alertDialogInfo;
			if (info != null) {
				AlertDialogAction action = (info.message != null && info.message.actions != null && index < info.message.actions.Count) ? info.message.actions[index] : null;
				info.command = (action != null && action.command != null) ? action.command : AlertButtonCommand.NONE;
				info.Values = (action != null) ? action.Values : null;
				if (mInput != null && (AlertMessageType.PASSWORD.Equals(info.type) || AlertMessageType.INPUT.Equals(info.type) || AlertMessageType.EMAIL.Equals(info.type))) {
					info.inputText = mInput.value;
				}
			}
			Close();
			if (info != null && info.actionCB != null) {
				info.actionCB(info);
			}
			ShowNextAlert();
		}

		IEnumerator CloseToast(float seconds)
		{
			yield return new WaitForSeconds(seconds);
			Close();
			ShowNextAlert();
		}

		void Close()
		{
			mIsClosed = true;
			// Queued alerts are removed (and destroyed) by AlertDialog; a toast is not queued.
			if (!AlertDialog.Instance.Remove(gameObject)) {
				Destroy(gameObject);
			}
		}

		/// <summary>
		/// Shows the next queued alert unless another dialog is still open.
		/// </summary>
		void ShowNextAlert()
		{
			foreach (GameObject go in GameObject.FindGameObjectsWithTag(AlertDialogTag.TAG)) {
				if (go != gameObject) {
					return;
				}
			}
			AlertDialog.Instance.Refresh();
			if (AlertDialog.Instance.mAlertListner != null && AlertDialog.Instance.mAlertListner != this) {
				AlertDialog.mIsActive = true;
			}
		}

		void OnDestroy()
		{
			// Dropped with its scene, unanswered: the alert leaves the queue so it no longer blocks
			// the back key or screens waiting for alerts to close.
			if (!mIsClosed && alertDialogInfo != null && !AlertDialog.lockInstance && AlertDialog.Instance != null) {
				AlertDialog.Instance.Remove(alertDialogInfo.instanceId);
				AlertDialog.mIsActive = false;
			}
		}
	}
}
