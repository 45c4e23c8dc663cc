// One withdraw transaction of a WithdrawCompleteResponse, as its message.
namespace GarsaVik.Funds
{
    public class WdrawTransactionDetails
    {
        public string Message { get; set; }
    }
}
