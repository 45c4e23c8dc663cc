using System;
using System.Reflection;
using UnityEngine;
using GarsaVik;

namespace GarsaVik.Payment
{
	/// <summary>
	/// Holds display values for one top-up result as instance fields, while the pending purchase
	/// record is exposed through static properties backed by local preferences, so the record
	/// survives restarts and is shared by every instance.
	/// </summary>
	public class UserTransactionInfo
	{
		string added_value;
		string balance;
		string country;

		public UserTransactionInfo ()
		{

		}

		/// <summary>
		/// Property : Balance.
		/// Gets / Sets the current balance that the user should be informed
		/// </summary>
		public string Balance {
			get{
				return balance;
			}
			set {
				balance = value;
			}
		}

		/// <summary>
		/// Property : AddedValue.
		/// Gets / Sets the Added Value that the balance been topup.
		/// </summary>
		public string AddedValue {
			get{
				return added_value;
			}
			set {
				added_value = value;
			}
		}

		///<summary>
		/// Property : Country.
		/// Gets / Sets the country where user as aquired in game currecny
		/// </summary>
		public string Country {
			get{
				return country;
			}
			set {
				country = value;
			}
		}

		/// <summary>
		/// Property : ReferenceID.
		/// Gets / Sets the recored transaction's Reference ID
		/// </summary>
		public static string ReferenceID {
			get {

				// Routes to the chip slot only when InAppPurchase.Instance.Type equals BUY_CHIP;
				// any other type, null included, reads the fund top-up slot, so the value depends
				// on the type set at the moment of the call.
				string tid = string.Empty;

				if (TransactionType.BUY_CHIP.Equals(InAppPurchase.Instance.Type)) {
					tid = BuyChipReferenceID;

				} else {
					tid = AddFundReferenceID;
				}

				return tid;
			}
			set {

				// Writes to the slot picked by the current purchase type, so the type must be set
				// before storing a reference; changing it between write and read returns the other
				// slot's value.
				if (TransactionType.BUY_CHIP.Equals(InAppPurchase.Instance.Type)) {
					BuyChipReferenceID = value;
				} else {
					AddFundReferenceID = value;
				}
			}
		}

		/// <summary>
		/// Property : ProductID.
		/// Gets / Sets the recorded transaction's Product ID
		/// </summary>
		public static string ProductID {

			get {

				// Same chip-or-fund routing as ReferenceID; both flows keep separate product IDs
				// so one pending purchase never overwrites the other.
				string tpid = string.Empty;

				if (TransactionType.BUY_CHIP.Equals(InAppPurchase.Instance.Type)) {

					tpid = BuyChipProductID;

				} else {
					tpid = AddFundProductID;
				}

				return tpid;
			}
			set {

				if (TransactionType.BUY_CHIP.Equals(InAppPurchase.Instance.Type)) {
					BuyChipProductID = value;
				} else {
					AddFundProductID = value;
				}

			}
		}

		/// <summary>
		/// Property : Receipt.
		/// Gets / Sets the recorded transaction's Receipt
		/// </summary>
		public static string Receipt {

			get {

				// Reads the receipt of whichever flow the current purchase type selects; when
				// nothing is stored the preference read returns an empty string.
				string tr = string.Empty;

				if (TransactionType.BUY_CHIP.Equals(InAppPurchase.Instance.Type)) {

					tr = BuyChipReceipt;

				} else {
					tr = AddFundReceipt;
				}

				return tr;

			}
			set {
				// Passing null or an empty string clears the selected slot's receipt rather than
				// storing an empty value.
				if (TransactionType.BUY_CHIP.Equals(InAppPurchase.Instance.Type)) {
					BuyChipReceipt = value;
				} else {
					AddFundReceipt = value;
				}

			}
		}

		/// <summary>
		/// Property : ReceiptID.
		/// Gets / Sets the recorded transaction's Receipt ID
		/// </summary>
		public static string ReceiptID {

			get {
				
				// Receipt ID is kept apart from the receipt itself, under its own key per flow.
				string tid = string.Empty;
				
				if (TransactionType.BUY_CHIP.Equals(InAppPurchase.Instance.Type)) {
					
					tid = BuyChipReceiptID;
					
				} else {
					tid = AddFundReceiptID;
				}
				
				return tid;
				
			}
			set {
				
				if (TransactionType.BUY_CHIP.Equals(InAppPurchase.Instance.Type)) {
					BuyChipReceiptID = value;
				} else {
					AddFundReceiptID = value;
				}
				
			}
		}

		/// <summary>
		/// Property : ReceiptStatus.
		/// Gets / Sets the recorded transaction's Receipt's status
		/// </summary>
		public static string ReceiptStatus {

			get {
				
				// Status is stored as text per flow, so a pending chip purchase and a pending
				// top-up can each keep their own state.
				string ts = string.Empty;
				
				if (TransactionType.BUY_CHIP.Equals(InAppPurchase.Instance.Type)) {
					
					ts = BuyChipReceiptStatus;
					
				} else {
					ts = AddFundReceiptStatus;
				}
				
				return ts;
				
			}
			set {
				
				if (TransactionType.BUY_CHIP.Equals(InAppPurchase.Instance.Type)) {
					BuyChipReceiptStatus = value;
				} else {
					AddFundReceiptStatus = value;
				}
				
			}
		}

		/// <summary>
		/// Property : Data.
		/// Gets / Sets the recorded transaction's Data
		/// </summary>
		public static  string Data {

			get {

				// Selects the data slot by the current purchase type; a caller that switches type
				// mid-flow reads the other flow's data.
				string td = string.Empty;

				if (TransactionType.BUY_CHIP.Equals(InAppPurchase.Instance.Type)) {

					td = BuyChipData;

				} else {
					td = AddFundData;
				}

				return td;


			}
			set {

				if (TransactionType.BUY_CHIP.Equals(InAppPurchase.Instance.Type)) {
					BuyChipData = value;
				} else {
					AddFundData = value;
				}

			}
		}

		/// <summary>
		/// Property : BuyChipReferenceID.
		/// Gets / Sets the recorded transaction's Reference ID by PlayerPref
		/// </summary>
		public static string BuyChipReferenceID {

			get  {

				// Logs the stored value on every read, so reading a receipt or data property also
				// writes its contents to the log.
				JalvabexUtils.Log ("["+MethodBase.GetCurrentMethod().Name+"] = " + PlayerPrefs.GetString ("TRID"), 300);
				
				return PlayerPrefs.GetString ("TRID");
			}
			set  {

				// Null or empty deletes the key, so a later read returns an empty string, the same
				// as never having stored anything; an empty string cannot be kept as a value.
				if (string.IsNullOrEmpty(value)){
					// Deletes only when the key exists; setting empty on an already cleared slot
					// does nothing.
					if (PlayerPrefs.HasKey("TRID")) {
						PlayerPrefs.DeleteKey ("TRID");
					}
				}else{
					PlayerPrefs.SetString ("TRID", value);
				}


			}
		}

		/// <summary>
		/// Property : BuyChipProductID.
		/// Gets / Sets the recorded transaction's Product ID by PlayerPref
		/// </summary>
		public static  string BuyChipProductID {
			
			get  {
				
				// Keys here ("TPID") must stay distinct from the fund keys ("AFTPID"); renaming a
				// key loses any pending purchase saved under the old one.
				JalvabexUtils.Log ("["+MethodBase.GetCurrentMethod().Name+"] = " + PlayerPrefs.GetString ("TPID"), 300);
				return PlayerPrefs.GetString ("TPID");
			}
			set  {

				if (string.IsNullOrEmpty(value)){
					if (PlayerPrefs.HasKey("TPID")) {
						PlayerPrefs.DeleteKey ("TPID");
					}
				}else{
					PlayerPrefs.SetString ("TPID", value);
				}

			}
		}

		/// <summary>
		/// Property : BuyChipReceipt.
		/// Gets / Sets the recorded transaction's Receipt by PlayerPref
		/// </summary>
		public static string BuyChipReceipt {
			get  {
				
				// The full receipt string goes to the log through this call.
				JalvabexUtils.Log ("["+MethodBase.GetCurrentMethod().Name+"] = " + PlayerPrefs.GetString ("TR"), 300);
				
				return PlayerPrefs.GetString ("TR");
			}
			set  {

				if (string.IsNullOrEmpty(value)){
					if (PlayerPrefs.HasKey("TR")) {
						PlayerPrefs.DeleteKey ("TR");
					}
				}else{
					PlayerPrefs.SetString ("TR", value);
				}

			}
		}

		/// <summary>
		/// Property : BuyChipReceiptID.
		/// Gets / Sets the recorded transaction's Receipt ID by PlayerPref
		/// </summary>
		public static string BuyChipReceiptID {
			
			get  {
				
				JalvabexUtils.Log ("["+MethodBase.GetCurrentMethod().Name+"] = " + PlayerPrefs.GetString ("TID"), 300);
				
				return PlayerPrefs.GetString ("TID");
			}
			set  {

				// Clearing the receipt ID does not clear the other fields; each property must be
				// emptied to drop a whole pending record.
				if (string.IsNullOrEmpty(value)){
					if (PlayerPrefs.HasKey("TID")) {
						PlayerPrefs.DeleteKey ("TID");
					}
				}else{
					PlayerPrefs.SetString ("TID", value);
				}

			}
		}

		/// <summary>
		/// Property : BuyChipReceiptStatus.
		/// Gets / Sets the recorded transaction's Receipt status by PlayerPref
		/// </summary>
		public static string BuyChipReceiptStatus {
			get  {
				
				JalvabexUtils.Log ("["+MethodBase.GetCurrentMethod().Name+"] = " + PlayerPrefs.GetString ("TUS"), 300);
				
				return PlayerPrefs.GetString ("TUS");
			}
			set  {

				// An empty status is treated as no status and removes the key.
				if (string.IsNullOrEmpty(value)){
					if (PlayerPrefs.HasKey("TUS")) {
						PlayerPrefs.DeleteKey ("TUS");
					}
				}else{
					PlayerPrefs.SetString ("TUS", value);
				}

			}
		}

		/// <summary>
		/// Property : BuyChipData.
		/// Gets / Sets the recorded transaction's Data by PlayerPref
		/// </summary>
		public static string BuyChipData {

			get {

				JalvabexUtils.Log ("["+MethodBase.GetCurrentMethod().Name+"] = " + PlayerPrefs.GetString ("TD"), 300);
				
				return PlayerPrefs.GetString ("TD");

			}
			set {

				// Setting null or empty removes the stored data instead of saving an empty string.
				if (string.IsNullOrEmpty(value)){
					if (PlayerPrefs.HasKey("TD")) {
						PlayerPrefs.DeleteKey ("TD");
					}
				}else{
					PlayerPrefs.SetString ("TD", value);
				}

			}
		}


		/// <summary>
		/// Property : AddFundReferenceID.
		/// Gets / Sets the recorded transaction's Reference ID by PlayerPref
		/// </summary>
		public static string AddFundReferenceID {
			
			// The fund top-up keys carry an "AF" prefix in front of the matching chip key, for
			// example "TRID" becomes "AFTRID".
			get  {
				
				JalvabexUtils.Log ("["+MethodBase.GetCurrentMethod().Name+"] = " + PlayerPrefs.GetString ("AFTRID"), 300);
				
				return PlayerPrefs.GetString ("AFTRID");
			}
			set  {
								// Same clear-on-empty rule as the chip slots: null or empty
								// deletes the key, anything else overwrites it.
								if (string.IsNullOrEmpty(value)){
									if (PlayerPrefs.HasKey("AFTRID")) {
											PlayerPrefs.DeleteKey ("AFTRID");
									}
								}else{
									PlayerPrefs.SetString ("AFTRID", value);
								}
			}
		}
		
		/// <summary>
		/// Property : AddFundProductID.
		/// Gets / Sets the recorded transaction's Product ID by PlayerPref
		/// </summary>
		public static  string AddFundProductID {
			
			get  {
				
				JalvabexUtils.Log ("["+MethodBase.GetCurrentMethod().Name+"] = " + PlayerPrefs.GetString ("AFTPID"), 300);
				return PlayerPrefs.GetString ("AFTPID");
			}
			set  {
								// Clearing the product ID leaves the other fund fields in place.
								if (string.IsNullOrEmpty(value)){
										if (PlayerPrefs.HasKey("AFTPID")) {
												PlayerPrefs.DeleteKey ("AFTPID");
										}
								}else{
									PlayerPrefs.SetString ("AFTPID", value);
								}
				
			}
		}
		
		/// <summary>
		/// Property : AddFundReceipt.
		/// Gets / Sets the recorded transaction's Receipt by PlayerPref
		/// </summary>
		public static string AddFundReceipt {
			get  {
				
				JalvabexUtils.Log ("["+MethodBase.GetCurrentMethod().Name+"] = " + PlayerPrefs.GetString ("AFTR"), 300);
				
				return PlayerPrefs.GetString ("AFTR");
			}
			set  {
								// Null or empty removes the stored receipt for the fund flow.
								if (string.IsNullOrEmpty(value)){
										if (PlayerPrefs.HasKey("AFTR")) {
												PlayerPrefs.DeleteKey ("AFTR");
										}
								}else{
									PlayerPrefs.SetString ("AFTR", value);
								}
						
						
			}
		}
		
		/// <summary>
		/// Property : AddFundReceiptID.
		/// Gets / Sets the recorded transaction's Receipt ID by PlayerPref
		/// </summary>
		public static string AddFundReceiptID {
			
			get  {
				
				JalvabexUtils.Log ("["+MethodBase.GetCurrentMethod().Name+"] = " + PlayerPrefs.GetString ("AFTID"), 300);
				
				return PlayerPrefs.GetString ("AFTID");
			}
			set  {
				// Clear-on-empty, as for the other fund keys.
				if (string.IsNullOrEmpty(value)){
					if (PlayerPrefs.HasKey("AFTID")) {
						PlayerPrefs.DeleteKey ("AFTID");
					}
				}else{
					PlayerPrefs.SetString ("AFTID", value);
				}
			}
		}
		
		/// <summary>
		/// Property : AddFundReceiptStatus.
		/// Gets / Sets the recorded transaction's Receipt status by PlayerPref
		/// </summary>
		public static string AddFundReceiptStatus {
			get  {
				
				JalvabexUtils.Log ("["+MethodBase.GetCurrentMethod().Name+"] = " + PlayerPrefs.GetString ("AFTUS"), 300);
				
				return PlayerPrefs.GetString ("AFTUS");
			}
			set  {
				// An empty status removes the key instead of storing an empty value.
				if (string.IsNullOrEmpty(value)){
					if (PlayerPrefs.HasKey("AFTUS")) {
						PlayerPrefs.DeleteKey ("AFTUS");
					}
				}else{
					PlayerPrefs.SetString ("AFTUS", value);
				}
			}
		}
		
		/// <summary>
		/// Property : AddFundData.
		/// Gets / Sets the recorded transaction's Data by PlayerPref
		/// </summary>
		public static string AddFundData {
			
			get {
				
				// Logs the stored data on each read, like the chip getter.
				JalvabexUtils.Log ("["+MethodBase.GetCurrentMethod().Name+"] = " + PlayerPrefs.GetString ("AFTD"), 300);
				
				return PlayerPrefs.GetString ("AFTD");
				
			}
			set {
				
				// Null or empty deletes the fund data key; a later read returns an empty string.
				if (string.IsNullOrEmpty(value)){
					if (PlayerPrefs.HasKey("AFTD")) {
						PlayerPrefs.DeleteKey ("AFTD");
					}
				}else{
					PlayerPrefs.SetString ("AFTD", value);
				}
				
			}
		}
	}
}
