/*
 * Gets the Android deep-link plugin's singleton once through JNI, caches it in a static field, and
 * on every call passes the given game object and method names to InitService as the target for
 * deep-link results.
 */
using UnityEngine;

using SimpleJSON;

public class DeepLinkHandlerPlugin : MonoBehaviour {
	
	
	static AndroidJavaObject DeepLinkContext;
	
	public static void ConfigDeepLink(string gameObjectName, string methodName)
	{
		if (DeepLinkContext == null)
		{
			AndroidJavaClass activityClass = new AndroidJavaClass ("com.garsavik.plugin.deeplinking.Plugin");
			
			if(activityClass != null)
			{
				DeepLinkContext = activityClass.CallStatic<AndroidJavaObject>("instance");
				
				JalvabexUtils.Log("DeepLinkContext : Object Initialized", 300);
			    activityClass.Dispose();
			}
		}
		
		if(DeepLinkContext != null)
		{
			DeepLinkContext.Call("InitService", gameObjectName,methodName);
		}
	}
	
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
	}	
}
