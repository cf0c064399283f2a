using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Wraps Admob's one reward video. A loaded video serves each slot whose load AdsManager allowed
/// since the last show; its reward pays one hint's worth of coins and counts toward that slot's
/// daily cap.
/// </summary>
public class RewardVideoManager
{
    private static RewardVideoManager instance = null;

    public bool isVideoShowing = false;

    RewardBasedVideoAd rewardBasedVideo;
    bool isLoading = false;
    List<AdsType> loadTypes = new List<AdsType>();
    AdsType showType;

    public static RewardVideoManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new RewardVideoManager();
            }
            return instance;
        }
    }

    private RewardVideoManager()
    {
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdLoaded += HandleOnAdLoaded;
        rewardBasedVideo.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        rewardBasedVideo.OnAdRewarded += HandleOnAdRewarded;
        rewardBasedVideo.OnAdClosed += HandleOnAdClosed;
    }

    /// <summary>
    /// AdsManager has checked the slot's level and daily cap; a video already loaded or loading
    /// is not requested again.
    /// </summary>
    public void load(GameObject gameObj, AdsType type)
    {
        string adId = AdIDItemManager.Instance.getADId(type, AdsManager.Instance.mPlanType, AdsManager.Instance.mOsType, EnumAdSource.Admob);
        if (string.IsNullOrEmpty(adId))
        {
            return;
        }
        if (!loadTypes.Contains(type))
        {
            loadTypes.Add(type);
        }
        if (isLoading || isVideoShowing || rewardBasedVideo.IsLoaded())
        {
            return;
        }
        isLoading = true;
        rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), adId);
    }

    public bool isLoaded(AdsType type)
    {
        return !isVideoShowing && loadTypes.Contains(type) && rewardBasedVideo.IsLoaded();
    }

    /// <summary>
    /// After a show every slot has to be loaded again, so its cap is checked again.
    /// </summary>
    public void showAd(AdsType type)
    {
        if (!isLoaded(type))
        {
            return;
        }
        showType = type;
        isVideoShowing = true;
        loadTypes.Clear();
        Blog.Instance.click_reward++;
        AdsManager.Instance.updateLastAdsShowTime(type);
        rewardBasedVideo.Show();
    }

    void HandleOnAdLoaded(object sender, EventArgs args)
    {
        isLoading = false;
        Debug.Log("RewardVideo Load Success");
    }

    void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        isLoading = false;
        Debug.Log("RewardVideo Load Failed");
    }

    // Google Mobile Ads events can arrive off Unity's main thread, so the payment is queued for it.
    void HandleOnAdRewarded(object sender, Reward args)
    {
        AdsType type = showType;
        UIManager.Instance.AddActionNeedRunInMainThread(() =>
        {
            int coins = CurrencyController.getCoinsPerHint();
            if (UIManager.Instance.CoinsScript() != null)
            {
                UIManager.Instance.CoinsScript().PlayGetCoinsEct(coins);
            }
            else
            {
                CurrencyController.setCoins(CurrencyController.getCoins() + coins);
            }
            if (type == AdsType.FREE_HINT_ICON)
            {
                addFreeTimes("iconfreetimes", "lasticonfreetime");
            }
            else
            {
                addFreeTimes("popfreetimes", "lastpopfreetime");
            }
        });
    }

    void HandleOnAdClosed(object sender, EventArgs args)
    {
        UIManager.Instance.AddActionNeedRunInMainThread(() =>
        {
            isVideoShowing = false;
        });
    }

    /// <summary>
    /// The day runs from the first reward after the last one more than a day old, as
    /// AdsManager.LoadAds reads it.
    /// </summary>
    void addFreeTimes(string timesKey, string timeKey)
    {
        string lastDate = PlayerPrefs.GetString(timeKey, string.Empty);
        if (string.IsNullOrEmpty(lastDate) || (DateTime.UtcNow - DateTime.Parse(lastDate)).TotalDays > 1)
        {
            PlayerPrefs.SetString(timeKey, DateTime.UtcNow.ToString());
            PlayerPrefs.SetInt(timesKey, 1);
        }
        else
        {
            PlayerPrefs.SetInt(timesKey, PlayerPrefs.GetInt(timesKey) + 1);
        }
    }
}
