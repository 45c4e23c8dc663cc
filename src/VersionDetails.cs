/*
 * Parses the startup reply that bundles version-update data, the login response and an alert,
 * building each part with its own parser. The nested VersionUpdate reads the forced-update flag
 * and its message.
 */
using GarsaVik.Auth.Request;

public class VersionDetails{


	public VersionUpdate  VersionUpdateDetails;
	public AuthResponse AuthResponse;
	public GarsaVik.Notifications.AlertDialogInfo AlertInfo;
	public bool IsClickTrackingEnabled = true; // default
	public bool IsDataCollectionEnabled = true; //default
	
	public VersionDetails(string JSONData)
	{
		SimpleJSON.JSONNode node = SimpleJSON.JSONNode.Parse(JSONData);

		if (node["versionupdate"] != null)
		{
			VersionUpdateDetails = new VersionDetails.VersionUpdate(node["versionupdate"].ToString());
		}
		if (node["loginresponse"] != null)
		{
			AuthResponse = global::AuthResponse.JSONToAuthResponse(node["loginresponse"].ToString());
		}

		// The same loginresponse subtree is parsed a second time, here as alert dialog info.
		if (node["loginresponse"] != null)
		{
			AlertInfo = GarsaVik.Notifications.AlertDialog.ParseFromJSONMessage(node["loginresponse"].ToString());
		}


		// Runs after JSONToAuthResponse, which also sets IsTOSRequiered from loginresponse. This
		// top-level tos therefore wins, and when it is absent the terms end up required even if
		// the login response said otherwise.
		if(node["tos"] != null)
		{
			TermsOfService.IsTOSRequiered = (!node["tos"].AsBool);
		}else
		{
			TermsOfService.IsTOSRequiered = true;
		}

	}
	
	public class VersionUpdate{
		
		public bool ForceUpdate;
		public GarsaVik.Notifications.AlertDialogInfo Message;

		public VersionUpdate(string JSONData){

			// Null or empty input leaves ForceUpdate false and Message null.
			if (string.IsNullOrEmpty (JSONData)) {
				
				return;
			}

			SimpleJSON.JSONNode node = SimpleJSON.JSONNode.Parse(JSONData);

			if (node["forceupdate"] != null)
			{
				ForceUpdate = node["forceupdate"].AsBool;
			}
			
			if (node["message"] != null)
			{
				Message  = GarsaVik.Notifications.AlertDialog.ParseFromJSONMessage(node["message"].ToString());
			}

		}
	}

}
