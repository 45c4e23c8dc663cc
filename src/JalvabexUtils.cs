// Shared helpers of the game: logging, number and date formatting, text templates, query strings, Base64 and app exit.
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using GarsaVik.Notifications;

public static class JalvabexUtils
{
	public enum LogType { Normal, ERROR }
	public enum LogLevel { ERROR = 400, INFO = 300 }
	public enum LOG_LEVEL { LEVEL_1, KILL_SWITCH, ENTERPRISE }
	public enum Validation { KP_Validation_NONE, EMAIL }

	// Placeholders the localized mail and SMS texts carry for the app and the user name.
	public const string APP_NAME_TAG = "{APP_NAME}";
	public const string USER_NAME_TAG = "{USER_NAME}";
	const string DEEPLINK_URL = "com.garsavik.ringit://data?data=";

	#region Log
	/// <summary>
	/// Writes only while Constants.DEBUG_LOG is on and the level is within Constants.LogPriority
	/// (levels as in GARSAVIKLogLevel: 300 app data up to 1000 all). Errors (400) go out as errors.
	/// </summary>
	public static void Log(string msg, int level = 300) {
		if (!Constants.DEBUG_LOG || level > Constants.LogPriority) {
			return;
		}
		if (level == (int)GARSAVIKLogLevel.ERRORS) {
			Debug.LogError(msg);
		} else {
			Debug.Log(msg);
		}
	}

	public static void Log(string msg, LogType type) {
		Log(msg, type == LogType.ERROR ? (int)GARSAVIKLogLevel.ERRORS : (int)GARSAVIKLogLevel.APPDATA);
	}

	public static void Log(string msg, LogLevel level) {
		Log(msg, (int)level);
	}

	public static void Log(string msg, LOG_LEVEL level) {
		Log(msg, level == LOG_LEVEL.ENTERPRISE ? (int)GARSAVIKLogLevel.APPDATA : (int)GARSAVIKLogLevel.ERRORS);
	}
	#endregion

	public static GameObject GoWithTag(string tag) {
		return GameObject.FindGameObjectWithTag(tag);
	}

	/// <summary>
	/// "RRGGBB" or "RRGGBBAA", with or without '#'. Anything else gives white.
	/// </summary>
	public static Color HexToColor(string hex) {
		if (string.IsNullOrEmpty(hex)) {
			return Color.white;
		}
		hex = hex.Trim().TrimStart('#');
		uint v;
		if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v)) {
			return Color.white;
		}
		if (hex.Length == 6) {
			v = (v << 8) | 0xFF;
		}
		return new Color(((v >> 24) & 0xFF) / 255f, ((v >> 16) & 0xFF) / 255f, ((v >> 8) & 0xFF) / 255f, (v & 0xFF) / 255f);
	}

	#region Numbers
	/// <summary>
	/// Short metric form: 950 -> "950", 1500 -> "1.5K", 2000000 -> "2M", 3100000000 -> "3.1B".
	/// </summary>
	public static string ConvertLargeNumberToMetrics(double value) {
		double abs = Math.Abs(value);
		if (abs >= 1000000000d) {
			return (value / 1000000000d).ToString("0.#", CultureInfo.InvariantCulture) + "B";
		}
		if (abs >= 1000000d) {
			return (value / 1000000d).ToString("0.#", CultureInfo.InvariantCulture) + "M";
		}
		if (abs >= 1000d) {
			return (value / 1000d).ToString("0.#", CultureInfo.InvariantCulture) + "K";
		}
		return value.ToString("0.##", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Thousands grouped with commas: 1234567 -> "1,234,567".
	/// </summary>
	public static string ConvertWesternFormat(double value) {
		return value.ToString("#,##0.##", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Thousands grouped with commas and always two decimals: 1234.5 -> "1,234.50".
	/// </summary>
	public static string ConvertWesternWithTwodigitDecimal(double value) {
		return value.ToString("#,##0.00", CultureInfo.InvariantCulture);
	}

	public static string AddOrdinal(int num) {
		if (num <= 0) {
			return num.ToString();
		}
		switch (num % 100) {
		case 11:
		case 12:
		case 13:
			return num + "th";
		}
		switch (num % 10) {
		case 1:
			return num + "st";
		case 2:
			return num + "nd";
		case 3:
			return num + "rd";
		}
		return num + "th";
	}
	#endregion

	#region Date and time
	/// <summary>
	/// Milliseconds since 1970-01-01 UTC to local time.
	/// </summary>
	public static DateTime ConvertUTCToLocalTime(long milliSeconds) {
		return DateTimeOffset.FromUnixTimeMilliseconds(milliSeconds).LocalDateTime;
	}

	/// <summary>
	/// Time between the two dates in milliseconds, always positive.
	/// </summary>
	public static double getDateTimeDiff(DateTime first, DateTime second) {
		return Math.Abs((first - second).TotalMilliseconds);
	}

	public static long GetCurrentTimeInMilliseconds() {
		return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
	}

	/// <summary>
	/// A sign-in stores its expiry (now + Constants.ExpireInHours, as ticks) under EXPIRYTIME; the
	/// login is expired once that time has passed. No stored expiry (guest) never expires.
	/// </summary>
	public static bool IsLoginExpired() {
		long expiry;
		if (!PlayerPrefs.HasKey(Constants.LoginExpiryTimeStamp) || !long.TryParse(PlayerPrefs.GetString(Constants.LoginExpiryTimeStamp), out expiry)) {
			return false;
		}
		return DateTime.Now.Ticks > expiry;
	}
	#endregion

	#region Text
	/// <summary>
	/// Cuts text longer than max characters and ends it with "..". A max of 0 or less keeps it whole.
	/// </summary>
	public static string WrapText(string text, int max = 0) {
		if (text == null) {
			return string.Empty;
		}
		if (max <= 0 || text.Length <= max) {
			return text;
		}
		return text.Substring(0, max) + "..";
	}

	/// <summary>
	/// Puts the app name of the current play mode in place of APP_NAME_TAG.
	/// </summary>
	public static string SetAppName(string text) {
		if (text == null) {
			return null;
		}
		string key = Constants.AppUserPlayMode == GarsaVik.LocationService.UserPlayMode.FAN ? LocaleKeys.APP_NAME_RINGIT_GOLD : LocaleKeys.APP_NAME_RINGIT;
		return text.Replace(APP_NAME_TAG, Localization.Get(key));
	}

	public static string SetUserName(string text, string user) {
		if (text == null) {
			return null;
		}
		return text.Replace(USER_NAME_TAG, user ?? string.Empty);
	}

	/// <summary>
	/// mailto URI; null parts are left out.
	/// </summary>
	public static string FormEmailTemplate(string to, string subject, string body) {
		StringBuilder sb = new StringBuilder("mailto:");
		sb.Append(to ?? string.Empty);
		string sep = "?";
		if (subject != null) {
			sb.Append(sep).Append("subject=").Append(Uri.EscapeDataString(subject));
			sep = "&";
		}
		if (body != null) {
			sb.Append(sep).Append("body=").Append(Uri.EscapeDataString(body));
		}
		return sb.ToString();
	}

	public static string FormSMSTemplate(string number, string body) {
		return "sms:" + (number ?? string.Empty) + (body != null ? "?body=" + Uri.EscapeDataString(body) : string.Empty);
	}

	/// <summary>
	/// The app's own link with the JSON Base64 encoded in its data parameter, as DeepLink reads it.
	/// </summary>
	public static string FormDeepLinkURL(string json) {
		return DEEPLINK_URL + Base64Encode(json);
	}

	public static string Base64Encode(string text) {
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(text ?? string.Empty));
	}

	public static string Base64Decode(string text) {
		return Encoding.UTF8.GetString(Convert.FromBase64String(text ?? string.Empty));
	}

	/// <summary>
	/// Parameters after '?' (or the whole text when it has none), split on '&' and the first '='.
	/// Values are unescaped without turning '+' into a space, so Base64 values stay intact.
	/// </summary>
	public static Dictionary<string, string> ParseQueryString(string url) {
		Dictionary<string, string> dict = new Dictionary<string, string>();
		if (string.IsNullOrEmpty(url)) {
			return dict;
		}
		int q = url.IndexOf('?');
		string query = q >= 0 ? url.Substring(q + 1) : url;
		int hash = query.IndexOf('#');
		if (hash >= 0) {
			query = query.Substring(0, hash);
		}
		foreach (string pair in query.Split('&')) {
			if (pair.Length == 0) {
				continue;
			}
			int eq = pair.IndexOf('=');
			string key = Uri.UnescapeDataString(eq >= 0 ? pair.Substring(0, eq) : pair);
			dict[key] = eq >= 0 ? Uri.UnescapeDataString(pair.Substring(eq + 1)) : string.Empty;
		}
		return dict;
	}

	public static string GetDictionaryValueByKey(Dictionary<string, string> dict, string key) {
		string value;
		if (dict != null && key != null && dict.TryGetValue(key, out value)) {
			return value;
		}
		return null;
	}

	/// <summary>
	/// Text of the file at path (also tried with .json and .txt), else of the text resource of that
	/// name shipped with the game; null when neither exists.
	/// </summary>
	public static string ReadFile(string path) {
		if (string.IsNullOrEmpty(path)) {
			return null;
		}
		foreach (string p in new string[] { path, path + ".json", path + ".txt" }) {
			if (File.Exists(p)) {
				return File.ReadAllText(p);
			}
		}
		TextAsset asset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
		if (asset != null) {
			return asset.text;
		}
		Log("[JalvabexUtils] File not found : " + path, (int)GARSAVIKLogLevel.ERRORS);
		return null;
	}
	#endregion

	#region App
	public static void PlayVideo(string url) {
		if (!string.IsNullOrEmpty(url)) {
			Handheld.PlayFullScreenMovie(url);
		}
	}

	/// <summary>
	/// Asks first; only Continue quits (as SceneManager.QuitApp).
	/// </summary>
	public static void QuitApp() {
		AlertDialogAction negativeAction = new AlertDialogAction("Continue", "CONTINUE", null);
		AlertDialogAction positiveAction = new AlertDialogAction("Cancel", "CANCEL", null);
		AlertDialogInfo alertInfo = AlertDialog.GetSimpleAlertWithActions(Localization.Get(LocaleKeys.QUIT_THE_GARSAVIK), new List<AlertDialogAction>() { negativeAction, positiveAction }, AppQuitListner);
		AlertDialog.Instance.Create(alertInfo);
	}

	static void AppQuitListner(AlertDialogInfo alertInfo) {
		if (alertInfo.command == "CONTINUE") {
			Application.Quit();
		}
	}
	#endregion
}
