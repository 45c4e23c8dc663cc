// A plain stand-in for the Zendesk support SDK plug-in: it keeps the shared object and reports the settings fetch as a success.
using System;
using System.Collections;
using UnityEngine;

namespace ZendeskSDK
{
    public class ZDKError
    {
    }

    public static class ZDKConfig
    {
        public static GameObject SharedGameObject { get; private set; }

        public static void Initialize(GameObject gameObject)
        {
            SharedGameObject = gameObject;
        }

        public static void OnApplicationPause(bool pauseStatus)
        {
        }

        // The native side would deliver its answer here; no native side exists, so there is nothing to route.
        public static void CallbackResponse(string results)
        {
        }
    }

    public static class ZDKSettingsProvider
    {
        public static void GetSdkSettings(Action<Hashtable, ZDKError> callback)
        {
            if (callback != null)
                callback(new Hashtable(), null);
        }
    }
}
