/*
 * Handles account recovery: OnClickRecoverAccount trims and validates the single email-or-username
 * field, shows an error label, and posts a forget-password request; ForgotPasswordListener stores
 * the server's header and message and loads the recovered scene, or shows the returned alert.
 */
using UnityEngine;
using GarsaVik.Auth.Request;
using GarsaVik.HTTPService;
using GarsaVik.Notifications;

public class ForgotPassword : MonoBehaviour
{

	public UIInput emailOrUserNameInputField;
	void Start ()
	{
        
	}

	public void OnClickRecoverAccount ()
	{
		bool boolCheck = false;
		bool isValidUsername = false;
		bool isValidEmail = false;
		bool isEmptyFieldvalidation = false;
		string errorMessage = string.Empty;
        
		// Without a bound field the click does nothing.
		if (emailOrUserNameInputField == null) {
			return;
		}
		string emailUsername = string.Empty;
		// The trimmed text is written back into the field, so validators and the request see it
		// without surrounding spaces, e.g. ' bob ' becomes 'bob'.
		emailOrUserNameInputField.value = emailOrUserNameInputField.value.Trim ();
		emailUsername = emailOrUserNameInputField.value;
		if (string.IsNullOrEmpty (emailUsername)) {
			isEmptyFieldvalidation = true;
			errorMessage = Localization.Get ("COMMON_LABEL_VALIDATE_EMAIL_USERNAME");
		}
		if (!isEmptyFieldvalidation) {
			isValidEmail = InputValidator.IsValidEmail (emailOrUserNameInputField);
			isValidUsername = InputValidator.IsValidUsername (emailOrUserNameInputField);

			errorMessage = (!isValidEmail) ? Localization.Get ("COMMON_ERROR_INVALID_EMAIL") : string.Empty;
			errorMessage = (!isValidUsername) ? Localization.Get ("COMMON_LABEL_VALIDATE_USERNAME_CHAR") : string.Empty;
		}
		if (!isEmptyFieldvalidation) {
			// Input passes if it is a valid email or a valid username.
			if (isValidEmail || isValidUsername) {
				boolCheck = true;
			}
		}
		//shows validation message for email:
		GameObject fieldErrUserWindow = GameObject.FindGameObjectWithTag ("FieldErrUserName");
		// The label is updated on every click, and cleared again below when input passes.
		if (fieldErrUserWindow != null) {
			UILabel fieldErrUserWindowInstance = fieldErrUserWindow.GetComponentInChildren<UILabel> ();
			fieldErrUserWindowInstance.text = errorMessage;
			fieldErrUserWindowInstance.color = Color.red;
		}

		if (boolCheck) {
			if (fieldErrUserWindow != null) {
				UILabel fieldErrUsernNameWindowInstance = fieldErrUserWindow.GetComponentInChildren<UILabel> ();
				fieldErrUsernNameWindowInstance.text = string.Empty;
			}

			StatusDialog.Show ();
			AuthRequest authRequest = new AuthRequest (true);
			// Both fields may be set when the text satisfies both validators.
			if (isValidUsername) {
				authRequest.username = emailOrUserNameInputField.value;
			}
			if (isValidEmail) {
				authRequest.useremail = emailOrUserNameInputField.value;
			}
            
			HTTPRequest requestData = new HTTPRequest ();
			requestData.authRequest = authRequest;
			requestData.requestMethod = HTTPRequestMethod.FORGET_PASSWORD;
			requestData.requestType = HTTPRequestType.POST;
			requestData.responseCB = ForgotPasswordListener;
			HTTPManager.Instance.PostRequest (requestData, 50, true);
		}
	}

	void ForgotPasswordListener (HTTPResponse response)
	{
		switch (response.responseStatus) {
		case ResponseStatus.Success:
			string jsonString = response.responseData;    
			AuthResponse responseData = AuthResponse.JSONToAuthResponse (jsonString);
			// Both Hdr and Msg must be present before they are saved and the scene changes;
			// otherwise only the status dialog closes.
			if (responseData != null && responseData.Hdr != null && responseData.Msg != null) {
				PlayerPrefs.SetString ("ACC_REC_HDR", responseData.Hdr);
				PlayerPrefs.SetString ("ACC_REC_MSG", responseData.Msg);
				PlayerPrefs.Save ();
				Application.LoadLevel ("Jalvabex_AccountRecovered");

			}
			break;
		case ResponseStatus.Fail:
		case ResponseStatus.ServerError:
			if (response.alertinfo != null) {
				AlertDialog.Instance.Create (response.alertinfo);
			}
			break;
		}
		// Runs for every status, including a success without a scene change.
		StatusDialog.Hide ();
	}
    
	public void OnClickHelpAndSupport ()
	{
		// Opens the mail link returned by JalvabexUtils.FormEmailTemplate.
		string mailTo = JalvabexUtils.FormEmailTemplate ("support@company.example", null, null);
		Application.OpenURL (mailTo);
	}
}
