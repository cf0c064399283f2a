/*
 * Double-buffers Audience Network native ads for one placement. A new ad loads into the spare slot
 * while the current one stays in place, and on success the two slots swap. The load callback then
 * fetches the ad's images, pushes its text to NativeAdsManager, and for start and exit placements
 * asks AdsManager to show it. RecordImpression logs an impression once per ad. ChangeAds reloads
 * only when no unshown ad is ready.
 */
using AudienceNetwork;
using Facebook.Unity;
using UnityEngine;

public class FacebookAdsBase {

    /// <summary>
    /// Two slots: now indexes the current ad and 1 - now the one being loaded. For example, with
    /// now at 0 the load goes into slot 1, and a successful load sets now to 1.
    /// </summary>
    AudienceNetwork.NativeAd[] nativeAds = new AudienceNetwork.NativeAd[2];

    string adID = "YOUR_FACEBOOK_PLACEMENT_ID";
    private int now;
    /// <summary>
    /// Cleared when a load starts and set when it finishes. IsLoaded is therefore false during any
    /// reload, even though the previous ad is still in the current slot.
    /// </summary>
    private bool isLoaded;
    private AdsType adType;

    public FacebookAdsBase(string AdID,AdsType adType)
    {
        now = 0;
        this.adID = AdID;
        this.adType = adType;
    }

    public AudienceNetwork.NativeAd NativeAd { get { return nativeAds[now]; } }

    public string GetID()
    {
        return this.adID;
    }

    public void LoadAds()
    {
        isLoaded = false;
        nativeAds[1- now] = new AudienceNetwork.NativeAd(this.adID,adType);
        nativeAds[1 - now].AdImpression = false;
        nativeAds[1 - now].isShowed = false;
        nativeAds[1 - now].RegisterGameObjectForImpressionNGUI(UIManager.Instance.gameObject);
        nativeAds[1 - now].NativeAdDidLoad = () =>
        {
            isLoaded = true;
            Debug.Log("did load");
            // The swap must come before the image and text calls below, because from here on
            // NativeAd refers to the ad that just loaded.
            now = 1 - now;
            UIManager.Instance.StartCoroutine(NativeAd.LoadCoverImage(NativeAd.CoverImageURL));
            UIManager.Instance.StartCoroutine(NativeAd.LoadIconImage(NativeAd.IconImageURL));
            UIManager.Instance.StartCoroutine(NativeAd.LoadAdChoicesImage(NativeAd.AdChoicesImageURL));
            Debug.Log("NativeAd.AdChoicesImageURL:" + NativeAd.AdChoicesImageURL);
            NativeAdsManager.Instance.Refresh(adType, NativeAd.Title, (NativeAd.Body),
                NativeAd.Subtitle, NativeAd.SocialContext, NativeAd.CallToAction, null, null);
            // Start and exit native ads each ask for their own placement to be shown.
            if (adType==AdsType.GAME_START||adType==AdsType.GAME_EXIT)
            {
                AdsManager.Instance.ShowAd(adType);
            }
            if (adType==AdsType.GAME_RESULT)
            {
                // Seconds elapsed since InterstitialAdsManager.begintime, logged as the value of a
                // Facebook app event.
                float sec = Time.time - InterstitialAdsManager.begintime;
                FB.LogAppEvent("GameResult_ad", sec, null);
            }            
        };
        nativeAds[1 - now].NativeAdDidFailWithError = (string error) =>
        {
            Debug.Log("faild:" + error);
        };

        nativeAds[1 - now].NativeAdWillLogImpression = () =>
        {
            Debug.Log("logimpressing");
        };

        nativeAds[1 - now].NativeAdDidClick = () =>
        {
        };

        nativeAds[1 - now].LoadAd();
    }

    public void RecordImpression()
    {
        if (NativeAd == null)
            return;
        // AdImpression starts false for every new ad. Each ad therefore updates the last-show time
        // and logs its external impression at most once.
        if (!NativeAd.AdImpression)
        {
            NativeAd.AdImpression = true;
            AdsManager.Instance.updateLastAdsShowTime(adType);
            NativeAd.ExternalLogImpression();
        }
    }


    public bool IsLoaded()
    {
        return isLoaded && NativeAd != null && !NativeAd.isShowed;
    }

    public void Distroy()
    {
        for (int i =0;i<2;++i)
            if (nativeAds[i] != null)
                nativeAds[i].Dispose();
    }

    public void ChangeAds()
    {
        if (IsLoaded())
            return;
        // Disposes the spare-slot ad before LoadAds replaces it with a new one.
        if (nativeAds[1-now])
            nativeAds[1- now].Dispose();
        this.LoadAds();
    }
}
