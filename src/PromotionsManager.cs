using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Promotion pop-ups of activity products, configured by JsonManager.SetActivityConfig. After
/// login, after a level, after an ad and before the shop, each when its flag is on, its interval
/// has passed and the user is targeted, an activity product of the shop config is picked and
/// promoted.
/// </summary>
public class PromotionsManager
{
    public static string Pref_LogPromotionSource = "Pref_LogPromotionSource";
    private static string Pref_LoginDays = "PromotionLoginDays";
    private static string Pref_LastLoginDay = "PromotionLastLoginDay";
    private static string Pref_PassedLevels = "PromotionPassedLevels";
    private static string Pref_LastPromotionTime = "PromotionLastTime";

    private static PromotionsManager instance = null;

    public string ActivityIDRemoveAD = "a_activity_removeads";
    public string ActivityIDCoinsP1_1 = "a1_activity";
    public string ActivityIDCoinsP1_2 = "a2_activity";
    public List<string> ActivityIDCoinsP2 = new List<string>();

    public int paidUserPromotionCD;
    public int dayInterval;
    public int levelInterval;
    public bool IsBeforeShop;
    public bool IsAfterAd;
    public bool IsAfterLevel;
    public bool IsAfterLogin;
    public bool IsPaidUser;
    public bool IsAdRemoved;
    public bool needPromotionForUser;
    public bool needNewPopUpPromotion;

    public static PromotionsManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PromotionsManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// A launch is a login.
    /// </summary>
    public void OnApplicationLaunch()
    {
        CountGameLogin();
    }

    /// <summary>
    /// Counts the days with a login since the last login promotion.
    /// </summary>
    public void CountGameLogin()
    {
        string today = DailyController.getTodayDateString();
        if (PlayerPrefs.GetString(Pref_LastLoginDay, string.Empty) != today)
        {
            PlayerPrefs.SetString(Pref_LastLoginDay, today);
            PlayerPrefs.SetInt(Pref_LoginDays, PlayerPrefs.GetInt(Pref_LoginDays, 0) + 1);
        }
    }

    /// <summary>
    /// Shows the activity promotion on login when the shop config asks for it for this user,
    /// once every dayInterval login days; true when it was shown.
    /// </summary>
    public bool OnGameLoginIn()
    {
        if (!IsAfterLogin || PlayerPrefs.GetInt(Pref_LoginDays, 0) < dayInterval
            || !ShowPromotion(LogHelper.PROMOTION_AFTER_LOGIN))
        {
            return false;
        }
        PlayerPrefs.SetInt(Pref_LoginDays, 0);
        return true;
    }

    /// <summary>
    /// After a level: once every levelInterval levels passed.
    /// </summary>
    public void OnGameLevelPass()
    {
        if (!IsAfterLevel)
        {
            return;
        }
        int levels = PlayerPrefs.GetInt(Pref_PassedLevels, 0) + 1;
        PlayerPrefs.SetInt(Pref_PassedLevels, levels);
        if (levels >= levelInterval && ShowPromotion(LogHelper.PROMOTION_AFTER_LEVEL))
        {
            PlayerPrefs.SetInt(Pref_PassedLevels, 0);
        }
    }

    /// <summary>
    /// After an interstitial closed: at most once every paidUserPromotionCD (activityCD) hours.
    /// </summary>
    public void OnAdClose()
    {
        TutorialManager.DealMessage(TutorialMessageType.ADD_CLOSE);
        if (IsAfterAd && IsPromotionCDPassed())
        {
            ShowPromotion(LogHelper.PROMOTION_AFTER_AD);
        }
    }

    /// <summary>
    /// Before the shop opens: at most once every paidUserPromotionCD (activityCD) hours.
    /// </summary>
    public void OnShopShow()
    {
        if (IsBeforeShop && IsPromotionCDPassed())
        {
            ShowPromotion(LogHelper.PROMOTION_BEFORE_SHOP);
        }
    }

    /// <summary>
    /// A paying user gets no more promotions.
    /// </summary>
    public void OnPurchaseFinish(string productId)
    {
        IsPaidUser = true;
        needNewPopUpPromotion = false;
        if (productId == ActivityIDRemoveAD || productId == JsonManager.Instance.getNoAdsProductId())
        {
            IsAdRemoved = true;
        }
    }

    /// <summary>
    /// The remove-ads activity while ads are shown, else the coins activity of the user's shop
    /// group, else the first coins activity of the config; null when none of them is configured.
    /// </summary>
    private string PickActivityID()
    {
        ShopConfig config = JsonManager.Instance.mShopConfig;
        if (config == null || config.activitiesA == null)
        {
            return null;
        }
        ActivityIDCoinsP2.Clear();
        foreach (ProductActivityInfo info in config.activitiesA)
        {
            if (info.ProductID != ActivityIDRemoveAD)
            {
                ActivityIDCoinsP2.Add(info.ProductID);
            }
        }

        List<string> candidates = new List<string>();
        if (!IsAdRemoved)
        {
            candidates.Add(ActivityIDRemoveAD);
        }
        candidates.Add(JsonManager.shopDevide > 0 ? ActivityIDCoinsP1_2 : ActivityIDCoinsP1_1);
        candidates.AddRange(ActivityIDCoinsP2);
        return candidates.Find(id => config.activitiesA.Exists(x => x.ProductID == id));
    }

    private bool ShowPromotion(string source)
    {
        if (!needPromotionForUser || !needNewPopUpPromotion || IsPaidUser)
        {
            return false;
        }
        string activityID = PickActivityID();
        if (activityID == null)
        {
            return false;
        }
        JsonManager.Instance.CurrentActivityID = activityID;
        PlayerPrefs.SetString(Pref_LogPromotionSource, source);
        PlayerPrefs.SetString(Pref_LastPromotionTime, DateTime.Now.ToString(CultureInfo.InvariantCulture));
        LogHelper.LogKeyValueDic(LogHelper.EVENT_PROMOTION, LogHelper.EVENT_PROMOTION, source);
        UIManager.Instance.Show(UIManager.Instance.PopUpPromoteActivityUIName);
        return true;
    }

    private bool IsPromotionCDPassed()
    {
        DateTime last;
        if (!DateTime.TryParse(PlayerPrefs.GetString(Pref_LastPromotionTime, string.Empty), CultureInfo.InvariantCulture, DateTimeStyles.None, out last))
        {
            return true;
        }
        return (DateTime.Now - last).TotalHours >= paidUserPromotionCD;
    }
}
