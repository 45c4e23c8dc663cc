// Body of the chip purchase / add funds requests to the app server, read by HTTPManager from HTTPRequest.purchaseRequest.
using SimpleJSON;

namespace GarsaVik.Payment
{
	public class GarsaVikInAppPurchaseRequest
	{
		public string GarsaVikToken { get; set; }
		public string Provider { get; set; }
		public string PromoCode { get; set; }
		public string UserEmailID { get; set; }
		public string ServiceType { get; set; }
		public string AppIdentifier { get; set; }
		public string GameType { get; set; }
		public TransactionInfo TxnInfo { get; set; }

		/// <summary>
		/// Fields left null are not sent. The transaction goes under "txn", with the key names the
		/// purchase reply uses for it and the receipt keys of the billing plugin.
		/// </summary>
		public string ToJSON
		{
			get
			{
				JSONNode data = JSON.Parse("{}");
				Add(data, "garsaVikToken", GarsaVikToken);
				Add(data, "provider", Provider);
				Add(data, "promocode", PromoCode);
				Add(data, "email", UserEmailID);
				Add(data, "servicetype", ServiceType);
				Add(data, "appidentifier", AppIdentifier);
				Add(data, "gametype", GameType);
				if (TxnInfo != null)
				{
					JSONNode txn = JSON.Parse("{}");
					Add(txn, "txnrefid", TxnInfo.TxnRefId);
					Add(txn, "txnproductid", TxnInfo.TxnProductId);
					Add(txn, "order_id", TxnInfo.TxnId);
					Add(txn, "token", TxnInfo.TxnReceipt);
					Add(txn, "signature", TxnInfo.TxtSignature);
					Add(txn, "data", TxnInfo.TxnData);
					Add(txn, "amount", TxnInfo.TxnAmount);
					Add(txn, "cc", TxnInfo.TxnCurrencyCode);
					txn.Add("retry", TxnInfo.IsRetry ? "true" : "false");
					data.Add("txn", txn);
				}
				return data.ToString();
			}
		}

		static void Add(JSONNode data, string key, string value)
		{
			if (value != null)
				data.Add(key, value);
		}
	}
}
