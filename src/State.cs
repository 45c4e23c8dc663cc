/*
 * Converts a state's name and short name between JSON and a State object. The string overload
 * returns null for null input; otherwise it parses and delegates to the node overload, which
 * returns null for a null or empty node. ToJSON writes the same sn and ssn keys back.
 */
using SimpleJSON;

public class State
{
	private string sn;
	public string StateName
	{
		get{ return this.sn;}
		set{ this.sn = value;}
	}

	private string ssn;
	public string StateShortName
	{
		get{ return this.ssn;}
		set{ this.ssn = value;}
	}

	public static State Parse(string jsonData){
		if(jsonData == null)
			return null;
		
		JSONNode dataObject = JSON.Parse(jsonData);
		return Parse (dataObject);
	}

	public static State Parse(JSONNode jsonData){
		State user = null;
		
		if(jsonData == null)
			return user;
		
		if (jsonData != null && jsonData.Count > 0){
			user = new State();
			user.StateName = jsonData["sn"].Value;
			user.StateShortName = jsonData["ssn"].Value;
		}
		
		return user;
	}


	public JSONNode ToJSON (){
		JSONNode data = JSON.Parse ("{}");

		data.Add ("sn", StateName);
		data.Add ("ssn", StateShortName);

		return data;
	}

}
