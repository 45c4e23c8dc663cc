/*
 * Two string codes, PAY and CSTR, naming service types; the class holds no state.
 */
namespace GarsaVik.Payment
{
	public class ServiceType
	{
		public ServiceType ()
		{
		}

		public const string Payment = "PAY";
		public const string GameJoin = "CSTR";

	}
}
