/*
 * Builds the purchase request sent to the billing plugin as JSON, and rebuilds receipts from the
 * plugin's purchase JSON. The caller sets the reference id, account id, products and receipts.
 * ToJsonString bundles the two ids into a base64 JSON payload attached to every product and
 * receipt. AddReceipt(string) reverses this, decoding the payload to restore TxnRefId and
 * TxnUserAccount, so the ids travel with the purchase and come back in its receipt.
 */
using System.Collections.Generic;
using SimpleJSON;

namespace GarsaVik.Payment.Plugin
{
	public class InAppPurchaseRequest
	{
		#region Private Properties
		private string txnRefId;
		private string userAccountId;
		
		private List<ProductInfo> products;
		private List<TransactionInfo> receipts;
		
		private bool bcard;
		#endregion
		
		#region Constructors
		public InAppPurchaseRequest()
		{
		}
		
		public InAppPurchaseRequest(string jsonString)
		{
			if(jsonString == null || jsonString.Length <= 0)
			{
				return;
			}
		}
		#endregion
		
		#region Properties
		
		/// <summary>
		/// Sets/Gets transaction reference id.
		/// </summary>
		/// <value>The transaction referenece.</value>
		public string TransactionReferenceId
		{
			get
			{
				return txnRefId;
			}
			set
			{
				txnRefId = value;
			}
		}
		
		/// <summary>
		/// Sets/Gets user account id.
		/// </summary>
		/// <value>The user account.</value>
		public string UserAccountId
		{
			get
			{
				return userAccountId;
			}
			set
			{
				userAccountId = value;
			}
		}
		
		/// <summary>
		/// Sets/Gets valid/invalid products.
		/// </summary>
		/// <value>The products.</value>
		public List<ProductInfo> Products
		{
			get
			{
				return products;
			}
			set
			{
				products = value;
			}
		}
		
		/// <summary>
		/// Sets/Gets transaction receipt.
		/// </summary>
		/// <value>The transaction receipt.</value>
		public List<TransactionInfo> Receipts
		{
			get
			{
				return receipts;
			}
			set
			{
				receipts = value;
			}
		}
		
		/// <summary>
		/// Sets/Gets is business card enabled.
		/// </summary>
		/// <value><c>true</c> if business card; otherwise, <c>false</c>.</value>
		public bool IsBusinessCardEnabled
		{
			get
			{
				return bcard;
			}
			set
			{
				bcard = value;
			}
		}
		
		#endregion
		
		#region Public Methods
		
		/// <summary>
		/// Adds valid product.
		/// </summary>
		/// <param name="product">Product.</param>
		public bool AddProduct(ProductInfo product)
		{
			// A null product is rejected with false. The list is created on the first add, so
			// Products stays null until then. Duplicates are kept.
			if(product == null)
			{
				return false;
			}
			
			if(products == null)
			{
				products = new List<ProductInfo>();
			}
			
			products.Add(product);

			return true;
		}
		
		/// <summary>
		/// Adds transaction info.
		/// </summary>
		/// <param name="transactionInfo">Transaction info.</param>
		public bool AddReceipt(TransactionInfo transactionInfo)
		{
			// Same rules as AddProduct: a null entry is rejected and the list is created on the
			// first add.
			if(transactionInfo == null)
			{
				return false;
			}
			
			if(receipts == null)
			{
				receipts = new List<TransactionInfo>();
			}
			
			receipts.Add(transactionInfo);

			return true;
		}
		
		/// <summary>
		/// Adds transaction info.
		/// </summary>
		/// <returns>The receipt.TransactionInfo</returns>
		/// <param name="transactionInfo">Transaction info.</param>
		public bool AddReceipt(string transactionInfo)
		{
			if(transactionInfo == null || transactionInfo.Length < 0)
			{
				return false;
			}
			
			JSONNode p = JSONNode.Parse(transactionInfo);
			// Text that does not parse to a non-empty object returns false and adds nothing. The
			// keys read here match the ones ToJsonString writes for receipts.
			if(p != null && p.Count > 0)
			{
				TransactionInfo txnInfo = new TransactionInfo();
				txnInfo.TxnType = p["type"].Value;
				txnInfo.TxnId = p["order_id"].Value;
				txnInfo.TxnProductId = p["product_id"].Value;
				txnInfo.TxnDate = p["purchase_time"].Value;
				txnInfo.TxnReceipt = p["token"].Value;
				txnInfo.TxnProductName = p["product_name"].Value;
				txnInfo.TxtStatus = p["purchase_state"].Value;
				txnInfo.TxtSignature = p["signature"].Value;
				
				if(p["payload"] != null)
				{
					// The payload is base64 text holding a JSON object with ref_id and user_id,
					// the same form ToJsonString produces.
					string e = JalvabexUtils.Base64Decode((string)p["payload"]);
					if(e != null && e.Length > 0)
					{
						JSONNode r = SimpleJSON.JSONNode.Parse(e);
						if(r != null && r.Count > 0)
						{
							if(r["ref_id"] != null)
							{
								txnInfo.TxnRefId = r["ref_id"].Value;
							}
							if(r["user_id"] != null)
							{
								txnInfo.TxnUserAccount = r["user_id"].Value;
							}
						}
					}
				}
				// The whole raw purchase JSON is kept alongside the extracted fields.
				txnInfo.TxnData = p.ToString();
				AddReceipt(txnInfo);
				
				return true;
			}
			
			return false;
		}
		
		#endregion
		
		#region Convertor
		
		/// <summary>
		/// Used for json string.
		/// </summary>
		/// <value>The to json string.</value>
		public string ToJsonString
		{
			get
			{
				JSONNode jObject = JSONNode.Parse ("{}");
				string encodedAccountRef = null;
				// The payload is made only when both ids are set. For example, ref "R1" and user
				// "U9" give {"ref_id":"R1","user_id":"U9"} in base64, and that one string is added
				// to every product and receipt.
				if(TransactionReferenceId != null && UserAccountId != null)
				{
					// Add account ref
					JSONNode jAccRef = SimpleJSON.JSONNode.Parse("{}");
					jAccRef.Add("ref_id", TransactionReferenceId);
					jAccRef.Add("user_id", UserAccountId);
					encodedAccountRef = JalvabexUtils.Base64Encode(jAccRef.ToString());
				}
				
				// Written as the string "true" or "false", not as a JSON boolean.
				jObject.Add("business_card", IsBusinessCardEnabled ? "true" : "false");
				if(Products != null && Products.Count > 0)
				{
					// Add Products
					JSONNode jArrayProducts = JSONNode.Parse("[]");
					foreach(var product in Products)
					{
						JSONNode jProduct = JSONNode.Parse("{}");
						// Null fields are left out rather than written as null. The products key
						// appears only when at least one product exists.
						if(product.ProductId != null)
							jProduct.Add("product_id", product.ProductId);
						if(product.Title != null)
							jProduct.Add("title", product.Title);
						if(product.Price != null)
							jProduct.Add("price", product.Price);
						if(product.Description != null)
							jProduct.Add("description", product.Description);
						if(product.CurrencySymbol != null)
							jProduct.Add("currency_symbol", product.CurrencySymbol);
						if(product.CurrencyCode != null)
							jProduct.Add("currency_code", product.CurrencyCode);
						if(product.Type != null)
							jProduct.Add("type", product.Type);
						if(encodedAccountRef != null)
							jProduct.Add("payload", encodedAccountRef);
						jArrayProducts.Add(jProduct);
					}
					if(jArrayProducts != null)
						jObject.Add("products", jArrayProducts);
					
				}
				
				if(Receipts != null && Receipts.Count > 0)
				{
					// Add Receipts
					JSONNode jArrayTransactions = JSONNode.Parse("[]");
					foreach(TransactionInfo receipt in Receipts)
					{
						JSONNode jReceipt = JSONNode.Parse("{}");
						// TxnRefId, TxnUserAccount and TxnData are not written directly; the ids
						// go only through the payload.
						if(receipt.TxnType != null)
							jReceipt.Add("type", receipt.TxnType);
						if(receipt.TxnId != null)
							jReceipt.Add("order_id", receipt.TxnId);
						if(receipt.TxnProductName != null)
							jReceipt.Add("product_name", receipt.TxnProductName);
						if(receipt.TxnProductId != null)
							jReceipt.Add("product_id", receipt.TxnProductId);
						if(receipt.TxnDate != null)
							jReceipt.Add("purchase_time", receipt.TxnDate);
						if(receipt.TxtStatus != null)
							jReceipt.Add("purchase_state", receipt.TxtStatus);
						if(receipt.TxnReceipt != null)
							jReceipt.Add("token", receipt.TxnReceipt);
						if(receipt.TxtSignature != null)
							jReceipt.Add("signature", receipt.TxtSignature);
						if(encodedAccountRef != null)
							jReceipt.Add("payload", encodedAccountRef);
						
						if(jReceipt != null) {
							jArrayTransactions.Add(jReceipt);
						}
					}
					if(jArrayTransactions != null) {
						jObject.Add("receipts", jArrayTransactions);
					}
				}
				return jObject.ToString();
			}
		}
		
		#endregion
	}
}
