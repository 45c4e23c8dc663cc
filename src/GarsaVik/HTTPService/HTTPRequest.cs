using UnityEngine;
using GarsaVik.Auth.Request;
using GarsaVik.GamePlay;
using GarsaVik.HTTPService;
using GarsaVik.SettingsMenuLinks;
using GarsaVik.Funds;
using GarsaVik.UserProfileInfo;
using GarsaVik.AddChips;
using GarsaVik.Payment;
using System.Collections.Generic;

namespace GarsaVik.HTTPService
{
	/// <summary>
	/// Object where the request has been translated using the delegate function to dispatch the data.
	/// </summary>
	public class HTTPRequest
	{
		//Request info

		/// <summary>
		/// Property : requestMethod.
		/// Gets / Sets the HTTPRequestMethod 
		/// </summary>
		///
		public HTTPRequestMethod requestMethod;

		/// <summary>
		/// Property : authRequest.
		/// Gets / Sets the AuthRequest info
		/// </summary>
		public AuthRequest authRequest;
		/// <summary>
		/// Property : pfRequest.
		/// Gets / Sets the PlayFieldRequest info
		/// </summary>
		public PlayFieldRequest pfRequest;
		/// <summary>
		/// Property : lbRequest.
		/// Gets / Sets the LeaderBoardRequest info
		/// </summary>
		public LeaderBoardRequest lbRequest;
		/// <summary>
		/// Property : purchaseRequest.
		/// Gets / Sets the InAppPurchaseRequest info	
		/// </summary>
		public GarsaVikInAppPurchaseRequest purchaseRequest;
		/// <summary>
		/// Property : txnHistoryRequest.
		/// Gets / Sets the TransactionHistoryRequest info
		/// </summary>
		public TransactionHistoryRequest txnHistoryRequest;
		/// <summary>
		/// Property : acRequest.
		/// Gets / Sets the AddChipsRequest info
		/// </summary>
		public AddChipsRequest acRequest;
		/// <summary>
		/// Property : jsonData.
		/// Gets / Sets the jsonData  info
		/// </summary>
		public string jsonData;
		/// <summary>
		/// Property : requestType.
		/// Gets / Sets the HTTPRequestType info
		/// </summary>
		public HTTPRequestType requestType;
		/// <summary>
		/// Property : phRequest.
		/// Gets / Sets the PickHistoryRequest info
		/// </summary>
		public PickHistoryRequest phRequest;
		/// <summary>
		/// Property : upRequest.
		/// Gets / Sets the upRequest info
		/// </summary>
		public UserProfileRequest upRequest;
		/// <summary>
		/// Property : supRequest.
		/// Gets / Sets the SetUserProfileRequest info
		/// </summary>
		public SetUserProfileRequest supRequest ;
		/// <summary>
		/// Property : arRequest.
		/// Gets / Sets the AvatarReq info
		/// </summary>
		public AvatarReq arRequest;
		/// <summary>
		/// Property : afdRequest.
		/// Gets / Sets the AccountFundsDetailsRequest info
		/// </summary>
		public AccountFundsDetailsRequest afdRequest;
		/// <summary>
		/// Property : smlRequest.
		/// Gets / Sets the SettingsMenuLinksRequest info
		/// </summary>
		public SettingsMenuLinksRequest smlRequest;

		/// <summary>
		/// Property : responseCB.
		/// Gets / Sets the responseCB
		/// </summary>
		public HTTPResponseDelegate responseCB;

		/// <summary>
		/// Transport-level state for this request, kept next to the typed request payloads above.
		/// </summary>
		public HTTPData data;

		/// <summary>
		/// Value type, so copying HTTPData copies state, url and hc, but the data array and headers
		/// dictionary stay shared by reference between copies.
		/// </summary>
		public struct HTTPData{
			public HTTPRequestState state;
			public string url;
			public int hc;

			/// <summary>
			/// Raw body bytes; the array is not copied when the struct is assigned, so changes made
			/// through one copy show in the others.
			/// </summary>
			public byte[] data;
			/// <summary>
			/// Request headers for this call, shared between struct copies just like the body
			/// array.
			/// </summary>
			public Dictionary<string, string> headers;
		}
	}
}
