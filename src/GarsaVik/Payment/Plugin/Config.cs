using SimpleJSON;

namespace GarsaVik.Payment.Plugin
{
	/// <summary>
	/// Provider settings serialized to JSON for the plugin's init call; the PayPal-only fields are
	/// just carried along for other providers.
	/// </summary>
	public class Config
	{
		#region Private Properties
		
		// PayPal: client_secret
		private string secretKey; // PayPal only
		private string envType; // PayPal only
		private string merchant_privacy_policy_url;
		private string merchant_user_agreement_url;
		private bool isDebug;
		private bool rememberUser = true; // PayPal only
		#endregion
		
		#region Properties
		
		
		/// <summary>
		/// Sets/Gets secret key. ( PayPal: client_secret )
		/// </summary>
		/// <value>The secret key.</value>
		public string SecretKey
		{
			get
			{
				return secretKey;
			}
			set
			{
				secretKey = value;
			}
		}
		
		/// <summary>
		/// Sets/Gets environment type.
		/// <para>Valid values:</para>
		/// <para>LIVE:    [Production]</para>
		/// <para>SANDBOX: [Testing]</para>
		/// <para>MOCK:    [Testing / no network]</para>
		/// </summary>
		/// <value>The type of environment.</value>
		public string EnvironmentType
		{
			get
			{
				return envType;
			}
			set
			{
				envType = value;
			}
		}
		
		/// <summary>
		/// Gets/Sets merchant privacy policy URL
		/// </summary>
		/// <value>The merchant_privacy_policy_url.</value>
		public string MerchantPrivacyPolicyURL
		{
			get
			{
				return merchant_privacy_policy_url;
			}
			set
			{
				merchant_privacy_policy_url = value;
			}
		}
		
		/// <summary>
		/// Sets/Gets merchant user agreement URL.
		/// </summary>
		/// <value>The merchant_user_agreement_url.</value>
		public string MerchantUserAgreementURL
		{
			get
			{
				return merchant_user_agreement_url;
			}
			set
			{
				merchant_user_agreement_url = value;
			}
		}
		
		/// <summary>
		/// Sets/Gets is_debug flag.
		/// </summary>
		/// <value><c>true</c> if is_debug; otherwise, <c>false</c>.</value>
		public bool IsDebugEnabled
		{
			get
			{
				return isDebug;
			}
			set
			{
				isDebug = value;
			}
		}
		
		/// <summary>
		/// Sets/Gets remember_user flag.
		/// </summary>
		/// <value><c>true</c> if remember_user; otherwise, <c>false</c>.</value>
		public bool RememberUser
		{
			get
			{
				return rememberUser;
			}
			set
			{
				rememberUser = value;
			}
		}
		
		/// <summary>
		/// Gets convert to json string.
		/// </summary>
		/// <value>The json string.</value>
		public string ToJsonString
		{
			get
			{
				// Null string fields are omitted entirely rather than written as null.
				JSONNode jObject = JSONNode.Parse ("{}");
				if(SecretKey != null)
					jObject.Add("secret_key", SecretKey);
				if(EnvironmentType != null)
					jObject.Add("env_type", EnvironmentType);
				if(MerchantPrivacyPolicyURL != null)
					jObject.Add("merchant_privacy_policy_url", MerchantPrivacyPolicyURL);
				if(MerchantUserAgreementURL != null)
					jObject.Add("merchant_user_agreement_url", MerchantUserAgreementURL);
				// Flags are written as the strings "true"/"false", not JSON booleans, so the
				// plugin side must read them as text.
				jObject.Add("is_debug", IsDebugEnabled ? "true" : "false");
				jObject.Add("remember_user", RememberUser ? "true" : "false");
				return jObject.ToString();
			}
		}
		
		#endregion
	}
}
