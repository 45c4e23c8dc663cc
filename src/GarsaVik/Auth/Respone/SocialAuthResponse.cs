/*
 * Maps a social sign-in reply in JSON onto a SocialAuthResponse made of plain string properties.
 * Each field is copied only when its key is present, so an absent key leaves the property at its
 * initial null. Null or empty input yields null instead of an object.
 */
using SimpleJSON;

namespace GarsaVik.Auth.Respone
{
	public class SocialAuthResponse 
	{

		private string errorMessage = null;
		private string accessToken = null;
		private string tokenSecret = null;
		private string userId = null;
		private string userName = null;
		private string usermailId = null;
		private string userProfilePicURL = null;
		private string statusCode = null;
		public SocialAuthResponse()
		{
		}
		
		
		public string ErrorMessage
		{
			set{errorMessage = value;}
			get{return errorMessage;}
		}
		
		public string AccessToken
		{
			set{accessToken = value;}
			get{return accessToken;}
		}
		public string TokenSecret
		{
			set{tokenSecret = value;}
			get{return tokenSecret;}
		}
		public string UserId
		{
			set{userId = value;}
			get{return userId;}
		}
		public string UserName
		{
			set{userName = value;}
			get{return userName;}
		}
		public string UserEMailId
		{
			set{usermailId = value;}
			get{return usermailId;}
		}
		public string StatusCode
		{
			set{statusCode = value;}
			get{return statusCode;}
		}
		public string UserProfilePictureURL
		{
			set{userProfilePicURL = value;}
			get{return userProfilePicURL;}
		}
		/// <summary>
		/// Key names differ from property names: userToken fills AccessToken, userTokenSecret fills
		/// TokenSecret and userGmail fills UserEMailId. StatusCode is kept as text, not converted
		/// to a number. ErrorMessage is never set here, so it stays null.
		/// </summary>
		public static SocialAuthResponse  JSONToSocialAuthResponse(string jsonData)
		{
			if(jsonData != null && jsonData.Length > 0)
			{
				JSONNode node = JSON.Parse(jsonData);
				SocialAuthResponse socialAuthResponse = new SocialAuthResponse();
				if(node["userToken"] != null)
				{
					socialAuthResponse.AccessToken = node["userToken"].Value;
				}
				if(node["userTokenSecret"] != null)
				{
					socialAuthResponse.TokenSecret = node["userTokenSecret"].Value;
				}
				if(node["userId"] != null)
				{
					socialAuthResponse.UserId = node["userId"].Value;
				}
				if(node["userName"] != null)
				{
					socialAuthResponse.UserName = node["userName"].Value;
				}
				if(node["userGmail"] != null)
				{
					socialAuthResponse.UserEMailId = node["userGmail"].Value;
				}
				if(node["userPicUrl"] != null)
				{
					socialAuthResponse.UserProfilePictureURL = node["userPicUrl"].Value;
				}
				if(node["statusCode"] != null)
				{
					socialAuthResponse.StatusCode = node["statusCode"].Value;
				}
				return socialAuthResponse;
			}
			return null;
		}
	}
}
