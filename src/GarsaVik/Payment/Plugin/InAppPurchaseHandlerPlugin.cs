/*
 * Bridges Unity code to an Android billing plugin through static methods. InitInAppPurchase
 * creates the Java plugin instance once, for provider "GOOG", and gives it a GameObject name and
 * method name to send results to. CheckAvailablePackages, PurchaseProducts and ConsumeProducts
 * forward to that cached instance. They return false when it is missing or the configured provider
 * is not "GOOG". DeInit releases the instance, so InitInAppPurchase must run before any other
 * call.
 */
using UnityEngine;
using System;
using System.Reflection;

namespace GarsaVik.Payment.Plugin
{
	public class InAppPurchaseHandlerPlugin : MonoBehaviour
	{
		#region Android Plugin Integration for IAP

		/// <summary>
		/// Shared by every method; null means the plugin has not been initialised or was released.
		/// </summary>
		private static AndroidJavaObject IABActivityContext = null;
		private static AndroidJavaObject PaypalActivityContext = null;

		public static bool InitInAppPurchase(string provider, string gameObjectName,
				string methodName, string config)
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "] : " +
					"provider = " + provider + ": gameObjectName = " + gameObjectName + ": methodName = " + methodName, 300);
			// Any empty argument gives false. The result stays true when the instance already
			// exists, in which case creation is skipped, and for unknown providers, which are only
			// logged.
			bool result = true; 
			if(string.IsNullOrEmpty(provider) || string.IsNullOrEmpty(gameObjectName) || string.IsNullOrEmpty(methodName))
			{
				return false;
			}
			
			switch(provider)
			{
			case "GOOG":
				if(IABActivityContext == null)
				{	
					using(var pluginClass = new AndroidJavaClass("com.iproinc.inappbilling.plugin.InAppBillingPlugin"))
					{
						if(pluginClass != null)
						{
							IABActivityContext = pluginClass.CallStatic<AndroidJavaObject>("instance");
							if(IABActivityContext != null)
							{
								IABActivityContext.Call("InitService", gameObjectName, methodName, config);
							}
							else
							{
								result = false;
							}
						}
					}
				}
				break;
			default:
				JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "] : provider not matched ", 300);
				break;
			}
			return result;
		}
		
		public static bool CheckAvailablePackages(string productList)
		{
			JalvabexUtils.Log("[" + MethodBase.GetCurrentMethod().Name + "] : " +
					"productList = " + productList, 300);
			bool result = true;
			
			// The provider comes from InAppPurchase's configuration, not from a parameter.
			if("GOOG".Equals(InAppPurchase.Instance.ProviderConfig.Provider))
			{
				if(IABActivityContext != null)
				{
					IABActivityContext.Call("GetProducts",productList);
				}
				else
				{
					result = false;
				}
			}
			else
			{
				result = false;
			}
			
			return result;
		}
		
		public static bool PurchaseProducts(string info, string provider = null)
		{
			// Returns true only when the purchase call was actually forwarded to the plugin.
			bool result = false;
			if("GOOG".Equals(InAppPurchase.Instance.ProviderConfig.Provider)
					&& (IABActivityContext != null))
			{
				IABActivityContext.Call("BuyProduct", info);
				result = true;
			}
			
			return result;
		}
		
		public static bool DeInit(string provider)
		{
			bool result = false;
			
			if(!string.IsNullOrEmpty(provider))
			{
				if("GOOG".Equals(provider) && (IABActivityContext != null))
				{
					IABActivityContext.Call("DeInitPlugin");
					// Clearing the cache lets a later InitInAppPurchase create a fresh instance.
					// Returns false for an empty or other provider, or when nothing was
					// initialised.
					IABActivityContext = null;
					result = true;
				}
				else
				{
					result = false;
				}
			}
			
			return result;
		}
		
		public static bool ConsumeProducts(string info)
		{
			bool result = true;
			// Same checks as CheckAvailablePackages: it needs provider "GOOG" and an initialised
			// instance.
			if("GOOG".Equals(InAppPurchase.Instance.ProviderConfig.Provider))
			{
				if(IABActivityContext != null)
				{
					IABActivityContext.Call("ConsumeProduct",info);
				}
				else
				{
					result = false;
				}
			}
			else
			{
				result = false;
			}
			
			return result;
		}
		#endregion
		
		public static void InitPaypal(string gameObjectName,
				string methodName, string config)
		{
			if(gameObjectName == null || gameObjectName.Length <= 0 ||
					methodName == null || methodName.Length <= 0)
			{
				return;
			}
		}
	}
}
