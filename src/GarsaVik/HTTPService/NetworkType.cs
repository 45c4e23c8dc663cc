/*
 * Translates Unity's Application.internetReachability into short string codes: carrier data
 * becomes MOB, local area network becomes WIFI and no reachability becomes NONC. The Get property
 * reads the current state again on each access.
 */
using UnityEngine;

namespace GarsaVik.HTTPService
{
    public static class NetworkType
    {
        public const string NO_NETWORK =    "NONC";
        public const string WIFI_NETWORK =  "WIFI";
        public const string MOBILE_NETWORK = "MOB";

        public static string Get
        {
            get
            {
                // Returned unchanged only if the reachability value matches none of the three
                // cases below.
                string network_type = string.Empty;
                switch (Application.internetReachability)
                {
                    case NetworkReachability.ReachableViaCarrierDataNetwork:
                        network_type = MOBILE_NETWORK;
                        break;
                    case NetworkReachability.ReachableViaLocalAreaNetwork:
                        network_type = WIFI_NETWORK;
                        break;
                    case NetworkReachability.NotReachable:
                        network_type = NO_NETWORK;
                        break;
                }
                return network_type;
            }
        }
    }
}
