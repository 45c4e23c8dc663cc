// Body of the wallet and withdraw requests (GET_ACCOUNT_FUNDS_DETAILS, WITHDRAW_INIT, WITHDRAW_COMPLETE), read by HTTPManager from HTTPRequest.afdRequest.
using SimpleJSON;

namespace GarsaVik.Funds
{
    public class AccountFundsDetailsRequest
    {
        public string GarsavikToken { get; set; }
        public string WithdrawMethod { get; set; }
        public string AmountToWithdraw { get; set; }
        public WithdrawDetails WDrawDetails { get; set; }

        /// <summary>
        /// Builds the body anew on every read, and each property left null is omitted. For example,
        /// a wallet request with only GarsavikToken set gives {"garsaVikToken":"..."}. The JSON key
        /// names differ from the property names, for instance "amount" for AmountToWithdraw.
        /// </summary>
        public string ToJSON
        {
            get
            {
                JSONNode data = JSON.Parse("{}");
                if (GarsavikToken != null)
                    data.Add("garsaVikToken", GarsavikToken);
                if (WithdrawMethod != null)
                    data.Add("withdrawMethod", WithdrawMethod);
                if (AmountToWithdraw != null)
                    data.Add("amount", AmountToWithdraw);
                // The withdraw details are nested as a JSON object, not as a string.
                if (WDrawDetails != null)
                    data.Add("withdrawDetails", WDrawDetails.ToJSON());
                return data.ToString();
            }
        }
    }
}
