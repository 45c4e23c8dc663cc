/*
 * Builds JSON request bodies for authentication calls with SimpleJSON and parses two small
 * responses back into objects. AuthRequest.ToJSON writes only the fields that are set, renaming
 * several on the way, and nests credentials, GPS, transactions and play mode as sub-objects or
 * arrays; CidverificationRequest does the same for a single cid. The static JSONTo helpers return
 * null for null or empty input and otherwise fill only the properties whose keys are present.
 */
using System;
using System.Collections.Generic;
using UnityEngine ;
using SimpleJSON;
using GarsaVik.Payment;

namespace GarsaVik.Auth.Request{
public class AuthRequest {
	public string username;
	public string useremail;
	public string garsaVikToken ;
	public List<Credential> credential;
	public string provider;
	public string skin;
	public string network;
	public GPS gps;
	public string udid;
	public TransactionInfo txnInfo;
	public List<TransactionInfo> txnReconcile;
	public string isLocationEnabled;
	public UserAccessOrPlayMode userPlayMode;
	public string zipCode;
	public string appIdentity;
	public string pnToken;
	public string cid;
	public string dob;
	public string AppVersion;
	public string guestemail;
	/// <summary>
	/// appIdentity is set only when the flag is true; it is sent under the key appIden.
	/// </summary>
	public AuthRequest(bool isAppidentifierRequiered) {

		if(isAppidentifierRequiered) {
			appIdentity = "RINGITGOLD";
		}
	}
	/// <summary>
	/// Each read builds a new object, so clientIdentity, taken from the current time in
	/// milliseconds, differs between two reads; unset (null) fields are omitted rather than sent as
	/// null.
	/// </summary>
	public string ToJSON {
		get {
			JSONNode authRequest = JSON.Parse("{}");
			JSONNode txn = JSON.Parse("{}");

			if(username != null) {
				authRequest.Add("username", username);
			}
			if(useremail != null) {
				authRequest.Add("useremail",useremail);
			}
			if(garsaVikToken != null) {
				authRequest.Add("garsaVikToken", garsaVikToken);
			}
			if(credential != null) {
				JSONNode credFieldArr = JSON.Parse("[]");
				
				foreach(Credential cred in credential) {
					JSONNode credField = JSON.Parse("{}");
					
					credField.Add("type",cred.CredentialType);
					credField.Add("value",cred.CredentialValue);
					// type and value are written for every credential, but newpwd only when it is
					// non-empty.
					if(cred.NewPwd != null && (cred.NewPwd.Length > 0)) {
						credField.Add("newpwd",cred.NewPwd);
					}
					credFieldArr.Add(credField);
				}
				authRequest.Add("credential",credFieldArr);
			}
			if(provider != null) {
				authRequest.Add("provider",provider);
			}
			if(skin != null) {
				authRequest.Add("skin",skin);
			}
			authRequest.Add("clientIdentity","AND_SA-" + JalvabexUtils.GetCurrentTimeInMilliseconds());
			if(gps != null) {
				JSONNode gpsField = JSON.Parse("{}");

				gpsField.Add("latitude",gps.latitude);
				gpsField.Add("longitude",gps.longitude);
				authRequest.Add("gps",gpsField);
			}
			if(udid != null) {
				authRequest.Add("udid",udid);
			}
			if(txnInfo != null) {
				if(txnInfo.TxnRefId != null) {
					txn.Add("txnrefid", txnInfo.TxnRefId);
				}
				if(txnInfo.TxnProductId != null) {
					txn.Add("txnproductid", txnInfo.TxnProductId);
				}
				if(txnInfo.TxnId != null) {
					txn.Add("txnid", txnInfo.TxnId);
				}
				if(txnInfo.TxnReceipt != null) {
					txn.Add("txnreceipt", txnInfo.TxnReceipt);
				}
				if(txnInfo.TxnData != null) {
					txn.Add("txndata", txnInfo.TxnData);
				}
				// isretry is written only when TxnData is set, and the txn object is attached only
				// if at least one key was written, so a TransactionInfo with every field null adds
				// nothing.
				if(txnInfo.TxnData != null) {
					txn.Add("isretry", (txnInfo.IsRetry) ? "true" : "false");
				}
				if(txn.Count > 0) {
					authRequest.Add("txn",txn);
				}
			}
			// Null entries and entries that yield no keys are skipped, and the array is left out
			// when nothing remains, e.g. a list of two nulls sends no txnReconcile.
			if(txnReconcile != null && txnReconcile.Count > 0) {
				JSONNode txnReconcileJSONArry = JSON.Parse("[]");
				foreach(TransactionInfo txnInfo in txnReconcile) {
					if(txnInfo != null) {
						JSONNode txnInfoJSON = JSON.Parse("{}");
						if(txnInfo.TxnRefId != null) {
							txnInfoJSON.Add("txnrefid", txnInfo.TxnRefId);
						}
						if(txnInfo.TxnProductId != null) {
							txnInfoJSON.Add("txnproductid", txnInfo.TxnProductId);
						}
						if(txnInfo.TxnId != null) {
							txnInfoJSON.Add("txnid", txnInfo.TxnId);
						}
						if(txnInfo.TxnReceipt != null) {
							txnInfoJSON.Add("txnreceipt", txnInfo.TxnReceipt);
						}
						if(txnInfo.TxnData != null) {
							txnInfoJSON.Add("txndata", txnInfo.TxnData);
						}
						if(txnInfo.TxnData != null) {
							txnInfoJSON.Add("isretry", (txnInfo.IsRetry) ? "true" : "false");
						}
						if(txnInfoJSON.Count > 0) {
							txnReconcileJSONArry.Add(txnInfoJSON);
						}
					}
				}
				if(txnReconcileJSONArry.Count > 0) {
					authRequest.Add("txnReconcile",txnReconcileJSONArry);
				}
			}
			// The play mode is sent only when Mode is set; message is optional inside it.
			if(userPlayMode != null && userPlayMode.Mode != null) {
				JSONNode playModeJSON = JSON.Parse("{}");
				if(userPlayMode.Mode != null) {
					playModeJSON.Add("mode",userPlayMode.Mode);
				}
				if(userPlayMode.Message != null) {
					playModeJSON.Add("message",userPlayMode.Message);
				}
				authRequest.Add("userPlayMode",playModeJSON);
			}
			if(isLocationEnabled != null) {
				// Only the exact strings true and false are sent; any other value, such as TRUE,
				// is dropped.
				if(isLocationEnabled.Equals("true") || isLocationEnabled.Equals("false")) {
					authRequest.Add("isLocationEnabled",isLocationEnabled);
				}
			}

			
			if(zipCode != null) {
				authRequest.Add("zip",zipCode);
			}
			if(appIdentity != null) {
				authRequest.Add("appIden",appIdentity);
			}
			if(pnToken != null) {
				authRequest.Add("pnToken",pnToken);
			}
			if(cid != null) {
				authRequest.Add("cid",cid);
			}
			if(dob != null) {
				authRequest.Add("dob",dob);
			}
			if(AppVersion != null) {
				authRequest.Add("appversion",AppVersion);
			}
			// guestemail is written under the same useremail key as useremail.
			if(guestemail != null) {
				authRequest.Add("useremail",guestemail);
			}

			return authRequest.ToString();
		}
	}
}



public class CidverificationRequest{

	public string cid;

	public CidverificationRequest(){

	}

		/// <summary>
		/// Wraps the public cid field, which ToJSON reads through this property and omits when
		/// null.
		/// </summary>
		public string Cid{

		get{
			return cid;
		}
		set{
			cid = value;
		}
	}

	public string ToJSON {
		get {
			JSONNode CidVerification = JSON.Parse("{}");
			
			
			if(Cid != null) {
				CidVerification.Add("cid",Cid);
			}
			
			
			return CidVerification.ToString();
		}
	}

}

/// <summary>
/// Holds a cid verification reply; each property is read from the short JSON key it stores (md,
/// dob, dobd, ctxt).
/// </summary>
public class CidverificationResponse{

	private bool md;
	private int dob;
	private string dobd;
	private string ctxt;
	public CidverificationResponse(){

	}

	public bool MoreDate{
		
		get{
			return md;
		}
		set{
			md = value;
		}
	}
	public int DateOfBirth {
		
		get{
			return dob;
		}
		
		set{
			dob = value;
		}
	}

	public string DateOfBirthDescription{
		
		get {
			return dobd;
		}
		set {
			dobd = value;
		}

	}

	public string ConfirmationText{
		
		get {
			return ctxt;
		}
		set {
			ctxt = value;
		}
		
	}
	/// <summary>
	/// Returns null for null or empty input; otherwise a new object in which a key absent from the
	/// JSON leaves its property at the default, false, 0 or null. dob is read as an integer.
	/// </summary>
	public static CidverificationResponse JSONToCidVerification(string jsonData) {
		CidverificationResponse cidveriObj = null;
		
		if(jsonData != null && jsonData.Length > 0) {

			cidveriObj = new CidverificationResponse();
			JSONNode jsonObj = JSON.Parse(jsonData);
			if(jsonObj != null) {
				if(jsonObj["md"] != null) {
					cidveriObj.MoreDate = jsonObj["md"].AsBool;
				}
				if(jsonObj["dob"] != null) {
					cidveriObj.DateOfBirth = jsonObj["dob"].AsInt;
				}
				if(jsonObj["dobd"] != null) {
					cidveriObj.DateOfBirthDescription = jsonObj["dobd"].Value;
				}
				if(jsonObj["ctxt"] != null) {
					cidveriObj.ConfirmationText = jsonObj["ctxt"].Value;
				}
			
			}
		}
		return cidveriObj;
	}

}

public class Credential {
	private string type;
	private string value;
	private string newpwd;
	public Credential() {
	}
	public string CredentialType {
		get {
			return type;
		}
		set {
			type = value;
		}
	}
	public string CredentialValue {
		get {
			return value;
		}
		set {
			this.value = value;
		}
	}
	public string NewPwd {
		get {
			return newpwd;
		}
		set {
			newpwd = value;
		}
	}
	/// <summary>
	/// Same pattern as JSONToCidVerification: null for null or empty input, and only keys present
	/// in the JSON overwrite the null defaults.
	/// </summary>
	public static Credential JSONToCredential(string jsonData) {
		Credential credObj = null;
		
		if(jsonData != null && jsonData.Length > 0) {
			credObj = new Credential();
			
			JSONNode jsonObj = JSON.Parse(jsonData);
			if(jsonObj != null) {
				if(jsonObj["type"] != null) {
					credObj.CredentialType = jsonObj["type"].Value;
				}
				if(jsonObj["value"] != null) {
					credObj.CredentialValue = jsonObj["value"].Value;
				}
				if(jsonObj["newpwd"] != null) {
					credObj.NewPwd = jsonObj["newpwd"].Value;
				}
			}
		}
		return credObj;
	}
}
/// <summary>
/// Provider and skin IDs use the same string for each sign-in network.
/// </summary>
public class AuthDataConstants {
	public const string PROVIDER_ID_FACEBOOK = "FB";
	public const string PROVIDER_ID_GOOGLE = "G+";
	public const string PROVIDER_ID_TWITTER = "TWT";
	public const string PROVIDER_ID_GARSAVIK = "GARSAVIK";
	public const string PROVIDER_ID_GUEST = "GUST";
	public const string SKIN_ID_FACEBOOK = "FB";
	public const string SKIN_ID_GOOGLE = "G+";
	public const string SKIN_ID_TWITTER = "TWT";
	public const string SKIN_ID_GARSAVIK = "GARSAVIK";
	public const string SKIN_ID_GUEST = "GUST";
}	
/// <summary>
/// Coordinates are kept as strings and ToJSON copies them unchanged into the gps object.
/// </summary>
public class GPS {
	public string latitude;
	public string longitude;
	public GPS() {
	}
}
}
