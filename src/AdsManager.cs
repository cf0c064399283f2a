/*
 * Decides whether, when and from which source each kind of ad is loaded and shown, using an ads
 * configuration held in JsonManager, level progress and purchase flags kept in PlayerPrefs. Init
 * picks the plan; the configuration handlers then load the banner. Callers are expected to call
 * LoadAds ahead of time, then ShowAd, which repeats the isLoaded and needShowAds checks before
 * handing off to the reward, interstitial, native or banner manager. Show times recorded through
 * updateLastAdsShowTime feed the cooldown checks in isLoaded, and most checks return false or do
 * nothing while the configuration is still null.
 */
using System;
using Facebook.Unity;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Each value is a key in the per-type cooldown dictionary and selects a branch in the load, check,
/// show and hide switches.
/// </summary>
public enum AdsType
{
    CLOSE_SHOP_FREE_HINT, // shop界面关闭弹出的免费提示
    FREE_HINT_ICON, // 关卡内"+"对应的免费提示 广告
    GAME_EXIT, // 退出时
    GAME_RESULT, // 胜利时
    GAME_START, // 开始游戏时
    BANNER
}

public enum EnumOSType
{
    unknown = 0,
    android,
    ios
}

/// <summary>
/// In this class only enumPlanB adds native ads and a weighted random choice of source; every other
/// plan uses interstitials alone.
/// </summary>
public enum EnumPlanType
{
    enumPlanA = 0,
    /// <summary>
    /// facebook插屏和原生
    /// </summary>
    enumPlanB = 1,
    /// <summary>
    /// admob插屏与模式a
    /// </summary>
    enumPlanC = 2
}

public class AdsManager
{

    public static string PrefKey_PaidPlayers = "PaidPlayers";
    public static string PrefKey_BuyNoAds = "BuyNoAds";

    /// <summary>
    /// Read from the "adDivideType" preference in Init; -1 means no stored split, so the plan
    /// passed to Init is used.
    /// </summary>
    public static int divideType = -1;  //分流用到的划分方式

    /// <summary>
    /// Created lazily on first access to Instance; there is no locking, so first access is assumed
    /// to happen on one thread.
    /// </summary>
    private static AdsManager instance;

    public static AdsManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AdsManager();
            }
            return instance;
        }
    }

    private AdsManager()
    {

    }

    public EnumOSType mOsType;
    public EnumPlanType mPlanType = EnumPlanType.enumPlanA;

    /// <summary>
    /// Last UTC show time per ad type, compared against each type's configured cooldown in seconds.
    /// </summary>
    public Dictionary<AdsType, DateTime> mLastAdsShowTime = new Dictionary<AdsType, DateTime>();
    /// <summary>
    /// Shared last show time across the three interstitial types; its default is DateTime.MinValue,
    /// so the InterCD check passes until the first recorded show.
    /// </summary>
    public DateTime mLastInterShowTime;

    public bool popRewardVideoCdStart = false;

    /// <summary>
    /// The ad-ID request is only started here; the configuration may still be null afterwards,
    /// which is why the window-limit save is guarded.
    /// </summary>
    public void Init(EnumPlanType planType)
    {
        CourseHttpRequestHelper.Instance.AsyncGetWithWebRequest(HttpRequestType.AD_ID_CONFIGURE);
        divideType = PlayerPrefs.GetInt("adDivideType", -1);
        if (divideType == -1)
        {
            mPlanType = planType;
        }
        else
        {
            // A stored value of 1 selects enumPlanC; any other stored value except -1 (for example
            // 0 or 2) selects enumPlanB, ignoring planType.
            mPlanType = divideType == 1 ? EnumPlanType.enumPlanC : EnumPlanType.enumPlanB;
        }
        mOsType = EnumOSType.android;
        UIManager.Instance.SetText(divideType.ToString());

        if(JsonManager.Instance.adsConfigure != null)
        NotificationManager.Instance.SaveMaxTimes(JsonManager.Instance.adsConfigure.windowMaxTimes);
    }

    /// <summary>
    /// Records now as the show time for the type and, for the three interstitial types, also moves
    /// the shared interstitial timestamp forward.
    /// </summary>
    public void updateLastAdsShowTime(AdsType adsType)
    {
        if(!AdsManager.Instance.mLastAdsShowTime.ContainsKey(adsType))
        {
            AdsManager.Instance.mLastAdsShowTime.Add(adsType, DateTime.UtcNow);
        }
        else
        {
            AdsManager.Instance.mLastAdsShowTime[adsType] = DateTime.UtcNow;
        }
        if(adsType == AdsType.GAME_EXIT || adsType == AdsType.GAME_RESULT || adsType == AdsType.GAME_START)
        {
            updateLastInterAdsShowTime();
        }
    }

    void updateLastInterAdsShowTime()
    {
        // The timestamp is only moved forward, so a clock that goes backwards does not reset it to
        // an earlier time.
        if(DateTime.Compare(DateTime.UtcNow, mLastInterShowTime) > 0)
        {
            AdsManager.Instance.mLastInterShowTime = DateTime.UtcNow;
        }
    }

    #region 记录GameResult中广告弹出的关卡
    public static string PrefKey_GameResultAdsLevel = "GameResultAdsLevel";
    public static string getPrefkey_GameResultAdsLevel()
    {
        // The key includes the language index, so each language keeps its own record, e.g. index 2
        // gives "GameResultAdsLevel_2".
        return PrefKey_GameResultAdsLevel + "_" + JsonManager.Instance.GetLanguageIndex();
    }
    /// <summary>
    /// Only ever raises the stored level: with 12 stored and the current level 10, nothing is
    /// written.
    /// </summary>
    public static void setLastAdsShowLevel()
    {
        int curLevel = GameLevelController.getCurLevel(false);
        int lastLevel = AdsManager.getLastAdsShowLevel();
        if (lastLevel < curLevel)
        {
            PlayerPrefs.SetInt(getPrefkey_GameResultAdsLevel(), curLevel);
        }
    }

    public static int getLastAdsShowLevel()
    {
        // Returns -1 when nothing has been stored for the current language.
        return PlayerPrefs.GetInt(getPrefkey_GameResultAdsLevel(), -1);
    }
    #endregion
    /// <summary>
    /// result界面广告频次
    /// </summary>
    public bool checkResultAdsLevelAllow()
    {
        if (JsonManager.Instance.adsConfigure == null) return false;
        var cdLevelList = JsonManager.Instance.adsConfigure.gameResult.cdLevelList;
        int curLevel = GameLevelController.getCurLevel(false);
        int index = 0;
        // Finds the first entry whose levelStart is above the current level; the entry before it
        // is the band that applies, so entries are expected in ascending levelStart order.
        for(int i=0; i<cdLevelList.Count; ++i)
        {
            AdsCDLevelStruct level = cdLevelList[i];
            if(curLevel < level.levelStart)
            {
                index = i;
                break;
            }
        }
        // Index 0 means the level is below the first band or at or above every band's start, and
        // both cases refuse the ad.
        if (index <= 0)
        {
            return false;
        }
        var cdStruct = cdLevelList[index - 1];
        // With bands {start 5, interval 3} and {start 20, interval 2} and level 11, the second
        // band stops the loop, the first applies, and (11-5)%3 is 0, so the ad is allowed.
        bool sameLevelAllow = (curLevel - cdStruct.levelStart) % cdStruct.interval == 0;
        bool gapLevelAllow = true;
        int lastAdsLevel = getLastAdsShowLevel();
        // Only on the level equal to getMaxLevel: with interval 3, last ad at 9 and current level
        // 11, 11-9 is 2, which is below 3, so the ad is refused.
        if (curLevel == GameLevelController.getMaxLevel() && curLevel - lastAdsLevel < cdStruct.interval)
        { // 过关卡上限前的最后一关
            gapLevelAllow = false;
        }

        return sameLevelAllow && gapLevelAllow;
    }

    /// <summary>
    /// The raw JSON is saved before parsing, and adsConfigure must be assigned before LoadAds
    /// because LoadAds returns at once while it is null.
    /// </summary>
    public void OnLoadDataSuccess(string data)
    {
        Debug.Log("data:" + data);
        PlayerPrefs.SetString(JsonManager.PrefKey_AdsConfigure, data);
        JsonManager.Instance.adsConfigure = JsonUtility.FromJson<AdsConfigure>(data);
        AdsManager.Instance.LoadAds(UIManager.Instance.gameObject, AdsType.BANNER);
        
        NotificationManager.Instance.SaveMaxTimes(JsonManager.Instance.adsConfigure.windowMaxTimes);
        
    }

    public void OnLoadDataFaild()
    {
        Debug.Log("adsmanager.OnLoadDataFaild faild");

        // LoadAds does nothing when no configuration has been parsed, so this only loads a banner
        // if adsConfigure was already set.
        AdsManager.Instance.LoadAds(UIManager.Instance.gameObject, AdsType.BANNER);
    }

    /// <summary>
    /// Applies the per-type gates (start level, cooldowns, level bands, purchase flags) before
    /// asking the matching manager whether an ad is ready.
    /// </summary>
    public bool isLoaded(AdsType type)
    {
        if (JsonManager.Instance.adsConfigure == null)
        {
            return false;
        }
        
        string adsKeyFb = AdIDItemManager.Instance.getADId(type, mPlanType, mOsType, EnumAdSource.Facebook);
        string adsKeyAdmob = AdIDItemManager.Instance.getADId(type, mPlanType, mOsType, EnumAdSource.Admob);
        switch (type)
        {
            case AdsType.CLOSE_SHOP_FREE_HINT:
                int startLevelPopShopItem = JsonManager.Instance.adsConfigure.freeHintPop.startLevel;
                if (GameLevelController.getMaxLevel() < startLevelPopShopItem)
                {
                    return false;
                }
                return RewardVideoManager.Instance.isLoaded(type);

            case AdsType.FREE_HINT_ICON:
                int startLevelHint = JsonManager.Instance.adsConfigure.freeHintIcon.startLevel;
                int cdIconHint = JsonManager.Instance.adsConfigure.freeHintIcon.cd;
                if (GameLevelController.getMaxLevel() < startLevelHint)
                {
                    return false;
                }
                if (mLastAdsShowTime.ContainsKey(AdsType.FREE_HINT_ICON))
                {
                    if ((DateTime.UtcNow - mLastAdsShowTime[AdsType.FREE_HINT_ICON]).TotalSeconds < cdIconHint)
                    {
                        return false;
                    }
                }
                // Checked even though needShowAds lets reward types through, so paid or no-ads
                // players never get the free hint icon ad here.
                if (AdsManager.getPaidPlayer() || AdsManager.getBuyNoAds())
                {
                    return false;
                }
                return RewardVideoManager.Instance.isLoaded(type);
            case AdsType.GAME_EXIT:
                int cdGameExit = JsonManager.Instance.adsConfigure.leavelGame.cd;
                if (mLastAdsShowTime.ContainsKey(AdsType.GAME_EXIT))
                {

                    if ((DateTime.UtcNow - mLastAdsShowTime[AdsType.GAME_EXIT]).TotalSeconds < cdGameExit)
                    {
                        Debug.Log("IsLoaded GAME_EXIT false , cdGameExit = " + cdGameExit);
                        return false;
                    }

                }
                // Besides its own cooldown, an exit ad waits for the shared interstitial cooldown,
                // which shows of start and result ads also reset.
                if ((DateTime.UtcNow - mLastInterShowTime).TotalSeconds < InterstitialAdsManager.InterCD)
                {
                    return false;
                }
                // No exit ad while the daily login reward can still be claimed.
                if (DailyLoginController.isDailyLoginAvailable())
                {
                    return false;
                }

                if (mPlanType == EnumPlanType.enumPlanB)
                {
                    return InterstitialAdsManager.Instance.IsLoaded(type) || NativeAdsManager.Instance.IsLoaded(AdsType.GAME_EXIT);
                }
                else
                {
                    return InterstitialAdsManager.Instance.IsLoaded(type);
                }
            case AdsType.GAME_RESULT:
                int startLevelGameResult = JsonManager.Instance.adsConfigure.gameResult.startLevel;
                int cdGameResult = JsonManager.Instance.adsConfigure.gameResult.cd;

                // Result ads are gated only by the level bands, not by any time cooldown.
                if(!checkResultAdsLevelAllow())
                {
                    return false;
                }
                if (mPlanType == EnumPlanType.enumPlanB)
                {
                    return InterstitialAdsManager.Instance.IsLoaded(type) || NativeAdsManager.Instance.IsLoaded(type);
                }
                else
                {
                    return InterstitialAdsManager.Instance.IsLoaded(type);
                }
            case AdsType.GAME_START:

                int cdGameStart = JsonManager.Instance.adsConfigure.startGame.cd;
                if (mLastAdsShowTime.ContainsKey(type))
                {
                    if ((DateTime.UtcNow - mLastAdsShowTime[type]).TotalSeconds < cdGameStart)
                    {
                        return false;
                    }
                }
                if ((DateTime.UtcNow - mLastInterShowTime).TotalSeconds < InterstitialAdsManager.InterCD)
                {
                    return false;
                }
                if (mPlanType == EnumPlanType.enumPlanB)
                {
                    return InterstitialAdsManager.Instance.IsLoaded(type) || NativeAdsManager.Instance.IsLoaded(type);
                }
                else
                {
                    return InterstitialAdsManager.Instance.IsLoaded(type);
                }
            case AdsType.BANNER:
                return BannerAdsManager.Instance.IsLoaded();

            default:
                return false;
        }
    }

    #region Load Ad
    /// <summary>
    /// Requests an ad for the type after the configuration and purchase gates pass, choosing the
    /// source by plan and, for plan B, by weight.
    /// </summary>
    public void LoadAds(GameObject gameObj, AdsType adsType)
    {
        if(JsonManager.Instance.adsConfigure == null)
        {
            return;
        }
        string adsKeyFb = AdIDItemManager.Instance.getADId(adsType, mPlanType, mOsType, EnumAdSource.Facebook);
        string adsKeyAdmob = AdIDItemManager.Instance.getADId(adsType, mPlanType, mOsType, EnumAdSource.Admob);

        if (!needShowAds(adsType))
        {
            return;
        }

        switch (adsType)
        {
            case AdsType.CLOSE_SHOP_FREE_HINT:
                int startLevelCloseShop = JsonManager.Instance.adsConfigure.freeHintPop.startLevel;
                int capCloseShop = JsonManager.Instance.adsConfigure.freeHintPop.cap;
                if (GameLevelController.getMaxLevel() < startLevelCloseShop)
                {
                    return;
                }
                // The stored time string is parsed and compared against UtcNow; an empty value
                // means no earlier record, so the video loads.
                string lastDate = PlayerPrefs.GetString("lastpopfreetime", string.Empty);
                if (string.IsNullOrEmpty(lastDate))
                {
                    RewardVideoManager.Instance.load(gameObj, adsType);
                }
                else
                {
                    DateTime lastTime = DateTime.Parse(lastDate);
                    TimeSpan span = DateTime.UtcNow - lastTime;
                    // More than a day since the last record lifts the cap; otherwise, with a cap
                    // of 3 and a stored count of 3, no load is made.
                    if (span.TotalDays > 1)
                    {
                        RewardVideoManager.Instance.load(gameObj, adsType);
                    }
                    else
                    {
                        int popFreeTimes = PlayerPrefs.GetInt("popfreetimes");
                        if (popFreeTimes >= capCloseShop)
                        {
                            return;
                        }
                        RewardVideoManager.Instance.load(gameObj, adsType);

                    }
                }
                break;
            case AdsType.FREE_HINT_ICON:
                int startLevelHint = JsonManager.Instance.adsConfigure.freeHintIcon.startLevel;
                int capIconHint = JsonManager.Instance.adsConfigure.freeHintIcon.cap;
                if (GameLevelController.getMaxLevel() < startLevelHint)
                {
                    return;
                }
                // Same daily-cap rule as the shop case, using separate preference keys for the
                // hint icon.
                string lastDate1 = PlayerPrefs.GetString("lasticonfreetime", string.Empty);
                if (string.IsNullOrEmpty(lastDate1))
                {
                    RewardVideoManager.Instance.load(gameObj, adsType);
                }
                else
                {
                    DateTime lastTime1 = DateTime.Parse(lastDate1);
                    TimeSpan span1 = DateTime.UtcNow - lastTime1;
                    if (span1.TotalDays > 1)
                    {
                        RewardVideoManager.Instance.load(gameObj, adsType);
                    }
                    else
                    {
                        int showFreeIconTimes = PlayerPrefs.GetInt("iconfreetimes");
                        if (showFreeIconTimes >= capIconHint)
                        {
                            return;
                        }
                        RewardVideoManager.Instance.load(gameObj, adsType);
                    }
                }
                break;
            case AdsType.GAME_EXIT:
                Debug.Log("load GAME_EXIT start");
                if (mPlanType == EnumPlanType.enumPlanB)
                {
                    int weightAdmob = JsonManager.Instance.adsConfigure.weightB_AdMob;
                    int weightFb = JsonManager.Instance.adsConfigure.weightB_FB;

                    // Random.Range with ints excludes the maximum: with weights 3 and 1 it returns
                    // 0 to 3, and 0, 1 and 2 pick the interstitial, giving three in four.
                    if (UnityEngine.Random.Range(0, weightAdmob + weightFb) < weightAdmob)
                    {
                        InterstitialAdsManager.Instance.Load(adsType);
                        LogHelper.LogFabricEvent(LogHelper.EVENT_AD_INTER, LogHelper.ADMOB_INTER_GAME_EXIT, LogHelper.ADMOB_INTER_GAME_EXIT_REQUEST);
                    }
                    else
                    {
                        NativeAdsManager.Instance.LoadAds(adsType);
                        LogHelper.LogFabricEvent(LogHelper.EVENT_AD_INTER, LogHelper.FB_INTER_GAME_EXIT, LogHelper.FB_INTER_GAME_EXIT_REQUEST);
                    }
                }
                else
                {
                    InterstitialAdsManager.Instance.Load(adsType);
                    LogHelper.LogFabricEvent(LogHelper.EVENT_AD_INTER, LogHelper.ADMOB_INTER_GAME_EXIT, LogHelper.ADMOB_INTER_GAME_EXIT_REQUEST);
                }
                break;

            case AdsType.GAME_RESULT:
                // Skips the request when either source already holds an ad of this type.
                if (InterstitialAdsManager.Instance.IsLoaded(adsType) || NativeAdsManager.Instance.IsLoaded(adsType))
                {
                    return;
                }
                if (mPlanType == EnumPlanType.enumPlanB)
                {
                    // The result weights come from JsonManager getters rather than the
                    // configuration fields read directly in the exit and start cases.
                    int weightAdmob = JsonManager.Instance.getWeightBAdmob();
                    int weightFb = JsonManager.Instance.getWeightBFB();

                    if (UnityEngine.Random.Range(0, weightAdmob + weightFb) < weightAdmob)
                    {
                        InterstitialAdsManager.Instance.Load(adsType);
                        LogHelper.LogFabricEvent(LogHelper.EVENT_AD_INTER, LogHelper.ADMOB_INTER_GAME_RESULT, LogHelper.ADMOB_INTER_GAME_RESULT_REQUEST);
                    }
                    else
                    {
                        NativeAdsManager.Instance.LoadAds(adsType);
                        LogHelper.LogFabricEvent(LogHelper.EVENT_AD_INTER, LogHelper.FB_INTER_GAME_RESULT, LogHelper.FB_INTER_GAME_RESULT_REQUEST);
                    }
                }
                else
                {
                    InterstitialAdsManager.Instance.Load(adsType);
                    LogHelper.LogFabricEvent(LogHelper.EVENT_AD_INTER, LogHelper.ADMOB_INTER_GAME_RESULT, LogHelper.ADMOB_INTER_GAME_RESULT_REQUEST);
                }
                break;

            case AdsType.GAME_START:
                if (InterstitialAdsManager.Instance.IsLoaded(adsType) || NativeAdsManager.Instance.IsLoaded(adsType))
                {
                    return;
                }
                if (mPlanType == EnumPlanType.enumPlanB)
                {
                    int weightAdmob = JsonManager.Instance.adsConfigure.weightB_AdMob;
                    int weightFb = JsonManager.Instance.adsConfigure.weightB_FB;

                    if (UnityEngine.Random.Range(0, weightAdmob + weightFb) < weightAdmob)
                    {
                        InterstitialAdsManager.Instance.Load(adsType);
                    }
                    else
                    {
                        NativeAdsManager.Instance.LoadAds(adsType);
                    }
                }
                else
                {
                    InterstitialAdsManager.Instance.Load(adsType);
                }
                break;
            case AdsType.BANNER:
                // Banners are requested only once the highest level reached is at least 3 and an
                // ad ID exists for the current plan and OS.
                if (GameLevelController.getMaxLevel() < 3)
                {
                    return;
                }
                if (adsKeyAdmob != null)
                {
                    BannerAdsManager.Instance.Load(adsKeyAdmob);
                }
                break;
            default:
                break;
        }

    }
    #endregion

    #region Show Ads

    /// <summary>
    /// Does nothing unless isLoaded and needShowAds both pass, so callers may call it without
    /// checking first.
    /// </summary>
    public void ShowAd(AdsType type)
    {
        if (!isLoaded(type))
        {
            return;
        }

        if (!needShowAds(type))
        {
            return;
        }


        switch (type)
        {
            case AdsType.CLOSE_SHOP_FREE_HINT:
                RewardVideoManager.Instance.showAd(type);
                break;
            case AdsType.FREE_HINT_ICON:
                RewardVideoManager.Instance.showAd(type);
                break;
            case AdsType.GAME_EXIT:
                // The interstitial is preferred; the native ad is shown only when no interstitial
                // of this type is ready.
                if (InterstitialAdsManager.Instance.IsLoaded(type))
                {
                    InterstitialAdsManager.Instance.Show(type);
                    LogHelper.LogFabricEvent(LogHelper.EVENT_AD_INTER, LogHelper.ADMOB_INTER_GAME_EXIT, LogHelper.ADMOB_INTER_GAME_EXIT_SHOW);
                }
                else if (NativeAdsManager.Instance.IsLoaded(type))
                {
                    NativeAdsManager.Instance.ShowAds(type);
                    LogHelper.LogFabricEvent(LogHelper.EVENT_AD_INTER, LogHelper.FB_INTER_GAME_EXIT, LogHelper.FB_INTER_GAME_EXIT_SHOW);
                }
                break;
            case AdsType.GAME_RESULT:
                if (InterstitialAdsManager.Instance.IsLoaded(type))
                {
                    InterstitialAdsManager.Instance.Show(type);
                    LogHelper.LogFabricEvent(LogHelper.EVENT_AD_INTER, LogHelper.ADMOB_INTER_GAME_RESULT, LogHelper.ADMOB_INTER_GAME_RESULT_SHOW);

                }
                else if (NativeAdsManager.Instance.IsLoaded(type))
                {
                    NativeAdsManager.Instance.ShowAds(type);
                    LogHelper.LogFabricEvent(LogHelper.EVENT_AD_INTER, LogHelper.FB_INTER_GAME_RESULT, LogHelper.FB_INTER_GAME_RESULT_SHOW);
                }
                break;
            case AdsType.GAME_START:
                if (InterstitialAdsManager.Instance.IsLoaded(type))
                {
                    InterstitialAdsManager.Instance.Show(type);
                }
                else if (NativeAdsManager.Instance.IsLoaded(type))
                {
                    NativeAdsManager.Instance.ShowAds(type);
                }
                break;
            case AdsType.BANNER:
                BannerAdsManager.Instance.Show();
                break;
            default:
                break;
        }
    }
    #endregion

    /// <summary>
    /// Only the banner and the free hint icon can be hidden; other types are ignored.
    /// </summary>
    public void HideAds(AdsType type)
    {
        switch (type)
        {
            case AdsType.BANNER:
                BannerAdsManager.Instance.Hide();
                break;
            case AdsType.FREE_HINT_ICON:
                FreeCoins.instance.HideAdsIcon();
                break;
            default:
                break;
        }
    }

    public void ClearAds()
    {
        HideAds(AdsType.BANNER);
        HideAds(AdsType.FREE_HINT_ICON);
    }

    /// <summary>
    /// Reward types are always allowed here, whatever was bought; every other type is blocked for
    /// paid or no-ads players.
    /// </summary>
    public bool needShowAds(AdsType type)
    {
        bool flag = true;
        if (type == AdsType.CLOSE_SHOP_FREE_HINT || type == AdsType.FREE_HINT_ICON)
        {
            return true;
        }
        if (AdsManager.getBuyNoAds() || AdsManager.getPaidPlayer())
        {
            Debug.Log("needShowAds  PrefKey_BuyNoAds  ");
            return false;
        }
        return flag;
    }

    public static void setPaidPlayer()
    {
        PlayerPrefs.SetInt(PrefKey_PaidPlayers, 1);
    }

    public static bool getPaidPlayer()
    {
        // The flag is stored as 1, and any positive value counts; a missing key gives -1, which
        // reads as false.
        return PlayerPrefs.GetInt(PrefKey_PaidPlayers, -1) > 0;
    }

    public static void setBuyNoAds()
    {
        PlayerPrefs.SetInt(PrefKey_BuyNoAds, 1);
    }

    public static bool getBuyNoAds()
    {
        return PlayerPrefs.GetInt(PrefKey_BuyNoAds, -1) > 0;
    }
}
