/*
 * Mutable holder for one transaction: ids, receipt, raw data, amount, currency, date, user
 * account, status, signature and wallet balance, all kept as strings, plus an IsRetry flag. It
 * does no parsing or validation. PurchaseCancel in RequestAppServer builds one with only the
 * reference id and, when stored, the product id.
 */
namespace GarsaVik.Payment
{
	public class TransactionInfo
	{
		private string txnRefId;

		public string TxnRefId {
			get{ return this.txnRefId;}
			set{ this.txnRefId = value;}
		}

		private string txnProductId;

		public string TxnProductId {
			get{ return this.txnProductId;}
			set{ this.txnProductId = value;}
		}

		private string txnId;

		public string TxnId {
			get{ return this.txnId;}
			set{ this.txnId = value;}
		}

		private string txnReceipt;

		public string TxnReceipt {
			get{ return this.txnReceipt;}
			set{ this.txnReceipt = value;}
		}

		private string txnData;

		public string TxnData {
			get{ return this.txnData;}
			set{ this.txnData = value;}
		}


		private string txnCurrencyCode;

		public string TxnCurrencyCode {
			get{ return this.txnCurrencyCode;}
			set{ this.txnCurrencyCode = value;}
		}

		/// <summary>
		/// Amount stays text; nothing here converts it to a number.
		/// </summary>
		private string txnAmount;

		public string TxnAmount {
			get{ return this.txnAmount;}
			set{ this.txnAmount = value;}
		}

		private string txnType;

		public string TxnType {
			get{ return this.txnType;}
			set{ this.txnType = value;}
		}

		private string txnCurrencySymbol;
		public string TxnCurrencySymbol
		{
			get{ return this.txnCurrencySymbol;}
			set{ this.txnCurrencySymbol = value;}
		}

		private string txnDate;
		public string TxnDate
		{
			get{ return this.txnDate;}
			set{ this.txnDate = value;}
		}

		private string txnUserAccount;
		public string TxnUserAccount
		{
			get{ return this.txnUserAccount;}
			set{ this.txnUserAccount = value;}
		}


		private string txnProductName;

		public string TxnProductName {
			get{ return this.txnProductName;}
			set{ this.txnProductName = value;}
		}

		private string txtStatus;

		public string TxtStatus {
			get{ return this.txtStatus;}
			set{ this.txtStatus = value;}
		}

		private string txtSignature;
		public string TxtSignature
		{
			get{ return this.txtSignature;}
			set{ this.txtSignature = value;}
		}

		/// <summary>
		/// The only non-string field; it is false unless set.
		/// </summary>
		private bool isRetry;
		public bool IsRetry
		{
			get{ return this.isRetry;}
			set{ this.isRetry = value;}
		}

		private string txnWalletBalance;
		public string TxnWalletBalance
		{
			get{ return this.txnWalletBalance;}
			set{ this.txnWalletBalance = value;}
		}

	}
}
