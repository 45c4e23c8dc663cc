// Checks on the text of sign-in inputs: user name, password and email.
using System.Text.RegularExpressions;

public static class InputValidator
{
	public const int MIN_LENGTH = 6;
	public const int MAX_LENGTH = 16;

	/// <summary>
	/// 6 to 16 letters, digits, '_' or '.', starting with a letter.
	/// </summary>
	public static bool IsValidUsername(UIInput input)
	{
		return input != null && IsUserName(input.value, MIN_LENGTH);
	}

	/// <summary>
	/// 6 to 16 characters.
	/// </summary>
	public static bool IsValidPassword(UIInput input)
	{
		return input != null && IsPassword(input.value, MIN_LENGTH);
	}

	public static bool IsValidEmail(UIInput input)
	{
		return input != null && IsEmail(input.value);
	}

	public static bool IsUserName(string text, int minLength)
	{
		return text != null && text.Length >= minLength && text.Length <= MAX_LENGTH && Regex.IsMatch(text, "^[A-Za-z][A-Za-z0-9_.]*$");
	}

	public static bool IsPassword(string text, int minLength)
	{
		return text != null && text.Length >= minLength && text.Length <= MAX_LENGTH;
	}

	public static bool IsEmail(string text)
	{
		return text != null && Regex.IsMatch(text.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
	}
}
