// Project wrapper over the Facebook sign-in and share service, which is absent here: calls are logged and nothing else happens; the user is never signed in.
using UnityEngine;

public class FacebookFunctionality : MonoBehaviour
{
	public void Start_FacebookShare()
	{
		JalvabexUtils.Log("[FacebookFunctionality] Start_FacebookShare: no Facebook service", 300);
	}

	public void FBLogOut()
	{
		JalvabexUtils.Log("[FacebookFunctionality] FBLogOut: no Facebook service", 300);
	}
}
