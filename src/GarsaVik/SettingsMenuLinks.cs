/*
 * Carries the settings-menu-links exchange. A request object holds the session token and can
 * serialize it to JSON. A static sender wraps that object in a POST through HTTPManager with the
 * caller's callback. The response class turns the returned JSON into three link strings and the
 * email and push notification flags.
 */
using GarsaVik.HTTPService;
using SimpleJSON;

namespace GarsaVik{
	namespace SettingsMenuLinks{
		public sealed class SendSettingsMenuLinksRequest{

			public SendSettingsMenuLinksRequest()
			{
				
			}

			/// <summary>
			/// The request object is attached as smlRequest rather than as jsonData. Unlike the
			/// other senders, this one posts without checking Constants.isTestLocal.
			/// </summary>
			public static void GetSettingsMenuLinks(SettingsMenuLinksRequest smr, HTTPResponseDelegate responseCB)
			{
				HTTPRequest url1 = new HTTPRequest();
				url1.smlRequest = smr;
				url1.requestMethod = HTTPRequestMethod.GET_SETTINGS_MENU_LINKS;
				url1.requestType = HTTPRequestType.POST;
				url1.responseCB = responseCB;

				HTTPManager.Instance.PostRequest(url1,50,true);
			}

		}

		public class SettingsMenuLinksRequest{
			public string garsaVikToken;

			public SettingsMenuLinksRequest()
			{
			}

			public string GarsaVikToken{
				get{
					return garsaVikToken;
				}

				set
				{
					garsaVikToken = value;
				}
			}

			/// <summary>
			/// Builds an object that contains the token only when it is not null; for example,
			/// token "abc" gives {"garsaVikToken":"abc"}, and a null token gives {}.
			/// </summary>
			public string ToJSON {
			    get {
                    JSONNode node = JSONNode.Parse("{}");

                    if (garsaVikToken != null)
                        node.Add("garsaVikToken", garsaVikToken);

                    return node.ToString();
                }
			}
		}

		public class SettingsMenuLinksResponse
		{
			public string recommendPicit;
			public string writeReview;
			public string likeOnFb;
			/// <summary>
			/// Backing fields for EmailNotification and PushNotification. They stay false unless
			/// the JSON holds the matching key.
			/// </summary>
			private bool en;
			private bool pn;


			public SettingsMenuLinksResponse()
			{

			}

			public string RecommendJalvabex
			{
				get
				{
					return recommendPicit;
				}
				set
				{
					recommendPicit = value;
				}
			}

			public string WriteReview
			{
				get
				{
					return writeReview;
				}
				set
				{
					writeReview = value;
				}
			}


			public string LikeOnFb
			{
				get
				{
					return likeOnFb;
				}
				set
				{
					likeOnFb = value;
				}
			}

			public bool EmailNotification
			{
				get{ return en;}
				set { en = value; }
			}

			public bool PushNotification
			{
				get { return pn; }
				set { pn = value; }
			}

			/// <summary>
			/// Maps "pturl" to the review link, "fburl" to the like link and "ptrurl" to the
			/// recommend link. Returns null for null input, or when parsing gives no node or an
			/// object with no fields.
			/// </summary>
			public static SettingsMenuLinksResponse JSONToSettingsMenuLinks(string jsonData)
			{
				SettingsMenuLinksResponse response = null;

				if (jsonData == null) {
					return response;
				}

				JSONNode N = JSONNode.Parse(jsonData);
				if (N != null && N.Count > 0) {
					response = new SettingsMenuLinksResponse();

					response.writeReview = N["pturl"].Value;
                    response.likeOnFb = N["fburl"].Value;
                    response.recommendPicit = N["ptrurl"].Value;

                    // The flags are read only when present, so a reply without "en" or "pn" leaves
                    // that flag false.
                    if (N["en"] != null)
                        response.EmailNotification = N["en"].AsBool;

                    if (N["pn"] != null)
                        response.PushNotification = N["pn"].AsBool;

				}
				return response;
			}
		}
	}
}
