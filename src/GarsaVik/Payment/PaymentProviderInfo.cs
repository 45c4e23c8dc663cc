/*
 * String codes for turning the card option off or on, and for picking the live, sandbox or mock
 * transaction environment.
 */
namespace GarsaVik.Payment
{
	public sealed class PaymentProviderInfo{

		public const string DISABLE_CARD_OPTION = "0";
		public const string ENABLE_CARD_OPTION = "1";


		public const string ENVIRONMENT_LIVE = "0";
		public const string ENVIRONMENT_SANDBOX = "1";
		public const string ENVIRONMENT_MOCK = "2";

	}
}
