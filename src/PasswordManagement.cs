/*
 * Validates a change-password form and, only when every field passes, posts a JSON change-password
 * request. OnClickSubmit trims the inputs, writes warnings into the labels and chains the checks.
 * The checks are a valid email or username, a non-empty current password, two new-password fields
 * that each pass validation, and matching values. ChangePasswordListener handles the reply. It may
 * show a confirmation popup, stores the new password in player preferences and always hides the
 * status dialog. OnEnable clears every field and label each time the form is shown.
 */
using UnityEngine;
using GarsaVik.HTTPService;
using GarsaVik.Notifications;

/// <summary>
/// Manages changing the password. This script shows user indication
/// for invalid inputs.
/// </summary>
public class PasswordManagement : MonoBehaviour {

	[Header("Enable & Disable Btn")]
	public UIButton submitBtnGo;
	
	public UISprite submitSupportSpriteGO;
	
	public Color btnenableSpritecolor;
	public Color btndisableSpritecolor;


	[Header("InPut Fields")]
	public UIInput emailOrUserName;
	public UIInput currPwd;
	public UIInput newPwd;
	public UIInput confirmPwd;

	[Header("Warning Lables")]
	public UILabel currPwdLabel;
	public UILabel newPwdLabel;
	public UILabel confirmPwdLabel;

	public GameObject confirmationpopupPrefab;

	public GameObject uiRoot;

	public void OnClickHelpAndSupport()
	{
		// Builds a mail URL addressed to support and hands it to the operating system to open a
		// mail composer.
		string mailURL = JalvabexUtils.FormEmailTemplate("support@games.example", null, null);
		Application.OpenURL(mailURL);
	}

	/// <summary>
	/// This method validates user inputs and shows warning message(s) along with them.
	///  - Email or Username is mandatory
	///  - Current Password is mandatory
	///  - New Password and Confirm Password must be valid and the same
	/// </summary>
	public void OnClickSubmit() {

		// When the saved skin matches one specific PROSkin value, the identifier field is replaced
		// with the stored user ID, so the user does not type it.
		string expectedSkin = PlayerPrefs.GetString("PROSKIN", string.Empty);
		if(!expectedSkin.Equals(string.Empty) && PROSkin.GARSAVIK.ToString().Equals(expectedSkin)) {
			emailOrUserName.value = PlayerPrefs.GetString(Constants.USER_ID, string.Empty);
		}

		bool _isValid			= false;
		bool _IsValidUsername	= false;
		bool _IsValidEmail		= false;
		bool _IsEmptyEmailOrUserName	= false;
		bool _IsValidNewPwd		= false;
		bool _IsValidConfirmPwd	= false;
		bool _ErrorInCurrPwd	= false;

		if(emailOrUserName == null) {
			return;
		}

		string strEmailorUserName = string.Empty;
		// The trimmed text is written back into the field, so both the validators and the request
		// body see the value without whitespace.
		emailOrUserName.value = emailOrUserName.value.Trim();
		strEmailorUserName = emailOrUserName.value;
		string strUserNameEmailWarning = string.Empty;
		if(string.IsNullOrEmpty(strEmailorUserName)) {
			_IsEmptyEmailOrUserName = true;
			strUserNameEmailWarning = Localization.Get("COMMON_LABEL_VALIDATE_EMAIL_USERNAME");
		}
		if(!_IsEmptyEmailOrUserName) {
			_IsValidUsername = InputValidator.IsValidUsername(emailOrUserName);
			_IsValidEmail = InputValidator.IsValidEmail(emailOrUserName);
			// An identifier can pass both checks; both flags stay set, and the request then
			// carries it under both keys.
			strUserNameEmailWarning = ((_IsValidEmail || _IsValidUsername) ? string.Empty : Localization.Get("COMMON_LABEL_INVALID_EMAIL_USERNAME"));
		}

		
		string strCurrPwdWarning = string.Empty;
		currPwd.value = currPwd.value.Trim();
		if(string.IsNullOrEmpty(currPwd.value)) {
			_ErrorInCurrPwd = true;
			strCurrPwdWarning = Localization.Get("COMMON_LABEL_VALIDATE_CURRENT_PWD");
		}
		if(currPwdLabel != null) {
			UILabel strCurrPwdLabel = currPwdLabel;
			if(_ErrorInCurrPwd) {
				strCurrPwdLabel.text = strCurrPwdWarning;
				strCurrPwdLabel.color = Color.red;
			} else {
				strCurrPwdLabel.text = string.Empty;
			}
		}
		// Each new-password field is checked with the argument 6 and its own warning label, so
		// both fields are evaluated even if the first one fails.
		_IsValidNewPwd = UIInputValidator.IsValidPassword(newPwd, newPwdLabel,6);
		_IsValidConfirmPwd = UIInputValidator.IsValidPassword(confirmPwd, confirmPwdLabel,6);
		// Success is reached only when the identifier is valid, the current password is present,
		// both new fields pass and their values are equal. A mismatch puts the mismatch text on
		// the confirm label.
		if((_IsValidEmail || _IsValidUsername)) {
			if(!_ErrorInCurrPwd) {
				if(_IsValidNewPwd) {
					if(_IsValidConfirmPwd) {
						if(newPwd.value.Equals(confirmPwd.value)) {
							confirmPwdLabel.text = string.Empty;
							_isValid = true;
						} else {
							string strConfirmPwdWarning = string.Empty;
							strConfirmPwdWarning = Localization.Get("COMMON_LABEL_VALIDATE_PWD_MISMATCHED");
							confirmPwdLabel.text = strConfirmPwdWarning;
						}
					}
				}
			}
		}
		if(_isValid) {

			StatusDialog.Show();
			// The body has the form {"username"/"useremail": id, "credential": [{"type":
			// "password", "value": current, "newpwd": new}]}.
			SimpleJSON.JSONNode rootJSON = SimpleJSON.JSONNode.Parse("{}");
			if(_IsValidUsername) {
				rootJSON.Add("username", emailOrUserName.value);
			}
			if(_IsValidEmail) {
				rootJSON.Add("useremail", emailOrUserName.value);
			}
			SimpleJSON.JSONNode childJson = SimpleJSON.JSONNode.Parse("{}");
			childJson.Add("type", "password");
			childJson.Add("value", currPwd.value);
			childJson.Add("newpwd", newPwd.value);

			SimpleJSON.JSONNode childJsonArray = SimpleJSON.JSONNode.Parse("[]");
			childJsonArray.Add(childJson);
			rootJSON.Add("credential", childJsonArray);

			HTTPRequest httpRequest = new HTTPRequest();
			httpRequest.jsonData = rootJSON.ToString();
			httpRequest.requestMethod = HTTPRequestMethod.CHANGE_PASSWORD;
			httpRequest.requestType = HTTPRequestType.POST;
			httpRequest.responseCB = ChangePasswordListener;

			// The reply is delivered to ChangePasswordListener, which is also what hides the
			// status dialog shown above.
			HTTPManager.Instance.PostRequest(httpRequest,50,true);
			
			return;
		}
	}

	private void ChangePasswordListener(HTTPResponse response) {
		switch(response.responseStatus) {
			case ResponseStatus.Success: {
				string json = response.responseData;
				AuthResponse mLoginResponse = AuthResponse.JSONToAuthResponse(json);
				if(mLoginResponse != null && mLoginResponse.Msg != null) {
					NGUITools.AddChild(uiRoot,confirmationpopupPrefab);
				}
				// The password is read from the field when the reply arrives, and it is stored
				// even if no confirmation popup was added.
				PlayerPrefs.SetString(Constants.GARSAVIK_ACC_PWD, newPwd.value);

				PlayerPrefs.Save();
				
				break;
			}
			case ResponseStatus.Fail:
			case ResponseStatus.ServerError: {
				if(response.alertinfo != null)
					AlertDialog.Instance.Create(response.alertinfo);
				break;
			}
		}
		// Runs for every status, closing the dialog opened in OnClickSubmit.
		StatusDialog.Hide();
	}

	/// <summary>
	/// Resets inputs and warnings on each activation, so a reopened form starts empty.
	/// </summary>
	private void OnEnable() {
		emailOrUserName.value = string.Empty;
		currPwd.value = string.Empty;
		newPwd.value = string.Empty;
		confirmPwd.value = string.Empty;
		
		currPwdLabel.text = string.Empty;
		newPwdLabel.text = string.Empty;
		confirmPwdLabel.text = string.Empty;
	}
}
