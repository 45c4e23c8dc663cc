using UnityEngine;
using System.Runtime.InteropServices;

using SimpleJSON;

public class SMSHandlerPlugin : MonoBehaviour 
{
	[DllImport ("__Internal")]
    private static extern void _SendSMS(string gameObjectName,string methodName,string content);
	
	public static void SendSMS(string gameObjectName,string methodName,string content) 
	{
		#if UNITY_IOS
		if(Application.platform==RuntimePlatform.IPhonePlayer)
		{
			_SendSMS(gameObjectName,methodName,content);
		}
		#endif
	}
	
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
	}	
}
