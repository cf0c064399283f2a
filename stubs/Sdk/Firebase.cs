// Stands in for the Firebase Unity SDK, Analytics part (Firebase.Analytics.FirebaseAnalytics): calls are printed.
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name)
        {
            Debug.Log("[Firebase] LogEvent " + name);
        }

        public static void SetUserProperty(string name, string property)
        {
            Debug.Log("[Firebase] SetUserProperty " + name + "=" + property);
        }
    }
}
