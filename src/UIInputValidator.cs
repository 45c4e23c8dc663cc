// Input checks that also write the localized reason (in red) into the field's error label, or clear it.
using System.Text.RegularExpressions;
using UnityEngine;

public static class UIInputValidator
{
	/// <summary>
	/// Checks run in order and the first failure wins, so an empty field reports the enter-email
	/// message, not the invalid-format one.
	/// </summary>
	public static bool IsValidEmail(UIInput input, UILabel err)
	{
		string text = input != null ? input.value : null;
		if (string.IsNullOrEmpty(text)) {
			return Fail(err, LocaleKeys.MESSAGE_ENTER_EMAIL);
		}
		if (!InputValidator.IsEmail(text)) {
			return Fail(err, LocaleKeys.ERROR_INVALID_EMAIL);
		}
		return Pass(err);
	}

	public static bool IsValidUserName(UIInput input, UILabel err, int minLength)
	{
		string text = input != null ? input.value : null;
		if (string.IsNullOrEmpty(text)) {
			return Fail(err, LocaleKeys.VALIDATE_USERNAME_ISNULL);
		}
		// Length must lie between minLength and InputValidator.MAX_LENGTH inclusive. The
		// letter-first test comes next, so "1abc" with minLength 3 passes length and fails with
		// VALIDATE_FIRST_CHAR_NO.
		if (text.Length < minLength || text.Length > InputValidator.MAX_LENGTH) {
			return Fail(err, LocaleKeys.VALIDATE_STRING_LENGTH);
		}
		if (!char.IsLetter(text[0])) {
			return Fail(err, LocaleKeys.VALIDATE_FIRST_CHAR_NO);
		}
		if (!InputValidator.IsUserName(text, minLength)) {
			return Fail(err, LocaleKeys.VALIDATE_USERNAME_CHAR);
		}
		return Pass(err);
	}

	public static bool IsValidPassword(UIInput input, UILabel err, int minLength)
	{
		string text = input != null ? input.value : null;
		if (string.IsNullOrEmpty(text)) {
			return Fail(err, LocaleKeys.VALIDATE_GAME_PWD);
		}
		// Any rejection by IsPassword is reported with the length message, whatever rule it
		// failed.
		if (!InputValidator.IsPassword(text, minLength)) {
			return Fail(err, LocaleKeys.VALIDATE_STRING_LENGTH);
		}
		return Pass(err);
	}

	/// <summary>
	/// A null label is allowed: false is still returned, with nothing written.
	/// </summary>
	static bool Fail(UILabel err, string key)
	{
		if (err != null) {
			err.text = Localization.Get(key);
			err.color = Color.red;
		}
		return false;
	}

	/// <summary>
	/// Pass empties the label text but leaves its color; Fail sets the color to red again on each
	/// failure.
	/// </summary>
	static bool Pass(UILabel err)
	{
		if (err != null) {
			err.text = string.Empty;
		}
		return true;
	}
}
