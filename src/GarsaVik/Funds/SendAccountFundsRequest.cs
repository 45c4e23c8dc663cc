// Sends the funds requests (state list, wallet, withdraw complete) through HTTPManager.
using GarsaVik.HTTPService;

namespace GarsaVik.Funds
{
    public sealed class SendAccountFundsRequest
    {
        /// <summary>
        /// The country code is appended to the state-list url; nothing is sent as a body.
        /// </summary>
        public static void GetStateList(string countryCode, HTTPResponseDelegate responseCB)
        {
            HTTPRequest hR = new HTTPRequest();
            // jsonData carries the bare country code here, not JSON, and GetRequest is used
            // instead of PostRequest.
            hR.jsonData = countryCode;
            hR.requestMethod = HTTPRequestMethod.GET_STATE_LIST;
            hR.requestType = HTTPRequestType.GET;
            hR.responseCB = responseCB;
            HTTPManager.Instance.GetRequest(hR, 50, true);
        }

        public static void GetAccountFundsDetails(AccountFundsDetailsRequest afdR, HTTPResponseDelegate responseCB)
        {
            HTTPRequest hR = new HTTPRequest();
            // Only afdRequest is set, so the body is whatever the caller put into the
            // AccountFundsDetailsRequest; its null properties are left out.
            hR.afdRequest = afdR;
            hR.requestMethod = HTTPRequestMethod.GET_ACCOUNT_FUNDS_DETAILS;
            hR.requestType = HTTPRequestType.POST;
            hR.responseCB = responseCB;
            HTTPManager.Instance.PostRequest(hR, 50, true);
        }

        /// <summary>
        /// Same shape as GetAccountFundsDetails; only the request method differs.
        /// </summary>
        public static void WithdrawComplete(AccountFundsDetailsRequest afdR, HTTPResponseDelegate responseCB)
        {
            HTTPRequest hR = new HTTPRequest();
            hR.afdRequest = afdR;
            hR.requestMethod = HTTPRequestMethod.WITHDRAW_COMPLETE;
            hR.requestType = HTTPRequestType.POST;
            hR.responseCB = responseCB;
            HTTPManager.Instance.PostRequest(hR, 50, true);
        }
    }
}
