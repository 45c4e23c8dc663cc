/*
 * Wraps each purchase-flow server call as a POST HTTPRequest, with the caller's request object and
 * response callback attached, and hands it to HTTPManager.Instance.PostRequest. Most methods pick
 * the endpoint from InAppPurchase.Instance.Type: BUY_CHIP selects the chip endpoint and ADD_FUND
 * its fund counterpart, so that global type must be set before calling. UpdatePendingReceipt takes
 * the type as a parameter instead, and RegistrationComplete uses one fixed endpoint. The methods
 * return nothing; results arrive only through responseCB.
 */
using GarsaVik.HTTPService;

namespace GarsaVik.Payment
{
    public class RequestAppServer
    {
         public static void GetProductList(GarsaVikInAppPurchaseRequest purchaseRequest, HTTPResponseDelegate responseCB)
        {
            HTTPRequest request = new HTTPRequest ();
            
            // When Type is neither BUY_CHIP nor ADD_FUND, no branch assigns requestMethod, and the
            // request is still posted.
            if (TransactionType.BUY_CHIP.Equals (InAppPurchase.Instance.Type)) {
                request.requestMethod = HTTPRequestMethod.GET_PRODUCT;
            
            } else if (TransactionType.ADD_FUND.Equals (InAppPurchase.Instance.Type)) {
                request.requestMethod = HTTPRequestMethod.ADD_FUND_PACKAGES;
            }
            request.requestType = HTTPRequestType.POST;
            request.responseCB = responseCB;
            request.purchaseRequest = purchaseRequest;
            HTTPManager.Instance.PostRequest (request, 50, true);
        }
        
        
        public static void InitiatePurchase (GarsaVikInAppPurchaseRequest purchaseRequest, HTTPResponseDelegate responseCB)
        {
            HTTPRequest request = new HTTPRequest ();
            
            if (TransactionType.BUY_CHIP.Equals (InAppPurchase.Instance.Type)) {
                request.requestMethod = HTTPRequestMethod.INIT_PURCHASE;
            
            } else if (TransactionType.ADD_FUND.Equals (InAppPurchase.Instance.Type)) {
                request.requestMethod = HTTPRequestMethod.ADD_FUND_INIT;
            }
            request.requestType = HTTPRequestType.POST;
            request.responseCB = responseCB;
            request.purchaseRequest = purchaseRequest;
            HTTPManager.Instance.PostRequest (request, 50, true);
        }
        
        public static void PromoCodeValidate (GarsaVikInAppPurchaseRequest purchaseRequest, HTTPResponseDelegate responseCB)
        {
            JalvabexUtils.Log("PromoCode called4", JalvabexUtils.LogType.Normal);
            HTTPRequest request = new HTTPRequest();
            if (TransactionType.BUY_CHIP.Equals (InAppPurchase.Instance.Type)) {
                request.requestMethod = HTTPRequestMethod.PROMOCODE_VALIDATE;
            } 
            request.requestType = HTTPRequestType.POST;
            request.responseCB = responseCB;
            request.purchaseRequest = purchaseRequest;
            JalvabexUtils.Log("PromoCode called5", JalvabexUtils.LogType.Normal);
            HTTPManager.Instance.PostRequest(request, 50, true);
        }

        public static void PurchaseComplete (GarsaVikInAppPurchaseRequest purchaseRequest, HTTPResponseDelegate responseCB)
        {
        
            HTTPRequest request = new HTTPRequest ();
            
            if (TransactionType.BUY_CHIP.Equals (InAppPurchase.Instance.Type)) {
                request.requestMethod = HTTPRequestMethod.PURCHASE_COMPLETE;
            
            } else if (TransactionType.ADD_FUND.Equals (InAppPurchase.Instance.Type)) {
                request.requestMethod = HTTPRequestMethod.ADD_FUND_COMPLETE;
            }
            request.requestType = HTTPRequestType.POST;
            request.responseCB = responseCB;
            request.purchaseRequest = purchaseRequest;
            HTTPManager.Instance.PostRequest (request, 50, true);
            
        }
        
        public static void PurchaseAcknowledgement (GarsaVikInAppPurchaseRequest purchaseRequest, HTTPResponseDelegate responseCB)
        {
            HTTPRequest request = new HTTPRequest ();
            
            if (TransactionType.BUY_CHIP.Equals (InAppPurchase.Instance.Type)) {
                request.requestMethod = HTTPRequestMethod.PURCHASE_ACKNOELEDGEMENT;
            
            } else if (TransactionType.ADD_FUND.Equals (InAppPurchase.Instance.Type)) {
                request.requestMethod = HTTPRequestMethod.ADD_FUND_ACKNOELEDGEMENT;
            }
            request.requestType = HTTPRequestType.POST;
            request.responseCB = responseCB;
            request.purchaseRequest = purchaseRequest;
            HTTPManager.Instance.PostRequest (request, 50, true);
        }
        
        public static void PurchaseCancel (GarsaVikInAppPurchaseRequest purchaseRequest, HTTPResponseDelegate responseCB)
        {
            // With no request object but a stored reference id, one is rebuilt from
            // UserTransactionInfo. The reference id is always set, the product id only when
            // non-empty, and the session token is read from the PlayerPrefs key "SESID". A null
            // request with no stored reference id is posted as null.
            if(purchaseRequest == null && !string.IsNullOrEmpty(UserTransactionInfo.ReferenceID)){
                TransactionInfo txnInfo = new TransactionInfo();
                if(!string.IsNullOrEmpty(UserTransactionInfo.ProductID)){
                    txnInfo.TxnProductId = UserTransactionInfo.ProductID;
                }
                txnInfo.TxnRefId = UserTransactionInfo.ReferenceID;
                purchaseRequest = new GarsaVikInAppPurchaseRequest();
                purchaseRequest.GarsaVikToken = UnityEngine.PlayerPrefs.GetString ("SESID");
                purchaseRequest.TxnInfo = txnInfo;          
            }
			HTTPRequest request = new HTTPRequest ();
            if (TransactionType.BUY_CHIP.Equals (InAppPurchase.Instance.Type)) {
                
                request.requestMethod = HTTPRequestMethod.PURCHASE_CANCEL;
                
            } else if (TransactionType.ADD_FUND.Equals (InAppPurchase.Instance.Type)) {
                request.requestMethod = HTTPRequestMethod.ADD_FUND_CANCEL;
            }
            request.requestType = HTTPRequestType.POST;
            request.responseCB = responseCB;
            request.purchaseRequest = purchaseRequest;
            HTTPManager.Instance.PostRequest (request, 50, true);
        }
        
        /// <summary>
        /// Reads the type from pType rather than InAppPurchase.Instance.Type, so a pending receipt
        /// from either flow can be resent whatever the current flow is. It hits the same endpoints
        /// as PurchaseComplete and defaults to BUY_CHIP.
        /// </summary>
        public static void UpdatePendingReceipt (GarsaVikInAppPurchaseRequest purchaseRequest, HTTPResponseDelegate responseCB, TransactionType pType = TransactionType.BUY_CHIP)
        {
            HTTPRequest request = new HTTPRequest ();
			if (TransactionType.BUY_CHIP.Equals (pType)) {
                request.requestMethod = HTTPRequestMethod.PURCHASE_COMPLETE;
            
			} else if (TransactionType.ADD_FUND.Equals (pType)) {
                request.requestMethod = HTTPRequestMethod.ADD_FUND_COMPLETE;
            }
            request.requestType = HTTPRequestType.POST;
            request.responseCB = responseCB;
            request.purchaseRequest = purchaseRequest;
            HTTPManager.Instance.PostRequest (request, 50, true);
        }
        
        /// <summary>
        /// One fixed endpoint, with no type check.
        /// </summary>
        public static void RegistrationComplete (GarsaVikInAppPurchaseRequest purchaseRequest, HTTPResponseDelegate responseCB)
        {
			HTTPRequest request = new HTTPRequest ();
			request.requestMethod = HTTPRequestMethod.REGISTRATION_COMPLETE;
			request.requestType = HTTPRequestType.POST;
            request.responseCB = responseCB;
            request.purchaseRequest = purchaseRequest;
            HTTPManager.Instance.PostRequest (request, 50, true);
        }
    }
}
