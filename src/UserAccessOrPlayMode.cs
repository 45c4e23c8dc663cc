/*
 * Holds a mode and message read from a JSON object by JSONToUserAccessOrPlayMode.
 */
using SimpleJSON;

public class UserAccessOrPlayMode
{
	#region Private Variable Declarations

	string mode;
	string message;

	#endregion

	public UserAccessOrPlayMode ()
	{
			
	}
	#region JSON Paring

	public string Mode { get { return mode; } set { mode = value; } }

	public string Message { get { return message; } set { message = value; } }

	#endregion

	public static UserAccessOrPlayMode JSONToUserAccessOrPlayMode (string jsonData)
	{
		UserAccessOrPlayMode userAccessOrPlayModeInfo = null;

		if (jsonData == null)
			return userAccessOrPlayModeInfo;

		var responseData = JSONNode.Parse (jsonData);

		// Null input, or JSON that parses to null or to an empty object, returns null; e.g. {}
		// gives null, while {"mode":"x"} gives an instance with mode x.
		if (responseData != null && responseData.Count > 0) {
			userAccessOrPlayModeInfo = new UserAccessOrPlayMode ();
			userAccessOrPlayModeInfo.Message = responseData ["message"].Value;
			userAccessOrPlayModeInfo.Mode = responseData ["mode"].Value;
		} else {
			userAccessOrPlayModeInfo = null;
		}
		return userAccessOrPlayModeInfo;
	}
}
