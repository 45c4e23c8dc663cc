/*
 * Turns the JSON that the billing plugin returns into typed fields. The constructor reads
 * response_type, status_code and message. It then maps products.valid to ProductInfo,
 * products.invalid to id strings and products.receipts to TransactionInfo, decoding each base64
 * payload back into ref and user ids. A single txn object becomes one more receipt. Lists are
 * created only when their first item is added, so sections that are absent leave them null.
 */
using System.Collections.Generic;
using SimpleJSON;

namespace GarsaVik.Payment.Plugin
{
	public class InAppPurchaseResponse
	{
		#region Private Properties
		
		private int responseType;
		private int statusCode;
		private string message;

		private List<ProductInfo> validProducts;
		private List<string> inValidProducts;
		private List<TransactionInfo> receipts;
		
		#endregion

		#region Constructors
			
		public InAppPurchaseResponse()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Payment.Plugin.InAppPurchaseResponse"/> class.
		/// </summary>
		/// <param name="jsonString">Json string.</param>
		public InAppPurchaseResponse(string jsonString)
		{
			// Null or empty input leaves the defaults: codes of 0 and null message and lists.
			if(jsonString == null || jsonString.Length <= 0)
			{
				return;
			}
			
			SimpleJSON.JSONNode result = SimpleJSON.JSONNode.Parse(jsonString);
			if(result != null && result.Count > 0)
			{
				// Missing or non-numeric values read as 0 through AsInt.
				ResponseType = result["response_type"].AsInt;
				StatusCode = result["status_code"].AsInt;
				if(result["message"] != null)
				{
					Message = result["message"].Value;
				}
				if(result["products"] != null)
				{
					if(result["products"]["valid"] != null)
					{
						// Each valid entry fills six fields; type is not read here even though the
						// request writes it.
						SimpleJSON.JSONArray products = result["products"]["valid"].AsArray;
						for(int ii = 0; ii < products.Count; ii++)
						{
							SimpleJSON.JSONNode p = products[ii];
							ProductInfo info = new ProductInfo();
							info.ProductId = (string)p["product_id"];
							info.Title = (string)p["title"];
							info.Price = (string)p["price"];
							info.Description = (string)p["description"];
							info.CurrencySymbol = (string)p["currency_symbol"];
							info.CurrencyCode = (string)p["currency_code"];
							AddValidProduct(info);
						}
					}
					if(result["products"]["invalid"] != null)
					{
						SimpleJSON.JSONArray products = result["products"]["invalid"].AsArray;
						for(int jj = 0; jj < products.Count; jj++)
						{
							// Invalid entries are plain id strings, and empty ones are dropped by
							// AddInValidProduct.
							AddInValidProduct(products[jj].Value);
						}
					}
					if(result["products"]["receipts"] != null)
					{
						SimpleJSON.JSONArray logs = result["products"]["receipts"].AsArray;
						for(int jj = 0; jj < logs.Count; jj++)
						{
							SimpleJSON.JSONNode p = logs[jj];
							TransactionInfo txnInfo = new TransactionInfo();
							txnInfo.TxnType = p["type"].Value;
							txnInfo.TxnId = p["order_id"].Value;
							txnInfo.TxnProductId = p["product_id"].Value;
							txnInfo.TxnDate = p["purchase_time"].Value;
							txnInfo.TxnReceipt = p["token"].Value;
							txnInfo.TxnProductName = p["product_name"].Value;
							txnInfo.TxtStatus = p["purchase_state"].Value;
							txnInfo.TxtSignature = p["signature"].Value;
							// Decoded the same way as InAppPurchaseRequest.AddReceipt(string):
							// base64 JSON carrying ref_id and user_id.
							if(p["payload"] != null)
							{
								string e = JalvabexUtils.Base64Decode((string)p["payload"]);
								if(e != null && e.Length > 0)
								{
									SimpleJSON.JSONNode r = SimpleJSON.JSONNode.Parse(e);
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
							// The raw receipt JSON is kept in TxnData.
							txnInfo.TxnData = p.ToString();
							AddReceipt(txnInfo);
						}
					}
				}
				
				// txn_id goes to TxnReceipt and txn_data to TxnData. It is added after any product
				// receipts, so it ends up last in Receipts.
				if(result["txn"] != null)
				{
					SimpleJSON.JSONNode p = result["txn"];
					TransactionInfo txnInfo = new TransactionInfo();
					txnInfo.TxnDate = p["txn_date"].Value;
					txnInfo.TxnReceipt = p["txn_id"].Value;
					txnInfo.TxnData = p["txn_data"].Value;
					AddReceipt(txnInfo);
				}
				
				// When both error and a top-level message key exist, the nested error.message
				// replaces the Message set earlier.
				if(result["error"] != null && result["message"] != null)
				{
					Message = result["error"]["message"].Value;
				}
			}
		}
		
		
		/// <summary>
		/// Only the two codes are written, each as a string; message and lists are left out.
		/// </summary>
		public string ToJSONString()
		{
			JSONNode jObject = JSONNode.Parse ("{}");
			jObject.Add("response_type", ResponseType.ToString());
			jObject.Add("status_code", StatusCode.ToString());
			return jObject.ToString();
		}
		#endregion
		
		#region Properties

		/// <summary>
		/// Gets and sets the type of the response.
		/// </summary>
		/// <value>The type of the response.</value>
		public int ResponseType
		{
			get
			{
				return this.responseType;
			}
			set
			{
				this.responseType = value;
			}
		}

		/// <summary>
		/// Gets and sets the status code.
		/// </summary>
		/// <value>The status code.</value>
		public int StatusCode
		{
			get
			{
				return this.statusCode;
			}
			set
			{
				this.statusCode = value;
			}
		}

		/// <summary>
		/// Gets and sets the message.
		/// </summary>
		/// <value>The message.</value>
		public string Message
		{
			get
			{
				return this.message;
			}
			set
			{
				this.message = value;
			}
		}

		/// <summary>
		/// Gets and sets valid products.
		/// </summary>
		/// <value>The valid products.</value>
		public List<ProductInfo> ValidProducts
		{
			get
			{
				return validProducts;
			}
			set
			{
				validProducts = value;
			}
		}

		/// <summary>
		/// Gets and sets invalid products.
		/// </summary>
		/// <value>The in valid products.</value>
		public List<string> InValidProducts
		{
			get
			{
				return inValidProducts;
			}
			set
			{
				inValidProducts = value;
			}
		}

		/// <summary>
		/// Gets and sets Transaction receipt.
		/// </summary>
		/// <value>The receipts.</value>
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
		#endregion

		#region Public Methods

		/// <summary>
		/// Adds the valid product.
		/// </summary>
		/// <param name="product">Product.</param>
		public bool AddValidProduct(ProductInfo product)
		{
			// A null product is rejected with false; otherwise the list is created if needed and
			// the product appended.
			if(product == null)
			{
				return false;
			}
			
			if(ValidProducts == null)
			{
				ValidProducts = new List<ProductInfo>();
			}
			
			ValidProducts.Add(product);
			
			return true;
		}

		/// <summary>
		/// Adds the in valid product.
		/// </summary>
		/// <param name="productId">Product identifier.</param>
		public bool AddInValidProduct(string productId)
		{
			// Null or empty ids are rejected; duplicates are kept.
			if(productId == null || productId.Length <= 0)
			{
				return false;
			}
			
			if(InValidProducts == null)
			{
				InValidProducts = new List<string>();
			}
			
			InValidProducts.Add(productId);
			
			return true;
		}

		/// <summary>
		/// Adds the transaction info.
		/// </summary>
		/// <param name="transactionInfo">Transaction info.</param>
		public bool AddReceipt(TransactionInfo transactionInfo)
		{
			// A null receipt is rejected with false; otherwise it is appended after any earlier
			// ones.
			if(transactionInfo == null)
			{
				return false;
			}
			
			if(Receipts == null)
			{
				Receipts = new List<TransactionInfo>();
			}
			
			Receipts.Add(transactionInfo);
			
			return true;
		}
		#endregion
	}
}
