using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Promotion pop-ups of activity products, configured by JsonManager.SetActivityConfig.
/// </summary>
public class PromotionsManager
{
    public static string Pref_LogPromotionSource = "Pref_LogPromotionSource";
    private static string Pref_LoginDays = "PromotionLoginDays";
    private static string Pref_LastLoginDay = "PromotionLastLoginDay";

    private static PromotionsManager instance = null;

    public string ActivityIDRemoveAD;
    public string ActivityIDCoinsP1_1;
    public string ActivityIDCoinsP1_2;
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
        if (!needPromotionForUser || !IsAfterLogin || PlayerPrefs.GetInt(Pref_LoginDays, 0) < dayInterval
            || JsonManager.Instance.getActivityProductInfo() == null)
        {
            return false;
        }
        PlayerPrefs.SetInt(Pref_LoginDays, 0);
        PlayerPrefs.SetString(Pref_LogPromotionSource, "login");
        UIManager.Instance.Show(UIManager.Instance.PopUpPromoteActivityUIName);
        return true;
    }

    public void OnAdClose()
    {
        TutorialManager.DealMessage(TutorialMessageType.ADD_CLOSE);
    }

    public void OnPurchaseFinish(string productId)
    {
        throw new System.NotImplementedException("issue 8 Shop");
    }
}
