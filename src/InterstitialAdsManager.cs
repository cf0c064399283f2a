/*
 * Requests, tracks and shows AdMob interstitials, keeping at most one InterstitialAd per AdsType
 * in a dictionary. Load requests a new ad unless a loaded, unshown one exists, and each new
 * request destroys the ad it replaces. When a game-start or game-exit ad finishes loading, it is
 * shown after a configured delay through AdsManager. When one of those closes, a new one is
 * requested at once. Show marks the ad as showed, so IsLoaded then reports false and the next Load
 * replaces it.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine;


public class InterstitialAdsManager
{
    public static int InterCD = 60;

    private static InterstitialAdsManager instance;

    Dictionary<AdsType, InterstitialAd> dic = new Dictionary<AdsType, InterstitialAd>();
    /// <summary>
    /// Set to Time.time at the start of every request, even one that stops early for a missing ID.
    /// </summary>
    public static float begintime = 0;

    private InterstitialAdsManager()
    {
    }
    public static InterstitialAdsManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new InterstitialAdsManager();
            }
            return InterstitialAdsManager.instance;
        }
    }

    private void RequestAdmobAds(AdsType adsType)
    {

        begintime = Time.time;
        string strAdmobID = AdIDItemManager.Instance.getADId(adsType,AdsManager.Instance.mPlanType,AdsManager.Instance.mOsType,EnumAdSource.Admob);
        Debug.Log("RequestAdmobAds, id = "+strAdmobID );
        // With no ID, no ad is created and the dictionary keeps whatever ad it held for this type.
        if (string.IsNullOrEmpty(strAdmobID))
        {
            return;
        }
        InterstitialAd interstitial = new InterstitialAd(strAdmobID);
        interstitial.LoadAd(new AdRequest.Builder().Build());
        interstitial.OnAdLoaded += AdmobHandleOnAdLoaded;
        // The closed handler captures adsType, records the show time for that type and destroys
        // the closed ad. For game-start and game-exit ads it then requests a replacement at once.
        interstitial.OnAdClosed += (object sender, EventArgs e) =>
            {
                InterstitialAd admobInterstitial = sender as InterstitialAd;
                AdsManager.Instance.updateLastAdsShowTime(adsType);
                Debug.Log("OnAdClosed  adsType="+adsType);
                admobInterstitial.Destroy();
                // Promotion and re-request work is queued to the main thread, as on the load path.
                UIManager.Instance.AddActionNeedRunInMainThread(() => {
                    PromotionsManager.Instance.OnAdClose();
                    if (adsType == AdsType.GAME_EXIT || adsType == AdsType.GAME_START)
                    {
                        this.RequestAdmobAds(adsType);
                    }
                });

            };
        // AdmobHandleOnAdLoaded reads this ID back from the sender to find the ad's AdIDItem and
        // type.
        interstitial.id = strAdmobID;
        interstitial.OnAdOpening += (object sender, EventArgs args) =>
        {
        };
        interstitial.OnAdLeavingApplication += (object sender, EventArgs args) =>
        {
            // Counts each time an interstitial sends the user out of the app.
            Blog.Instance.click_inter_2++;
        };
        interstitial.OnAdFailedToLoad += AdmobHandleOnAdFailedToLoad;

        if (dic.ContainsKey(adsType))
        {
            // The ad it replaces may still be loading; destroyed, it raises no load event.
            dic[adsType].Destroy();
            dic[adsType] = interstitial;
        }else
        {
            dic.Add(adsType, interstitial);
        }
    }

    /// <summary>
    /// Only GAME_EXIT and GAME_START do anything here. With a configured delayTime of 2 it waits
    /// two seconds before calling AdsManager.ShowAd, while 0 shows at once. The Facebook app event
    /// is logged only if the Facebook SDK is initialized.
    /// </summary>
    public System.Collections.IEnumerator ShowAdsDelay(AdsType type)
    {
        if (type == AdsType.GAME_EXIT)
        {
            if (JsonManager.Instance.adsConfigure.leavelGame.delayTime != 0)
            {
                yield return new WaitForSeconds(JsonManager.Instance.adsConfigure.leavelGame.delayTime);
            }
            AdsManager.Instance.ShowAd(AdsType.GAME_EXIT);
            if (FB.IsInitialized)
            {
                FB.LogAppEvent("game_exit_inter", 1);
            }

        }

        if (type == AdsType.GAME_START)
        {
            if (JsonManager.Instance.adsConfigure.startGame.delayTime != 0)
            {
                yield return new WaitForSeconds(JsonManager.Instance.adsConfigure.startGame.delayTime);
            }
            AdsManager.Instance.ShowAd(AdsType.GAME_START);
            if (FB.IsInitialized)
            {
                FB.LogAppEvent("game_start_inter", 1);
            }
        }
    }

    void AdmobHandleOnAdLoaded(object sender, System.EventArgs args)
    {
        string adId = (sender as InterstitialAd).id;
        if(string.IsNullOrEmpty(adId))
        {
            return;
        }
        // IDs that AdIDItemManager does not know are ignored, and the ad simply stays loaded.
        AdIDItemManager.AdIDItem item = AdIDItemManager.Instance.getAdItem(adId);
        if (item != null)
        {
            Debug.Log("Admob Load Success, type = " + item.adType);
            // Game-result ads are not shown on load; they wait for an explicit Show call.
            if (item.adType == AdsType.GAME_EXIT || item.adType == AdsType.GAME_START)
            {
                // Runs on UIManager because this class is not a MonoBehaviour and cannot start
                // coroutines, and is queued for the main thread, as load events can arrive off it.
                UIManager.Instance.AddActionNeedRunInMainThread(() => UIManager.Instance.StartCoroutine(ShowAdsDelay(item.adType)));
            }
        }

    }

    void AdmobHandleOnAdFailedToLoad(object sender, System.EventArgs args)
    {
        Debug.Log("Admob Load Failed");
    }

    /// <summary>
    /// 全屏广告是否加载
    /// </summary>
    public bool IsLoaded(AdsType type)
    {
        if(dic.ContainsKey(type) && dic[type]!=null)
        {
            // A loaded ad that has been shown counts as not loaded, so Load then requests a fresh
            // one.
            return dic[type].IsLoaded() && !dic[type].showed;
        }else
        {
            return false;
        }
    }

    /// <summary>
    /// 全屏广告主动加载请求
    /// </summary>
    public void Load (AdsType type)
    {
        if(IsLoaded(type))
        {
            return;
        }
        Debug.Log("Load  RequestAdmobAds, type ="+type);
        RequestAdmobAds(type);
    }

    /// <summary>
    /// 全屏广告主动显示方法
    /// </summary>
    public void Show (AdsType type)
    {
        if(dic.ContainsKey(type)&&dic[type]!=null && dic[type].IsLoaded())
        {
            Blog.Instance.click_inter++;
            dic[type].Show();
            dic[type].showed = true;
            // Only game-result shows record the level through AdsManager.setLastAdsShowLevel.
            if(type == AdsType.GAME_RESULT)
            {
                AdsManager.setLastAdsShowLevel();
            }
            AdsManager.Instance.updateLastAdsShowTime(type);
        }
    }
}
