/*
 * Two short string key names: one for the transaction environment and one for the client id.
 */
namespace GarsaVik.Payment
{
	public sealed class PaymentProviderInfoKey{

		public const string TXN_ENVIRONMENT = "TENV";
		public const string CLIENT_ID = "CID";

	}
}
