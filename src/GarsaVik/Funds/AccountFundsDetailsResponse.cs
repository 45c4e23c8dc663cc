// Wallet reply (balance, withdraw limits, countries, saved address); the state-list reply is read with it too.
using System.Collections.Generic;
using SimpleJSON;

namespace GarsaVik.Funds
{
    public class AccountFundsDetailsResponse
    {
        public string CurrencySymbol { get; set; }
        public double FundBalance { get; set; }
        public double AvailableForWithdraw { get; set; }
        public double Min { get; set; }
        public double Max { get; set; }
        public List<Countries> Country { get; set; }
        public List<State> StateLT { get; set; }
        public WithdrawDetails WtdDetails { get; set; }

        /// <summary>
        /// Country, StateLT and WtdDetails stay null when their key is missing; WithdrawFunds
        /// treats a null StateLT as "no states" and a null WtdDetails as "no saved address".
        /// </summary>
        public static AccountFundsDetailsResponse JSONToAccountFunds(string jsonData)
        {
            if (jsonData == null)
                return null;
            JSONNode node = JSON.Parse(jsonData);
            if (node == null)
                return null;
            AccountFundsDetailsResponse res = new AccountFundsDetailsResponse();
            res.CurrencySymbol = node["cs"].Value;
            res.FundBalance = node["fb"].AsDouble;
            res.AvailableForWithdraw = node["afw"].AsDouble;
            res.Min = node["min"].AsDouble;
            res.Max = node["max"].AsDouble;
            if (node["countries"] != null)
            {
                res.Country = new List<Countries>();
                foreach (JSONNode item in node["countries"].AsArray)
                    res.Country.Add(Countries.Parse(item));
            }
            if (node["states"] != null)
            {
                res.StateLT = new List<State>();
                foreach (JSONNode item in node["states"].AsArray)
                    res.StateLT.Add(State.Parse(item));
            }
            if (node["withdrawDetails"] != null)
                res.WtdDetails = WithdrawDetails.Parse(node["withdrawDetails"]);
            return res;
        }
    }
}
