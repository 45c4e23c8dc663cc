/*
 * Holds the parameters of a transaction history page request and serializes them for the HTTP
 * layer.
 */
using SimpleJSON;
using UnityEngine;
using GarsaVik.Payment;

public class TransactionHistoryRequest
{
	private string garsaVikToken;
	private int currentPage;
	private int itemPerPage;

	private int ftxnsidx;
	private int utxnsidx;

	private Paging pageInfo;

	public int CurrentPage
	{
		get {return currentPage;}
		set {currentPage = value;}
	}
	
	public int ItemPerPage
	{
		get {return itemPerPage;}
		set {itemPerPage = value;}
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
	
	/// <summary>
	/// Builds a fresh JSON object on each read. The token key is left out when null, and page size,
	/// page number and both indexes are sent as strings under ipp, cp, ftxnsidx and utxnsidx.
	/// </summary>
	public string ToJSON
	{
		get {  JSONNode mGetTransactionHistory = JSONNode.Parse("{}");

			if (garsaVikToken !=null)
				mGetTransactionHistory.Add("garsaVikToken", garsaVikToken);

			mGetTransactionHistory.Add ("ipp", ItemPerPage.ToString ());
			mGetTransactionHistory.Add ("cp", CurrentPage.ToString ());

			mGetTransactionHistory.Add ("ftxnsidx", FinTxnIndex.ToString ());
			mGetTransactionHistory.Add ("utxnsidx", GameTxnIndex.ToString ());

			return mGetTransactionHistory.ToString();
		}
	}
}
