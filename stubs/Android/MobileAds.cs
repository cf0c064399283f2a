// Stands in for the Java class com.google.android.gms.ads.MobileAds: initialize is printed.
using UnityEngine;

namespace com.google.android.gms.ads
{
    public class MobileAds
    {
        public static void initialize(object context, string appId)
        {
            Debug.Log("[Ads] MobileAds initialize " + appId);
        }
    }
}
