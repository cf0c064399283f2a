/*
 * Wraps one AdMob custom native template ad behind a lazily created singleton. ChangeAds starts a
 * new request, which drops the previous ad and resets both flags. The load and failure callbacks
 * then set the flags, and IsLoaded is true only when the latest callback since that request was a
 * successful load.
 */
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine;

public class AdmobCustomNativeAdsHelper
{
    static AdmobCustomNativeAdsHelper instance = null;

    CustomNativeTemplateAd nativeAd;
    bool isLoaded;
    bool faildLoaded;
    public static AdmobCustomNativeAdsHelper Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AdmobCustomNativeAdsHelper();
            }
            return instance;
        }
    }

    private AdmobCustomNativeAdsHelper()
    {
    }
    private void RequestAd()
    {
        string adUnitId = "ca-app-pub-0000000000000000/0000000000";
        AdLoader adLoader = new AdLoader.Builder(adUnitId).ForCustomNativeAd("xxxx",HandleOnAdClicked).Build();
        adLoader.LoadAd(new AdRequest.Builder().Build());
        adLoader.OnCustomNativeTemplateAdLoaded += HandleOnAdLoaded;
        adLoader.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        //每次初始化清空上一次请求的广告数据
        isLoaded = faildLoaded = false;
        nativeAd = null;
    }
    private void HandleOnAdClicked(CustomNativeTemplateAd nativeAd, string str)
    {
    }

    void HandleOnAdLoaded(object sender, CustomNativeEventArgs args)
    {
        isLoaded = true;
        faildLoaded = false;
        // The ad is taken from the event args and kept until the next RequestAd clears it.
        nativeAd = args.nativeAd;
    }


    void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        faildLoaded = true;
    }

    //记录广告展示
    public void RecordImpression()
    {
        // nativeAd stays null until a load callback arrives, so call this only after IsLoaded
        // returns true.
        nativeAd.RecordImpression();
    }

    //当点击广告实现跳转的回调  一般是外部浏览器
    public void ClickCallBack()
    {
        if (nativeAd == null)
            return;
    }

    /// <summary>
    /// 广告是否正常加载成功
    /// </summary>
    /// <returns>正常为true</returns>
    public bool IsLoaded()
    {
        // A load followed by a failure gives false, since faildLoaded stays set until a later load
        // clears it; a failure followed by a load gives true.
        return !faildLoaded && isLoaded;
    }
    public void ChangeAds()
    {
        this.RequestAd();
    }
}
