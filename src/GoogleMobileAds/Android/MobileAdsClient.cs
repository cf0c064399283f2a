/*
 * Starts the Google Mobile Ads SDK on Android through one shared client, which fetches Unity's
 * current activity and passes it with the app ID to the Java MobileAds class.
 */
using UnityEngine;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Android
{
    public class MobileAdsClient : IMobileAdsClient
    {
        private static MobileAdsClient instance = new MobileAdsClient();

        /// <summary>
        /// The private constructor leaves the eagerly created static instance as the only client.
        /// </summary>
        private MobileAdsClient() {}

        public static MobileAdsClient Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Initializes the Mobile Ads SDK with the specified GoogleAdMobAppID.
        /// </summary>
        /// <param name="appId"> GoogleAdMobAppID</param>
        public void Initialize(string appId)
        {
            AndroidJavaClass playerClass =
                    new AndroidJavaClass("com.unity3d.player.UnityPlayer");

            // The activity serves as the Android context that initialize requires.
            AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
              
            AndroidJavaClass mobileAdsClass =
                    new AndroidJavaClass("com.google.android.gms.ads.MobileAds");
            mobileAdsClass.CallStatic("initialize", activity, appId);
        }
    }
}
