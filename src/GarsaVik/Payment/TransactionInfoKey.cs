/*
 * String key names for transaction fields. The six AF-prefixed keys mirror the six unprefixed ones
 * field for field, giving a second key set that never collides with the first. IN_APP_PURCHASE_GO
 * stands apart from both sets.
 */
namespace GarsaVik.Payment
{
	public class TransactionInfoKey
	{
		public const string IN_APP_PURCHASE_GO = "InAppPurchase";
		public const string TRANSACTION_REFERENCE_ID = "TRID";
		public const string TRANSACTION_PRODUCT_ID = "TPID";
		public const string TRANSACTION_RECEIPT = "TR";
		public const string TRANSACTION_ID = "TID";
		public const string TRANSACTION_UPDATE_STATUS = "TUS";
		public const string TRANSACTION_DATA = "TD";
		public const string TXN_AF_REF_ID="AFTRID";
		public const string TXN_AF_PRODUCT_ID="AFTPID";
		public const string TXN_AF_RECEIPT="AFTR";
		public const string TXN_AF_ID="AFTID";
		public const string TXN_AF_UPDATE_STATUS="AFTUS";
		public const string TXN_AF_DATA="AFTD";

	}
}
