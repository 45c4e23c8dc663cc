/*
 * Parses the server's transaction history JSON into page info, the token, two transaction indexes
 * and a list of TransactionInfo entries. Null or empty input yields null. Any other input yields
 * an object whose list stays null when no usable entry is found.
 */
using SimpleJSON;
using UnityEngine;
using System.Collections.Generic;
using GarsaVik.Payment;

public class TransactionHistoryResponse
{
	private string garsaVikToken;
	private int ftxnsidx;
	private int utxnsidx;

	private List<TransactionInfo > txnList;
	private Paging pageInfo;
	
	public Paging PageInfo
	{
		get {return pageInfo;}
		set {pageInfo = value;}
	}

	public string GarsaVikToken
	{
		get {return garsaVikToken;}
		set {garsaVikToken = value;}
	}

	public int FinTxnIndex
	{
		get {return ftxnsidx;}
		set {ftxnsidx = value;}
	}
	
	public int GameTxnIndex
	{
		get {return utxnsidx;}
		set {utxnsidx = value;}
	}

	public List<TransactionInfo> TransactionList
	{
		get {return txnList;}
		set {txnList = value;}
	}

	public static TransactionHistoryResponse JSONToTransactionHistoryResponse (string jsonData)
	{
		TransactionHistoryResponse getTransactionHistoryResponse = new TransactionHistoryResponse();
		
		if (jsonData != null && jsonData.Length > 0) 
		{
			JSONNode jsonFormat = JSONNode.Parse (jsonData);

			// Absent keys give null for the token and 0 for the indexes.
			getTransactionHistoryResponse.GarsaVikToken = (jsonFormat["garsaVikToken"] != null) ? jsonFormat["garsaVikToken"].Value : null;

			// Paging parses the raw string again, not the node built above.
			getTransactionHistoryResponse.PageInfo = Paging.JSONToPaging(jsonData);

			getTransactionHistoryResponse.FinTxnIndex = (jsonFormat["ftxnsidx"] != null) ? jsonFormat["ftxnsidx"].AsInt : 0;
			getTransactionHistoryResponse.GameTxnIndex = (jsonFormat["utxnsidx"] != null) ? jsonFormat["utxnsidx"].AsInt : 0;

			if (jsonFormat["txn"] != null) 
			{				
				// The txn key is read as an array, and its elements are taken in order, so the
				// list keeps the server's order.
				JSONArray txns = jsonFormat["txn"].AsArray;

				if (txns.Count > 0)
				{
					List<TransactionInfo > txnIfoList = new List<TransactionInfo >();
					
					foreach (JSONNode obj in txns)
					{
						// Entries without a reference id under trd are skipped, and the other
						// fields may each be null.
						if (obj["trd"] != null) 
						{
							TransactionInfo txnInfo = new TransactionInfo();

							txnInfo.TxnRefId 				= (obj["trd"] != null) ? obj["trd"].Value : null;
							txnInfo.TxnDate 				= (obj["td"] != null) ? obj["td"].Value : null;;
							txnInfo.TxnType 				= (obj["tt"] != null) ? obj["tt"].Value : null;;
							txnInfo.TxnAmount 				= (obj["ta"] != null) ? obj["ta"].Value : null;;
							txnInfo.TxnCurrencyCode 		= (obj["cc"] != null) ? obj["cc"].Value : null;
							txnInfo.TxnCurrencySymbol		= (obj["cs"] != null) ? obj["cs"].Value : null;;
							txnInfo.TxnUserAccount  		= (obj["tua"] != null) ? obj["tua"].Value : null;;
							txnInfo.TxnWalletBalance 		= (obj["ba"] != null) ? obj["ba"].Value : null;;

							txnIfoList.Add(txnInfo);

						}
					}
					// Because the list stays null when no entry was kept, callers cannot tell a
					// response with no usable entries from one with no txn array.
					if (txnIfoList.Count > 0) 
					{
						getTransactionHistoryResponse.TransactionList = txnIfoList;
					}
				}
			}
		} else {
			return null;
		}
		
		return getTransactionHistoryResponse;
	}
}
