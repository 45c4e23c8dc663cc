/*
 * Checks the create-game form and, when it passes, hands the trimmed name and passwords to the
 * linked GameSelect. OnEnable clears every input and error label, so each time the page is shown
 * it starts empty. Password checks only run while the password container object is active.
 */
using UnityEngine;
using GarsaVik.LocationService;

public class GameCreatePage : MonoBehaviour {
	public UserAccessMode.Mode  _PrfType;
	public UILabel				_GameNameErr;
	public UILabel				_GamePasswordErr;
	public UILabel				_GameCnfrmPasswordErr;
	public GameObject			_GamePasswordParGo;
	public GameSelect			_SocialGameSelect;

	public UIInput				_GameName;
	public UIInput				_Password;
	public UIInput				_CnfrmPassword;
	
	public void ClearFields() {
		_GameNameErr.text =  string.Empty;
		_GamePasswordErr.text =  string.Empty;
		_GameCnfrmPasswordErr.text = string.Empty;
		_GameName.value = string.Empty;
		_Password.value =  string.Empty;
		_CnfrmPassword.value = string.Empty;
	}

	void OnEnable() {
		ClearFields();
	}

	[HideInInspector]
	public void OnClickCreate(UIInput gameName,UIInput currPassword, UIInput validPassword) {
		
		bool isValidToProceed = true;
		bool isValidPassword = false;
		bool isValidConfirmPassword = false;
		// Despite its name, creation needs this flag to be true. It stays true when the password
		// section is hidden, or when both passwords are valid and equal.
		bool isPasswordMismatched = true;
		
		string trimmedGameName  = gameName.value.Trim();
		string trimmedCurrPassword = string.Empty;
		string trimmedCnfrmPassword = string.Empty;
		if(string.IsNullOrEmpty(trimmedGameName)) {
			isValidToProceed = false;
			_GameNameErr.text = Localization.Get("COMMON_LABEL_VALIDATE_GAME_NAME");
			_GameNameErr.color = Color.red;
		}else if(trimmedGameName.Length < 6 || trimmedGameName.Length > 16) {
			isValidToProceed = false;
			_GameNameErr.text = Localization.Get("GAME_NAME_MIN_MAX");
			_GameNameErr.color = Color.red;
		}else {
			_GameNameErr.text = string.Empty;
		}
		
		if(_GamePasswordParGo.activeSelf) {
			trimmedCurrPassword = currPassword.value.Trim();
			trimmedCnfrmPassword = validPassword.value.Trim();
			isValidPassword = UIInputValidator.IsValidPassword(_Password,_GamePasswordErr, 6);
			isValidConfirmPassword = UIInputValidator.IsValidPassword(_CnfrmPassword, _GameCnfrmPasswordErr, 6);
			// The validator writes its own messages into the two error labels. This block only
			// adds the mismatch message once both passwords pass.
			if(isValidPassword && isValidConfirmPassword != false) {

				// Equality is checked on the raw field values, but the trimmed copies are what get
				// passed to CreateGame.
				if(_Password.value.Equals(_CnfrmPassword.value)) {
					_GameCnfrmPasswordErr.text = string.Empty;
					isPasswordMismatched = true;
				} else {
					_GameCnfrmPasswordErr.text = Localization.Get("COMMON_LABEL_VALIDATE_PWD_MISMATCHED");
					isPasswordMismatched = false;
				}
			} else {
				isPasswordMismatched = false;
			}	
		}
		
		if(isValidToProceed) {
			// If _SocialGameSelect is not assigned, a fully valid form does nothing.
			if(isPasswordMismatched && _SocialGameSelect != null) {
				_SocialGameSelect.CreateGame(trimmedGameName, trimmedCurrPassword, trimmedCnfrmPassword);
			}
		}
	}
}
