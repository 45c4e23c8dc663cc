/// <summary>
/// String codes for payment providers: NONE, and GOOG for Google.
/// </summary>
public class PaymentProvider
{
	public PaymentProvider ()
	{
	}

	public const string NONE = "NONE";
	public const string GOOGLE= "GOOG";
}
