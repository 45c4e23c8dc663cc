/*
 * Runs the transaction history screen: it registers itself with ViewController, requests the first
 * page when its view is shown, and requests further pages when the pagination list reports its
 * end. Each request carries the session token and two transaction indexes from the last successful
 * response. The listener stores the new indexes and page info before adding the rows to the
 * pagination list. A status dialog stays up from each request until its response is handled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GarsaVik.Asset;
using GarsaVik.SceneManager.New;
using GarsaVik.HTTPService;
using GarsaVik.Payment;

	 
	public class TransactionHistory : GarsaVik.SceneManager.New.SceneManager
	{
		public UITable TransactionHistoryGrid;
		/// <summary>
		/// Indexes copied from the last successful response into the next request; both start at 0.
		/// </summary>
		private int ftxnsidx;
		private int utxnsidx;
		
		public PaginationManager transactionHistoryPagination;
		
		private TransactionHistoryState pCurrState
		{
			get {
				// View ids outside the enum map to NONE.
				if (Enum.IsDefined (typeof(TransactionHistoryState), ViewController.pInstance.CurrView)) {
					return (TransactionHistoryState)ViewController.pInstance.CurrView;
				} else {
					return TransactionHistoryState.NONE;
				}
			}
			set {
				ViewController.pInstance.CurrView = (int)value;
			}
		}
		
		#region State
		
		private void Awake ()
		{
			ViewController.pInstance.mSceneManager = this;
			pCurrState = TransactionHistoryState.TRANSACTION_HISTORY;
		}
		
		public override bool UpdateView (int mViewID)
		{
			ViewController.pInstance.CurrViewName = ((TransactionHistoryState)mViewID).ToString ();
			TransactionHistoryState state = (TransactionHistoryState)mViewID;
			
			switch (state) {
			case TransactionHistoryState.TRANSACTION_HISTORY:
				
				// Page 1 with 10 items, and the scroll wheel factor returns to its base of 0.25.
				GetTransactionHistory(1, 10);
				transactionHistoryPagination.draggablePanel.scrollWheelFactor = 0.25f;
				return true;
				
			default:
				return false;
			}
		}
		
		public override void StartState ()
		{
			transactionHistoryPagination.PaginationAccessnextItems += OnScrillViewReachEnd;
		}
		
		private void OnScrollMoveStopped ()
		{
		}
		
		public override void OnClickBackListener ()
		{			
			ViewController.pInstance.CurrState = ViewController.pInstance.mPrevSceneID;
		}
		
		public void OnScrillViewReachEnd ()
		{
			// A next page of 0 stops loading, and while the status dialog is up a second request
			// is not started.
			if (transactionHistoryPagination.pageInfo.Np == 0 || StatusDialog.pIsActive)
				return;

			List<Transform> lstChildObj = TransactionHistoryGrid.GetChildList();
			if(lstChildObj != null && lstChildObj.Count > 0)
			{
				GetTransactionHistory(transactionHistoryPagination.pageInfo.Np, 10);
			}

			// Scroll speed grows by 0.03 per page: a next page of 3 gives 0.25 + 0.09 = 0.34.
			transactionHistoryPagination.draggablePanel.scrollWheelFactor = 0.25f + transactionHistoryPagination.pageInfo.Np * 0.03f;
		}
		
		private void GetTransactionHistory (int page , int items)
		{
			// A page of zero or less is ignored, and an item count of zero or less becomes 10.
			if(page <= 0)
				return;

			if(items <= 0)
				items = 10;
			
			StatusDialog.Show();
			TransactionHistoryRequest request = new TransactionHistoryRequest();
			request.GarsaVikToken = PlayerPrefs.GetString("SESID");
			request.CurrentPage = page;
			request.ItemPerPage = items;

			request.FinTxnIndex = ftxnsidx;
			request.GameTxnIndex = utxnsidx;

			HTTPResponseDelegate responseCallback = GetTransactionHistoryListener;
			SendTransactionHistoryRequest.GetTransactionHistory(request,responseCallback);
		}
		
		public void GetTransactionHistoryListener(HTTPResponse response)
		{
			switch (response.responseStatus) {
				
			case ResponseStatus.Success:
				JalvabexUtils.Log ("200 : " + response.responseData.ToString (), 300);
				TransactionHistoryResponse transactionInfoResp = TransactionHistoryResponse.JSONToTransactionHistoryResponse (response.responseData);
				
				// An empty or unparsed list is treated like a failure and shows the response
				// alert.
				if (transactionInfoResp != null && transactionInfoResp.TransactionList != null
				    && transactionInfoResp.TransactionList.Count > 0 && TransactionHistoryGrid != null) {
					transactionHistoryPagination.pageInfo = transactionInfoResp.PageInfo;
					ftxnsidx = transactionInfoResp.FinTxnIndex;
					utxnsidx = transactionInfoResp.GameTxnIndex;

					FillTransactionHistory (transactionInfoResp.TransactionList);
					
				} else {
					GarsaVik.Notifications.AlertDialog.Instance.Create(response.alertinfo);
				}
				break;
			case ResponseStatus.Fail:
			case ResponseStatus.ServerError:
				if (response.alertinfo != null) {
					GarsaVik.Notifications.AlertDialog.Instance.Create (response.alertinfo);
				}
				break;
			}

			// Reached for every status, so the dialog also closes for statuses that have no case.
			StatusDialog.Hide();
			mIsLevelProcessed = true;
		}
		private void FillTransactionHistory (List<TransactionInfo> txnInfoList)
		{
			if (TransactionHistoryGrid != null) {
				foreach(TransactionInfo txnInfo in txnInfoList)
				{
					transactionHistoryPagination.AddData(this,txnInfo);
				}
				transactionHistoryPagination.StartPagination();
				mIsLevelProcessed = true;
			}
		}
		#endregion
	}
