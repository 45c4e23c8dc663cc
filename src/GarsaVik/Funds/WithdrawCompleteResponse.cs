// Reply to WITHDRAW_COMPLETE: one message per transaction made ("transactions[].message").
using System.Collections.Generic;
using SimpleJSON;

namespace GarsaVik.Funds
{
    public class WithdrawCompleteResponse
    {
        public List<WdrawTransactionDetails> TransactionDetails { get; set; }

        /// <summary>
        /// Returns null for null text or when parsing gives no node. Otherwise the list is created
        /// before the loop, and each transaction keeps only its "message" text, in array order.
        /// </summary>
        public static WithdrawCompleteResponse JSONToWithdrawFunds(string jsonData)
        {
            if (jsonData == null)
                return null;
            JSONNode node = JSON.Parse(jsonData);
            if (node == null)
                return null;
            WithdrawCompleteResponse res = new WithdrawCompleteResponse();
            res.TransactionDetails = new List<WdrawTransactionDetails>();
            foreach (JSONNode item in node["transactions"].AsArray)
            {
                WdrawTransactionDetails details = new WdrawTransactionDetails();
                details.Message = item["message"].Value;
                res.TransactionDetails.Add(details);
            }
            return res;
        }
    }
}
