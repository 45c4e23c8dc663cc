/*
 * Turns a server purchase response in JSON into a PurchaseResponse. It takes transaction ids and
 * the redirect URL from "txn", chip and fund balances from "chips", currency fields from the top
 * level, a product list from "packages" and credentials from "crdnls". Each section is read only
 * when its key is present, so a partial payload yields a partially filled object.
 * JSONToPurchaseResponse is the only entry point and returns null only for a null or empty input
 * string.
 */
using System.Collections.Generic;
using SimpleJSON;
using GarsaVik.Auth.Request;

namespace GarsaVik.Payment
{
    public class PurchaseResponse
    {
        private List<Credential> credentials;
        public List<Credential> Credentials
        {
            get{ return this.credentials;}
            set{ this.credentials = value;}
        }

        private string txnProductId;
        public string TxnProductId
        {
            get{ return this.txnProductId;}
            set{ this.txnProductId = value;}
        }

        private string txnRefId;
        public string TxnRefId
        {
            get{ return this.txnRefId;}
            set{ this.txnRefId = value;}
        }

        private double totalChips;
        public double TotalChips
        {
            get{ return this.totalChips;}
            set{ this.totalChips = value;}
        }

        private string chipsPurchased;
        public string ChipsPurchased
        {
            get{ return this.chipsPurchased;}
            set{ this.chipsPurchased = value;}
        }

        private double fb;
        public double FundBalance
        {
            get{ return this.fb;}
            set{ this.fb = value;}
        }

        private double bfb;
        public double BonusFundBalance
        {
            get{ return this.bfb;}
            set{ this.bfb = value;}
        }

        /// <summary>
        /// Left null rather than empty when no package entry carries a productid.
        /// </summary>
        private List<ProductInfo> productList;
        public List<ProductInfo> ProductList
        {
            get{ return this.productList;}
            set{ this.productList = value;}
        }

        private string currencyIdentifier;
        public string CurrencyIdentifier
        {
            get{ return this.currencyIdentifier;}
            set{ this.currencyIdentifier = value;}
        }

        private string currencyCode;
        public string CurrencyCode
        {
            get{ return this.currencyCode;}
            set{ this.currencyCode = value;}
        }

        private string rurl;
        public string RedirectionURL
        {
            get{ return this.rurl;}
            set{ this.rurl = value;}
        }

        private string currencySymbol;
		public string CurrencySymbol
		{
			get{ return this.currencySymbol;}
			set{ this.currencySymbol = value;}
		}

        /// <summary>
        /// Any non-empty input gets a response object, even if no known key is found. For example,
        /// {"txn":{"txnrefid":"R1"},"cc":"USD"} gives TxnRefId "R1", CurrencyCode "USD", TotalChips
        /// 0, and null ProductList and Credentials.
        /// </summary>
        public static PurchaseResponse JSONToPurchaseResponse(string jsonData){
            PurchaseResponse response = new PurchaseResponse();
            if(jsonData != null && jsonData.Length > 0){
                JSONNode dataObject = JSONNode.Parse(jsonData);
                if(dataObject["txn"] != null)
                {
                    // The == null test on each SimpleJSON node leaves the property null when that
                    // key is not in the payload.
                    response.TxnRefId = dataObject["txn"]["txnrefid"] == null?null:dataObject["txn"]["txnrefid"].Value;
                    response.TxnProductId = dataObject["txn"]["txnproductid"] == null?null:dataObject["txn"]["txnproductid"].Value;
                    response.RedirectionURL = dataObject["txn"]["rurl"] == null?null:dataObject["txn"]["rurl"].Value;
                }
                if(dataObject["chips"] != null){
                    // Balances are read with AsDouble, so they come out as 0 when the key is
                    // absent or not numeric. ChipsPurchased, by contrast, stays text.
                    response.TotalChips = dataObject["chips"]["totalchips"].AsDouble;
                    response.ChipsPurchased = dataObject["chips"]["chipspurchased"] == null?null:dataObject["chips"]["chipspurchased"].Value;
                    response.FundBalance = dataObject["chips"]["fb"].AsDouble;
                    response.BonusFundBalance = dataObject["chips"]["bnsf"].AsDouble;
                }
                response.CurrencyCode = dataObject["currency_code"] == null?null:dataObject["currency_code"].Value;
                response.CurrencyIdentifier = dataObject["currency_identifier"] == null?null:dataObject["currency_identifier"].Value;

				// A non-empty top-level "cc" overrides the "currency_code" read just above. For
				// example, currency_code "INR" with cc "USD" ends as "USD".
				if(!string.IsNullOrEmpty(dataObject["cc"])){
					response.CurrencyCode = dataObject["cc"].Value;
				}

				if(!string.IsNullOrEmpty(dataObject["cs"])){
					response.CurrencySymbol = dataObject["cs"].Value;
				}

                if(dataObject["packages"] != null){
                    JSONArray pkgArray = dataObject["packages"].AsArray;
                    if(pkgArray.Count > 0){
                        List<ProductInfo> pkgList = new List<ProductInfo>();
                        foreach(JSONNode jsonNode in pkgArray){
                            // Entries without productid are skipped entirely.
                            if(jsonNode["productid"] != null){
                                ProductInfo pkgItem = new ProductInfo();
                                pkgItem.ProductId = jsonNode["productid"] == null?null:jsonNode["productid"].Value;
                                pkgItem.ChipValue= jsonNode["chipvalue"] == null?null:jsonNode["chipvalue"].Value;
										// DisplayName comes from chipvalueStr and Assert from
										// asserturl, not from keys with matching names.
										pkgItem.DisplayName =jsonNode["chipvalueStr"] == null?null:jsonNode["chipvalueStr"].Value;
                                pkgItem.Assert = jsonNode["asserturl"] == null?null:jsonNode["asserturl"].Value;
                                pkgItem.Price = jsonNode["price"] == null?null:jsonNode["price"].Value;
                                pkgItem.CurrencyCode = jsonNode["cc"] == null?null:jsonNode["cc"].Value;
                                pkgItem.CurrencySymbol = jsonNode["cs"] == null?null:jsonNode["cs"].Value;
                                pkgList.Add(pkgItem);
                            }
                        }
                        if(pkgList.Count > 0){
                            response.ProductList = pkgList;
                        }
                    }
                }

                if(dataObject["crdnls"] != null){
                    JSONArray crdnlArray = dataObject["crdnls"].AsArray;
                    if(crdnlArray.Count > 0){
                        List<Credential> crdnlList = new List<Credential>();
                        foreach(JSONNode crdnlNode in crdnlArray){
                            // Each credential node is turned back into text and parsed by
                            // Credential.JSONToCredential, and null results are dropped.
                            // Credentials can therefore be an empty list when the array had
                            // entries but none parsed.
                            Credential cred = Credential.JSONToCredential(crdnlNode.ToString());
                            if(cred != null){
                                crdnlList.Add(cred);
                            }
                        }
                        response.Credentials = crdnlList;
                    }
                }
            }else{
                return null;
            }
            return response;
        }
    }
}
