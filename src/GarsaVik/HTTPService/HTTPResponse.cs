using System;
using UnityEngine;
using GarsaVik.Notifications;

namespace GarsaVik.HTTPService
{
	/// <summary>
	/// Class when initialized contains a HTTP response info when we get a responsive data from HTTP request.
	/// </summary>
	public class HTTPResponse 
	{
		/// <summary>
		/// HTTP Status Code(Ex. 200 - Success)
		/// </summary>
		public int httpStatusCode;

		/// <summary>
		/// HTTP Error Text
		/// </summary>
		public string httpErrorText;

		/// <summary>
		/// HTTP Response Data
		/// </summary>
		public string responseData;

		/// <summary>
		/// Check if the response data is success
		/// </summary>
		public bool isSuccess;

		/// <summary>
		/// HTTPRequest's method.
		/// </summary>
		public HTTPRequestMethod method;

		/// <summary>
		/// Status of the Response.
		/// </summary>
		public ResponseStatus responseStatus;
		
		// Response Object
		/// <summary>
		/// Specific data class as requested response.
		/// </summary>
		public AlertDialogInfo alertinfo;
		/// <summary>
		/// Gets/Sets the request url.
		/// </summary>
		public string requestUrl;
		/// <summary>
		/// Untyped parsed result; callers must cast it to the type their request expects, and a
		/// null value or a different type leaves nothing they can use.
		/// </summary>
		public object ObjectData;
	}
}
