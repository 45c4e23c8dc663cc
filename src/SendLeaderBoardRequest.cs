/*
 * Wraps a LeaderBoardRequest in a POST HTTPRequest for GET_LEADERS and queues it with HTTPManager,
 * which passes the response to the given callback.
 */
using UnityEngine;
using GarsaVik.HTTPService;

public sealed class SendLeaderBoardRequest
{
	public static void GetLeaders(LeaderBoardRequest lBR, HTTPResponseDelegate responseCB)
	{
		HTTPRequest request = new HTTPRequest();
		request.lbRequest   = lBR;			//Data
		request.requestMethod = HTTPRequestMethod.GET_LEADERS;
		request.requestType = HTTPRequestType.POST;
		request.responseCB	= responseCB;
		
		HTTPManager.Instance.PostRequest (request, 50, true);
	}
}
