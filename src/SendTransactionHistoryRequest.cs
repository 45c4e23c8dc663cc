/*
 * Wraps a transaction history request in an HTTPRequest sent as a POST, attaches the caller's
 * response callback, and hands it to the shared HTTPManager.
 */
using GarsaVik.HTTPService;
using SimpleJSON;
using UnityEngine;

public class SendTransactionHistoryRequest
{
	public static void GetTransactionHistory (TransactionHistoryRequest txnRequest, HTTPResponseDelegate responseCB)
	{
		HTTPRequest req = new HTTPRequest();
		req.requestMethod = HTTPRequestMethod.GET_TRANSACTION_HISTORY;
		req.requestType = HTTPRequestType.POST;
		req.responseCB = responseCB;

		req.txnHistoryRequest = txnRequest;
		
		HTTPManager.Instance.PostRequest(req, 50, true);
	}
}
