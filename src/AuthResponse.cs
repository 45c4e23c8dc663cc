/*
 * Turns a login reply in JSON into an AuthResponse that holds the user's identity, the lobby
 * server address and the play modes. While parsing, it also pushes values into shared static
 * state: UserProperty flags, the TermsOfService requirement and A/B-test variants. Selected values
 * are written to PlayerPrefs so they persist across sessions. JSONToAuthResponse is the only path
 * that fills a whole instance, and the properties are plain setters and getters with no checks.
 * AlertToOptionalPlayMode handles a separate alert payload whose play modes sit under message.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
using Common.Logging;

public class AuthResponse 
{
	private string userName;
	private string avURL;
	private string displayName;
	private string garsaVikToken;
	private string ip;
	private int port;
	private string zoneName;
    private string accountType;
    private UserAccessOrPlayMode userPlayMode;
	private UserAccessOrPlayMode userAccessMode;
	private string message;
	private string skin;
	private List<string> opm; // Optional play mode;
	private string hdr;
	private string msg;
	private string external_uuid;
	private bool tos = false; //terms of service
	private bool validemail;
	
	public AuthResponse()
	{
	}

	public bool Validemail
	{
		set{validemail = value;}
		get{return validemail;}
	}

	public string UserName
	{
		set{userName = value;}
		get{return userName;}
	}
	
	public string AvUrl
	{
		set{avURL = value;}
		get{return avURL;}
	}
	
	public string DisplayName
	{
		set{displayName = value;}
		get{return displayName;}
	}

	public string GarsaVikToken
	{
		set{garsaVikToken = value;}
		get{return garsaVikToken;}
	}
	
	public string IP
	{
		set{ip = value;}
		get{return ip;}
	}
	
	public int Port
	{
		set{port = value;}
		get{return port;}
	}
	
	public string ZoneName
	{
		set{zoneName = value;}
		get{return zoneName;}
	}
	
	public string AccountType
	{
		set{accountType = value;}
		get{return accountType;}
	}

    public UserAccessOrPlayMode UserPlayMode
    {
		set{userPlayMode = value;}
		get{return userPlayMode;}
    }
	
	public UserAccessOrPlayMode UserAccessMode
	{
		set{userAccessMode = value;}
		get{return userAccessMode;}
	}
	
	public string Message
	{
		set{message = value;}
		get{return message;}
	}

	public string Skin
	{
		set{skin = value;}
		get{return skin;}
	}

	public string Hdr
	{
		set{hdr = value;}
		get{return hdr;}
	}
	public string Msg
	{
		set{msg = value;}
		get{return msg;}
	}
	
	public string External_Uuid
	{
		set{external_uuid = value;}
		get{return external_uuid;}
	}

	/// <summary>
	/// Only JSONToAuthResponse fills this. It has no setter, so it stays null when the reply has no
	/// non-empty opm array.
	/// </summary>
	public List<string> OptionalPlayModes
	{
		get{return opm;}
	}

	/// <summary>
	/// Returns null for null or empty input. Otherwise it always returns a new instance, even when
	/// keys are missing. Parsing has side effects beyond the returned object, so each call
	/// overwrites the static flags and PlayerPrefs entries again.
	/// </summary>
	public static AuthResponse JSONToAuthResponse(string jsonData)
	 {
		AuthResponse authResponse = null;
		if(jsonData != null && jsonData.Length > 0)
		{
			JSONNode node = JSON.Parse(jsonData);
			authResponse = new AuthResponse();
			authResponse.UserName = node["username"].Value;
			authResponse.GarsaVikToken = node["garsaVikToken"].Value;
			// The sound and player-name flags change only when their keys are present; otherwise
			// the earlier static values remain.
			if(node["sd"] != null){
            	UserProperty.IsSoundEnable = node["sd"].AsBool;
			}
			if(node["pln"] != null){
				UserProperty.IsPlayerNameEnable = node["pln"].AsBool;
			}
			
			if(node["ul"] != null)
			{
				JSONArray unlockedScreensArray = node["ul"].AsArray;
				if(unlockedScreensArray != null && unlockedScreensArray.Count > 0)
				{
					// Stores the raw JSON text of the array, not a parsed list. An absent or empty
					// array leaves the previous value untouched.
					UserProperty.UnlocakedScreenLeagues = node["ul"].ToString();	
				}
			}

			authResponse.IP = node["lobbyConnect"]["lobbyserver"].Value;
			
			// The reply's tos flag means the terms are already accepted, so it is inverted: tos
			// true gives IsTOSRequiered false, and a missing key makes the terms required.
			if(node["tos"] != null)
			{
				TermsOfService.IsTOSRequiered = (!node["tos"].AsBool);
			}else
			{
				TermsOfService.IsTOSRequiered = true;
			}

			
			string portStr = node["lobbyConnect"]["lobbyport"].Value;
			// Port is set only when the string is non-empty; otherwise it keeps its default of 0.
			// A non-numeric string makes int.Parse throw, which aborts the whole parse.
			if(portStr != null && portStr.Length > 0)
			{
				authResponse.Port = (portStr == null) ? -1 : int.Parse(portStr);
			}
			authResponse.ZoneName = node["lobbyConnect"]["name"].Value;
			authResponse.AccountType = node["acctype"].Value;
			// The mode subtree is turned back into text and reparsed by UserAccessOrPlayMode. The
			// mode string is persisted only when it is non-empty.
			if(node["userPlayMode"] != null && node["userPlayMode"]["mode"] != null)
			{
				authResponse.UserPlayMode = UserAccessOrPlayMode.JSONToUserAccessOrPlayMode(node["userPlayMode"].ToString());
				if(authResponse.UserPlayMode != null && authResponse.UserPlayMode.Mode != null && authResponse.UserPlayMode.Mode.Length > 0)
				{
					PlayerPrefs.SetString("USER_PLAY_MODE", authResponse.UserPlayMode.Mode);
					PlayerPrefs.Save();
				}
			}
			
			if(node["userAccessMode"] != null && node["userAccessMode"]["mode"] != null)
			{
			    authResponse.UserAccessMode = UserAccessOrPlayMode.JSONToUserAccessOrPlayMode(node["userAccessMode"].ToString());
				if(authResponse.UserAccessMode != null && authResponse.UserAccessMode.Mode != null && authResponse.UserAccessMode.Mode.Length > 0)
				{
					PlayerPrefs.SetString("USER_ACCESS_MODE", authResponse.UserAccessMode.Mode);
					PlayerPrefs.Save();
				}
			}
			if(node["cltVariantlist"] != null)
			{
				AB_Testing.parseVariants(node["cltVariantlist"]);
			}
			
			// The list is kept on the instance and also saved as JSON text under PLAY_MODES, the
			// same key AlertToOptionalPlayMode writes.
			if(node["opm"] != null){
				JSONArray optionPlayModes = node["opm"].AsArray;
				if(optionPlayModes != null && optionPlayModes.Count > 0)
				{
					authResponse.opm = new List<string>();
					int i = 0;
					for(i =0;i < optionPlayModes.Count;i++){
						authResponse.opm.Add(optionPlayModes[i].Value);
					}
					PlayerPrefs.SetString("PLAY_MODES",node["opm"].AsArray.ToString());
					PlayerPrefs.Save();
				}
			}
			
			
			
			authResponse.Message = node["message"].Value;
			authResponse.Skin = node["skin"].Value;
			authResponse.Hdr = node["hdr"].Value;
			authResponse.Msg = node["msg"].Value;
			authResponse.External_Uuid = node["externalUuid"].Value;
			authResponse.Validemail = node["validemail"].AsBool;
			// AvUrl is overwritten only when av2 is present.
			if(node["av2"] != null)
			{
			    authResponse.AvUrl = node["av2"].Value;
			}
			authResponse.DisplayName = node["displayName"].Value;
			// The display name and avatar URL are cached in PlayerPrefs under UN and AV. Empty
			// values are only logged, so any earlier cached entries stay in place.
			if(authResponse.DisplayName != null && authResponse.DisplayName.Length > 0)
			{
				PlayerPrefs.SetString("UN", authResponse.DisplayName);
			}else{
				JalvabexUtils.Log("authResponse.DisplayName is null", (int)JalvabexUtils.LogLevel.INFO);
			}

			if(authResponse.AvUrl != null && authResponse.AvUrl.Length > 0)
			{
				PlayerPrefs.SetString("AV", authResponse.AvUrl);
			}else{
				JalvabexUtils.Log("authResponse.AvUrl is null", (int)JalvabexUtils.LogLevel.INFO);
			}
		}
		return authResponse;
	}
	
	/// <summary>
	/// Reads play modes from message.opm of an alert payload and returns them, or null when that
	/// array is missing or empty. It applies the same inverted tos rule as JSONToAuthResponse and
	/// persists the list under PLAY_MODES. Unlike JSONToAuthResponse, it parses the input without
	/// first checking for null or empty.
	/// </summary>
	public static List<string> AlertToOptionalPlayMode(string alertData)
	{
		List<string> optionPlayModeList = null;

		JSONNode mainNode = JSONNode.Parse(alertData);
		if(mainNode["tos"] != null)
		{
			TermsOfService.IsTOSRequiered = (!mainNode["tos"].AsBool);
		}else
		{
			TermsOfService.IsTOSRequiered = true;
		}
		if(mainNode["message"]["opm"] != null){
			JSONArray optionPlayModes = mainNode["message"]["opm"].AsArray;
			if(optionPlayModes != null && optionPlayModes.Count > 0)
			{
				optionPlayModeList = new List<string>();
				int i = 0;
				for(i =0;i < optionPlayModes.Count;i++){
					optionPlayModeList.Add(optionPlayModes[i].Value);
				}
				PlayerPrefs.SetString("PLAY_MODES",mainNode["message"]["opm"].AsArray.ToString());
				PlayerPrefs.Save();
			}
		}
		return optionPlayModeList;
	}
}
