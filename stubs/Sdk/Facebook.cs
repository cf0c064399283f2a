// Stands in for the Facebook SDK for Unity (Facebook.Unity.FB): calls are accepted and printed.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// Sets IsInitialized and calls onInitComplete at once, inside Init; onHideUnity and
        /// authResponse are ignored, unlike the real SDK.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            Debug.Log("[FB] Init");
            if (onInitComplete != null) onInitComplete();
        }

        public static void ActivateApp()
        {
            Debug.Log("[FB] ActivateApp");
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            Debug.Log("[FB] LogAppEvent " + logEvent + (valueToSum.HasValue ? " " + valueToSum.Value : ""));
        }

        public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null)
        {
            Debug.Log("[FB] LogPurchase " + logPurchase + " " + (currency ?? "USD"));
        }
    }
}
